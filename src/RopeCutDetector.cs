/*
 * Cuts a rope on the first sword hit: it plays the FX sound and particles, sends OnCut to the
 * target and destroys its own object, while other items and later hits do nothing.
 */
using UnityEngine;

public class RopeCutDetector : MonoBehaviour
{
	public GameObject ropeFX;
	public GameObject target;

	bool cut;

	public void OnDamage()
	{
		// The parameterless overload counts as a sword hit.
		OnDamage(new Damage() { item = ItemTypes.Sword });
	}
	public void OnDamage(Damage damage)
	{
		if (!cut && damage.item == ItemTypes.Sword)
		{
			cut = true;
			ropeFX.GetComponent<AudioSource>().Play();
			ropeFX.GetComponent<ParticleSystem>().Play();
			target.SendMessage("OnCut");
			Destroy(gameObject);
		}
	}
}
