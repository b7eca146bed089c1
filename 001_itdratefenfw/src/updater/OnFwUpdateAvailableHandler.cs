using System;

namespace it.dratefen.fw.updater
{
    public delegate void OnFwUpdateAvailableHandler(object sender, OnFwUpdateAvailableHandlerEventArgs e);

    public class OnFwUpdateAvailableHandlerEventArgs : EventArgs
    {
        public bool Available { get; set; }
        public Version Current { get; set; }
        public Version Version { get; set; }
        public bool Interactive { get; set; }
        public bool Error { get; set; }
    }
}
