// Stand-in for Unity's uGUI (UnityEngine.UI): the graphic and control components the game reads and writes.
namespace UnityEngine
{
    public enum HorizontalWrapMode { Wrap, Overflow }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public HorizontalWrapMode horizontalOverflow;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Set without clamping, unlike Unity, which keeps it between minValue and maxValue.
        /// </summary>
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
