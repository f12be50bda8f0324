/*
 * Serializable friend-list reply holding FriendData entries in info, an empty list by default.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    [Serializable]
    public class PK_SelectFriend_ACK : IUserPacket
    {
        public List<FriendData> info = new List<FriendData>();

        public PK_SelectFriend_ACK()
        {
        }
    }
}
