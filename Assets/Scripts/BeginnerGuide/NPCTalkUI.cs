/*
 * Shows NPC dialogue as a typewriter effect. Each language id is looked up as a string and
 * revealed one character every showTimePerText seconds. A click while typing shows the whole line
 * and the more button. A click after that moves to the next id, and after the last id it calls the
 * end handler and hides the node.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PFUI;
using TMPro;

namespace BeginnerGuide
{
    public class NPCTalkUI : TUINode<NPCTalkUI>
    {
        public delegate void OnEndHandler();
        public const string RES_NAME = "UI/Teaching/Tteaching";

        public OnEndHandler handler = null;

        public TextMeshProUGUI uiTalkText;
        public GameObject uiMoreBtn;
        public float showTimePerText;
        /// <summary>
        /// Ids to show in order; the list needs at least one entry.
        /// </summary>
        private List< int> __languageInices=null;
        private int __currentArrayIndex = 0;
        private float __currentElapse = 0;
        /// <summary>
        /// Index of the next character to reveal. A value of -1 means the line is fully shown and
        /// Update does nothing.
        /// </summary>
        private int __currentIndex = -1;
        private string __showText = null;
        public static void ShowTalkUI(int languageId, OnEndHandler endHandler,bool isDelay=false)
        {
            List<int> languageIndices = new List<int>();
            languageIndices.Add(languageId);
            ShowTalkUI(languageIndices, endHandler, isDelay);
        }
        public static void ShowTalkUI(List<int> languageIndices, OnEndHandler endHandler,bool isDealy=false)
        {
            NPCTalkUI ret = UINodeSystem.instance.CreateUINode<NPCTalkUI>(NPCTalkUI.RES_NAME);
            ret.handler = endHandler;
            ret.__Init(languageIndices);
            ret.transform.SetParent(GameRoot.instance.uiRoot.GetChild(Logic.CommStaticVariable.Top_Hierarchy), false);
            if (isDealy)
            {
                ret.ShowUI(false);
                // The 0.5 second delay runs as a coroutine on GameRoot rather than on this node.
                GameRoot.instance.StartCoroutine(ret.__ShowUI());
            }
            else
                ret.ShowUI(true);
        }

        IEnumerator __ShowUI()
        {
            yield return new WaitForSeconds(0.5f);
            ShowUI(true);
        }

        void __Init(List<int> languageIndices)
        {
            if (__languageInices == null)
                __languageInices = new List<int>();
            else
                __languageInices.Clear();
            // Clears text left over from an earlier use of the node.
            uiTalkText.text = "";
            __languageInices.AddRange(languageIndices);
            __currentArrayIndex = 0;
            __ShowCurrentIndex();
        }
        void __ShowCurrentIndex()
        {
            __showText = GameRoot.instance.languageController.GetStringById(__languageInices[__currentArrayIndex]);

            __currentIndex = 0;
            // The first character appears one interval after the line starts, and the previous
            // line's text stays up until then.
            __currentElapse = showTimePerText;
            uiMoreBtn.SetActive(false);
        }
        public void OnBKClick()
        {
            if (__currentIndex != -1)//没有点击完成
            {
                __currentIndex = -1;
                uiTalkText.text = __showText;
                uiMoreBtn.SetActive(true);
            }
            else
            {
                // The handler runs before the node is hidden; the guide steps pass OnShowFinger
                // here.
                if (++__currentArrayIndex >= __languageInices.Count)
                {
                    if (handler != null)
                        handler();
                    ShowUI(false);
                }
                else
                    __ShowCurrentIndex();
            }

        }

        private void Update()
        {
            if (__currentIndex < 0)
                return;
            __currentElapse -= Time.deltaTime;
            if(__currentElapse<=0)
            {
                uiTalkText.text = __showText.Substring(0, __currentIndex + 1);
                // Adds the interval instead of resetting it, so leftover time carries over, yet at
                // most one character appears per frame. For example, "Hi" at 0.05 shows "H" at
                // 0.05s and "Hi" at 0.1s; index 2 then reaches the length and typing ends.
                __currentElapse += showTimePerText;
                if (++__currentIndex >= __showText.Length)
                {
                    __currentIndex = -1;
                    uiMoreBtn.SetActive(true);
                }
            }
        }
    }
}
