/*
 * Serializable friend-add packet carrying a name and a FriendType, GoodFriend by default.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_AddFriend_SYN : IUserPacket
    {
        public String FriendName = "";
        public FriendType friendType = FriendType.GoodFriend;

        public PK_AddFriend_SYN()
        {
        }
    }
}
