using System;
using System.Net;
using it.dratefen.log;

namespace it.dratefen.fw.updater
{
    public class FwUpdaterCheck
    {
        public Version Version { get; set; }
        public bool Error { get; set; }
        public string Bin { get; set; }
        public string DownloadUrl { get; set; }

        private WebClient webClient = null;

        public FwUpdaterCheck()
        {
            webClient = new WebClient();
        }

        public void Run(string url)
        {
            try
            {
                Error = false;
                string configuration = webClient.DownloadString(url);
            }
            catch (Exception EX)
            {
                Error = true;
                Logs.Error(EX.Message, null);
            }
        }
    }
}
