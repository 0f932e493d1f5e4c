// Stand-in for Unity's Animator (UnityEngine): a plain state player. A controller, built in code as
// a controller asset would be, holds states (a length or none, loop or a next state, a tag,
// animation events and StateMachineBehaviours), transitions on parameters, and a default state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public class AnimatorState
    {
        public string name, tag, next;
        /// <summary>A child of the animator's object that this state's clip shows; states that don't
        /// name it write its default, hidden.</summary>
        public string activates;
        /// <summary>Seconds; below zero the state stays until something leaves it.</summary>
        public float length = -1;
        public bool loop;
        public readonly List<(float time, string function)> events = new List<(float, string)>();
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public AnimatorState Event(float time, string function) { events.Add((time, function)); return this; }
        public AnimatorState Behaviour(StateMachineBehaviour behaviour) { behaviours.Add(behaviour); return this; }
    }

    public class AnimatorController : RuntimeAnimatorController
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();
        /// <summary>From a state (null: any state) to another when every condition holds: a trigger is
        /// set ('t'), or a parameter is equal ('='), greater ('&gt;') or less ('&lt;') than a value.</summary>
        public readonly List<(string from, string to, (string parameter, char op, object value)[] conditions)> transitions
            = new List<(string, string, (string, char, object)[])>();
        public string defaultState;

        /// <summary>Adds a state; the first one added is the default.</summary>
        public AnimatorState State(string name, float length = -1, string next = null, bool loop = false, string tag = null, string activates = null)
        {
            var s = new AnimatorState { name = name, length = length, next = next, loop = loop, tag = tag, activates = activates };
            states.Add(s);
            defaultState ??= name;
            return s;
        }

        public AnimatorController Trigger(string from, string to, string trigger) => When(from, to, (trigger, 't', true));

        public AnimatorController When(string from, string to, params (string parameter, char op, object value)[] conditions)
        {
            transitions.Add((from, to, conditions));
            return this;
        }
    }

    public class StateMachineBehaviour : ScriptableObject { }

    public struct AnimatorStateInfo
    {
        internal AnimatorState state;
        public string name => state?.name;
        public bool IsTag(string tag) => state != null && state.tag == tag;
        public bool IsName(string name) => state != null && state.name == name;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        [NonSerialized] AnimatorState current;
        [NonSerialized] float time;
        [NonSerialized] bool fresh;
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();

        AnimatorController Controller => runtimeAnimatorController as AnimatorController;

        void Ensure()
        {
            if (current == null && Controller?.defaultState != null) Enter(Find(Controller.defaultState));
        }

        AnimatorState Find(string name) => Controller?.states.FirstOrDefault(s => s.name == name);

        void Enter(AnimatorState state)
        {
            var info = new AnimatorStateInfo { state = current };
            if (current != null) foreach (var b in current.behaviours) Engine.Call(b, "OnStateExit", this, info);
            current = state;
            time = 0;
            fresh = true;
            foreach (var s in Controller.states)
                if (s.activates != null) transform.FindChild(s.activates)?.gameObject.SetActive(s.activates == state.activates);
            info = new AnimatorStateInfo { state = state };
            foreach (var b in state.behaviours) Engine.Call(b, "OnStateEnter", this, info);
        }

        /// <summary>Leaves the current state for that one; the state already playing goes on.</summary>
        public void Play(string stateName)
        {
            Ensure();
            if (current?.name == stateName) return;
            var state = Find(stateName);
            if (state == null) Debug.Log("Animator.GotoState: State could not be found: " + stateName);
            else Enter(state);
        }

        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Ensure();
            return new AnimatorStateInfo { state = current };
        }

        /// <summary>Back to the default state with fresh parameters, as when its object is activated.</summary>
        internal void Restart()
        {
            current = null;
            parameters.Clear();
        }

        internal void Advance(float dt)
        {
            Ensure();
            if (current == null || speed == 0) return;
            var state = current;
            float from = time;
            time += dt * speed;
            Fire(state, from, time, fresh);
            fresh = false;
            if (current != state) return;
            if (state.length >= 0 && time >= state.length)
            {
                if (state.loop)
                {
                    time -= state.length;
                    Fire(state, 0, time, true);
                }
                else Enter(Find(state.next ?? Controller.defaultState));
            }
            foreach (var t in Controller.transitions)
            {
                if (t.from != null && t.from != current.name || t.to == current.name) continue;
                if (!t.conditions.All(c => parameters.TryGetValue(c.parameter, out var v) && Meets(v, c.op, c.value))) continue;
                foreach (var c in t.conditions) if (c.op == 't') parameters.Remove(c.parameter);
                Enter(Find(t.to));
                break;
            }
        }

        static bool Meets(object v, char op, object value)
        {
            switch (op)
            {
                case '>': return Convert.ToSingle(v) > Convert.ToSingle(value);
                case '<': return Convert.ToSingle(v) < Convert.ToSingle(value);
                default: return v.Equals(value);
            }
        }

        void Fire(AnimatorState state, float from, float to, bool includeFrom)
        {
            foreach (var e in state.events.ToArray())
                if ((e.time > from || includeFrom && e.time >= from) && e.time <= to && current == state)
                    Engine.SendMessage(go, e.function, null, false);
        }
    }
}
