// Stand-in for the Unity engine (not Unity's code): time, input, the camera, animation, sound, UI and logging.
// Sound, sprites and UI only keep their state: nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        /// <summary>
        /// deltaTime is a fixed 0.02 scaled by timeScale in this stub, unlike Unity, which measures
        /// each frame's real duration.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { E, L, P, Space }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> last = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }

        internal static void NextFrame()
        {
            down = new HashSet<string>(held.Except(last));
            up = new HashSet<string>(last.Except(held));
            last = new HashSet<string>(held);
        }
        internal static void Clear()
        {
            held.Clear(); last.Clear(); down.Clear(); up.Clear(); axes.Clear();
            mousePosition = Vector3.zero;
        }

        /// <summary>
        /// An axis that was never set reads 0 in this stub, unlike Unity, which reports an error
        /// for an axis not defined in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // the screen's origin at the camera, a pixel a world unit
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(transform.position.x + position.x, transform.position.y + position.y, position.z);
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        Dictionary<string, string> events = new Dictionary<string, string>();

        public bool GetBool(string name) => parameters.GetValueOrDefault(name) != 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value ? 1 : 0;
            if (value && !was && events.TryGetValue(name, out var method)) SendMessage(method);
        }

        // host side: a clip's animation event, sent to the object when the bool parameter turns true
        public void AddEvent(string boolName, string methodName) => events[boolName] = methodName;

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.parameters = new Dictionary<string, float>(parameters);
            copy.events = new Dictionary<string, string>(events);
            return copy;
        }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class AudioListener : Behaviour { }
    public class SpriteRenderer : Component { public Color color = Color.white; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        bool paused;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying |= paused; paused = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
    }

    public static class Application
    {
        internal static bool quit;
        public static void Quit() => quit = true;
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    // a player's log, on standard error
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    // editor drawing: nothing here
    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> calls = new List<Delegate>();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction call in calls.ToList()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToList()) call(arg0); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
        // at the end of the frame
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Image : Behaviour { public Sprite sprite; }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
        void Awake() => current = this;
    }
}
