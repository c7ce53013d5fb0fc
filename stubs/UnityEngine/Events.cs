// Stand-in for the Unity engine: a click event with plain listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }

        // A copy whose listeners on cloned components call the clones instead.
        internal UnityEvent Remap(Dictionary<Object, Object> clones)
        {
            var copy = new UnityEvent();
            foreach (var call in listeners)
            {
                if (call.Target is Object target && clones.TryGetValue(target, out var clone))
                {
                    copy.AddListener((Action)Delegate.CreateDelegate(typeof(Action), clone, call.Method));
                }
                else
                {
                    copy.AddListener(call);
                }
            }
            return copy;
        }
    }
}
