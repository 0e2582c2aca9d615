/*
 * Event data with a whistle pedestal ID; playSound defaults to true.
 */
using UnityEngine;

public class E_WhistlePedestalActivated
{
    public int id;
    public bool playSound = true;
}
