/*
 * Holds application-wide state: the documents folder, the firmware base path, the loaded settings,
 * and a lazily created Discovery shared by the scanners. Init must run at startup. It sets up file
 * logging, deletes or zips old log files, applies the language from settings and loads the
 * matching string resources, then starts a silent update check. Update checking runs through one
 * Updater, whose handlers ask before downloading and then launch the downloaded installer.
 */
using it.dratefen.helpers;
using it.dratefen.log;
using it.dratefen.log.Drivers;
using it.dratefen.sdd;
using it.dratefen.ui.updater;
using Newtonsoft.Json;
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
        /// <summary>
        /// The application's folder under the user's Documents, recomputed on each read.
        /// </summary>
        public static string Documents => Path.Combine(HelperWorkspace.Folder(WorkspaceDirectory.Documents), Constants.DOCUMENTS);

        /// <summary>
        /// Loaded once, when the class is first used; defaults apply when no settings file exists.
        /// </summary>
        public static AppSettings Settings { get; private set; } = AppSettings.Load(Documents);
        public static string Version => HelperWorkspace.Version(Application.ResourceAssembly);

        /// <summary>
        /// FwManager files firmware downloads under this folder.
        /// </summary>
        public static string fullFwBasePath = Path.Combine(HelperWorkspace.Folder(WorkspaceDirectory.Documents), Constants.DOCUMENTS, Constants.BASE_FW_PATH);

        private static Updater _updater = null;

        public static Discovery Discovery
        {
            get
            {
                // Created on first access and reused afterwards.
                _discovery ??= new Discovery();
                return _discovery;
            }
        }
        private static Discovery _discovery = null;

        public static void Init()
        {
            Logs.Setup(new FileDriver(Documents), true);
            // Only files with the ".log" extension, in any letter case, are considered.
            var previousLogs = new DirectoryInfo(Documents)
                        .GetFileSystemInfos()
                        .Where(x => x.Extension.Equals(".log", StringComparison.OrdinalIgnoreCase));
            foreach (var current in previousLogs)
            {
                var logFile = new FileInfo(current.FullName);
                var lastModified = logFile.LastWriteTime;
                var toDeleteDate = DateTime.Now;
                // With the default 30 days, a file last written 31 days ago is deleted and
                // skipped. A file written yesterday goes on to the size check.
                toDeleteDate = toDeleteDate.Subtract(TimeSpan.FromDays(Settings.MaxRetentionLogDays));
                if (DateTime.Compare(lastModified, toDeleteDate.ToLocalTime()) < 0)
                {
                    current.Delete();
                    continue;
                }

                // Files over MaxBytesLogSize, 1048576 bytes by default, are zipped as
                // name-HHmmss.zip in Documents and the original is then deleted. For example,
                // "app.log" at 14:05:09 becomes "app-140509.zip".
                if (logFile.Length > Settings.MaxBytesLogSize)
                {
                    var logName = logFile.Name.Replace(logFile.Extension, "");
                    var zipName = logName + "-" + DateTime.Now.ToString("HHmmss") + ".zip";
                    var fullZipName = Path.Combine(Documents,zipName);
                    var zip = ZipFile.Create(fullZipName);
                    try
                    {
                        zip.BeginUpdate();
                        zip.Add(logFile.FullName);
                        zip.CommitUpdate();
                    }
                    finally
                    {
                        // Closed in finally so the zip file is released even if adding fails. The
                        // log is deleted only after the commit succeeds.
                        zip.Close();
                    }
                    current.Delete();
                }
            }

            Logs.Info("INIT");
            HelperDialog.DialogTitle = Constants.TITLE;
            HelperWorkspace.SetCulture(Settings.Lang);
            // The resource name uses the current thread culture's two-letter code, e.g.
            // "Res.it.xml" for Italian.
            lang.i18n.Init(Assembly.GetExecutingAssembly(), string.Format("Res.{0}.xml", Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName));
            Logs.Info("LANG {0} FROM SETTINGS THREAD SET TO: {1}",
                Settings.Lang, Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
            // Non-interactive, so no dialog appears when no update exists or the server cannot be
            // reached.
            CheckUpdates(false);
        }

        public static void CheckUpdates(bool interactive)
        {
            Logs.Info("CHECK UPDATE");
            // The Updater and its handlers are set up once, so repeated checks add no duplicate
            // handlers.
            if (_updater == null)
            {
                _updater = new Updater("https://www.vendor.example/Software/DISCOVERY/discovery_ver.xml", "/dsc/version_dots", "/dsc/url", "discovery_setup.exe", false);
                _updater.OnUpdateAvailable += OnUpdateAvailableHandler;
                _updater.OnUpdateDownloaded += OnUpdateDownloaded;
            }
            _updater.Check(interactive, new Version(Version));
        }

        /// <summary>
        /// Asks before downloading. When no update exists, dialogs appear only for interactive
        /// checks, and they tell a connection error apart from being up to date.
        /// </summary>
        private static void OnUpdateAvailableHandler(object sender, OnUpdateAvailableHandlerEventArgs e)
        {
            if (e.Available)
            {
                Logs.Info("CHECK UPDATE AVAILABLE");
                if (HelperDialog.YesNoDialog(lang.L.T("Una nuova versione {0} è disponibile, procedere con l'installazione?", e.Version.ToString())))
                    _updater.Download();
            }
            else
            {
                if (e.Interactive)
                {
                    if (e.Error)
                    {
                        Logs.Info("CHECK UPDATE: NO CONNECTION");
                        HelperDialog.ErrorDialog(lang.L.T("Errore durante la connessione al server degli aggiornamenti"));
                    }
                    else
                    {
                        Logs.Info("CHECK UPDATE: ALREADY UPDATED");
                        HelperDialog.InfoDialog(lang.L.T("Si possiede già l'ultima versione disponibile"));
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
                HelperDialog.ErrorDialog(lang.L.T("Errore di connessione al server: {0}", e.Ex.Message));
            }
            else
            {
                Logs.Info("CHECK UPDATE: START");
                // Launches the downloaded installer.
                ProcessStarter.Open(e.Exe, true);
            }
        }

        /// <summary>
        /// Settings are stored as JSON in settings.json inside the folder given to Load.
        /// </summary>
        public class AppSettings
        {
            private const String name = "settings.json";
            private String path;
            
            public String Lang { get; set; } = "it";
            /// <summary>
            /// Default 1 MiB (1048576 bytes), used by Init's log pruning.
            /// </summary>
            public int MaxBytesLogSize { get; } = 1024 * 1024;
            public int MaxRetentionLogDays { get; } = 30;

            public AppSettings(String path) { this.path = path; }

            public static AppSettings Load(String path)
            {
                var json = Path.Combine(path, name);
                if (!File.Exists(json))
                    return new AppSettings(path);
                // The private path field is not in the JSON, so it is set again after
                // deserializing. A null result is returned as is.
                var settings = JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(json));
                if (settings != null)
                    settings.path = path;
                return settings;
            }

            /// <summary>
            /// Writes the public properties to settings.json in path, replacing any earlier file.
            /// </summary>
            public void Save()
            {
                var json = JsonConvert.SerializeObject(this);
                File.WriteAllText(Path.Combine(path, name), json);
            }
        }
    }
}
