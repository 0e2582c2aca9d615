using System.Collections.Generic;
using System.Linq;
using Bridavia;
using RSG;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

/// <summary>
/// The final boss. Its states run over a state machine: the initial animation (which the
/// transformation cinematic waits for), then, once in attack mode, a rest between attacks (dash,
/// jump and earthquake, in turn); each hit hurts it until it dies and plays its death cinematic.
/// </summary>
public class DarkestMinion : SerializedMonoBehaviour
{
    public static DarkestMinion instance;

    [OdinSerialize] private List<IDarkestMinionState> states = new List<IDarkestMinionState>();
    public int health = 3;
    public CinematicManager deathCinematic;

    private static readonly DarkestMinionStates[] Attacks = { DarkestMinionStates.Dash, DarkestMinionStates.Jump, DarkestMinionStates.EarthQuake };

    private StateMachine<DarkestMinionStates> stateMachine;
    private Promise initialAnimation;
    private bool attackMode;
    private int nextAttack;

    public Animator Animator { get; private set; }
    public DarkestMinionStates CurrentState => stateMachine.CurrentState;

    private void Awake()
    {
        instance = this;
        Animator = GetComponent<Animator>();
        stateMachine = new StateMachine<DarkestMinionStates>();
        foreach (IDarkestMinionState state in states)
        {
            state.RegisterState(stateMachine, this);
        }
    }

    private void Update()
    {
        stateMachine.Update();
    }

    public IPromise InitialBossAnimation()
    {
        initialAnimation = new Promise();
        stateMachine.CurrentState = DarkestMinionStates.InitialAnimation;
        return initialAnimation;
    }

    public void SetToAttackMode()
    {
        attackMode = true;
        stateMachine.CurrentState = DarkestMinionStates.Relax;
    }

    /// <summary>
    /// Called by a state when its time is over: the initial animation reports its end, a rest
    /// leads to the next attack the minion knows, and every other state back to a rest.
    /// </summary>
    public void OnStateEnded(DarkestMinionStates state)
    {
        switch (state)
        {
            case DarkestMinionStates.InitialAnimation:
                initialAnimation?.Resolve();
                initialAnimation = null;
                break;
            case DarkestMinionStates.Relax:
                var known = Attacks.Where(attack => states.Any(s => s.GetState() == attack)).ToArray();
                if (known.Length > 0)
                {
                    stateMachine.CurrentState = known[nextAttack++ % known.Length];
                }
                break;
            case DarkestMinionStates.Died:
                break;
            default:
                stateMachine.CurrentState = DarkestMinionStates.Relax;
                break;
        }
    }

    private void OnDamage(Damage damage)
    {
        if (attackMode && CurrentState != DarkestMinionStates.Damaged && CurrentState != DarkestMinionStates.Died)
        {
            health--;
            stateMachine.CurrentState = health > 0 ? DarkestMinionStates.Damaged : DarkestMinionStates.Died;
        }
    }

    private void OnDrawGizmos()
    {
        foreach (IDarkestMinionState state in states)
        {
            state.DrawGizmo(transform);
        }
    }
}
