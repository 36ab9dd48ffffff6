// Stand-in for Unity's engine (not the real engine): audio sources, listener and mixer (nothing is heard).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>Records the source's object name in StandIn.PlayedSounds when a listener is on in the scene.</summary>
        public void Play()
        {
            if (go is null || go.destroyed || !go.activeInHierarchy || !isEnabled || go.InPrefab) return;
            isPlaying = true;
            foreach (var l in Runtime.listeners)
                if (!l.destroyed && l.isEnabled && !l.go.destroyed && l.go.activeInHierarchy && !l.go.InPrefab)
                {
                    StandIn.PlayedSounds.Add(go.name);
                    return;
                }
        }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : ScriptableObject
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
