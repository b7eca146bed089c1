/*
 * Tests for the program updater, the firmware updater and WorkspaceBase settings storage. Updater
 * and FwUpdater jobs run on the shared UI thread through Support.OnUiThread, against LocalHttp or
 * LocalHttps servers that serve manifests and zips built by Support.Zip. Each helper captures the
 * event arguments its handler receives and returns them, or null when no event was raised before
 * the job finished. WorkspaceBase is driven through its static methods against a temporary folder.
 */
using it.dratefen.fw.updater;
using it.dratefen.ui;
using it.dratefen.ui.updater;
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace it.dratefen.tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// Builds an Updater that reads the version and package URL from the manifest at the
        /// /dsc/version_dots and /dsc/url paths. It runs Check with current as the installed
        /// version and returns the OnUpdateAvailable arguments.
        /// </summary>
        static OnUpdateAvailableHandlerEventArgs Check(string url, string current, bool legacy = false)
        {
            OnUpdateAvailableHandlerEventArgs got = null;
            Support.OnUiThread(() =>
            {
                var u = new Updater(url, "/dsc/version_dots", "/dsc/url", "setup.exe", legacy);
                u.OnUpdateAvailable += (s, e) => got = e;
                // The first argument, true, is expected to come back as Interactive.
                u.Check(true, new Version(current));
            });
            return got;
        }

        [Fact]
        public void CheckComparesTheServedVersion()
        {
            using (var http = new LocalHttp())
            {
                http.Serve("/ver.xml", Encoding.UTF8.GetBytes("<dsc><version_dots>2.1.0.0</version_dots><url>http://127.0.0.1/s.zip</url></dsc>"));
                // Read with the legacy flag set, where the text V2100 is expected to parse as
                // version 2.1.0.0.
                http.Serve("/legacy.xml", Encoding.UTF8.GetBytes("<dsc><version_dots>V2100</version_dots><url>u</url></dsc>"));
                var newer = Check(http.Root + "ver.xml", "2.0.0.0");
                Assert.True(newer.Available);
                Assert.False(newer.Error);
                Assert.Equal(new Version(2, 1, 0, 0), newer.Version);
                Assert.True(newer.Interactive);

                // An equal version counts as neither an update nor an error.
                var same = Check(http.Root + "ver.xml", "2.1.0.0");
                Assert.False(same.Available);
                Assert.False(same.Error);

                Assert.Equal(new Version(2, 1, 0, 0), Check(http.Root + "legacy.xml", "1.0.0.0", true).Version);
            }
            // A port from FreePort with no server behind it, so the failed request is expected to
            // set Error.
            var down = Check(string.Format("http://127.0.0.1:{0}/ver.xml", LocalHttp.FreePort()), "1.0.0.0");
            Assert.True(down.Error);
        }

        static void Download(string root, string packageRoot, Action<string, byte[]> serve, string name)
        {
            serve("/setup.zip", Support.Zip(name, Encoding.ASCII.GetBytes("MZ-setup")));
            serve("/ver.xml", Encoding.UTF8.GetBytes("<dsc><version_dots>9.0.0.0</version_dots><url>" + packageRoot + "setup.zip</url></dsc>"));
            OnUpdateDownloadCompleteHandlerEventArgs done = null;
            Support.OnUiThread(() =>
            {
                var u = new Updater(root + "ver.xml", "/dsc/version_dots", "/dsc/url", name, false);
                u.OnUpdateDownloaded += (s, e) => done = e;
                u.Check(false, new Version(1, 0));
                u.Download();
            });
            Assert.False(done.Error);
            Assert.Equal(Path.Combine(Path.GetTempPath(), name), done.Exe);
            Assert.Equal("MZ-setup", File.ReadAllText(done.Exe));
        }

        [Fact]
        public void DownloadUnzipsTheExe()
        {
            // A GUID in each name keeps runs from reusing an earlier extracted file. In the second
            // run, LocalHttps has no Serve method, so the delegate writes into its Routes. That
            // server speaks only TLS, so the package fetch can succeed only over https.
            using (var http = new LocalHttp())
                Download(http.Root, http.Root, http.Serve, "setup-" + Guid.NewGuid().ToString("N") + ".exe");
            // A manifest read over https that names its package with http: the package comes over https too.
            using (var https = new LocalHttps())
                Download(https.Root, https.Root.Replace("https:", "http:"), (path, body) => https.Routes[path] = body, "setup-" + Guid.NewGuid().ToString("N") + ".exe");
        }

        /// <summary>
        /// Runs FwUpdater on the UI thread, passing a null dest for the default folder. It returns
        /// the OnFwUpdateDownloaded arguments, or null when none arrived.
        /// </summary>
        static OnFwUpdateDownloadCompleteHandlerEventArgs FwDownload(string url, string dest)
        {
            OnFwUpdateDownloadCompleteHandlerEventArgs done = null;
            Support.OnUiThread(() =>
            {
                var fw = new FwUpdater(url);
                fw.OnFwUpdateDownloaded += (s, e) => done = e;
                if (dest == null) fw.Download(); else fw.Download(dest);
            });
            return done;
        }

        [Fact]
        public void FirmwareDownloadUnzipsTheBinInTempOrGivenFolder()
        {
            using (var http = new LocalHttp())
            {
                string bin = "fw-" + Guid.NewGuid().ToString("N") + ".bin";
                http.Serve("/fw.zip", Support.Zip(bin, new byte[] { 1, 2, 3 }));

                var temp = FwDownload(http.Root + "fw.zip", null);
                Assert.False(temp.Error);
                // Path.GetTempFileName creates an empty file in the temp folder; only that file's
                // folder is used for the expected path.
                Assert.Equal(Path.Combine(Path.GetDirectoryName(Path.GetTempFileName()), bin), temp.Bin);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(temp.Bin));

                string dir = Support.TempDir();
                // When a folder is given, the bin is expected there instead.
                var given = FwDownload(http.Root + "fw.zip", dir);
                Assert.Equal(Path.Combine(dir, bin), given.Bin);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(given.Bin));
            }
        }

        [Fact]
        public void FirmwareDownloadOfAMissingFileDoesNothing()
        {
            // The server answers 404, so no download event is expected.
            using (var http = new LocalHttp())
                Assert.Null(FwDownload(http.Root + "none.zip", null));
        }
    }

    public class WorkspaceBaseTests
    {
        [Fact]
        public void StoreWriteLoadAndLanguageSwitch()
        {
            string dir = Path.Combine(Support.TempDir(), "ws");
            // Settings go to ws.xml in a fresh custom folder, configured with version 3.
            WorkspaceBase.Configure(WorkspaceDirectory.Custom, dir, "Discovery", 3, "ws.xml");
            WorkspaceBase.Store("Porta", 8080);
            WorkspaceBase.Store("Attivo", true);
            // The third argument, true, is expected to write the file, which is checked right
            // after.
            WorkspaceBase.Store("Nome", "gw", true);
            Assert.True(File.Exists(Path.Combine(dir, "ws.xml")));

            // This value changes only in memory. Load then rereads the file, so Read returns the
            // stored gw.
            WorkspaceBase.Store("Nome", "altro");
            WorkspaceBase.Load();
            Assert.Equal("gw", WorkspaceBase.Read("Nome"));
            Assert.Equal(8080, WorkspaceBase.ReadInt("Porta"));
            Assert.True(WorkspaceBase.ReadBool("Attivo"));
            // Defaults: gw isn't an integer, so 5 is returned. Missing keys give null, the given
            // default, or, for a date, a value within a minute of now.
            Assert.Equal(5, WorkspaceBase.ReadInt("Nome", 5));
            Assert.Null(WorkspaceBase.Read("Manca"));
            Assert.Equal(7, WorkspaceBase.ReadInt("Manca", 7));
            Assert.Equal(1.5, WorkspaceBase.ReadDouble("Manca", 1.5));
            Assert.True(WorkspaceBase.ReadBool("Manca", true));
            Assert.True((DateTime.Now - WorkspaceBase.ReadDateTime("Manca")).TotalMinutes < 1);

            // 2.5 is stored under the Italian culture and must read back as 2.5 after switching to
            // English, so the stored number doesn't depend on the current culture.
            Thread.CurrentThread.CurrentCulture = WorkspaceBase.ItaCulture;
            WorkspaceBase.Store("Passo", 2.5);
            WorkspaceBase.SwitchENG();
            WorkspaceBase.SetCulture();
            Assert.Equal(2.5, WorkspaceBase.ReadDouble("Passo"));
            Assert.True(WorkspaceBase.IsEnglish);
            Assert.Equal("en", Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
            WorkspaceBase.SwitchITA();
            // Captured after SwitchITA. The Write below, configured with version 4, is expected to
            // keep both Version 3 and this Date in the file.
            string date = XDocument.Load(Path.Combine(dir, "ws.xml")).Root.Attribute("Date").Value;
            WorkspaceBase.Configure(WorkspaceDirectory.Custom, dir, "Discovery", 4, "ws.xml");
            WorkspaceBase.Write();
            var root = XDocument.Load(Path.Combine(dir, "ws.xml")).Root;
            Assert.Equal("3", root.Attribute("Version").Value);
            Assert.Equal(date, root.Attribute("Date").Value);
            WorkspaceBase.SetCulture();
            Assert.False(WorkspaceBase.IsEnglish);
            Assert.Equal("it", Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
        }
    }
}
