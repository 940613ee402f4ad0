// Part of the stand-in for the Unity engine: Animator (parameters, no playback),
// AnimatorStateInfo and StateMachineBehaviour (entered through EngineHost.EnterState).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the bool parameters; the host reads Parameters.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>Every parameter set so far, by name (for the host).</summary>
        public IReadOnlyDictionary<string, object> Parameters { get { return values; } }

        T Get<T>(string name) { return values.TryGetValue(name, out object v) && v is T t ? t : default(T); }
        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public float GetFloat(string name) { return Get<float>(name); }
    }

    public struct AnimatorStateInfo { }

    /// <summary>Script on an animator state; the host calls it through EngineHost.EnterState.</summary>
    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
