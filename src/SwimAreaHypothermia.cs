/*
 * Launches an ending when the hero stays motionless inside this trigger for timeToTriggerEnding
 * seconds; any movement restarts the count.
 */
using UnityEngine;

public class SwimAreaHypothermia : MonoBehaviour
{
	[SerializeField]
	private float timeToTriggerEnding;

	private Chronometer chronometer;
	private Hero hero;

	private bool inWater;

	private void Awake ()
	{
		chronometer = new Chronometer(false, false);
	}

	private void Start()
	{
		hero = Hero.instance;
	}

	private void Update ()
	{
		if (inWater)
		{
			// The elapsed-time check comes before the movement reset, so the ending fires on the
			// first still frame after enough time has passed.
			if (chronometer.Passed(timeToTriggerEnding) && hero.character.Velocity == Vector2.zero)
			{
				GetComponent<EndLauncher>()?.LaunchEnding();
				// Launched once; the hero has to leave and come back to count again.
				inWater = false;
			}
			else if (hero.character.Velocity != Vector2.zero)
			{
				// Any nonzero velocity restarts the count from zero, so the stillness must be
				// unbroken.
				chronometer.Start(0);
			}
		}	
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.GetComponent<Hero>() != null)
		{
			inWater = true;
			// Each entry restarts from zero; the pause on exit keeps no time for the next visit.
			chronometer.Start(0);
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.GetComponent<Hero>() != null)
		{
			inWater = false;
			chronometer.Pause();
		}
	}
}
