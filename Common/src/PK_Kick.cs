/*
 * Serializable packet carrying only a text reason, empty by default.
 */
namespace Common
{
    using System;

    [global::System.Serializable]
    public class PK_Kick : IUserPacket
    {
        /** 原因 */
        public string reason = "";
    }
}
