/*
 * Checks that packet classes are stamped with their PacketType numbers and routed to registered
 * receive handlers. The static constructor registers the packets once for the class, before any
 * test runs.
 */
using System;
using System.Collections.Generic;
using Common;
using Robot;
using Xunit;

[Collection("statics")]
public class PacketTests
{
    class PK_Unknown : IUserPacket { }

    static PacketTests() { GlobalFunc.RegPacket(); }

    [Fact]
    public void SetPackTypeStampsRegisteredNumber()
    {
        var syn = new PK_Login_SYN { username = "a" };
        PackTool.SetPackType(syn);
        Assert.Equal((short)PacketType.Login_SYN, syn.type);
        Assert.Throws<PacketExecption>(() => PackTool.SetPackType(new PK_Unknown()));
    }

    [Fact]
    public void EveryPacketClassOfBothLibrariesIsRegistered()
    {
        var missing = new List<string>();
        foreach (var asm in new[] { typeof(PK_HeartBeat).Assembly, typeof(PK_Login_SYN).Assembly })
            foreach (var t in asm.GetTypes())
            {
                PacketType v;
                // Only concrete IPacket types whose name is PK_ plus a PacketType name below
                // LogicServerEnd_1 are checked.
                if (t.IsAbstract || !typeof(IPacket).IsAssignableFrom(t) || !t.Name.StartsWith("PK_")
                    || !Enum.TryParse(t.Name.Substring(3), out v) || v >= PacketType.LogicServerEnd_1)
                    continue;
                var p = (IPacket)Activator.CreateInstance(t);
                // The exception is swallowed so that every unregistered class is listed, not just
                // the first one.
                try { PackTool.SetPackType(p); } catch (PacketExecption) { }
                if (p.type != (short)v) missing.Add(t.Name);
            }
        Assert.Empty(missing);
    }

    [Fact]
    public void RecvFuncDispatchesByType()
    {
        IPacket got = null;
        PackTool.recvFunc.RegRecvFunc((short)PacketType.Meta, p => got = p);
        var meta = new PK_Meta();
        PackTool.SetPackType(meta);
        PackTool.recvFunc.CallRecvFunc(meta);
        Assert.Same(meta, got);

        got = null;
        var beat = new PK_HeartBeat();
        PackTool.SetPackType(beat);
        PackTool.recvFunc.CallRecvFunc(beat);
        // A HeartBeat packet is not routed to the Meta handler.
        Assert.Null(got);
    }
}
