// Stand-in for Unity's UI and event system parts the scripts use (Graphic, Image, Text, Button, UnityEvent,
// IPointerClickHandler); a host taps a UI object with Engine.ClickUI.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent {
        /// <summary>Calls wired in the inspector (a scene or prefab file): a component and a method without arguments.</summary>
        public List<(Object target, string method)> persistentCalls = new List<(Object, string)>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() {
            foreach (var (target, method) in persistentCalls.ToList())
                if (target != null) target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes).Invoke(target, null);
            foreach (var l in listeners.ToList()) l();
        }
        internal UnityEvent CloneWith(Func<Object, Object> remap) {
            var e = (UnityEvent)Activator.CreateInstance(GetType());
            e.persistentCalls = persistentCalls.Select(p => (remap(p.target), p.method)).ToList();
            return e;
        }
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic {
        public Sprite sprite;
    }

    public class Text : Graphic {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public class Button : Behaviour, EventSystems.IPointerClickHandler {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(EventSystems.PointerEventData eventData) {
            if (isActiveAndEnabled) onClick.Invoke();
        }
    }
}
