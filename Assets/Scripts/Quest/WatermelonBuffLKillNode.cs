/*
 * Counts the client player's watermelonKillPeopleOrAssistHandler events within one life. Each
 * event after the first adds one progress, and roleDeadHandler resets the streak; for example,
 * three events in one life add 2.
 */
namespace Quest
{
    public class WatermelonBuffLKillNode : WarQuestNode
    {
        int __currentKillCount;

        public WatermelonBuffLKillNode(WarQuestManager questManager, int configIndex) : base(questManager, configIndex) { }

        void OnRoleDead(War.WarRole role)
        {
            __currentKillCount = 0;
        }

        void OnBuffKillPeopleOrAssist()
        {
            __currentKillCount++;
            if (__currentKillCount >= 2)
            {
                currentProgress++;
            }
        }

        protected override void __OnCreate()
        {
            owner.clientPlayer.roleDeadHandler += OnRoleDead;
            owner.clientPlayer.skillBag.watermelonKillPeopleOrAssistHandler += OnBuffKillPeopleOrAssist;
            __currentKillCount = 0;
        }
    }
}
