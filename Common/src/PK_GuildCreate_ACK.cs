/*
 * Serializable guild-create acknowledgement holding GuildID, 0 by default, and a newly constructed
 * GuildData.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildCreate_ACK : IUserPacket
    {
        public Int32 GuildID = 0;
        public GuildData guildData = new GuildData();

        public PK_GuildCreate_ACK()
        {
        }
    }
}
