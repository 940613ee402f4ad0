// Stand-in for the Unity engine (part of the engine stand-in): Animator (parameters and current state, no playback),
// AnimatorStateInfo and StateMachineBehaviour (entered through EngineHost.EnterState).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps bool/float/int/trigger parameters and the state last played; the host reads Parameters.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        /// <summary>The state named in the last Play/CrossFade (null before).</summary>
        public string currentState { get; private set; }
        /// <summary>Every parameter set so far, by name (for the host).</summary>
        public IReadOnlyDictionary<string, object> Parameters { get { return values; } }

        T Get<T>(string name) { return values.TryGetValue(name, out object v) && v is T t ? t : default(T); }
        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { values[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { values[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetTrigger(string name) { values[name] = true; }
        public void ResetTrigger(string name) { values[name] = false; }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { currentState = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(currentState); }
        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;
        internal AnimatorStateInfo(string name) { stateName = name; }
        public bool IsName(string name) { return stateName != null && (stateName == name || name.EndsWith("." + stateName)); }
        public int shortNameHash { get { return Animator.StringToHash(stateName); } }
        public int fullPathHash { get { return Animator.StringToHash(stateName); } }
        public float normalizedTime { get { return 0f; } }
        public float length { get { return 0f; } }
        public bool loop { get { return false; } }
    }

    /// <summary>Script on an animator state; the host calls it through EngineHost.EnterState.</summary>
    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
