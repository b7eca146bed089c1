using System.Diagnostics;

namespace it.dratefen.fw.updater
{
    public class ProcessStarter
    {
        public static void Open(string URI, bool close = false)
        {
            Process.Start(URI);
            if (close) System.Environment.Exit(0);
        }
    }
}
