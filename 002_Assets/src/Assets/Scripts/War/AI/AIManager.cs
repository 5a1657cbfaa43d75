using Utils;

namespace War.AI
{
    /// <summary>
    /// AI管理：按配置驱动一个角色
    /// </summary>
    public class AIManager
    {
        /// <summary>
        /// 受AI控制的对象
        /// </summary>
        public AIObject aiObject { get; private set; }

        /// <summary>
        /// 加载AI配置
        /// </summary>
        /// <param name="roleIndex">控制的角色（-1 暂无）</param>
        public void LoadConfig(string aiConfigName, int roleIndex, WarLogic mainLogic)
        {
            aiObject = new AIObject();
            aiObject.roleIndex = roleIndex;
        }

        public void Run(FFloat elapse)
        {
        }
    }
}
