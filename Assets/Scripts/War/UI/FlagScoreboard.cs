/*
 * Shows the scores and the remaining time for the capture-the-flag mode. Create loads a prefab
 * mirrored by camp. Start caches the timer node. OnInit subscribes to the mode's camp-win event
 * and the main logic's end-of-frame event. Each frame updates the countdown text, plays a
 * countdown sound once per second below a threshold, and blinks the text red during the last 30
 * seconds.
 */
using UnityEngine;
using TMPro;
using War.GameMode;

namespace War.UI
{
    public class FlagScoreboard : MonoBehaviour
    {
        public const string RES_NAME = "UI/War/FlagScoreboard02";
        public const string RES_REVERSE_NAME = "UI/War/FlagScoreboard01";

        public class TimeNode
        {
            public Animator uiTimeAnimator;
            public TextMeshProUGUI uiTimeLast;

            /// <summary>
            /// The Animator is read from the node itself and the text from its child at index 1, so
            /// the prefab hierarchy must keep that order.
            /// </summary>
            public void Fill(Transform timeNode)
            {
                uiTimeAnimator = timeNode.GetComponent<Animator>();
                uiTimeLast = timeNode.GetChild(1).GetComponent<TextMeshProUGUI>();
            }
        }

        public TextMeshProUGUI selfScore;
        public TextMeshProUGUI enemyScore;

        /// <summary>
        /// This is the remaining time in seconds at or below which the countdown sound starts.
        /// </summary>
        public float lastTimePlaySound;

        private TimeNode __timeNode;
        private TakeFlagGameMode __gameMode;
        /// <summary>
        /// -1 marks that no countdown sound has played yet. After a sound it holds the remaining
        /// time at which that sound played.
        /// </summary>
        private float __lastTime = -1f;

        public static FlagScoreboard Create(int camp)
        {
            // Camp 0 gets the "01" prefab and every other camp gets "02".
            var scoreboard = Instantiate<FlagScoreboard>(Resources.Load<FlagScoreboard>(camp == 0 ? RES_REVERSE_NAME : RES_NAME));
            // Passing false keeps the prefab's local layout under the popup layer, instead of
            // keeping its world position.
            scoreboard.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.PopUp_FirstHierarchy), false);
            return scoreboard;
        }

        private void Start()
        {
            __timeNode = new TimeNode();
            // Child 2 of the scoreboard must be the timer node. OnFrameChanged depends on this
            // having run, since it uses __timeNode.
            __timeNode.Fill(transform.GetChild(2));
        }

        public void OnInit()
        {
            var mainLogic = GameWarSystem.GetMainLogic();
            // The cast assumes the current mode is a TakeFlagGameMode. With any other mode,
            // __gameMode is null and the subscription fails.
            __gameMode = mainLogic.warGameMode as TakeFlagGameMode;
            __gameMode.campWinHandler += OnFlagCampWin;
            mainLogic.endFrameHandler += OnFrameChanged;
        }

        public void OnFlagCampWin(int camp, int score)
        {
            // The score goes to the self text when the winning camp is the local player's camp,
            // and to the enemy text otherwise.
            if (GameWarSystem.GetWarSystem().clientMode.clientPlayer.camp == camp)
            {
                selfScore.text = score.ToString();
            }
            else
            {
                enemyScore.text = score.ToString();
            }
        }

        private void OnFrameChanged(Utils.FFloat elapse)
        {
            var timeLast = __gameMode.timeLast.toRoundFloat();
            // For example, with a threshold of 10 a sound plays at 10.0. Nothing plays at 9.5
            // because less than one second has passed, and the next sound plays at 9.0.
            if (timeLast <= lastTimePlaySound && (__lastTime < 0f || __lastTime - timeLast >= 1f))
            {
                __lastTime = timeLast;
                Audio.AudioManager.instance.AddSoundEffect("audio.unity3d#countdown", false, null);
            }

            var timeUIText = GameUtils.GameTools.GetTimeText(timeLast);
            // The first character of the formatted time text is dropped before it is shown.
            __timeNode.uiTimeLast.text = timeUIText.Substring(1);
            if (timeLast < 30f)
            {
                // The fractional part of the remaining time sets the blink. For example, 12.3
                // gives red and 12.7 gives white. Above 30 seconds the color is not touched, so it
                // keeps whatever color it last had.
                if (timeLast % 1f < 0.4f)
                    __timeNode.uiTimeLast.color = new Color(1f, 0, 0);
                else
                    __timeNode.uiTimeLast.color = new Color(1f, 1f, 1f);
            }
        }
    }
}
