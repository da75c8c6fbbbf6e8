// Stand-in for Unity's UI package (not Unity's code), with only the members that the scripts and their host call.
using System;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable { get; set; } = true;
    }

    public class Image : Component
    {
        private float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0, 1); }
        }
    }

    public class Slider : Component
    {
        private float current;

        public float maxValue { get; set; } = 1;

        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, 0, maxValue); }
        }
    }
}
