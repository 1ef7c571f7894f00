// Stand-in for the Unity engine, written from the scripts' calls: not Unity's code.
namespace UnityEngine.UI;

public class Slider : Behaviour
{
    public float value;
}

public class Image : Behaviour
{
    public Sprite sprite;
}
