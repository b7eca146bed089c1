/*
 * Starts the given URI with Process.Start and, when close is true, exits this process with code 0.
 */
using System;
using System.Diagnostics;

namespace it.dratefen.fw.updater
{
    public class ProcessStarter
    {
        public static void Open(String URI, Boolean close = false)
        {
            Process.Start(URI);
            if (close)
                Environment.Exit(0);
        }
    }
}
