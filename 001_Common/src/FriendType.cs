namespace Common
{
    public enum FriendType
    {
        /// <summary>
        /// GoodFriend is 0, so it is the default for an unset field.
        /// </summary>
        GoodFriend,
        BadFriend,
        NotFriend,
        BlackFriend = 3,
        Friend_Type_LIST = 4,
        Null = 5,
        Stranger = 6,
        FRIEND_BAD = BadFriend,
        FRIEND_GOOD = GoodFriend,
        Good = GoodFriend,
    }
}
