/*
 * Shows log lines in a UI Text on a debug window loaded from resources. Create instantiates the
 * window under a parent and subscribes it to Unity's log callback, and OnDestroy removes that
 * subscription.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Log
{
    /// <summary>
    /// 文本显示日志
    /// </summary>
    public class TextLog :MonoBehaviour, ILogOpt
    {
        public Text uiLog;

        public static TextLog Create(Transform parent)
        {
            TextLog prefab = Resources.Load<TextLog>("Others/DebugWindow");
            prefab = GameObject.Instantiate(prefab);
            prefab.transform.SetParent(parent,false);
            Application.logMessageReceived += prefab.HandleLog;
            return prefab;
        }

        private void OnDestroy()
        {
            Application.logMessageReceived -= HandleLog;
        }

        private void HandleLog(string logString, string stackTrace, LogType type)
        {
            // Only errors, asserts and exceptions are shown, each with its stack trace, while
            // plain logs and warnings are dropped.
            if (type != LogType.Log && type != LogType.Warning)
                PushLog(logString + " " + stackTrace);
        }

        public void PushLog(string log)
        {
            uiLog.text += log + "\n";
        }

        public void ClearLog()
        {
            uiLog.text = "";
        }
    }
}
