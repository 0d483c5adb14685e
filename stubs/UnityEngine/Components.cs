// Stand-in for Unity's built-in components and assets: value holders that keep what the scripts
// give them, so the player and the tests can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetInteger(string name, int value) => parameters[name] = value;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;

        public IReadOnlyDictionary<string, object> Parameters => parameters;

        internal override Component CopyFor(GameObject owner)
        {
            Animator copy = new Animator { gameObject = owner };
            foreach (var pair in parameters) copy.parameters[pair.Key] = pair.Value;
            return copy;
        }
    }

    public class Animation : Component
    {
        public string lastPlayed;

        public void Play(string animation) => lastPlayed = animation;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() => isPlaying = clip != null;

        public void Pause() => isPlaying = false;
    }

    public class Camera : Component
    {
        public float orthographicSize;
        public float aspect;

        /// <summary>
        /// This gives the first active object with a Camera, whereas Unity returns the enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                    if (!go.destroyed && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c) return c;
                return null;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Image : Component
    {
        public Color color;
    }
}
