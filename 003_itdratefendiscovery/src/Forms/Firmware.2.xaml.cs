/*
 * Uploads a firmware .bin file to a scanned device's web server and shows progress in a window
 * bound to a private view model. OK_Click checks the chosen file and starts a BackgroundWorker.
 * Its runCGI starts the HTTP upload in sendFileCGI, counts down a fixed wait through sleep while
 * reporting progress, then waits for the upload to finish and judges the reply body kept in
 * responseStream. A failure is stored in the worker result and CancelAsync is called, which also
 * cuts the countdown short; completedCGI then shows a success or error dialog.
 */
using it.dratefen.discovery.Classes;
using it.dratefen.discovery.Classes.Flex;
using it.dratefen.discovery.Classes.Scan;
using it.dratefen.helpers;
using it.dratefen.lang;
using it.dratefen.log;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Windows = System.Windows;

namespace it.dratefen.discovery.Forms
{

    public partial class Firmware : Window
    {
        /// <summary>
        /// Shape of the login reply in token mode; only the token field is read.
        /// </summary>
        private class JSONLoginResponse
        {
            public string token { get; set; }
        }

        private string Version
        {
            get
            {
                return device.fwVersion;
            }
        }
        /// <summary>
        /// Bound state for the window; each setter raises PropertyChanged with the property's name
        /// so bindings refresh. Enabled is cleared while an upload runs and restored on completion,
        /// and Window_Closing treats a Percent of 100 or more as a finished update.
        /// </summary>
        private class ViewModel : INotifyPropertyChanged
        {
            private bool enabled = true;
            private Windows.Visibility flex = Windows.Visibility.Hidden;
            private string status = L.T("Pronto");
            private int percent;
            private int phase;

            public bool Enabled
            {
                get { return enabled; }
                set { enabled = value; raise("Enabled"); }
            }
            public Windows.Visibility Flex
            {
                get { return flex; }
                set { flex = value; raise("Flex"); }
            }
            public string Status
            {
                get { return status; }
                set { status = value; raise("Status"); }
            }
            public int Percent
            {
                get { return percent; }
                set { percent = value; raise("Percent"); }
            }
            public int Phase
            {
                get { return phase; }
                set { phase = value; raise("Phase"); }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            public void raise(string propname)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propname));
                }
            }
        }
        ViewModel vm = new ViewModel();

        private ScannedDevice device;
        private BackgroundWorker worker;
        private FwManager fwManager;
        /// <summary>
        /// Raw reply body of the upload, written by sendFileCGI and read by runCGI after the upload
        /// task ends; null means no reply arrived.
        /// </summary>
        private byte[] responseStream;

        public Firmware(ScannedDevice device)
        {
            InitializeComponent();
            // Visibility is a value type, so the Flex logo state is copied once here and does not
            // follow later changes on the device.
            vm.Flex = device.IsFlexLogoVisible;
            this.DataContext = vm;

            this.device = device;
            this.fwManager = new FwManager(device, ProtocolId.MODBUSTCP);

            // create worker
            // firmware update proceeds asynchronously
            this.worker = new BackgroundWorker();
            // Both flags are needed because ReportProgress and CancelAsync throw
            // InvalidOperationException when their flag is false, and sleep, runCGI and
            // sendFileCGI call them.
            this.worker.WorkerReportsProgress = true;
            this.worker.DoWork += new DoWorkEventHandler(runCGI);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(progressCGI);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(completedCGI);
            this.worker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Clears the field on focus only while it still holds the default user name, so text the
        /// user typed is kept.
        /// </summary>
        private void TextBoxUser_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            if (textbox.Text == this.fwManager.GetDefaultCredentials().Item1) textbox.Text = string.Empty;
        }

        private void TextBoxPswd_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            if (textbox.Text == this.fwManager.GetDefaultCredentials().Item2) textbox.Text = string.Empty;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // ignore while updating firmware
            if (worker.IsBusy) return;

            // file must exist
            if (!File.Exists(filename.Text))
            {
                HelperDialog.ErrorDialog("Il file non esiste!");
                return;
            }

            // user/password optional (set defaults)
            string user = string.IsNullOrEmpty(username.Text) ? "admin" : username.Text;
            string pswd = string.IsNullOrEmpty(password.Text) ? "admin" : password.Text;

            // The worker argument is (file path, user, password, wait seconds). 0x28 is 40, the
            // number of one-second steps runCGI counts down before it checks the reply.
            vm.Enabled = false;
            // run worker
            this.worker.RunWorkerAsync(new Tuple<string, string, string, int>(filename.Text, user, pswd, 0x28));
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // ignore while updating firmware
            if (worker.IsBusy) return;

            // exit
            this.Close();
        }

        private void Select_Click(object sender, RoutedEventArgs e)
        {
            // ignore while updating firmware
            if (worker.IsBusy) return;

            // choose *.BIN, in any case
            string filepath = HelperDialog.OpenFile(@"Firmware|*.bin");
            if (File.Exists(filepath))
            {
                filename.Text = filepath;
            }
        }

        private void Download_Click(object sender, RoutedEventArgs e)
        {
            // ignore while updating firmware
            if (this.worker.IsBusy) return;

            fwManager.DownloadLatestFirmwares();
        }

        /// <summary>
        /// Closing during an upload needs confirmation. After a completed update (Percent at least
        /// 100), a DialogResult that is still unset becomes true so the caller sees success.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // closing while uploading
            if (this.worker.IsBusy && !HelperDialog.YesNoDialog(L.T("Sicuro di chiudere?")))
            {
                e.Cancel = true;
                return;
            }

            // if previous update was successful
            if (vm.Percent >= 100)
            {
                if (DialogResult == null)
                {
                    DialogResult = true;
                }
            }
        }
        private async Task sendFileCGI(string fullPath, string user, string pswd, int timeout, string fwUpdFuncName)
        {
            // web server port specified by the device, same IP address
            int port = device.WebServerPort;
            string ip = device.WebServerIP;

            string urlToken = string.Empty;
            // User and password are escaped so characters such as ':' or '@' cannot break the
            // address. This URL, with the credentials in it, is kept only on the basic-auth path;
            // the log line below prints the address without them.
            string fwUpdUrl = $@"http://{Uri.EscapeDataString(user)}:{Uri.EscapeDataString(pswd)}@{ip}:{port}/{fwUpdFuncName}";
            string loginUrl = string.Empty;
            string refreshUrl = string.Empty;

            // Token mode replaces the update URL with one that has no credentials and builds the
            // login and refresh addresses from names the device reports.
            if (device.HasTokenAuth)
            {
                loginUrl = $@"http://{ip}:{port}/{device.FwLoginName}";
                refreshUrl = $@"http://{ip}:{port}/{device.FwTokenRefreshName}";
                fwUpdUrl = $@"http://{ip}:{port}/{fwUpdFuncName}";
                Logs.Info("FLEX CGI login URL: {0}", loginUrl);
            }

            Logs.Info("FLEX CGI update URL: {0}", $@"http://{ip}:{port}/{fwUpdFuncName}");

            try
            {
                // upload binary file
                using (var webClient = new WebClient())
                {
                    if (device.HasTokenAuth)
                    {
                        webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                        webClient.Headers.Add("Accept", "text/plain");

                        // Create a JSON object with username and password
                        var loginData = new { username = user, password = pswd };
                        // The login body is JSON posted as a string. The reply must deserialize to
                        // an object with a non-empty token; otherwise an exception is thrown
                        // before any file is sent.
                        string jsonData = JsonConvert.SerializeObject(loginData);

                        // Upload the JSON data to the login CGI
                        string responseString = await webClient.UploadStringTaskAsync(loginUrl, jsonData);

                        // Deserialize the JSON response to get the token
                        JSONLoginResponse loginResponse = JsonConvert.DeserializeObject<JSONLoginResponse>(responseString);
                        string token = string.Empty;
                        if ((loginResponse != null) && !string.IsNullOrEmpty(loginResponse.token))
                        {
                            token = loginResponse.token;

                            Logs.Info("Token ottenuto (lunghezza {0})", token.Length);

                            // Add the token to the headers for subsequent requests
                            webClient.Headers.Add("Authorization", "Bearer " + token);
                        }
                        else
                        {
                            Logs.Error("Token non ottenuto o vuoto!");
                            throw new Exception("Login error: no token or empty token");

                        }

                        // Upload the firmware file to the firmware update CGI
                        responseStream = await webClient.UploadFileTaskAsync(fwUpdUrl, fullPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                    }
                    else
                    {
                        // upload with authorization
                        CredentialCache myCredentialCache = new CredentialCache();
                        // Basic credentials are registered for the exact update URL so WebClient
                        // answers that server's Basic challenge. In both branches the local path's
                        // directory separators become forward slashes before upload.
                        myCredentialCache.Add(
                        new Uri(fwUpdUrl),
                        "Basic",
                        new NetworkCredential(user, pswd)
                        );

                        webClient.Credentials = myCredentialCache;

                        // CGI, fw update function with simple upload file on IP
                        responseStream = await webClient.UploadFileTaskAsync(fwUpdUrl, fullPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                    }
                }
            }
            catch (Exception ex)
            {
                // CancelAsync makes the sleep loop in runCGI stop early. Rethrowing faults the
                // task, so the GetResult call in runCGI raises the same exception.
                Logs.Error("Exception: {0}", ex.Message);
                worker.CancelAsync();
                throw;
            }
        }


        /// <summary>
        /// Worker body. It starts the upload without awaiting, so the upload and the fixed
        /// countdown run side by side, then blocks until the upload ends. Any exception goes into
        /// e.Result instead of escaping, and completedCGI reads that as a failure.
        /// </summary>
        private void runCGI(object sender, DoWorkEventArgs e)
        {
            try
            {
                var arg = e.Argument as Tuple<string, string, string, int>;
                // Path.Combine drops earlier parts when a later one is rooted, so a full path from
                // the file box is used as it is. Only a relative name ends up under the firmware
                // folder for the device type.
                string fullPath = Path.Combine(Workspace.fullFwBasePath, CapabilityTypes.FolderPathList[device.type] ?? "unknown", arg.Item1);
                string user = arg.Item2 ?? this.fwManager.GetDefaultCredentials().Item1;
                string pswd = arg.Item3 ?? this.fwManager.GetDefaultCredentials().Item2;
                int timeout = arg.Item4;

                // send file to the device
                responseStream = null;
                var upload = sendFileCGI(fullPath, user, pswd, timeout, device.FwUpdFuncName);

                // wait for file storage: 40 is device sleep timeout!!!
                sleep(timeout, L.T("Aggiornamento in corso {0}% ({1}s)..."));
                // a slower upload is awaited, and its error is thrown here
                upload.GetAwaiter().GetResult();

                // check answer, OK 200 success
                if (responseStream == null)
                {
                    Logs.Error("ERROR: The web server did not reply!");
                    throw new Exception(L.T("Errore del server in aggiornamento FW"));
                }

                String response = System.Text.Encoding.UTF8.GetString(responseStream, 0, responseStream.Length);
                // Success means the body contains OK or pageWaitUpd anywhere, or is exactly 1
                // after trimming. For example, a body of "1\r\n" passes, while "10" does not.
                if ("OK,pageWaitUpd".Split(new char[] { ',' }).Any(s => response.Contains(s)) || response.Trim() == "1")
                {
                    Logs.Info("Firmware correctly UPDATED with response: {0}", response);
                }
                else
                {
                    Logs.Error("ERROR: Firmware NOT UPDATED with response: {0}", response);
                    throw new Exception(L.T("Aggiornamento fallito"));
                }
            }
            catch (Exception ex)
            {
                e.Result = ex;
                worker.CancelAsync();
            }

        }
        #region Async

        /// <summary>
        /// UDP variant. It sends the file in file type dot4 to the device addressed by its MAC
        /// through Workspace.Discovery, reporting percentage and elapsed seconds as phase 1. Then
        /// it sends a reboot command and counts down 10 seconds as phase 2 before reporting 100.
        /// </summary>
        private void runUDP(object sender, DoWorkEventArgs e)
        {
            DateTime ts = DateTime.MinValue;
            try
            {
                ts = DateTime.Now;

                // device to update
                var S = new it.dratefen.sdd.Device
                {
                    HW = device.MAC
                };

                // parameters
                var filepath = e.Argument as string;

                // upload SDD file
                vm.Phase = 1;
                Workspace.Discovery.SendFile(S, filepath, it.dratefen.sdd.FileType.dot4, (len, count) =>
                 {
                     var perc = Math.Round((count / len) * 100, 2);
                     var sec = Math.Round((DateTime.Now - ts).TotalSeconds, 0);
                     worker.ReportProgress(Convert.ToInt32(perc), String.Format(L.T("[1/2] Inviato {0}% ({1}s)"), perc, sec));
                 });

                // reset device
                vm.Phase = 2;
                Workspace.Discovery.SendCommand(S, it.dratefen.sdd.CommandType.reboot);

                // wait for reset to complete
                sleep(10, L.T("[2/2] Riavvio {0}% ({1}s)..."));

                // done
                worker.ReportProgress(100, L.T("Aggiornamento effettuato."));
            }
            catch (Exception ex)
            {
                e.Result = ex;
                worker.CancelAsync();
            }
        }

        #endregion

        #region UI

        private void progressUDP(object sender, ProgressChangedEventArgs e)
        {
            vm.Percent = e.ProgressPercentage;
            vm.Status = e.UserState as String;
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call from sleep; the user state is the
        /// formatted status text.
        /// </summary>
        private void progressCGI(object sender, ProgressChangedEventArgs e)
        {
            vm.Percent = e.ProgressPercentage;
            vm.Status = e.UserState as String;
        }

        private void completedUDP(object sender, RunWorkerCompletedEventArgs e)
        {
            vm.Enabled = true;
            if (e.Result == null)
            {
                HelperDialog.InfoDialog(L.T("Firmware inviato!"));
                this.Close();
            }
            else
            {
                HelperDialog.ErrorDialog(L.T("Errore: {0}", (e.Result as Exception).Message));
            }

        }

        /// <summary>
        /// Runs after runCGI ends. A null result means success and closes the window; otherwise
        /// Percent returns to 0 so that Window_Closing does not report success.
        /// </summary>
        private void completedCGI(object sender, RunWorkerCompletedEventArgs e)
        {
            vm.Enabled = true;
            if (e.Result == null)
            {
                HelperDialog.InfoDialog(L.T("Firmware inviato!"));
                this.Close();
            }
            else
            {
                vm.Percent = 0;
                HelperDialog.ErrorDialog(L.T("Errore: {0}", (e.Result as Exception).Message));
            }
        }
        #endregion

        #region HELPERS
        /// <summary>
        /// Blocking countdown of count one-second steps on the worker thread, stopping early once
        /// CancelAsync has been called; with count 0 nothing is reported. Each step reports
        /// (a+1)/count as a percentage. With count 40 the first step gives 2.5, which
        /// Convert.ToInt32 rounds to even as 2, and the last gives 100. The label receives the
        /// percentage as {0} and whole elapsed seconds as {1}.
        /// </summary>
        private void sleep(int count, String label)
        {
            var ts = DateTime.Now;
            for (int a = 0; a < count && !worker.CancellationPending; a++)
            {
                decimal perc = Math.Round((Convert.ToDecimal(a + 1) / count) * 100, 2);
                double sec = Math.Round((DateTime.Now - ts).TotalSeconds, 0);

                worker.ReportProgress(Convert.ToInt32(perc), String.Format(label, perc, sec));
                Task.Delay(1000).Wait();
            }
        }
        #endregion
    }
}
