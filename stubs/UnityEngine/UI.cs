// Plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic { public Sprite sprite; }
    public class RawImage : Graphic { }
    public class Text : Graphic { public string text = ""; }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            /// <summary>
            /// Listeners are plain Actions with no way to remove them, unlike Unity's
            /// RemoveListener.
            /// </summary>
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
