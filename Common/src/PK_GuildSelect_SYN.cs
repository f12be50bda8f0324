/*
 * Serializable guild-select request with no fields of its own.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildSelect_SYN : IUserPacket
    {
        public PK_GuildSelect_SYN()
        {
        }
    }
}
