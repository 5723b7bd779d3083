// Stand-in for the Unity engine: the player loop and the host's side of it. The host (the
// example, the tests) builds the scene, runs frames, clicks, presses, moves and releases the
// pointer, quits, and prints the scene in place of the renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The length of one frame, in seconds of unscaled time.</summary>
        public const float FrameLength = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();

        class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal int frame;
            internal float time;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Empties the scene and sets the clock and the pointer back, for a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                Object.Destroy(go);
            routines.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.buttonHeld = false;
            Input.mousePosition = new Vector3();
        }

        internal static Type FindType(string name)
        {
            Type type = typeof(Engine).Assembly.GetType("UnityEngine." + name) ?? typeof(Engine).Assembly.GetType("UnityEngine.UI." + name);
            if (type != null)
                return type;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                if ((type = assembly.GetType(name)) != null)
                    return type;
            throw new TypeLoadException("no type " + name);
        }

        /// <summary>Calls a script message (Awake, Start, Update, OnMouseDown...) if the component has it.</summary>
        internal static void Send(Component c, string message)
        {
            if (!(c is MonoBehaviour) || c.destroyed)
                return;
            Type type = c.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                Guard(() => method.Invoke(c, null));
        }

        /// <summary>An exception in a script is printed and the game goes on, as in Unity.</summary>
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception: " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Step(new Routine { owner = owner, steps = steps });
        }

        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.steps.MoveNext())
                return;
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.frame = frame + 1;
            routine.time = wait == null ? 0 : Time.time + wait.seconds;
            routines.Add(routine);
        }

        /// <summary>One frame: the clock moves on, new scripts Start, enabled scripts Update, waiting coroutines resume.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts())
                if (!script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            foreach (MonoBehaviour script in Scripts())
                if (script.started)
                    Send(script, "Update");
            foreach (Routine routine in routines.ToArray())
                if (routine.owner != null && routine.frame <= frame && routine.time <= Time.time)
                    Guard(() => Step(routine));
                else if (routine.owner == null)
                    routines.Remove(routine);
        }

        /// <summary>The enabled scripts of the scene, as they are now.</summary>
        static MonoBehaviour[] Scripts()
        {
            return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(script => script.enabled).ToArray();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - FrameLength / 2; t += FrameLength)
                Frame();
        }

        /// <summary>
        /// Clicks the newest live object of that name: a button runs its click when it is
        /// interactable; any other object is pressed and released under the pointer.
        /// </summary>
        public static bool Click(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null)
                return false;
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                if (button.interactable)
                    Guard(button.onClick.Invoke);
                return true;
            }
            Press(name);
            Release();
            return true;
        }

        /// <summary>Moves the pointer onto the object, holds the button down and sends it OnMouseDown.</summary>
        public static bool Press(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null)
                return false;
            MovePointer(go.transform.position);
            Input.buttonHeld = true;
            foreach (Component c in go.components.ToArray())
                Send(c, "OnMouseDown");
            return true;
        }

        /// <summary>Moves the pointer over a world point.</summary>
        public static void MovePointer(Vector3 world)
        {
            Camera camera = Camera.main;
            if (camera != null)
                Input.mousePosition = camera.WorldToScreenPoint(world);
        }

        public static void Release()
        {
            Input.buttonHeld = false;
        }

        /// <summary>Ends the program's run: every script gets OnApplicationQuit.</summary>
        public static void Quit()
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    Send(c, "OnApplicationQuit");
        }

        /// <summary>
        /// The renderer's stand-in: the camera's rect, then every live object that shows something,
        /// its labels and its buttons.
        /// </summary>
        public static void Print(TextWriter output)
        {
            Camera camera = Camera.main;
            if (camera != null)
                output.WriteLine("camera " + camera.rect);
            foreach (GameObject go in objects)
            {
                Renderer renderer = go.GetComponent<Renderer>();
                if (renderer != null)
                    output.WriteLine("{0}{1} at {2} scale {3} tint {4} {5}", go.name,
                        go.prefab == null ? "" : " [" + go.prefab + "]",
                        go.transform.position.ToString("F2"), go.transform.localScale.ToString("F2"),
                        renderer.material.color, renderer.enabled ? "on" : "off");
                Text text = go.GetComponent<Text>();
                if (text != null)
                    output.WriteLine("text {0}: \"{1}\" {2}", go.name, text.text, text.color);
                Image image = go.GetComponent<Image>();
                if (image != null)
                    output.WriteLine("image {0}: {1}", go.name, image.sprite == null ? "none" : image.sprite.name);
                Button button = go.GetComponent<Button>();
                if (button != null)
                    output.WriteLine("button {0}{1}", go.name, button.interactable ? "" : " (disabled)");
            }
        }
    }
}
