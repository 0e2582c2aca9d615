/*
 * Shows or hides the character skin selector, creating its panel on first use by loading a prefab
 * from Resources and instantiating it on the global canvas. TryDisplay and TryHide return true
 * only when they changed the panel's state.
 */
using UnityEngine;

public class SkinSelectorService 
{
    CharactersPanelController _controller;
    CharactersPanelController controller
    {
        get
        {
            if (_controller == null)
            {
                // A destroyed panel compares equal to null in Unity, so it is recreated here.
                InstantiateController();
            }
            return _controller;
        }
    }

    bool Active => controller.gameObject.activeSelf;

    public bool TryDisplay()
    {
        if (!controller.Active)
        {
            controller.Display();
            return true;
        }
        return false;
    }

    public bool TryHide()
    {
        if (controller.Active)
        {
            controller.Hide();
            return true;
        }
        return false;
    }

    void InstantiateController()
    {
        var skinSelectorPrefab = Resources.Load<GameObject>("Architecture/SkinSelector");
        var controllerGO = Bridavia.Core.Get<IGlobalCanvasService>().Instantiate(skinSelectorPrefab, 1000);
        _controller = controllerGO.GetComponent<CharactersPanelController>();
    }
}
