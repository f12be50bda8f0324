/*
 * Serializable friend-list request that declares no fields of its own.
 */
using System;

namespace Common
{
    [Serializable]
    public class PK_SelectFriend_SYN : IUserPacket
    {
        public PK_SelectFriend_SYN()
        {
        }
    }
}
