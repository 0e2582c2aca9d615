using UnityEngine;

public class PathOfFaith : MonoBehaviour 
{
	BoxCollider2D boxCollider = null;

	void Start () {
		boxCollider = GetComponent<BoxCollider2D>();
	}

	// Update is called once per frame
	void Update()
	{
		// Solid only while the hero moves sideways. Standing still lets the hero fall through.
		boxCollider.enabled = !Mathf.Approximately(Hero.instance.character.Velocity.x, 0f);
	}
}
