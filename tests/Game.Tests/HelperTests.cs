/*
 * Builds a small named tree under one root and checks several helpers: Helper's tree search,
 * reparenting, bulk activation and removal, renderer changes, and ObjectCopier's XML clone.
 * Destroy calls take effect only after Engine.RunFrame, so every removal is followed by a frame
 * before the tree is read again.
 */
using System.Linq;
using Common;
using UnityEngine;
using Xunit;
using static Host;

[Collection("statics")]
public class HelperTests
{
    // root { a { b, c }, d { b } }
    readonly GameObject root = new GameObject("h_root");
    string Names(System.Collections.Generic.IEnumerable<GameObject> gs) { return string.Join(" ", gs.Select(g => g.name)); }

    public HelperTests()
    {
        var a = Go("a", root);
        Go("b", a).tag = "first";
        Go("c", a).layer = 5;
        Go("b", Go("d", root));
    }

    [Fact]
    public void FindChildSearchesDepthFirst()
    {
        // Both a and d hold a b, and the search returns the one under a, which is tagged first.
        Assert.Equal("first", Helper.FindChild(root, "b").tag);
        Assert.Equal("d", Helper.FindChildWithoutLog(root, "d").name);
        Assert.Null(Helper.FindChild(root, "x"));
        Assert.Null(Helper.FindChild(null, "b"));
        var cam = new GameObject("h_cam") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        // With no root, the name "camera" returns the object tagged MainCamera.
        Assert.Same(cam, Helper.FindChild(null, "camera"));
        Object.Destroy(cam);
        Engine.RunFrame();
    }

    [Fact]
    public void BindKeepsOrResetsLocalPlacement()
    {
        root.transform.position = new Vector3(10, 0, 0);
        var item = new GameObject("h_item");
        item.transform.localPosition = new Vector3(1, 2, 3);
        item.transform.localScale = new Vector3(2, 2, 2);
        Helper.Bind(root, "c", item);
        Assert.Same(Helper.FindChild(root, "c").transform, item.transform.parent);
        // Local placement is kept, so the world position is the root's (10, 0, 0) plus (1, 2, 3).
        Assert.True(item.transform.localPosition == new Vector3(1, 2, 3) && item.transform.position == new Vector3(11, 2, 3));
        Helper.Bind(root.transform, item, true);
        Assert.Same(root.transform, item.transform.parent);
        // Passing true resets local position to zero and scale to one.
        Assert.True(item.transform.localPosition == Vector3.zero && item.transform.localScale == Vector3.one);
    }

    [Fact]
    public void WalksAndRemovesChildren()
    {
        // The list includes the root itself, in pre-order.
        Assert.Equal("h_root a b c d b", Names(Helper.GetChildren(root)));
        Helper.ActiveObject(root, false);
        Assert.DoesNotContain(Helper.GetChildren(root), g => g.activeSelf);
        Helper.ActiveObject(root, true);

        // Layer 5 removes c. Under d, the untagged b is removed while d itself stays.
        Helper.RemoveLayer(root, 5);
        Helper.RemoveNotThisTag(Helper.FindChild(root, "d"), "first");
        Engine.RunFrame();
        Assert.Equal("h_root a b d", Names(Helper.GetChildren(root)));
        Helper.DestroyChildren(root);
        Engine.RunFrame();
        Assert.Equal("h_root", Names(Helper.GetChildren(root)));
    }

    [Fact]
    public void RenderersTakeColorQueueAndSwitch()
    {
        var mesh = root.AddComponent<MeshRenderer>();
        mesh.materials = new[] { new Material(), new Material() };
        var skin = Helper.FindChild(root, "c").AddComponent<SkinnedMeshRenderer>();
        skin.material = new Material();
        var effect = Helper.FindChild(root, "d").AddComponent<Renderer>();
        effect.material = new Material();
        Helper.UpdateObjectColor(root, Color.red);
        Helper.SetObjectQueue(root, 3000);
        Helper.EnableEffectRender(root, false);
        // The colour reaches all three renderers, the queue reaches only the mesh and skinned
        // ones, and only the plain Renderer is disabled.
        Assert.All(mesh.materials.Concat(skin.materials).Concat(effect.materials), m => Assert.Equal(Color.red, m.color));
        Assert.All(mesh.materials.Concat(skin.materials), m => Assert.Equal(3000, m.renderQueue));
        Assert.Equal((0, true, true, false), (effect.material.renderQueue, mesh.enabled, skin.enabled, effect.enabled));
    }

    [Fact]
    public void ObjectCopierClonesThroughXml()
    {
        // Download_IP is left unset but must still match in the clone.
        var c = new ClientConfig { ServerIp = "127.0.0.1", ServerPort = 8080, Download_Path = "d" };
        var copy = ObjectCopier.Clone(c);
        Assert.NotSame(c, copy);
        Assert.Equal((c.ServerIp, c.ServerPort, c.Download_IP, c.Download_Path), (copy.ServerIp, copy.ServerPort, copy.Download_IP, copy.Download_Path));
        Assert.Equal(8080, ObjectCopier.DeserializeXML<ClientConfig>(ObjectCopier.SeralizeObjectToXML(c)).ServerPort);
        // An empty input string deserializes to null.
        Assert.Null(ObjectCopier.DeserializeXML<ClientConfig>(""));
    }
}
