/*
 * Friend relation values 0 to 2 plus Null at 5; every other name is an alias of one of the first
 * three.
 */
namespace Common
{
    public enum FriendType
    {
        GoodFriend,
        BadFriend,
        NotFriend,
        BlackFriend = BadFriend,
        Friend_Type_LIST = GoodFriend,
        Null = 5,
        Stranger = NotFriend,
        FRIEND_BAD = BadFriend,
        FRIEND_GOOD = GoodFriend,
        Good = GoodFriend,
    }
}
