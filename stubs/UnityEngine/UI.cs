// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the members the scripts call.

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    // The host sets the selected object (the button pressed)
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
    }
}
