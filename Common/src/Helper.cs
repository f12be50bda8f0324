/*
 * Static Unity helpers for GameObject hierarchies: finding a descendant by name, reparenting, bulk
 * material and renderer changes, destroying or activating children, mesh bounds, a raised raycast
 * and a web request coroutine. The recursive walkers Search and Browse write into the static
 * fields result and results, so FindChild and GetChildren share state between calls. GetChildren
 * returns that shared list itself, and RemoveLayer and ProcessAllChildren build on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace Common
{
    public delegate void GameObjectHandle(GameObject o);

    public static class Helper
    {
        /// <summary>
        /// Match from the latest Search; callers reset it to null first, because Search stops
        /// descending once it is set.
        /// </summary>
        static GameObject result;
        /// <summary>
        /// Shared buffer filled by Browse and returned as-is by GetChildren.
        /// </summary>
        static List<GameObject> results = new List<GameObject>();

        /// <summary>
        /// Preorder walk: a node is compared before its children, and its children are visited only
        /// while result is still null.
        /// </summary>
        static void Search(GameObject o, String name)
        {
            if (o == null) return;
            if (o.name == name)
                result = o;
            if (result != null) return;
            int count = o.transform.childCount;
            for (int i = 0; i < count; ++i)
            {
                Search(o.transform.GetChild(i).gameObject, name);
            }
        }

        /// <summary>
        /// Unlike FindChild, there is no camera shortcut and nothing is logged on a miss; result is
        /// cleared even for a null root.
        /// </summary>
        public static GameObject FindChildWithoutLog(GameObject o, String name)
        {
            result = null;
            if (o == null) return null;
            Search(o, name);
            return result;
        }

        public static GameObject FindChild(GameObject o, String name)
        {
            // Special name: returns the main camera's object regardless of o, so FindChild(null,
            // "camera") still succeeds.
            if (name == "camera")
                return Camera.main.gameObject;
            if (o == null) return null;
            result = null;
            Search(o, name);
            if (result == null)
            {
                Debug.Log(name + " Not Find in " + o.name);
            }
            return result;
        }

        public static void Bind(GameObject o, String bindName, GameObject item)
        {
            GameObject bind = FindChild(o, bindName);
            if (bind != null)
                Bind(bind.transform, item);
            else
                Debug.Log("Not found bind node " + bindName);
        }

        public static void Bind(Transform o, GameObject item, bool bReset = false)
        {
            // Locals are saved first because assigning transform.parent keeps the world pose and
            // rewrites local values; restoring them keeps item's offset.
            Vector3 pos = item.transform.localPosition;
            Quaternion rot = item.transform.localRotation;
            Vector3 scale = item.transform.localScale;

            item.transform.parent = o;
            if (!bReset)
            {
                item.transform.localPosition = pos;
                item.transform.localRotation = rot;
                item.transform.localScale = scale;
            }
            else
            {
                item.transform.localPosition = new Vector3();
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        // -1代表这鬼东西没选中东西
        // 非玩家cursor和摄像机target，-1
        public static Int32 QueryCursorPlayer()
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit[] hits = Physics.RaycastAll(ray, 1000, 0x100);
            if (hits == null)
                return -1;
            return -1;
        }

        public static void UpdateObjectColor(GameObject o, Color color)
        {
            // Only renderers on active objects are found; materials gives each renderer its own
            // instances, so shared materials keep their color.
            Renderer[] rends = o.gameObject.GetComponentsInChildren<Renderer>();
            for (int j = 0; j < rends.Length; ++j)
                for (int t = 0; t < rends[j].materials.Length; ++t)
                    rends[j].materials[t].color = color;
        }

        public static void SetObjectQueue(GameObject o, Int32 queue)
        {
            // Other renderer types keep their render queue.
            MeshRenderer[] rends = o.gameObject.GetComponentsInChildren<MeshRenderer>();
            for (int j = 0; j < rends.Length; ++j)
                for (int t = 0; t < rends[j].materials.Length; ++t)
                    rends[j].materials[t].renderQueue = queue;
            SkinnedMeshRenderer[] srends = o.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int j = 0; j < srends.Length; ++j)
                for (int t = 0; t < srends[j].materials.Length; ++t)
                    srends[j].materials[t].renderQueue = queue;
        }

        public static void SetObjectMaterial(GameObject o, Material m)
        {
            MeshRenderer[] rends = o.gameObject.GetComponentsInChildren<MeshRenderer>();
            // Assigning material replaces the first material slot; further slots of a
            // multi-material renderer stay as they were.
            for (int j = 0; j < rends.Length; ++j)
                rends[j].material = m;
            SkinnedMeshRenderer[] seners = o.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            for (int j = 0; j < seners.Length; ++j)
                seners[j].material = m;
        }

        public static void EnableEffectRender(GameObject o, bool enable)
        {
            Renderer[] rends = o.gameObject.GetComponentsInChildren<Renderer>();
            for (int j = 0; j < rends.Length; ++j)
            {
                if (rends[j] is MeshRenderer) continue;
                if (rends[j] is SkinnedMeshRenderer) continue;
                rends[j].enabled = enable;
            }
        }

        public static void RemoveComponent<T>(GameObject o) where T : Component
        {
            // Destroys the whole GameObject holding each T, o itself included if it has one, not
            // just the component.
            foreach (T obj in o.GetComponentsInChildren<T>())
                UnityEngine.Object.Destroy(obj.gameObject);
        }

        public static void RemoveNotThisTag(GameObject o, String tag)
        {
            // Direct children only; Destroy is deferred to the end of the frame, so childCount and
            // GetChild indices stay valid during the loop.
            Int32 count = o.transform.childCount;
            for (Int32 i = 0; i < count; ++i)
            {
                GameObject child = o.transform.GetChild(i).gameObject;
                if (child.tag == tag) continue;
                UnityEngine.Object.Destroy(child);
            }
        }

        public static void RemoveLayer(GameObject o, Int32 layer)
        {
            // The list includes o, so o is destroyed too when it is on the layer.
            List<GameObject> gos = GetChildren(o);
            for (Int32 i = gos.Count - 1; i >= 0; --i)
            {
                if (gos[i].layer == layer)
                    UnityEngine.Object.Destroy(gos[i]);
            }
        }

        static void Browse(GameObject o)
        {
            if (o == null) return;
            results.Add(o);
            Int32 count = o.transform.childCount;
            for (Int32 i = 0; i < count; ++i)
                Browse(o.transform.GetChild(i).gameObject);
        }

        public static void ActiveObject(GameObject o, Boolean active)
        {
            if (o == null) return;
            o.SetActive(active);
            Int32 count = o.transform.childCount;
            for (Int32 i = 0; i < count; ++i)
                ActiveObject(o.transform.GetChild(i).gameObject, active);
        }

        public static void DestroyChildren(GameObject o)
        {
            if (o == null) return;
            Int32 count = o.transform.childCount;
            for (Int32 i = 0; i < count; ++i)
                UnityEngine.Object.Destroy(o.transform.GetChild(i).gameObject);
        }

        public static List<GameObject> GetChildren(GameObject o)
        {
            // The result is the shared buffer with o first; the next call refills it, so copy it
            // to keep it.
            results.Clear();
            Browse(o);
            return results;
        }

        public static void ProcessAllChildren(GameObject o, GameObjectHandle handler)
        {
            // handler must not call GetChildren, RemoveLayer or ProcessAllChildren: they clear
            // this same list, and the foreach then throws.
            List<GameObject> gos = GetChildren(o);
            foreach (var go in gos)
                handler(go);
        }

        public static Bounds GetMeshBounds(GameObject obj)
        {
            // true includes inactive children; bounds stay in each mesh's local space, with only
            // the size scaled by the filter's localScale.
            Component[] meshFilters = obj.GetComponentsInChildren(typeof(MeshFilter), true);
            Bounds r = new Bounds();
            Bounds b = new Bounds();
            MeshFilter mesh;
            for (Int32 k = 0; k < meshFilters.Length; k++)
            {
                mesh = meshFilters[k] as MeshFilter;
                if (mesh == null || mesh.sharedMesh == null)
                    continue;
                r = mesh.sharedMesh.bounds;
                Vector3 size = r.size;
                // Example: mesh size (2, 2, 2) with localScale (1, 3, 1) becomes (2, 6, 2); the
                // center is not scaled.
                size.Scale(mesh.transform.localScale);
                r.size = size;
                if (k == 0)
                    b = r;
                else
                    b.Encapsulate(r);
            }
            return b;
        }

        public static Boolean ColliderTest(Vector3 v1, Vector3 v2)
        {
            Vector3 start = v1;
            // Both points are raised by 2 units before the cast; the result is true when a
            // collider in the mask lies on the segment between them.
            start.y += 2.0f;
            Vector3 end = v2;
            end.y += 2.0f;

            Vector3 dir = end - start;
            dir.Normalize();
            Ray ray = new Ray(start, dir);
            Boolean collider = Physics.Raycast(ray, Vector3.Distance(start, end), 24576);
            return collider;
        }

        public static IEnumerator HttpRequest(String url)
        {
            // Coroutine: yielding the WWW resumes after the request finishes, but the response is
            // neither read nor returned.
            WWW www = new WWW(url);
            yield return www;
        }
    } // class Helper
}
