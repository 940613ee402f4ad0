// Stand-in for the Unity engine (part of the engine stand-in): AudioClip and AudioSource, which plays nothing but
// tells the host what it plays ("sound: <object> <clip>").
using System;

namespace UnityEngine
{
    /// <summary>A sound by name; length 0 means unknown (a played clip then counts as playing until stopped).</summary>
    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool mute, loop;
        /// <summary>Plays the clip when enabled. Off by default here (Unity's default is on), so scenes stay quiet until asked.</summary>
        public bool playOnAwake;
        [NonSerialized] bool playing, paused;
        [NonSerialized] double startedAt;

        /// <summary>True after Play until Stop/Pause, or until a clip of known length has run out (real time).</summary>
        public bool isPlaying
        {
            get
            {
                if (playing && !loop && clip != null && clip.length > 0f && EngineHost.realTime - startedAt >= clip.length) playing = false;
                return playing;
            }
        }

        public void Play()
        {
            if (!isActiveAndEnabled) { EngineHost.Report("log: Can not play a disabled audio source"); return; }
            playing = true;
            paused = false;
            startedAt = EngineHost.realTime;
            Tell(clip);
        }
        public void Stop() { playing = paused = false; }
        public void Pause() { if (playing) { playing = false; paused = true; } }
        public void UnPause() { if (paused) { playing = true; paused = false; } }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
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
            if (!enabledNow) playing = paused = false;
            else if (playOnAwake && clip != null) Play();
        }
    }
}
