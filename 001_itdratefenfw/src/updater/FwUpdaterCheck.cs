/*
 * Probes an update URL: Run downloads the string at that URL and discards it, logging the message
 * and setting Error if the request throws.
 */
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

        WebClient webClient = null;

        public FwUpdaterCheck()
        {
            webClient = new WebClient();
        }

        public void Run(string url)
        {
            try
            {
                // Error is reset at each call, so it reflects only the latest Run.
                Error = false;
                webClient.DownloadString(url);
            }
            catch (Exception ex)
            {
                Error = true;
                Logs.Error(ex.Message);
            }
        }
    }
}
