/*
 * Capture-the-flag mode. It loads its config prefab from Resources and, at game start, builds
 * FlagLogic, starts the reveal countdown and subscribes handlers. Those handlers toggle flag
 * visuals on player actors and add personal and team scores. Each RUNNING tick advances the flag
 * logic in OnBeginRoleRun, and OnEndRoleRun then checks whether either team reached maxScore,
 * ending the game with that camp as winner.
 */
using UnityEngine;
using War.GameMode.Config;
using War.GameMode.Logic;
using War.AttackorScript;
using Utils;
using Table;
using War.Actor;

namespace War.GameMode
{
    /// <summary>
    /// 插旗玩法
    /// </summary>
    public class TakeFlagGameMode : AbstractCommonMode
    {
        public TakeFlagConfig config { get; private set; }

        public FlagLogic flagLogic;

        /// <summary>
        /// ownerCamp of a flag that no camp is capturing; it must differ from every real camp
        /// index.
        /// </summary>
        public const int NON_ALIGNED_CAMP_INDEX = 2;

        /// <summary>
        /// 阵营获胜代理
        /// </summary>
        public delegate void DelegateFlagCampWin(int camp,int score);
        /// <summary>
        /// 阵营获胜代理
        /// </summary>
        public DelegateFlagCampWin campWinHandler;

        public TakeFlagGameMode (WarGameMode.ModeData modeData)
            :base(modeData)
        {
            config = Resources.Load<TakeFlagConfig>(this.modeConfig.configPrefab);
        }

        /// <summary>
        /// startPosition is split in half, one half per camp. Example: 6 entries give a spacing of
        /// 3, so camp 1, index 2 uses entry 5. index must stay below the half size.
        /// </summary>
        protected override Vector3 GetInitPlayerPosition(int camp, int index)
        {
            var spacing = config.startPosition.Length >> 1;
            return config.startPosition[camp * spacing + index];
        }

        public override void OnStartGame()
        {
            base.OnStartGame();
            
            flagLogic = new FlagLogic(this);
            // The multiplication gives StartCheck a float; the flags stay hidden for that many
            // seconds of ticks.
            flagLogic.StartCheck(this.config.startFlagRefreshTime * 1.0f);

            #region FlagLogic Handler reg!
            // Handlers are attached before the first FlagLogic.Run, which only happens from
            // OnBeginRoleRun, so no flag event is missed.
            flagLogic.campWinHandler += this.OnFlagCampWin;
            flagLogic.flagDropDownHandler += OnFlagDropDown;
            flagLogic.takeFlagPlayerHandler += OnTakeFlagPlayer;
            flagLogic.flagWinHandler +=OnFlagWin;
            flagLogic.interruptTakeFlagingHandler += OnPlayerInterruptTakeFlaging;
            flagLogic.takeFlagingHandler +=OnPlayerTakeFlaging; 
            #endregion
        }

        /// <summary>
        /// Flag events pass the flag index, which equals the camp owning the flag, and sameCamp
        /// compares it with the local player's camp. In these handlers, SetFlagActive's first
        /// argument is true while capturing or carrying, and its third is true only when a capture
        /// completes.
        /// </summary>
        void OnPlayerTakeFlaging(int ownerCamp, int playerIndex)
        {
            var actualPlayer = mainLogic.GetWarPlayerByIndex(playerIndex);
            bool sameCamp = ownerCamp == GameRoot.instance.gamePlayer.warCamp;

            actualPlayer.roleActor.SetFlagActive(true, sameCamp, false);
        }

        void OnPlayerInterruptTakeFlaging(int ownerCamp, int playerIndex)
        {
            var actualPlayer = mainLogic.GetWarPlayerByIndex(playerIndex);
            bool sameCamp = ownerCamp == GameRoot.instance.gamePlayer.warCamp;

            actualPlayer.roleActor.SetFlagActive(false, sameCamp, false);
        }

        void OnFlagWin(int ownerCamp,int playerIndex)
        {
            var actualPlayer = mainLogic.GetWarPlayerByIndex(playerIndex);
            bool sameCamp = ownerCamp == GameRoot.instance.gamePlayer.warCamp;

            actualPlayer.roleActor.SetFlagActive(false, sameCamp, false);
            // Each scored flag also adds one to the carrier's personal score.
            this.__playersScoreData[playerIndex]++;
        }

        void OnTakeFlagPlayer(int ownerCamp,int playerIndex)
        {
            var actualPlayer = mainLogic.GetWarPlayerByIndex(playerIndex);
            bool sameCamp = ownerCamp == GameRoot.instance.gamePlayer.warCamp;
            
            actualPlayer.roleActor.SetFlagActive(true, sameCamp, true);
        }

        void OnFlagDropDown(int ownerCamp,int playerIndex)
        {
            var actualPlayer = mainLogic.GetWarPlayerByIndex(playerIndex);
            bool sameCamp = ownerCamp == GameRoot.instance.gamePlayer.warCamp;

            actualPlayer.roleActor.SetFlagActive(false, sameCamp, false);
        }

        void OnFlagCampWin(int flagIndex, int camp)
        {
            // Team score per camp, compared with maxScore in OnEndRoleRun after the tick.
            this.__teamScore[camp] ++;

            if (campWinHandler != null)
            {
                campWinHandler(camp, __teamScore[camp]);
            }
        }

        public override AbstractCommonConfig GetConfig()
        {
            return config;
        }

        public override void OnBeginRoleRun(FFloat elapse)
        {
            base.OnBeginRoleRun(elapse);

            // Flag logic advances only while RUNNING.
            switch (state)
            {
                case AbstractCommonMode.State.RUNNING:

                    if (flagLogic != null)
                    {
                        flagLogic.Run(elapse);
                    }

                    break;

                case AbstractCommonMode.State.END:
                    break;
            }
        }

        public override void OnEndRoleRun(FFloat elapse)
        {
            base.OnEndRoleRun(elapse);

            if (state == AbstractCommonMode.State.RUNNING)
            {
                // Camp 0 is checked first, so if both camps reach maxScore in the same tick, camp
                // 0 is reported as the winner. State END stops further flag ticks.
                if (__teamScore[0] >= this.config.maxScore )
                {
                    this.state = AbstractCommonMode.State.END;

                    if (gameEndHandler != null)
                    {
                        gameEndHandler(0);
                    }

                    return;
                }

                if (__teamScore[1] >= this.config.maxScore)
                {
                    this.state = AbstractCommonMode.State.END;

                    if (gameEndHandler != null)
                    {
                        gameEndHandler(1);
                    }

                    return;
                }
            }
        }
    }
}
