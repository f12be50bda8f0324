namespace Common
{
    public enum GuildMemberType
    {
        /// <summary>
        /// Implicit after NullType: Master 1, Member_1 2, Member_2 3.
        /// </summary>
        NullType = 0,
        Master,         // 会长
        Member_1,       // 成员
        Member_2,       // 精英
        Normal = 4,
        elder = 5,
        member = Member_1,
        President = Master,
    }
}
