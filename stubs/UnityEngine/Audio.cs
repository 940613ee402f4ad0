// Stand-in for the Unity engine (part of the engine stand-in): AudioClip and AudioSource, which plays nothing but
// tells the host what it plays ("sound: <object> <clip>").
using System;

namespace UnityEngine
{
    /// <summary>A sound by name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        [NonSerialized] bool playing;

        /// <summary>True after Play until Stop (or until the source is disabled).</summary>
        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            if (!isActiveAndEnabled) { EngineHost.Report("log: Can not play a disabled audio source"); return; }
            playing = true;
            Tell(clip);
        }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip)
        {
            if (!isActiveAndEnabled) { EngineHost.Report("log: Can not play a disabled audio source"); return; }
            Tell(clip);
        }

        void Tell(AudioClip c)
        {
            EngineHost.Report((mute ? "sound (muted): " : "sound: ") + name + " " + (c == null ? "null" : c.name));
        }

        internal override void EngineEnable(bool enabledNow)
        {
            if (!enabledNow) playing = false;
        }
    }
}
