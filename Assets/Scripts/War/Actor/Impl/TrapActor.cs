/*
 * Shows a skill trap as an asynchronously loaded Spine model plus a shadow. OnStart records the
 * trap's pool index, places the shadow and starts the load. OnResourceLoadOK then builds the model
 * and brings it to the trap's current state, because OnTriggerred and OnBreak do nothing while it
 * is still loading. Traps whose source camp differs from the client player's stay hidden until
 * triggered or broken. OnTriggeredPlayComplete removes everything, either after a one-shot
 * animation or directly from OnRemove.
 */
using UnityEngine;
using Common;
using GameUtils;
using System.Collections.Generic;
using War.AttackorScript.Trap;

namespace War
{
    namespace Actor
    {
        namespace Impl
        {
            public class TrapActor : ActorBase, ITrapActor
            {
                /// <summary>
                /// Spine animation names for the start, idle loop, trigger and destroy animations.
                /// </summary>
                public const string ON_START_ANIMATION_NAME = "01";
                public const string IDLE_ANIMATION_NAME = "02";
                public const string ON_TRIGGER_ANIMATION_NAME = "03";
                public const string ON_DESTROY_ANIMATION_NAME = "04";
                Vector3 __position;
                /// <summary>
                /// Index of the trap in the attackor pool; each method re-reads the slot instead of
                /// keeping the attackor.
                /// </summary>
                int __bindAttackorIndex;
                SpineRole __mainRole;
                AsyncSource __asynSource;
                ShadowPlane __roleShadow;

                WarLogic __mainLogic;
                SkillAttackorManager __attackorManager;

                public TrapActor(SkillAttackorManager attckorManager, WarLogic mainLogic)
                {
                    // The async loader runs against GameRoot.instance.
                    __asynSource = new AsyncSource(GameRoot.instance);
                    __attackorManager = attckorManager;
                    __mainLogic = mainLogic;
                   
                }


                /// <summary>
                /// Runs once the model has loaded, which may be after the trap changed state or
                /// left the pool.
                /// </summary>
                void OnResourceLoadOK(Object asset)
                {
                    
                    // By this point the slot may no longer hold a TrapAttackor; the else branch
                    // below handles that case.
                    var atckor = __attackorManager.skillAttackorPool[__bindAttackorIndex] as TrapAttackor;
                    var obj = Object.Instantiate(asset as GameObject);
                    __mainRole = obj.AddComponent<SpineRole>();
                    if (atckor != null)
                    {

                        __mainRole.roleTransform.position = atckor.position;
                        switch (atckor.state)
                        {
                            case TrapAttackor.State.NORMAL:
                                {
                                    var animationNames = new System.Collections.Generic.List<string>();
                                    animationNames.Add(ON_START_ANIMATION_NAME);
                                    animationNames.Add(IDLE_ANIMATION_NAME);
                                    // An enemy trap's model stays hidden while it is armed; the
                                    // owner's side sees the start animation followed by the idle
                                    // loop.
                                    if (atckor.sourceCamp != GameWarSystem.GetMainLogic().GetRoleCamp(__actorManager.GetClientPlayerRoleIndex()))
                                        __mainRole.gameObject.SetActive(false);
                                    else if (__mainRole != null)
                                        __mainRole.PlayQueue(animationNames, true);
                                }
                                break;
                            case TrapAttackor.State.TRIGGERRED:
                                {
                                    OnTriggerred();
                                }
                                break;
                            case TrapAttackor.State.BREAK:
                                {
                                    OnBreak();
                                }
                                break;
                        }
                    }
                    else
                    {
                        // With no trap left in the slot, the model appears at the position saved
                        // in OnStart, plays the trigger animation once, and is destroyed when that
                        // completes.
                        __mainRole.roleTransform.position = __position;
                        __mainRole.skeletonAnimation.AnimationState.Complete += OnTriggeredPlayComplete;
                        __mainRole.Play(ON_TRIGGER_ANIMATION_NAME, false);
                    }
                }

                /// <summary>
                /// Destroys the model and the shadow, null-checking and clearing each, so repeated
                /// calls do nothing; OnRemove passes null for trackEntry.
                /// </summary>
                protected virtual void OnTriggeredPlayComplete(Spine.TrackEntry trackEntry)
                {
                    if (__mainRole != null)
                    {
                        Object.Destroy(__mainRole.gameObject);
                        __mainRole = null;
                    }
                    if (__roleShadow != null)
                    {
                        Object.Destroy(__roleShadow.gameObject);
                        __roleShadow = null;
                    }
   
                }

          

                /// <summary>
                /// Creates the shadow at once at the trap's position, before the model has loaded.
                /// A slot that is not a TrapAttackor leaves everything unset.
                /// </summary>
                public void OnStart(int trapIndex)
                {
    
                    __bindAttackorIndex = trapIndex;
                    var atckor = __attackorManager.skillAttackorPool[__bindAttackorIndex] as TrapAttackor;
                    if (atckor != null)
                    {
                        __position = atckor.position;
                        __roleShadow = ShadowPlane.Create("Others/Shadow", null);
                        __roleShadow.transform.position = __position;
                        __asynSource.loadCompleteHandler += OnResourceLoadOK;
                        __asynSource.LoadRes(atckor.skillItemConfig.modelRes);

                        // Only the shadow is hidden here for enemy traps; the model is hidden when
                        // it loads.
                        if (atckor.sourceCamp != GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp)
                        {
                            __roleShadow.gameObject.SetActive(false);
                        }
                    }
                }

                public void OnTriggerred()
                {
                    // Does nothing before the model loads; the load handler calls this itself if
                    // the trap is already triggered by then.
                    if (__mainRole != null)
                    {
                        var atckor = __attackorManager.skillAttackorPool[__bindAttackorIndex] as TrapAttackor;
                        // Reveals an enemy trap and its shadow so the trigger can be seen.
                        if (atckor.sourceCamp != GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp)
                        {
                            __mainRole.gameObject.SetActive(true);
                            __roleShadow.gameObject.SetActive(true);
                        }

                        // The completion handler is attached only just before this one-shot
                        // animation, so the looping start/idle queue never reaches it.
                        __mainRole.skeletonAnimation.AnimationState.Complete += OnTriggeredPlayComplete;
                        __mainRole.Play(ON_TRIGGER_ANIMATION_NAME, false);
                        
                        // Spawns the trigger effects on the hit roles.
                        TerrainItemActorHelper.OnTrigger(__mainLogic, atckor);
                    }
                }

                /// <summary>
                /// Follows the same flow as OnTriggerred but plays the destroy animation and spawns
                /// no trigger effects.
                /// </summary>
                public void OnBreak()
                {
                    if (__mainRole != null)
                    {
                        var atckor = __attackorManager.skillAttackorPool[__bindAttackorIndex] as TrapAttackor;
                        if (atckor.sourceCamp != GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp)
                        {
                            __mainRole.gameObject.SetActive(true);
                            __roleShadow.gameObject.SetActive(true);
                        }
                        __mainRole.skeletonAnimation.AnimationState.Complete += OnTriggeredPlayComplete;
                        __mainRole.Play(ON_DESTROY_ANIMATION_NAME, false);
                    }
                }

                /// <summary>
                /// Spawns the remove effect at the trap's position unless removeEffectUrl is "-1".
                /// An armed (NORMAL) trap or a TIMER_BOMB item is cleared immediately; any other
                /// triggered or broken trap is left to its animation's completion handler.
                /// </summary>
                public void OnRemove()
                {

                    var atckor = __attackorManager.skillAttackorPool[__bindAttackorIndex] as TrapAttackor;
                    if (atckor != null)
                    {
                        if (atckor.skillItemConfig.removeEffectUrl != "-1")
                            AutoReleaseObject.Create(atckor.skillItemConfig.removeEffectUrl,
                                atckor.skillItemConfig.removeEffectKeepTime.toRoundFloat(), atckor.position);
                        if (atckor.state == TrapAttackor.State.NORMAL)
                            OnTriggeredPlayComplete(null);
                        else if (atckor.skillItemConfig.scriptType == (int)SkillAttackorManager.TerrainItemType.TIMER_BOMB)
                            OnTriggeredPlayComplete(null);
                    }
                }

            }
        }
    }
}
