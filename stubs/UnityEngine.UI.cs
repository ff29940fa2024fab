// Stand-in for Unity's uGUI (UnityEngine.UI): the Text, Image and Slider members the scripts use.
// It renders nothing; the console host prints their values.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public Sprite sprite; }
    public class Slider : MonoBehaviour { public float value; }
}
