/*
 * Base for life scene buttons. Each click first broadcasts that these buttons should stop being
 * interactive, then runs the subclass's OnClick; turning them back on is left to the subclasses.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Button))]
public abstract class LifeSceneButton : MonoBehaviour
{
    protected Button button;
    protected ILifeService Life => Bridavia.Core.Get<ILifeService>();
    protected virtual void Awake()
    {
        button = GetComponent<Button>();
         button.onClick.AddListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        Events.Trigger(new E_LifeSceneButtonInteractivity { enabled = false });
        OnClick();

    }

    protected abstract void OnClick();
}
