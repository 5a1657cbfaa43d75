/*
 * Adds one progress for each role the client player kills with the skill type in script value 1.
 * The hero type in slot 0 matters only when the manager decides whether to create this node.
 */
namespace Quest
{
    public class HeroTypeSkillActionNode : WarQuestNode
    {
        public const int HERO_TYPE_INDEX = 0;
        public const int SKILL_TYPE_INDEX = 1;

        public HeroTypeSkillActionNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void KillWarRoleHandler(int targetRoleIndex, War.WarRole.SkillType skillType)
        {
            War.WarRole.SkillType sType = (War.WarRole.SkillType)config.scriptValues[SKILL_TYPE_INDEX].nValue;
            if (sType == skillType)
            {
                currentProgress++;
            }
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.killWarRoleHandler += KillWarRoleHandler;
        }
    }
}
