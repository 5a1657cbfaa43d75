// Stand-in of the game's server (not part of the game).
using com.storm.message;
using com.storm.message.player;

namespace GameServer
{
    public partial class HomeServer
    {
        private void RegisterHero()
        {
            On<ModifyHeroTalentRequest>(OnModifyHeroTalent);
        }

        /// <summary>
        /// Keeps the talents chosen for one of the player's heroes.
        /// </summary>
        private void OnModifyHeroTalent(Session session, ModifyHeroTalentRequest request)
        {
            HeroMsgData hero = session.player.heroes.Find(h => h.heroId == request.heroId);
            if (hero != null)
            {
                hero.talentList = request.talentList;
                Log(session.player.roleName + " hero " + hero.heroId + " talents " + string.Join(",", hero.talentList));
            }
            session.Send(30044, new ModifyHeroTalentResponse { state = hero != null ? ErrorCode.OK : ErrorCode.HERO_NOT_OWNED });
        }
    }
}
