/*
 * Serializable heartbeat with an id and a tick count; it is a plain IPacket.
 */
namespace Common
{
    using System;

    [global::System.Serializable]
    public class PK_HeartBeat : IPacket
    {
        /** 心跳ID */
        public int beatID;

        /** 时间标记 */
        public long ticks;
    }
}
