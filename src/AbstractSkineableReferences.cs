using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Binds serialized components to the mod registry so their sprites follow the active mod.
/// </summary>
public abstract class AbstractSkineableReferences<T> : MonoBehaviour where T : Component
{
    [SerializeField] [HideInInspector] protected List<T> components = new List<T>();

    public List<string> excludeIfContains = new List<string>();

    public Sprite fallback;

    protected SpriteModService mods;

    private int componentCount => components != null ? components.Count : 0;

    protected abstract Sprite GetSprite(T component);
    protected abstract void SetSprite(T component,Sprite sprite);


    protected virtual void Awake()
    {
        // Resolved in Awake so it is ready before Start binds sprites.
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
            if (TryGetSprite(component, out Sprite original))
            {
                // Components sharing a base sprite share one entry, so a mod change updates all of
                // them.
                SpriteModData data = mods[original];
                SetSprite(component, data.sprite);
                // Each handler captures its own component from this iteration.
                data.sprite.onValueChanged += changed => SetSprite(component, changed);
            }
        }
    }

    bool TryGetSprite(T component, out Sprite result)
    {
        // Returns false when the component has no sprite. Result then holds fallback, but the
        // callers here ignore it.
        Sprite sprite = GetSprite(component);
        bool notNull = sprite != null;
        result = notNull ? sprite : fallback;
        return notNull;
    }

    protected virtual void OnDestroy()
    {
        // Finds the bound entries again through each component's current sprite.
        for (int i = 0; i < components.Count; i++)
        {
            if (TryGetSprite(components[i], out Sprite original))
                mods[original].sprite.onValueChanged = null;
        }
    }

    protected virtual void ReferenceFilterPostProcess(List<T> components) { }
}
