/*
 * A HelperWorker whose ShowWaiter and HideWaiter bodies are empty, so calls to these hooks have no
 * visible effect while the downloader's Progress form stays open.
 */
using System.ComponentModel;
using it.dratefen.helpers;

namespace it.dratefen.ui.updater
{
    internal class UpdateWorker : HelperWorker
    {
        public UpdateWorker(DoWorkEventHandler DoFunction, ProgressChangedEventHandler UpdateFunction, RunWorkerCompletedEventHandler CompleteFunction, bool useUI = true) : base(DoFunction, UpdateFunction, CompleteFunction, useUI)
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
