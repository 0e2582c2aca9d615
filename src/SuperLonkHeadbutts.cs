/*
 * Once EnableHeadbutts turns on the box collider, anything entering it has Break broadcast to it
 * and its children, with no error when none handles it.
 */
using UnityEngine;

public class SuperLonkHeadbutts : MonoBehaviour
{
	BoxCollider2D boxCollider2D;

    void Start()
    {
		boxCollider2D = GetComponent<BoxCollider2D>();
	}
	
    public void EnableHeadbutts()
	{
		boxCollider2D.enabled = true;
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		collision.gameObject.BroadcastMessage("Break", SendMessageOptions.DontRequireReceiver);
	}
}
