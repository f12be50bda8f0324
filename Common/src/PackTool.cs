/*
 * Keeps two-way maps between 16-bit packet type numbers and packet classes, and stores one
 * instance per number. RegAllPack walks the enum values in the given range and looks for a class
 * named PK_ plus the enum name in the given namespace and assembly; it creates and registers that
 * class, or reports and skips the value. SetPackType later stamps the registered number on an
 * outgoing packet. The class also holds a shared receive dispatcher, a send list and a compression
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common
{
    public static class PackTool
    {
        //协议类型，协议类
        static Dictionary<Int16, Type> ReadPackList = new Dictionary<Int16, Type>();

        //协议类类型，协议类型
        static Dictionary<Type, Int16> WritePackList = new Dictionary<Type, Int16>();

        static Dictionary<Int16, IPacket> PackList = new Dictionary<Int16, IPacket>();


        public static RecvFunc recvFunc = new RecvFunc();
        //发送列表
        public static List<PK_JsonPack> SendList = new List<PK_JsonPack>();
        public static bool IsCompress = false;//是否压缩


        public static void RegAllPack(string strNamespace, Assembly curAssembly, int beginIndex, int endIndex, Type enumType)
        {
            // endIndex is exclusive: begin 1 and end 4 register values 1, 2 and 3.
            for (int i = beginIndex; i < endIndex; ++i)
            {
                string s = Enum.GetName(enumType, i);
                var t = curAssembly.GetType(strNamespace + ".PK_" + s);
                if (t == null)
                {
                    System.Console.WriteLine(s + "的枚举还没有加协议:PK_" + s);
                    continue;
                }
                // The class needs a public parameterless constructor and must derive from IPacket,
                // or this line throws.
                IPacket p = (IPacket)Activator.CreateInstance(t);

                PackTool.Regist((short)i, p);
            }
        }

        /// <summary>
        /// Registering a number again overwrites its entries, but the class first registered under
        /// it keeps its entry in WritePackList.
        /// </summary>
        private static void Regist(Int16 type, IPacket packet)
        {
            ReadPackList[type] = packet.GetType();
            WritePackList[packet.GetType()] = type;
            packet.type = type;
            PackList[type] = packet;
        }

        public static void SetPackType(IPacket packet)
        {
            if (WritePackList.ContainsKey(packet.GetType()))
            {
                Int16 type = WritePackList[packet.GetType()];
                packet.type = type;
            }
            else
            {
                throw new PacketExecption("未注册的包类型！");
            }
        }
    }
}
