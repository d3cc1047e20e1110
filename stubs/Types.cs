// Unity engine stand-in: the value types, services, physics and rendering parts the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => MathF.Sqrt(x * x + y * y);
        /// <summary>
        /// Only an exactly zero vector gives zero here; Unity also returns zero for very short
        /// vectors.
        /// </summary>
        public Vector2 normalized => magnitude > 0 ? this / magnitude : default;
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => a * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Tan(float f) => MathF.Tan(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// max is never returned here, unlike Unity's float Range, which includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, unscaledDeltaTime, time, realtimeSinceStartup;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) ? (string)v : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        public static int levelCount => Engine.scenes.Length;
        public static int loadedLevel => Engine.loaded;
        public static string loadedLevelName => Engine.scenes[Engine.loaded];
        public static SystemLanguage systemLanguage => Engine.language;
        public static void LoadLevel(int index) => Engine.pending = index;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + (Engine.openedURL = url));
        public static void Quit() => Debug.Log("Quit");
    }

    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Portuguese, Russian, Spanish }

    public static class Screen
    {
        public static int width => Engine.screenWidth;
        public static int height => Engine.screenHeight;
    }

    public static class SystemInfo
    {
        public static string deviceModel => Engine.deviceModel;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mousePosition;
        /// <summary>
        /// The button argument is ignored, so all buttons share one state, unlike in Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => Engine.mouse;
        public static bool GetMouseButtonDown(int button) => Engine.mouse && !Engine.mouseBefore;
        public static bool GetMouseButtonUp(int button) => !Engine.mouse && Engine.mouseBefore;
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    // An orthographic camera: orthographicSize is half the view's height in world units.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, nearClipPlane = .3f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        Vector2 HalfView => new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
            (p.x / Screen.width * 2 - 1) * HalfView.x, (p.y / Screen.height * 2 - 1) * HalfView.y, p.z);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / HalfView.x / 2 + .5f, d.y / HalfView.y / 2 + .5f, d.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying never turns false again here; in Unity it does once the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public enum CollisionDetectionMode2D { Discrete, Continuous }

    // No solver: a force is one 0.02 s physics step at mass 1; Engine moves a non-kinematic body by its velocity.
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// No gravity changes velocity here, while a Unity body with the default gravity scale of 1
        /// falls.
        /// </summary>
        public Vector2 velocity;
        public bool isKinematic;
        public CollisionDetectionMode2D collisionDetectionMode;
        public void AddForce(Vector2 force) => velocity += force * .02f;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = .5f;
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { };
    }

    public class Collision2D { }

    public class Material : Object
    {
        public Color color;
    }

    public class LineRenderer : Component
    {
        public Material material;
        public bool useWorldSpace = true;
        Vector3[] positions = { };
        float startWidth, endWidth;
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetWidth(float start, float end) => (startWidth, endWidth) = (start, end);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class CanvasRenderer : Component
    {
        public float alpha = 1;
        public void SetAlpha(float value) => alpha = value;
    }

    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
