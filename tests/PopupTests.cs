/*
 * Drives the popup service through a queue of four errors and checks that only one shows at a
 * time. The popup on screen holds focus and hands it back to the menu button selected before.
 * Button popups close when clicked, the timeout popup runs its action once its time is up, and the
 * blocking popup, which shows no button, closes when the background is tapped.
 */
using Bridavia;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PopupTests : TestGame
{
    [Fact]
    public void ErrorsQueueOneAtATimeAndCloseByButtonTimeoutOrBackgroundTap()
    {
        Ui.AddEventSystem();
        var menu = Menus.Button(new GameObject("Menu"), "Play");
        Ui.Select(menu);
        // Unity may start the manager before the animations on the same object.
        var animations = Object.FindObjectOfType<PopupAnimations>();
        // Keeping the animations disabled through one frame makes the manager start first every
        // time; they are enabled again before any popup opens.
        animations.enabled = false;
        Engine.Frame();
        animations.enabled = true;
        var popups = Object.FindObjectOfType<PopupManager>().transform;
        // Button and blocking errors show in ErrorPopup, the timeout error in ErrorRetryPopup.
        Transform error = popups.Find("Panel/ErrorPopup"), retry = popups.Find("Panel/ErrorRetryPopup");
        string Message(Transform popup) => popup.Find("Message").GetComponent<TextMeshProUGUI>().text;
        int pressed = 0, timedOut = 0;
        var popup = Core.Get<IPopupService>();
        popup.Error(new ErrorPopupData { type = ErrorPopupType.WithButton, message = "No connection", action = () => pressed++ });
        popup.Error(new ErrorPopupData { type = ErrorPopupType.WithButton, message = "Still no connection", action = () => pressed++ });
        popup.Error(new ErrorPopupData { type = ErrorPopupType.WithTimeout, message = "Retrying", time = 2, action = () => timedOut++ });
        popup.Error(new ErrorPopupData { type = ErrorPopupType.Blocking, message = "Busy" });
        // 0.3 seconds lets the first popup finish opening; the same wait follows each close.
        Engine.Run(0.3f);

        Assert.Equal("No connection", Message(error));
        Assert.Equal(0.6f, popups.Find("Background").GetComponent<Image>().color.a, 3);
        Assert.Equal(error.Find("Button").gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.False(retry.gameObject.activeSelf);
        for (int i = 1; i <= 2; i++)
        {
            Ui.Click(error.Find("Button"));
            Assert.Equal(i, pressed);
            Assert.Equal(menu.gameObject, EventSystem.current.currentSelectedGameObject);
            Engine.Run(0.3f);
        }
        Assert.False(error.gameObject.activeSelf);
        Assert.Equal("Retrying", Message(retry));

        // The timeout is 2 seconds: after 1.5 it has not fired, after 2.1 it has.
        Engine.Run(1.5f);
        Assert.Equal(0, timedOut);
        Engine.Run(0.6f);
        Assert.Equal(1, timedOut);
        Engine.Run(0.3f);
        Assert.Equal("Busy", Message(error));
        Assert.False(error.Find("Button").gameObject.activeSelf);

        Ui.Click(popups.Find("Background"));
        Engine.Run(0.3f);
        Assert.False(error.gameObject.activeSelf);
        Assert.False(popups.Find("Panel").gameObject.activeSelf);
        // The blocking error has no action, so the count stays at the two button presses.
        Assert.Equal(2, pressed);
    }
}
