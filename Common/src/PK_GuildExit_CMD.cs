/*
 * Serializable guild-exit packet naming the leaving user by ExitUserID, zero by default.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildExit_CMD : IUserPacket
    {
        public Int32 ExitUserID = 0;

        public PK_GuildExit_CMD()
        {
        }
    }
}
