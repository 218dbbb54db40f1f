// Stand-in for the Unity engine: sound, animation, camera, light and canvas, with no output of their own.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    // Plays for its clip's length; nothing is heard.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float endsAt = -1;
        public bool isPlaying => Time.time < endsAt;
        public void Play() => endsAt = Time.time + (clip ? clip.length : 0);
        public void Stop() => endsAt = -1;
    }

    // Holds parameters only; the host sets the current state, as the controller asset would.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public string state = "";
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) => this.state = state;
        public bool IsName(string name) => name == state;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Host.All<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    }

    public class Light : Behaviour { }

    public class Canvas : Behaviour { }
}
