using System.ComponentModel;
using it.dratefen.helpers;

namespace it.dratefen.ui.updater
{
    internal class UpdateWorker : HelperWorker
    {
        public UpdateWorker(DoWorkEventHandler DoFunction, ProgressChangedEventHandler UpdateFunction, RunWorkerCompletedEventHandler CompeteFunction, bool useUI = true) : base(DoFunction, UpdateFunction, CompeteFunction, useUI)
        {
        }

        public override void HideWaiter()
        {
            // Nothing
        }

        public override void ShowWaiter()
        {
            // Nothing
        }
    }
}
