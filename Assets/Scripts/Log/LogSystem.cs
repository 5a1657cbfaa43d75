/*
 * Holds one global log sink. Each new LogSystem replaces the static instance, and log calls are
 * forwarded to whatever ILogOpt is in currentLogger, doing nothing while that is null.
 */
namespace Log
{
    /// <summary>
    /// 日志系统
    /// </summary>
    public class LogSystem
    {
        /// <summary>
        /// 日志系统实例
        /// </summary>
        private static LogSystem sm_logSystem;
        public ILogOpt currentLogger;

        /// <summary>
        /// 获取日志系统实例
        /// </summary>
        public static LogSystem logSystem
        {
            get
            {
                return sm_logSystem;
            }
        }

        public LogSystem()
        {
            // The last constructed instance wins, and logSystem returns null until one exists.
            sm_logSystem = this;
        }

        /// <summary>
        /// 输出日志
        /// </summary>
        /// <param name="log"></param>
        public void PushLog(string log)
        {
            if (currentLogger != null)
                currentLogger.PushLog(log);
        }

        public void ClearLog()
        {
            if (currentLogger != null)
                currentLogger.ClearLog();
        }
    }
}
