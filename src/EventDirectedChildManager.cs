/*
 * On each E_PlaceChild event, moves the event's transform under this object at the event's sibling
 * index, but only when the event id matches this manager's id.
 */
using UnityEngine;


public class EventDirectedChildManager : MonoBehaviour
{
    [SerializeField] public ChildManagerIDs id;

    private void Awake()
    {
        Bridavia.Core.Get<IEventService>().Subscribe<E_PlaceChild>(this.gameObject, OnPlaceChild);
    }

    private void OnPlaceChild(E_PlaceChild e)
    {
        if (id == e.id)
        {
            e.transform.SetParent(this.transform);
            e.transform.SetSiblingIndex(e.siblingIndex);
        }
    }
}
