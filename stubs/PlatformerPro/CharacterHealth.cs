// Stand-in for Platformer PRO (CharacterHealth): plain stand-in, the component that marks what a
// character can be hurt through; a damage call (made by an enemy's hit, here by the host or a test)
// raises its damage event, and nothing else is kept.
using System;
using UnityEngine;

namespace PlatformerPro
{
    public class CharacterHealth : MonoBehaviour
    {
        public event EventHandler<DamageInfoEventArgs> Damaged;

        public void Damage(DamageInfo info) => Damaged?.Invoke(this, new DamageInfoEventArgs(info));
    }
}
