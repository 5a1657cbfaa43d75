/*
 * __innerStep records progress: 0 while waiting for the talk line, 1 once the match request is
 * sent, 2 once a battle is seen, and 3 when done. Run moves from 1 to 2 only when the state
 * becomes GAME_WAR, and from 2 to 3 only when it returns to GAME_HOME. Being at home before any
 * battle therefore does not end the step.
 */
namespace BeginnerGuide
{
    /// <summary>
    /// 加入教学: NPC讲解后发起教学对战的匹配, 对战结束回到主城后进入下一步
    /// </summary>
    public class WarGuideStep : HomeGuideStep
    {
        private int __innerStep = 0;

        public WarGuideStep(IGuideSystem owner) : base(owner, GuideSystem.Step.START_WAR)
        {
        }

        protected override void EnterStep()
        {
            base.EnterStep();
            TalkingDataGA.OnEvent("教学战斗开始", null);
            NPCTalkUI.ShowTalkUI(1100001, OnStartWar);
        }

        void OnStartWar()
        {
            com.storm.message.pvp.BattleMatchRequest request = new com.storm.message.pvp.BattleMatchRequest();
            GameRoot.instance.SendData((int)request.cmd, request, false);
            __innerStep = 1;
        }

        public override void Run(float elapse)
        {
            base.Run(elapse);
            if (__innerStep == 1 && GameRoot.instance.currentState == GameState.GAME_WAR)
                __innerStep = 2;
            else if (__innerStep == 2 && GameRoot.instance.currentState == GameState.GAME_HOME)
            {
                // Setting 3 makes later Run calls match neither branch, so the end event and
                // NextStep fire only once.
                __innerStep = 3;
                TalkingDataGA.OnEvent("教学战斗结束", null);
                GuideSystem.instance.NextStep();
            }
        }
    }
}
