/*
 * Serializable guild packet carrying notice text in ChangeNotice, empty by default.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_GuildChangeNotice_CMD : IUserPacket
    {
        public String ChangeNotice = "";

        public PK_GuildChangeNotice_CMD()
        {
        }
    }
}
