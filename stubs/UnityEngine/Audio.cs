// Part of the stand-in for the Unity engine: AudioClip and AudioSource, which plays nothing but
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
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] long playedAt;

        /// <summary>
        /// A looping source plays from Play until Stop (or until it is disabled). A clip here is blank and has no
        /// length, so any other source plays only in the frame of its Play.
        /// </summary>
        public bool isPlaying { get { return playing && (loop || playedAt == EngineHost.frame); } }

        public void Play()
        {
            if (!isActiveAndEnabled) { EngineHost.Report("log: Can not play a disabled audio source"); return; }
            playing = true;
            playedAt = EngineHost.frame;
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
