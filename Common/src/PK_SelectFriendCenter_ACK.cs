/*
 * Serializable friend-center reply listing FriendCenterData entries in info, which starts as an
 * empty list.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    [Serializable]
    public class PK_SelectFriendCenter_ACK : IUserPacket
    {
        public List<FriendCenterData> info = new List<FriendCenterData>();

        public PK_SelectFriendCenter_ACK()
        {
        }
    }
}
