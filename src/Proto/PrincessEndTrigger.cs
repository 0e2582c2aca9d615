/*
 * The first collider to enter the trigger starts a one-second wait, after which a princess ending
 * is loaded based on whether the hero has the Shield skill.
 */
using UnityEngine;

namespace Proto
{
    [AddComponentMenu("Proto/PrincessEndTrigger")]
    public class PrincessEndTrigger : MonoBehaviour {

        bool open;

        private void OnTriggerEnter2D(Collider2D collision) {
            if (open) {
                return;
            }
            open = true;
            Invoke(nameof(LoadEnding), 1);
        }

        void LoadEnding()
        {
            var hero = FindObjectOfType<Hero>();
            // With Shield, the PrincessNoEquipment ending loads, and without it the Princess
            // ending loads. The hero's skills are checked when the ending loads, not when the
            // trigger is entered.
            if (hero.currentSkills.Contains(SkillTypes.Shield)) {
                GameManager.LoadEnding(EndingTypes.PrincessNoEquipment);
            } else {
                GameManager.LoadEnding(EndingTypes.Princess);
            }
        }
    }
}
