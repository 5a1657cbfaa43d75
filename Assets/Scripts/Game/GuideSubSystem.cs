namespace Game
{
    /// <summary>
    /// 战斗中用到的新手引导步骤（与 gamePlayer.guideStep 比较）
    /// </summary>
    public static class GuideSubSystem
    {
        /// <summary>
        /// Values come from GuideSystem steps, so renumbering there changes these.
        /// </summary>
        public static class EGuideStep
        {
            /// <summary>
            /// 天赋引导：此步之后玩家应已选好天赋
            /// </summary>
            public const int WarSelectTalent = (int)BeginnerGuide.GuideSystem.Step.TALENT;
        }
    }
}
