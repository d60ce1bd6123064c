// Stand-in for Unity's UI (UnityEngine.UI): controls that only keep their values; an image's fill
// amount is held within 0..1, as in Unity.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0, 1); } }
        public Color color;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
