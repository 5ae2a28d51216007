// Stand-in for the Unity engine: input, time, saved values, scenes, quitting and audio. The host
// presses and releases keys and buttons, moves the mouse and turns the wheel for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, J, W, S }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly bool[] down = new bool[3], held = new bool[3], up = new bool[3];
        static float wheel;

        /// <summary>Screen pixels, (0, 0) at the bottom left.</summary>
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        /// <summary>
        /// Any axis name other than the scroll wheel gives 0 in this stub, where Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;

        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void ReleaseKey(KeyCode key) => keysUp.Add(key);
        public static void PressMouseButton(int button) => down[button] = held[button] = true;
        public static void ReleaseMouseButton(int button)
        {
            held[button] = false;
            up[button] = true;
        }
        public static void MoveMouse(float x, float y) => mousePosition = new Vector3(x, y, 0);
        public static void Scroll(float amount) => wheel = amount;

        internal static void EndFrame()
        {
            keysDown.Clear();
            keysUp.Clear();
            Array.Clear(down);
            Array.Clear(up);
            wheel = 0;
        }

        internal static void Reset()
        {
            EndFrame();
            Array.Clear(held);
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        /// <summary>Scaled time since the start.</summary>
        public static float time => (float)Player.now;
        public static float timeScale = 1;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host then ends.</summary>
        public static bool hasQuit;
        public static void Quit() => hasQuit = true;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    // The stand-in speaker: each play writes one line to standard output.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public void Play() => Console.WriteLine("music: " + clip?.name);
        public void PlayOneShot(AudioClip sound) => Console.WriteLine("sound: " + sound?.name);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Player.LoadScene(sceneBuildIndex);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is accepted and true is returned, whereas Unity returns false when the mixer
        /// has no exposed parameter of that name; GetFloat here finds only names set before.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
