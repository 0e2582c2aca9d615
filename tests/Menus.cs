using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a menu screen as its scene holds it: the objects stay asleep under an inactive root while
/// their serialized fields are set, then wake together when the root is activated.
/// </summary>
static class Menus
{
    public static GameObject Root(string name)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    public static T Add<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

    public static TextMeshProUGUI Text(GameObject parent, string name) => Add<TextMeshProUGUI>(parent, name);

    public static Button Button(GameObject parent, string name)
    {
        var button = Add<Image>(parent, name).gameObject.AddComponent<Button>();
        button.image = button.GetComponent<Image>();
        return button;
    }

    public static LocalizedString Term(string term) => new LocalizedString(term);

    /// <summary>Empties a static the game keeps for the life of its process, as a new process would start.</summary>
    public static void ClearStatic(System.Type type, string field)
    {
        type.GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }
}
