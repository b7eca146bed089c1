/*
 * A dialog that uploads a firmware file to one scanned device over HTTP(S) and tracks progress on
 * a BackgroundWorker. OK_Click packs the file, credentials and timeout into a tuple for runCGI.
 * runCGI starts sendFileCGI, runs a fixed countdown through sleep, then waits for the upload and
 * checks the device's reply. Progress flows from ReportProgress through progressCGI into the bound
 * ViewModel. Failures are returned through e.Result rather than thrown, and completedCGI reads
 * them. The responseStream field and the worker's cancellation flag are shared between the upload
 * and the countdown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using it.dratefen.discovery.Classes;
using it.dratefen.discovery.Classes.Scan;
using it.dratefen.helpers;
using it.dratefen.lang;
using it.dratefen.log;
using it.dratefen.sdd;
using Newtonsoft.Json;

namespace it.dratefen.discovery.Forms;

/// <summary>
/// Interaction logic for Firmware.xaml
/// </summary>
public partial class Firmware : Window
{

    /// <summary>
    /// The window's DataContext. Each setter raises PropertyChanged even when the value has not
    /// changed, so bindings refresh on every assignment.
    /// </summary>
    private class ViewModel : INotifyPropertyChanged{

        private bool isHttps = false;
        private bool enabled = true;
        private Visibility flex = Visibility.Hidden;
        private string status = L.T("Pronto");
        private int percent = 0;
        private int phase = 0;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsHttps { get => isHttps; set{isHttps = value; raise(nameof(IsHttps)); }} 
        public bool Enabled { get => enabled; set{enabled = value; raise(nameof(Enabled)); }} 
        public Visibility Flex { get => flex; set{flex = value; raise(nameof(Flex)); }} 
        public string Status { get => status; set{status = value; raise(nameof(Status)); }} 
        public int Percent { get => percent; set{percent = value; raise(nameof(Percent)); }} 
        public int Phase { get => phase; set{phase = value; raise(nameof(Phase)); }} 

        public void raise(string propname)
        {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propname));
        }
    }

    /// <summary>
    /// The shape of the token-login reply. Only the token field is read; any other fields are
    /// ignored by deserialisation.
    /// </summary>
    class JSONLoginResponse
    {
        public string token { get; set; }
    }


    private ScannedDevice device = null;
    private BackgroundWorker worker = null;
    private FwManager fwManager = null;
    /// <summary>
    /// Written by sendFileCGI when the upload finishes and read by runCGI afterwards. Null means no
    /// reply arrived.
    /// </summary>
    private byte[] responseStream = null;

    private string Version => device.fwVersion;

    private ViewModel vm = new ViewModel();

    public Firmware(ScannedDevice device)
    {
        InitializeComponent();

        vm.Flex = device.IsFlexLogoVisible;

        this.DataContext = vm;

        this.device = device;

        fwManager = new FwManager(device);

        // WorkerSupportsCancellation must be true because sendFileCGI and runCGI call CancelAsync,
        // which throws when cancellation is not supported.
        worker = new BackgroundWorker()
        {
            WorkerReportsProgress = true,
        };
        worker.DoWork += runCGI;
        worker.ProgressChanged += progressCGI ;
        worker.RunWorkerCompleted += completedCGI;
        worker.WorkerSupportsCancellation = true;
    }


    private void TextBoxUser_GotFocus(object sender, RoutedEventArgs e)
    {
        TextBox t = (TextBox)sender;
        // Clears the field on focus only when it still shows the default user name, so the user
        // does not have to delete it before typing.
        if (t.Text == fwManager.GetDefaultCredentials().Item1)
        {
            t.Text = string.Empty;
        }
    }
    private void TextBoxPswd_GotFocus(object sender, RoutedEventArgs e)
    {
        TextBox t = (TextBox)sender;
        if (t.Text == fwManager.GetDefaultCredentials().Item2)
        {
            t.Text = string.Empty;
        }
    }

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        // Every button handler returns early while an upload is running, so only one run can exist
        // at a time.
        if (worker.IsBusy)
            return;

        if (!File.Exists(this.filename.Text))
        {
            HelperDialog.ErrorDialog("Il file non esiste!");
            return;
        }

        vm.Enabled = false;

        string fname = this.filename.Text;
        // Empty fields fall back to "admin", which means runCGI's null fallbacks never apply to
        // calls made from here.
        string username = string.IsNullOrEmpty(this.username.Text) ? "admin" : this.username.Text;
        string password = string.IsNullOrEmpty(this.password.Text) ? "admin" : this.password.Text;

        // runCGI treats this value as a number of one-second countdown steps.
        int timeout = Constants.FW_UPDATE_TIMEOUT;

        var package = new Tuple<string, string, string, int>(fname, username, password, timeout);
        
        worker.RunWorkerAsync(package);
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        if (worker.IsBusy)
            return;

        this.Close();
    }

    private void Select_Click(object sender, RoutedEventArgs e)
    {
        if (worker.IsBusy)
            return;

        var file = HelperDialog.OpenFile("Firmware|*.bin");

        if (File.Exists(file))
        {
            this.filename.Text = file;
        }
    }

    private void Download_Click(object sender, RoutedEventArgs e)
    {
        if (worker.IsBusy)
            return;

        fwManager.DownloadLatestFirmwares(device.WorkingFlexProtocol);

        // Fills the file box with the newest-named file in the firmware folder after the download
        // call returns.
        this.filename.Text = GetMostRecentDownloadedFw(fwManager.GetFwPath());
    }

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Closing during an upload needs a confirmation. Answering no cancels the close.
        if (worker.IsBusy)
        {
            if (!HelperDialog.YesNoDialog(L.T("Sicuro di chiudere?")))
            {
                e.Cancel = true;
                return;
            }
        }

        // A countdown that reached 100 marks the dialog as successful, unless a result was already
        // set. completedCGI resets Percent on failure so that a failed run does not pass this
        // check.
        if (vm.Percent >= 100)
        {
            if (this.DialogResult == null)
                this.DialogResult = true;
        }
    }


    private string GetMostRecentDownloadedFw(string fullFwPath)
    {
        if (string.IsNullOrEmpty(fullFwPath))
        {
            return string.Empty;
        }

        if (!Directory.Exists(fullFwPath))
        {
            return string.Empty;
        }

        // Picks the last name in string order, not the newest date. For example, "fw_1.9.bin"
        // sorts after "fw_1.10.bin" and is returned. Every file in the folder is a candidate,
        // whatever its extension.
        var list = Directory.GetFiles(fullFwPath).OrderBy(f => f);
        if (list.Count() <= 0)
        {
            return string.Empty;
        }

        return list.Last();
    }


    private async Task sendFileCGI(string fullPath, string user, string pswd, int timeout, string fwUpdFuncName)
    {
        int port = device.WebServerPort;
        string ip = device.WebServerIP;
        string protocol = "http";

        // In HTTPS mode the device's stored port is replaced by the default HTTPS port. The
        // callback accepts certificates that have no policy errors, or any certificate from the
        // device's own IP.
        if (vm.IsHttps)
        {
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                sslPolicyErrors == SslPolicyErrors.None || (sender as HttpWebRequest)?.RequestUri.Host == ip;
            protocol = "https";
            port = Constants.DEFAULT_HTTPS_WEB_SERVER_PORT;
        }

        string token = string.Empty;

        string fwUpdUrl = $"{protocol}://{Uri.EscapeDataString(user)}:{Uri.EscapeDataString(pswd)}@{ip}:{port}/{fwUpdFuncName}";

        string fwLoginUrl = string.Empty;

        // With token auth the URLs carry no user info. Credentials travel only in the login body.
        if (device.HasTokenAuth)
        {
            fwLoginUrl = $"{protocol}://{ip}:{port}/{device.FwLoginName}";
            fwUpdUrl = $"{protocol}://{ip}:{port}/{fwUpdFuncName}";

            Logs.Info("FW UPDATE CGI login URL: {0}", fwLoginUrl);
        }

        Logs.Info("FW UPDATE CGI update URL: {0}", $"{protocol}://{ip}:{port}/{fwUpdFuncName}");

        try
        {
            using (var webClient = new WebClient())
            {
                if (device.HasTokenAuth)
                {
                    webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    webClient.Headers.Add("Accept", "text/plain");

                    string jsonStr = JsonConvert.SerializeObject(new
                    {
                        username = user,
                        password = pswd
                    });

                    //Attenzione usare async/await altrimenti il worker si chiude e si pianta il programma!
                    string jsonResult = await webClient.UploadStringTaskAsync(fwLoginUrl, jsonStr);
                    // A missing or empty token stops the update before any firmware is sent.
                    JSONLoginResponse response = JsonConvert.DeserializeObject<JSONLoginResponse>(jsonResult);
                    if (response != null && !string.IsNullOrEmpty(response.token))
                    {
                        token = response.token;
                        Logs.Info("Token ottenuto: {0}", "***");
                        webClient.Headers.Add("Authorization", "Bearer " + token);
                    }
                    else
                    {
                        Logs.Error("Token non ottenuto o vuoto!");
                        throw new Exception("Login error: no token or empty token");
                    }

                    // The bearer header added above goes with this request because it shares the
                    // same WebClient.
                    responseStream = await webClient.UploadFileTaskAsync(new Uri(fwUpdUrl), fullPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)).ConfigureAwait(false);
                }
                else //Modello flex originale
                {
                    CredentialCache credentialCache = new CredentialCache
                    {
                        { new Uri(fwUpdUrl), "Basic", new NetworkCredential(user, pswd) }
                    };

                    webClient.Credentials = credentialCache;
                    //C'era un bug perché non reinterpretava il \ in /
                    responseStream = await webClient.UploadFileTaskAsync(new Uri(fwUpdUrl), fullPath.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)).ConfigureAwait(false);
                }
            }
        }
        catch (Exception ex)
        {
            Logs.Error("Exception: {0}", ex.Message);

            // Setting the cancellation flag ends the countdown loop in sleep early. The rethrow
            // then surfaces in runCGI when it waits for the upload.
            worker.CancelAsync();
            throw;
        }
        finally
        {
            // The device's own certificate is accepted for this upload only, not for the rest of the process.
            ServicePointManager.ServerCertificateValidationCallback = null;
        }
    }

    private void runCGI(object sender, DoWorkEventArgs e)
    {
        try
        {
            // Item4 is the countdown length in seconds, not a network timeout.
            var package = e.Argument as Tuple<string, string, string, int>;
            var fname = package.Item1;
            var username = package.Item2 ?? fwManager.GetDefaultCredentials().Item1;
            var password = package.Item3 ?? fwManager.GetDefaultCredentials().Item2;
            var timeout = package.Item4;

            // The dialog gives a full path, and Path.Combine discards earlier parts when a later
            // one is rooted. So "C:\fw\a.bin" stays as it is; a bare "a.bin" is placed under the
            // base and device-type folders, which become "unknown" when the entry is null.
            string fullPath = Path.Combine(Workspace.fullFwBasePath, CapabilityTypes.FolderPathList[device.type] ?? "unknown", fname);

            // Cleared first so that a reply from an earlier attempt cannot count as success.
            responseStream = null;
            // Not awaited here: the upload runs while the countdown below reports progress.
            var upload = sendFileCGI(fullPath, username, password, timeout, device.FwUpdFuncName);

            this.sleep(timeout, L.T("Aggiornamento in corso {0}% ({1}s)..."));
            // The wait is the least the device needs: a slower upload is awaited, and its error
            // is thrown here.
            upload.GetAwaiter().GetResult();

            // Null means the upload finished without setting a reply. An exception would already
            // have been thrown by GetResult.
            if (responseStream == null)
            {
                Logs.Error("ERROR: The web server did not reply!");
                throw new Exception(L.T("Errore del server in aggiornamento FW"));
            }

            string response = System.Text.Encoding.UTF8.GetString(responseStream, 0, responseStream.Length);
            //Attenzione che c'è anche il codice OKpageWaitUpd,1 -> pageWaitUpd richiede il countdown perché la scheda riavvia
            if ("OK|pageWaitUpd".Split('|').Any(s => response.Contains(s)) || response.Trim() == "1")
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
            // The exception is passed as the result and e.Cancel stays unset.
            // RunWorkerCompletedEventArgs.Result throws when a run is marked cancelled, so the
            // completed handler can only read it this way. A null result therefore means success.
            e.Result = ex;

            worker.CancelAsync();
        }
    }

    private void runUDP(object sender, DoWorkEventArgs e)
    {
        try
        {
            DateTime ts = DateTime.Now;
            Device device = new Device() { HW = this.device.MAC };
            string fname = e.Argument as string;

            // Phase 1 is the file transfer. Phase 2 is the reboot wait.
            vm.Phase = 1;
            Workspace.Discovery.SendFile(device, fname, FileType.FIRMWARE, (len, count) =>
            {
                // The transfer callback reports count out of len as a percentage, with the seconds
                // elapsed since the start of this method.
                double percent = Math.Round(count * 100 / len, 2);
                double time = Math.Round((DateTime.Now - ts).TotalSeconds, 0);
                worker.ReportProgress(Convert.ToInt32(percent), string.Format(L.T("[1/2] Inviato {0}% ({1}s)"), percent, time));
            });

            vm.Phase = 2;
            // Once the file is sent, a reboot command follows, then a fixed ten-step countdown,
            // and finally an explicit 100% report.
            Workspace.Discovery.SendCommand(device, CommandType.REBOOT);

            this.sleep(10, L.T("[2/2] Riavvio {0}% ({1}s)..."));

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

    private void progressCGI(object sender, ProgressChangedEventArgs e)
    {
        vm.Percent = e.ProgressPercentage;
        vm.Status = e.UserState as string;
    }

    private void completedUDP(object sender, RunWorkerCompletedEventArgs e)
    {
        vm.Enabled = true;

        // As in completedCGI, a null result means success, and the window closes only in that
        // case.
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
    /// Runs once the worker has finished. Enabled is turned back on in both outcomes. On success,
    /// closing goes through Window_Closing without a prompt because the worker is no longer busy.
    /// </summary>
    private void completedCGI(object sender, RunWorkerCompletedEventArgs e)
    {
        vm.Enabled = true;

        if (e.Result == null)
        {
            HelperDialog.InfoDialog(L.T("Firmware aggiornato!"));
            this.Close();
        }
        else
        {
            // The countdown may already have reached 100 before the upload error surfaced.
            // Resetting keeps Window_Closing from reporting success.
            vm.Percent = 0;
            HelperDialog.ErrorDialog(L.T("Errore: {0}", (e.Result as Exception).Message));
        }
    }

    /// <summary>
    /// Reports progress, then waits one second, for count steps, stopping early once cancellation
    /// is pending. The label gets the percentage as {0} and the whole seconds elapsed as {1}.
    /// </summary>
    private void sleep(int count, string label)
    {
        DateTime ts = DateTime.Now;
        for (int i = 0; i < count && !worker.CancellationPending; i++)
        {
            // The step number over count, as a percentage. With count 3 the steps report 33.33,
            // 66.67 and 100, which ReportProgress receives as 33, 67 and 100.
            decimal percent = Math.Round((Convert.ToDecimal(i + 1) / count) * 100, 2);
            double time = Math.Round((DateTime.Now - ts).TotalSeconds, 0);
            worker.ReportProgress(Convert.ToInt32(percent), string.Format(label, percent, time));
            Task.Delay(1000).Wait();
        }
    }
}
