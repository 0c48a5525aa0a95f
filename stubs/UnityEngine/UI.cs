// Stand-in for the Unity engine's UI (UnityEngine.UI): the texts, images, sliders and buttons that
// the game's scripts set and the host's taps click. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;

        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1f;

        public float value { get { return current; } set { current = Math.Clamp(value, minValue, maxValue); } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call) { calls.Add(call); }

            public void Invoke()
            {
                foreach (Action call in calls)
                    Driver.Guard(call);
            }
        }
    }
}
