/*
 * Serializable guild-invite packet with one integer, InviteMemberGuild, defaulting to zero.
 */
using System;

namespace Common
{
	// 被呼叫的人
    [Serializable]
    public class PK_GuildInviteMember_CMD : IUserPacket
    {
        public Int32 InviteMemberGuild = 0;

        public PK_GuildInviteMember_CMD()
        {
        }
    }
}
