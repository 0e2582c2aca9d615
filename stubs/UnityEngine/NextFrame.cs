// Stand-in-only part of the Unity engine stand-in: a hidden object kept across scenes that runs
// the answers of the service stand-ins (PlayFab, Unity Ads) on the next frame, as their SDKs
// answer asynchronously.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal class NextFrame : MonoBehaviour
    {
        static NextFrame instance;
        readonly List<Action> pending = new List<Action>();

        public static void Later(Action answer)
        {
            if (instance == null)
            {
                instance = new GameObject("NextFrame").AddComponent<NextFrame>();
                DontDestroyOnLoad(instance.gameObject);
            }
            instance.pending.Add(answer);
        }

        void Update()
        {
            var due = pending.ToArray();
            pending.Clear();
            foreach (var answer in due) answer();
        }
    }
}
