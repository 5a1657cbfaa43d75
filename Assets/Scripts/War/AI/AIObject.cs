namespace War.AI
{
    /// <summary>
    /// 受AI控制的对象
    /// </summary>
    public class AIObject
    {
        /// <summary>
        /// -1 means no role is controlled, and AIManager.Run then does nothing.
        /// </summary>
        public int roleIndex;
    }
}
