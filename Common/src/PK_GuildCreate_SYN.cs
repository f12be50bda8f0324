/*
 * Serializable guild-create request carrying only the guild name, empty by default.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildCreate_SYN : IUserPacket
    {
        public String GuildName = "";

        public PK_GuildCreate_SYN()
        {
        }
    }
}
