/*
 * Serializable guild packet with one integer, ChangeJoinFightPowerLimit, defaulting to zero.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildChangeLimitPower_CMD : IUserPacket
    {
        public Int32 ChangeJoinFightPowerLimit = 0;

        public PK_GuildChangeLimitPower_CMD()
        {
        }
    }
}
