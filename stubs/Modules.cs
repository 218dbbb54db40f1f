// Stand-in for the Unity engine: navigation, timelines, scenes, UI, TextMesh Pro and the render volume.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    // Walks straight to its destination; there is no navigation mesh.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        internal Vector3? destination;
        public void SetDestination(Vector3 target) => destination = target;
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public PlayState state;
        public void Play() => state = PlayState.Playing;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // A load happens at the end of the frame and removes every object of the scene before it.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
        public static void LoadScene(string sceneName) => Host.loadingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => LoadScene(Host.scenes[sceneBuildIndex]);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeComponent { }

    public class FloatParameter
    {
        public float value;
    }

    public class VolumeProfile
    {
        readonly List<VolumeComponent> components = new List<VolumeComponent>();

        public T Add<T>() where T : VolumeComponent, new()
        {
            var component = new T();
            components.Add(component);
            return component;
        }

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }
    }

    public class Volume : Behaviour
    {
        public VolumeProfile profile = new VolumeProfile();
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class DepthOfField : VolumeComponent
    {
        public FloatParameter focalLength = new FloatParameter();
    }
}
