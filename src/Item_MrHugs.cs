/*
 * Lets the hero hug a nearby huggable target. On use it searches a box on the hero's facing side
 * for the first collider whose parent is IHuggable and that either may pass obstacles or has a
 * clear line to it. When a target is found, it saves and clears the hero's collision masks and
 * terminal velocity, raises his sorting order, and runs a tween sequence that hops him beside the
 * target, calls Hug, and restores everything at actionDuration. When none is found, it plays the
 * failed-hug sound and animation. HookPoint only holds an impact position.
 */
using DG.Tweening;
using PlatformerPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HookPoint {
    public Vector3 impactPosition;
}

public class CharacterItem_MrHugs : CharacterItem
{
    private const PlatformerPro.AnimationState HugApproachAnimation = (PlatformerPro.AnimationState)260;
    private const PlatformerPro.AnimationState HugAnimation = (PlatformerPro.AnimationState)4000;
    private const PlatformerPro.AnimationState FailedHugAnimation = (PlatformerPro.AnimationState)20;

    public float hugHeight = 0.5f;

    public AudioSource failedHugSound;
    public AudioSource validHugSound;

    public GameObject hearthParticle;

    public float validHugDuration = 2;
    public float failedHugDuration = 0.5f;

    public LayerMask  collisionMask;
    public float      maxHugDistance = 6;
    public float      hugOffset = 3;

    /// <summary>
    /// Hero settings saved when a hug starts and written back by the sequence's last callback.
    /// </summary>
    private int previousGeometryLayers;
    private int previousPassthroughLayers;
    private int previousLayerMask;
    private float previousTerminalVelocity;
    
    protected override void OnUse(object data)
    {
        Transform target = Hero.instance.transform;

        float huggingDir = Mathf.Sign(Hero.instance.transform.localScale.x);
        // The search center sits hugOffset units ahead of the hero on his facing side; with
        // hugOffset 3 and a negative x-scale it lies 3 units to his left.
        Vector2 hugCenterOffset = huggingDir * hugOffset * Vector2.right;
        Vector2 lookPosition = (Vector2)target.position + hugCenterOffset;
        Instantiate(hearthParticle, transform.position + Vector3.up * 0.5f, Quaternion.identity);
        IHuggable foundTarget = null;
        foreach (Collider2D other in Physics2D.OverlapBoxAll(lookPosition,
            new Vector2(maxHugDistance * 2 - 1, 3), 0))
        {
            Vector3 relativePosition = other.transform.position - (Vector3)lookPosition;
            if (Mathf.Sign(relativePosition.x) == huggingDir &&
                Mathf.Abs(relativePosition.x) < maxHugDistance && 
                Mathf.Abs(relativePosition.y) < maxHugDistance*0.5f)
            {
                IHuggable huggable = other.GetComponentInParent<IHuggable>();
                Debug.DrawLine(lookPosition, other.transform.position, Color.red, 3);                
                if (huggable != null)
                {
                    if (huggable.CanPassObstacles || 
                        !Physics2D.Linecast(lookPosition, (Vector2)other.transform.position, (int)collisionMask))
                    {                        
                        Debug.DrawLine(lookPosition, other.transform.position, Color.green, 3);
                        other.enabled = false; // workaround, de verdad que solo con eso podes saber precisamente cuando tenes que hapear
                        foundTarget = huggable;
                        break;
                    }
                }
            }
        }

        if (foundTarget != null)
        {
            IHuggable huggable = foundTarget;
            huggable.hugTarget.SendMessage("OnHugStart", SendMessageOptions.DontRequireReceiver);
            Debug.Log("Found hug target: " + huggable.ToString());

            // The horizontal gap minus a quarter unit: a target 3 units away gives 2.75 and, with
            // validHugDuration 2, a 4.75-second hug.
            var offsetHugging = Mathf.Abs((huggable.hugTarget.transform.position - target.position).x) - 0.25f;
            actionDuration = validHugDuration + offsetHugging;
            Hero.instance.character.ForceAnimation(HugApproachAnimation, actionDuration);
            GameplayDirector.instance.PauseDisabled = true;
            validHugSound.Play();

            previousGeometryLayers = (int)Hero.instance.character.geometryLayerMask;
            previousPassthroughLayers = (int)Hero.instance.character.passthroughLayerMask;
            previousLayerMask = (int)Hero.instance.character.layerMask;
            previousTerminalVelocity = Hero.instance.character.terminalVelocity;
            // With empty masks the tweens move the hero through geometry, and the fall-speed cap
            // is set to zero.
            Hero.instance.character.geometryLayerMask = new LayerMask();
            Hero.instance.character.passthroughLayerMask = new LayerMask();
            Hero.instance.character.layerMask = new LayerMask();
            Hero.instance.character.terminalVelocity = 0;
            var previousSortingOrder = Hero.instance.spriteRenderer.sortingOrder;
            // Raised to 60 for the hug; the old order is captured by the closure and restored at
            // actionDuration.
            Hero.instance.spriteRenderer.sortingOrder = 60;

            var targetHugPosition = target.position.x + huggingDir * offsetHugging;
            var sq = DOTween.Sequence();
            // The horizontal move takes the first half. The hero rises to hugHeight above the
            // higher of himself and the target in the first quarter, drops to the target's height
            // plus 0.125 in the second, then a DOMove holds that spot for the second half.
            sq.Insert(0, target.DOMoveX(targetHugPosition, actionDuration*0.5f).SetEase(Ease.Linear));
            sq.Insert(0, target.DOMoveY(Mathf.Max(target.position.y + hugHeight, huggable.hugTarget.transform.position.y+ hugHeight), actionDuration*.25f).SetEase(Ease.OutQuad));
            sq.Insert(actionDuration*.25f, target.DOMoveY(huggable.hugTarget.transform.position.y+0.125f, actionDuration*.25f).SetEase(Ease.InQuad));
            sq.Insert(actionDuration*0.5f, target.DOMove(new Vector3(targetHugPosition, huggable.hugTarget.transform.position.y+0.125f, target.position.z), actionDuration*0.5f));
            sq.InsertCallback(actionDuration*0.5f, () =>
            {
                Hero.instance.character.ForceAnimation(HugAnimation, actionDuration*0.5f);
            });
            sq.InsertCallback(actionDuration * 0.5f, () =>
            {
                Instantiate(hearthParticle, (this.transform.position + huggable.hugTarget.transform.position) * 0.5f + Vector3.up * 0.5f, Quaternion.identity);
            });
            // Hug runs at the top of the hop, a quarter of the way in, before the hug animation
            // and the hearts at the halfway mark.
            sq.InsertCallback(actionDuration*.25f, () =>
            {
                huggable.Hug();
            });
            sq.InsertCallback(actionDuration, () =>
            {
                Hero.instance.spriteRenderer.sortingOrder = previousSortingOrder;
            });
            // The final step re-enables the target's own collider, sends OnHugEnd, and puts back
            // the saved masks, fall limit and pause permission.
            sq.InsertCallback(actionDuration, () =>
            {
                var extraCollider = huggable.hugTarget.GetComponent<Collider2D>();
                if (extraCollider != null)
                {
                    extraCollider.enabled = true;
                }

                huggable.hugTarget.SendMessage("OnHugEnd", SendMessageOptions.DontRequireReceiver);
                Hero.instance.character.passthroughLayerMask = (LayerMask)previousPassthroughLayers;
                Hero.instance.character.geometryLayerMask = (LayerMask)previousGeometryLayers;
                Hero.instance.character.layerMask = (LayerMask)previousLayerMask;
                Hero.instance.character.terminalVelocity = previousTerminalVelocity;
                GameplayDirector.instance.PauseDisabled = false;
            });
        }
        else
        {
            failedHugSound.Play();
            // Overwrites the shared actionDuration, as the successful branch also does.
            actionDuration = failedHugDuration;
            Hero.instance.character.ForceAnimation(FailedHugAnimation, actionDuration);            
        }
    }
    
    public override void PrepareToSacrifice()
    {
        base.PrepareToSacrifice();
        transform.localScale = Vector2.one;
    }
}
