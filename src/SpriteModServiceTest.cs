using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using Random = UnityEngine.Random;

public class SpriteModServiceTest : MonoBehaviour

{
    public Sprite replacement;

    SpriteModService mods => Bridavia.Core.Get<SpriteModService>();

    [SerializeField] private List<RuleTile> ruletiles = new List<RuleTile>();

    private void TestInstantiation()
    {
        // This separate instance is not the registered one, so components bound through Bridavia.Core
        // do not see its changes.
        var service = new SpriteModService();
        // Throws ArgumentOutOfRangeException when no mods are listed.
        service.CurrentSet = service.ModNames[0];
    }

    private void TestChangeSprite()
    {
        SpriteRenderer[] renderers = FindObjectsOfType<SpriteRenderer>();

        SpriteModService service = new SpriteModService();

        foreach(SpriteRenderer renderer in renderers)
        {
            // Each handler writes to its own renderer.
            service[renderer.sprite].sprite.onValueChanged += (Sprite sprite) => renderer.sprite = sprite;
        }
        service.CurrentSet = service.ModNames[0];
    }

    private void TestRandomMod()
    {
        // Integer Random.Range excludes the upper bound, so any index from 0 to Count - 1 can be
        // picked. An empty list throws.
        mods.CurrentSet = mods.ModNames[Random.Range(0, mods.ModNames.Count)];
    }

    private void TestChangeRuletile()
    {
        // cuando carga la escena no llama el refresh (solo pone los tiles en la posición, con sus sprites)
        // se puede llamar a este comando al inicio del juego
        Tilemap[] tilemaps = FindObjectsOfType<Tilemap>();
        foreach (Tilemap map in tilemaps)
        {
            // Makes rule tiles recompute their sprites from neighbors.
            map.RefreshAllTiles();
        }
    }

    private void ChangeToModRuletile()
    {
        Tilemap[] tilemaps = FindObjectsOfType<Tilemap>();
        foreach (Tilemap map in tilemaps)
        {
            // Covers every cell in the bounds, empty ones included, which is why null tiles are
            // checked.
            foreach(Vector3Int pos in map.cellBounds.allPositionsWithin)
            {
                TileBase tile = map.GetTile(pos);
                if(tile != null)
                {
                    // Replacement is matched by tile asset name.
                    TileBase replacement = ruletiles.Find(current => current.name == tile.name);
                    if (replacement != null)
                    {
                        map.SetTile(pos, replacement);
                    }
                }
            }
            // Refreshed after all swaps so each rule tile sees its final neighbors.
            map.RefreshAllTiles();
        }
    }


}
