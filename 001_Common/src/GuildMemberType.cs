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
        CommonMember = 4,
        Normal = 5,
        President = 6,
        elder = 7,
        leader = 8,
        member = Member_1,
    }
}
