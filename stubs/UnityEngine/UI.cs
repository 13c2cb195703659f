// Stand-in for Unity's UI components: they hold what the scripts and the player set.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class InputField : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public Sprite sprite; }
    public class RawImage : MonoBehaviour { public Texture texture; }
    public class Toggle : MonoBehaviour { public bool isOn; }
    public class Slider : MonoBehaviour { public float value; }
    public class ScrollRect : MonoBehaviour { public RectTransform content; }
}
