/*
 * Two buff visuals built on SimpleBuffActor, each extending the base model create and destroy
 * hooks after calling the base version. TranslateBuffActor, only for the client player's own buff,
 * shows a progress filler taken from the config string under the pop-up UI layer and refreshes it
 * at each end-of-frame callback. RangeScaleBuffActor scales the effect node horizontally by a
 * number read from the config string.
 */
using Common;
using page.client;
using PFUI;
using Table;
using UnityEngine;
using Utils;
using War.AttackorScript;
using War.GameMode;

namespace War.Actor.Impl
{
    //------------------Buff效果Actor部分
    public class TranslateBuffActor : SimpleBuffActor
    {
        ProgressFiller __fillter;
        bool __isClientPlayer;

        public TranslateBuffActor(WarLogic mainLogic, BuffLogic bindBuffLogic)
            : base(mainLogic, bindBuffLogic)
        {
            // Decided once at construction; later changes of client player are not seen by this
            // actor.
            __isClientPlayer = GameWarSystem.GetWarSystem().clientMode.clientPlayer.index == bindBuffLogic.roleIndex;
        }

        private void OnEnterFrame(FFloat elapse)
        {
            // The fill is the remaining share of keep time: keepTime 10 and currentKeepTime 4 give
            // (10 - 4) / 10 = 0.6.
            __fillter.SetFillAmount(((__bindBuffLogic.config.keepTime - __bindBuffLogic.currentKeepTime) / __bindBuffLogic.config.keepTime).toRoundFloat());
        }

        protected override void __OnModelCreate()
        {
            base.__OnModelCreate();
            if (__isClientPlayer)
            {
                __fillter = UINodeSystem.instance.CreateUINode<ProgressFiller>(__bindBuffLogic.config.stringValue);
                __fillter.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy), false);
                __fillter.ShowUI(true);
                __fillter.uiFill.fillAmount = 0;
                // Paired with the unsubscribe in __OnModelDestroy; both are gated by
                // __isClientPlayer because __fillter only exists in that case.
                __mainLogic.endFrameHandler += OnEnterFrame;
            }
        }

        protected override void __OnModelDestroy()
        {
            base.__OnModelDestroy();
            if (__isClientPlayer)
            {
                __mainLogic.endFrameHandler -= OnEnterFrame;
                __fillter.ShowUI(false);
            }
        }
    }

    public class RangeScaleBuffActor : SimpleBuffActor
    {
        public RangeScaleBuffActor(WarLogic mainLogic, BuffLogic bindBuffLogic)
            : base(mainLogic, bindBuffLogic)
        { }

        protected override void __OnModelCreate()
        {
            base.__OnModelCreate();
            // Invariant culture keeps a decimal point valid on any locale; a config value of "10"
            // gives 2, so the node scales to (2, 1, 2) with height untouched.
            float kuochongbili = float.Parse(__bindBuffLogic.config.stringValue, System.Globalization.CultureInfo.InvariantCulture) / 5f;
            __bindEffctNode.SetScale(new Vector3(kuochongbili, 1f, kuochongbili));
        }
    }
    //------------------Buff效果Actor部分结束
}
