// Stand-in for Unity's UnityEvent and UnityAction (UnityEngine.Events): a list of listeners called by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();

        public UnityEvent() { }

        private List<UnityAction> L => listeners ?? (listeners = new List<UnityAction>());

        public void AddListener(UnityAction call) => L.Add(call);

        public void RemoveAllListeners() => L.Clear();

        public void Invoke()
        {
            foreach (var call in L.ToArray()) call?.Invoke();
        }
    }
}
