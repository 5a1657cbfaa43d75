/*
 * Holds back a step's EnterStep until the game is in state 1. It runs at once if that state is
 * current, or else on the first change to it.
 */
using UnityEngine;

namespace BeginnerGuide
{
    public class HomeGuideStep:GuideStep
    {
        private const int HOME_STATE = 1;

        public HomeGuideStep(IGuideSystem owner, GuideSystem.Step step):base(owner, step)
        {
            GameRoot root = GameRoot.instance;
            // Runs inside the base constructor. C# runs derived field initializers before this, so
            // values set in EnterStep are kept.
            if (root.currentState == HOME_STATE)
                EnterStep();
            else
                GameRoot.instance.stateChangeHandler += OnHomeEnter;
        }

        void OnHomeEnter(int state)
        {
            if (state == HOME_STATE)
            {
                // Unsubscribes before entering, so EnterStep runs only once.
                GameRoot.instance.stateChangeHandler -= OnHomeEnter;
                EnterStep();
            }
        }

        protected virtual void EnterStep()
        {
        }
    }
}
