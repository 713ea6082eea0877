using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// States by name. Entering a state runs the exit handler of the current one, then its own
    /// enter handler; Update runs the update handler of the current state.
    /// </summary>
    public class FiniteStateMachine
    {
        public class FsmState
        {
            public Action OnEnter;
            public Action OnUpdate;
            public Action OnExit;
        }

        private readonly string _name;
        // The object whose <State>_OnEnter/_OnUpdate/_OnExit methods AddState binds; the machine itself when null.
        private readonly object _owner;
        private readonly Dictionary<string, FsmState> _states = new Dictionary<string, FsmState>();
        private FsmState _current;

        public FiniteStateMachine(string name, object owner = null)
        {
            _name = name;
            _owner = owner ?? this;
        }

        public FsmState AddEmptyState(string name)
        {
            var state = new FsmState();
            _states[name] = state;
            return state;
        }

        /// <summary>
        /// Binds the owner's methods named after the state; a missing one is left out.
        /// </summary>
        public FsmState AddState(string name)
        {
            FsmState state = AddEmptyState(name);
            state.OnEnter = Bind(name + "_OnEnter");
            state.OnUpdate = Bind(name + "_OnUpdate");
            state.OnExit = Bind(name + "_OnExit");
            return state;
        }

        private Action Bind(string methodName)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = _owner.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
                if (method != null)
                    return (Action)Delegate.CreateDelegate(typeof(Action), _owner, method);
            }
            return null;
        }

        public void TriggerState(string name)
        {
            FsmState next;
            if (!_states.TryGetValue(name, out next))
            {
                Debug.LogError(_name + ": no state " + name);
                return;
            }
            if (_current != null && _current.OnExit != null)
                _current.OnExit();
            _current = next;
            if (next.OnEnter != null)
                next.OnEnter();
        }

        public void Update()
        {
            if (_current != null && _current.OnUpdate != null)
                _current.OnUpdate();
        }
    }
}
