/*
 * Serializable guild packet carrying one string, ChangeDec, empty by default.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildChangeDec_CMD : IUserPacket
    {
        public String ChangeDec = "";

        public PK_GuildChangeDec_CMD()
        {
        }
    }
}
