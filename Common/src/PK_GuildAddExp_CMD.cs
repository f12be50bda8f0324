/*
 * Serializable guild packet with two integers, AddType and AddExp, both zero by default.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildAddExp_CMD : IUserPacket
    {
        public Int32 AddType = 0;
        public Int32 AddExp = 0;

        public PK_GuildAddExp_CMD()
        {
        }
    }
}
