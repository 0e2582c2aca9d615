/*
 * Binds a serialized list of components to the sprite mod service so each one shows the current
 * variant of its sprite. Awake resolves the service, then Start reads each component's sprite,
 * looks up its shared entry, applies that entry's current sprite and subscribes a handler that
 * reapplies later changes. Each subscription is recorded, so OnDestroy can remove exactly those
 * handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractSkineableReferences<T> : MonoBehaviour where T : Component
{
    [SerializeField] [HideInInspector] protected List<T> components = new List<T>();

    public List<string> excludeIfContains = new List<string>();

    public Sprite fallback;

    protected SpriteModService mods;

    private readonly List<(SpriteModData data, System.Action<Sprite> handler)> bindings = new List<(SpriteModData, System.Action<Sprite>)>();

    private int componentCount => components != null ? components.Count : 0;

    protected abstract Sprite GetSprite(T component);
    protected abstract void SetSprite(T component,Sprite sprite);


    protected virtual void Awake()
    {
        mods = Bridavia.Core.Get<SpriteModService>();
    }

    protected virtual void Start()
    {
        ConfigureSprites();
    }

    void ConfigureSprites()
    {
        for (int i = 0; i < components.Count; i++)
        {
            T component = components[i];
            // A component whose sprite is null is skipped, so it never follows mod changes.
            if (TryGetSprite(component, out Sprite original))
            {
                SpriteModData data = mods[original];
                SetSprite(component, data.sprite);
                // Each handler captures its own component from this iteration, and is kept to be
                // removed at destroy.
                System.Action<Sprite> handler = changed => SetSprite(component, changed);
                data.sprite.onValueChanged += handler;
                bindings.Add((data, handler));
            }
        }
    }

    bool TryGetSprite(T component, out Sprite result)
    {
        Sprite sprite = GetSprite(component);
        bool notNull = sprite != null;
        // On a null sprite the out value becomes fallback, which may itself be null, and the
        // method reports false.
        result = notNull ? sprite : fallback;
        return notNull;
    }

    protected virtual void OnDestroy()
    {
        // Removes only this object's handlers, so other objects bound to a shared entry still
        // follow it.
        for (int i = 0; i < bindings.Count; i++)
        {
            bindings[i].data.sprite.onValueChanged -= bindings[i].handler;
        }
    }

    protected virtual void ReferenceFilterPostProcess(List<T> components) { }
}
