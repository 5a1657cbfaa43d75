/*
 * Shows battle event banners one at a time from a queue of typeConfigs indexes. Init subscribes to
 * the boss mode's events, each mapped to a fixed index: 0 flower timer, 1 double score, 3
 * forthcoming game end, 4 or 5 support for our or the enemy camp, 6 or 7 our or the enemy camp
 * reaching the score hint. PushNode queues an index once and, if the banner is hidden, shows it
 * and plays the first entry. PlayFirst sets the text and colour and starts "Show" with a keep
 * timer. Update plays "Hide" when that timer runs out, and OnHidePlayComplete then plays the next
 * queued item or hides the banner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using War;
using War.GameMode;
using Table;

namespace War.UI
{
    /// <summary>
    /// 战斗事件UI,用来提示那些数值超过某个数值时,弹出的一些战斗提示
    /// </summary>
    public class WarEventShowUI : MonoBehaviour
    {
        public const string RES_NAME = "UI/AniPreabs/zhanchangtishi/zhanchangtishi";
        /// <summary>
        /// One entry per event index: the language id of its text, the seconds it stays before
        /// hiding, and its text colour. typeConfigs needs an entry at every index that can be
        /// pushed.
        /// </summary>
        [System.Serializable]
        public class TypeConfig
        {
            public int languagteId;
            public float keepTime;
            public Color color;
        }

        public TypeConfig[] typeConfigs;

        public GameObject showObject;
        public TextMeshProUGUI uiText;

        private Animator __animator;
        private float __currentKeepTime;
        /// <summary>
        /// Set by the first score that reaches hintScore in either camp, so at most one victory
        /// hint is queued per instance.
        /// </summary>
        private bool isVictory = false;
        /// <summary>
        /// 80% of the boss mode's maxScore, truncated; maxScore 1000 gives 800. It stays 0 for
        /// other modes, which subscribe to no score events.
        /// </summary>
        private int hintScore;

        /// <summary>
        /// Both key and value are the event index. Because this is a SortedList, the lowest pending
        /// index plays first rather than the earliest arrival. An event repeated while still
        /// pending is queued only once.
        /// </summary>
        private SortedList<int, int> __currentEventItems;

        public static  WarEventShowUI Create()
        {
            WarEventShowUI wui =  Resources.Load<WarEventShowUI>(RES_NAME);
            wui = Object.Instantiate(wui);
            wui.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_ThirdHierarchy), false);
            return wui;
        }

        private void Awake()
        {
            __animator = gameObject.GetComponent<Animator>();
            isVictory = false;
            // -1 means no banner is being timed; Update counts down only from a non-negative
            // value.
            __currentKeepTime = -1.0f;
        }

        public void Init(WarGameMode mode)
        {
            BossGameMode bossMode = mode as BossGameMode;
            if(bossMode != null)
            {
                bossMode.flowerLastTimeStartHandler += OnFlowerStartBeginTime;
                bossMode.scoreExternalTimeHandler += OnDoubleScoreStart;

                bossMode.bossStartHandler += OnBossStart;
                bossMode.forthcomingGameEndHandler += OnFightEnd;

                bossMode.teamScoreChangedHandler += OnTeamScoreChanged;
                hintScore = (int)(bossMode.bossConfig.maxScore * 0.8f);
            }

            // The queue is created only here. Before Init, OnHidePlayComplete logs an error
            // instead of playing.
            __currentEventItems = new SortedList<int, int>();

            __currentKeepTime = -1.0f;
            showObject.SetActive(false);
        }

        private void OnFlowerStartBeginTime()
        {
            PushNode(0);
        }

        private void OnDoubleScoreStart()
        {
            PushNode(1);
        }

        private void OnFightStart()
        {
            PushNode(2);
        }

        private void OnFightEnd(int camp)
        {
            PushNode(3);
        }

        private void OnBossStart(int roleIndex,int camp)
        {
            if(GameRoot.instance.gamePlayer.warCamp == camp)
            {
                //我方支援者
                OnOurSupport();
            }
            else
            {
                OnEnemySupport();
            }
        }

        private void OnOurSupport()
        {
            PushNode(4);
        }

        private void OnEnemySupport()
        {
            PushNode(5);
        }

        private void OnTeamScoreChanged(int camp, int score)
        {
            // The first score at or above hintScore from either camp triggers this. All later
            // changes are ignored, including the other camp's.
            if (score < hintScore || isVictory)    //分数不够或者有一方已经胜利
                return;

            isVictory = true;

            if(GameRoot.instance.gamePlayer.warCamp == camp)
            {
                OnOurVictory();
            }
            else
            {
                OnEnemyVictory();
            }
        }

        private void OnOurVictory()
        {
            PushNode(6);
        }

        private void OnEnemyVictory()
        {
            PushNode(7);
        }

        private void PushNode(int index)
        {
            // Indexing typeConfigs here throws for an index without a config, before anything is
            // queued.
            TypeConfig config = typeConfigs[index];
            if(!__currentEventItems.ContainsKey(index))
                __currentEventItems.Add(index, index);

            // If the banner is already showing, the new index waits in the queue until
            // OnHidePlayComplete picks it up.
            if(!showObject.activeSelf)
            {
                showObject.SetActive(true);
                PlayFirst();
            }
        }

        public void OnHidePlayComplete()
        {
            if(__currentEventItems == null)
            {
                Debug.LogError("__currentEventItems 为空");
                return;
            }
            if (__currentEventItems.Count > 0)
            {
                PlayFirst();
            }
            else
                showObject.SetActive(false);
        }

        private void PlayFirst()
        {
            // Reading Keys[0] and then removing it dequeues the smallest pending index. The queue
            // must not be empty here, which both callers check or ensure.
            int typeIndex = __currentEventItems.Keys[0];
            __currentEventItems.RemoveAt(0);
            TypeConfig config = typeConfigs[typeIndex];
            // Only the flower timer text, index 0, is a format string; it is filled with the
            // flowerStartBeginTimeTip constant.
            if(typeIndex == 0)
                uiText.text = string.Format(GameRoot.instance.languageController.GetStringById(config.languagteId),
                    GameTableManager.instance.GetTable<ConstantTable>().constantConfig.flowerStartBeginTimeTip.toInt());
            else
                uiText.text = GameRoot.instance.languageController.GetStringById(config.languagteId);
            uiText.color = config.color;


            __animator.Play("Show");
            // keepTime counts from the moment "Show" is started.
            __currentKeepTime = config.keepTime;
        }

        private void Update()
        {
            if(__currentKeepTime >= 0)
            {
                __currentKeepTime -= Time.deltaTime;
                if(__currentKeepTime <= 0)
                {
                    // Resetting to -1 stops the countdown, so "Hide" plays once per item.
                    __currentKeepTime = -1.0f;
                    __animator.Play("Hide");
                }
            }
        }
    }
}
