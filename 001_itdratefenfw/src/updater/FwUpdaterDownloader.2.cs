using it.dratefen.helpers;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace it.dratefen.fw.updater
{
    public class FwUpdaterDownloader
    {
        private string temp = null;
        private string bin = null;
        private Progress progress = null;
        private WebClient webClient = null;
        public OnFwUpdateDownloadCompleteHandler downloaded = null;

        public FwUpdaterDownloader()
        {
            progress = new Progress();
            webClient = new WebClient();
        }
        public static string getTempFileName()
        {
            return Path.GetTempFileName() + ".bin";
        }

        public void Download(string url, string destination, OnFwUpdateDownloadCompleteHandler handler)
        {
            downloaded = handler;

            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
            webClient.DownloadFileAsync(new Uri(url), destination);
            progress.ShowDialog(); //show dialog to make this dancing progress bar modal
        }

        public void Download(string url, OnFwUpdateDownloadCompleteHandler handler)
        {
            temp = getTempFileName();
            downloaded = handler;

            webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(Completed);
            webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
            webClient.DownloadFileAsync(new Uri(url), temp);
            progress.ShowDialog(); //show dialog to make this dancing progress bar modal
        }

        private string BytesToString(long size)
        {
            int counter = 0;
            string[] units = { "B", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };

            while (size >= 1024)
            {
                counter++;
                size /= 1024;
            }

            return string.Format("{0} {1}", size, units[counter]);
        }

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progress.Update(e.ProgressPercentage, string.Format("Download {0}%...{1}/{2}", e.ProgressPercentage, BytesToString(e.BytesReceived), BytesToString(e.TotalBytesToReceive)));
        }

        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            progress.Update(100, "UNZIP...");

            FwUpdateWorker worker = new FwUpdateWorker(worker_DoWork, null, worker_RunWorkerCompleted, false);
            worker.Run(null);
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                HelperFileZipper helperZipper = new HelperFileZipper(temp);
                bin = helperZipper.UnzipFile(Path.GetTempPath(), ".bin");
            }
            catch (Exception EX)
            {
                e.Result = EX;
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progress.Close();

            if (downloaded != null)
            {
                downloaded(this, new OnFwUpdateDownloadCompleteHandlerEventArgs()
                {
                    Error = (e.Result != null),
                    Ex = (Exception)e.Result,
                    Bin = bin
                });
            }
        }
    }
}
