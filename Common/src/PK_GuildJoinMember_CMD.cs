/*
 * Serializable guild-join packet holding the target guild id and a new GuildMemberData for the
 * member.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildJoinMember_CMD : IUserPacket
    {
        public Int32 JoinGuildID = 0;
        public GuildMemberData JoinMemberData = new GuildMemberData();

        public PK_GuildJoinMember_CMD()
        {
        }
    }
}
