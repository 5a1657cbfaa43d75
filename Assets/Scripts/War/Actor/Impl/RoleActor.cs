/*
 * Presentation side of one WarRole. The constructor prepares a loader, an HP bar controller and a
 * hidden fire-skill UI; Reset picks the role's action table, discards any previous model and loads
 * the role or skin resource with asynchronous loading turned off, restoring the global flag
 * afterwards. When the loader reports completion, __OnLoadComplete builds the model, hooks its
 * interpolator to the nav agent, and sets up HP style, shadow, level-up effect, marker and grass
 * material before notifying loadOKHandlers. Animations are chosen from the current action layer,
 * which a ref-counted layer stack keyed by sort index selects. Destroy unhooks movement and
 * releases every created object.
 */
using System.Collections.Generic;
using UnityEngine;
using War.AttackorScript;
using War.Skill;
using Common;
using page.client;
using PFUI;
using War.UI;
using Table;
using Spine.Unity;
using Utils;

namespace War.Actor.Impl
{
    public class RoleActor : ActorBase, IRoleActor
    {
        /// <summary>
        /// Child object name searched inside the loaded model; only roles whose config type is 0
        /// look for it.
        /// </summary>
        public const string LEVEL_UP_SOURCE = "levelUp";
        /// <summary>
        /// 绑定的角色
        /// </summary>
        WarRole __bindRole;
        /// <summary>
        /// 异步资源加载器
        /// </summary>
        AsyncSource __loader;
        /// <summary>
        /// 骨骼动画控制器
        /// </summary>
        SpineRole __spineController;
        /// <summary>
        /// 角色根节点
        /// </summary>
        Transform __roleTransform;
        /// <summary>
        /// 角色移动插补
        /// </summary>
        RoleInterpolation __moveController;
        /// <summary>
        /// 角色血量控制器
        /// </summary>
        WarRoleHPController __hpController;
        /// <summary>
        /// 角色发射技能的UI
        /// </summary>
        RoleFireSkillUI __fireSkillUI;
        /// <summary>
        /// 角色阴影
        /// </summary>
        ShadowPlane __roleShadow;
        /// <summary>
        /// 升级特效
        /// </summary>
        LevelUpEffect __levelUpEffect;
        /// <summary>
        /// 图层栈
        /// </summary>
        SortedList<int, LayerNode> __layerStacks;
        /// <summary>
        /// 当前使用的动画图层
        /// </summary>
        int __currentLayerIndex;
        /// <summary>
        /// 当前动画动作集合
        /// </summary>
        Table.RoleTable.RoleLayerAction[] __currentLayersAction;
        /// <summary>
        /// 角色标志
        /// </summary>
        RoleZhizhen __zhizhen;

        /// <summary>
        /// Invoked with this actor at the end of every completed load, so subscribers also hear
        /// about reloads triggered by Reset.
        /// </summary>
        public RoleActorHandler.OnRoleResourceLoadOK loadOKHandlers;
        /// <summary>
        /// spine草地材质
        /// </summary>
        private Material __grassMaterial;
        /// <summary>
        /// spine原始材质
        /// </summary>
        private Material __sourceMaterial;
        /// <summary>
        /// 逻辑模块
        /// </summary>
        private WarLogic __mainLogic;
        /// <summary>
        /// spine原始图层
        /// </summary>
        private int __sourceLayer;

        /// <summary>
        /// Entry of __layerStacks: layerIndex indexes __currentLayersAction, layerCount counts
        /// AddActionLayerIndex calls not yet matched by RemoveActionLayerIndex for that sort key.
        /// </summary>
        public class LayerNode
        {
            public int layerIndex;
            public int layerCount;
        }

        /// <summary>
        /// 构造角色小萌物的管理器
        /// </summary>
        /// <param name="warRole">角色对象</param>
        /// <param name="mainLogic">逻辑模块</param>
        public RoleActor(WarLogic mainLogic, WarRole warRole)
        {
            //绑定角色
            __bindRole = warRole;
            //初始化加载器
            __loader = new AsyncSource(warRole);
            //设置加载器加载完成回调
            __loader.loadCompleteHandler += __OnLoadComplete;
            //初始化角色血量控制器
            __hpController = new WarRoleHPController();
            //初始化角色原始UI
            __fireSkillUI = Resources.Load<RoleFireSkillUI>("UI/War/RoleFireSkill");
            //实例化角色技能UI
            __fireSkillUI = GameObject.Instantiate<RoleFireSkillUI>(__fireSkillUI);
            //设置父节点
            __fireSkillUI.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy), false);
            // The instance sits under the main UI hierarchy and starts inactive; __OnLoadComplete
            // later gives it the role transform to follow.
            __fireSkillUI.gameObject.SetActive(false);
            this.__mainLogic = mainLogic;
        }

        public void AddRoleLoadOKEvent(RoleActorHandler.OnRoleResourceLoadOK handler)
        {
            loadOKHandlers += handler;
        }

        public void RemoveRoleLoadOKEvent(RoleActorHandler.OnRoleResourceLoadOK handler)
        {
            loadOKHandlers -= handler;
        }

        /// <summary>
        /// Returns null once Destroy has released the UI.
        /// </summary>
        public GameObject GetFireUIGameSource()
        {
            return __fireSkillUI == null ? null : __fireSkillUI.gameObject;
        }

        #region Private
        /// <summary>
        /// Registered with the loader in the constructor. The HP bar style is chosen by comparing
        /// the bound role with the client player: 0 for the client's own role, 1 for a teammate, 2
        /// for an opponent or when there is no client player (spectating).
        /// </summary>
        private void __OnLoadComplete(UnityEngine.Object asset)
        {
            GameObject wormRole = asset as GameObject;
            // The asset is a prefab; the instantiated copy becomes the model root, and SpineRole
            // and RoleInterpolation are added to this same object, so destroying the spine object
            // removes the whole model.
            wormRole = GameObject.Instantiate<GameObject>(wormRole);
            __roleTransform = wormRole.transform;
            __moveController = wormRole.AddComponent<Common.RoleInterpolation>();
            __moveController.totalTime = __mainLogic.logicElapase.toRoundFloat();
            // Starts the interpolator at the role's current logic position before subscribing to
            // nav agent moves, so the first move interpolates from the right place.
            __moveController.SetPosition(__bindRole.roleTransform.position);
            __bindRole.navAgent.roleMoveHandler += __moveController.Move;
            //////////////////////////////////////////////////////////////////

            __spineController = wormRole.AddComponent<SpineRole>();
            // Facing is copied from the logic role once here; later turns come through Rotate.
            __spineController.Rotate(__bindRole.currentRotate.toRoundFloat());
            //////////////////////////////////////////////////////////////////
            //同步血量
            WarRole clientPlayer = GameWarSystem.GetWarSystem().clientMode.clientPlayer;
            //客户端为观战者
            if (clientPlayer == null)
                __hpController.BindRole(__bindRole, 2);
            else if (clientPlayer.index == __bindRole.index)
                __hpController.BindRole(__bindRole, 0);
            else if (__bindRole.camp == clientPlayer.camp)
                __hpController.BindRole(__bindRole, 1);
            else
                __hpController.BindRole(__bindRole, 2);
            //////////////////////////////////////////////////////////////////
            //绑定技能使用UI到角色身上
            __fireSkillUI.attachTransform = __bindRole.roleActor.GetRoleTransform();
            // The shadow is created only once and kept across reloads; only its follow target is
            // updated to the new model.
            if (__roleShadow == null)
                __roleShadow = ShadowPlane.Create("Others/Shadow", null);
            __roleShadow.followTransform = __bindRole.roleActor.GetRoleTransform();
            // Config type 0 gates both the level-up effect and the client marker below.
            Table.RoleTable.Config roleConfig = Table.GameTableManager.instance.GetTable<Table.RoleTable>().configs[__bindRole.configIndex];
            if(roleConfig.type == 0)
            {
                GameObject levelUpGo = EngineTools.FindGameObjectByName(__roleTransform.gameObject, LEVEL_UP_SOURCE);
                // The effect object starts hidden; PlayLevelUp shows it through LevelUpEffect.
                levelUpGo.SetActive(false);
                __levelUpEffect = new LevelUpEffect(levelUpGo);
            }
            
            //如果不是自身的角色就不显示
            if(roleConfig.type == 0 && __actorManager.GetClientPlayerRoleIndex() == __bindRole.index)
                ChangeRoleZhizhen(0);
            // Destroys the copy made by an earlier load so repeated Reset calls do not leave old
            // material instances behind.
            if (__grassMaterial != null)
                GameObject.Destroy(__grassMaterial);
            __grassMaterial = GameObject.Instantiate<Material>(Resources.Load<Material>("Materials/SpineTransparent"));
            __sourceMaterial = null;
            __sourceLayer = __spineController.gameObject.layer;
            // The null check covers the case of no subscribers.
            if (loadOKHandlers != null)
                loadOKHandlers.Invoke(this);
        }

        /// <summary>
        /// Creates the marker on first use, parented to the model root so it follows the role and
        /// is destroyed with it. index selects a texture from the prefab's TextureArray: 0 after
        /// load or client selection, 1 after attack range grows, 2 after attack distance grows.
        /// Index 2 uses scale 0.3375 rather than 0.25, a marker 1.35 times larger.
        /// </summary>
        private void ChangeRoleZhizhen(int index)
        {
            if(__zhizhen == null)
            {
                GameObject zhizhenGo = Resources.Load<GameObject>("Others/RoleZhizhen");
                zhizhenGo = GameObject.Instantiate<GameObject>(zhizhenGo);
                __zhizhen = zhizhenGo.AddComponent<RoleZhizhen>();
                __zhizhen.warRole = __bindRole;
                __zhizhen.transform.SetParent(__roleTransform, false);
            }
            // Reading MeshRenderer.material gives this renderer its own material instance, so
            // other markers keep their texture.
            __zhizhen.GetComponent<MeshRenderer>().material.mainTexture = __zhizhen.GetComponent<TextureArray>().textures[index];
            if(index == 2)
                __zhizhen.transform.localScale = new Vector3(0.3375f, 0.3375f, 0.3375f);
            else
                __zhizhen.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        }
        #endregion

        /// <summary>
        /// 重设角色对象
        /// </summary>
        /// <param name="configIndex">角色的配置表索引</param>
        public void Reset(int configIndex)
        {
            //获取所有配置表
            GameTableManager gameTable = GameTableManager.instance;
            // Steps run in order: new action table, empty layer stack on layer 0, old interpolator
            // unhooked from the nav agent, old model destroyed, then the new resource loaded with
            // AsyncSource.IsAsyncLoad forced to false and restored to its saved value afterwards,
            // so other loaders keep their mode.
            RoleTable.Config itemConfig = gameTable.GetTable<RoleTable>().configs[configIndex];
            //设置动画动作集合
            __currentLayersAction = itemConfig.roleLayerActions;
            //初始化动画图层栈
            __layerStacks = new SortedList<int, LayerNode>();
            //当前动画图层
            __currentLayerIndex = 0;

            //销毁移动控制器
            if (__moveController != null)
                __bindRole.navAgent.roleMoveHandler -= __moveController.Move;
            //销毁底层角色对象
            if(__spineController != null)
            {
                // Removes the whole previous model, because the spine component lives on the
                // instantiated root.
                GameObject.Destroy(__spineController.gameObject);
                __spineController = null;
            }

            //保存之前状态
            bool isSourceAsyncLoad = AsyncSource.IsAsyncLoad;
            // Players override the role resource with the skin's warRes, found through the skin
            // index the game mode stores for that player's playerIndex.
            string roleResource = itemConfig.warRes;
            if (__bindRole is WarPlayer)
            {
                WarPlayer player = __bindRole as WarPlayer;
                SkinShop.Config skinConfig = GameTableManager.instance.GetTable<Table.SkinShop>().configs[__mainLogic.warGameMode.modeData.totalUserInfo[player.playerIndex].skinConfigIndex];
                roleResource = skinConfig.warRes;
            }
            //采用同步加载
            AsyncSource.IsAsyncLoad = false;
            //加载底层module
            __loader.LoadRes(roleResource);
            //还原之前状态
            AsyncSource.IsAsyncLoad = isSourceAsyncLoad;
        }

        /// <summery>
        /// 角色死亡
        /// </summery>
        public void OnDead() 
        { 
            // PlayAction does nothing if slot 5 is out of range, null or the model is missing; the
            // overlays below are hidden regardless.
            PlayAction(5, false);

            if (__roleShadow != null)
                __roleShadow.gameObject.SetActive(false);
            if (__hpController != null)
                __hpController.Show(false);
            if (__zhizhen != null)
                __zhizhen.gameObject.SetActive(false);
        }

        /// <summery>
        /// 角色重生
        /// </summery>
        public void OnRelive() 
        {
            // Only the overlays are restored; no animation is started here.
            if (__roleShadow != null)
                __roleShadow.gameObject.SetActive(true);
            if (__hpController != null)
                __hpController.Show(true);
            if (__zhizhen != null)
                __zhizhen.gameObject.SetActive(true);
        }

        /// <summary>
        /// Needs a loaded model. The first call captures the skeleton's shared material and copies
        /// its texture into the grass copy; every call then maps that original material to the
        /// grass copy in the skeleton's CustomMaterialOverride.
        /// </summary>
        public void SetSpineRoleTransparent()
        {
            if(__sourceMaterial == null)
            {
                __sourceMaterial = __spineController.skeletonAnimation.GetComponent<MeshRenderer>().sharedMaterial;
                __grassMaterial.mainTexture = __sourceMaterial.mainTexture;
            }
            __spineController.skeletonAnimation.CustomMaterialOverride.Add(__sourceMaterial, __grassMaterial);
        }

        public void ResotreRoleDefaultMaterial()
        {
            // Undoes the mapping added by SetSpineRoleTransparent, keyed by the same captured
            // material.
            __spineController.skeletonAnimation.CustomMaterialOverride.Remove(__sourceMaterial);
        }

        /// <summary>
        /// 是否显示角色
        /// </summary>
        /// <param name="isShow">true为显示</param>
        public void Show(bool isShow)
        {
            // Hiding moves the spine object to the "Hidden" layer rather than deactivating it;
            // showing returns it to the layer saved at load.
            int layer = isShow ? __sourceLayer : LayerMask.NameToLayer("Hidden");
            EngineTools.SetGameObjectLayer(__spineController.gameObject, layer);
            if (__roleShadow != null)
                __roleShadow.gameObject.SetActive(isShow);
            if (__hpController != null)
                __hpController.Show(isShow);
            if (__zhizhen != null)
                __zhizhen.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// This and the setters below forward to the HP controller and do nothing once Destroy has
        /// cleared it.
        /// </summary>
        public void SetBossActive(bool active)
        {
            if (__hpController != null)
                __hpController.SetBossActive(active);
        }

        public void SetFlagActive(bool active, bool isSelf, bool isTook)
        {
            if (__hpController != null)
                __hpController.SetFlagActive(active, isSelf, isTook);
        }

        public void SetScoreActive(bool active)
        {
            if (__hpController != null)
                __hpController.SetScoreActive(active);
        }

        public void SetScore(int score)
        {
            if (__hpController != null)
                __hpController.SetScore(score);
        }

        /// <summary>
        /// 本地玩家确定后：重设血条样式和自己角色的指向标
        /// </summary>
        public override void SetClientPlayer(int playerRoleIndex)
        {
            // Before a model is loaded there is nothing to update; __OnLoadComplete applies the
            // marker itself when it runs.
            if (__roleTransform == null)
                return;
            ChangeCamp(__bindRole.camp);
            // Only a type 0 role owned by the new client player gets marker texture 0; every other
            // role hides an existing marker.
            if (playerRoleIndex == __bindRole.index && GameTableManager.instance.GetTable<RoleTable>().configs[__bindRole.configIndex].type == 0)
                ChangeRoleZhizhen(0);
            else if (__zhizhen != null)
                __zhizhen.gameObject.SetActive(false);
        }

        public void ChangeCamp(int camp)
        {
            // Needs GetClientPlayerRoleIndex to be a valid index into warRoles; style 0, 1 or 2
            // follows the same rule as at load, based on the bound role's camp.
            WarRole clientPlayer = __mainLogic.warRoles[__actorManager.GetClientPlayerRoleIndex()];
            if (__actorManager.GetClientPlayerRoleIndex() == __bindRole.index)
                __hpController.BindRole(__bindRole, 0);
            else if (__bindRole.camp == clientPlayer.camp)
                __hpController.BindRole(__bindRole, 1);
            else
                __hpController.BindRole(__bindRole, 2);
        }

        /// <summary>
        /// 替换动画树
        /// </summary>
        /// <param name="actionName">动作名字</param>
        public void ReplaceActionTree(string actionName)
        {
            GameTableManager gameTable = GameTableManager.instance;
            // The stack is cleared because its layer indices refer to the previous table; current
            // layer 0 then belongs to the new one.
            __currentLayersAction = gameTable.GetTable<RoleTable>().roleLayerActionMap[actionName];
            //重置动画图层栈
            __layerStacks.Clear();
            __currentLayerIndex = 0;
            //播放标准动画
            __bindRole.PlayDefault();
        }

        /// <summary>
        /// 替换动画动作树
        /// </summary>
        public void RestoreActionTree()
        {
            GameTableManager gameTable = GameTableManager.instance;
            // Goes back to the table from the role's own config, the same one Reset installs.
            RoleTable.Config itemConfig = gameTable.GetTable<RoleTable>().configs[__bindRole.configIndex];
            //设置动画动作集合
            __currentLayersAction = itemConfig.roleLayerActions;
            //初始化动画图层栈
            __layerStacks.Clear();
            __currentLayerIndex = 0;
            //播放标准动画
            __bindRole.PlayDefault();
        }

        /// <summary>
        /// 播放默认动作
        /// </summary>
        /// <param name="actionIndex">动作名字</param>
        /// <param name="isLoop">是否循环</param>
        /// <param name="speed">速度因子，map[speed] = factor</param>
        public void PlayAction(int actionIndex, bool isLoop, float speed = 1f)
        {
            // An action with two animations picks by facing: currentRotateIndex above 1 plays
            // animations[0], otherwise animations[1]; for example rotate index 3 plays entry 0 and
            // rotate index 0 plays entry 1. A missing slot, a null action or an unloaded model
            // ends the call quietly.
            if (__currentLayersAction == null
                || actionIndex >= __currentLayersAction[__currentLayerIndex].roleActions.Length)
                return;
            RoleTable.RoleAction action = __currentLayersAction[__currentLayerIndex].roleActions[actionIndex];
            if (action == null)
                return;
            if (__spineController == null)
                return;
            if (action.animations.Length == 1)
                __spineController.Play(action.animations[0], isLoop, speed);
            else
                __spineController.Play(action.animations[__spineController.currentRotateIndex > 1 ? 0 : 1], isLoop, speed);
        }

        /// <summary>
        /// Same slot and facing rules as PlayAction, but the clip is held for keepTime through
        /// PlayKeepTime.
        /// </summary>
        public void PlayTimeAction(int actionIndex, bool isLoop, float keepTime)
        {
            if (__currentLayersAction == null
                || actionIndex >= __currentLayersAction[__currentLayerIndex].roleActions.Length)
                return;
            RoleTable.RoleAction action = __currentLayersAction[__currentLayerIndex].roleActions[actionIndex];
            if (action == null)
                return;
            if (__spineController == null)
                return;
            if (action.animations.Length == 1)
                __spineController.PlayKeepTime(action.animations[0], isLoop, keepTime);
            else
                __spineController.PlayKeepTime(action.animations[__spineController.currentRotateIndex > 1 ? 0 : 1], isLoop, keepTime);
        }

        /// <summary>
        /// 播放的动作序列
        /// </summary>
        /// <param name="actionKeys">动作名集合</param>
        /// <param name="isLastLoop">最后一个动作是否循环</param>
        public void PlayActionQueue(List<int> actionKeys, bool isLastLoop)
        {
            // Each key must be a valid, non-null slot of the current layer; its name comes from
            // entry 0 when the action has one animation or currentRotateIndex is above 1,
            // otherwise entry 1.
            if (__currentLayersAction == null || __spineController == null)
                return;
            RoleTable.RoleAction action = null;
            List<string> actionNames = new List<string>();
            int count, i = 0;
            count = actionKeys.Count;
            for (; i < count; i++)
            {
                action = __currentLayersAction[__currentLayerIndex].roleActions[actionKeys[i]];
                actionNames.Add(action.animations[action.animations.Length == 1 || __spineController.currentRotateIndex > 1 ? 0 : 1]);
            }

            __spineController.PlayQueue(actionNames, isLastLoop);
        }

        /// <summary>
        /// 播放指定名字的动画
        /// </summary>
        /// <param name="animaName">动画名字</param>
        public void PlayAnimatorName(string animaName)
        {
            // Plays by animation name, outside the action tables; needs a loaded model.
            __spineController.PlayAnimatorName(animaName);
        }

        /// <summary>
        /// 播放指定动画的指定时刻
        /// </summary>
        /// <param name="animaName">动画名字</param>
        /// <param name="fixedTime">第几帧</param>
        public void PlayAnimatorName(string animaName, float fixedTime)
        {
            __spineController.PlayAnimatorNameFixedTime(animaName, fixedTime);
        }

        /// <summary>
        /// 添加动作的图层索引
        /// </summary>
        /// <param name="layerIndex">动作图层索引</param>
        public void AddActionLayerIndex(int layerIndex)
        {
            // Layers with sortIndex 0 are never stacked. A new sort key adds a node with count 1,
            // and the current layer becomes the one with the highest sort key, the last entry of
            // the SortedList. A repeated key only raises the count and keeps its first layerIndex.
            // Example: adding layer 2 (sort 5) makes it current; adding layer 3 (sort 3) leaves
            // layer 2 current.
            if (layerIndex < 0 || layerIndex >= __currentLayersAction.Length)
                return;
            int sortIndex = __currentLayersAction[layerIndex].sortIndex;
            //0值的层级不会被添加
            if (sortIndex == 0)
                return;
            LayerNode node = null;
            if (!__layerStacks.ContainsKey(sortIndex))
            {
                node = new LayerNode();
                node.layerIndex = layerIndex;
                node.layerCount = 1;
                __layerStacks.Add(sortIndex, node);
                __currentLayerIndex = __layerStacks.Values[__layerStacks.Count - 1].layerIndex;
            }
            else
            {
                node = __layerStacks[sortIndex];
                node.layerCount += 1;
            }
        }

        /// <summary>
        /// 移除动作的图层索引
        /// </summary>
        /// <param name="layerIndex">动作图层索引</param>
        public void RemoveActionLayerIndex(int layerIndex)
        {
            // A node leaves only when its count reaches 0, so every add needs a matching remove.
            // Continuing the add example, removing layer 2 once makes layer 3 current; removing
            // layer 3 as well empties the stack and returns to layer 0. Unknown keys are ignored.
            if (layerIndex < 0 || layerIndex >= __currentLayersAction.Length)
                return;
            int sortIndex = __currentLayersAction[layerIndex].sortIndex;
            //0值的层级不会被删除
            if (sortIndex == 0)
                return;
            LayerNode node = null;
            if (__layerStacks.ContainsKey(sortIndex))
            {
                node = __layerStacks[sortIndex];
                node.layerCount -= 1;
                if (node.layerCount == 0)
                {
                    __layerStacks.Remove(sortIndex);
                    __currentLayerIndex = __layerStacks.Count == 0 ? 0 : __layerStacks.Values[__layerStacks.Count - 1].layerIndex;
                }
            }
        }

        public int GetActionLayerIndex()
        {
            return __currentLayerIndex;
        }

        /// <summary>
        /// 播放等级提升效果
        /// </summary>
        public void PlayLevelUp()
        {
            // Only type 0 roles have a level-up effect, and only after loading; the HP controller
            // is told about the level change in either case.
            if(__levelUpEffect != null)
            {
                ConstantTable.Config constConfig = GameTableManager.instance.GetTable<ConstantTable>().constantConfig;
                __levelUpEffect.Play(constConfig.levelUpEffectKeepTime);
            }
            if(__hpController != null)
            {
                __hpController.OnPlayerLevelChanged();
            }
        }

        /// <summary>
        /// 暴击攻击力
        /// </summary>
        public void PlayCritEffect()
        {
            ConstantTable table = GameTableManager.instance.GetTable<ConstantTable>();
            ConstantTable.Config constConfig = table.constantConfig;
            // The effect is created with this actor as its bind target, using the URL, bone name
            // and keep time from the constant table.
            AutoReleaseEffectNode.Create(constConfig.critEffectKeepTime, constConfig.critEffectUrl, constConfig.critBindBoneName, this);
        }
        /// <summary>
        /// 播放增大攻击距离特效
        /// </summary>
        public void OnAddDartAttackDistance()
        {
            //小萌物类型
            RoleTable.Config roleConfig = GameTableManager.instance.GetTable<RoleTable>().configs[__bindRole.configIndex];
            //如果不是自身的角色就不显示
            if (roleConfig.type == 0 && __actorManager.GetClientPlayerRoleIndex() == __bindRole.index)
                ChangeRoleZhizhen(2);
        }
        /// <summary>
        /// 增大攻击范围
        /// </summary>
        public void OnAddDartAttackRange()
        {
            //小萌物类型
            RoleTable.Config roleConfig = GameTableManager.instance.GetTable<RoleTable>().configs[__bindRole.configIndex];
            //如果不是自身的角色就不显示
            if (roleConfig.type == 0 && __actorManager.GetClientPlayerRoleIndex() == __bindRole.index)
                ChangeRoleZhizhen(1);
        }
        /// <summary>
        /// 移动角色
        /// </summary>
        /// <param name="targetPosition"></param>
        public void MoveTo(Vector3 targetPosition)
        {
            // Before load, or when no interpolator exists, the move is dropped.
            if (__moveController != null)
                __moveController.Move(targetPosition);
        }

        /// <summary>
        /// 旋转设置
        /// </summary>
        /// <param name="rotate">旋转</param>
        public void Rotate(float rotate)
        {
            if(__spineController != null)
                __spineController.Rotate(rotate);
        }

        /// <summary>
        /// 获取角色根节点
        /// </summary>
        /// <returns>角色根节点</returns>
        public Transform GetRoleTransform()
        {
            // Null before the first load and after Destroy.
            return __roleTransform;
        }

        public GameObject GetSpineGameSource()
        {
            // Needs a loaded model; unlike most accessors here it has no null guard.
            return __spineController.skeletonAnimation.gameObject;
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="position"></param>
        public void SetPosition(Vector3 position)
        {
            if (__moveController != null)
                __moveController.SetPosition(position);
        }

        /// <summary>
        /// 获取角色位置
        /// </summary>
        /// <returns></returns>
        public Vector3 GetPosition()
        {
            // Needs a loaded model; returns the model root's position, which the interpolator
            // drives.
            return __roleTransform.position;
        }

        /// <summary>
        /// Passes both the previous and the new HP to the controller.
        /// </summary>
        public void SetHP(int sourceHP, int hp)
        {
            if (__hpController != null)
                __hpController.OnHPChanged(sourceHP, hp);
        }

        /// <summary>
        /// The manager is notified first through the base class, then movement is unhooked and the
        /// objects this actor created are released; the marker and level-up objects are children of
        /// the model root and go with it.
        /// </summary>
        public override void Destroy()
        {
            //执行销毁方法
            base.Destroy();
            if (__moveController != null)
                __bindRole.navAgent.roleMoveHandler -= __moveController.Move;
            //销毁根节点
            if (__roleTransform != null)
            {
                GameObject.Destroy(__roleTransform.gameObject);
                __roleTransform = null;
            }
            //销毁角色血量控制器
            if (__hpController != null)
            {
                __hpController.Destroy();
                __hpController = null;
            }
            //销毁技能使用提示UI
            if (__fireSkillUI != null)
            {
                GameObject.Destroy(__fireSkillUI.gameObject);
                __fireSkillUI = null;
            }
            //销毁角色阴影
            if (__roleShadow != null)
            {
                GameObject.Destroy(__roleShadow.gameObject);
                __roleShadow = null;
            }
            //销毁加载器
            if (__loader != null)
            {
                __loader.Destroy();
                __loader = null;
            }
            //销毁草丛透明材质
            if (__grassMaterial != null)
            {
                GameObject.Destroy(__grassMaterial);
                __grassMaterial = null;
            }
        }
    }
}
