/*
 * Lists the skill script kinds by the integer stored in a skill config's scriptType. The values
 * are explicit so table numbers keep matching.
 */
namespace War.SkillScript
{
    /// <summary>
    /// 技能脚本类型（SkillTable.Config.scriptType）
    /// </summary>
    public enum SkillScriptType
    {
        SkillDart = 0,              //普攻飞镖
        AddTerrainItem = 1,         //在目标处放地形道具
        AddTargetRoleBullet = 2,    //发射子弹
        Spider = 3,
        Hornet = 4,
        AntCharge = 5,
        Cricket = 6,
        Watermelon = 7,
        Glowworm = 8
    }
}
