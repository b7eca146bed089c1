using it.dratefen.log;
using it.dratefen.fw.updater;

namespace it.dratefen.fw.updater
{
    public class FwUpdater
    {
        public event OnFwUpdateDownloadCompleteHandler OnFwUpdateDownloaded;

        private string url = "";
        private string bin_name = "";
        private FwUpdaterCheck checker = null;
        private FwUpdaterDownloader downloader = null;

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
            if (Check())
                downloader.Download(checker.DownloadUrl ?? url, OnFwUpdateDownloaded);
        }
    }
}
