/*
 * Downloads the three most recent firmware images for CurrentDevice and CurrentProtocol and files
 * each one in a per-type, per-family folder under the workspace firmware path.
 * DownloadLatestFirmwares builds one URL per template and runs an FwUpdater for each. That
 * updater's download-complete event reaches OnFwUpdateDownloadComplete, which passes the binary to
 * MoveFwToGwProtocolBasedPath; that method asks GetFwPath for the destination. CurrentDevice must
 * be set first, because every URL and path is derived from it.
 */
using it.dratefen.fw.updater;
using it.dratefen.helpers;
using it.dratefen.discovery.Classes.Flex;
using it.dratefen.discovery.Classes.Scan;
using it.dratefen.log;
using it.dratefen.lang;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using static it.dratefen.discovery.Classes.Constants;

namespace it.dratefen.discovery.Classes
{
    public class FwManager
    {
        public ScannedDevice CurrentDevice { get; set; }
        public ProtocolId CurrentProtocol { get; set; }


        private FwUpdater downloader;

        /// <summary>
        /// The doubled braces in the interpolated string leave a literal {0} in each template,
        /// which string.Format later replaces with the family name.
        /// </summary>
        private static string[] RecentFirmwareURLs =
        {
            $"{BASE_DRATEFEN_FW_LINK}{{0}}{LATEST_FW_SUFFIX}",
            $"{BASE_DRATEFEN_FW_LINK}{{0}}{SECOND_TO_LAST_FW_SUFFIX}",
            $"{BASE_DRATEFEN_FW_LINK}{{0}}{THIRD_LAST_FW_SUFFIX}",
        };

        public FwManager(ScannedDevice dev, ProtocolId pid = ProtocolId.MODBUSTCP)
        {
            CurrentDevice = dev;
            CurrentProtocol = pid;
        }

        public (string, string) GetDefaultCredentials()
        {
            return ("admin", "admin");
        }

        #region File transfomation methods

        public void DownloadLatestFirmwares()
        {
            Logs.Info("DOWNLOAD LATEST FIRMWARES");

            var family = CurrentDevice.family;
            // First() throws InvalidOperationException when CurrentProtocol is not among
            // GwFlexProtocols. This call sits outside the try block, so the exception leaves the
            // method.
            var suffix = Protocols.GwFlexProtocols
                .Where(p => p.Id == CurrentProtocol)
                .First().Acronym;

            // A family "ABC" with acronym "P" becomes "ABC-P"; a null or empty acronym leaves the
            // family unchanged.
            family = family + (!string.IsNullOrEmpty(suffix) ? "-" + suffix : "");

            foreach (string RecentFirmwareURL in RecentFirmwareURLs)
            {
                var url = string.Format(RecentFirmwareURL, family).ToLower();
                // A new FwUpdater is created for each URL, so an exception for one template is
                // logged and the loop continues with the next one.
                try
                {
                    downloader = new FwUpdater(url, null);
                    downloader.OnFwUpdateDownloaded += OnFwUpdateDownloadComplete;
                    Logs.Info("Get firmware from: " + url);
                    downloader.Download();
                    downloader.OnFwUpdateDownloaded -= OnFwUpdateDownloadComplete;
                }
                catch (Exception ex)
                {
                    Logs.Error(ex.Message);
                    Logs.Error(string.Format("Malformed firmware url: {0}", url));
                }


            }

        }

        private void OnFwUpdateDownloadComplete(object sender, OnFwUpdateDownloadCompleteHandlerEventArgs e)
        {
            if (e.Error)
            {
                Logs.Error("DOWNLOAD FIRMWARE UPDATE: SERVER ERROR");
                HelperDialog.ErrorDialog(L.T("Errore di connessione al server: {0}", e.Ex.Message));
            }
            else
            {
                Logs.Info("DOWNLOAD FIRMWARE UPDATE: COMPLETED");
                MoveFwToGwProtocolBasedPath(e.Bin, CurrentProtocol);
            }
        }


        /// <summary>
        /// This is base on specific device/product protocol.
        /// </summary>
        public string GetFwPath(ProtocolId wpId = ProtocolId.MODBUSTCP)
        {
            var protName = Protocols.GetNameById(wpId).ToLower();
            // The destination is fullFwBasePath, then the folder listed for CurrentDevice.type
            // ("unknown" when that entry is null), then the family joined directly to the acronym
            // from GetAcronymById(wpId, true).
            var fullFwPath = System.IO.Path.Combine(Workspace.fullFwBasePath,
                CapabilityTypes.FolderPathList[CurrentDevice.type] ?? "unknown", CurrentDevice.family + (Protocols.GetAcronymById(wpId, true)));

            Logs.Info("Firmware path for protocol changing: {0}", fullFwPath);

            // File.Exists is false for a directory, so CreateDirectory runs on every call; it does
            // nothing when the folder already exists.
            if (!File.Exists(fullFwPath))
                Directory.CreateDirectory(fullFwPath);

            return fullFwPath;

        }

        public void MoveFwToGwProtocolBasedPath(string sourceFwPath, ProtocolId pid)
        {
            var destFwPath = GetFwPath(pid);
            string fwFileName = Path.GetFileName(sourceFwPath);

            try
            {
                // File.Move throws when the target file already exists. In that case the binary
                // stays where it was downloaded. Every move failure goes through the same catch.
                File.Move(sourceFwPath, Path.Combine(destFwPath, fwFileName));
            }
            catch (Exception e)
            {
                Logs.Debug(e.Message);
                Logs.Error(string.Format("FIRMWARE BIN FILE {0} ALREADY EXIST ON FOLDER: {1}", fwFileName, destFwPath));
                return;
            }


            Logs.Info(string.Format("FIRMWARE BIN FILE {0} SUCCESSFULLY MOVED TO FOLDER: {1}", fwFileName, destFwPath));
        }

        #endregion
    }
}
