// Stand-in for Platformer PRO (Enemy): plain stand-in, a data holder recording the damage it took.
using UnityEngine;

namespace PlatformerPro
{
    public class Enemy : MonoBehaviour
    {
        /// <summary>Stand-in only: the damage taken so far.</summary>
        public int DamageTaken { get; private set; }

        public void Damage(DamageInfo info) => DamageTaken += info.Amount;
    }
}
