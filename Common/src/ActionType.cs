/*
 * Enumerates three kinds of action, numbered 0 to 2 in order.
 */
namespace Common
{
    public enum ActionType
    {
        Immediate,
        Loop,
        Persist
    }
} // namespace Common
