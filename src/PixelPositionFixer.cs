using UnityEngine;

/// <summary>
/// Snaps its object to the pixel grid (1/8 unit) when asked, so an item lodged in a body does not
/// sit between pixels.
/// </summary>
public class PixelPositionFixer : MonoBehaviour
{
    public void FixPosition()
    {
        transform.localPosition = new Vector3(Mathf.Round(transform.localPosition.x * 8) / 8, Mathf.Round(transform.localPosition.y * 8) / 8, transform.localPosition.z);
    }
}
