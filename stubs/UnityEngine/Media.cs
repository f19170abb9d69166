// Stand-in for Unity's cameras, input, audio, animation and 2D assets (UnityEngine).
// Nothing is drawn or heard: audio and animation only keep their state, and input is set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    // One unit a pixel: a screen point is the camera's position plus (x, y, depth); rays go along +z.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unlike Unity, which projects through the camera's rotation and field of view, this stub
        /// ignores both and only offsets the camera's position.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position + new Vector3(position.x, position.y, 0), Vector3.forward); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position - transform.position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + position; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object { }
    public class Texture2D : Object { }
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true, loop;
        public AudioRolloffMode rolloffMode;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        // The clip it played last, for the host to see.
        public AudioClip played;

        public void Play() { isPlaying = true; played = clip; }
        /// <summary>
        /// The delay is ignored and the clip starts at once; Unity waits that many seconds.
        /// </summary>
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { played = clip; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationState
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name gets a new empty state here, where Unity gives null.
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }

        public void Play(string animation) { playing = animation; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // One pointer: the mouse, and touch 0 on phone platforms. Keys are down for one frame.
    public static class Input
    {
        static bool held, down, up, moved;
        static Vector2 pointer;
        static KeyCode key;
        public static Vector3 acceleration;

        public static Vector3 mousePosition { get { return pointer; } }
        /// <summary>
        /// The button number is ignored, so every button reads as the one pointer, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }
        public static bool GetKeyDown(KeyCode code) { return key == code; }

        public static int touchCount
        {
            get
            {
                bool phone = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
                return phone && (held || up) ? 1 : 0;
            }
        }

        public static Touch GetTouch(int index)
        {
            TouchPhase phase = up ? TouchPhase.Ended : down ? TouchPhase.Began : moved ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = pointer, phase = phase };
        }

        // The host's side.
        public static void Press(float x, float y) { pointer = new Vector2(x, y); held = down = true; }
        public static void Move(float x, float y) { pointer = new Vector2(x, y); moved = true; }
        public static void Release() { held = false; up = true; }
        public static void PressKey(KeyCode code) { key = code; }

        internal static void EndFrame()
        {
            down = up = moved = false;
            key = KeyCode.None;
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            acceleration = new Vector3(0, 0, 0);
        }
    }
}
