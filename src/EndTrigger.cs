/*
 * Launches the sibling EndLauncher's ending when the hero enters, or while colliders stay in the
 * area. If the area is a fall ending and the hero carries the Chicken, nothing is launched. The
 * editor renames the object after the ending.
 */
using UnityEngine;

[RequireComponent(typeof(EndLauncher))]
public class EndTrigger : TriggerArea
{
    [SerializeField]
    private bool isFallEnding;
    private EndLauncher launcher;

    private void Awake()
    {
        launcher = GetComponent<EndLauncher>();
    }

    private void OnValidate()
    {
        launcher = GetComponent<EndLauncher>();
        if (gameObject.scene.IsValid() && launcher != null)
        {
            // Produces number_name_End from the ending enum, for scene objects only.
            gameObject.name = ((int)launcher.ending).ToString() + "_" + launcher.ending.ToString() + "_End";
        }
    }

    protected override void OnTriggerEnterAction(Collider2D collision)
    {
        Hero hero = collision.gameObject.GetComponent<Hero>();
        if(hero != null)
        {
            // The Chicken item spares the hero from fall endings only. Other endings fire
            // regardless.
            if (isFallEnding && hero.HasItem(ItemTypes.Chicken))
            {
                // Only logged. The stay handler below checks the same condition again on each stay
                // call.
                Debug.Log("Ending was not triggered because of chicken item: " + launcher.ending.ToString());
            }
            else
            {
                Debug.Log("Ending triggered, running ending: " + launcher.ending.ToString());
                RunTrigger();
            }
        }
    }

    protected override void OnTriggerStayAction(Collider2D collider)
    {
        // Runs for any collider staying in the area, but a fall ending still spares the hero
        // carrying the Chicken; the GameplayDirector launches only the first ending.
        Hero hero = collider.gameObject.GetComponent<Hero>();
        if (!(isFallEnding && hero != null && hero.HasItem(ItemTypes.Chicken)))
        {
            RunTrigger();
        }
    }

    private void RunTrigger()
    {
        launcher.LaunchEnding();
    }
}
