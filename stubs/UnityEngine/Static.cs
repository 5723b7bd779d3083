// Stand-in for the Unity engine: screen, clock, input, data folder, resources and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>The game clock: each frame moves it by Engine.FrameLength times timeScale.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool buttonHeld;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && buttonHeld;
        }
    }

    public static class Application
    {
        /// <summary>The folder the game keeps its files in; the host sets it before the game starts.</summary>
        public static string persistentDataPath { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Assets by name from Resources/Resources.xml beside the game's assembly: prefabs as trees of named
    /// objects with their components, sprites and sounds as named placeholders. An asset is built
    /// once and is not in the scene.
    /// </summary>
    public static class Resources
    {
        static XElement file;
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset))
                return asset;
            file ??= XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Resources.xml"));
            foreach (XElement e in file.Elements())
                if ((string)e.Attribute("name") == path)
                    asset = Build(e, null);
            return assets[path] = asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        static Object Build(XElement e, Transform parent)
        {
            if (e.Name != "GameObject")
            {
                Object placeholder = (Object)Activator.CreateInstance(Engine.FindType(e.Name.LocalName));
                placeholder.name = (string)e.Attribute("name");
                return placeholder;
            }
            GameObject go = new GameObject((string)e.Attribute("name"), false);
            go.transform.parent = parent;
            foreach (XElement part in e.Elements())
            {
                if (part.Name == "GameObject")
                    Build(part, go.transform);
                else
                    go.AddComponent(Engine.FindType(part.Name.LocalName)).Configure(key => (string)part.Attribute(key));
            }
            return go;
        }
    }
}
