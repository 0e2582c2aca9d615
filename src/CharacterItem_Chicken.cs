/*
 * Slows the hero's fall while he is airborne and moving downward. Each frame it sets an IsFlapping
 * animator flag and either scales his terminal velocity or restores it.
 */
using UnityEngine;

public class CharacterItem_Chicken : CharacterItem
{
    public float                chickenFloatingFactor = 0.5f;

    private Hero                hero;
    private Animator            animator;
    private float               originalTerminalVelocity;

    protected override void Start()
    {
        base.Start();
        hero = Hero.instance;
        animator = GetComponent<Animator>();
        // This value is captured once, and every frame scales from it, so the factor never
        // compounds. With a factor of 0.5, a limit of 10 becomes 5.
        originalTerminalVelocity = hero.character.terminalVelocity;
    }

    private void Update()
    {
        bool isFlapping = !hero.character.Grounded && hero.character.Velocity.y < 0;
        animator.SetBool("IsFlapping", isFlapping);

        if (isFlapping)
        {
            hero.character.terminalVelocity = originalTerminalVelocity * chickenFloatingFactor;
        }
        else
        {
            hero.character.terminalVelocity = originalTerminalVelocity;
        }
    }

    private void OnDisable()
    {
        // A chicken put away or removed mid-fall gives the hero back his own fall limit.
        if (hero != null)
            hero.character.terminalVelocity = originalTerminalVelocity;
    }
}
