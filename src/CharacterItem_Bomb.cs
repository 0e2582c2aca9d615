/*
 * Spawns the bomb prefab at the hero's position on use, if the hero has a current bomb, and allows
 * at most one drop every five seconds.
 */
using DG.Tweening;
using UnityEngine;

public class CharacterItem_Bomb : CharacterItem
{
    public GameObject bombPrefab;

    private bool bombPlaced;

    protected override void OnUse(object data)
    {
        PlaceBomb();
    }

    public void PlaceBomb()
    {
        if (!bombPlaced && Hero.instance.currentBomb != null)
        {
            bombPlaced = true;
            Object.Instantiate(bombPrefab, Hero.instance.transform.position, Quaternion.identity);

            // Uses made before this callback fires do nothing.
            DOTween.Sequence().AppendInterval(5).AppendCallback(() => {
                bombPlaced = false;
            });
        }
    }
}
