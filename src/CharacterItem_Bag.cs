using UnityEngine;

/// <summary>
/// The rupee bag: it collects the rupees it touches, and shops take their price from it.
/// </summary>
public class CharacterItem_Bag : CharacterItem
{
    public int currentAmount;

    public int CurrentAmount => currentAmount;

    /// <summary>
    /// A negative amount pays.
    /// </summary>
    public void AddRupees(int amount)
    {
        currentAmount += amount;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        collision.GetComponent<Rupee>()?.Pick(this);
    }
}
