/*
 * Counts how many times the hero enters this area while falling. When the count reaches maxJumps,
 * it launches the sibling EndLauncher's ending, if there is one.
 */
using UnityEngine;

public class JumpCounterArea : TriggerArea 
{
    [SerializeField]
    private int maxJumps;
    private int jumpCounter;
    private EndLauncher maxJumpsEnd;

    private void Awake()
    {
        maxJumpsEnd = GetComponent<EndLauncher>();
    }

    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        Hero hero = collider.GetComponent<Hero>();
        // Requiring downward velocity counts each landing once, so rising through the area is
        // ignored.
        if(hero != null && hero.character.Velocity.y < 0)
        {
            jumpCounter++;

            // Uses >=, so with maxJumps 3 the third falling entry launches and every later one
            // launches again.
            if(jumpCounter >= maxJumps)
            {
                maxJumpsEnd?.LaunchEnding();
            }
        }
    }
}
