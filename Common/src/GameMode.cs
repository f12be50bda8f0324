namespace Common
{
    // 游戏模式类型
    public enum GameMode
    {
        /// <summary>
        /// Implicit values follow 0: FreeDeathMatch is 1, through PVEDeathMath at 5.
        /// </summary>
        FreeSurvivorMatch = 0,  // 自由生存模式<非组队模式>
        FreeDeathMatch,         // 自由死亡模式<非组队模式>
        TeamSurvivorMatch,      // 组队生存模式
        TeamDeathMath,          // 组队死亡模式
        PVESurvivorMatch,       // 与NPC一起组队生存模式
        PVEDeathMath,           // 与NPC一起组队死亡模式
    }
}
