/*
 * Calls SneakShow(true) on the bound role when the buff starts and SneakShow(false) when it ends
 * or its time runs out.
 */
namespace War.BuffScript
{
    public class SneakShowScript : BuffScriptLogic
    {
        public override void OnStart(int index)
        {
 	         base.OnStart(index);
             __bindRole.SneakShow(true);
        }

        void __OnEnd()
        {
            __bindRole.SneakShow(false);
        }

        public override void OnEnd()
        {
 	         base.OnEnd();
             __OnEnd();
        }

        protected override void OnTimeEnd()
        {
 	         base.OnTimeEnd();
             __OnEnd();
        }
    }
}
