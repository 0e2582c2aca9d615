/*
 * Test component for the hero skin service. It shows one preview sprite from the current skin on
 * its own SpriteRenderer and follows onSpritesChange. Its private methods each exercise one
 * service call using the serialized ID, source type or unlockable skin. They show results on the
 * renderer or as spawned sprite GameObjects, which it tracks and destroys before each new layout.
 * Start must run before the other methods, since they use the service reference and the renderer
 * it stores.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using RSG;
using UnityEngine;

public class SkinServiceTest : MonoBehaviour
{
    IHeroSkinsService skins;
    [SerializeField] private SkinSourceType sourceType;
    [SerializeField] private ulong ID;
    [SerializeField] private HeroSkinTypes unlockableSkin;
    [SerializeField] private Sprite boxSprite;

    /// <summary>
    /// Key looked up in every skin's sprite dictionary; a skin without it throws
    /// KeyNotFoundException wherever it is read.
    /// </summary>
    private static readonly string previewSprite = "Lonk_Stand";

    private readonly List<GameObject> instancedSkins = new List<GameObject>();
    SpriteRenderer tester;

    void Start()
    {
        tester = GetComponent<SpriteRenderer>();
        skins = Bridavia.Core.Get<IHeroSkinsService>();
        skins.onSpritesChange += onTextureChange;
        tester.sprite = skins.Current.Sprites[previewSprite];
    }

    void OnDestroy() {
        // The service outlives this object, so its handler goes with it.
        if (skins != null) skins.onSpritesChange -= onTextureChange;
    }

    void FindSkin() {
        skins
            .Find(new SkinDataInfo {ID = ID, source = sourceType})
            .Then(data => {
                tester.sprite = data.Sprites[previewSprite];

                // testing subscription on observable dict
                data.ObservableSprites.onValueChanged += onTextureChange;
            });
    }

    void onTextureChange(Dictionary<string, Sprite> sprites) {
        tester.sprite = sprites[previewSprite];
    }

    void FindUnlockableSkin() {
        skins
            .Find(unlockableSkin)
            .Then(data => {
                tester.sprite = data.Sprites[previewSprite];
            });
    }

    void SetSkin() {
        skins.Set(new SkinDataInfo {ID = ID, source = sourceType});
    }

    void SetUnlockableSkin() {
        skins.Set(unlockableSkin);
    }

    void SetRandomAvailableSkin() {
        skins.SetRandomAvailable();
    }

    void GetRandomNew() {
        skins
            .RandomNew
            .Then(skin => {
                tester.sprite = skin.Sprites[previewSprite];
                skin.ObservableSprites.onValueChanged += onTextureChange;
            });
    }

    void Subscribe() {
        skins.Subscribe(ID);
    }

    void Unsubscribe() {
        skins.Unsubscribe(ID);
    }

    void GetAllSkinsAvailable() {
        InstantiateAllSkins(skins.AllAvailable);
        // The layout is rebuilt from scratch on each list change, since the handler redraws the
        // whole collection.
        skins.AllAvailable.CollectionChanged += OnCollectionChanged;
        
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
        InstantiateAllSkins(skins.AllAvailable);
    }

    /// <summary>
    /// Chains draw, subscribe and set, so the skin is worn only after the subscription resolves
    /// with the stored skin.
    /// </summary>
    void GetRandomNewAndSet() {
        skins
        .RandomNew
        .Then(skin => skins.Subscribe(skin.ID), 
            onRejected: ex => {
                Debug.LogWarning(ex.Message);
            })
        .Then(skins.Set);
    }

        void GetRandomNewSetAndList() {
        skins
        .RandomNew
        .Then(skin => skins.Subscribe(skin.ID), 
            onRejected: ex => {
                Debug.LogWarning(ex.Message);
            })
        .Then(skin => {
            // The layout starts right after Set is called and does not wait for the skin to be
            // applied.
            skins.Set(skin);
            GetAllSkinsAvailable();
        });
    }

    void Refresh() {
        skins.Refresh();
    }

    /// <summary>
    /// Draws each pixel of the skin's preview sprite as a box sprite tinted with that pixel's
    /// color. GetPixels returns rows from the bottom-left, so pixel i goes to column i mod width
    /// and row i / width using int division. For example, with width 16, pixel 35 lands at (3, 2).
    /// </summary>
    void TestGetPixels() {
        skins.Find(new SkinDataInfo {source = sourceType, ID = ID})
        .Then(skin => {
            Rect spriteRect = skin.Sprites["Lonk_Stand"].rect;
            // Truncates the float sprite rect to ints for GetPixels, which needs the texture to be
            // readable.
            RectInt rect = new RectInt((int)spriteRect.x, (int)spriteRect.y, (int)spriteRect.width, (int)spriteRect.height);
            Color[] pixels = skin.Sprites["Lonk_Stand"].texture.GetPixels(rect.x, rect.y, rect.width, rect.height);
            DestroyAllGameobjects();

            for (int i = 0; i < pixels.Length; i++) {
                Vector2 position;
                position.x = Mathf.Repeat(i, rect.width);
                position.y = i / rect.width;
                RenderSpriteAsGameobject(boxSprite, 
                                        position, 
                                        name: "pixel"+i, 
                                        color: pixels[i]);
            }
        });
    }

    void InstantiateAllSkins(IList<SkinDataInfo> skins) {
        DestroyAllGameobjects();
        // Skins are laid out one unit apart along x, starting at 4.
        int xPosition = 4;
        foreach (SkinDataInfo skin in skins) {
            SpriteRenderer renderer = RenderSpriteAsGameobject(skin.Sprites[previewSprite], new Vector2(xPosition++, 0), skin.Name, Color.white);
            // Each spawned renderer follows its own skin's sprite changes.
            skin.ObservableSprites.onValueChanged += (sprites) => renderer.sprite = sprites[previewSprite];
        }
    }

    SpriteRenderer RenderSpriteAsGameobject(Sprite sprite, Vector2 position, string name, Color color = default(Color)) {
        if (color == default(Color)) color = Color.clear;
        GameObject go = new GameObject(name);
        instancedSkins.Add(go);
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.color = color;
        renderer.sprite = sprite;
        go.transform.position = position;
        return renderer;
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, but the list is cleared at once so the next
    /// layout starts from empty.
    /// </summary>
    private void DestroyAllGameobjects() {
        foreach(GameObject item in instancedSkins) {
            Destroy(item);
        }
        instancedSkins.Clear();
    }
}
