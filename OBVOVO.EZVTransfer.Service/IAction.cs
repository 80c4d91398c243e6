/*
 * Outcome codes and the one-method contract for work items run by the worker.
 */
namespace OBVOVO.EZVTransfer.Service
{
    enum ActionResult
    {
        Success,
        Retry,
        Abort
    }

    interface IAction
    {
        ActionResult Run();
    }
}
