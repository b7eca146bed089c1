/*
 * Downloads a firmware archive to a file, shows a modal Progress dialog during the transfer, then
 * extracts the firmware file through a worker and reports the outcome. Each Download overload
 * chooses the destination, stores the handler, wires the WebClient's completion and progress
 * events and starts an asynchronous download before blocking in ShowDialog. Completed either
 * reports the download error or starts an FwUpdateWorker running worker_DoWork, and
 * worker_RunWorkerCompleted closes the dialog and raises the stored handler. destFullPathName, bin
 * and downloaded are shared across these steps, so an instance handles one download at a time.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using it.dratefen.fw.classes;
using it.dratefen.helpers;

namespace it.dratefen.fw.updater
{
    public class FwUpdaterDownloader
    {

        string destFullPathName;
        string bin;

        Progress progress;
        WebClient webClient;

        public OnFwUpdateDownloadCompleteHandler downloaded;

        public FwUpdaterDownloader()
        {
            progress = new Progress();
            webClient = new WebClient();
        }

        /// <summary>
        /// With fileNameOnly the random name loses its own extension before .bin is added;
        /// otherwise the whole random name, extension included, is placed in the temp folder and
        /// .bin is appended after it.
        /// </summary>
        public static string getTempFileName(bool fileNameOnly = false)
        {
            if(fileNameOnly)
            {
                return Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + "." + Constants.FW_FILE_EXT;
            }
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "." + Constants.FW_FILE_EXT;
        }

        public void Download(string url, string destination, OnFwUpdateDownloadCompleteHandler handler)
        {
            // A destination without an extension is taken as a folder and gets a random .bin name
            // inside it; one with any extension, such as update.zip, is used as the file path.
            if (!Path.HasExtension(destination))
            {
                destFullPathName = Path.Combine(destination, getTempFileName(true));
            } else
            {
                destFullPathName = destination;
            }
            
            downloaded = handler;

            // Removing the handlers before adding them keeps each event subscribed once when the
            // same instance downloads again.
            webClient.DownloadFileCompleted -= Completed;
            webClient.DownloadProgressChanged -= ProgressChanged;
            webClient.DownloadFileCompleted += Completed;
            webClient.DownloadProgressChanged += ProgressChanged;
            webClient.DownloadFileAsync(new Uri(url), destFullPathName);

            // This call blocks until the dialog is closed, which worker_RunWorkerCompleted does at
            // the end of either path.
            progress.ShowDialog();
        }

        public void Download(string url, OnFwUpdateDownloadCompleteHandler handler)
        {
            destFullPathName = getTempFileName(false);

            downloaded = handler;

            webClient.DownloadFileCompleted -= Completed;
            webClient.DownloadProgressChanged -= ProgressChanged;
            webClient.DownloadFileCompleted += Completed;
            webClient.DownloadProgressChanged += ProgressChanged;
            webClient.DownloadFileAsync(new Uri(url), destFullPathName);

            progress.ShowDialog();
        }

        #region Utils

        /// <summary>
        /// Divides by 1024 until the value drops below 1024 and picks the matching unit,
        /// truncating: 1536000 gives 1500 and then 1, shown as 1 MB; a negative value, such as an
        /// unknown total of -1, is shown unchanged in B.
        /// </summary>
        string BytesToString(long size)
        {
            int i = 0;
            string[] units = { "B", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            while (size >= 1024)
            {
                ++i;
                size /= 1024;
            }
            return string.Format("{0} {1}", size, units[i]);
        }

        #endregion

        #region Download Progress

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Progress.Update moves the change onto the dialog's thread when called from another
            // thread.
            progress.Update(e.ProgressPercentage, string.Format("Download {0}%...{1}/{2}", e.ProgressPercentage, BytesToString(e.BytesReceived), BytesToString(e.TotalBytesToReceive)));
        }

        #endregion

        #region Complete

        void Completed(object sender, AsyncCompletedEventArgs e)
        {
            // The download error is passed as the first constructor argument, which is the result,
            // so worker_RunWorkerCompleted sees it in Result.
            if (e.Error != null)
            {
                // A failed or cancelled download is reported with its cause, and nothing is unzipped.
                worker_RunWorkerCompleted(this, new RunWorkerCompletedEventArgs(e.Error, null, false));
                return;
            }
            // Only reached after a successful download; the worker gets no progress handler and
            // useUI false.
            progress.Update(100, "UNZIP...");

            FwUpdateWorker worker = new FwUpdateWorker(worker_DoWork, null, worker_RunWorkerCompleted, false);
            worker.Run();
            
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                HelperFileZipper zip = new HelperFileZipper(destFullPathName);
                // Extracts into the folder holding the downloaded archive, passing the .bin
                // extension, and keeps the returned value for the completion event.
                bin = zip.UnzipFile(Path.GetDirectoryName(destFullPathName), "." + Constants.FW_FILE_EXT);
            }catch(Exception ex)
            {
                // The exception becomes the worker's result, which the completion handler turns
                // into Error and Ex.
                e.Result = ex;
            }
        }

        /// <summary>
        /// Shared end for both the failed download and the finished extraction.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progress.Close();

            if (downloaded != null)
            {
                // Error is true whenever Result holds something, and both failure paths put their
                // exception there; Bin is the field's current value, which a failed run does not
                // reset.
                downloaded(this, new OnFwUpdateDownloadCompleteHandlerEventArgs() { Error = e.Result != null, Ex = (Exception)e.Result, Bin = bin });
            }
        }

        #endregion
        
    }
}
