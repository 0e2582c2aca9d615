/// <summary>
/// Lets the player watch an ad for an extra life. The button is interactable only while current
/// life is below the maximum and an ad is ready. This is rechecked at Start, on life changes, when
/// an ad becomes ready and after a claim completes. A finished ad claims the life, and any ad
/// result then re-enables the life scene buttons.
/// </summary>
public class LifeShowAdButton : LifeSceneButton
{
    private IAdsService Ads => Bridavia.Core.Get<IAdsService>(); 
    protected override void Awake()
    {
        base.Awake();
        Life.OnChanged += OnChanged;
        Ads.OnReady += OnReady;
    }
    protected void Start()
    {
        CheckButtonAvailability();
    }

    protected override void OnClick()
    {
        Ads.Show(OnAdEnd);
    }
    private void OnChanged(LifeData data)
    {
        CheckButtonAvailability();
    }
    private void OnCompleteRequest()
    {
        CheckButtonAvailability();
    }
    private void OnReady()
    {
        CheckButtonAvailability();
    }
    void CheckButtonAvailability()
    {
        button.interactable = Life.Metadata.data.current < Life.Metadata.max && Ads.Ready;
    }


    private void OnAdEnd(AdResult result)
    {
        if(result == AdResult.Finished)
        {
            Life.ClaimExtraLife(OnCompleteRequest);
        }

        Events.Trigger(new E_LifeSceneButtonInteractivity { enabled = true });
    }

    private void OnDestroy()
    {
        Life.OnChanged -= OnChanged;
        Ads.OnReady -= OnReady;
    }
}
