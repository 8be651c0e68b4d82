// Stand-in for the Unity engine's components, audio and saved preferences: not the engine itself.
// Nothing is drawn or heard; each member keeps the state the game's scripts read back.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Blank placeholder for art.</summary>
    public class Sprite : Object { }

    /// <summary>Blank placeholder for sound.</summary>
    public class AudioClip : Object { }

    /// <summary>Blank placeholder for an animation; only its name is used.</summary>
    public class AnimationClip : Object { }

    public class ParticleSystem : Component { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public void Play(string stateName) { }
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public AudioClip clip;
        public bool loop;
        public float volume { get => level; set => level = Mathf.Clamp01(value); }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class BoxCollider2D : Collider2D { }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>There is no screen: a screen point is the world point.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>Keys kept in a file under Application.persistentDataPath, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> keys;
        static string loadedFrom;

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Keys()
        {
            if (keys == null || loadedFrom != File)
            {
                loadedFrom = File;
                keys = System.IO.File.Exists(File)
                    ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return keys;
        }

        public static void SetInt(string key, int value) => Keys()[key] = "i" + value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Keys()[key] = "f" + value.ToString("R", CultureInfo.InvariantCulture);
        public static int GetInt(string key) => Keys().TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : 0;
        public static float GetFloat(string key) => Keys().TryGetValue(key, out string v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : 0;
        public static void Save() => System.IO.File.WriteAllLines(File, Keys().Select(k => k.Key + "\t" + k.Value));
    }
}
