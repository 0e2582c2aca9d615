/*
 * Tracks the hero's input state and applies it to a PlatformerPro character. Blocked is a hard
 * lock that overrides everything else. Disabled is counted, so nested DisableInput and
 * EndDisabledInput calls must pair up before input comes back. Each change to State is pushed
 * straight to character.InputEnabled.
 */
using System.Collections;
using UnityEngine;

public class InputManipulator
{
    private HeroInputState state;
    /// <summary>
    /// Number of DisableInput calls not yet matched by EndDisabledInput. It never goes below zero.
    /// </summary>
    private int blockingCounter = 0;

    private PlatformerPro.Character character;
    public PlatformerPro.Input Input { get { return character.Input; } set { character.Input = value; } }

    public HeroInputState State
    {
        get { return state; }
        // Every assignment reapplies the input to the character, even when the value is unchanged.
        private set
        {
            state = value;
            ApplyCharacterInput();
        }
    }

    public InputManipulator(PlatformerPro.Character character, HeroInputState initialState = HeroInputState.Enabled)
    {
        this.character = character;

        State = initialState;
    }

    public void BlockInput(bool block = true)
    {
        if (block)
        {
            State = HeroInputState.Blocked;
        }
        else
        {
            // Unblocking returns to Disabled while any disable is still active. For example, a
            // counter of 1 gives Disabled.
            State = blockingCounter > 0 ? HeroInputState.Disabled : HeroInputState.Enabled;
        }
    }

    public void DisableInput()
    {
        // While blocked, the counter still grows but the state stays Blocked.
        if (blockingCounter == 0 && State != HeroInputState.Blocked)
        {
            State = HeroInputState.Disabled;
        }

        blockingCounter++;
    }

    public void EndDisabledInput()
    {
        // Extra calls are clamped. Ending twice after one disable leaves the counter at 0, not -1.
        blockingCounter = Mathf.Max(0, blockingCounter - 1);

        // Two disables followed by one end give 1, still Disabled. A second end gives 0, so input
        // is Enabled.
        if (blockingCounter == 0 && State != HeroInputState.Blocked)
        {
            State = HeroInputState.Enabled;
        }
    }

    public void DisableAtPeriod(float seconds)
    {
        // The coroutine runs on the character, so its wait depends on that component staying
        // active.
        character.StartCoroutine(DisableAtPeriodCoroutine(seconds));
    }

    private IEnumerator DisableAtPeriodCoroutine(float seconds)
    {
        DisableInput();

        yield return new WaitForSeconds(seconds);
        EndDisabledInput();
    }

    private void ApplyCharacterInput()
    {
        switch (state)
        {
            case HeroInputState.Enabled:
                character.InputEnabled = true;
                break;
            case HeroInputState.Disabled:
            case HeroInputState.Blocked:
                character.InputEnabled = false;
                break;
            default:
                break;
        }
    }
}
