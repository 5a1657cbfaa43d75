/*
 * Tracks chains of hero-skill kills by the client player in which each kill follows the previous
 * one within script value 1 seconds. Progress is set to the chain length minus one, so a pair of
 * kills counts once.
 */
namespace Quest
{
    public class HeroSkillDoubleKillNode : WarQuestNode
    {
        public const int HERO_ID_INDEX = 0;
        public const int KILL_SECONDS_INDEX = 1;
        int __currentDKillCount;
        Utils.FFloat __lastKillTime;
        public HeroSkillDoubleKillNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void KillWarRoleHandler(int targetRoleIndex, War.WarRole.SkillType skillType)
        {
            if (War.WarRole.SkillType.HERO_SKILL == skillType)
            {
                //与上次英雄技击杀相隔超过[1]秒重新计数
                if (owner.mainLogic.warGameMode.currentTime - __lastKillTime > config.scriptValues[KILL_SECONDS_INDEX].fValue)
                    __currentDKillCount = 0;
                __lastKillTime = owner.mainLogic.warGameMode.currentTime;
                __currentDKillCount++;
                // With a 3 second window, kills at 10, 12 and 14 give counts 1, 2, 3 and progress
                // 1 then 2, and a kill at 20 restarts at 1. Because progress is assigned, a later
                // shorter chain can lower it unless it already reached config.value.
                if (__currentDKillCount >= 2)
                    currentProgress = __currentDKillCount - 1;
            }
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.killWarRoleHandler += KillWarRoleHandler;
            __currentDKillCount = 0;
        }
    }
}
