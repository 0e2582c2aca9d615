/*
 * Picks ending narration variants from kill events by writing into CameraEndingPath steps 1, 4 and
 * 6. Step 1 gets variant 2 once both the princess and the janitor are killed, in either order, and
 * variant 1 when only the princess is.
 */
using UnityEngine;

public class EndNarrativePicker : MonoBehaviour
{
	[SerializeField] GameObject kingNotDead;
	[SerializeField] CameraEndingPath cameraEndingPath;

	bool janitorIsDeath;
	bool princessIsDeath;

	public void OnKillDragon()
	{
		cameraEndingPath.SetNarrativeVariant(4, 1);
	}

	public void OnKillKing()
	{
		cameraEndingPath.SetNarrativeVariant(6, 1);
		kingNotDead.SetActive(false);
	}

	public void OnKillPrincess()
	{
		princessIsDeath = true;
		if(janitorIsDeath)
			cameraEndingPath.SetNarrativeVariant(1, 2);
		else
			cameraEndingPath.SetNarrativeVariant(1, 1);
	}

	public void OnKillJanitor()
	{
		janitorIsDeath = true;
		if (princessIsDeath)
			cameraEndingPath.SetNarrativeVariant(1, 2);
	}
}
