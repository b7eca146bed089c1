using System;

namespace it.dratefen.fw.updater
{
    public delegate void OnFwUpdateDownloadCompleteHandler(object sender, OnFwUpdateDownloadCompleteHandlerEventArgs e);
    public class OnFwUpdateDownloadCompleteHandlerEventArgs : EventArgs
    {
        public string Bin { get; set; }
        public bool Error { get; set; }
        public Exception Ex { get; set; }
    }
}
