/*
 * On the first entry into its trigger, switches to the open sprite and loads the treasure ending
 * one second later.
 */
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/TreasureChest")]
    public class TreasureChest : MonoBehaviour
    {
        public Sprite openSprite;

        bool open;

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (open)
            {
                return;
            }
            // Once open is true, later entries return early, so the ending is scheduled only once.
            open = true;
            GetComponent<SpriteRenderer>().sprite = openSprite;
            Invoke(nameof(LoadEnding), 1);
        }

        void LoadEnding()
        {
            GameManager.LoadEnding(EndingTypes.Treasure);
        }
    }
}
