// Stand-in for the Unity engine's UI components (UnityEngine.UI): a Text's string and a Slider's value.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
