// A plain stand-in for the Unity engine, not Unity's code: only the members that src/Script.cs and
// the console player (player/) call, so that the script builds and runs without Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject
    {
        private List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T) components.Find(component => component is T);
        }

        // Calls the named method, public or not, on every component that has it, as Unity does for
        // Awake, Start and Update.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform transform => this;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float) Math.Ceiling(f);
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    // Stands in for the speaker: each Play writes a line "bell" with the time of day, and the bell
    // sounds for one second.
    public class AudioSource : Component
    {
        private DateTime stopsAt;

        public bool isPlaying => DateTime.Now < stopsAt;

        public void Play()
        {
            stopsAt = DateTime.Now.AddSeconds(1);
            Console.WriteLine("bell " + DateTime.Now.ToString("H:mm:ss"));
        }

        public void Stop() => stopsAt = DateTime.MinValue;
    }

    // The mouse state of the current frame, set only by the player or by a test's own call.
    public static class Input
    {
        public static bool mouseHeld, mouseReleased;

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseReleased;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Slider : Component
    {
        public float value;
    }
}
