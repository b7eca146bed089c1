/*
 * Defines the arguments and delegate that report a finished firmware download: the extracted bin,
 * an error flag and its exception.
 */
using System;

namespace it.dratefen.fw.updater
{
    public class OnFwUpdateDownloadCompleteHandlerEventArgs : EventArgs
    {
        public string Bin { get; set; }
        public bool Error { get; set; }
        public Exception Ex { get; set; }
    }

    public delegate void OnFwUpdateDownloadCompleteHandler(object sender, OnFwUpdateDownloadCompleteHandlerEventArgs e);
}
