// Plain stand-in of the Unity engine (no renderer): an Animator keeps its parameters and plays the
// one clip the host gives it each time it is enabled; the clip's timed events are sent by
// SendMessage, and its StateMachineBehaviours get OnStateExit when a clip that doesn't loop ends.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public bool loop;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public AnimationClip clip;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly HashSet<string> triggers = new HashSet<string>();
        float clipTime;
        bool playing;

        public void SetTrigger(string name) { triggers.Add(name); }
        /// <summary>Whether the trigger was set (no state machine consumes it here).</summary>
        public bool IsTriggerSet(string name) { return triggers.Contains(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

        void OnEnable()
        {
            clipTime = 0f;
            playing = clip != null;
        }

        void Update()
        {
            if (!playing) return;
            float from = clipTime;
            clipTime += Time.deltaTime;
            bool ended = clipTime >= clip.length;
            foreach (AnimationEvent e in clip.events.ToArray())
                if (e.time >= from && (e.time < clipTime || ended && e.time <= clip.length))
                {
                    gameObject.SendMessage(e.functionName, null, SendMessageOptions.RequireReceiver);
                    if (!playing || !gameObject.activeInHierarchy) return;
                }
            if (!ended) return;
            if (clip.loop) { clipTime -= clip.length; return; }
            playing = false;
            foreach (StateMachineBehaviour b in behaviours.ToArray()) b.OnStateExit(this, new AnimatorStateInfo(), 0);
        }
    }
}
