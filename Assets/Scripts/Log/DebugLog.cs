/*
 * Forwards log text to the Unity console and clears the developer console on request.
 */
using UnityEngine;

namespace Log
{
    /// <summary>
    /// 使用unity控制台输出日志
    /// </summary>
    public class DebugLog : ILogOpt
    {
        public void PushLog(string log)
        {
            Debug.Log(log);
        }

        public void ClearLog()
        {
            Debug.ClearDeveloperConsole();
        }
    }
}
