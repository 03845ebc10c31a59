// Stand-in for Unity's UI components and events, wired from code as a scene would wire them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<Action> calls = new List<Action>();

        public void AddListener(Action call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (Action call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<Action<T0>> calls = new List<Action<T0>>();

        public void AddListener(Action<T0> call) { calls.Add(call); }

        public void Invoke(T0 arg)
        {
            foreach (Action<T0> call in calls.ToArray()) call(arg);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        /// <summary>
        /// Does nothing here; Unity resizes the image's RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float current;

        /// <summary>Setting a new value raises onValueChanged, as Unity's slider does.</summary>
        public float value
        {
            get { return current; }
            set
            {
                if (current == value) return;
                // The value is stored unclamped, while Unity's slider clamps it to its minValue to
                // maxValue range.
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
