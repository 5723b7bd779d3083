// Stand-in for the Unity engine: renderer, camera and speaker components, and the assets
// (sprite, sound) that resources hold. Nothing is drawn or heard: Engine.Print describes the
// picture, and AudioSource.Play prints the sound it plays.
using System;

namespace UnityEngine
{
    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material _material = new Material();

        public Material material { get { return _material; } }

        internal override Component Clone()
        {
            Renderer copy = (Renderer)base.Clone();
            copy._material = new Material { color = _material.color };
            return copy;
        }

        internal override void Configure(Func<string, string> setting)
        {
            if (setting("enabled") != null)
                enabled = bool.Parse(setting("enabled"));
        }
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;

        /// <summary>The speaker's stand-in: prints the clip it would play.</summary>
        public void Play()
        {
            if (clip != null && volume > 0)
                Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public bool orthographic;
        public float orthographicSize = 5;

        /// <summary>The first live camera of the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null)
                        return camera;
                }
                return null;
            }
        }

        Rect PixelRect()
        {
            return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        }

        /// <summary>Screen pixels to world units for an orthographic camera; z is the distance from the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect pixels = PixelRect();
            float halfHeight = pixels.height / 2;
            Vector3 origin = transform.position;
            return new Vector3(
                origin.x + (position.x - pixels.x - pixels.width / 2) / halfHeight * orthographicSize,
                origin.y + (position.y - pixels.y - halfHeight) / halfHeight * orthographicSize,
                origin.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Rect pixels = PixelRect();
            float halfHeight = pixels.height / 2;
            Vector3 origin = transform.position;
            return new Vector3(
                pixels.x + pixels.width / 2 + (position.x - origin.x) / orthographicSize * halfHeight,
                pixels.y + halfHeight + (position.y - origin.y) / orthographicSize * halfHeight,
                position.z - origin.z);
        }
    }
}
