/*
 * Starts a process for the given file or URI and, if close is true, exits the application with
 * code 0 right after.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace it.dratefen.ui.updater
{
    public class ProcessStarter
    {
        public static void Open(string URI, bool close = false)
        {
            Process.Start(URI);
            if(close) Environment.Exit(0);
        }
    }
}
