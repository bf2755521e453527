// Stand-in for Unity's UI (Canvas, and UnityEngine.UI's Text, Button, Image, Slider, InputField,
// RawImage, CanvasScaler): the state src/ reads and writes, nothing drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        /// <summary>The colour a Text has until the game sets one.</summary>
        public static readonly Color defaultColor = new Color(0.19607843f, 0.19607843f, 0.19607843f);
        public string text = string.Empty;
        public int fontSize = 14;
        public Color color = defaultColor;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class Slider : Behaviour
    {
        private float current;
        public float minValue = 0;
        public float maxValue = 1;

        /// <summary>Kept between minValue and maxValue.</summary>
        public float value
        {
            get => current;
            set => current = System.Math.Clamp(value, minValue, maxValue);
        }
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
