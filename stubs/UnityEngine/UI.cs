// Stand-in for the Unity engine's UI module (UnityEngine.UI): labels, buttons and images.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0.196f, 0.196f, 0.196f, 1);

        internal override void Configure(Func<string, string> setting)
        {
            text = setting("text") ?? "";
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call) { calls.Add(call); }

            public void Invoke()
            {
                foreach (Action call in calls.ToArray())
                    call();
            }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>The method of the prefab's root script that a click calls, and its argument.</summary>
        string method, argument;

        internal override Component Clone()
        {
            Button copy = (Button)base.Clone();
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }

        internal override void Configure(Func<string, string> setting)
        {
            method = setting("onClick");
            argument = setting("argument");
        }

        /// <summary>Points the click at the named method of a script on the instantiated prefab's root.</summary>
        internal void Bind(GameObject root)
        {
            if (method == null)
                return;
            foreach (Component c in root.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
                if (m == null)
                    continue;
                // Only an int argument is read; Unity's persistent listeners also take float,
                // string, bool and object arguments.
                object[] args = argument == null ? null : new object[] { int.Parse(argument, CultureInfo.InvariantCulture) };
                onClick.AddListener(() => m.Invoke(c, args));
                return;
            }
            throw new MissingMethodException(root.name, method);
        }
    }
}
