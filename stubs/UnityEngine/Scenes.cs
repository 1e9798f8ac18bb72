// Stand-in for Unity's UnityEngine.SceneManagement, UnityEngine.UI and UnityEngine.EventSystems:
// scene loading through Engine, UI graphics with a colour and text, and the touch handler interfaces.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Engine.active; }

        /// <summary>The load takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.Load(sceneBuildIndex, sceneBuildIndex.ToString()); }

        public static void LoadScene(string sceneName) { Engine.Load(Engine.IndexOf(sceneName), sceneName); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
