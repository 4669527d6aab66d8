// Stand-in for the Unity engine's UI and events (not Unity's code), with just the members that the game
// and the example call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Canvas : Component
    {
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();

        // Listeners added at run time are not copied to a clone.
        internal override Component CloneTo(GameObject owner)
        {
            Button copy = (Button)base.CloneTo(owner);
            copy.onClick = new UnityEvent();
            return copy;
        }
    }
}
