/*
 * Modal progress form for the updater, whose layout and texts come from its resources. ShowForm
 * blocks until the form closes. Update marshals to the UI thread with Invoke and waits until the
 * bar and label have changed.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace it.dratefen.ui.updater
{
    public class Progress : System.Windows.Forms.Form
    {
        private delegate void OnUpdate(int Percent, string Message);

        private ProgressBar bar;
        private Label labelStatus;
        private IContainer components = null;

        public Progress()
        {
            InitializeComponent();
        }

        public void HideForm()
        {
            this.Hide();
        }

        public void ShowForm()
        {
            ShowDialog();
        }

        public void Update(int Percent, string Message)
        {
            if (labelStatus.InvokeRequired)
            {
                this.Invoke(new OnUpdate(this.Update), new object[] { Percent, Message });
            }
            else
            {
                // Percent must lie between the bar's Minimum and Maximum as set by the resources,
                // or the ProgressBar throws.
                bar.Value = Percent;
                labelStatus.Text = Message;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Progress));
            this.bar = new ProgressBar();
            this.labelStatus = new Label();
            this.SuspendLayout();
            // 
            // bar
            // 
            resources.ApplyResources(this.bar, "bar");
            this.bar.Name = "bar";
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // Progress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.bar);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
