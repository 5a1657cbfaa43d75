/*
 * Constants for the child index of each uiRoot layer and for the resource paths of common UI
 * prefabs.
 */
namespace Logic
{
    /// <summary>
    /// 公共常量: uiRoot的层级下标与界面预制体路径
    /// </summary>
    public static class CommStaticVariable
    {
        /// <summary>
        /// uiRoot子节点: 0主界面, 1-4弹出层, 5顶层(提示/引导)
        /// </summary>
        public const int Main_Hierarchy = 0;
        public const int PopUp_FirstHierarchy = 1;
        public const int PopUp_SecondHierarchy = 2;
        public const int PopUp_ThirdHierarchy = 3;
        public const int PopUp_FourthHierarchy = 4;
        public const int Top_Hierarchy = 5;

        public const string UI_MainPannel = "UI/HomeUI/MainPannel";
        public const string UI_MsgBox = "UI/Common/MsgBox";
        /// <summary>
        /// Paths that end in '/' name folders rather than a single prefab.
        /// </summary>
        public const string UI_Talent = "UI/Talent/";
        public const string UI_TreeRoom = "UI/TreeRoom/";
        public const string UI_Mall = "UI/Mall/";
        /// <summary>
        /// This is a format string: string.Format with "Shop" gives "UI/PopUp/Shop".
        /// </summary>
        public const string UI_PopUpPath = "UI/PopUp/{0}";
        public const string UI_CurrencyIcon = "Art/Currency/";
    }
}
