// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events) and TextMesh Pro: Unity
// itself is not here and nothing is drawn. Only the members that the project's files and the
// example call.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction _calls;

        public void AddListener(UnityAction call)
        {
            _calls += call;
        }

        public void RemoveListener(UnityAction call)
        {
            _calls -= call;
        }

        public void Invoke()
        {
            _calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public enum Type
        {
            Simple,
        }

        public Sprite sprite { get; set; }
        public Type type { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text { get; set; }
    }
}
