/*
 * Serializable guild-dismiss packet with no fields of its own.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildDismiss_CMD : IUserPacket
    {
        public PK_GuildDismiss_CMD()
        {
        }
    }
}
