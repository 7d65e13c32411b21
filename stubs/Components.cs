// Stand-in for the Unity engine: components and services. Nothing is drawn, simulated, heard,
// opened or saved; each keeps what it was told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        string state = "";
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void Play(string stateName) => state = stateName;

        /// <summary>
        /// In this stub layerIndex is ignored, and every layer reports the one state last played.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public readonly record struct AnimatorStateInfo(string state)
    {
        public bool IsName(string name) => state == name;
    }

    // The forces and torques added are summed, not simulated.
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector3 totalForce;
        public float totalTorque;

        public void AddForce(Vector3 force) => totalForce += force;

        public void AddTorque(float torque) => totalTorque += torque;
    }

    public class Collider2D : Behaviour
    {
    }

    public static class Physics2D
    {
        internal static readonly HashSet<int> ignored = new HashSet<int>();

        public static void IgnoreLayerCollision(int layer1, int layer2) => ignored.Add(1 << layer1 | 1 << layer2);

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains(1 << layer1 | 1 << layer2);
    }

    public class Sprite : Object
    {
        public readonly Bounds bounds;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds = new Bounds(new Vector3(width, height, 0));
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        /// <summary>
        /// In this stub this is only the sprite's size, whatever the object's position or scale,
        /// unlike Unity, whose renderer bounds are in world space and scaled.
        /// </summary>
        public Bounds bounds => sprite.bounds;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static string openedURL { get; private set; }

        public static void OpenURL(string url) => openedURL = url;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex, string name);

    // Loading unloads every object and makes the scene active; the host creates its objects.
    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex) => Load(new Scene(sceneBuildIndex, null));

        public static void LoadScene(string sceneName) => Load(new Scene(-1, sceneName));

        /// <summary>
        /// In this stub loading happens at once and unloads every object immediately, unlike Unity,
        /// which loads a scene in single mode at the next frame.
        /// </summary>
        static void Load(Scene scene)
        {
            Engine.objects.ToList().ForEach(Engine.Unload);
            active = scene;
        }
    }
}
