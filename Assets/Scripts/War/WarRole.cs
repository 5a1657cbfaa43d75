/*
 * Holds one battle role's logic state on its own GameObject: stats from the role table, position
 * and facing, layered sneak counters, death state and a set of event hooks. Init must run first,
 * since it sets the logic reference, stats, collider, NavAgent and RoleStateManager that other
 * members use. skillBag must be assigned before Run or Destroy, while roleActor is optional and
 * null-checked at each use. Each logic frame, Run advances movement and then skills. Of the many
 * handler fields, this class itself invokes only five: on death, relive, dart repel end, failed
 * repel and skill hit count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using War.Actor;
using Table;

namespace War
{
    /// <summary>
    /// 战斗中的角色（逻辑），挂在自己的节点上，带 Hero 层的碰撞体（射线检测用）
    /// </summary>
    public class WarRole : MonoBehaviour
    {
        /// <summary>
        /// Action indices passed to the actor; PlayDefault picks MOVE or IDLE depending on whether
        /// the NavAgent is moving.
        /// </summary>
        public const int IDLE_ACTION_INDEX = 0;
        public const int MOVE_ACTION_INDEX = 1;
        public const int ATTACK_ACTION_INDEX = 2;
        public const int SKILL_ACTION_INDEX = 3;

        /// <summary>
        /// 角色事件（死亡、复活）
        /// </summary>
        public delegate void OnRoleEvent(WarRole role);

        /// <summary>
        /// 被飞镖击退（来源角色、目标角色）
        /// </summary>
        public delegate void OnRoleDarttedRepel(WarRole sourceRole, WarRole targetRole);

        /// <summary>
        /// 血量变化
        /// </summary>
        public delegate void OnRoleHPChanged(int sourceHP, int currentHP, int sourceRoleIndex);

        /// <summary>
        /// 角色放下了地形道具
        /// </summary>
        public delegate void OnSkillTerrainItemAdd(int terrainItemConfigId);

        /// <summary>
        /// 技能命中的目标个数
        /// </summary>
        public delegate void OnSkillHitTargetCount(int targetCount);

        /// <summary>
        /// 飞镖命中
        /// </summary>
        public delegate void OnRoleDartOK(List<LogicActionManager.RoleNode> targetNodes);

        /// <summary>
        /// 释放技能（技能格下标）
        /// </summary>
        public delegate void OnFireSkill(int skillNodeIndex);

        /// <summary>
        /// 修正移动的目标位置
        /// </summary>
        public delegate void OnCorrectPosition(ref Vector3 targetPosition);

        /// <summary>
        /// 护盾被消耗（剩余护盾）
        /// </summary>
        public delegate void OnShieldUsed(int currentShieldValue);

        /// <summary>
        /// 修改将要受到的伤害
        /// </summary>
        public delegate void OnRoleChangedLoseHP(int sourceRoleIndex, ref int hp);

        /// <summary>
        /// 受到攻击（原伤害、实际伤害、是否暴击）
        /// </summary>
        public delegate void OnRoleHitDamage(int sourceRoleIndex, int sourceDamage, int destDamage, bool isCrit);

        /// <summary>
        /// 攻击命中目标（目标、实际伤害、是否暴击、来源）
        /// </summary>
        public delegate void OnRoleSkillHitTargetRole(int targetRoleIndex, int destDamage, bool isCrit, int sourceRoleIndex);

        /// <summary>
        /// 击杀了角色（死亡角色、致命一击的技能类型）
        /// </summary>
        public delegate void OnKillWarRole(int targetRoleIndex, SkillType skillType);

        /// <summary>
        /// 造成伤害的技能类型
        /// </summary>
        public enum SkillType
        {
            COMMON_ATTACK = 0,      //普攻（飞镖）
            HERO_SKILL = 1,         //技能攻击
            OTHER = 2               //陷阱、buff等直接扣血
        }

        /// <summary>
        /// 普攻结束（攻击方收到）；道具、反弹伤害命中目标（来源方收到）
        /// </summary>
        public delegate void OnEndAttack(WarRole targetRole, int sourceRoleIndex);
        /// <summary>
        /// Reports an item or reflected-damage hit with the HP actually lost;
        /// roleItemHitTargetRoleHandler and roleResboundHitTargetRoleHandler both use this
        /// signature.
        /// </summary>
        public delegate void OnRoleItemHitTargetRole(int targetRoleIndex, int lostHP, int sourceRoleIndex);

        /// <summary>
        /// 角色标记
        /// </summary>
        public enum RoleFlagIndex
        {
            /// <summary>
            /// Used as an index into __flags, which holds exactly one entry; adding a member here
            /// needs that array enlarged to match, or SetFlag will throw.
            /// </summary>
            CLOSE_ATTACK_SHIFT = 0      //关闭走转
        }

        /// <summary>
        /// The handler fields are public so any system can subscribe with +=; each firing site in
        /// this class checks for null first, because a delegate with no subscribers is null.
        /// </summary>
        public OnRoleEvent roleDeadHandler;
        public OnRoleEvent roleReliveHandler;
        public OnRoleDarttedRepel roleDarttedRepelHandler;
        public OnRoleHPChanged roleHPChangedHandler;
        public OnSkillTerrainItemAdd skillTerrainItemAdd;
        /// <summary>
        /// Takes the target by ref, so each subscriber can move it, and the next one in a multicast
        /// chain sees the changed value.
        /// </summary>
        public OnCorrectPosition correctPositionHandler;
        public OnShieldUsed shiledUsedHandler;
        /// <summary>
        /// These three share the ref-int signature: subscribers adjust the incoming damage in
        /// place, and with several subscribers each one works on the value the previous one left.
        /// </summary>
        public OnRoleChangedLoseHP roleChangedResboundLoseHandler;
        public OnRoleChangedLoseHP roleChangedHitDamageHandler;
        public OnRoleChangedLoseHP roleChangedLoseHPHandler;
        public OnRoleHitDamage roleHitDamageHandler;
        public OnRoleSkillHitTargetRole roleSkillHitTargetRoleHandler;
        public OnRoleEvent roleEndDartRepelHandler;
        public OnRoleEvent roleEndDartRepelErrorHandler;
        public OnSkillHitTargetCount skillHitTargetCountHandler;
        public OnRoleDartOK roleDartOKHandler;
        public OnRoleEvent roleDartFailHandler;
        public OnFireSkill fireSkillHandler;
        public OnEndAttack endAttackHandler;
        public OnRoleItemHitTargetRole roleItemHitTargetRoleHandler;
        public OnRoleItemHitTargetRole roleResboundHitTargetRoleHandler;
        public OnKillWarRole killWarRoleHandler;

        protected WarLogic __mainLogic;

        /// <summary>
        /// Index, config and level are set only in Init; camp is also set there but SetCamp can
        /// change it later.
        /// </summary>
        public int index { get; private set; }
        public int camp { get; private set; }
        public int configIndex { get; private set; }
        public int level { get; private set; }

        /// <summary>
        /// hp starts equal to maxHP from the role table and Relive refills it to maxHP.
        /// </summary>
        public int hp;
        public int maxHP;
        public int initAttack;
        public int additionAttack;
        public FFloat additionSpeedPercent;
        public FFloat additionCritPercent;
        public FFloat additionDefencePercent;
        public FFloat damageSubPercent;
        public int shieldValue;
        public int additionDartAttack;          //只加飞镖（普攻）的攻击力

        /// <summary>
        /// Sneak and reveal are counters rather than flags, so overlapping sources stack and are
        /// undone one at a time.
        /// </summary>
        private int __sneakCount;
        private int __sneakShowCount;
        /// <summary>
        /// One slot per RoleFlagIndex member, written by SetFlag.
        /// </summary>
        private bool[] __flags = new bool[1];

        /// <summary>
        /// 是否潜行（在草丛里且没有被显形）：敌方看不到
        /// </summary>
        public bool isSneak
        {
            // Example: entering two grass areas gives a count of 2; leaving one leaves 1 and the
            // role stays hidden, while a single reveal layer cancels hiding until it is removed.
            get { return __sneakCount > 0 && __sneakShowCount == 0; }
        }

        /// <summary>
        /// 是否可以穿越障碍
        /// </summary>
        public bool isAcrossHazard { get; private set; }

        /// <summary>
        /// 碰撞半径
        /// </summary>
        public FFloat roleRadius;

        /// <summary>
        /// 角色高度
        /// </summary>
        public float roleHeight;

        /// <summary>
        /// 当前朝向（角度，0为+z，顺时针）
        /// </summary>
        public FFloat currentRotate;

        /// <summary>
        /// 角色的逻辑节点（位置）
        /// </summary>
        public Transform roleTransform { get; private set; }

        public NavAgent navAgent { get; private set; }
        public RoleStateManager roleStateManager { get; private set; }
        public IRoleActor roleActor;
        public SkillBag skillBag;

        /// <summary>
        /// 是否死亡
        /// </summary>
        public bool isDead
        {
            // Death is read only from the DIE state, so a role at 0 hp is not dead until OnDead
            // runs.
            get { return roleStateManager.HasState(ActionDisableTable.ActionType.DIE); }
        }

        /// <summary>
        /// 是否可以被选为目标
        /// </summary>
        public bool isTarget
        {
            get { return !isDead; }
        }

        /// <summary>
        /// 初始化（放入战斗时）
        /// </summary>
        public void Init(WarLogic mainLogic, int index, int configIndex, int level, int camp)
        {
            __mainLogic = mainLogic;
            this.index = index;
            this.configIndex = configIndex;
            this.level = level;
            this.camp = camp;
            // configIndex must be a valid index into the role table's configs.
            RoleTable.Config config = GameTableManager.instance.GetTable<RoleTable>().configs[configIndex];
            maxHP = hp = config.hp;
            initAttack = config.attack;
            roleRadius = config.roleRadius;
            roleHeight = config.roleHeight;
            roleTransform = transform;
            gameObject.layer = LayerMask.NameToLayer("Hero");
            // Calling Init a second time would add another CapsuleCollider, since AddComponent
            // does not replace an existing one.
            CapsuleCollider roleCollider = gameObject.AddComponent<CapsuleCollider>();
            // Unity needs a float radius, so the FFloat value is converted with toRoundFloat.
            roleCollider.radius = roleRadius.toRoundFloat();
            roleCollider.height = roleHeight;
            navAgent = new NavAgent(this, config.speed);
            roleStateManager = new RoleStateManager();
        }

        public Vector3 GetPosition()
        {
            return roleTransform.position;
        }

        /// <summary>
        /// 朝向的单位向量（xz平面）
        /// </summary>
        public Vector3 GetForward()
        {
            // 0 degrees faces +z and angles grow clockwise seen from above: 90 gives (1, 0, 0) and
            // 180 gives (0, 0, -1).
            double radian = currentRotate.toRoundFloat() * Math.PI / 180;
            return new Vector3((float)Math.Sin(radian), 0, (float)Math.Cos(radian));
        }

        /// <summary>
        /// 移动到指定位置
        /// </summary>
        public void MoveTo(Vector3 position)
        {
            // Unlike SetPosition, this reports through navAgent.roleMoveHandler rather than
            // calling roleActor directly.
            roleTransform.position = position;
            if (navAgent.roleMoveHandler != null) navAgent.roleMoveHandler(position);
        }

        /// <summary>
        /// 直接放到指定位置（不插值）
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            roleTransform.position = position;
            if (roleActor != null) roleActor.SetPosition(position);
        }

        /// <summary>
        /// 设置朝向
        /// </summary>
        public void Rotate(FFloat rotate)
        {
            currentRotate = rotate;
            if (roleActor != null) roleActor.Rotate(rotate.toRoundFloat());
        }

        /// <summary>
        /// 朝向指定方向
        /// </summary>
        public void Rotate(Vector3 direction)
        {
            // Atan2(x, z) measures from +z toward +x, matching GetForward: (1, 0, 0) gives 90 and
            // (-1, 0, 0) gives -90, so results lie between -180 and 180.
            Rotate(new FFloat((float)(Math.Atan2(direction.x, direction.z) * 180 / Math.PI)));
        }

        public void SetCamp(int camp)
        {
            this.camp = camp;
            if (roleActor != null) roleActor.ChangeCamp(camp);
        }

        /// <summary>
        /// 播放默认动作（站立或移动）
        /// </summary>
        public void PlayDefault()
        {
            if (roleActor != null) roleActor.PlayAction(navAgent.isMoving ? MOVE_ACTION_INDEX : IDLE_ACTION_INDEX, true);
        }

        /// <summary>
        /// 进入（true）或离开（false）一层潜行
        /// </summary>
        public void Sneak(bool isSneak)
        {
            // Calls must be paired, each true with a later false; otherwise the count drifts and
            // isSneak gives the wrong answer.
            __sneakCount += isSneak ? 1 : -1;
            __OnSneakChanged();
        }

        /// <summary>
        /// 加上（true）或去掉（false）一层显形：显形时潜行无效
        /// </summary>
        public void SneakShow(bool isShow)
        {
            __sneakShowCount += isShow ? 1 : -1;
            __OnSneakChanged();
        }

        private void __OnSneakChanged()
        {
            // Only roles outside the local player's camp are hidden or shown here; allies are
            // never hidden by sneaking.
            if (roleActor != null && camp != GameRoot.instance.gamePlayer.warCamp) roleActor.Show(!isSneak);
        }

        public void SetAcrossHazardEnable(bool enable)
        {
            isAcrossHazard = enable;
        }

        public void SetFlag(RoleFlagIndex flag, bool value)
        {
            __flags[(int)flag] = value;
        }

        /// <summary>
        /// 被飞镖击退结束
        /// </summary>
        public void OnDartReplEnd()
        {
            if (roleEndDartRepelHandler != null) roleEndDartRepelHandler(this);
        }

        /// <summary>
        /// 被飞镖击中但没能击退
        /// </summary>
        public void OnDartReplEndError()
        {
            if (roleEndDartRepelErrorHandler != null) roleEndDartRepelErrorHandler(this);
        }

        /// <summary>
        /// 死亡
        /// </summary>
        public void OnDead()
        {
            // Guards against a second death so that handlers and the actor are notified once.
            if (isDead) return;
            // The DIE state is added before stopping movement and notifying, so every handler
            // already sees isDead as true.
            roleStateManager.AddState(ActionDisableTable.ActionType.DIE, true);
            navAgent.Stop();
            if (roleActor != null) roleActor.OnDead();
            if (roleDeadHandler != null) roleDeadHandler(this);
        }

        /// <summary>
        /// 在指定位置复活（满血）
        /// </summary>
        public void Relive(Vector3 position)
        {
            // Only a dead role has AddState called with false for DIE; reliving a live role still
            // refills hp and moves it.
            if (isDead) roleStateManager.AddState(ActionDisableTable.ActionType.DIE, false);
            // The old hp is kept for the actor's SetHP: with hp 0 and maxHP 500 it receives (0,
            // 500). roleHPChangedHandler is not fired here.
            int sourceHP = hp;
            hp = maxHP;
            SetPosition(position);
            if (roleActor != null)
            {
                roleActor.OnRelive();
                roleActor.SetHP(sourceHP, hp);
            }
            PlayDefault();
            if (roleReliveHandler != null) roleReliveHandler(this);
        }

        /// <summary>
        /// 逻辑帧
        /// </summary>
        public virtual void Run(FFloat elapse)
        {
            // Movement runs before skills each frame, so skills see this frame's position.
            navAgent.Run(elapse);
            skillBag.Run(elapse);
        }

        /// <summary>
        /// 技能命中了 count 个目标
        /// </summary>
        public void OnSkillHitTargetRoleCount(int count)
        {
            if (skillHitTargetCountHandler != null) skillHitTargetCountHandler(count);
        }

        public void Destroy()
        {
            // The skill bag and actor are released before the GameObject, whose destruction also
            // removes the collider added in Init.
            skillBag.Destroy();
            if (roleActor != null) roleActor.Destroy();
            UnityEngine.Object.Destroy(roleTransform.gameObject);
        }
    }
}
