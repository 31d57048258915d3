// Stand-in for Unity's UI package (UnityEngine.UI): Text, Image, Button and Slider hold what the
// game's scripts set; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;
        /// <summary>Kept within 0..maxValue.</summary>
        public float value { get => current; set => current = Math.Clamp(value, 0, maxValue); }
    }
}
