/*
 * Adds the flag scoreboard to the shared client flow. It is created before the base loading steps,
 * initialised once the game starts, and destroyed with the mode. The game logic used is a
 * TakeFlagGameMode.
 */
using System.Collections;
using UnityEngine;
using War.GameMode;
using War.UI;

namespace War.ClientMode
{
    /// <summary>
    /// 夺旗玩法的客户端
    /// </summary>
    public class TakeFlagClientMode : AbstractCommonClientMode
    {
        private FlagScoreboard __scoreboardUI;

        public TakeFlagClientMode(int modeConfigIndex, int modeMapIndex) : base(modeConfigIndex, modeMapIndex)
        {
        }

        protected override WarGameMode GetGameMode(WarGameMode.ModeData modeData)
        {
            return new TakeFlagGameMode(modeData);
        }

        /// <summary>
        /// 夺旗比分牌（两队得分和剩余时间），加载前建好（开始比赛时已 Start）
        /// </summary>
        protected override IEnumerator StartLoad()
        {
            __scoreboardUI = FlagScoreboard.Create(GameRoot.instance.gamePlayer.warCamp);
            yield return base.StartLoad();
        }

        public override void OnClientStartGame(uint randomSeed)
        {
            base.OnClientStartGame(randomSeed);
            // Initialised only when this mode's logic is the one registered as the main logic.
            if (GameWarSystem.GetMainLogic() == gameMode.mainLogic) __scoreboardUI.OnInit();
        }

        public override void Destroy()
        {
            // Destroyed before the base teardown runs.
            if (__scoreboardUI != null) Object.Destroy(__scoreboardUI.gameObject);
            base.Destroy();
        }
    }
}
