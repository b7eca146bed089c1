/*
 * Runs a caller's DoWork handler on a BackgroundWorker while showing progress. Progress appears
 * either in a modal Waiter dialog or, with useUI false, through the subclass's ShowWaiter and
 * HideWaiter. Run starts the work and then blocks in ShowDialog until the completion handler
 * closes the dialog. Every public method does nothing in the designer, where no worker is built.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace it.dratefen.helpers
{
    public abstract class HelperWorker
    {
        public abstract void ShowWaiter();
        public abstract void HideWaiter();
        private Boolean DesignMode()
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        private Waiter _waiter = null;
        private BackgroundWorker _worker = null;
        private Boolean _useui = true;

        /// <summary>
        /// CompleteFunction is added before the internal handler, so the caller's completion code
        /// runs while the dialog is still open.
        /// </summary>
        public HelperWorker(DoWorkEventHandler DoFunction, ProgressChangedEventHandler UpdateFunction, RunWorkerCompletedEventHandler CompleteFunction, Boolean useUI = true)
        {
            if (DesignMode()) return;

            _worker = new BackgroundWorker();
            _worker.WorkerSupportsCancellation = true;
            _worker.WorkerReportsProgress = true;
            _worker.DoWork += DoFunction;
            _worker.RunWorkerCompleted += CompleteFunction;
            _worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            if (UpdateFunction != null)
            {
                _worker.ProgressChanged += UpdateFunction;
            }

            _useui = useUI;

            if (_useui)
            {
                _waiter = new Waiter(WaiterMode.Undefined);
            }
        }

        public void Run(object pars = null)
        {
            if (DesignMode()) return;

            _worker.RunWorkerAsync(pars);
            if (_useui)
            {
                // ShowDialog blocks this call until worker_RunWorkerCompleted closes the dialog.
                _waiter.ShowDialog();
            }
            else
            {
                ShowWaiter();
            }
        }

        public void Cancel()
        {
            if (DesignMode()) return;

            // This only sets CancellationPending; DoFunction must check that flag and stop on its
            // own.
            _worker.CancelAsync();
         }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (DesignMode()) return;

            if (_useui)
            { 
                _waiter.Close();
                // A fresh dialog is ready for the next Run.
                _waiter = new Waiter(WaiterMode.Undefined);
            }
            else
            {
                HideWaiter();
            }
        }

        public void Update(string status)
        {
            if (DesignMode()) return;

            if (_useui)
            {
                // Waiter.Update marshals the change onto the UI thread, so this can be called from
                // inside DoFunction; a percent of -1 leaves the bar untouched.
                _waiter.Update(-1, status);
            }

            _worker.ReportProgress(-1, status);
        }

        public void Update(int percent, string status)
        {
            if (DesignMode()) return;   

            if (_useui)
            {
                _waiter.Update(percent, status);
            }

            _worker.ReportProgress(percent, status);
        }
    }
}
