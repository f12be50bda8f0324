// Stand-in for Unity's UnityEngine built-in components and services that only keep values: rendering, camera, physics, input.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled { get; set; } = true;
        public Material[] materials { get => mats; set => mats = value ?? new Material[0]; }
        public Material material
        {
            // Unity's renderer.material hands out an instanced copy of the material, but this stub
            // returns the shared object itself, the same one sharedMaterial gives.
            get => mats.Length > 0 ? mats[0] : null;
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        public Material sharedMaterial { get => material; set => material = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetFloat(string name, float value) { }
    }

    public class Texture : Object { }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
        public int subMeshCount { get; set; } = 1;
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public struct Matrix4x4 { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        /// <summary>
        /// This stub's camera is always orthographic with size 1, while a Unity camera is
        /// perspective by default and both settings can be changed.
        /// </summary>
        const float orthographicSize = 1;
        float aspect => (float)Screen.width / Screen.height;
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height)), transform.forward);
        // Orthographic projection: viewport (0..1, 0..1, depth along the view).
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(0.5f + l.x / (2 * orthographicSize * aspect), 0.5f + l.y / (2 * orthographicSize), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) =>
            transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
    }
    public class Rigidbody : Component
    {
        public bool freezeRotation { get; set; }
        public Vector3 velocity { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Collider collider { get; set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Raycasts here never hit anything, unlike Unity's, which test the scene's colliders.
        /// </summary>
        public static bool Raycast(Ray ray, float distance, int layerMask) => false;
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = default; return false; }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) => new RaycastHit[0];
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>
        /// Every name maps to -1 here, while Unity gives -1 only for a layer name that is not
        /// defined.
        /// </summary>
        public static int NameToLayer(string name) => -1;
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public void Play() { }
        public void Play(ulong delay) { }
        public void Pause() { }
        public void Stop() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
        public float speed { get; set; } = 1;
        public void Rebind() => bools.Clear();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public enum KeyCode { Escape = 27, Home = 278 }
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// No input reaches this stub: button and key queries always answer false, and
        /// mousePosition can be set, though it is read-only in Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetKeyDown(KeyCode key) => false;
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    // No Android here: Java calls do nothing and return default values.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string method, params object[] args) { }
        public T GetStatic<T>(string field) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(field) : default;
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
