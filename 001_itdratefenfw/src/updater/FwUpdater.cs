/*
 * Runs a firmware update in two steps: Check requests the configured URL through FwUpdaterCheck,
 * and each Download overload calls Check again and, only when it reports no error, passes the
 * check's DownloadUrl, or the original URL if that is null, to FwUpdaterDownloader with the
 * OnFwUpdateDownloaded subscribers.
 */
namespace it.dratefen.fw.updater
{
    public class FwUpdater
    {
        FwUpdaterCheck checker = null;
        FwUpdaterDownloader downloader = null;

        public event OnFwUpdateDownloadCompleteHandler OnFwUpdateDownloaded;

        private string url = "";
        private string bin_name = "";

        public FwUpdater(string url, string bin_name = null)
        {
            this.url = url;
            this.bin_name = bin_name;
            checker = new FwUpdaterCheck();
            downloader = new FwUpdaterDownloader();
        }

        public bool Check()
        {
            checker.Run(url);

            return !checker.Error;
        }

        public void Download()
        {
            // When the check fails nothing is downloaded and no event is raised.
            if (Check())
            {
                downloader.Download(checker.DownloadUrl ?? url, OnFwUpdateDownloaded);
            }
        }

        public void Download(string destPath)
        {
            if (Check())
            {
                downloader.Download(checker.DownloadUrl ?? url, destPath, OnFwUpdateDownloaded);
            }
        }

    }
}
