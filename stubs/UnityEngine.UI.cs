// Stand-in for Unity's UI package (UnityEngine.UI): the components the scripts set, each keeping
// its last state for the player's `show` command.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize;
        public FontStyle fontStyle;
        public Color color;
        public override string ToString() { return text; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color;
        float fill = 1;
        /// <summary>Clamped to 0..1, as Unity does.</summary>
        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
        public override string ToString() { return "sprite " + sprite + ", fill " + fill; }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public override string ToString() { return interactable ? "interactable" : "not interactable"; }
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public override string ToString() { return text; }
    }
}
