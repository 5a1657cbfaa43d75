/*
 * Visuals for three map objects. CrystalActor keeps three pre-built spine copies of a crystal,
 * red, yellow and blue, and shows the one matching the owner camp as seen by the client, queuing
 * capture transitions so each rise-and-fall pair plays in turn. GlowwormBuffActor places one copy
 * of a model at each numbered bind point on the role per buff override and lets callers hide them
 * one at a time. TerrainItemActor loads a terrain item's model at the item position and, on
 * removal, spawns an optional vanish effect.
 */
using Common;
using Generic;
using page.client;
using PFUI;
using System;
using System.Collections.Generic;
using Table;
using UnityEngine;
using War.AttackorScript;
using War.AttackorScript.Base;
using War.AttackorScript.TerrainItem;
using War.GameMode;
using War.Skill;
using Utils;

namespace War.Actor.Impl
{
    public class CrystalActor : ActorBase, ICrystalActor
    {
        public const string START_ANIMATION_NAME = "F_0_chuxian_001";
        public const string IDLE_ANIMATION_NAME = "F_0_daiji_001";
        public const string SOURCE_HIT_ANIMATION_NAME = "F_0_shangsheng_001";
        public const string DEAD_ANIMATION_NAME = "F_0_siwangi_001";
        public const string DEST_HIT_ANIMATION_NAME = "F_0_xialuo_001";

        /// <summary>
        /// Slots in __flowerRoles; GetCampIndex maps a camp to one of them.
        /// </summary>
        public const int RED_INDEX = 0;
        public const int BLUE_INDEX = 1;
        public const int YELLOW_INDEX = 2;

        /// <summary>
        /// One queued capture transition: the source camp's copy plays the rise clip, then the
        /// destination camp's copy plays the fall clip.
        /// </summary>
        public struct HitPlayCampNode
        {
            public int sourceCamp;
            public int destCamp;
        }

        Crystal __owner;
        WarLogic __mainLogic;
        SpineRole[] __flowerRoles;
        /// <summary>
        /// 是否初始化状态
        /// </summary>
        bool __isStart;
        /// <summary>
        /// 击中播放阵营的链表
        /// </summary>
        LinkedList<HitPlayCampNode> __hitPlayCampNodes;
        /// <summary>
        /// -1 means no camp has been shown since construction.
        /// </summary>
        int __lastOwnerCamp;

        /// <summary>
        /// All three copies are loaded synchronously here, placed at the crystal position and left
        /// inactive until OnStateChanged shows one.
        /// </summary>
        public CrystalActor(WarLogic mainLogic, string redRes, string yellowRes, string blueRes, Crystal owner)
        {
            __owner = owner;
            __mainLogic = mainLogic;
            __lastOwnerCamp = -1;
            __isStart = true;
            __hitPlayCampNodes = new LinkedList<HitPlayCampNode>();
            //加载3个预设
            __flowerRoles = new SpineRole[3];
            OnLoadResourceOK(RED_INDEX, GameUtils.GameTools.GetResource<GameObject>(redRes));
            OnLoadResourceOK(YELLOW_INDEX, GameUtils.GameTools.GetResource<GameObject>(yellowRes));
            OnLoadResourceOK(BLUE_INDEX, GameUtils.GameTools.GetResource<GameObject>(blueRes));
        }

        private void OnLoadResourceOK(int index, UnityEngine.Object asset)
        {
            // Shaders are replaced on the asset before instantiating, so the copy uses them.
            GameUtils.GameTools.ReplaceShaderForAssetBundles(asset as GameObject);
            GameObject flowerRole = GameObject.Instantiate(asset as GameObject);
            //设置位置
            flowerRole.transform.position = __owner.position;
            __flowerRoles[index] = flowerRole.AddComponent<SpineRole>();
            flowerRole.SetActive(false);
        }

        /// <summary>
        /// Handles a source clip finishing. The handler is attached to one copy at a time, the
        /// source of the queue head, so it detaches itself, hides that copy, shows the destination
        /// copy with the fall clip followed by a looping idle, and pops the node. If transitions
        /// are still queued it attaches itself to the next source copy and starts its rise clip.
        /// </summary>
        private void AnimationState_Complete(Spine.TrackEntry trackEntry)
        {
            HitPlayCampNode hitPlayCampNode = __hitPlayCampNodes.First.Value;
            SpineRole flowerRole = __flowerRoles[GetCampIndex(hitPlayCampNode.sourceCamp)];
            flowerRole.skeletonAnimation.AnimationState.Complete -= AnimationState_Complete;
            flowerRole.gameObject.SetActive(false);

            List<string> animaNames = new List<string>();
            animaNames.Add(DEST_HIT_ANIMATION_NAME);
            animaNames.Add(IDLE_ANIMATION_NAME);
            flowerRole = __flowerRoles[GetCampIndex(hitPlayCampNode.destCamp)];
            flowerRole.gameObject.SetActive(true);
            flowerRole.PlayQueue(animaNames, true);

            __hitPlayCampNodes.RemoveFirst();
            //如果未播放完毕且不为连续击中需要额外添加
            if (__hitPlayCampNodes.Count > 0)
            {
                hitPlayCampNode = __hitPlayCampNodes.First.Value;
                flowerRole = __flowerRoles[GetCampIndex(hitPlayCampNode.sourceCamp)];
                flowerRole.skeletonAnimation.AnimationState.Complete += AnimationState_Complete;
                flowerRole.ForcePlay(SOURCE_HIT_ANIMATION_NAME, false);
            }
        }

        /// <summary>
        /// Camps 0 and 1 map relative to the client: the client's camp is blue, the other red; any
        /// other camp is yellow. With the client in camp 1, camp 0 gives RED_INDEX, camp 1
        /// BLUE_INDEX, camp 2 YELLOW_INDEX. Needs a client player, since it reads its camp.
        /// </summary>
        private int GetCampIndex(int camp)
        {
            return (camp == 0 || camp == 1)
                    ? ((GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp == camp) ? BLUE_INDEX : RED_INDEX)
                    : YELLOW_INDEX;
        }

        /// <summary>
        /// Called when the crystal's state changes. The first activation after construction or
        /// death shows the owner's copy with start then idle; later changes while active queue
        /// transitions; death plays the death clip on the copy currently on screen.
        /// </summary>
        public void OnStateChanged()
        {
            SpineRole flowerRole;
            //状态：激活
            if (__owner.isActivate)
            {
                if (__isStart)
                {
                    //优先处理旧的阵营
                    if (__lastOwnerCamp != -1)
                    {
                        flowerRole = __flowerRoles[GetCampIndex(__lastOwnerCamp)];
                        flowerRole.gameObject.SetActive(false);
                    }
                    // The previous owner's copy was hidden first, so only the new owner's copy is
                    // active.
                    __lastOwnerCamp = __owner.ownerCamp;
                    flowerRole = __flowerRoles[GetCampIndex(__lastOwnerCamp)];
                    flowerRole.gameObject.SetActive(true);
                    List<string> animaNames = new List<string>();
                    animaNames.Add(START_ANIMATION_NAME);
                    animaNames.Add(IDLE_ANIMATION_NAME);
                    flowerRole.PlayQueue(animaNames, true);
                    __isStart = false;
                }
                else
                {
                    //优先添加死亡没有的节点
                    HitPlayCampNode hitPlayCampNode;
                    // Every capture is queued, and __lastOwnerCamp moves on at once so the next
                    // capture starts from the newest owner.
                    hitPlayCampNode.sourceCamp = __lastOwnerCamp;
                    hitPlayCampNode.destCamp = __owner.ownerCamp;
                    __hitPlayCampNodes.AddLast(hitPlayCampNode);
                    __lastOwnerCamp = __owner.ownerCamp;
                    //如果未播放完毕且不为连续击中需要额外添加
                    if (__hitPlayCampNodes.Count == 1)
                    {
                        // Started only when this node is alone in the queue; otherwise a rise clip
                        // is already playing and AnimationState_Complete starts this one after it.
                        flowerRole = __flowerRoles[GetCampIndex(hitPlayCampNode.sourceCamp)];
                        flowerRole.skeletonAnimation.AnimationState.Complete += AnimationState_Complete;
                        flowerRole.ForcePlay(SOURCE_HIT_ANIMATION_NAME, false);
                    }
                }
            }
            //状态：死亡
            else
            {
                if(__lastOwnerCamp != -1)
                {
                    //击中动画未播完时显示的还是旧阵营
                    if (__hitPlayCampNodes.Count > 0)
                        __lastOwnerCamp = __hitPlayCampNodes.First.Value.sourceCamp;
                    // While transitions are pending the copy on screen is the queue head's source,
                    // so death plays there.
                    flowerRole = __flowerRoles[GetCampIndex(__lastOwnerCamp)];
                    flowerRole.ForcePlay(DEAD_ANIMATION_NAME, false);
                    // The next activation replays the start sequence instead of queuing a
                    // transition.
                    __isStart = true;
                    //关闭hit触发
                    if(__hitPlayCampNodes.Count > 0)
                    {
                        HitPlayCampNode hitPlayCampNode = __hitPlayCampNodes.First.Value;
                        flowerRole = __flowerRoles[GetCampIndex(hitPlayCampNode.sourceCamp)];
                        flowerRole.skeletonAnimation.AnimationState.Complete -= AnimationState_Complete;
                    } 
                    // Pending transitions are dropped after the handler is detached from the copy
                    // it was on.
                    __hitPlayCampNodes.Clear();
                }
            }
        }
    }

    public class GlowwormBuffActor : SimpleBuffActor, IMultiActor
    {
        public const string BIND_PRE_NAME = "dick";

        /// <summary>
        /// Number of copies placed so far, equal to __nodes.Count.
        /// </summary>
        int __currentCount;
        UnityEngine.Transform[] __bindNodes;
        List<GameObject> __nodes;
        GameObject __nodeResource;
        /// <summary>
        /// Index in __nodes of the next copy HideOnce will hide.
        /// </summary>
        int __currentHideIndex;

        public GlowwormBuffActor(WarLogic mainLogic, BuffLogic bindBuffLogic)
            : base(mainLogic, bindBuffLogic)
        { }

        /// <summary>
        /// Hides copies in the order they were placed and returns the position of the one hidden.
        /// With 3 placed, three calls hide copies 0, 1 and 2; a fourth call hides nothing and
        /// returns Vector3.zero, the same result given when none were placed.
        /// </summary>
        public void HideOnce(out Vector3 position)
        {
            if (__currentHideIndex >= __currentCount)
            {
                position = Vector3.zero;
                return;
            }
            position = __nodes[__currentHideIndex].transform.position;
            __nodes[__currentHideIndex++].SetActive(false);
        }

        /// <summary>
        /// Each override places one more copy on the next bind point until they run out; with 4
        /// bind points at most 4 copies exist, and later overrides only run the base.
        /// </summary>
        public override void OnOverride()
        {
            base.OnOverride();
            if (__currentCount >= __bindNodes.Length)
                return;
            GameObject node = GameObject.Instantiate(__nodeResource);
            EngineTools.SetParent(node.transform, __bindNodes[__currentCount++], false, true);
            __nodes.Add(node);
        }

        /// <summary>
        /// Bind points are the role model's children named BIND_PRE_NAME followed by 0, 1, 2 and so
        /// on; the search stops at the first missing number, so names 0, 1 and 3 give two bind
        /// points. Counters are reset and OnOverride is called once so the first copy appears at
        /// creation.
        /// </summary>
        protected override void __OnModelCreate()
        {
            __nodeResource = GameUtils.GameTools.GetResource<UnityEngine.GameObject>(__bindBuffLogic.config.modelRes);
            GameObject bind = null;
            List<Transform> bindTransforms = new List<Transform>();
            Transform root = __mainLogic.warRoles[__bindBuffLogic.roleIndex].roleActor.GetRoleTransform();
            for (int bindIndex = 0; true; bindIndex++)
            {
                bind = EngineTools.FindGameObjectByName(root.gameObject, BIND_PRE_NAME + (bindIndex));
                if (bind == null)
                    break;
                bindTransforms.Add(bind.transform);
            }
            __nodes = new List<GameObject>();
            __bindNodes = bindTransforms.ToArray();
            __currentHideIndex = __currentCount = 0;
            OnOverride();
        }

        protected override void __OnModelDestroy()
        {
            // Destroys every placed copy, hidden or not, before the base cleanup runs.
            int count = __nodes.Count, i = 0;
            for (; i < count; i++)
                GameObject.Destroy(__nodes[i]);
            __nodes.Clear();
            base.__OnModelDestroy();
        }
    }

    public class TerrainItemActor : ITerrainItemActor
    {
        GameObject __gameSource;
        int __attackorIndex;
        Vector3 __targetPosition;
        AsyncSource __asynSource;
        SkillAttackorManager __attackorManager;
        WarLogic __mainLogic;

        /// <summary>
        /// The loader is created with GameRoot.instance as its owner.
        /// </summary>
        public TerrainItemActor(SkillAttackorManager attackorManager, WarLogic mainLogic)
        {
            __attackorManager = attackorManager;
            __asynSource = new AsyncSource(GameRoot.instance);
            __mainLogic = mainLogic;
        }

        public void OnStart(int attackorIndex)
        {
            __attackorIndex = attackorIndex;
            // The pool slot may hold another attackor type; the cast then yields null and nothing
            // is loaded. A modelRes of "-1" means no model.
            TerrainItemAttackor attackor = __attackorManager.skillAttackorPool[attackorIndex] as TerrainItemAttackor;
            if (attackor != null)
            {
                __targetPosition = attackor.position;
                __asynSource.loadCompleteHandler += OnResourceLoadOK;
                if (attackor.skillItemConfig.modelRes != "-1")
                {
                    ///异步加载会导致之前加载过的东西销毁 所以用同步加载
                    OnResourceLoadOK(GameUtils.GameTools.GetResource<UnityEngine.Object>(attackor.skillItemConfig.modelRes));
                }
            }
        }

        public void OnTrigger()
        {
            // The attackor is read again from the pool at the stored index and passed to the
            // helper.
            TerrainItemAttackor attackor = __attackorManager.skillAttackorPool[__attackorIndex] as TerrainItemAttackor;
            TerrainItemActorHelper.OnTrigger(__mainLogic, attackor);
        }

        private void OnResourceLoadOK(UnityEngine.Object asset)
        {
            // Rechecks the stored pool slot before instantiating, then places the model at the
            // position captured in OnStart.
            TerrainItemAttackor attackor = __attackorManager.skillAttackorPool[__attackorIndex] as TerrainItemAttackor;
            if (attackor != null)
            {
                __gameSource = GameObject.Instantiate(asset as GameObject);
                GameUtils.GameTools.ClientGameObjectCheck(__gameSource);
                __gameSource.transform.position = __targetPosition;
            }
        }

        /// <summary>
        /// Releases the model and the loader; both are null-guarded, so a second call reaches only
        /// the effect check. A vanish effect spawns at the stored position only while the pool slot
        /// still holds a terrain item attackor whose removeEffectUrl is not "-1".
        /// </summary>
        public void OnRemove()
        {
            //释放模型
            if (__gameSource != null)
            {
                GameObject.Destroy(__gameSource);
                __gameSource = null;
            }
            //移除加载器
            if (__asynSource != null)
            {
                __asynSource.Destroy();
                __asynSource = null;
            }
            TerrainItemAttackor attackor = __attackorManager.skillAttackorPool[__attackorIndex] as TerrainItemAttackor;
            if(attackor != null)
            {
                //如果有消失特效
                if(attackor.skillItemConfig.removeEffectUrl != "-1")
                    Common.AutoReleaseObject.Create(attackor.skillItemConfig.removeEffectUrl, attackor.skillItemConfig.removeEffectKeepTime.toRoundFloat(), __targetPosition);
            }
        }
    }
}
