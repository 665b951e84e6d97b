// Stand-in for Unity's UI (UnityEngine.UI, Events, EventSystems): nothing is drawn; the host reads the texts and
// clicks the buttons.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }

    public class Image : Component { public Color color; }

    public class Slider : Component { }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        //set by the host while its finger is on a button (Unity finds it by a raycast into the UI)
        public bool pointerOnButton;
        /// <summary>
        /// pointerId is ignored here, while Unity checks the pointer with that id.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) => pointerOnButton;
    }
}
