/*
 * Chat channel ids 0 to 2; Character shares value 1 with Private, so the two compare equal.
 */
namespace Common
{
    public enum ChatChannel
    {
        General = 0,
        Private = 1,
        Guild = 2,
        Character = Private,
    }
}
