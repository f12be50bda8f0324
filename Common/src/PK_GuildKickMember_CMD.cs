/*
 * Serializable guild-kick packet naming the removed user by KickUserID, zero by default.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildKickMember_CMD : IUserPacket
    {
        public Int32 KickUserID = 0;

        public PK_GuildKickMember_CMD()
        {
        }
    }
}
