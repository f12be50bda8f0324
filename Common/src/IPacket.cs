/*
 * Defines the serializable packet hierarchy, where each level adds one field: a type number and
 * JSON text, then a game type, a user id and a map id. PK_ShutDown and PK_JsonPack are concrete
 * user packets. PackTool sets type when a packet is registered.
 */
using System;

namespace Common
{
    [Serializable]
    public abstract class IPacketBase : IData
    {
        public Int16 type;                                  //协议类型
        public String JsonStr = "";
    }

    [Serializable]
    public abstract class IPacket : IPacketBase
    {
        public string GameType = "";
    }

    //带用户
    [Serializable]
    public abstract class IUserPacket : IPacket
    {
        public Int32 userID;
    }

    [Serializable]
    public abstract class IMapPacket : IUserPacket
    {
        public Int32 MapID;
    }

    [Serializable]
    public class PK_ShutDown : IUserPacket
    {
        public string code = "";
    }

    [Serializable]
    public class PK_JsonPack : IUserPacket
    {
        public PK_JsonPack()
        {
        }
    }
}
