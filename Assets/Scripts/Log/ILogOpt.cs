/*
 * Declares how log text is appended and how the log is cleared.
 */
namespace Log
{
    public interface ILogOpt
    {
        void PushLog(string log);
        void ClearLog();
    }
}
