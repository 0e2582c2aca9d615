/*
 * Serves character item assets and colour palettes by type. Items are loaded once from Resources
 * under "Items/Prefabs" when the provider is constructed. Palettes are added at runtime through
 * RegisterPallete. The Default palette is never stored; a LutInfo created by this provider stands
 * in for it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ResourceProvider : IResourceService
{
    private static readonly string ItemPrefabsPath = "Items/Prefabs";

    private readonly Dictionary<PaletteTypes, PaletteObject> palettes = new Dictionary<PaletteTypes, PaletteObject>();
    private readonly Dictionary<ItemTypes, CharacterItem> items = new Dictionary<ItemTypes, CharacterItem>();

    private readonly LutInfo DefaultLut = new LutInfo();

    public ResourceProvider()
    {
        loadItems();
    }

    public CharacterItem GetItem(ItemTypes type)
    {
        // An item type with no loaded asset throws KeyNotFoundException.
        return items[type];
    }

    public LutInfo GetLut(PaletteTypes palette)
    {
        if (palette == PaletteTypes.Default)
            return DefaultLut;
        else
            return palettes[palette].lutInfo;
    }

    public PaletteTypes GetPaletteTypeByMilestone(MilestoneTypes milestoneAssociated)
    {
        if (milestoneAssociated == MilestoneTypes.None)
        {
            return PaletteTypes.Default;
        }
        // SingleOrDefault throws InvalidOperationException when two or more registered palettes
        // share the milestone.
        return palettes.Values.SingleOrDefault(paletteObject => paletteObject.milestoneAssociated == milestoneAssociated).paletteType;
    }

    public void RegisterPallete(PaletteObject palette)
    {
        // Registering the same palette type again replaces the earlier palette.
        if (palette.paletteType != PaletteTypes.Default)
            palettes[palette.paletteType] = palette;
    }

    private void loadItems()
    {
        foreach (var item in Resources.LoadAll<CharacterItem>(ItemPrefabsPath))
        {
            // When assets share an ItemType, the one loaded last wins.
            items[item.ItemType] = item;
        }
    }
}
