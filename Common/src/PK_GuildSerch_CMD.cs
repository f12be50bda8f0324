/*
 * Serializable guild search packet whose GuildList starts as an empty, non-null list of
 * GuildShowData.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    [Serializable]
    public class PK_GuildSerch_CMD : IUserPacket
    {
        public List<GuildShowData> GuildList = new List<GuildShowData>();

        public PK_GuildSerch_CMD()
        {
        }
    }
}
