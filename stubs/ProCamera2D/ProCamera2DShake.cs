// Stand-in for ProCamera2D's shake extension: plain stand-in. A shake lasts its preset's duration on
// the frame loop's scaled time, then calls OnShakeCompleted; the camera is not displaced.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        public List<ShakePreset> ShakePresets = new List<ShakePreset>();
        public Action OnShakeCompleted;

        Tween shake;

        public bool IsShaking => shake.IsActive();

        public void Shake(int presetIndex) => Shake(ShakePresets[presetIndex]);

        public void Shake(ShakePreset preset)
        {
            StopShaking();
            shake = DOTween.Sequence().AppendInterval(preset.Duration).AppendCallback(() =>
            {
                shake = null;
                OnShakeCompleted?.Invoke();
            });
        }

        /// <summary>Ends the shake without calling OnShakeCompleted.</summary>
        public void StopShaking()
        {
            shake?.Kill();
            shake = null;
        }
    }
}
