// Stand-in for Unity's UI, event system and scene manager (namespaces UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.SceneManagement): the members the scripts call.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Slider : Behaviour
    {
        public float value, maxValue = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }

    public class StandaloneInputModule : Behaviour
    {
        public bool forceModuleActive;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>As in Unity, the scene is loaded at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static Scene GetSceneAt(int index) => new Scene { name = Engine.sceneName };
    }
}
