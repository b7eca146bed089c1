/*
 * Adapts HelperWorker for firmware updates: the constructor passes the work, progress and
 * completion handlers and the UI flag to the base, and both waiter overrides do nothing.
 */
using it.dratefen.helpers;
using System.ComponentModel;

namespace it.dratefen.fw.updater
{
    public class FwUpdateWorker : HelperWorker
    {
        public FwUpdateWorker(DoWorkEventHandler DoFunction, ProgressChangedEventHandler UpdateFunction, RunWorkerCompletedEventHandler CompleteFunction, bool useUI = true) : base(DoFunction, UpdateFunction, CompleteFunction, useUI)
        {
        }

        public override void HideWaiter()
        {
        }

        public override void ShowWaiter()
        {
        }
    }
}
