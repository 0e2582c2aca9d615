using UnityEngine;

/// <summary>
/// A gameplay scene with its camera, where the level's objects also talk through the chat balloon
/// and the hero may carry items that have no class of their own.
/// </summary>
public abstract class WorldSceneTest : CameraSceneTest
{
    class PlainItem : CharacterItem { }

    /// <summary>The chat balloon the scene's speakers talk through.</summary>
    protected static ChatManager Chat()
    {
        var balloon = new GameObject("Chat");
        balloon.SetActive(false);
        var chat = balloon.AddComponent<ChatManager>();
        chat.lineRenderer = Child(balloon, "Line").AddComponent<LineRenderer>();
        chat.lineRendererBack = Child(balloon, "LineBack").AddComponent<LineRenderer>();
        chat.chatImage = Child(balloon, "Image").AddComponent<UnityEngine.UI.Image>();
        chat.chatPortrait = Child(balloon, "Portrait").AddComponent<UnityEngine.UI.Image>();
        chat.text = Child(balloon, "Text").AddComponent<TMPro.TextMeshProUGUI>();
        chat.emoteText = Child(balloon, "EmoteText").AddComponent<TwitchEmoteText>();
        chat.baloonLineInit = balloon.transform;
        balloon.SetActive(true);
        return chat;
    }

    protected void PlayWorld(System.Action buildScene = null) => PlayScene(() => { Chat(); buildScene?.Invoke(); });

    /// <summary>An item of a type that has no class of its own (princess, dark stone), in the hero's hands.</summary>
    protected CharacterItem Give(ItemTypes type)
    {
        var item = Child(hero.ItemsContainer.gameObject, type.ToString()).AddComponent<PlainItem>();
        item.gameObject.AddComponent<SpriteRenderer>();
        Set(item, "itemType", type);
        hero.currentItems.Add(item);
        return item;
    }
}
