using it.dratefen.helpers;
using System.ComponentModel;

namespace it.dratefen.fw.updater
{
    public class FwUpdateWorker : HelperWorker
    {
        public FwUpdateWorker(DoWorkEventHandler DoFunction, ProgressChangedEventHandler UpdateFunction, RunWorkerCompletedEventHandler CompeteFunction, bool useUI = true) : base(DoFunction, UpdateFunction, CompeteFunction, useUI)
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
