/*
 * Serializable link to another user by id and name, typed GoodFriend by default.
 */
namespace Common
{
    using System;

    [global::System.Serializable]
    public class FriendData : IData
    {
        public int userId = 0;
        public string name = "";
        public FriendType friendType = FriendType.GoodFriend;
    }
}
