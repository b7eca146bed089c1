/*
 * Static wrappers around WinForms modal dialogs: message boxes titled with the shared DialogTitle,
 * a text input form built in code, and folder, open and save pickers. InfoDialog, ErrorDialog,
 * WarningDialog and InputDialog set the public static DialogOpened flag while their dialog is up;
 * YesNoDialog and the pickers leave it alone. ErrorDialog and WarningDialog pass an optional
 * exception to Logs.Error once the box is closed. Each method blocks the caller until the user
 * dismisses the dialog, and the input and picker methods return null on cancel.
 */
using it.dratefen.log;
using System;
using System.IO;
using System.Windows.Forms;

namespace it.dratefen.helpers
{
    public class HelperDialog
    {
        public static string DialogTitle { get; set; }

        /// <summary>
        /// This is a plain static bool with no locking; it is set true just before a dialog is
        /// shown and false after it closes.
        /// </summary>
        public static bool DialogOpened = false;
        public static void InfoDialog(string message)
        {
            DialogOpened = true;
            MessageBox.Show(message,
                DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogOpened = false;
        }
        public static void ErrorDialog(string message, Exception ex = null)
        {
            DialogOpened = true;
            MessageBox.Show(message,
                DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            DialogOpened = false;
            // Logging runs only after the user closes the box, so the log entry waits on the user.
            if (ex != null)
            {
                Logs.Error(ex);
            }
        }
        public static void WarningDialog(string message, Exception ex = null)
        {
            DialogOpened = true;
            MessageBox.Show(message,
                DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            DialogOpened = false;
            if (ex != null)
            {
                Logs.Error(ex);
            }
        }
        /// <summary>
        /// Returns true only for Yes, and never touches DialogOpened.
        /// </summary>
        public static bool YesNoDialog(string message)
        {
            DialogResult dialogResult = MessageBox.Show(message, DialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return dialogResult == DialogResult.Yes;
        }

        public static string InputDialog(string text, string textcaption, string caption)
        {
            // The using declaration disposes the form when the method returns, which happens after
            // textBox.Text has been read, so the returned text is still available.
            DialogOpened = true;
            using Form prompt = new Form()
            {
                FormBorderStyle = FormBorderStyle.FixedDialog,
                ControlBox = false,
                ShowIcon = false,
                ShowInTaskbar = false,
                Width = 455,
                Height = 150,
                Text = caption,
                StartPosition = FormStartPosition.CenterScreen,
            };
            Label textLabel = new Label() { Left = 25, Top = 30, Text = textcaption, Width = 300 };
            TextBox textBox = new TextBox() { Left = 25, Top = 50, Width = 400, Text = text };
            Button confirmation = new Button() { Text = "Ok", Left = 215, Width = 100, Top = 85 };
            Button cancel = new Button() { Text = "Cancel", Left = 325, Width = 100, Top = 85 };
            // Each button sets DialogResult before closing, so ShowDialog sees OK or Cancel.
            // AcceptButton makes Enter act as Ok.
            confirmation.Click += (sender, e) => { prompt.DialogResult = DialogResult.OK; prompt.Close(); };
            cancel.Click += (sender, e) => { prompt.DialogResult = DialogResult.Cancel; prompt.Close(); };
            prompt.Controls.Add(textBox);
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(cancel);
            prompt.Controls.Add(textLabel);
            prompt.AcceptButton = confirmation;

            // Any result other than OK returns null, and both branches clear DialogOpened before
            // returning.
            DialogResult dialogResult = prompt.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                DialogOpened = false;
                return textBox.Text;
            } else
            {
                DialogOpened = false;
                return null;
            }
        }

        public static string SelectFolder(string start)
        {
            using (var ofd = new FolderBrowserDialog())
            {
                ofd.SelectedPath = start;

                DialogResult result = ofd.ShowDialog();

                // An OK result with a blank path is treated as cancel.
                if (result == DialogResult.OK && !string.IsNullOrWhiteSpace(ofd.SelectedPath))
                {
                    return ofd.SelectedPath;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the full path of the chosen file, or null on cancel. filter takes
        /// OpenFileDialog's "Label|*.ext" pattern.
        /// </summary>
        public static string OpenFile(string filter, string start = null)
        {
            OpenFileDialog ofd = new OpenFileDialog() { Filter = filter };
            ofd.InitialDirectory = start;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                return ofd.FileName;
            }
            else
                return null;
        }

        public static string SaveAs(string filter, string start, string path)
        {
            SaveFileDialog ofd = new SaveFileDialog() { Filter = filter };
            // If path names an existing folder the dialog opens there, otherwise at start; path is
            // also proposed as the file name.
            ofd.InitialDirectory = Directory.Exists(path) ? path : start;
            ofd.FileName = path;
            if (ofd.ShowDialog() == DialogResult.OK)
                return ofd.FileName;
            else
                return null;
        }
    }
}
