/*
 * A progress window that hands itself to a caller-supplied action during construction, so that
 * action can start work and keep a reference for updates. Its update methods can be called from
 * any thread: a call made off the UI thread is re-sent synchronously through the Dispatcher and
 * runs again on the UI thread. UpdatePassword also returns the text entered in an input dialog to
 * the calling thread.
 */
using System;
using System.Windows;
using it.dratefen.helpers;
using it.dratefen.lang;

namespace it.dratefen.discovery.Forms;

/// <summary>
/// Interaction logic for Waiter.xaml
/// </summary>
public partial class Waiter : Window
{
	public Waiter(Action<Waiter> run)
	{
		this.InitializeComponent();

        // The action runs before the window is shown, so any work it starts must not wait on the
        // window being visible.
        run(this);
    }

    private delegate void DialogUpdate(int percent, string message = null);
    public void Update(int percent, string message = null)
    {
        if (!Dispatcher.CheckAccess())
        {
            Dispatcher.Invoke(new DialogUpdate(Update), percent, message);
            return;
        }

        if(message != null)
            this.label.Content = message;

        // A percent of -1 or below updates only the label. A null message updates only the bar.
        if(percent > -1)
            this.bar.Value = percent;
    }

    private delegate void DialogMessageUpdate(string message = null);
    public void UpdateMessage( string message = null)
    {
        if (!Dispatcher.CheckAccess())
        {
            Dispatcher.Invoke(new DialogMessageUpdate(UpdateMessage), message);
            return;
        }

        if (message != null)
            this.label.Content = message;
    }

    private delegate string DialogMessagePassword(string title);
    public string UpdatePassword(string title)
    {
        if (!Dispatcher.CheckAccess())
        {
            // Dispatcher.Invoke blocks the calling thread until the user closes the input dialog,
            // then passes the entered text back.
            return (string)Dispatcher.Invoke(new DialogMessagePassword(UpdatePassword), title);
        }

        return HelperDialog.InputDialog(null, L.T("{0} (Massimo 15 caratteri)", title), L.T("Inserire la password"));

    }

}
