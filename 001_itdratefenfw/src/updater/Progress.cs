/*
 * A fixed, topmost tool window without control box, holding a progress bar and status label laid
 * out from resources. Update sets both, re-invoking itself on the form's thread when called from
 * another one; ShowForm and HideForm wrap ShowDialog and Hide.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace it.dratefen.fw.updater
{
    public class Progress : Form
    {
        private delegate void OnUpdate(int Percent, string Message);

        public Progress()
        {
            InitializeComponent();
        }

        public void HideForm()
        {
            base.Hide();
        }

        public void ShowForm()
        {
            ShowDialog();
        }

        /// <summary>
        /// Percent goes straight to bar.Value, so it must lie within the bar's Minimum and Maximum
        /// or the ProgressBar throws.
        /// </summary>
        public void Update(int Percent, string Message)
        {
            if (labelStatus.InvokeRequired)
            {
                OnUpdate d = new OnUpdate(this.Update);
                // Invoke waits until the form's thread has run this same method with the same
                // arguments.
                base.Invoke(d, new object[] { Percent, Message });
            }
            else
            {
                bar.Value = Percent;
                labelStatus.Text = Message;
            }
        }

        //
        // Dispose
        //
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Progress));
            this.bar = new System.Windows.Forms.ProgressBar();
            this.labelStatus = new System.Windows.Forms.Label();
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
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.bar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private IContainer components;
        private ProgressBar bar;
        private Label labelStatus;

    }
}
