/*
 * Serializable friend-center request with no fields of its own.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_SelectFriendCenter_SYN : IUserPacket
    {
        public PK_SelectFriendCenter_SYN()
        {
        }
    }
}
