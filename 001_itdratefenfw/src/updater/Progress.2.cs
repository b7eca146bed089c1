using System;
using System.Windows.Forms;

namespace it.dratefen.fw.updater
{
    public partial class Progress : Form
    {
        public Progress()
        {
            InitializeComponent();
        }

        public void HideForm()
        {
            Hide();
        }

        public void ShowForm()
        {
            ShowDialog();
        }

        public void Update(int Percent, string Message)
        {
            if (labelStatus.InvokeRequired)
            {
                OnUpdate d = new OnUpdate(Update);
                this.Invoke(d, new object[] { Percent, Message });
            }
            else
            {
                bar.Value = Percent;
                labelStatus.Text = Message;
            }
        }
    }
}
