/*
 * Downloads firmware images for a scanned device and files them into a per-device, per-protocol
 * folder under the workspace firmware base path. DownloadLatestFirmwares builds a lowercase name
 * from the device family, adding the protocol acronym for Flex devices. It fills that name into
 * each of the three URL templates and runs one FwUpdater per URL. The completion handler moves the
 * downloaded file, through GetFwPath, into the folder for CurrentProtocol. CurrentProtocol and
 * CurrentFwName must therefore already describe the download in progress when that handler fires.
 */
using it.dratefen.discovery.Classes.Flex;
using it.dratefen.discovery.Classes.Scan;
using it.dratefen.fw.updater;
using it.dratefen.helpers;
using it.dratefen.lang;
using it.dratefen.log;
using System;
using System.IO;
using System.Linq;

namespace it.dratefen.discovery.Classes
{
    public class FwManager
    {
        /// <summary>
        /// Format templates whose {0} slot takes the device name, ordered latest, second-to-last,
        /// third-last.
        /// </summary>
        static string[] RecentFirmwareURLs = new string[] 
        {
            Constants.BASE_DRATEFEN_FW_LINK + "{0}" + Constants.LATEST_FW_SUFFIX,
            Constants.BASE_DRATEFEN_FW_LINK + "{0}" + Constants.SECOND_TO_LAST_FW_SUFFIX,
            Constants.BASE_DRATEFEN_FW_LINK + "{0}" + Constants.THIRD_LAST_FW_SUFFIX
        };

        /// <summary>
        /// Replaced by a new instance for each URL tried.
        /// </summary>
        FwUpdater downloader;

        public ScannedDevice CurrentDevice { get; set; }
        public ProtocolId CurrentProtocol { get; set; }
        public string CurrentFwName { get; set; } = string.Empty;

        /// <summary>
        /// Starts on the protocol the device reports as working; the second constructor overrides
        /// it.
        /// </summary>
        public FwManager(ScannedDevice dev)
        {
            CurrentDevice = dev;
            CurrentProtocol = dev.WorkingFlexProtocol;
        }

        public FwManager(ScannedDevice dev, ProtocolId pid) : this(dev)
        {
            CurrentProtocol = pid;
        }

        public (string, string) GetDefaultCredentials()
        {
            return ("admin", "admin");
        }

        /// <summary>
        /// All three URLs are tried in turn, whether or not an earlier one succeeded. A failure on
        /// one is logged and the loop moves on. For a Flex device, CurrentProtocol is switched to
        /// destProtId first, so the completion handler files the image under that protocol.
        /// </summary>
        public void DownloadLatestFirmwares(ProtocolId destProtId = ProtocolId.MODBUSTCP)
        {
            Logs.Info(string.Format("DOWNLOAD LATEST FIRMWARES FOR {0}", CurrentDevice.name));
            string name = CurrentDevice.family;
            if (CurrentDevice.IsFlex)
            {
                if (destProtId != CurrentProtocol) 
                {
                    CurrentProtocol = destProtId;
                }

                // First throws if no GwFlexProtocols entry has destProtId, and this line sits
                // outside the try. Example: family "ABC" with acronym "XY" gives "ABC-XY",
                // lowercased to "abc-xy" when filled into a template.
                string protocolName = Protocols.GwFlexProtocols.Where(p => p.Id == destProtId).First().Acronym;
                name = string.IsNullOrEmpty(protocolName) ? name : name + "-" + protocolName;
            }

            foreach (var url in RecentFirmwareURLs)
            {
                var formattedUrl = string.Format(url, name).ToLower();

                try
                {
                    downloader = new FwUpdater(formattedUrl, null);
                    // Attached before Download and detached right after it returns, so only events
                    // raised while Download runs reach the handler.
                    downloader.OnFwUpdateDownloaded += OnFwUpdateDownloadComplete;

                    // Stored before downloading because the completion handler derives the saved
                    // ".bin" name from it.
                    CurrentFwName = HelperHttp.GetFileNameFromUrl(formattedUrl,
                        "dat");

                    Logs.Info("Get firmware from: " + formattedUrl);
                    downloader.Download();
                    downloader.OnFwUpdateDownloaded -= OnFwUpdateDownloadComplete;
                }
                catch (Exception e)
                {
                    Logs.Error(e.Message);
                    Logs.Error(String.Format("Malformed firmware url: {0}", formattedUrl));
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
                Logs.Info("DOWNLOAD FIRMWARE UPDATE BIN FILE: COMPLETED");
                // The saved file keeps CurrentFwName's base name, with its extension swapped for
                // ".bin".
                MoveFwToGwProtocolBasedPath(e.Bin, CurrentProtocol, Path.GetFileNameWithoutExtension(CurrentFwName) + ".bin");
            }
        }

        public string GetFwPath()
        {
            return GetFwPath(CurrentProtocol);
        }

        /// <summary>
        /// The folder is the base path, then the folder mapped to the device type ("unknown" when
        /// that entry is null), then family plus protocol acronym.
        /// </summary>
        public string GetFwPath(ProtocolId wpId)
        {
            var familyNameWithProtocol = Protocols.GetNameById(wpId).ToLower();
            var folderPath = Path.Combine(
                Workspace.fullFwBasePath,
                CapabilityTypes.FolderPathList[CurrentDevice.type] ?? "unknown",
                CurrentDevice.family + Protocols.GetAcronymById(wpId, true));

            Logs.Info("Firmware downloading path: {0}", folderPath);

            if (!File.Exists(folderPath))
            {
                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder already exists.
                Directory.CreateDirectory(folderPath);
            }

            return folderPath;
        }

        /// <summary>
        /// An empty newName keeps the source file's own name.
        /// </summary>
        public void MoveFwToGwProtocolBasedPath(string sourceFwPath, ProtocolId pid, string newName = "")
        {
            var destFwPath = GetFwPath(pid);

            var fileName = string.IsNullOrEmpty(newName) ? Path.GetFileName(sourceFwPath) : newName;
            try 
            {
                // File.Move throws when the target already exists. Every exception here is logged
                // as a duplicate, and the method returns without the success log.
                File.Move(sourceFwPath, Path.Combine(destFwPath, fileName)); 
            }
            catch (Exception e)
            {
                Logs.Debug(e.Message);
                Logs.Error("FIRMWARE BIN FILE {0} ALREADY EXIST ON FOLDER: {1}", fileName, destFwPath);
                return;
            }
            Logs.Info("FIRMWARE BIN FILE {0} SUCCESSFULLY MOVED TO FOLDER: {1}", fileName, destFwPath);
        }
    }
}
