/*
 * Base class for one guide step. It holds the owner, the step value and a finger panel created
 * hidden up front. It offers helpers that point the panel at a named node and report the step as
 * done. GuideSystem calls Run every frame and calls Destroy when moving on.
 */
using UnityEngine;
using UnityEngine.UI;
using com.storm.message;

namespace BeginnerGuide
{
    public class GuideStep
    {
        public GuideSystem.Step step { get; protected set; }
        protected RectTransform __attachNode = null;
        protected GuidePannelAnim __fingerUI = null;
        protected IGuideSystem __guideSystem = null;
        public GuideStep(IGuideSystem owner, GuideSystem.Step step)
        {
            __guideSystem = owner;
            this.step = step;
            __fingerUI = GuidePannelAnim.Create(null, -1);
            __fingerUI.ShowUI(false);
        }

        /// <summary>
        /// Stores the next step id on the player and then sends it; for example, TASK (2) sends 3.
        /// </summary>
        protected void PostComplete()
        {
            com.storm.message.player.UpdateGuideRequest request = new com.storm.message.player.UpdateGuideRequest();
            request.nextGuideId = (int)step + 1;
            GameRoot.instance.gamePlayer.guideStep = request.nextGuideId;
            GameRoot.instance.SendData((int)request.cmd, request, false);
        }

        protected void FillAttachNode(Transform rootTransform, string nodeName, bool isAutoShow = false)
        {
            // The node must exist under the root. A result that is not a RectTransform becomes
            // null.
            __attachNode = Utils.EngineTools.FindGameObjectByName(rootTransform.gameObject, nodeName).transform as RectTransform;
            if (isAutoShow)
                OnShowFinger();
        }
        protected void OnShowFinger()
        {
            if (__fingerUI == null)
                __fingerUI = GuidePannelAnim.Create(__attachNode, 0.1f);
            else
                __fingerUI.ResetDelayShow(__attachNode);
        }
        public virtual void Destroy()
        {
            PostComplete();
        }

        public virtual void Run(float elapse)
        {
        }
    }

}
