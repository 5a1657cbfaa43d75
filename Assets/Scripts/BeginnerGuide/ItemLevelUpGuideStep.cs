/*
 * Two-stage ScreenGuideStep: button i pairs with screen i and talk id i, so the skill toggle is
 * pointed at only after the hero screen has appeared.
 */
namespace BeginnerGuide
{
    /// <summary>
    /// 引导强化道具: 打开背包, 再打开技能道具页
    /// </summary>
    public class ItemLevelUpGuideStep : ScreenGuideStep
    {
        public ItemLevelUpGuideStep(IGuideSystem owner) : base(owner, GuideSystem.Step.ITEM_LEVEL_UP,
            new[] { "Btn_BackPack", "ToggleSkill" }, new[] { "PanelHeroUI(Clone)", "Panel_SkillPack(Clone)" }, new[] { 1100016, 1100017 })
        {
        }
    }
}
