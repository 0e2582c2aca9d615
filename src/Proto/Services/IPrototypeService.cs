/*
 * Contract for the prototype's lifecycle and pause: initialize, reset and shut down, raise pause
 * and unpause events, and show the pause display.
 */
using Rewired;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using Bridavia.Services.Bootstrapper;
using TMPro;
using I2.Loc;

namespace Proto.Services
{
    public interface IPrototypeService
    {
        event Action onPause;
        event Action onUnpause; 
        
        bool Loaded { get; }
        /// <summary>
        /// Set-only, so callers hand in the PauseController but cannot read it back.
        /// </summary>
        PauseController Pause { set; }
        void Initialize();
        void Reset();
        void Shutdown();
        void NotifyPause();
        void NotifyUnpause();
        void DisplayPause();
    }
}
