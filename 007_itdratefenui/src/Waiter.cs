/*
 * A wait dialog with a progress bar and a status label that any thread can update. In Undefined
 * mode the bar is a marquee and the label is hidden; in Defined mode the bar is a block bar
 * starting at 0 and the label is shown.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace it.dratefen.ui
{
    /// <summary>
    /// Same signature as Waiter.Update, so a call can be re-posted to the form's thread.
    /// </summary>
    delegate void DialogUpdate(int percent, string message = null);

    public enum WaiterMode
    {
        Undefined,
        Defined,
    }

    public class Waiter : Form
    {
        private ProgressBar statusBar;
        private Label labelStatus;
        private WaiterMode _mode = WaiterMode.Undefined;
        private IContainer components = null;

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
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, so a worker thread never waits
                // on the UI.
                this.BeginInvoke(new DialogUpdate(Update), new object[] { percent, message });
            }
            else
            {
                if (message != null) { labelStatus.Text = message; }
                // A negative percent changes only the message. Values above the bar's default
                // Maximum of 100 throw.
                if (percent > -1) { statusBar.Value = percent; }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.statusBar = new ProgressBar();
            this.labelStatus = new Label();
            this.SuspendLayout();
            // 
            // statusBar
            // 
            this.statusBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.statusBar.Location = new Point(13, 34);
            this.statusBar.MarqueeAnimationSpeed = 10;
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new Size(414, 23);
            this.statusBar.Step = 1;
            this.statusBar.Style = ProgressBarStyle.Marquee;
            this.statusBar.TabIndex = 0;
            this.statusBar.Value = 100;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(10, 18);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(37, 13);
            this.labelStatus.TabIndex = 1;
            this.labelStatus.Text = "Status";
            // 
            // Waiter
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(439, 69);
            this.ControlBox = false;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.statusBar);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "Waiter";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Waiting...";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
