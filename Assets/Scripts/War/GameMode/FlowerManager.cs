/*
 * Runs a set of capture zones where players of a single camp build capture progress on every logic
 * frame. The constructor builds one Flower per position, gives each a visual actor from the
 * logic's actor factory, and starts them hidden. Run does nothing until Show(true) is called.
 * After that, each Flower asks GetCampInCircle which living players stand inside its radius, then
 * adds or removes occupyPercentPerFrame and raises the camp-changed, occupy-started and complete
 * handlers. A completed Flower stays fixed until Reset.
 */
using UnityEngine;
using Utils;
using War.Actor;
using War.GameMode.Config;

namespace War.GameMode
{
    /// <summary>
    /// 结界（棒球/花）管理：单一阵营的玩家站在结界里逐帧占领
    /// </summary>
    public class FlowerManager
    {
        public const string RED_FLOWER_RES = "roles.unity3d#huaguaihong";
        public const string BLUE_FLOWER_RES = "roles.unity3d#huaguailan";
        public const string SPRITE_RES = "roles.unity3d#huahuren";

        /// <summary>
        /// 结界阵营事件
        /// </summary>
        public delegate void OnFlowerCamp(int flowerIndex, int camp);

        /// <summary>
        /// 结界开始被占领
        /// </summary>
        public delegate void OnFlowerOcc(int flowerIndex);

        /// <summary>
        /// 一个结界
        /// </summary>
        public class Flower
        {
            public int index;
            public Vector3 position;
            public int ownerCamp;                   //占领（中）的阵营，无阵营为 nonAlignedCamp
            public int ownerPercent;                //占领进度 0-100
            public bool isComplete;                 //已被占领（重置前不再变化）
            private FlowerManager __owner;
            private IFlowerActor __actor;

            public Flower(FlowerManager owner, int index, Vector3 position, IFlowerActor actor)
            {
                __owner = owner;
                this.index = index;
                this.position = position;
                __actor = actor;
                // Every flower starts neutral. The nested class can read the manager's private
                // neutral camp directly.
                ownerCamp = owner.__nonAlignedCamp;
            }

            public void Reset()
            {
                ownerCamp = __owner.__nonAlignedCamp;
                ownerPercent = 0;
                isComplete = false;
                if (__actor != null) __actor.OnReset();
            }

            public void Show(bool isShow)
            {
                if (__actor != null) __actor.OnShow(isShow);
            }

            public void SetScore(int score)
            {
                if (__actor != null) __actor.SetScore(score);
            }

            public void Run()
            {
                // Once a flower is complete it ignores everyone until Reset, so its owner and
                // percent stay fixed.
                if (isComplete) return;
                int camp = __owner.GetCampInCircle(position);
                // When the flower is contested, progress neither rises nor falls; only the actor
                // is told.
                if (camp == MULTIPLY_CAMP)
                {
                    if (__actor != null) __actor.OnMultiplyCampInFlower();
                }
                else if (camp == __owner.__nonAlignedCamp || camp != ownerCamp && ownerPercent > 0)
                {
                    // This branch runs when nobody is inside, or when another camp stands on a
                    // flower that still has progress. Progress drains first: with 5 per frame, a
                    // flower at 40 owned by camp 0 takes 8 frames of camp 1 alone before camp 1
                    // starts gaining.
                    if (ownerPercent > 0) SubPercent();
                }
                else
                {
                    // Claiming a flower that has zero progress switches ownership and fires both
                    // the camp-changed and the occupy-started handlers.
                    if (ownerCamp != camp)
                    {
                        ownerCamp = camp;
                        if (__owner.campChangedHandler != null) __owner.campChangedHandler(index, camp);
                        if (__owner.flowerOccHandler != null) __owner.flowerOccHandler(index);
                    }
                    // Progress is capped at 100. For example, at 5 per frame it reaches 100 on the
                    // twentieth uncontested frame.
                    ownerPercent = Mathf.Min(100, ownerPercent + __owner.__occupyPercentPerFrame);
                    if (__actor != null) __actor.OnOwnerPercentAdd(ownerCamp, ownerPercent);
                    if (ownerPercent >= 100)
                    {
                        // Completion fires OnOwnerCampChanged and the complete handler once,
                        // because the early return above blocks any later runs.
                        isComplete = true;
                        if (__actor != null) __actor.OnOwnerCampChanged(ownerCamp);
                        if (__owner.campCompleteHandler != null) __owner.campCompleteHandler(index, ownerCamp);
                    }
                }
            }

            private void SubPercent()
            {
                // Progress floors at 0. Reaching exactly 0 makes the flower neutral again and
                // reports the neutral camp through the camp-changed handler.
                ownerPercent = Mathf.Max(0, ownerPercent - __owner.__occupyPercentPerFrame);
                if (__actor != null) __actor.OnOwnerPercentSub(ownerCamp, ownerPercent);
                if (ownerPercent == 0)
                {
                    ownerCamp = __owner.__nonAlignedCamp;
                    if (__owner.campChangedHandler != null) __owner.campChangedHandler(index, ownerCamp);
                }
            }
        }

        /// <summary>
        /// GetCampInCircle returns this sentinel when living players of more than one camp are
        /// inside the same circle.
        /// </summary>
        private const int MULTIPLY_CAMP = -1;

        public OnFlowerCamp campChangedHandler;     //占领阵营变化（含变回无阵营）
        public OnFlowerCamp campCompleteHandler;    //阵营占领完成
        public OnFlowerOcc flowerOccHandler;        //开始被占领

        /// <summary>
        /// This array is indexed like the constructor's positions, and that index is passed to
        /// every handler.
        /// </summary>
        public Flower[] currentFlowers;
        public bool isShow
        {
            get { return __isShow; }
        }
        private WarLogic __mainLogic;
        private int __nonAlignedCamp;
        /// <summary>
        /// The radius is stored as FFloat so GetCampInCircle compares distances as FFloat values.
        /// </summary>
        private FFloat __radius;
        private int __occupyPercentPerFrame;
        private bool __isShow;

        public FlowerManager(WarLogic mainLogic, int nonAlignedCamp, Vector3[] positions, float radius, int occupyPercentPerFrame, string flowerConfigUrl)
        {
            __mainLogic = mainLogic;
            __nonAlignedCamp = nonAlignedCamp;
            __radius = new FFloat(radius);
            __occupyPercentPerFrame = occupyPercentPerFrame;
            // The loaded config's initial rotations and rotation speed are passed to every flower
            // actor.
            FlowerConfig config = Resources.Load<FlowerConfig>(flowerConfigUrl);
            currentFlowers = new Flower[positions.Length];
            for (int i = 0; i < positions.Length; ++i)
            {
                IFlowerActor actor = mainLogic.actorFactory.CreateFlowerActor(positions[i], radius,
                    RED_FLOWER_RES, BLUE_FLOWER_RES, SPRITE_RES, config.initRotates, config.rotateSpeed);
                currentFlowers[i] = new Flower(this, i, positions[i], actor);
            }
            // Flowers start hidden, so Run does nothing until Show(true) is called.
            Show(false);
        }

        /// <summary>
        /// 圈里活着的玩家的阵营：无人为 nonAlignedCamp，多个阵营为 MULTIPLY_CAMP
        /// </summary>
        private int GetCampInCircle(Vector3 position)
        {
            // The scan starts neutral. The first living player inside sets the camp, and any later
            // player of a different camp ends the scan with MULTIPLY_CAMP.
            int camp = __nonAlignedCamp;
            int count = __mainLogic.warPlayerIndices.Length;
            for (int i = 0; i < count; ++i)
            {
                WarPlayer player = __mainLogic.GetWarPlayerByIndex(i);
                // Dead players and players beyond the radius are skipped. A player at exactly the
                // radius counts as inside.
                if (player.isDead || new FFloat(Vector3.Distance(player.GetPosition(), position)) > __radius) continue;
                if (camp == __nonAlignedCamp) camp = player.camp;
                else if (camp != player.camp) return MULTIPLY_CAMP;
            }
            return camp;
        }

        public void Show(bool isShow)
        {
            __isShow = isShow;
            // Stores the flag that gates Run, then forwards it to each actor.
            for (int i = 0; i < currentFlowers.Length; ++i) currentFlowers[i].Show(isShow);
        }

        /// <summary>
        /// 结界上显示的占领得分
        /// </summary>
        public void SetScore(int score)
        {
            for (int i = 0; i < currentFlowers.Length; ++i) currentFlowers[i].SetScore(score);
        }

        public void Run(FFloat elapse)
        {
            // elapse is ignored: progress is added per call, not per second, so capture speed
            // depends on how often Run is called.
            if (!__isShow) return;
            for (int i = 0; i < currentFlowers.Length; ++i) currentFlowers[i].Run();
        }
    }
}
