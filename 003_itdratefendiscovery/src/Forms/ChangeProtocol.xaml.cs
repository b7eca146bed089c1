/*
 * Lets the user pick a new flex protocol for a scanned gateway, energy meter or data acquisition
 * device and upload the matching firmware file to the device's web server. The constructor reads
 * the device type to choose the protocol list and the current protocol, then wires a
 * BackgroundWorker to the CGI handlers. OK_Click packs file, credentials and timeout into a tuple
 * for runCGI. runCGI starts the upload in sendFileCGI, runs a one-second-per-step countdown and
 * then checks the reply stored in the shared responseStream field. Progress and errors reach the
 * UI only through the ViewModel, whose Enabled flag blocks the controls while the worker runs.
 */
using it.dratefen.discovery.Classes;
using it.dratefen.discovery.Classes.Flex;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;
using System.Linq;
using it.dratefen.helpers;
using it.dratefen.discovery.Classes.Scan;
using System.Collections;
using System.Collections.ObjectModel;
using it.dratefen.log;
using it.dratefen.lang;
using it.dratefen.sdd;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;


namespace it.dratefen.discovery.Forms
{

    public partial class ChangeProtocol : Window
    {

        #region VIEWMODEL
        /// <summary>
        /// Window state for the bindings, with the window as its DataContext; each setter stores
        /// the value and then raises PropertyChanged with the property name.
        /// </summary>
        private class ViewModel : INotifyPropertyChanged
        {
            #region ATTRIBUTES
            // Default = false;
            private bool isHttps = false;
            // Defaut: no progress
            private int percent = 0;
            // Defaut: fase non registrata
            private int phase = 0;

            /// <summary>
            /// Protocol the device is set to use; Protocol_SelectionChanged replaces it with the
            /// list instance of the chosen protocol.
            /// </summary>
            private Protocol currProtocol;
            private IEnumerable _protocolsSource;

            /// <summary>
            /// Protocol list currently offered; set through one of the Use methods, chosen by the
            /// device type.
            /// </summary>
            public IEnumerable ProtocolsSource
            {
                get { return _protocolsSource; }
                set
                {
                    _protocolsSource = value;
                    RaiseEvent("ProtocolsSource");
                }
            }

            #endregion ATTRIBUTES

            #region CONSTRUCTOR
            public ViewModel()
            {
            }
            #endregion CONSTRUCTOR

            #region PROPERTIES
            /// <summary>
            /// Each get builds a new collection from the static list, so items can be added to it
            /// without touching Protocols.
            /// </summary>
            public ObservableCollection<Protocol> GwProtocols
            {
                get { return new ObservableCollection<Protocol>(Protocols.GwFlexProtocols); }
            }
            public ObservableCollection<Protocol> DataAcqProtocols
            {
                get { return new ObservableCollection<Protocol>(Protocols.DataAcqFlexProtocols); }
            }
            public ObservableCollection<Protocol> EnergyMeterProtocols
            {
                get { return new ObservableCollection<Protocol>(Protocols.EnergyMeterFlexProtocols); }
            }
            public void UseGwProtocols()
            {
                ProtocolsSource = GwProtocols;
            }
            public void UseDataAcqProtocols()
            {
                ProtocolsSource = DataAcqProtocols;
            }
            public void UseEnergyMeterProtocols()
            {
                ProtocolsSource = EnergyMeterProtocols;
            }

            public Protocol CurrProtocol
            {
                get { return currProtocol; }
                set { currProtocol = value; RaiseEvent("CurrProtocol"); }
            }

            private bool enabled = true;
            public bool Enabled
            {
                get { return enabled; }
                set { enabled = value; RaiseEvent("Enabled"); }
            }

            private string status = L.T("Pronto");
            public string Status
            {
                get { return status; }
                set { status = value; RaiseEvent("Status"); }
            }

            public string FwPath
            {
                get { return fwpath; }
                set { fwpath = value; RaiseEvent("FwPath"); }
            }
            public bool IsHttps
            {
                get { return isHttps; }
                set { isHttps = value; RaiseEvent("IsHttps"); }
            }
            public int Percent
            {
                get { return percent; }
                set { percent = value; RaiseEvent("Percent"); }
            }

            public int Phase
            {
                get { return phase; }
                set { phase = value; RaiseEvent("Phase"); }
            }
            #endregion PROPERTIES

            #region EVENTS HANDLING

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Works with a null PropertyChanged: the event is raised only when a handler is
            /// attached.
            /// </summary>
            public void RaiseEvent(string propname)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propname));
            }

            private string fwpath = string.Empty;
            #endregion EVENTS HANDLING
        }
        #endregion VIEWMODEL

        #region ATTRIBUTES

        private ViewModel vm = new ViewModel();

        private ScannedDevice device;
        private BackgroundWorker worker;

        private FwManager fwManager;

        private UniversalFlexDevice ugw;
        /// <summary>
        /// Raw reply of the last upload, written by sendFileCGI and read by runCGI after the upload
        /// task ends.
        /// </summary>
        private byte[] responseStream = null;
        

        #endregion ATTRIBUTES

        #region CONSTRUCTOR
        /// <summary>
        /// A device whose WorkingFlexProtocol Id is missing from the chosen list makes First throw,
        /// so the window is never built.
        /// </summary>
        public ChangeProtocol(ScannedDevice device)
        {
            InitializeComponent();
            Title = it.dratefen.lang.i18n.get("Cambia protocollo");
            this.DataContext = vm;

            this.device = device;

            vm.Enabled = false;

            fwManager = new FwManager(device);
            vm.Enabled = true;

            // The device type picks both the starting protocol and the list offered; any other
            // type shows an error and closes before the worker is created, which is why
            // Window_Closing tests worker for null.
            switch (device.type)
            {
                case CapabilityType.GATEWAY:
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
                    HelperDialog.ErrorDialog(L.T("Dispositivo NO FLEX"));
                    Close();
                    return;
            }
            // The firmware path shown at start is the most recent one for the device's current
            // protocol.
            ugw = new UniversalFlexDevice(fwManager);
            ugw.WorkingProtocol = vm.CurrProtocol;
            vm.FwPath = ugw.GetMostRecentFwPath();

            // Only the CGI handlers are attached, and CancelAsync is called only after
            // WorkerSupportsCancellation has been set true.
            worker = new BackgroundWorker() { WorkerReportsProgress = true };
            worker.DoWork += runCGI;
            worker.ProgressChanged += progressCGI;
            worker.RunWorkerCompleted += completedCGI;
            worker.WorkerSupportsCancellation = true;
        }
        #endregion CONSTRUCTOR

        #region EVENTS HANDLING
        /// <summary>
        /// Clears the user field on focus only while it still holds the default user name, so a
        /// typed name is kept.
        /// </summary>
        private void TextBoxUser_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Text == fwManager.GetDefaultCredentials().Item1)
            {
                tb.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same as the user field, but compared with the default password.
        /// </summary>
        private void TextBoxPswd_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Text == fwManager.GetDefaultCredentials().Item2)
            {
                tb.Text = string.Empty;
            }
        }

        /// <summary>
        /// Nothing starts while an update runs, the file must exist and the user must confirm; the
        /// controls stay disabled until completedCGI.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (worker.IsBusy)
                return;

            if (!File.Exists(filename.Text))
            {
                HelperDialog.ErrorDialog("Il file non esiste!");
                return;
            }
            if (!HelperDialog.YesNoDialog(L.T("Sei sicuro di voler continuare con il cambio di protocollo?")))
                return;

            vm.Enabled = false;

            string _filename = filename.Text;
            // An empty field is sent as "admin", so runCGI never sees a null user or password
            // here.
            string user = string.IsNullOrEmpty(username.Text) ? "admin" : username.Text;// Takin default value
            string pswd = string.IsNullOrEmpty(password.Text) ? "admin" : password.Text; // Taking default value
            int timeout = Constants.FW_UPDATE_TIMEOUT;

            // Item order is file, user, password, timeout; runCGI reads the tuple by these
            // positions.
            var argument = new Tuple<string, string, string, int>(_filename, user, pswd, timeout);
            
            worker.RunWorkerAsync(argument);
        }

        /// <summary>
        /// Closing is refused while the worker is busy; Window_Closing asks for confirmation when
        /// the window is closed another way.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (worker.IsBusy)
                return;

            Close();
        }
        /// <summary>
        /// Opens the file dialog in a subfolder named after the selected protocol, in lower case,
        /// under the documents firmware folder.
        /// </summary>
        private void Select_Click(object sender, RoutedEventArgs e)
        {
            if (worker.IsBusy)
                return;

            // The selected value is looked up again by Id in the current source; a null selection
            // or an Id missing from the list throws here.
            string lname = vm.ProtocolsSource.Cast<Protocol>().Where(p => p.Id.Equals((CbProtocol.SelectedValue as Protocol).Id)).First().Name.ToLower();
            string fwNotUpdatedDevicePath = Path.Combine(HelperWorkspace.Folder(WorkspaceDirectory.Documents), Constants.DOCUMENTS, Constants.BASE_FW_PATH);
            string filterPath = CapabilityTypes.FolderPathList[device.type];

            string path = it.dratefen.helpers.HelperDialog.OpenFile("Firmware|*.bin", Path.Combine(fwNotUpdatedDevicePath, lname));
            // A cancelled dialog leaves the field as it was, since File.Exists is false for a null
            // or empty path.
            if (File.Exists(path))
            {
                filename.Text = path;
            }
        }

        /// <summary>
        /// Switching protocol downloads that protocol's latest firmwares and shows the newest file
        /// path for it.
        /// </summary>
        private void Protocol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if (CbProtocol.SelectedItem == null)
                return;
            // Choosing the protocol already in use does nothing, so no download is repeated.
            if ((cb.SelectedValue as Protocol).Id == ugw.WorkingProtocol.Id)
                return;
            Logs.Debug("PROTOCOLLO selezionato: {0}", (cb.SelectedValue as Protocol).Name);
            ugw.WorkingProtocol = cb.SelectedValue as Protocol;
            vm.Enabled = false;
            // Runs on the UI thread, so the window waits until the download returns.
            fwManager.DownloadLatestFirmwares(ugw.WorkingProtocol.Id);
            vm.Enabled = true;
            // Takes the instance from the current list so CurrProtocol matches an item of the
            // combo box, then raises the change again.
            vm.CurrProtocol = vm.ProtocolsSource.Cast<Protocol>().Where(p => p.Id.Equals(ugw.WorkingProtocol.Id)).First();
            vm.RaiseEvent("CurrProtocol"); // Forza l'aggiornamento del campo
            vm.FwPath = ugw.GetMostRecentFwPath();


        }

        /// <summary>
        /// A close during an update needs confirmation; a close after reaching 100 percent returns
        /// true to the caller unless a result was already set.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (worker != null && worker.IsBusy)
            {
                if (!HelperDialog.YesNoDialog(L.T("Sicuro di chiudere?")))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Percent reaches 100 only on the last countdown step, and completedCGI sets it back
            // to 0 on failure, so a failed update does not return true.
            if (vm.Percent >= 100)
            {
                if (!this.DialogResult.HasValue)
                {
                    this.DialogResult = true;
                }
            }
        }
        #endregion EVENTS HANDLING

        #region PRIVATE

        /// <summary>
        /// Reports progress once a second for count steps, so count is about a number of seconds;
        /// label gets the percent as {0} and elapsed seconds as {1}.
        /// </summary>
        private void sleep(int count, string label)
        {
            DateTime ts = DateTime.Now;
            for (int t = 0; t < count && !worker.CancellationPending; t++)
            {
                // Percent of steps done, two decimals: with count 60 and t 29 it is 30 / 60 * 100
                // = 50.00.
                decimal percent = Math.Round(Convert.ToDecimal(t + 1) / Convert.ToDecimal(count) * 100, 2);
                double elapsed = Math.Round((DateTime.Now - ts).TotalSeconds, 0);
                worker.ReportProgress(Convert.ToInt32(percent), string.Format(label, percent, elapsed));
                // Blocks the worker thread; a pending cancellation ends the loop at the next
                // check, at most one second later.
                Task.Delay(1000).Wait();
            }
        }
        #endregion PRIVATE



        #region DEPRECATED UDP
        /// <summary>
        /// Sends the firmware by file transfer, then asks the device to apply it, reporting phase 1
        /// and 2 to the view model.
        /// </summary>
        private void runUDP(object sender, DoWorkEventArgs e)
        {
            DateTime ts = DateTime.Now;
            try
            {
                Device device = new Device { HW = this.device.MAC };

                string fullPath = e.Argument as string;

                // Comandi per aggiornamento
                vm.Phase = 1;
                // The callback reports bytes sent against the total as the phase 1 percentage.
                Workspace.Discovery.SendFile(device, fullPath, FileType.FIRMWARE, (len, count) =>
                {
                    double percent = Math.Round(count / len * 100.0, 2);
                    double ms = Math.Round((DateTime.Now - ts).TotalSeconds, 0);
                    worker.ReportProgress(Convert.ToInt32(percent), string.Format(L.T("[1/2] Inviato {0}% ({1}s)"), percent, ms));
                });

                // After the apply command, ten one-second steps are counted while the device
                // restarts.
                vm.Phase = 2;
                Workspace.Discovery.SendCommand(device, CommandType.APPLY_FIRMWARE_UPDATE);
                sleep(10, L.T("[2/2] Riavvio {0}% ({1}s)..."));
                worker.ReportProgress(100, L.T("Aggiornamento effettuato."));
            }
            catch (Exception ex)
            {
                e.Result = ex;
                worker.CancelAsync();
                return;
            }
        }
        private void progressUDP(object sender, ProgressChangedEventArgs e)
        {
            vm.Percent = e.ProgressPercentage;
            vm.Status = e.UserState as string;
        }

        /// <summary>
        /// On success shows two messages and closes; on failure keeps the window open with the
        /// error message.
        /// </summary>
        private void completedUDP(object sender, RunWorkerCompletedEventArgs e)
        {
            vm.Enabled = true;
            if (e.Result == null)
            {
                HelperDialog.InfoDialog(L.T("Firmware inviato!"));
                HelperDialog.InfoDialog(L.T("Riavvia il dispositivo secondo tabella!"));
                Close();
            }
            else
            {
                HelperDialog.ErrorDialog(L.T("Errore: {0}", ((Exception)(e.Result)).Message));
            }
        }
        #endregion DEPRECATED UDP

        #region CGI
        /// <summary>
        /// Only the token field of the login reply is read; other JSON fields are ignored.
        /// </summary>
        private class JSONLoginResponse
        {
            public string token { get; set; }
        }

        /// <summary>
        /// Uploads the firmware with either Basic credentials or a bearer token from a login call,
        /// leaving the reply in responseStream.
        /// </summary>
        private async Task sendFileCGI(string fullPath, string user, string pswd, int timeout, string fwUpdFuncName)
        {
            int port = device.WebServerPort;
            string ip = device.WebServerIP;
            string uri_scheme = "http";

            // Dirty fix per avere il SI100 in https
            if (vm.IsHttps)
            {
                // The callback is process-wide: it accepts a certificate with no policy errors or
                // any request whose host is the device IP, and the finally block clears it.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                    (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
                        || (sender is HttpWebRequest request && request.RequestUri.Host == ip));
                uri_scheme = "https";
                port = Constants.DEFAULT_HTTPS_WEB_SERVER_PORT;
            }

            string token = string.Empty;
            // Basic mode: the escaped user and password go into the URL as user info and the HTTP
            // scheme and port chosen above are kept.
            string fwUpdUrl = $"{uri_scheme}://{Uri.EscapeDataString(user)}:{Uri.EscapeDataString(pswd)}@{ip}:{port}/{fwUpdFuncName}";

            // Cambiati con i nuovi SE4200
            string loginUrl = string.Empty;
            string logoutUrl = string.Empty;
            // Token mode replaces the update URL with one without credentials and adds login and
            // token refresh URLs from the device.
            if (device.HasTokenAuth)
            {
                loginUrl = $"{uri_scheme}://{ip}:{port}/{device.FwLoginName}";
                logoutUrl = $"{uri_scheme}://{ip}:{port}/{device.FwTokenRefreshName}";
                fwUpdUrl = $"{uri_scheme}://{ip}:{port}/{fwUpdFuncName}";

                Logs.Info("FLEX CGI login URL: {0}", loginUrl);
            }
            // Logged without the user info, so the password is not written to the log.
            Logs.Info("FLEX CGI update URL: {0}", $"{uri_scheme}://{ip}:{port}/{fwUpdFuncName}");
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    if (device.HasTokenAuth)
                    {
                        // Headers getoni
                        webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                        webClient.Headers.Add("Accept", "text/plain");

                        // Post di login
                        string json = JsonConvert.SerializeObject(new { username = user, password = pswd });

                        // The response token with expiration time 
                        JSONLoginResponse loginResponse = JsonConvert.DeserializeObject<JSONLoginResponse>(await webClient.UploadStringTaskAsync(loginUrl, json));
                        // A missing or empty token throws, so no upload is tried without an
                        // Authorization header.
                        if (loginResponse != null && !string.IsNullOrEmpty(loginResponse.token))
                        {
                            token = loginResponse.token;
                            Logs.Info("Token ottenuto");
                            // Authorization header
                            webClient.Headers.Add("Authorization", "Bearer " + token);
                        }
                        else
                        {
                            // Se non è visibile l'oggetto "token", allora le credenziali sono sbagliate
                            Logs.Error("Token non ottenuto o vuoto!");
                            throw new Exception("Login error: no token or empty token");
                        }

                        // Invio
                        responseStream = await webClient.UploadFileTaskAsync(fwUpdUrl, fullPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)).ConfigureAwait(false);

                    }
                    else
                    {
                        // The credential is bound to the update URL with the Basic scheme.
                        CredentialCache wrCache = new CredentialCache{
                            { new Uri(fwUpdUrl), "Basic", new NetworkCredential(user, pswd) }
                        };

                        webClient.Credentials = wrCache;
                        responseStream = await webClient.UploadFileTaskAsync(fwUpdUrl, fullPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)).ConfigureAwait(false);
                    }
                }
            }
            catch (Exception ex)
            {
                // CancelAsync stops the countdown in runCGI early; the rethrow faults the task so
                // runCGI raises the same error.
                Logs.Error("Exception: {0}", ex.Message);
                worker.CancelAsync();
                throw;
            }
            finally
            {
                // The device's own certificate is accepted for this upload only, not for the rest of the process.
                ServicePointManager.ServerCertificateValidationCallback = null;
            }
        }

        /// <summary>
        /// Runs on the worker thread; any failure is stored in e.Result, and e.Cancel stays false
        /// so completedCGI can read it.
        /// </summary>
        private void runCGI(object sender, DoWorkEventArgs e)
        {
            try
            {
                var param = e.Argument as Tuple<string, string, string, int>;
                // When Item1 is a rooted path, Path.Combine drops the earlier parts and the
                // selected file is used as given.
                string fullPath = Path.Combine(Workspace.fullFwBasePath, CapabilityTypes.FolderPathList[device.type] ?? "unknown", param.Item1);

                string user = param.Item2 ?? fwManager.GetDefaultCredentials().Item1; // non posso scrivere username, ma prendo il default dalla classe fw manager 
                string pswd = param.Item3 ?? fwManager.GetDefaultCredentials().Item2; // password
                int timeout = param.Item4;

                // Comando per aggiornamento
                responseStream = null;
                // Reset first so a reply from an earlier run is never read; the upload then runs
                // while the countdown below proceeds.
                var upload = sendFileCGI(fullPath, user, pswd, timeout, device.FwUpdFuncName);

                sleep(timeout, L.T("Aggiornamento in corso {0}% ({1}s)..."));
                // The wait is the least the device needs: a slower upload is awaited, and its
                // error is thrown here.
                upload.GetAwaiter().GetResult();

                // A finished upload with no bytes stored counts as no reply from the server.
                if (responseStream == null)
                {
                    Logs.Error("ERROR: The web server did not reply!");
                    throw new Exception(it.dratefen.lang.L.T("Errore del server in cambio protocollo"));
                }

                string response = System.Text.Encoding.UTF8.GetString(responseStream, 0, responseStream.Length);

                // Success if the reply contains "OK" or "pageWaitUpd" or is exactly "1" after
                // trimming; any other reply throws.
                if ("OK,pageWaitUpd".Split(',').Any(s => response.Contains(s)) || response.Trim() == "1")
                    Logs.Info("Protocol correctly CHANGED with response: {0}", response);
                else
                {
                    Logs.Error("ERROR: Protocol NOT CHANGED with response: {0}", response);
                    throw new Exception(it.dratefen.lang.L.T("Aggiornamento fallito"));
                }
            }
            catch (Exception ex)
            {
                e.Result = ex;
                worker.CancelAsync();
                return;
            }
        }

        /// <summary>
        /// Runs on the UI thread, copying the worker's percent and status text into the view model.
        /// </summary>
        private void progressCGI(object sender, ProgressChangedEventArgs e)
        {
            vm.Percent = e.ProgressPercentage;
            vm.Status = e.UserState as string;
        }

        /// <summary>
        /// Success closes the window after a message; on failure the percent goes back to 0 and the
        /// controls are enabled again for a retry.
        /// </summary>
        private void completedCGI(object sender, RunWorkerCompletedEventArgs e)
        {
            vm.Enabled = true;
            if (e.Result == null)
            {
                HelperDialog.InfoDialog(L.T("Aggiornamento effettuato."));
                Close();
            }
            else
            {
                vm.Percent = 0;
                HelperDialog.ErrorDialog(L.T("Errore: {0}", ((Exception)(e.Result)).Message));
            }
        }
        #endregion CGI
    }
}
