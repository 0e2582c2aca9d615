using UnityEngine;

/// <summary>
/// Base of every item the hero carries. Use shows the item's active object and runs OnUse; after
/// actionDuration the item is withdrawn (OnWithdraw) unless withdrawing is prevented.
/// </summary>
public abstract class CharacterItem : MonoBehaviour
{
    [SerializeField] private ItemTypes itemType;
    public bool hasWeight;
    [SerializeField] protected float actionDuration = 0.25f;
    [SerializeField] protected GameObject activeGameObject;

    private bool withdrawPrevented;

    public ItemTypes ItemType => itemType;
    public bool InUse { get; private set; }
    public GameObject ActiveGameObject => activeGameObject;

    /// <summary>
    /// The hero carrying the item: carried items hang from their owner's item container.
    /// </summary>
    protected Hero owner => GetComponentInParent<Hero>();

    protected virtual void Awake()
    {
        if (activeGameObject != null)
            activeGameObject.SetActive(false);
    }

    protected virtual void Start() { }

    public void Use(object data = null)
    {
        if (InUse)
            return;
        InUse = true;
        if (activeGameObject != null)
            activeGameObject.SetActive(true);
        OnUse(data);
        Invoke(nameof(Withdraw), actionDuration);
    }

    public void Withdraw()
    {
        if (!InUse || withdrawPrevented)
            return;
        InUse = false;
        if (activeGameObject != null)
            activeGameObject.SetActive(false);
        OnWithdraw();
    }

    public void PreventWithdraw(bool prevent)
    {
        withdrawPrevented = prevent;
    }

    /// <summary>
    /// Puts the item away at once before it is given up.
    /// </summary>
    public virtual void PrepareToSacrifice()
    {
        CancelInvoke(nameof(Withdraw));
        withdrawPrevented = false;
        Withdraw();
    }

    protected virtual void OnUse(object data) { }

    protected virtual void OnWithdraw() { }
}
