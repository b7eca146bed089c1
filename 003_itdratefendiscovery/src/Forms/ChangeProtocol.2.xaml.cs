/*
 * Runs a dialog that switches a FLEX device to another protocol by uploading a firmware file to
 * the device's web server. The constructor picks the device type's protocol list and current
 * protocol, builds the firmware helpers and wires a BackgroundWorker to runCGI, progressCGI and
 * completedCGI. OK_Click gathers file, credentials and a wait time and starts the worker. runCGI
 * starts the upload in sendFileCGI, counts down through sleep, then waits for the upload and
 * judges the reply left in responseStream. The nested view model carries Enabled, Percent, Status
 * and the protocol choices to the bound controls.
 */
using it.dratefen.discovery.Classes;
using it.dratefen.discovery.Classes.Flex;
using it.dratefen.discovery.Classes.Scan;
using static it.dratefen.discovery.Classes.Workspace;
using it.dratefen.helpers;
using it.dratefen.lang;
using it.dratefen.log;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace it.dratefen.discovery.Forms
{
    /// <summary>
    /// Logica di interazione per ChangeProtocol.xaml
    /// </summary>
    public partial class ChangeProtocol : Window
    {
        /// <summary>
        /// The device being changed; its type, web server address and port, auth mode and update
        /// function name shape the whole upload.
        /// </summary>
        private ScannedDevice device;
        /// <summary>
        /// Stays null when the constructor closes early for a non-FLEX device; otherwise it runs
        /// runCGI on a pool thread.
        /// </summary>
        private BackgroundWorker worker;
        private FwManager fwManager;
        /// <summary>
        /// Holds the protocol the user is switching to; Protocol_SelectionChanged compares against
        /// and replaces its WorkingProtocol.
        /// </summary>
        private UniversalFlexDevice ugw;
        ViewModel vm = new ViewModel();
        /// <summary>
        /// Written by sendFileCGI with the reply body and read by runCGI once the upload task has
        /// ended; null means no reply arrived.
        /// </summary>
        private byte[] responseStream;

        public ChangeProtocol(ScannedDevice device)
        {
            InitializeComponent();
            Title = i18n.get("Cambia protocollo");
            DataContext = vm;
            this.device = device;
            vm.Enabled = false;
            fwManager = new FwManager(device, ProtocolId.MODBUSTCP);
            vm.Enabled = true;
            switch(device.type)
            {
                case CapabilityType.GATEWAY:
                    // The device's working protocol must be in this type's list, because First
                    // throws InvalidOperationException when nothing matches.
                    vm.CurrProtocol = Protocols.GwFlexProtocols.Where(p => p.Id.Equals(this.device.WorkingFlexProtocol)).First();
                    vm.UseGwProtocols();
                    break;
                case CapabilityType.ENERGYMETER:
                    vm.CurrProtocol = Protocols.EnergyMeterFlexProtocols.Where(p => p.Id.Equals(this.device.WorkingFlexProtocol)).First();
                    vm.UseEnergyMeterProtocols();
                    break;
                case CapabilityType.DATAACQUISITION:
                    vm.CurrProtocol = Protocols.DataAcqFlexProtocols.Where(p => p.Id.Equals(this.device.WorkingFlexProtocol)).First();
                    vm.UseDataAcqProtocols();
                    break;
                default:
                    // Close is called before worker exists, so Window_Closing checks worker for null.
                    HelperDialog.ErrorDialog(L.T("Dispositivo NO FLEX"));
                    Close();
                    return;
            }
            // Reached only for the three FLEX types, so the default branch returns with ugw and
            // worker both unset.
            ugw = new UniversalFlexDevice(fwManager);
            ugw.WorkingProtocol = vm.CurrProtocol;
            // Proposes the newest firmware file known for the current protocol.
            vm.FwPath = ugw.GetMostRecentFwPath();
            
            worker = new BackgroundWorker
            {
                WorkerReportsProgress = true
            };
            worker.DoWork += runCGI;
            worker.ProgressChanged += progressCGI;
            worker.RunWorkerCompleted += completedCGI;
            // Cancellation serves only as a signal: runCGI and sendFileCGI call CancelAsync on
            // error so the countdown in sleep stops early.
            worker.WorkerSupportsCancellation = true;
        }

        private void TextBoxUser_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // Clears the box when its text equals the default user name, so typing replaces it
            // instead of appending to it.
            if (txt.Text == fwManager.GetDefaultCredentials().Item1)
            {
                txt.Text = string.Empty;
            }
        }

        private void TextBoxPswd_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // Same rule as the user box, against the default password.
            if (txt.Text == fwManager.GetDefaultCredentials().Item2)
            {
                txt.Text = string.Empty;
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Ignores clicks while an update runs, so RunWorkerAsync, which throws when the worker
            // is busy, is never called twice.
            if (worker.IsBusy) { return; }

            if (!File.Exists(filename.Text))
            {
                HelperDialog.ErrorDialog("Il file non esiste!");
                return;
            }

            if(!HelperDialog.YesNoDialog(L.T("Sei sicuro di voler continuare con il cambio di protocollo?")))
            {
                return;
            }

            // disable button and operation
            vm.Enabled = false;
            string prefix = filename.Text;
            // An empty box falls back to "admin", for the password too, so runCGI never gets an
            // empty credential from here.
            string user = string.IsNullOrEmpty(username.Text) ? "admin" : username.Text;
            string pASswd = string.IsNullOrEmpty(password.Text) ? "admin" : password.Text;
            // Seconds that runCGI counts down, one tick per second, before it waits on the upload.
            int timeout = 40;
            Tuple<string, string, string, int> db = new Tuple<string, string, string, int>(prefix, user, pASswd, timeout);
            // runCGI reads the tuple as Item1 file, Item2 user, Item3 password, Item4 wait.
            worker.RunWorkerAsync(db);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closing through Cancel is refused while an update runs; the window's own close goes
            // through Window_Closing instead.
            if (worker.IsBusy) { return; }
            Close();
        }

        private void Select_Click(object sender, RoutedEventArgs e)
        {
            if (worker.IsBusy) { return; }
            // Gets the folder name from the list the ComboBox shows, so the selected id is always found.
            string filter = vm.ProtocolsSource.Cast<Protocol>().Where((p) => { return p.Id.Equals((CbProtocol.SelectedValue as Protocol).Id); }).First().Name.ToLower();
            // The file dialog opens in the fw folder's subfolder named after the protocol in lower
            // case, e.g. a protocol named "ModbusTCP" opens fw\modbustcp.
            var folder = Path.Combine(HelperWorkspace.Folder(WorkspaceDirectory.COMPANY), "Dratefen\\Dratefen Discovery Device", "fw");
            var subfolder = CapabilityTypes.FolderPathList[device.type];

            var selFile = HelperDialog.OpenFile("Firmware|*.bin", Path.Combine(folder, filter));
            // Only an existing path replaces the box; File.Exists is false for null or empty, so a
            // dialog that returns no file keeps the earlier choice.
            if (File.Exists(selFile)) { filename.Text = selFile; }
        }

        private void Protocol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = sender as ComboBox;
            if(CbProtocol.SelectedItem == null) { return; }
            // Reselecting the protocol already in use returns here, so no firmware download
            // starts.
            if((cb.SelectedValue as Protocol).Id == ugw.WorkingProtocol.Id) { return; }
            Logs.Debug("PROTOCOLLO selezionato: {0}", (cb.SelectedValue as Protocol).Name);
            ugw.WorkingProtocol = cb.SelectedValue as Protocol;
            vm.Enabled = false;
            // The manager and ugw both get the new protocol before the download and the path
            // lookup below.
            fwManager.CurrentProtocol = ugw.WorkingProtocol.Id;
            // Runs on the UI thread and holds it until the download returns.
            fwManager.DownloadLatestFirmwares();
            vm.Enabled = true;
            // The protocol is looked up in the list the ComboBox shows, so the selection stays one
            // of its items whatever the device type.
            vm.CurrProtocol = vm.ProtocolsSource.Cast<Protocol>().Where(p => p.Id.Equals(ugw.WorkingProtocol.Id)).First();
            vm.RaiseEvent("CurrProtocol");
            string newFilepath = ugw.GetMostRecentFwPath();
            vm.FwPath = newFilepath;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While an update runs, the window closes only if the user confirms; a "no" cancels
            // the close.
            if (worker != null && worker.IsBusy && HelperDialog.YesNoDialog(L.T("Sicuro di chiudere?")) == false)
            {
                e.Cancel = true;
                return;
            }

            // Percent 100 is only reached once the full wait has been reported; completedCGI sets it
            // back to 0 when the reply check fails, so the dialog then does not return true.
            if (vm.Percent >= 100)
            {
                // A DialogResult set earlier is kept.
                if (!DialogResult.HasValue) { DialogResult = true; }
            }
        }

        private void sleep(int count, string label)
        {
            DateTime start = DateTime.Now;
            // Runs count ticks of about one second each and stops as soon as CancelAsync has set
            // CancellationPending.
            for (int i = 0; i < count && !worker.CancellationPending; i++)
            {
                // Example with count 40: the first tick gives 1/40*100 = 2.5, which
                // Convert.ToInt32 rounds to even as 2 for the bar while the label shows 2.5; the
                // last tick gives exactly 100.
                var progress = Math.Round(Convert.ToDecimal(i + 1) / (decimal)count * 100, 2);
                // Measured before this tick's delay, so the first report shows 0s and the last
                // about count-1 seconds.
                var elapsedTime = Math.Round((DateTime.Now - start).TotalSeconds, 0);
                worker.ReportProgress(Convert.ToInt32(progress), string.Format(label, progress, elapsedTime));
                // Blocks the calling thread, so this must run inside DoWork, where
                // worker.ReportProgress is also valid.
                Task.Delay(1000).Wait();
            }
        }

        private void runUDP(object sender, DoWorkEventArgs e)
        {
            var start = DateTime.Now;
            try
            {
                var rd = new sdd.Device
                {
                    HW = device.MAC
                };
                string fullpath = e.Argument as string;
                vm.Phase = 1;
                Discovery.SendFile(rd, fullpath, sdd.FileType.BINARY, (len, count) =>
                {
                    double progress = Math.Round(count / len * 100, 2);
                    var elapsedTime = Math.Round((DateTime.Now - start).TotalSeconds, 0);
                    worker.ReportProgress(Convert.ToInt32(progress), string.Format(L.T("[1/2] Inviato {0}% ({1}s)"), progress, elapsedTime));
                });
                vm.Phase = 2;
                Discovery.SendCommand(rd, sdd.CommandType.RESET);
                sleep(10, L.T("[2/2] Riavvio {0}% ({1}s)..."));
                worker.ReportProgress(100, L.T("Aggiornamento effettuato."));
            }
            catch (Exception ex)
            {
                e.Result = ex;
                worker.CancelAsync();
            }
        }
        private void progressUDP(object sender, ProgressChangedEventArgs e)
        {
            vm.Percent = e.ProgressPercentage;
            vm.Status = e.UserState as string;
        }
        private void completedUDP(object sender, RunWorkerCompletedEventArgs e)
        {
            vm.Enabled = true;
            if (e.Result == null)
            {
                // tutto ok
                // informare l'utente di riavviare il dispositivo
                HelperDialog.InfoDialog(L.T("Firmware inviato!"));
                HelperDialog.InfoDialog(L.T("Riavvia il dispositivo secondo tabella!"));
                Close();
            }
            else
            {
                HelperDialog.ErrorDialog(L.T("Errore: {0}", (e.Result as Exception).Message));
            }
        }

        /// <summary>
        /// The call returns a Task at the first await, and runCGI waits on it after its countdown.
        /// The upload's result arrives through the responseStream field; an exception is logged,
        /// cancels the countdown and is thrown on to runCGI.
        /// </summary>
        private async Task sendFileCGI(string fullPath, string user, string pswd, int timeout, string fwUpdFuncName)
        {

            var webServerPort = device.WebServerPort;
            var webServerIP = device.WebServerIP;
            var token = string.Empty;



            // User and password are percent-escaped so characters such as ':' or '@' can't break
            // the user-info part of the URL.
            var fwUpdUrl = string.Format("http://{0}:{1}@{2}:{3}/{4}", Uri.EscapeDataString(user), Uri.EscapeDataString(pswd), webServerIP, webServerPort, fwUpdFuncName);
            var loginUrl = string.Empty;
            var tokenUrl = string.Empty;

            // Token devices get URLs without user and password; the update URL is rebuilt the same
            // way.
            if (device.HasTokenAuth)
            {
                loginUrl = string.Format("http://{0}:{1}/{2}", webServerIP, webServerPort, device.FwLoginName);
                tokenUrl = string.Format("http://{0}:{1}/{2}", webServerIP, webServerPort, device.FwTokenRefreshName);
                fwUpdUrl = string.Format("http://{0}:{1}/{2}", webServerIP, webServerPort, fwUpdFuncName);
            
                Logs.Info("FLEX CGI login URL: {0}", loginUrl);
            }
            // The logged update URL always leaves out the user and password that fwUpdUrl may
            // embed.
            Logs.Info("FLEX CGI update URL: {0}", string.Format("http://{0}:{1}/{2}", webServerIP, webServerPort, fwUpdFuncName));

            try
            {
                using (var webClient = new WebClient())
                {
                    // login per ottenere il token
                    if (device.HasTokenAuth)
                    {
                        webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                        webClient.Headers.Add("Accept", "text/plain");

                        // se è un device con token devo anche fare i setup dei token
                        string usercred = Newtonsoft.Json.JsonConvert.SerializeObject(new { user = user, password = pswd });

                        // First await for token devices: sendFileCGI hands its Task back to runCGI
                        // here, which then starts the countdown.
                        var json = await webClient.UploadStringTaskAsync(loginUrl, usercred);

                        var resp = Newtonsoft.Json.JsonConvert.DeserializeObject<JSONLoginResponse>(json);
                        // A missing reply or an empty token fails the login; the exception goes
                        // through the catch below.
                        if (resp != null && !string.IsNullOrEmpty(resp.token))
                        {
                            token = resp.token;
                            Logs.Info("Token ottenuto");
                            // The Bearer header is added to the same WebClient, so the following
                            // upload carries it.
                            webClient.Headers.Add("Authorization", "Bearer " + token);
                        }
                        else
                        {
                            Logs.Error("Token non ottenuto o vuoto!");
                            throw new Exception("Login error: no token or empty token");
                        }
                        responseStream = await webClient.UploadFileTaskAsync(fwUpdUrl, fullPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                        // Returns so the Basic credential setup below only applies to devices
                        // without token auth.
                        return;
                    }
                    // Registers the credentials for the update URL under the Basic scheme; this
                    // upload is the first await for such devices.
                    var cred = new CredentialCache
                    {
                        { new Uri(fwUpdUrl), "Basic", new NetworkCredential (user, pswd) }
                    };
                    webClient.Credentials = cred;

                    responseStream = await webClient.UploadFileTaskAsync(fwUpdUrl, fullPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                }
            }
            catch (System.Exception ex)
            {
                Logs.Error("Exception: {0}", ex.Message);
                // Cancelling here ends the countdown in sleep, and runCGI receives the exception.
                worker.CancelAsync();
                // A bare throw keeps the original exception and its stack, so runCGI reports the
                // real login or network message.
                throw;
            }
        }


        /// <summary>
        /// Only the token field of the login reply is read; Newtonsoft skips any other fields by
        /// default.
        /// </summary>
        private class JSONLoginResponse
        {
            public string token { get; set; }
        }

        private void runCGI(object sender, DoWorkEventArgs e)
        {
            try
            {
                Tuple<string, string, string, int> tmp = e.Argument as Tuple<string, string, string, int>;

                // When Item1 is rooted, as the full path from Select_Click is, Path.Combine
                // returns it unchanged, so the base folders only matter for a relative name.
                string fullpath = Path.Combine(fullFwBasePath, CapabilityTypes.FolderPathList[device.type] ?? "unknown", tmp.Item1);
                // OK_Click already puts "admin" in place of an empty box, so these defaults only
                // apply to null.
                string user = tmp.Item2 ?? fwManager.GetDefaultCredentials().Item1;
                string pswd = tmp.Item3 ?? fwManager.GetDefaultCredentials().Item2;
                int timeout = tmp.Item4;

                // in case of flex device
                responseStream = null;
                // Called on the worker's pool thread, which has no synchronization context, so the
                // upload's continuations run on the pool and the blocking wait below can't
                // deadlock.
                var upload = sendFileCGI(fullpath, user, pswd, timeout, device.FwUpdFuncName);

                // The wait of timeout seconds (40 from OK_Click) is the least the device needs; a
                // slower upload is then awaited, and its error is thrown here. What responseStream
                // holds afterwards decides success or failure.
                sleep(timeout, L.T("Aggiornamento in corso {0}% ({1}s)..."));
                // GetAwaiter().GetResult() rethrows the upload's own exception rather than an
                // AggregateException. Example: an upload done after 12s is simply collected after
                // the 40s countdown; one still running at 40s is waited for.
                upload.GetAwaiter().GetResult();

                // Null means the device sent no reply. responseStream is reset above, so no reply
                // from an earlier run in the same dialog is read here.
                if (responseStream == null)
                {
                    Logs.Error("ERROR: The web server did not reply!");
                    // Thrown inside the try, so the catch below turns it into the run's Result
                    // like any other failure.
                    throw new Exception(L.T("Errore del server in cambio protocollo"));
                }
                else
                {
                    // The whole reply buffer is decoded as UTF-8 before the success test.
                    string response = Encoding.UTF8.GetString(responseStream, 0, responseStream.Length);

                    // Success means the reply contains "OK" or "pageWaitUpd", or is "1" alone, so an
                    // error page that holds the digit one is not taken for success.
                    if ("OK,pageWaitUpd".Split(',').Any((s) => { return response.Contains(s); }) || response.Trim() == "1")
                    {
                        Logs.Info("Protocol correctly CHANGED with response: {0}", response);
                    }
                    else
                    {
                        Logs.Error("ERROR: Protocol NOT CHANGED with response: {0}", response);
                        throw new Exception(L.T("Aggiornamento fallito"));
                    }

                }

            }
            catch (Exception ex)
            {
                // Storing the exception in Result instead of rethrowing keeps
                // RunWorkerCompletedEventArgs.Error null, and with e.Cancel left false
                // completedCGI can read Result without it throwing.
                e.Result = ex;
                // Only sets CancellationPending; the run is still reported as completed, not
                // cancelled.
                worker.CancelAsync();
            }
        }

        private void progressCGI(object sender, ProgressChangedEventArgs e)
        {
            vm.Percent = e.ProgressPercentage;
            vm.Status = e.UserState as string;
        }

        private void completedCGI(object sender, RunWorkerCompletedEventArgs e)
        {
            // Controls are re-enabled on both outcomes, so after an error the user can change file
            // or credentials and press OK again.
            vm.Enabled = true;
            if (e.Result == null)
            {
                // tutto ok
                HelperDialog.InfoDialog(L.T("Aggiornamento effettuato."));
                // Success needs the full countdown, so Percent is 100 here and Window_Closing sets
                // DialogResult to true.
                Close();
            }
            else
            {
                vm.Percent = 0;
                HelperDialog.ErrorDialog(L.T("Errore: {0}", (e.Result as Exception).Message));
            }
        }
        /// <summary>
        /// Bound through the window's DataContext; every setter raises PropertyChanged with its own
        /// property name, even when the value is unchanged.
        /// </summary>
        private class ViewModel : INotifyPropertyChanged
        {
            private bool enabled = true;
            private string status = L.T("Pronto");
            private string fwpath = string.Empty;
            /// <summary>
            /// Filled from ReportProgress, 0 to 100; Window_Closing takes 100 as a finished update.
            /// </summary>
            private int percent = 0;
            private int phase = 0;
            private Protocol currProtocol;
            /// <summary>
            /// Set only through the three Use methods; Select_Click and Protocol_SelectionChanged
            /// look the chosen protocol up in this list.
            /// </summary>
            private IEnumerable _protocolsSource;
            public IEnumerable ProtocolsSource
            {
                get
                {
                    return _protocolsSource; ;
                }
                set
                {
                    _protocolsSource = value;
                    RaiseEvent("ProtocolsSource");
                }
            }
            /// <summary>
            /// Each read builds a new ObservableCollection copied from the shared list, so changes
            /// to it don't reach Protocols.
            /// </summary>
            public ObservableCollection<Protocol> GwProtocols => new ObservableCollection<Protocol>(Protocols.GwFlexProtocols);
            public ObservableCollection<Protocol> DataAcqProtocols => new ObservableCollection<Protocol>(Protocols.DataAcqFlexProtocols);
            public ObservableCollection<Protocol> EnergyMeterProtocols => new ObservableCollection<Protocol>(Protocols.EnergyMeterFlexProtocols);
            public void UseGwProtocols() { ProtocolsSource = GwProtocols; }
            public void UseDataAcqProtocols() { ProtocolsSource = DataAcqProtocols; }
            public void UseEnergyMeterProtocols() { ProtocolsSource = EnergyMeterProtocols; }
            public Protocol CurrProtocol
            {
                get
                {
                    return currProtocol;
                }
                set
                {
                    currProtocol = value;
                    RaiseEvent("CurrProtocol");
                }
            }
            public string FwPath
            {
                get
                {
                    return fwpath;
                }
                set
                {
                    fwpath = value;
                    RaiseEvent("FwPath");
                }
            }
            public bool Enabled
            {
                get
                {
                    return enabled;
                }
                set
                {
                    enabled = value;
                    RaiseEvent("Enabled");
                }
            }
            public string Status
            {
                get
                {
                    return status;
                }
                set
                {
                    status = value;
                    RaiseEvent("Status");
                }
            }

            public int Percent
            {
                get
                {
                    return percent;
                }
                set
                {
                    percent = value;
                    RaiseEvent("Percent");
                }
            }
            public int Phase
            {
                get { return phase; }
                set { phase = value; RaiseEvent("Phase"); }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// The name passed must match a property name exactly, as bindings match on it; with no
            /// listener the null-conditional call does nothing.
            /// </summary>
            public void RaiseEvent(string propname)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propname));
            }
        }

    }
}
