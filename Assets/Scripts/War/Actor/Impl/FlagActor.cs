/*
 * Presents a capturable flag point made of a red and a blue Spine flower, a ring of orbiting
 * sprite markers, a range disc, a fill UI and a shadow. The constructor builds everything hidden,
 * and OnShow(true) picks a flower and starts the visuals. The OnOwner callbacks then update the
 * shared __ownerCamp and __currentPercent fields, the flower animation, each sprite's flags and
 * the UI fill. A Runner component on the root object calls Run every frame, which moves occupying
 * sprites around the circle. OnShow(false) picks the exit animation from the stored capture state.
 */
using UnityEngine;
using GameUtils;
using Common;
using War.UI;
using TMPro;

namespace War
{
    namespace Actor
    {
        namespace Impl
        {
            public class FlagActor : IFlagActor
            {
                public const string FLOWER_INIT_ANIM = "F_0_chuxian_001";
                public const string FLOWER_IDLE_ANIM = "F_0_atstand_001";
                public const string FLOWER_BEGIN_OCCUPY_ANIM = "F_0_atstand_002";
                public const string FLOWER_OCCUPY_COMPLETE_ANIM = "F_0_huachuxian_001";
                public const string FLOWER_OCCUPY_COMPLETE_IDLE_ANIM = "F_0_huaatstand_001";
                public const string FLOWER_OCCUPY_COMPLETE_DIE_ANIM = "F_0_huadie_001";
                public const string FLOWER_UNOCCUPY_DIE_ANIM = "F_0_die_001";
                
                public const string SPRITE_INIT_ANIM = "F_0_chuxian_001";
                public const string SPRITE_IDLE_ANIM_F = "F_0_atstand_001";
                public const string SPRITE_IDLE_ANIM_B = "B_0_atstand_001";
                public const string SPRITE_OCCUPY_ANIM_F = "F_0_atstand_002";
                public const string SPRITE_OCCUPY_ANIM_B = "B_0_atstand_002";
                public const string SPRITE_OCCUPY_COMPLETE_ANIM = "F_0_huanhuxiaoshi_001";
                public const string SPRITE_UN_OCCUPY_DIE_ANIM = "F_0_xiaoshi_001";
                

                /// <summary>
                /// Orbit radius of the sprites around __poistion in world units; it also sizes the
                /// range disc.
                /// </summary>
                float __radius;
                /// <summary>
                /// Orbit angular speed in radians per second, converted from the degrees passed to
                /// the constructor.
                /// </summary>
                float __moveSpeed;
                Vector3 __poistion;
                Sprite[] __sprites;
                protected SpineRole __redFlowerRole;
                protected SpineRole __blueflowerRole;
                int __ownerIndex;
                /// <summary>
                /// Camp that owns or is capturing the flag; -1 means no owner, which OnShow treats
                /// as a fresh appearance.
                /// </summary>
                int __ownerCamp;
                /// <summary>
                /// Capture progress in percent as last reported; OnOwnerCampChanged forces it to
                /// 100, and OnShow(false) reads it.
                /// </summary>
                int __currentPercent;
                Runner __runner;
                /// <summary>
                /// The flower chosen in OnShow. Every OnOwner method and OnMultiplyCampInFlower
                /// plays on it, so OnShow(true) must have run while unowned before any of them.
                /// </summary>
                protected SpineRole __currentSpineRole;
                WarFlowerUI __flowerUI;
                GameObject __flowerRange;
                ShadowPlane __shadowPlane;
                GameObject flowerActor;
                /// <summary>
                /// Loads each prefab once, instantiates both flowers, and instantiates the sprite
                /// prefab once per entry of initRotates; a null initRotates gives no sprites. Every
                /// object starts inactive and becomes visible only through OnShow or OnReset.
                /// </summary>
                public FlagActor(Vector3 position, int ownerIndex, float radius, string redFlowerPrefab, string blueFlowerPrefab, string spritePrefab, float[] initRotates, float moveSpeed)
                {
                    __ownerIndex        = ownerIndex;
                    __radius            = radius;
                    __poistion          = position;
                    
                    // moveSpeed arrives in degrees per second; for example, 90 becomes about 1.571
                    // rad/s.
                    __moveSpeed         = moveSpeed * Mathf.Deg2Rad;

                    __ownerCamp = -1;
                    __currentPercent = 0;

                    GameObject goTemp = GameTools.GetResource<GameObject>(redFlowerPrefab);
                    goTemp = Object.Instantiate<GameObject>(goTemp);
                    __redFlowerRole = goTemp.AddComponent<SpineRole>();
                    __redFlowerRole.transform.position = position;
                    __redFlowerRole.gameObject.SetActive(false);

                    goTemp = GameTools.GetResource<GameObject>(blueFlowerPrefab);
                    goTemp = Object.Instantiate<GameObject>(goTemp);
                    __blueflowerRole    = goTemp.AddComponent<SpineRole>();
                    __blueflowerRole.transform.position = position;
                    __blueflowerRole.gameObject.SetActive(false);

                    flowerActor = new GameObject("flowerActor");
                    __runner = flowerActor.AddComponent<Runner>();
                    __runner.owner = this;
                    flowerActor.transform.position = position;

                    // Parenting the flowers to the root lets SetPosition move them together with
                    // the sprites and the range disc.
                    __redFlowerRole.transform.SetParent(flowerActor.transform);
                    __blueflowerRole.transform.SetParent(flowerActor.transform);

                    goTemp = GameTools.GetResource<GameObject>(spritePrefab);

                    Sprite sp;
                    GameObject goInstance;
                    var rotateCount = initRotates != null ? initRotates.Length : 0;

                    __sprites = new Sprite[rotateCount];
                    for (var i = 0; i < rotateCount; ++i)
                    {
                        sp = __sprites[i] = new Sprite();
                        goInstance = Object.Instantiate<GameObject>(goTemp);
                        sp.transform = goInstance.transform;
                        sp.spineRole = goInstance.AddComponent<SpineRole>();
                        // Places each sprite at its initial angle on the circle without turning
                        // its Spine role, since isRotate defaults to false.
                        sp.SetRotate(initRotates[i] * Mathf.Deg2Rad, this);
                        sp.transform.SetParent(flowerActor.transform);
                        goInstance.SetActive(false);
                    }

                    __flowerRange = Resources.Load<GameObject>("Others/FlowerRange");
                    __flowerRange = Object.Instantiate<GameObject>(__flowerRange);
                    __flowerRange.transform.SetParent(flowerActor.transform, false);
                    // The disc scale is radius × 0.2 on x and z, so radius 5 gives scale 1 and
                    // radius 10 gives 2.
                    __flowerRange.transform.localScale = new Vector3(__radius * 0.2f, 1, __radius * 0.2f);
                    __flowerRange.transform.localPosition = new Vector3(0, 0.1f, 0);
                    __flowerRange.gameObject.SetActive(false);

                    __flowerUI = Resources.Load<WarFlowerUI>("UI/War/FlowerUI");
                    __flowerUI = Object.Instantiate<WarFlowerUI>(__flowerUI);
                    // The UI sits under the main UI hierarchy rather than the flag root, so it
                    // tracks the flag through attachPosition, 3 units above the flag.
                    __flowerUI.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Main_Hierarchy).transform, false);
                    __flowerUI.attachPosition = position + new Vector3(0, 3);
                    __flowerUI.gameObject.SetActive(false);

                    // Registers the UI and the root, which carries the flowers, sprites and disc,
                    // in the client mode's gameEndDestroyObjects list.
                    GameWarSystem.GetWarSystem().clientMode.gameEndDestroyObjects.Add(__flowerUI.gameObject);
                    GameWarSystem.GetWarSystem().clientMode.gameEndDestroyObjects.Add(flowerActor);
                }

             
               
                /// <summary>
                /// Moves the root (and with it the flowers, sprites and disc), the UI anchor, and
                /// the shadow if it has been created yet.
                /// </summary>
                public void SetPosition(Vector3 position)
                {
                    __poistion = position;
                    flowerActor.transform.position = __poistion;
                    __flowerUI.attachPosition = position + new Vector3(0, 3);
                    if (__shadowPlane != null)
                        __shadowPlane.transform.position = __poistion;
                }

                

                /// <summary>
                /// Point on the orbit circle for an angle in radians, on the XZ plane with z
                /// negated. For example, rotateRad = π/2 gives (x, z − radius), so rising angles
                /// run clockwise seen from above.
                /// </summary>
                Vector3 GetPosition(float rotateRad)
                {
                    var ret = __poistion;
                    ret.x += Mathf.Cos(rotateRad) * __radius;
                    ret.z += -Mathf.Sin(rotateRad) * __radius;
                    return ret;
                }

                /// <summary>
                /// Clears ownership and progress, then shows the disc and an empty UI fill; flower
                /// and sprite animations are left unchanged.
                /// </summary>
                public void OnReset()
                {
                    __ownerCamp = -1;
                    __currentPercent = 0;
                    __flowerRange.gameObject.SetActive(true);

                    __flowerUI.OnFill(true, 0);
                    __flowerUI.gameObject.SetActive(true);
                }

                public void OnShow(bool isShow)
                {
                    // The shadow is created lazily on the first call, whether showing or hiding,
                    // and registered for end-of-game cleanup.
                    if(__shadowPlane == null)
                    {
                        __shadowPlane = ShadowPlane.Create("Others/Shadow", null);
                        __shadowPlane.transform.position = __poistion;
                        GameWarSystem.GetWarSystem().clientMode.gameEndDestroyObjects.Add(__shadowPlane.gameObject);
                    }
                    __shadowPlane.gameObject.SetActive(isShow);
                    if (isShow)
                    {
                        if(__ownerCamp == -1)
                        {
                            // The blue flower is used when __ownerIndex equals the client player's
                            // camp; otherwise the red one is used.
                            __currentSpineRole = __ownerIndex == GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp ? __blueflowerRole : __redFlowerRole;
                            __currentSpineRole.gameObject.SetActive(true);
                            var animations = new System.Collections.Generic.List<string>();
                            animations.Add(FLOWER_OCCUPY_COMPLETE_ANIM);
                            animations.Add(FLOWER_OCCUPY_COMPLETE_IDLE_ANIM);
                            __currentSpineRole.PlayQueue(animations, true);

                            var spritesCount = __sprites.Length;
                            for(var i = 0; i < spritesCount; ++i)
                                __sprites[i].OnShow();

                            
                            __flowerRange.gameObject.SetActive(true);

                             __flowerUI.gameObject.SetActive(true);
                             __flowerUI.Reset();
                        }
                        else
                        {
                            // With an owner already set, only the flower idle restarts; the
                            // sprites and UI keep their state.
                            __currentSpineRole.Play(FLOWER_OCCUPY_COMPLETE_IDLE_ANIM, true);
                        }
                    }
                    else
                    {
                        // __currentSpineRole is still null if the flag was never shown; in that
                        // case only the disc and UI are hidden.
                        if (__currentSpineRole != null)
                        {
                            // An unowned or partly captured flag plays FLOWER_UNOCCUPY_DIE_ANIM
                            // and takes its sprites down. A flag at 100 or more plays
                            // FLOWER_OCCUPY_COMPLETE_DIE_ANIM and leaves the sprites alone.
                            if (__ownerCamp == -1 || __currentPercent < 100)
                            {
                                __currentSpineRole.ForcePlay(FLOWER_UNOCCUPY_DIE_ANIM, false);
                                var spritesCount = __sprites.Length;
                                for (var i = 0; i < spritesCount; ++i)
                                    __sprites[i].OnHide();
                            }
                            else
                                __currentSpineRole.ForcePlay(FLOWER_OCCUPY_COMPLETE_DIE_ANIM, false);

                            
                        }
                        
                        __flowerRange.gameObject.SetActive(false);
                        __flowerUI.gameObject.SetActive(false);
                    }
                }

                /// <summary>
                /// While capture progresses, every sprite is set to occupying, and its direction
                /// depends on whether the capturing camp is the client player's. The UI fills to
                /// percent × 0.01, so 45 gives 0.45.
                /// </summary>
                public void OnOwnerPercentAdd(int ownerCamp, int percent)
                {
                    __ownerCamp = ownerCamp;
                    __currentPercent = percent;
                    __currentSpineRole.Play(FLOWER_OCCUPY_COMPLETE_IDLE_ANIM, true);
                    var isSelf = __ownerCamp == GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp;
                    var spritesCount = __sprites.Length;
                    for (var i = 0; i < spritesCount; ++i)
                        __sprites[i].BeginOccupy(isSelf);
                    __flowerUI.OnFill(isSelf, (float)percent * 0.01f);
                    
                }

                /// <summary>
                /// When progress falls, each sprite stops orbiting and returns to idle; the fill is
                /// computed the same way as in OnOwnerPercentAdd.
                /// </summary>
                public void OnOwnerPercentSub(int ownerCamp, int percent)
                {
                    __ownerCamp = ownerCamp;
                    __currentPercent = percent;
                    __currentSpineRole.Play(FLOWER_OCCUPY_COMPLETE_IDLE_ANIM, true);
                    var spritesCount = __sprites.Length;
                    for (var i = 0; i < spritesCount; ++i)
                        __sprites[i].BreakOccupy();
                    __flowerUI.OnFill(__ownerCamp == GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp, (float)percent * 0.01f);
                }

                /// <summary>
                /// Handles a contested flag: stops the sprites like OnOwnerPercentSub but leaves
                /// __ownerCamp, __currentPercent and the UI fill untouched.
                /// </summary>
                public void OnMultiplyCampInFlower()
                {
                    __currentSpineRole.Play(FLOWER_OCCUPY_COMPLETE_IDLE_ANIM, true);
                    var spritesCount = __sprites.Length;
                    for (var i = 0; i < spritesCount; ++i)
                        __sprites[i].BreakOccupy();
                }

                /// <summary>
                /// Forcing percent to 100 makes a later OnShow(false) play the completed die
                /// animation. The sprites play their completion animation, and the UI and disc are
                /// hidden.
                /// </summary>
                public void OnOwnerCampChanged(int ownerCamp)
                {
                    __ownerCamp = ownerCamp;
                    __currentPercent = 100;
                    var animations = new System.Collections.Generic.List<string>();
                    animations.Add(FLOWER_OCCUPY_COMPLETE_ANIM);
                    animations.Add(FLOWER_OCCUPY_COMPLETE_IDLE_ANIM);
                    __currentSpineRole.PlayQueue(animations, true);
                    var spritesCount = __sprites.Length;
                    for (var i = 0; i < spritesCount; ++i)
                        __sprites[i].EndOccupy();

                    __flowerUI.gameObject.SetActive(false);
                    __flowerRange.gameObject.SetActive(false);
                }

                /// <summary>
                /// Receives each frame's delta time from Runner.Update; only sprites with the
                /// occupying bit set move.
                /// </summary>
                void Run(float elapse)
                {
                    var spritesCount = __sprites.Length;
                    for (var i = 0; i < spritesCount; ++i)
                        __sprites[i].Run(elapse, this);
                }

                

                public void SetScore(int score)
                {
                    __flowerUI.score.text = score.ToString();
                }

                /// <summary>
                /// MonoBehaviour on the root that forwards Update to its FlagActor; the null check
                /// skips frames while owner is unset.
                /// </summary>
                public class Runner : MonoBehaviour
                {
                    public FlagActor owner;
                    void Update()
                    {
                        if (owner != null)
                            owner.Run(Time.deltaTime);
                    }
                }

                /// <summary>
                /// One orbiting marker. Bit 0x01 of __flag means it is occupying and moves in Run.
                /// Bit 0x02 means the occupying camp is the client player's, which reverses the
                /// direction.
                /// </summary>
                public class Sprite
                {
                    public Transform transform;
                    public SpineRole spineRole;
                    
                    float __currentRotate;
                    int __flag;
                    ShadowPlane __shadowPlane;
                    public Sprite()
                    {
                        __flag = 0;
                        __currentRotate = 0;
                        
                    }

                    /// <summary>
                    /// Stores the angle and moves the marker onto the circle. With isRotate set,
                    /// spineRole.Rotate receives the new position before the transform moves there,
                    /// so the role faces its travel direction.
                    /// </summary>
                    public void SetRotate(float rotate, FlagActor owner, bool isRotate = false)
                    {
                        __currentRotate = rotate;
                        Vector3 position = owner.GetPosition(rotate);
                        if (isRotate)
                            spineRole.Rotate(position);
                        transform.position = position;
                    }

                    public void OnShow()
                    {
                        if (!spineRole.gameObject.activeSelf)
                            spineRole.gameObject.SetActive(true);
                        var animations = new System.Collections.Generic.List<string>();
                        animations.Add(SPRITE_INIT_ANIM);
                        // A facing index above 1 selects the F animation and any other index
                        // selects B; BreakOccupy and Run use the same rule.
                        animations.Add(spineRole.currentRotateIndex > 1 ? SPRITE_IDLE_ANIM_F : SPRITE_IDLE_ANIM_B);
                        spineRole.PlayQueue(animations, true);
                        // Creates one shadow per sprite, parented to its Spine role. OnHide and
                        // EndOccupy use it, so they rely on OnShow having run first.
                        if (__shadowPlane == null)
                            __shadowPlane = ShadowPlane.Create("Others/Shadow", spineRole.transform);
                        __shadowPlane.gameObject.SetActive(true);
                        // Showing clears both bits, so a fresh sprite stays still until
                        // BeginOccupy.
                        __flag = 0;
                    }

                    public void OnHide()
                    {
                        spineRole.ForcePlay(SPRITE_UN_OCCUPY_DIE_ANIM, false);
                        __shadowPlane.gameObject.SetActive(false);
                        __flag = 0;
                    }

                    public void BeginOccupy(bool isSelf)
                    {
                        // Sets the occupying bit and picks the direction; calling it again while
                        // occupying only updates the direction bit.
                        __flag |= 0x01;
                        if (isSelf)
                            __flag |= 0x02;
                        else
                            __flag &= ~0x02;
                    }

                    public void BreakOccupy()
                    {
                        spineRole.Play(spineRole.currentRotateIndex > 1 ? SPRITE_IDLE_ANIM_F : SPRITE_IDLE_ANIM_B, true);
                        // Clears only the occupying bit; the direction bit stays until the next
                        // BeginOccupy, OnShow or OnHide.
                        __flag &= ~0x01;
                    }

                    public void EndOccupy()
                    {
                        spineRole.ForcePlay(SPRITE_OCCUPY_COMPLETE_ANIM, false);
                        __shadowPlane.gameObject.SetActive(false);
                        __flag &= ~0x01;
                    }

                    /// <summary>
                    /// The angle advances by speed × elapse, negated for the client player's camp;
                    /// 1.571 rad/s over 0.02 s moves about 0.031 rad. The occupy animation is
                    /// requested every frame so it follows the facing the turn produced.
                    /// </summary>
                    public void Run(float elapse, FlagActor owner)
                    {
                        if ((__flag & 0x01) != 0)
                        {
                            var speed = owner.__moveSpeed;
                            if ((__flag & 0x2) != 0)
                                speed = -speed;
                            SetRotate(__currentRotate + speed * elapse, owner, true);
                            spineRole.Play(spineRole.currentRotateIndex > 1 ? SPRITE_OCCUPY_ANIM_F : SPRITE_OCCUPY_ANIM_B, true);
                        }
                    }

                }
            }
        }
    }
}
