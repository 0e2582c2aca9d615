using UnityEngine;

public static class ItemUtils
{
    /// <summary>
    /// Destroys the dark stone the hero carries, if he carries it: particles where it was, the
    /// item removed, the run flagged and the message narrated.
    /// </summary>
    public static void DestroyDarkstone(Hero hero, GameObject particlesPrefab, string message)
    {
        CharacterItem darkstone = hero.GetItem(ItemTypes.DarkStone);
        if (darkstone != null)
        {
            Object.Instantiate(particlesPrefab, darkstone.transform.position, Quaternion.identity);
            hero.RemoveTreasure(ItemTypes.DarkStone);
            GameplayDirector.instance.isDarkStoneDestroyed = true;
            Events.Trigger(new E_Narrate { text = message });
        }
    }
}
