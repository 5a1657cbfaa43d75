/*
 * Separates war logic from its visual side. An IActorFactory builds an actor for each kind of
 * logic object (traps, effects, terrain items, roles, skills, flags, buffs, bullets, crystals,
 * flowers and translate points), and the logic then drives each actor through its interface.
 * Actors are attached to an IActorManager with a node value, the same kind of value OnActorDestroy
 * takes, and are told which role index is the client player. Skill actors hand out a separate hit
 * actor that has its own Destroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace War
{
    namespace Actor
    {
        public interface IActor
        {
            void SetClientPlayer(int playerRoleIndex);
            void SetOwnedActorManager(IActorManager ownedManager, object nodeData);
            void Destroy();
        }

        public interface IActorFactory
        {
            ITrapActor CreateTrapActor(SkillAttackorManager attackorManager, WarLogic mainLogic);
            IEffectActor CreateEffectActor(SkillAttackorManager attackorManager, WarLogic mainLogic);
            ITerrainItemActor CreateTerrainItemActor(SkillAttackorManager attackorManager, WarLogic mainLogic);
            IRoleActor CreateRoleActor(WarLogic warLogic, WarRole role);
            /// <summary>
            /// Skill actors are built from a skill config index and the index of the role they bind
            /// to.
            /// </summary>
            ISkillActor CreateSkillAcor(int skillConfigIndex, int bindRoleIndex);
            /// <summary>
            /// Takes the same flower prefabs, sprite prefab, initial rotations and rotation speed
            /// as CreateFlowerActor, plus an owner index.
            /// </summary>
            IFlagActor CreateFlagActor(Vector3 position, int ownerIndex, float radius, string redFlowerPrefab, string blueFlowerPrefab, string spritePrefab, float[] initRotates, float rotateSpeed);
            IBuffActor CreateBuffActor(WarLogic warLogic, BuffLogic bindBuffLogic, int modeType);
            IBulletActor CreateBulletActor(WarLogic warLogic, int bulletIndex, int modelType);
            ICrystalActor CreateCrystalActor(WarLogic warLogic, string redRes, string yellowRes, string blueRes, War.GameMode.Crystal owner);
            IFlowerActor CreateFlowerActor(Vector3 position, float radius, string redFlowerPrefab, string blueFlowerPrefab, string spritePrefab, float[] initRotates, float rotateSpeed);
            ITranslatePointActor CreateTranslatePointActor(string resUrl, Vector3 position, float radius);
        }

        public interface IActorManager
        {
            void SetClientPlayerChanged(int playerRoleIndex);
            int GetClientPlayerRoleIndex();
            void OnActorDestroy(IActor actor, object nodeData);
        }

        public interface IBuffActor
        {
            void OnAddBuff();
            void OnOverride();
            void OnRemoveBuff();
        }

        public interface IBulletActor
        {
            void OnStart(string resUrl);
            void SetPosition(Vector3 position);
            void OnMove(Vector3 position);
            void OnCancel();
        }

        public interface ICrystalActor
        {
            void OnStateChanged();
        }

        public interface IEffectActor
        {
            void OnStart(int effectAttackorIndex);
            void OnTrigger();
            void OnRemove();
        }

        public interface IFlagActor
        {
            void SetPosition(Vector3 position);
            void OnShow(bool isShow);
            void OnReset();
            /// <summary>
            /// Percent changes are reported for each camp, with separate calls for gains and
            /// losses.
            /// </summary>
            void OnOwnerPercentAdd(int ownerCamp, int percent);
            void OnOwnerPercentSub(int ownerCamp, int percent);
            void OnMultiplyCampInFlower();
            void OnOwnerCampChanged(int ownerCamp);
        }

        public interface IFlowerActor
        {
            void OnShow(bool isShow);
            void SetScore(int score);
            void OnReset();
            void OnOwnerPercentAdd(int ownerCamp, int percent);
            void OnOwnerPercentSub(int ownerCamp, int percent);
            void OnMultiplyCampInFlower();
            void OnOwnerCampChanged(int ownerCamp);
        }

        public interface IMultiActor
        {
            /// <summary>
            /// Hides the actor once and returns its position through the out parameter.
            /// </summary>
            void HideOnce(out Vector3 position);
        }

        public interface IRoleActor
        {
            void AddRoleLoadOKEvent(RoleActorHandler.OnRoleResourceLoadOK handler);
            void RemoveRoleLoadOKEvent(RoleActorHandler.OnRoleResourceLoadOK handler);
            GameObject GetFireUIGameSource();
            void Reset(int configIndex);
            void OnDead();
            void OnRelive();
            void ChangeCamp(int camp);
            void ReplaceActionTree(string actionName);
            void RestoreActionTree();
            /// <summary>
            /// speed defaults to 1 when it is omitted.
            /// </summary>
            void PlayAction(int actionIndex, bool isLoop, float speed = 1f);
            void PlayTimeAction(int actionIndex, bool isLoop, float keepTime);
            void PlayActionQueue(List<int> actionKeys, bool isLastLoop);
            void PlayAnimatorName(string animName);
            void PlayAnimatorName(string animaName, float fixedTime);
            /// <summary>
            /// Action layer indices can be added and removed, and the current one read back with
            /// GetActionLayerIndex.
            /// </summary>
            void AddActionLayerIndex(int layerIndex);
            void RemoveActionLayerIndex(int layerIndex);
            int GetActionLayerIndex();
            void PlayLevelUp();
            void PlayCritEffect();
            void OnAddDartAttackDistance();
            void OnAddDartAttackRange();
            void MoveTo(Vector3 targetPosition);
            void Rotate(float rotate);
            Transform GetRoleTransform();
            GameObject GetSpineGameSource();
            void SetPosition(Vector3 position);
            Vector3 GetPosition();
            void Show(bool isShow);
            void SetBossActive(bool active);
            void SetFlagActive(bool active, bool isSelf, bool isTook);
            void SetScore(int score);
            void SetScoreActive(bool active);
            /// <summary>
            /// Takes a source HP value as well as the current hp.
            /// </summary>
            void SetHP(int sourceHP, int hp);
            void SetSpineRoleTransparent();
            void ResotreRoleDefaultMaterial();
            void Destroy();
        }

        public interface ISkillActor
        {
            void OnFire();
            /// <summary>
            /// Hit targets arrive as LogicActionManager role nodes.
            /// </summary>
            void OnSkillHit(List<LogicActionManager.RoleNode> targetNodes);
            void OnSkillResult();
            void OnDelayTimeUpdate(float currentDelayTime);
            /// <summary>
            /// The hit actor is separate from this skill actor and has its own Destroy.
            /// </summary>
            ISkillHitActor GetSkillHitActor();
            void OnSkillBreak();
            void Destroy();
        }

        public interface ISkillHitActor
        {
            void OnHitSkillTargets(List<LogicActionManager.RoleNode> targetNodes);
            void Destroy();
        }
    }
}
