/// <summary>
/// Gives the shared Unity IAP provider the Android full-game product ID from its data asset.
/// </summary>
public class AndroidUnityIAPProvider : UnityIAPProvider
{
    protected override string GetFullGameProductID(UnityIAPData data)
    {
        return data.androidFullGameProductID;
    }
}
