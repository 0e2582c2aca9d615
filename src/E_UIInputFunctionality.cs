/*
 * Event data pairing a UI input functionality with an input type.
 */
using UnityEngine;

public class E_UIInputFunctionality {
    public UIInputFunctionality functionality;
    public UIInputType inputType;
}
