// Stand-in for Unity's UI library (UnityEngine.UI): not the library itself. The elements keep the
// state the game's scripts set and read; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>();
    }

    /// <summary>The value stays within [minValue, maxValue], as in Unity.</summary>
    public class Slider : Behaviour
    {
        float min, max = 1, current;
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = System.Math.Clamp(value, min, max); }
    }
}
