/*
 * Checks a remote XML manifest for a newer program version and, on request, downloads the package
 * it names and unzips an executable from it. Updater is the public entry: Check runs UpdaterCheck
 * and raises OnUpdateAvailable with the comparison, and Download hands the URL from that check to
 * UpdaterDownloader. The downloader fetches asynchronously into a temp file behind a modal
 * Progress dialog. It then unzips on an UpdateWorker and raises the handler with the extracted
 * path or the exception. Check must run before Download, since the URL comes from the last check.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Xml;
using System.IO;

namespace it.dratefen.ui.updater
{
    /// <summary>
    /// Result of one check: Available is true only when Current is lower than Version, and Error
    /// mirrors the checker's flag.
    /// </summary>
    public class OnUpdateAvailableHandlerEventArgs : EventArgs
    {
        public bool Available { get; set; }
        public Version Current { get; set; }
        public Version Version { get; set; }
        public bool Interactive { get; set; }
        public bool Error { get; set; }

        public OnUpdateAvailableHandlerEventArgs()
        { }
    }

    public delegate void OnUpdateAvailableHandler(object sender, OnUpdateAvailableHandlerEventArgs e);

    /// <summary>
    /// Completion data: Exe is the unzipped file path, and Error is set when Ex holds an exception.
    /// </summary>
    public class OnUpdateDownloadCompleteHandlerEventArgs : EventArgs
    {
        public string Exe { get; set; }
        public bool Error { get; set; }
        public Exception Ex { get; set; }

        public OnUpdateDownloadCompleteHandlerEventArgs()
        { }
    }

    public delegate void OnUpdateDownloadCompleteHandler(object sender, OnUpdateDownloadCompleteHandlerEventArgs e);

    /// <summary>
    /// Keeps the parsed version and download URL of the last Run in its properties.
    /// </summary>
    internal class UpdaterCheck
    {
        public Version Version { get; set; }
        public bool Error { get; set; }
        public string Exe { get; set; }
        public string DownloadUrl { get; set; }
        private WebClient webClient = null;

        public UpdaterCheck()
        {
            webClient = new WebClient();
        }

        /// <summary>
        /// Any exception is swallowed and only sets Error: a network failure, bad XML, a missing
        /// node or an unparsable version. Properties not yet assigned when the failure happens keep
        /// their earlier values.
        /// </summary>
        public void Run(string url, string section_ver, string section_url, string exe_name, bool legacy = true)
        {
            try
            {
                Error = false;
                webClient.DownloadString(url);
                using XmlTextReader xmlReader = new XmlTextReader(url);
                // With DTD processing prohibited, a manifest that carries a document type
                // declaration fails to load and ends in the catch.
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlReader);
                string sver = xmlDoc.SelectSingleNode(section_ver).InnerText;
                DownloadUrl = xmlDoc.SelectSingleNode(section_url).InnerText;
                // A package named by a manifest read over https is fetched over https as well, so it cannot be swapped in transit.
                if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) && DownloadUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                    DownloadUrl = "https://" + DownloadUrl.Substring("http://".Length);
                if (legacy)
                {
                    Version = LegacyVersion(sver);
                }
                else
                {
                    Version = new Version(sver);
                }
                xmlReader.Close();
            } catch { 
                Error = true; 
            }
        }

        /// <summary>
        /// Takes the four characters after the first, one digit per component: "v1234" gives
        /// 1.2.3.4. A shorter string or a non-digit throws, and Run turns that into Error.
        /// </summary>
        private Version LegacyVersion(string data)
        {
            return new Version(
                Convert.ToInt32(data.Substring(1, 1)),
                Convert.ToInt32(data.Substring(2, 1)),
                Convert.ToInt32(data.Substring(3, 1)),
                Convert.ToInt32(data.Substring(4, 1))
            );

        }
    }

    /// <summary>
    /// Owns one Progress dialog and one WebClient for its lifetime. Each Download reuses them and
    /// overwrites the temp path and the handler.
    /// </summary>
    internal class UpdaterDownloader
    {
        private string temp = null;
        private string exe = null;
        private Progress progress = null;
        private WebClient webClient = null;
        private OnUpdateDownloadCompleteHandler downloaded = null;

        public UpdaterDownloader()
        {
            progress = new Progress();
            webClient = new WebClient();
        }

        /// <summary>
        /// A random name in the temp folder with ".exe" appended, independent of the package's own
        /// name.
        /// </summary>
        public static string getTempFileName()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + ".exe";
        }

        public void Download(string url, OnUpdateDownloadCompleteHandler handler)
        {
            temp = getTempFileName();
            downloaded = handler;
            // Removing the handlers before adding them keeps a repeated Download from subscribing
            // them twice and reporting every event twice.
            webClient.DownloadFileCompleted -= Completed;
            webClient.DownloadProgressChanged -= ProgressChanged;
            webClient.DownloadFileCompleted += Completed;
            webClient.DownloadProgressChanged += ProgressChanged;
            webClient.DownloadFileAsync(new Uri(url), temp);
            // ShowDialog blocks the caller, so Download returns only after
            // worker_RunWorkerCompleted has closed the dialog.
            progress.ShowDialog();
        }

        /// <summary>
        /// Divides by 1024 with integer division until the size is below 1024: 1536 gives "1 KB"
        /// and 5242880 gives "5 MB". A total of -1, reported when the size is unknown, prints "-1
        /// B".
        /// </summary>
        private string BytesToString(long size)
        {
            int i = 0;
            string[] SIZE_SUFFIX = { "B", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            while (size >= 1024)
            {
                i++;
                size = size / 1024;
            }
            return String.Format("{0} {1}", size, SIZE_SUFFIX[i]);
        }

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The percentage drives both the bar and the text; for example 524288 of 1048576 bytes
            // shows "Download 50%...512 KB/1 MB".
            progress.Update(e.ProgressPercentage, string.Format("Download {0}%...{1}/{2}", e.ProgressPercentage, BytesToString(e.BytesReceived), BytesToString(e.TotalBytesToReceive)));
        }

        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // A failed or cancelled download is reported with its cause, and nothing is unzipped.
                worker_RunWorkerCompleted(this, new RunWorkerCompletedEventArgs(e.Error, null, false));
                return;
            }
            progress.Update(100, "UNZIP...");
            // Extraction runs on an UpdateWorker whose completion handler is the same one used for
            // download errors.
            UpdateWorker worker = new UpdateWorker(worker_DoWork, null, worker_RunWorkerCompleted, false);
            worker.Run(null);
        }

        /// <summary>
        /// Extracts into the temp folder, keeps the path returned by UnzipFile in exe, then deletes
        /// the downloaded archive.
        /// </summary>
        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                helpers.HelperFileZipper zipper = new helpers.HelperFileZipper(temp);
                exe = zipper.UnzipFile(Path.GetTempPath(), ".exe");
                File.Delete(temp);
            }
            catch (Exception ex)
            {
                // The exception is stored in Result instead of being rethrown, so the completion
                // handler sees a non-null Result and reports Error.
                e.Result = ex;
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closing the dialog ends the modal wait inside Download.
            progress.Close();
            if (downloaded != null)
            {
                downloaded(this, new OnUpdateDownloadCompleteHandlerEventArgs()
                {
                    Error = (e.Result != null),
                    Ex = (Exception)e.Result,
                    Exe = exe
                });
            }
        }
    }

    /// <summary>
    /// Holds the manifest address, the XPath expressions for the version and URL nodes, and one
    /// checker and one downloader reused across calls.
    /// </summary>
    public class Updater
    {
        public event OnUpdateAvailableHandler OnUpdateAvailable;
        public event OnUpdateDownloadCompleteHandler OnUpdateDownloaded;

        private string url = "";
        private string section_ver = "";
        private string section_url = "";
        private string exe_name = "";
        private bool legacy_mode = true;
        private UpdaterCheck checker = null;
        private UpdaterDownloader downloader = null;

        public Updater(string url, string section_ver, string section_url, string exe_name, bool legacy = true)
        {
            this.url = url;
            this.section_ver = section_ver;
            this.section_url = section_url;
            this.exe_name = exe_name;
            this.legacy_mode = legacy;
            checker = new UpdaterCheck();
            downloader = new UpdaterDownloader();
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. If no version was ever parsed,
        /// checker.Version is null; Version.CompareTo(null) is positive, so Available is false.
        /// </summary>
        public void Check(bool interactive, System.Version version)
        {
            checker.Run(url, section_ver, section_url, exe_name, legacy_mode);
            if (OnUpdateAvailable != null)
            {
                OnUpdateAvailable(this, new OnUpdateAvailableHandlerEventArgs()
                {
                    Available = version.CompareTo(checker.Version) < 0,
                    Version = checker.Version,
                    Current = version,
                    Interactive = interactive,
                    Error = checker.Error
                });
            }
        }

        public void Download()
        {
            // Passes the delegate OnUpdateDownloaded holds at this moment, so handlers added later
            // are not told about this download. With none attached, completion is silent.
            downloader.Download(checker.DownloadUrl, OnUpdateDownloaded);
        }
    }
}
