/*
 * Exposes an inspector-assigned GameObject that holds a tab's content.
 */
using DG.Tweening;
using UnityEngine;

public class OptionTabContent : MonoBehaviour
{
    [SerializeField] private GameObject tabContent;

    public GameObject TabContent => tabContent;
}
