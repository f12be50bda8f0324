/*
 * Serializable guild packet pairing another user's id with a GuildMemberType; defaults are user 0
 * and NullType.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildChangeMemberType_CMD : IUserPacket
    {
        public Int32 OtherUserID = 0;
        public GuildMemberType ChangeType = GuildMemberType.NullType;

        public PK_GuildChangeMemberType_CMD()
        {
        }
    }
}
