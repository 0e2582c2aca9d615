/*
 * Unlocks this component's optional progression id each time the attached button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class OnButtonClickedProgression : OptionalProgressionComponent
{
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Unlock);
    }
}
