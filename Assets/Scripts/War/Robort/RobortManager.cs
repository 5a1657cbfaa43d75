/*
 * Creates robots by type, attaches each to a player index and keeps them in a linked list. Each
 * robot stores its own list node in listHandle, so removal needs no search. Run ticks every robot
 * in insertion order, and Destroy drops them all.
 */
using System.Collections.Generic;
using Utils;

namespace War.Robort
{
    /// <summary>
    /// 机器人管理者
    /// </summary>
    /// <remarks>
    /// 通过<see cref="AddRobort"/>可以把某个玩家设置为机器人
    /// 第二个参数playerIndex转换成自动控制.
    ///
    /// <code>
    /// var robort = robortManager.AddRobort(RobortManager.RobertType.SIMPLE, 0, null);
    /// .....一些操作.....
    /// robortManager.RemoveRobort(robort);
    /// </code>
    ///
    /// 每次新建一个该玩法下的<see cref="WarLogic"/>的属性时，务必记得在OnDestroy中调用myWarLogic.
    /// robortManager.Destroy()来销毁由myWarLogic创建的机器人.
    /// </remarks>
    public class RobortManager
    {
        public enum RobertType
        {
            SIMPLE = 1,
        }

        private WarLogic __mainLogic;
        private LinkedList<Robort> __roborts;

        public RobortManager(WarLogic mainLogic)
        {
            __mainLogic = mainLogic;
            __roborts = new LinkedList<Robort>();
        }

        /// <summary>
        /// Unlinks the node saved in listHandle when the robot was added; only robots returned by
        /// AddRobort carry such a node.
        /// </summary>
        public void RemoveRobort(Robort robotNode)
        {
            var node = robotNode.listHandle as LinkedListNode<Robort>;
            __roborts.Remove(node);
        }

        /// <summary>
        /// Returns null for a type without a case, and then nothing is attached or added.
        /// </summary>
        public Robort AddRobort(RobertType type, int playerIndex, string parameters)
        {
            Robort ret = null;
            
            switch(type)
            {
                case RobertType.SIMPLE:
                    ret = new SimpleRobort(this, __mainLogic, parameters);
                    break;
            }

            if (ret != null)
            {
                ret.Attach(playerIndex);
                ret.listHandle = __roborts.AddLast(ret);
            }

            return ret;
        }

        public void Run(FFloat elapse)
        {
            // Next is read after the robot runs, and a removed LinkedListNode reports Next as
            // null, so removing the current robot from within its own Run ends this pass early.
            for (var currentNode = __roborts.First; currentNode != null; currentNode = currentNode.Next)
            {
                currentNode.Value.Run(elapse);
            }
        }

        public void Destroy()
        {
            __roborts.Clear();
        }
    }
}
