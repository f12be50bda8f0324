/// <summary>
/// Holds the skill ability currently in effect in a single public field.
/// </summary>
public class SkillAndBuffState
{
    //当前技能能力
    public SkillAbility curSkillAbility;
}
