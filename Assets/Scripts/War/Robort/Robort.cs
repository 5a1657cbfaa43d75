/*
 * Base for automatic player control. A robot is attached to one player index, with -1 meaning
 * detached, and Run calls the subclass's __Run only while it is attached.
 */
namespace War.Robort
{
    using Utils;

    /// <summary>
    /// 抽象机器人
    /// </summary>
    public abstract class Robort
    {
        /// <summary>
        /// Holds the LinkedListNode that RobortManager stores here, so RemoveRobort can unlink the
        /// robot without searching.
        /// </summary>
        public object listHandle;

        protected int __attachPlayerIndex;
        protected RobortManager __owner;
        protected WarLogic __mainLogic;

        public Robort(RobortManager owner, WarLogic mainLogic)
        {
            __owner = owner;
            __mainLogic = mainLogic;
            __attachPlayerIndex = -1;
        }

        public virtual void Attach(int playerIndex)
        {
            __attachPlayerIndex = playerIndex;
        }

        public virtual void UnAttach()
        {
            __attachPlayerIndex = -1;
        }

        protected abstract void __Run(FFloat elapse);

        public void Run(FFloat elapse)
        {
            if (__attachPlayerIndex == -1)
            {
                return; 
            }

            __Run(elapse);
        }
    }
}
