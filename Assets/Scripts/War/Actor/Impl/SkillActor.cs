/*
 * Drives the client-side visuals of one skill cast by one role, using that skill's config row.
 * OnFire shows the countdown UI for delayed skills and spawns the cast effect. OnDelayTimeUpdate
 * refreshes the countdown, and OnSkillResult or OnSkillBreak hide it again. OnSkillHit spawns one
 * effect per target, or hands the targets to a MultiplySkillHitActor that exists only for the
 * multiply type; Destroy releases that helper.
 */
using UnityEngine;
using System.Collections.Generic;
using GameUtils;
using Table;
using War.UI;

namespace War
{
    namespace Actor
    {
        namespace Impl
        {
            public class SkillActor : ISkillActor
            {
                /// <summary>
                /// Values of hitEffectType: SIMPLE_EFFECT_TYPE plays one effect per target, and
                /// MULTIPLY_EFFECT delegates to __skillHitActor.
                /// </summary>
                public const int SIMPLE_EFFECT_TYPE = 0;
                public const int MULTIPLY_EFFECT    = 1;

                int __skillConfigIndex;
                int __bindRoleIndex;
                SkillTable __skillTable;
                SkillTable.Config __skillConfig;
                ISkillHitActor __skillHitActor;
                /// <summary>
                /// __skillHitActor stays null for every hitEffectType other than MULTIPLY_EFFECT,
                /// which is why OnSkillHit and Destroy check it.
                /// </summary>
                public SkillActor(int skillConfigIndex, int bindRoleIndex)
                {
                    __skillConfigIndex  = skillConfigIndex;
                    __bindRoleIndex     = bindRoleIndex;
                    __skillTable        = GameTableManager.instance.GetTable<SkillTable>();
                    __skillConfig       = __skillTable.configs[__skillConfigIndex];
                    var type = __skillConfig.hitEffectType;
                    if (type == MULTIPLY_EFFECT)
                        __skillHitActor = new MultiplySkillHitActor(__skillConfig);
                }


                public ISkillHitActor GetSkillHitActor()
                {
                    return __skillHitActor;
                }

                
                /// <summary>
                /// 释放时打断
                /// </summary>
                public void OnSkillBreak()
                {
                    RemoveSkillPrevComputeType(__skillConfig.delayComputePrevType);
                }

                /// <summary>
                /// For type 1, shows the role's fire UI with the skill icon and the total delay;
                /// other types do nothing. Nothing is shown if the role has no fire UI or its Spine
                /// object is on the "Hidden" layer.
                /// </summary>
                void PlaySkillPrevComputeType(int type, float time)
                {
                    var bindRole = GameWarSystem.GetMainLogic().warRoles[__bindRoleIndex];
                    var uiSource = bindRole.roleActor.GetFireUIGameSource();
                    if (uiSource == null || bindRole.roleActor.GetSpineGameSource().layer == LayerMask.NameToLayer("Hidden"))
                        return;
                    var uiComponent = uiSource.GetComponent<RoleFireSkillUI>();
                    switch (type)
                    {
                        case 1:
                            {
                                uiComponent.uiIcon.sprite = GameTools.GetResource<Sprite>(__skillConfig.icon);
                                uiComponent.SetLastTime(time);
                                uiComponent.gameObject.SetActive(true);
                            }
                            break;
                    }
                }


                /// <summary>
                /// Hides the fire UI for type 1 and returns early for a null role or a missing UI.
                /// Unlike the show path, it ignores the Hidden layer, so it also runs when nothing
                /// was shown.
                /// </summary>
                void RemoveSkillPrevComputeType(int type)
                {

                    var bindRole = GameWarSystem.GetMainLogic().warRoles[__bindRoleIndex];

                    if (bindRole == null)
                        return;
                    var uiSource = bindRole.roleActor.GetFireUIGameSource();
                    if (uiSource == null)
                        return;
                    var uiComponent = uiSource.GetComponent<RoleFireSkillUI>();
                    switch (type)
                    {
                        case 1:
                            {
                                uiComponent.gameObject.SetActive(false);
                            }
                            break;
                    }
                }
                /// <summary>
                /// 释放技能
                /// </summary>
                public void OnFire()
                {
                    PlaySkillPrevComputeType(__skillConfig.delayComputePrevType, __skillConfig.delayTime.toRoundFloat());
                    // A skillEffectUrl of "-1" means no cast effect; otherwise the effect is bound
                    // to the caster for effectKeepTime.
                    if (__skillConfig.skillEffectUrl != "-1")
                    {
                        AutoReleaseEffectNode.Create(__skillConfig.effectKeepTime, __skillConfig.skillEffectUrl, __skillConfig.effectBindBone, GameWarSystem.GetMainLogic().warRoles[__bindRoleIndex].roleActor);
                    }
                }

                /// <summary>
                /// Displays the remaining delay as delayTime minus the elapsed delay; a 3 s delay
                /// with 1.2 s elapsed shows 1.8.
                /// </summary>
                public void OnDelayTimeUpdate(float currentDelayTime)
                {
                    var bindRole = GameWarSystem.GetMainLogic().warRoles[__bindRoleIndex];
                    var uiSource = bindRole.roleActor.GetFireUIGameSource();
                    if (uiSource == null)
                        return;
                    var uiComponent = uiSource.GetComponent<RoleFireSkillUI>();
                    if (uiComponent != null)
                        uiComponent.SetCurrentTime(__skillConfig.delayTime.toRoundFloat() - currentDelayTime);
                }

                /// <summary>
                /// 释放结果
                /// </summary>
                public void OnSkillResult()
                {
                    RemoveSkillPrevComputeType(__skillConfig.delayComputePrevType);
                }

                
                public void OnSkillHit(List<LogicActionManager.RoleNode> targetNodes)
                {
                    // A null or empty target list spawns nothing.
                    if (targetNodes == null || targetNodes.Count == 0) return;
                    var count = targetNodes.Count;
                    switch (__skillConfig.hitEffectType)
                    {
                        case SIMPLE_EFFECT_TYPE:
                            {
                                for (var i = 0; i < count; ++i)
                                {
                                    // Each effect attaches to that target's role actor at
                                    // hitEffectBindBone.
                                    AutoReleaseEffectNode.Create(__skillConfig.hitEffectKeepTime.toRoundFloat(), __skillConfig.hitEffectModelRes, __skillConfig.hitEffectBindBone, GameWarSystem.GetMainLogic().warRoles[targetNodes[i].index].roleActor);
                                }
                            }
                            break;
                        case MULTIPLY_EFFECT:
                            {
                                if (__skillHitActor != null)
                                    __skillHitActor.OnHitSkillTargets(targetNodes);
                            }
                            break;
                    }
                    

                }

                /// <summary>
                /// Clears the field afterwards, so a second call does nothing.
                /// </summary>
                public void Destroy()
                {
                    if (__skillHitActor != null)
                        __skillHitActor.Destroy();
                    
                    __skillHitActor = null;
                }
            }
        }
    }
}
