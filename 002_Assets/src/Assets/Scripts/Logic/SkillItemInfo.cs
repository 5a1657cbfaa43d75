/// <summary>
/// 技能书道具 (LogicDefines.AddItemSkill_EventHandler)
/// </summary>
public class SkillItemInfo
{
}
