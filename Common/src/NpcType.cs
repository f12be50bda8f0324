/*
 * NPC kinds 1 to 3, with NullType as 0.
 */
namespace Common
{
    public enum NpcType
    {
        NullType = 0,
        Npc_Type = 1,
        Gather_Type = 2,        // 采集类型
        Monster_Type = 3,
    }
}
