/*
 * Serializable packet naming one friend to delete; FriendName starts empty.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_DelFriend_SYN : IUserPacket
    {
        public String FriendName = "";

        public PK_DelFriend_SYN()
        {
        }
    }
}
