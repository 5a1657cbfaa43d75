/*
 * Declares the single operation a beginner guide exposes: advancing to the next step.
 */
namespace BeginnerGuide
{
    public interface IGuideSystem
    {
        void NextStep();
    }
}
