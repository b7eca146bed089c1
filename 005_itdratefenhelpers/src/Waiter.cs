/*
 * A small progress dialog. Defined mode shows a block bar starting at 0 with a status label;
 * Undefined mode shows a marquee and hides the label.
 */
using System.Windows.Forms;

namespace it.dratefen.helpers
{
    /// <summary>
    /// Has the same signature as Waiter.Update, so BeginInvoke can call Update back through it.
    /// </summary>
    internal delegate void DialogUpdate(int percent, string message = null);
    public enum WaiterMode
    {
        Undefined,
        Defined
    }

    //////////////////////////////////////////////////////////////////

    public partial class Waiter : Form
    {
        private WaiterMode _mode = WaiterMode.Undefined;

        public Waiter(WaiterMode mode)
        {
            InitializeComponent();
            _mode = mode;
            statusBar.Value = mode == WaiterMode.Defined ? 0 : 100;
            labelStatus.Visible = (mode == WaiterMode.Defined);
            statusBar.Style = mode == WaiterMode.Defined ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee;
        }

        public void Update(int percent, string message = null)
        {
            if (InvokeRequired)
            {
                // When called from another thread, the update is queued to the UI thread and this
                // call returns before it is applied.
                BeginInvoke(new DialogUpdate(Update), new object[] { percent, message });
                return;
            }

            if (message != null)
                labelStatus.Text = message;

            // A null message keeps the label text and a negative percent keeps the bar; otherwise
            // percent must lie within the bar's default range of 0..100.
            if (percent > -1)
                statusBar.Value = percent;
        }
    }
}
