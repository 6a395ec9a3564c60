// A stand-in for the parts of Unity's UnityEngine.UI and UnityEngine.Events that the game's scripts
// and example/ call, written from those callers. Nothing is drawn: a host clicks a Button by
// invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke() => new List<UnityAction>(_listeners).ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
    }
}
