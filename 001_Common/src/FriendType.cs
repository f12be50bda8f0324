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
    }
}
