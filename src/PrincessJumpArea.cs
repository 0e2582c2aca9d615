/*
 * When a collider enters and the jumping princess object is inactive, the carried princess sprite
 * is hidden and the jumping copy is shown at its position, mirrored by side. A message is shown
 * from the landed child, and the copy is tweened along one of two fixed world-space paths. On
 * completion the jumping sprite is hidden, the landed child is activated and the message is
 * hidden. Because princessJumping stays active afterwards, the sequence runs at most once.
 */
using UnityEngine;
using DG.Tweening;
using I2.Loc;
public class PrincessJumpArea : TriggerArea
{
    [SerializeField] LocalizedString princessMessaje;
    [SerializeField] GameObject princessJumping;
    [SerializeField] float velocity; 
    /// <summary>
    /// World coordinates; the second point of each path gets z = 0 from the two-argument
    /// constructor.
    /// </summary>
    [SerializeField] Vector3[] rightPoints = { new Vector3(373.11f, 8.311598f, 0f), new Vector3(374.6f,7.404415f) };
    [SerializeField] Vector3[] leftPoints = { new Vector3(367.7178f, 8.311598f, 0f), new Vector3(365.956f,7.404415f) };


    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        if (!princessJumping.activeSelf)
        {
            // True when the entering collider is left of the area, which flips the sprite with x
            // scale -1 and selects leftPoints.
            var toRight = collider.transform.position.x < transform.position.x;
            var princess = Hero.instance.GetItem(ItemTypes.Princess);
            var princessLanded = princessJumping.transform.GetChild(0).gameObject;
            var chatData = new LinearCalulatedTimeReadingChatData(princessLanded, princessMessaje, 1f, 0.15f, false, ChatImportances.Undefined);

            princess.GetComponent<SpriteRenderer>().enabled = false;
            princessJumping.transform.localScale = new Vector3(toRight ? -1 : 1, 1, 1);
            princessJumping.SetActive(true);
            princessJumping.transform.position = princess.transform.position;
            ChatManager.DisplayMessage(chatData);
            // SetSpeedBased makes velocity a rate in units per second rather than a duration.
            princessJumping.transform.DOPath(toRight ? leftPoints : rightPoints, velocity).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() => 
            {
                princessJumping.GetComponent<SpriteRenderer>().enabled = false;
                princessLanded.SetActive(true);
                ChatManager.HideMessage(chatData);
            });
        }
    }

    /// <summary>
    /// Draws every point of both paths so they can be placed in the scene view.
    /// </summary>
    protected override void OnDrawGizmos()
    {
        base.OnDrawGizmos();
        Gizmos.color = Color.blue;
        for (int i = 0; i < rightPoints.Length; ++i)
        {
            Gizmos.DrawWireSphere(rightPoints[i], 0.1f);
        }

        for (int i = 0; i < leftPoints.Length; ++i)
        {
            Gizmos.DrawWireSphere(leftPoints[i], 0.1f);
        }
    }
}
