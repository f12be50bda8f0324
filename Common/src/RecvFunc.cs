/*
 * Routes received packets to handlers by their type number. Each number has one handler, so a
 * later registration replaces the earlier one. Packets whose number has no handler are ignored
 * without error.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public class RecvFunc
    {
        public Dictionary<Int16, RecvFuncEvent> RecvFuncList = new Dictionary<short, RecvFuncEvent>();
        public void RegRecvFunc(Int16 type, RecvFuncEvent func)
        {
            RecvFuncList[type] = func;
        }

        public void CallRecvFunc(IPacket packet)
        {
            if (!RecvFuncList.ContainsKey(packet.type))
            {
                return;
            }
            RecvFuncList[packet.type](packet);
        }
    }

    public delegate void RecvFuncEvent(IPacket packet);
}
