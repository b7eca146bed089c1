/*
 * Progress window whose constructor passes itself to a caller-supplied action before returning, so
 * that action can start work that later reports back. Update, UpdateMessage and UpdatePassword can
 * be called from any thread. Off the UI thread, each calls itself again synchronously through the
 * Dispatcher with a matching delegate, so the caller blocks until the UI change is done and
 * UpdatePassword can return the entered text.
 */
using it.dratefen.discovery.Classes;
using it.dratefen.helpers;
using it.dratefen.lang;
using System;
using System.Windows;

namespace it.dratefen.discovery.Forms
{
    public partial class Waiter : Window
    {
        private delegate void DialogUpdate(int percent, string message = null);
        private delegate void DialogMessageUpdate(string message = null);
        private delegate string DialogMessagePassword(string title);

        public Waiter(Action<Waiter> run)
        {
            this.InitializeComponent();
            run.Invoke(this);
        }
        public void Update(Int32 percent, string message = null)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new DialogUpdate(this.Update), percent, message);
                return;
            }

            if (message != null)
            {
                this.label.Content = message;
            }
            // A negative percent such as -1 changes only the label, and a null message changes
            // only the bar.
            if (percent > -1)
            {
                this.bar.Value = percent;
            }
        }

        public void UpdateMessage(string message = null)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                this.Dispatcher.Invoke(new DialogMessageUpdate(this.UpdateMessage), message);
                return;
            }

            if (message != null)
            {
                this.label.Content = message;
            }
        }

        public string UpdatePassword(string title)
        {
            if (!this.Dispatcher.CheckAccess())
            {
                return (string)this.Dispatcher.Invoke(new DialogMessagePassword(this.UpdatePassword), title);
            }

            return HelperDialog.InputDialog(null, L.T("{0} (Massimo 15 caratteri)", title), L.T("Inserire la password"));
        }
    }
}
