// Stand-in for the Unity engine's UI (not rebuilt here): Image and Text keep what the game sets,
// and the event system casts no UI rays.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;

        public Sprite sprite { get; set; }

        // Kept between 0 and 1.
        public float fillAmount
        {
            get => fill;
            set => fill = System.Math.Clamp(value, 0f, 1f);
        }
    }

    public class Text : Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        // No UI ray casting here, so the pointer is never over a UI object.
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
