/*
 * A queue item that blocks the running thread for _waitTime seconds and then always reports
 * Success. Two are equal when their wait times match, so EnqueueOnce keeps one wait of each
 * length.
 */
namespace OBVOVO.EZVTransfer.Service
{
    class WaitAction : IAction
    {
        private int _waitTime;

        public WaitAction(int waitTime)
        {
            _waitTime = waitTime;
        }

        public ActionResult Run()
        {
            System.Threading.Thread.Sleep(_waitTime * 1000);

            return ActionResult.Success;
        }

        public override bool Equals(object obj)
        {
            WaitAction other = obj as WaitAction;
            return other != null && _waitTime == other._waitTime;         
        }
    }
}
