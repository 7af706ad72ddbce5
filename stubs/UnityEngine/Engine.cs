// Stand-in for the Unity engine's services and the Android phone: Time, Application, Screen, Debug,
// Resources, GUI, Input (the gyroscope) and the Java bridge (AndroidJavaClass, AndroidJavaObject).
// Neither Unity nor a phone can run here; Stubs.Host plays them.
using System;
using System.Collections.Generic;
using System.IO;
using Stubs;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled by timeScale; inside FixedUpdate it is the fixed step.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Host.Platform; } }
        public static string streamingAssetsPath { get { return Host.StreamingAssetsPath; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Loads the scene on a later frame; an unknown name is logged and gives null.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Host.QueueLoad(name);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write("Log", message); }
        public static void LogWarning(object message) { Host.Write("Warning", message); }
        public static void LogError(object message) { Host.Write("Error", message); }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    public static class Resources
    {
        private static readonly string[] TextFiles = { ".txt", ".json", ".xml", ".bytes", ".csv" };
        private static readonly string[] ImageFiles = { ".png", ".jpg", ".jpeg", ".tga", ".bmp" };
        private static readonly string[] SoundFiles = { ".wav", ".mp3", ".ogg" };

        /// <summary>
        /// A prefab the host registered at the path, else the file of that name (without its
        /// extension) under Host.ResourcesFolder; null when there is none. Each asset is loaded once.
        /// </summary>
        public static Object Load(string path)
        {
            Object asset;
            if (Host.assets.TryGetValue(path, out asset))
            {
                return asset;
            }
            string full = Path.Combine(Host.ResourcesFolder, path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(full) + ".*"))
            {
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if (Array.IndexOf(TextFiles, extension) >= 0)
                {
                    asset = new TextAsset(File.ReadAllText(file));
                }
                else if (Array.IndexOf(ImageFiles, extension) >= 0)
                {
                    asset = new Texture2D(0, 0);
                }
                else if (Array.IndexOf(SoundFiles, extension) >= 0)
                {
                    asset = new AudioClip();
                }
                else
                {
                    continue;
                }
                asset.name = Path.GetFileNameWithoutExtension(file);
                asset.isAsset = true;
                Host.assets[path] = asset;
                return asset;
            }
            return null;
        }

        /// <summary>Nothing holds assets apart from the scripts' own caches, so there is nothing to free.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public static class GUI
    {
        /// <summary>True in the OnGUI pass after the host clicked a button with this text.</summary>
        public static bool Button(Rect position, string text)
        {
            return Host.pendingClicks.Remove(text);
        }
    }

    public static class GUILayout
    {
        public static void Label(string text) { Host.GuiLabels.Add(text); }
    }

    public class Gyroscope
    {
        /// <summary>Radians per second.</summary>
        public Vector3 rotationRate { get; internal set; }
        public Quaternion attitude { get; internal set; } = Quaternion.identity;
    }

    public static class Input
    {
        public static bool compensateSensors { get; set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
    }

    public class AndroidJavaObject
    {
        protected readonly string m_className;

        public AndroidJavaObject(string className, params object[] args) { m_className = className; }

        /// <summary>Reaches the phone: the host logs the call and keeps it in Host.AndroidCalls.</summary>
        public void CallStatic(string methodName, params object[] args)
        {
            Host.AndroidCalls.Add(methodName);
            Debug.Log("Android: " + m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>The phone offers one static field: UnityPlayer.currentActivity.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (m_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)Host.Activity;
            }
            throw new Exception("java.lang.NoSuchFieldError: " + m_className + "." + fieldName);
        }
    }
}
