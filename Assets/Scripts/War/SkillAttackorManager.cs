/*
 * Owns every skill attackor (bullets, terrain items, traps, effects) in a pool whose indices are
 * never reused. It also keeps a linked list of the indices still running. AddSkillNode appends to
 * both and starts the attackor, RemoveSkillNode unlinks it and calls OnRemove, and Run ticks the
 * attackors that were linked when the frame began. Terrain items are built by table script type
 * and must then be positioned and added. GetTraps searches the running list.
 */
using System.Collections.Generic;
using Table;
using UnityEngine;
using Utils;
using War.AttackorScript;
using War.AttackorScript.Bullet;
using War.AttackorScript.TerrainItem;
using War.AttackorScript.Trap;
using War.AttackorScript.TrapEffect;

namespace War
{
    /// <summary>
    /// 技能物件管理：子弹、地形道具、陷阱、效果的创建、运行和移除
    /// </summary>
    public class SkillAttackorManager
    {
        /// <summary>
        /// 地形道具的脚本类型（SkillTerrainItemTable.Config.scriptType）
        /// </summary>
        public enum TerrainItemType
        {
            /// <summary>
            /// These numeric values are matched against scriptType read from the table, so
            /// renumbering changes which class each config builds.
            /// </summary>
            TERRAIN_ITEM = 0,       //只触发表现
            ADD_HP_ITEM = 1,        //加血道具
            ADD_ROLE_ITEM = 2,      //技能道具
            TIMER_BOMB = 3,         //定时炸弹
            TRAP = 4,               //陷阱
            ADD_FIXED_PLAYER_ITEM = 5,  //固定技能道具
            AUTO_DESTROY = 6,       //碰到就消失
            ADD_BUFF_TRAP = 7,
            ADD_TERRAIN_ITEM_TRAP = 8,
            EFFECT = 9,             //只触发表现的效果
            ADD_BUFF_EFFECT = 10,
            BEETLE_HIT_DOWN = 11,
            BOMB = 12,
            CURSE_BOMB = 13,
            DAMAGE = 14,
            DAMAGE_SUB_SPEED = 15,
            HORNET_SKILL = 16,
            POISON = 17,
            PULL_PEOPLE = 18,
            SKILL_DAMAGE = 19,
            SUB_CD_AND_SKILL_DAMAGE = 20
        }

        private WarLogic __mainLogic;
        /// <summary>
        /// A slot's index is its position in this list. Removed attackors stay here, so their index
        /// still resolves.
        /// </summary>
        private List<SkillAttackor> __skillAttackorPool = new List<SkillAttackor>();
        /// <summary>
        /// Indices of the running attackors in insertion order. Each attackor keeps its own
        /// LinkedListNode in nodeData, so it can be unlinked without a search.
        /// </summary>
        private LinkedList<int> __runNodes = new LinkedList<int>();
        /// <summary>
        /// A scratch snapshot reused by Run to avoid allocating each frame.
        /// </summary>
        private List<int> __runIndices = new List<int>();

        /// <summary>
        /// 全部技能物件（下标不复用，移除后仍可读）
        /// </summary>
        public List<SkillAttackor> skillAttackorPool
        {
            get { return __skillAttackorPool; }
        }

        public SkillAttackorManager(WarLogic mainLogic)
        {
            __mainLogic = mainLogic;
        }

        /// <summary>
        /// 按表里的脚本类型创建地形道具（还需设置位置并 AddSkillNode）
        /// </summary>
        /// <param name="camp">所属阵营（-1 无）</param>
        /// <param name="roleIndex">来源角色（-1 无）</param>
        public SkillTerrainItemAttackor CreateSkillTerrainAttackor(int configIndex, int camp, int roleIndex)
        {
            switch ((TerrainItemType)GameTableManager.instance.GetTable<SkillTerrainItemTable>().configs[configIndex].scriptType)
            {
                case TerrainItemType.TERRAIN_ITEM: return new TerrainItemAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.ADD_HP_ITEM: return new AddHPItemAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.ADD_ROLE_ITEM: return new AddRoleItemAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.TIMER_BOMB: return new TimerBombAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.TRAP: return new TrapAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.ADD_FIXED_PLAYER_ITEM: return new AddFixedPlayerItemAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.AUTO_DESTROY: return new AutoDestroyAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.ADD_BUFF_TRAP: return new AddBuffAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.ADD_TERRAIN_ITEM_TRAP: return new AddTerrainItemAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.EFFECT: return new EffectAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.ADD_BUFF_EFFECT: return new AddBuffEffectAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.BEETLE_HIT_DOWN: return new BeetleHitDownAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.BOMB: return new BombAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.CURSE_BOMB: return new CurseBombAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.DAMAGE: return new DamageAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.DAMAGE_SUB_SPEED: return new DamageSubSpeedAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.HORNET_SKILL: return new HornetSkillAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.POISON: return new PoisonAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.PULL_PEOPLE: return new PullPeopleAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.SKILL_DAMAGE: return new SkillDamageAttackor(configIndex, camp, roleIndex);
                case TerrainItemType.SUB_CD_AND_SKILL_DAMAGE: return new SubCDAndSkillDamageAttackor(configIndex, camp, roleIndex);
            }
            // An unlisted script type yields null, so callers must check before AddSkillNode.
            return null;
        }

        /// <summary>
        /// 加入技能物件并开始
        /// </summary>
        /// <returns>物件下标</returns>
        public int AddSkillNode(SkillAttackor attackor)
        {
            // The index is the count before the add, so the first attackor gets 0 and indices only
            // grow.
            int index = __skillAttackorPool.Count;
            __skillAttackorPool.Add(attackor);
            // nodeData is linked before OnStart, so a removal triggered during OnStart finds the
            // node in the list.
            attackor.nodeData = __runNodes.AddLast(index);
            attackor.OnStart();
            return index;
        }

        /// <summary>
        /// 移除技能物件（重复移除无效）
        /// </summary>
        public void RemoveSkillNode(int index)
        {
            SkillAttackor attackor = __skillAttackorPool[index];
            // A LinkedListNode's List becomes null once it is removed, so a second removal returns
            // here and OnRemove runs at most once.
            if (attackor.nodeData.List == null) return;
            // The node is unlinked before OnRemove, so a nested removal from inside OnRemove
            // returns early.
            __runNodes.Remove(attackor.nodeData);
            attackor.OnRemove();
        }

        /// <summary>
        /// 战斗结束：移除还在运行的物件（连同表现，飞行中的子弹也取消其表现）
        /// </summary>
        public void Destroy()
        {
            // Each pass removes the current head, and the loop continues until the list is empty,
            // including attackors appended by an OnRemove.
            while (__runNodes.Count > 0)
            {
                SkillBulletAttackor bullet = __skillAttackorPool[__runNodes.First.Value] as SkillBulletAttackor;
                // Bullets still in flight cancel their visual before removal.
                if (bullet != null && bullet.bulletActor != null) bullet.bulletActor.OnCancel();
                RemoveSkillNode(__runNodes.First.Value);
            }
        }

        /// <summary>
        /// 找范围内指定阵营的未触发陷阱
        /// </summary>
        public void GetTraps(Vector3 center, FFloat radius, byte campMask, List<LogicActionManager.RoleNode> result)
        {
            // This walks the live list directly, so nothing here may add or remove attackors.
            foreach (int index in __runNodes)
            {
                TrapAttackor trap = __skillAttackorPool[index] as TrapAttackor;
                // campMask has one bit per camp; mask 0b10 keeps only traps of camp 1. A negative
                // sourceCamp is rejected before it is shifted.
                if (trap == null || trap.state != TrapAttackor.State.NORMAL || trap.sourceCamp < 0 || (campMask & (1 << trap.sourceCamp)) == 0) continue;
                FFloat distance = new FFloat(Vector3.Distance(center, trap.position));
                // A trap overlaps when the center distance is within both radii. With radius 1 and
                // trap radius 0.5, a distance of 1.4 is included.
                if (distance > radius + trap.skillItemConfig.radius) continue;
                LogicActionManager.RoleNode node = new LogicActionManager.RoleNode();
                // The node index here is the attackor's pool index, not a role index.
                node.index = index;
                node.distance = distance;
                result.Add(node);
            }
        }

        /// <summary>
        /// 逻辑帧：运行本帧开始时存在的物件
        /// </summary>
        public void Run(FFloat elapse)
        {
            __runIndices.Clear();
            // The snapshot means attackors added during this frame first run next frame.
            __runIndices.AddRange(__runNodes);
            for (int i = 0; i < __runIndices.Count; ++i)
            {
                SkillAttackor attackor = __skillAttackorPool[__runIndices[i]];
                // Attackors removed earlier in this frame are skipped through their unlinked node.
                if (attackor.nodeData.List != null) attackor.Run(elapse);
            }
        }
    }
}
