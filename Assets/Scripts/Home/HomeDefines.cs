/*
 * Shared Home-screen types: callbacks for cancel and OK buttons, view states for buttons and their
 * children, kinds of room entrance, targets for jumping to a UI, progress states for liveness
 * tasks, a message text paired with a count, and states for the wifi indicator.
 */
namespace Home
{
    public delegate void BtnCancel_EventHandler();

    public delegate void BtnOK_EventHandler();

    public enum Btn_ChildState
    {
        BtnViewNullNormal = 0,
        BtnViewNullSelected = 1,
    }

    public enum Btn_State
    {
        BtnView = 0,
        ReplaceItemSkill = 1,
    }

    public enum EntranceEnum
    {
        NotifyEnterRoom = 0,
        Normal = 1,
        AI = 2,
        RankedGameEnterRoom = 3,
    }

    public enum GoToUI
    {
        None = 0,
        MainUI = 1,
        NormalGameUI = 2,
        RankedGameUI = 3,
        ShopUI = 4,
        SkillPackUI = 5,
        HeroUI = 6,
        GrowthUI = 7,
        MallUI = 8,
        Chat = 9,
        GoldUI = 10,
        ChallengeTaskUI = 11,
        GemUI = 12,
        ActivityRechargeUI = 13,
        RecreationGame = 14,
    }

    public enum LivenessTaskState
    {
        NotComplete = 0,
        NotReceive = 1,
        Complete = 2,
    }

    public struct Messages
    {
        public string message;
        public int num;
    }

    public enum WifiState
    {
        WIFI_HONG = 0,
        WIFI_HUANG = 1,
        WIFI_MAN = 2,
        WIFI_RUO = 3,
    }
}
