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
        Normal = Member_2,      // 会员
        elder = Member_1,       // 长老
        member = Member_2,      // 会员
        President = Master,
        CommonMember = Member_2, // 会员
    }
}
