/*
 * Configures ScreenGuideStep with one button, the screen it opens and one talk id, so the step
 * ends once that hero screen has been shown and closed again.
 */
namespace BeginnerGuide
{
    /// <summary>
    /// 引导升级英雄: 打开背包的英雄页(英雄等级与经验)
    /// </summary>
    public class HeroLevelUpGuideStep : ScreenGuideStep
    {
        public HeroLevelUpGuideStep(IGuideSystem owner) : base(owner, GuideSystem.Step.HERO_LEVEL_UP,
            new[] { "Btn_BackPack" }, new[] { "PanelHeroUI(Clone)" }, new[] { 1100011 })
        {
        }
    }
}
