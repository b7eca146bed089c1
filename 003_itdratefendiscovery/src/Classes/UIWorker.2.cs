/*
 * Runs an action on a background worker while a modal Waiter dialog is shown, then reports any
 * exception in an error dialog. RunAsync creates the Waiter, whose callback starts a UIWorker with
 * useUI false. The work delegate stores a thrown exception in Result, and the completion delegate
 * closes the Waiter and shows the error.
 */
using System;
using it.dratefen.helpers;
using it.dratefen.lang;
using System.ComponentModel;
using it.dratefen.discovery.Forms;

namespace it.dratefen.discovery.Classes
{
    public class UIWorker : HelperWorker
    {
        /// <summary>
        /// Static, so overlapping RunAsync calls share one Waiter reference and each call
        /// overwrites it.
        /// </summary>
        private static Waiter waiter;

        public UIWorker(DoWorkEventHandler DoFunction, ProgressChangedEventHandler UpdateFunction, RunWorkerCompletedEventHandler CompleteFunction, bool useUI = true)
            : base(DoFunction, UpdateFunction, CompleteFunction, useUI)
        {
        }

        public override void HideWaiter()
        {

        }

        public override void ShowWaiter()
        {

        }

        public static void RunAsync(Action<Waiter> runner)
        {
            waiter = new Waiter((w) =>
            {
                new UIWorker((s, ev) => {
                    try
                    {
                        runner(waiter);
                    }
                    catch (Exception e)
                    {
                        ev.Result = e;
                    }
                }, null, (s, ev) =>
                {
                    waiter.Close();
                    if (ev.Result != null)
                        HelperDialog.ErrorDialog(string.Format(i18n.get("ERRORE: {0}"), (ev.Result as Exception).Message), ev.Result as System.Exception);
                }, false).Run(null);
            });

            waiter.ShowDialog();
        }
    }
}
