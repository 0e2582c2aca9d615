/*
 * Makes a platform crumble once the scene's hero has gained the Anvil skill. Update checks for the
 * skill every frame, and the fall is animated with one DOTween sequence.
 */
using DG.Tweening;
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/FragileGround")]
    public class FragileGround : MonoBehaviour
    {

        Hero hero;
        /// <summary>
        /// Stays true after the first collapse, so Collapse runs only once even though Update keeps
        /// seeing the skill.
        /// </summary>
        bool broken;

        void Start()
        {
            hero = FindObjectOfType<Hero>();
        }

        void Update()
        {
            if (hero.currentSkills.Contains(SkillTypes.Anvil))
            {
                if (!broken)
                {
                    broken = true;
                    Collapse();   
                }
            }
        }

        void Collapse()
        {
            // The collider is turned off first so nothing stands on the platform while it
            // animates.
            GetComponent<BoxCollider2D>().enabled = false;
            var outFactor = 5;
            // yOffset sets the rise height, from 0 to 5 units, and time sets the base duration,
            // from 0.5 to 1 second.
            float yOffset = Random.Range(0f, 5f);
            float time = Random.Range(0.5f, 1f);
            DG.Tweening.Sequence s = DOTween.Sequence();
            s.AppendInterval((transform.position - hero.transform.position).magnitude / 5f);
            s.Join(transform.DOMoveX(transform.position.x + Random.Range(-outFactor, outFactor), time * 2f));

            s.Join(transform.DOScale(0f, time * 1.5f));

            s.Join(transform.DORotate(360f * Vector3.forward * Random.value, time * 2f).SetEase(Ease.OutExpo));
            s.Join(transform.DOMoveY(transform.position.y + yOffset, time).SetEase(Ease.OutQuad));
            // SetDelay(time) holds this drop until the rise ends. Both Y targets come from the
            // starting height, so the platform ends 0.5 to 2 times yOffset below where it began.
            s.Join(transform.DOMoveY(transform.position.y - yOffset * Random.Range(0.5f, 2f), time).SetEase(Ease.InQuad).SetDelay(time));
        }
    }
}
