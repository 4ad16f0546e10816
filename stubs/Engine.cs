// Stand-in for the Unity engine: the values, services, assets and components that the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary>
    /// Holds no values, unlike Unity's four-component quaternion, so a rotation set or copied here
    /// carries nothing.
    /// </summary>
    public struct Quaternion
    {
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// A fixed 0.02 seconds per frame times timeScale, where Unity measures each real frame.
        /// </summary>
        public static float deltaTime => Host.FrameTime * timeScale;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // The max is excluded.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }

        // The max is included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (generator.Next(0x1000001) / (float)0x1000000);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Input
    {
        /// <summary>
        /// Set by Host.Click and read only for button 0; Unity also reports buttons 1 and 2.
        /// </summary>
        internal static bool clicked;
        public static Vector3 mousePosition { get; internal set; }

        // True for the one frame of a click.
        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.resources.TryGetValue(path, out Object asset) ? asset : null;
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Host.Live<Camera>())
                {
                    if (camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Screen and world share one plain 1:1 mapping.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // Only the zero direction is used: the active, enabled collider under the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (BoxCollider2D box in Host.Live<BoxCollider2D>())
            {
                Vector3 centre = box.transform.position;
                // The box is tested axis-aligned from position, offset and size alone; in Unity a
                // collider also scales and rotates with its transform.
                if (Math.Abs(origin.x - centre.x - box.offset.x) <= box.size.x / 2f && Math.Abs(origin.y - centre.y - box.offset.y) <= box.size.y / 2f)
                {
                    return new RaycastHit2D { collider = box };
                }
            }
            return new RaycastHit2D();
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        // Waits scaled game time.
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
    }

    public class Canvas : Behaviour
    {
    }

    // The speaker is a device: Play writes one console line.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        public void Play()
        {
            Console.WriteLine("[sound] " + clip?.name + " volume " + volume.ToString("0.00") + " pitch " + pitch.ToString("0.00"));
        }

        // A played line cannot be taken back, so there is nothing to stop.
        public void Stop()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;

        // Clamped to 0..1, as in Unity.
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the next frame; an unknown name loads nothing.
        public static void LoadScene(string sceneName)
        {
            if (Host.scenes.ContainsKey(sceneName))
            {
                Host.pendingScene = sceneName;
            }
            else
            {
                Debug.LogError("Scene '" + sceneName + "' is not in the build");
            }
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
