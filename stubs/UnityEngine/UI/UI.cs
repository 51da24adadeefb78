// Stand-in for Unity UI (UnityEngine.UI): Image and Slider keep the values the scripts set.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        public float value;
    }
}
