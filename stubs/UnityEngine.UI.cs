// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): not Unity's code, only
// the members that the game's scripts and the example host call. A Button's onClick runs when the
// host taps it (Engine.Tap); a Text prints what it shows.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToList()) call();
        }

        internal UnityEvent Copy() => new UnityEvent { calls = new List<UnityAction>(calls) };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown;

        public string text
        {
            get => shown;
            set { shown = value; Engine.Print($"[text] {name}: {value}"); }
        }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class GraphicRaycaster : Behaviour
    {
    }
}
