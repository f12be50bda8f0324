/*
 * Serializable guild-select reply holding one GuildData, constructed up front so it starts
 * non-null.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildSelect_ACK : IUserPacket
    {
        public GuildData guildData = new GuildData();

        public PK_GuildSelect_ACK()
        {
        }
    }
}
