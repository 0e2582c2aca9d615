/*
 * Marks itself as the hero's current bomb while any collider overlaps its trigger. When exploded,
 * it scatters every child of its parent with random tweens and hides each one as it lands. It also
 * loads its ending if one is set, records the parent's sibling index with BoulderManager and hides
 * the parent just after the longest scatter.
 */
using DG.Tweening;


using UnityEngine;

public class Boulder : MonoBehaviour {
    public EndingTypes endingOnExplode;
    void OnTriggerEnter2D (Collider2D collision) {
        Hero.instance.currentBomb = this;
    }

    void OnTriggerExit2D (Collider2D collision) {
        Hero.instance.currentBomb = null;
    }

    public void Explode () {
        DisableCollider (transform.parent.GetComponent <Collider2D> ());
        
        // Iterates the parent's children, this boulder included, so every piece flies apart.
        foreach (Transform brother in transform.parent) {
            DisableCollider (brother.GetComponent <Collider2D> ());
            
            float specificExplosionTime = Random.Range (0.5f, 1);
            
            brother.transform.DOMoveX (Random.Range (-2f, 2), specificExplosionTime).SetRelative ().SetEase (Ease.Linear);
            // Two yoyo loops of half the time each make a full up-and-down arc lasting the same
            // time as the horizontal move.
            brother.transform.DOMoveY (Random.Range (0f, 4), specificExplosionTime * 0.5f).SetRelative ().SetLoops (2, LoopType.Yoyo).SetEase (Ease.OutQuad)
            .OnComplete (delegate {
                DOTween.Sequence ().InsertCallback (0.01f, delegate {
                    brother.gameObject.SetActive (false);
                });
            });

            brother.transform.DOScale (0, specificExplosionTime).SetEase (Ease.InBack);
            brother.transform.DORotate (Vector3.forward * Random.value * 360, specificExplosionTime);
        }
        
        if (endingOnExplode != EndingTypes.None)
        {
            GameplayDirector.LoadEnding(endingOnExplode);
        }
        
        BoulderManager.AddRemovedBoulder (transform.parent.GetSiblingIndex ());
        // 1.01 seconds is just past the longest possible scatter time of 1, so every piece has
        // finished before the parent is hidden.
        DOTween.Sequence ().InsertCallback (1.01f, delegate {
            transform.parent.gameObject.SetActive (false);
        });
    }

    static void DisableCollider (Collider2D col) {
        if (col != null) {
            col.enabled = false;
        }
    }
}
