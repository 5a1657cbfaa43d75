/*
 * Single-stage ScreenGuideStep: point at the talent button, wait for its info panel to open, then
 * wait for it to close.
 */
namespace BeginnerGuide
{
    /// <summary>
    /// 引导天赋: 打开天赋界面
    /// </summary>
    public class TalentGuideStep : ScreenGuideStep
    {
        public TalentGuideStep(IGuideSystem owner) : base(owner, GuideSystem.Step.TALENT,
            new[] { "Btn_Talent" }, new[] { "TalentInfoUIPanel(Clone)" }, new[] { 1100012 })
        {
        }
    }
}
