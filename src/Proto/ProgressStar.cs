/*
 * Reveals the star for one ending only if progression has that ending unlocked. It tints the image
 * white, scales it in with a delay based on sibling order, and then keeps it wobbling forever.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Proto
{
    [AddComponentMenu("Proto/ProgressStar")]
    public class ProgressStar : MonoBehaviour {
        public EndingTypes ending;
        // Start is called before the first frame update
        void Start() {
            var service = Bridavia.Core.Get<IProgressionService>();
            bool unlocked = service.IsProtoEndingUnlocked(ending);
            // Locked stars keep their editor colour and get no animation.
            if (!unlocked) {
                return;
            }
            var image = GetComponent<Image>();
            image.color = Color.white;
            transform.localScale = Vector3.zero;
            // Each sibling index adds 0.1 seconds of delay, so the star at index 2 starts growing
            // at 0.2 seconds.
            transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack).SetDelay(transform.GetSiblingIndex() * 0.1f);
            transform.DOPunchRotation(Vector3.forward * 15, 2f, 2).SetLoops(-1).SetDelay(Random.value);
        }
    }
}
