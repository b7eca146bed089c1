/*
 * Holds application-wide state: the documents folder, loaded settings, the firmware base path, the
 * lazily created Discovery and the self-updater. Init sets up file logging in Documents, deletes
 * or zips .log files, applies the dialog title, culture and translations from Settings, and checks
 * for updates non-interactively. The updater events chain together: when a newer version exists
 * the user is asked, a confirmed download fires OnUpdateDownloaded, and that handler starts the
 * downloaded setup file.
 */
using it.dratefen.helpers;
using it.dratefen.lang;
using it.dratefen.log;
using it.dratefen.log.Drivers;
using it.dratefen.sdd;
using it.dratefen.ui.updater;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using ICSharpCode.SharpZipLib.Zip;

namespace it.dratefen.discovery.Classes
{
    static class Workspace
    {
        public static string Documents
        {
            get { return Path.Combine(HelperWorkspace.Folder(WorkspaceDirectory.MyDocuments), Constants.DOCUMENTS); }
        }

        /// <summary>
        /// Static initializers run on first use of Workspace, so settings are read from Documents
        /// before Init. Load returns null when settings.json deserializes to null.
        /// </summary>
        public static AppSettings Settings { get; private set; } = AppSettings.Load(Documents);
        public static string fullFwBasePath = System.IO.Path.Combine(HelperWorkspace.Folder(WorkspaceDirectory.MyDocuments), Constants.DOCUMENTS, Constants.BASE_FW_PATH);


        public static string Version
        {
            get { return HelperWorkspace.Version(Application.ResourceAssembly); }
        }

        private static Updater _updater = null;
        public static void Init()
        {
            Logs.Setup(new FileDriver(Documents), true);


            // Only files directly in Documents with a .log extension, in any letter case, are
            // examined, so the zip archives created below are never deleted by this loop.
            foreach (FileSystemInfo logFile in new DirectoryInfo(Documents).GetFileSystemInfos().Where(x => x.Extension.Equals(".log", StringComparison.OrdinalIgnoreCase)))
            {
                // cotrol of log dir size
                FileInfo fi = new FileInfo(logFile.FullName);
                // Replace removes every occurrence of the extension text, not only the final one,
                // so "a.log.log" becomes "a".
                string filename = fi.Name.Replace(fi.Extension, "");

                // Deletes files last written before now minus MaxRetentionLogDays; with 30 days, a
                // file last written 31 days ago falls before the cutoff.
                if (DateTime.Compare(fi.LastWriteTime, DateTime.Now.Subtract(TimeSpan.FromDays(Settings.MaxRetentionLogDays)).ToLocalTime()) < 0)
                {
                    logFile.Delete();
                    continue;
                }
                else if (fi.Length > Settings.MaxBytesLogSize)
                {
                    // Files larger than MaxBytesLogSize are zipped as name-HHmmss.zip and then
                    // deleted. Two rotations of the same log within one second would target the
                    // same zip name.
                    string separator = "-";
                    string zipName = filename + separator + (DateTime.Now.ToString("HHmmss")) + ".zip";
                    var zipFile = ZipFile.Create(System.IO.Path.Combine(Documents, zipName));
                    try
                    {
                        zipFile.BeginUpdate();
                        zipFile.Add(fi.FullName);
                        zipFile.CommitUpdate();
                    }
                    finally
                    {
                        // Close in finally releases the archive even when adding fails; in that
                        // case the exception propagates and the log file is not deleted.
                        zipFile.Close();
                    }

                    logFile.Delete();
                }
            }

            Logs.Info("INIT");

            HelperDialog.DialogTitle = Constants.DIALOGS_TITLE;

            HelperWorkspace.SetCulture(Settings.Lang);
            // The resource name follows the current thread culture, so a two-letter code "it"
            // loads Res.it.xml.
            i18n.Init(Assembly.GetExecutingAssembly(), string.Format("Res.{0}.xml", Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName));

            Logs.Info("LANG {0} FROM SETTINGS THREAD SET TO: {1}", Settings.Lang, Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);

            CheckUpdates(false);
        }

        private static Discovery _discovery = null;
        /// <summary>
        /// Created on first access and reused afterwards, so every scanner shares one Discovery and
        /// its DeviceDiscovered event.
        /// </summary>
        public static Discovery Discovery
        {
            get
            {
                if (_discovery == null)
                {
                    _discovery = new Discovery();
                }

                return _discovery;
            }
        }

        public static void CheckUpdates(bool interactive)
        {
            Logs.Info("CHECK UPDATE");
            // The updater and its two handlers are set up only once, so repeated checks do not
            // attach the handlers again.
            if (_updater == null)
            {
                _updater = new Updater("https://updates.example/Software/DISCOVERY/discovery_ver.xml", "/dsc/version_dots", "/dsc/url", "discovery_setup.exe", false);
                _updater.OnUpdateAvailable += OnUpdateAvailableHandler;

                _updater.OnUpdateDownloaded += OnUpdateDownloaded;
            }

            // The interactive flag comes back in the event args. Error and already-up-to-date
            // dialogs appear only when it is true; otherwise those outcomes are only logged.
            _updater.Check(interactive, new Version(Version));
        }

        private static void OnUpdateAvailableHandler(object sender, OnUpdateAvailableHandlerEventArgs e)
        {
            if (e.Available)
            {
                Logs.Info("CHECK UPDATE AVAILABLE");

                if (HelperDialog.YesNoDialog(L.T("Una nuova versione {0} è disponibile, procedere con l'installazione?", e.Version.ToString())))
                    _updater.Download();
            }
            else
            {
                if (e.Interactive)
                {
                    if (e.Error)
                    {
                        Logs.Info("CHECK UPDATE: NO CONNECTION");
                        HelperDialog.ErrorDialog(L.T("Errore durante la connessione al server degli aggiornamenti"));
                    }
                    else
                    {
                        Logs.Info("CHECK UPDATE: ALREADY UPDATED");
                        HelperDialog.InfoDialog(L.T("Si possiede già l'ultima versione disponibile"));
                    }
                }
                else
                {
                    Logs.Info("CHECK UPDATE NOT AVAILABLE");
                }
            }
        }

        private static void OnUpdateDownloaded(object sender, OnUpdateDownloadCompleteHandlerEventArgs e)
        {
            if (e.Error)
            {
                Logs.Info("CHECK UPDATE: SERVER ERROR");
                HelperDialog.ErrorDialog(L.T("Errore di connessione al server: {0}", e.Ex.Message));
            }
            else
            {
                Logs.Info("CHECK UPDATE: START");
                ProcessStarter.Open(e.Exe, true);
            }
        }

        #region Settings Class

        public class AppSettings
        {
            #region Properties

            public string Lang { get; set; } = "it";

            /// <summary>
            /// 1024*1024 = 1048576 bytes. With no setter, only this initializer gives it a value.
            /// </summary>
            public int MaxBytesLogSize { get; } = 1024*1024; // 1MB

            public int MaxRetentionLogDays { get; } = 30; // 30 days
            #endregion

            #region Json methods methods

            const string name = "settings.json";
            private string path;

            public AppSettings(string path)
            {
                this.path = path;
            }

            /// <summary>
            /// A missing file yields defaults bound to path. path is a private field and is not in
            /// the JSON, so it is restored after deserializing.
            /// </summary>
            public static AppSettings Load(string path)
            {
                string fullPath = System.IO.Path.Combine(path, name);
                if (System.IO.File.Exists(fullPath))
                {
                    var settings = Newtonsoft.Json.JsonConvert.DeserializeObject<AppSettings>(System.IO.File.ReadAllText(fullPath));
                    if (settings != null)
                        settings.path = path;
                    return settings;
                }

                return new AppSettings(path);
            }

            /// <summary>
            /// Writes into the folder that was given to Load or the constructor; the JSON holds the
            /// public properties, not the private path.
            /// </summary>
            public void Save()
            {
                string fullPath = System.IO.Path.Combine(path, name);
                string value = Newtonsoft.Json.JsonConvert.SerializeObject(this);
                System.IO.File.WriteAllText(fullPath, value);
            }

            #endregion
        }

        #endregion
    }
}
