/*
 * A shop trigger that sells a cannon for rupees carried in the hero's bag, answering each visit
 * with a chat message. On entry it checks in this order: cannon already available, no bag, too few
 * rupees. Otherwise it makes the sale: it unlocks the cannon through CannonsManager and takes
 * requiredRupees out of the bag. Leaving the trigger hides the message.
 */
using UnityEngine;

public class CannonShop : MonoBehaviour
{
    [SerializeField]
    private int requiredRupees;
    [SerializeField]
    private CannonType cannonToUnlock;

    [Header("Texts")]
    [SerializeField, Multiline]
    private string takeTheBagText;
    [SerializeField, Multiline]
    private string notEnoughRupeesText;
    [SerializeField, Multiline]
    private string sellCannonText;
    [SerializeField, Multiline]
    private string alreadyAcquiredText;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, so these are only
    /// default texts; inspector values replace them.
    /// </summary>
    private void Reset()
    {
        takeTheBagText = "Pick up that bag. It's free!!";
        notEnoughRupeesText = "You can use that bag to collect gems. Bring me 5 and I'll give you something nice...";

        sellCannonText = "Yeah, juicy gems. Thanks for purchasing our top notch cannons. It'll soon be installed in your property";

        alreadyAcquiredText = "I hope you enjoy your cannon. By the way, we are not responsible for any malfunction it may present";
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The search includes children, so a collider on an object above the Hero component also
        // counts.
        Hero hero = collision.gameObject.GetComponentInChildren<Hero>();
        if (hero != null)
        {
            if (CannonsManager.instance.IsCannonAvailable(cannonToUnlock))
            {
                ChatManager.DisplayMessage(new WithoutTimeReadingChatData(gameObject, alreadyAcquiredText, false));
            }
            else
            {
                // Finds the first item of type Bag. If that item is not a CharacterItem_Bag, the
                // cast gives null and the hero is told to take the bag.
                CharacterItem_Bag bag = hero.currentItems.Find(x => x.ItemType == ItemTypes.Bag) as CharacterItem_Bag;
                if (bag != null)
                {
                    // The exact amount is enough. For example, with requiredRupees 5 and a bag
                    // holding 5, the sale goes through and leaves 0.
                    if (bag.CurrentAmount >= requiredRupees)
                    {
                        ChatManager.DisplayMessage(new WithoutTimeReadingChatData(gameObject, sellCannonText, false));

                        CannonsManager.instance.UnlockCannon(cannonToUnlock);
                        // The price is taken off by adding a negative amount.
                        bag.AddRupees(-requiredRupees);
                    }
                    else
                    {
                        ChatManager.DisplayMessage(new WithoutTimeReadingChatData(gameObject, notEnoughRupeesText, false));
                    }
                }
                else
                {
                    ChatManager.DisplayMessage(new WithoutTimeReadingChatData(gameObject, takeTheBagText, false));
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponentInChildren<Hero>() != null)
        {
            ChatManager.HideMessage();
        }
    }
}
