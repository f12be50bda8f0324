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
            get => mats.Length > 0 ? mats[0] : null;
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; }
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.forward);
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, float distance, int layerMask) => false;
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) => new RaycastHit[0];
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }

    public class Collider : Component { }
    public struct CombineInstance { }
    public class AudioClip : Object { }
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string name) => -1;
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
