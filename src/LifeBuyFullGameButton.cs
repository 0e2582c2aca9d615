/// <summary>
/// Offers the full-game purchase. The button starts enabled only if the purchase service reports it
/// available, and only then is the service initialized. A Timeout result starts initialization
/// again, and a Connected result enables the button. A click requests the purchase. On completion
/// the life scene buttons are made interactive again, and a successful purchase also goes from the
/// life scene to gameplay.
/// </summary>
public class LifeBuyFullGameButton : LifeSceneButton
{
    const string PURCHASE_FAILED_KEY = "ui/popup/error/purchasefailed";
    IIAPService IAPService => Bridavia.Core.Get<IIAPService>();
    IPopupService Popup => Bridavia.Core.Get<IPopupService>();
    ILocalizationService Localization => Bridavia.Core.Get<ILocalizationService>();
    private void Start()
    {
        var IAPAvailable = IAPService.Available;
        button.enabled = IAPAvailable;

        if (IAPAvailable)
        {
            IAPService.Initialize(OnInitialized);
        }

    }

    private void OnInitialized(IAPConnectionResult result)
    {
        switch(result)
        {
            case IAPConnectionResult.Connected:
                button.enabled = true;
                break;
            case IAPConnectionResult.Timeout:
                IAPService.Initialize(OnInitialized);
                break;
        }
    }
    protected override void OnClick()
    {
        IAPService.PurchaseFullGame(OnCompletePurchase);
    }

    private void OnCompletePurchase(bool success)
    {
        Events.Trigger(new E_LifeSceneButtonInteractivity { enabled = true });
        if (success)
        {
            Events.Trigger(new E_GoToGameplayFromLifeScene { });
        }
    }
}
