/*
 * Creates every kind of battle actor and records each one it builds in one linked list, so that a
 * later client-player change can be pushed to all of them. Each Create method constructs a
 * concrete actor and passes it to __CheckActor. __CheckActor appends the actor and gives it both
 * this manager and its own list node, which OnActorDestroy expects back for removal. Buff and
 * bullet actors are chosen by casting an integer mode to the enums below. The last client role
 * index set is cached for GetClientPlayerRoleIndex.
 */
using System.Collections.Generic;
using UnityEngine;

namespace War.Actor.Impl
{
    public class ActorFactory : IActorFactory,IActorManager
    {
        /// <summary>
        /// CreateBuffActor casts modeType straight to this enum, so member order is the contract:
        /// SIMPLE is 0 and TRANSLATE_ACTOR is 8. Reordering or inserting members changes which
        /// actor an existing mode value builds.
        /// </summary>
        public enum BuffActorType
        {
            SIMPLE, //简单Buff类型
            THUNDER_STORM,  //雷雨效果类型
            REAPLCE_ACTION_TREE,    //换模型类型
            CRICKET_ACTOR,  //蟋蟀类型
            RANGE_SCALE_ACTOR,  //范围缩放
            COWWEB_ACTOR,   //蜘蛛类型
            GLOWWORM_ACTOR, //萤火虫
            SNEAK_ACTOR,    //潜行Buff
            TRANSLATE_ACTOR,    //闪现Buff
        }

        /// <summary>
        /// CreateBulletActor maps modelType 0 to a ModelBulletActor and 1 to a ParabolaBulletActor.
        /// </summary>
        public enum BulletActorType
        {
            TARGET_ROLE_LINE,   //直线子弹，有目标
            TARGET_POSITION_PARABOLA    //子弹击中目标坐标
        }

        public ActorFactory()
        {
            // The list is filled only by __CheckActor and trimmed only by OnActorDestroy.
            __actors = new LinkedList<IActor>();
        }

        /// <summary>
        /// Appends the actor and hands it this manager plus the LinkedListNode returned by AddLast,
        /// which the actor must pass back to OnActorDestroy. A null actor is skipped rather than
        /// added; an unmatched mode in CreateBuffActor or CreateBulletActor produces one.
        /// </summary>
        private void __CheckActor(IActor actor)
        {
            if (actor != null)
            {
                actor.SetOwnedActorManager(this, __actors.AddLast(actor));
            }
        }

        public ITrapActor CreateTrapActor(SkillAttackorManager attackorManager, WarLogic mainLogic)
        {
            ITrapActor actor = new TrapActor(attackorManager, mainLogic);
            // The `as IActor` cast yields null if the concrete type does not implement IActor. In
            // that case the actor is still returned but is not tracked and gets no SetClientPlayer
            // calls.
            __CheckActor(actor as IActor);
            
            return actor;
        }

        public IEffectActor CreateEffectActor(SkillAttackorManager attackorManager, WarLogic mainLogic)
        {
            EffectActor actor = new EffectActor(attackorManager, mainLogic);
            __CheckActor(actor as IActor);
            
            return actor;
        }

        public ITerrainItemActor CreateTerrainItemActor(SkillAttackorManager attackorManager, WarLogic mainLogic)
        {
            TerrainItemActor actor = new TerrainItemActor(attackorManager, mainLogic);
            __CheckActor(actor as IActor);
            
            return actor;
        }

        /// <summary>
        /// 创建角色演员
        /// </summary>
        /// <param name="warLogic"></param>
        /// <returns></returns>
        public IRoleActor CreateRoleActor(WarLogic warLogic, WarRole role)
        {
            RoleActor actor = new RoleActor(warLogic, role);
            __CheckActor(actor as IActor);
            
            return actor;
        }

        /// <summary>
        /// 创建旗帜，用来做BOSS挑战赛的旗子
        /// </summary>
        /// <param name="position"></param>
        /// <param name="ownerIndex"></param>
        public IFlagActor CreateFlagActor(Vector3 position,int ownerIndex,float radius,string redFlowerPrefab,string blueFlowerPrefab,string spritePrefab,float[] initRotates,float rotateSpeed)
        {
            IFlagActor actor = new FlagActor(position, ownerIndex, radius, redFlowerPrefab, blueFlowerPrefab, spritePrefab, initRotates, rotateSpeed);
            __CheckActor(actor as IActor);
            
            return actor;
        }

        /// <summary>
        /// 创建BUFF演员
        /// </summary>
        /// <param name="warLogic">战斗数据Logic对象,用来获取战斗数据值</param>
        /// <param name="bindBuffLogic"></param>
        /// <param name="modeType"></param>
        /// <returns></returns>
        public IBuffActor CreateBuffActor(WarLogic warLogic, BuffLogic bindBuffLogic, int modeType)
        {
            // actor stays null when modeType matches no enum member, for example 9 or -1.
            // __CheckActor ignores it and null is returned, so callers must handle a null result.
            IBuffActor actor = null;
            switch ((BuffActorType)modeType)
            {
                case BuffActorType.SIMPLE:
                    actor = new SimpleBuffActor(warLogic, bindBuffLogic);
                    break;
                case BuffActorType.THUNDER_STORM:
                    actor = new ThunderStormActor(warLogic, bindBuffLogic);
                    break;
                case BuffActorType.REAPLCE_ACTION_TREE:
                    actor = new TransfigurationActor(warLogic, bindBuffLogic);
                    break;
                case BuffActorType.CRICKET_ACTOR:
                    actor = new CricketBuffActor(warLogic, bindBuffLogic);
                    break;
                case BuffActorType.RANGE_SCALE_ACTOR:
                    actor = new RangeScaleBuffActor(warLogic, bindBuffLogic);
                    break;
                case BuffActorType.COWWEB_ACTOR:
                    actor = new CowwebBuffActor(warLogic, bindBuffLogic);
                    break;
                case BuffActorType.GLOWWORM_ACTOR:
                    actor = new GlowwormBuffActor(warLogic, bindBuffLogic);
                    break;
                case BuffActorType.SNEAK_ACTOR:
                    actor = new SneakBuffActor(warLogic, bindBuffLogic);
                    break;
                case BuffActorType.TRANSLATE_ACTOR:
                    actor = new TranslateBuffActor(warLogic, bindBuffLogic);
                    break;
            }

            __CheckActor(actor as IActor);
            
            return actor;
        }

        /// <summary>
        /// 创建技能演员类
        /// </summary>
        /// <param name="skillConfigIndex"></param>
        /// <returns></returns>
        public ISkillActor CreateSkillAcor(int skillConfigIndex, int bindRoleIndex)
        {
            ISkillActor actor = new SkillActor(skillConfigIndex, bindRoleIndex);
            __CheckActor(actor as IActor);
            
            return actor;
        }

        /// <summary>
        /// 创建技能子弹演员类
        /// </summary>
        public IBulletActor CreateBulletActor(WarLogic warLogic, int bulletIndex, int modelType)
        {
            // Any modelType other than 0 or 1 leaves actor null, and null is returned without
            // being tracked.
            IBulletActor actor = null;
            switch ((BulletActorType)modelType)
            {
                case BulletActorType.TARGET_ROLE_LINE:
                    actor = new ModelBulletActor(warLogic, bulletIndex);
                    break;
                case BulletActorType.TARGET_POSITION_PARABOLA:
                    actor = new ParabolaBulletActor(warLogic, bulletIndex);
                    break;
            }

            __CheckActor(actor as IActor);
            
            return actor;
        }

        /// <summary>
        /// 创建提升水晶演员
        /// </summary>
        /// <param name="warLogic">战场逻辑类</param>
        /// <param name="owner">拥有水晶数据对象的类</param>
        /// <returns></returns>
        public ICrystalActor CreateCrystalActor(WarLogic warLogic, string redRes, string yellowRes, string blueRes, War.GameMode.Crystal owner)
        {
            ICrystalActor actor = new CrystalActor(warLogic, redRes, yellowRes, blueRes, owner);

            __CheckActor(actor as IActor);
            
            return actor;
        }

        public IFlowerActor CreateFlowerActor(Vector3 position, float radius, string redFlowerPrefab, string blueFlowerPrefab, string spritePrefab, float[] initRotates, float rotateSpeed)
        {
            IFlowerActor actor = new FlowerActor(position, radius, redFlowerPrefab, blueFlowerPrefab, spritePrefab, initRotates, rotateSpeed);
            __CheckActor(actor as IActor);
            
            return actor;
        }

        public ITranslatePointActor CreateTranslatePointActor(string resUrl, Vector3 position, float radius)
        {
            ITranslatePointActor actor = new TranslatePointActor(resUrl, position, radius);
            __CheckActor(actor as IActor);
            
            return actor;
        }

        /// <summary>
        /// Stores the new index first, then walks the list from First and calls SetClientPlayer on
        /// each tracked actor. Only actors already in the list get this call; the stored value
        /// stays readable through GetClientPlayerRoleIndex.
        /// </summary>
        public void SetClientPlayerChanged(int playerRoleIndex)
        {
            __clientRoleIndex = playerRoleIndex;
            for(var node = __actors.First; node != null; node = node.Next)
            {
                node.Value.SetClientPlayer(playerRoleIndex);
            }
        }

        public int GetClientPlayerRoleIndex()
        {
            return __clientRoleIndex;
        }

        /// <summary>
        /// nodeData is the node handed out by __CheckActor. The node is unlinked only when it is a
        /// LinkedListNode&lt;IActor&gt; whose Value is this same actor. A null, wrongly typed or
        /// mismatched node is ignored, so it cannot unlink a different actor.
        /// </summary>
        public void OnActorDestroy(IActor actor, System.Object nodeData)
        {
            var node = nodeData as LinkedListNode<IActor>;
            if(node != null && node.Value == actor)
            {
                __actors.Remove(node);
            }
        }

        private LinkedList<IActor> __actors;
        /// <summary>
        /// Stays 0 until SetClientPlayerChanged is first called.
        /// </summary>
        private int __clientRoleIndex;
    }

}
