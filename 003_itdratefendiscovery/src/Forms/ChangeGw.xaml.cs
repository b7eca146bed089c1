/*
 * A WPF dialog that changes a scanned gateway's protocol by uploading a firmware file to it and
 * then rebooting it. The constructor finds the device's current protocol in the gateway catalog,
 * points a UniversalGateway at it, and proposes the newest firmware file for that protocol.
 * Picking another protocol in the combo box downloads the latest firmwares and refreshes the
 * proposed path. OK hands the chosen file to a BackgroundWorker that sends it with progress,
 * issues a reboot and counts down ten seconds. All of this reaches the window only through the
 * bound ViewModel, and Enabled is turned off while work is running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.ComponentModel;
using it.dratefen.helpers;
using it.dratefen.discovery.Classes;
using static it.dratefen.discovery.Classes.Workspace;
using it.dratefen.log;
using it.dratefen.discovery.Classes.Scan;
using System.Windows.Markup;
using it.dratefen.discovery.Classes.Gateway;
using it.dratefen.lang;

namespace it.dratefen.discovery.Forms
{
    /// <summary>
    /// Interaction logic for ChangeGw.xaml
    /// </summary>
    public partial class ChangeGw : Window
    {
        /// <summary>
        /// Bound as DataContext; every view update goes through its setters.
        /// </summary>
        ViewModel vm = new ViewModel();
        ScannedDevice device;
        BackgroundWorker worker;

        /// <summary>
        /// Shared with ugw, which reads folders from it, and switched to a new protocol on each
        /// combo selection.
        /// </summary>
        FwManager fwManager;
        UniversalGateway ugw;


        public ChangeGw(ScannedDevice device)
        {
            InitializeComponent();
            Title = i18n.get("Cambia protocollo");
            DataContext = vm;
            this.device = device;
            vm.Enabled = false;
            // The manager starts on MODBUSTCP; its protocol changes only in
            // Protocol_SelectionChanged.
            fwManager = new FwManager(device, (Classes.Flex.ProtocolId)ProtocolId.MODBUSTCP);
            vm.Enabled = true;
            // Throws InvalidOperationException when the device's protocol is not in
            // GatewayProtocols, for example PROFINETRT.
            vm.CurrProtocol = Protocols.GatewayProtocols.Where(p => p.Id.Equals((ProtocolId)this.device.WorkingFlexProtocol)).First();
            ugw = new UniversalGateway(fwManager);
            // Setting WorkingProtocol recomputes the firmware folder, so it must come before
            // GetMostRecentFwPath.
            ugw.WorkingProtocol = vm.CurrProtocol;
            vm.FwPath = ugw.GetMostRecentFwPath();
            worker = new BackgroundWorker()
            {
                WorkerReportsProgress = true
            };
            worker.DoWork += run;
            worker.ProgressChanged += progress;
            worker.RunWorkerCompleted += completed;
            worker.WorkerSupportsCancellation = true;

        }

        void OK_Click(object sender, RoutedEventArgs e)
        {
            // Each handler returns while the worker is busy, so a second upload or a close cannot
            // start in the middle of one.
            if (worker.IsBusy)
                return;
            if (!File.Exists(filename.Text))
            {
                HelperDialog.ErrorDialog("Il file non esiste!", null);
                return;
            }
            // better be sure
            if (!HelperDialog.YesNoDialog(L.T("Sei sicuro di voler continuare con il cambio di protocollo?")))
                return;
            vm.Enabled = false;
            // The path goes in as DoWorkEventArgs.Argument and is read back in run.
            worker.RunWorkerAsync(filename.Text);
        }

        void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (worker.IsBusy)
                return;
            Close();
        }

        void Select_Click(object sender, RoutedEventArgs e)
        {
            if (worker.IsBusy)
                return;
            // The firmware subfolder is the lower-cased protocol Name, e.g. PROFINETIO gives
            // "profinetio" under the common fw\gw folder.
            var folderName = Protocols.GatewayProtocols.Where(p => p.Id.Equals((CbProtocol.SelectedValue as Protocol).Id)).First().Name.ToLower();
            var allFwPath = System.IO.Path.Combine(HelperWorkspace.Folder(WorkspaceDirectory.COMMONAPPDATA), Constants.DOCUMENTS, "fw\\gw");
            var binPath = System.IO.Path.Combine(allFwPath, folderName);
            var file = HelperDialog.OpenFile("Firmware|*.bin", binPath);
            // File.Exists is false for null or empty, so a cancelled picker leaves the text
            // unchanged.
            if (File.Exists(file))
            {
                filename.Text = file;
            }
        }

        void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing while busy needs confirmation; confirming only closes the window and does
            // not cancel the worker.
            if (worker.IsBusy && ! HelperDialog.YesNoDialog(L.T("Sicuro di chiudere?")))
            {
                e.Cancel = true;
                return;
            }
            // Percent reaches 100 only through the final report in run; ?? keeps a DialogResult
            // that was already set.
            if (vm.Percent >= 100)
            {
                DialogResult = DialogResult ?? true;
            }
        }

        /// <summary>
        /// Runs on the worker thread; exceptions are caught and passed to completed through
        /// e.Result, not rethrown.
        /// </summary>
        void run(object sender, DoWorkEventArgs e)
        {
            DateTime ts = DateTime.Now;
            try
            {
                // The target is identified by the scanned device's MAC alone.
                sdd.Device device = new sdd.Device()
                {
                    HW = this.device.MAC,
                };
                string fullname = e.Argument as string;
                vm.Phase = 1;
                // send the file and wait for completion using the action as callback
                it.dratefen.discovery.Classes.Workspace.Discovery.SendFile(device, fullname, sdd.FileType.GATEWAY, delegate (double len, double count)
                {
                    // Example: len 200000 and count 50000 give 25.00, reported as 25.
                    double percent = Math.Round((count / len) * 100d, 2);
                    double elapsed = Math.Round((DateTime.Now - ts).TotalSeconds, 0);
                    worker.ReportProgress(Convert.ToInt32(percent), string.Format(L.T("[1/2] Inviato {0}% ({1}s)"), percent, elapsed));
                });
                vm.Phase = 2;
                // The reboot is sent only after SendFile returns, so the device restarts on the
                // uploaded file.
                it.dratefen.discovery.Classes.Workspace.Discovery.SendCommand(device, sdd.CommandType.REBOOT);
                // wait some time...
                sleep(10, L.T("[2/2] Riavvio {0}% ({1}s)..."));
                worker.ReportProgress(100, L.T("Aggiornamento effettuato."));
            }
            catch (Exception ex)
            {
                // The exception is stored as Result because DoWork returns normally; CancelAsync
                // only sets CancellationPending, so completed still sees Result.
                e.Result = ex;
                worker.CancelAsync();
            }
        }

        /// <summary>
        /// Blocks the worker thread about one second per step. Example: count 10 at i = 3 gives
        /// 30.00, reported as 30; the last step reports 90.
        /// </summary>
        void sleep(int count, string label)
        {
            DateTime now = DateTime.Now;
            for (int i = 0; i < count; i++)
            {
                decimal percent = Math.Round(Convert.ToDecimal(i) / Convert.ToDecimal(count) * 100, 2);
                double elapsed = Math.Round((DateTime.Now - now).TotalSeconds, 0);
                worker.ReportProgress(Convert.ToInt32(percent), string.Format(label, percent, elapsed));
                Task.Delay(1000).Wait();
            }
        }

        /// <summary>
        /// Raised on the thread that started the worker, so the view model is updated there.
        /// </summary>
        void progress(object sender, ProgressChangedEventArgs e)
        {
            vm.Percent = e.ProgressPercentage;
            vm.Status = e.UserState as string;
        }

        /// <summary>
        /// A null Result means success. Close then reaches Window_Closing with Percent at 100, so
        /// DialogResult becomes true. On failure the window stays open and the controls are enabled
        /// again.
        /// </summary>
        void completed(object sender, RunWorkerCompletedEventArgs e)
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
                HelperDialog.ErrorDialog(L.T("Errore: {0}", (e.Result as Exception).Message), null);
            }
        }

        /// <summary>
        /// A new protocol takes effect in this order: gateway first, then the manager's protocol,
        /// then a synchronous firmware download on this thread, then the refreshed selection and
        /// path.
        /// </summary>
        void Protocol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (CbProtocol.SelectedItem == null) return;
            // A selection equal to the current protocol does nothing, so no download is repeated.
            if ((cb.SelectedValue as Protocol).Id == ugw.WorkingProtocol.Id)
            {   // do nothing: an already-set protocol is being selected
                return;
            }
            Logs.Debug("PROTOCOLLO selezionato: {0}", (cb.SelectedValue as Protocol).Name);
            ugw.WorkingProtocol = cb.SelectedValue as Protocol;
            vm.Enabled = false;
            fwManager.CurrentProtocol = (Classes.Flex.ProtocolId)ugw.WorkingProtocol.Id;
            fwManager.DownloadLatestFirmwares();
            vm.Enabled = true;
            vm.CurrProtocol = Protocols.GatewayProtocols.Where(p => p.Id.Equals(ugw.WorkingProtocol.Id)).First();
            vm.RaiseEvent("CurrProtocol");
            vm.FwPath = ugw.GetMostRecentFwPath();
        }

        /// <summary>
        /// Each setter raises PropertyChanged without comparing values, so every assignment
        /// notifies the bindings.
        /// </summary>
        class ViewModel : INotifyPropertyChanged
        {
            bool enabled = true;
            string status = L.T("Pronto");
            string fwpath = string.Empty;

            int percent;
            int phase;
            Protocol currProtocol;
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Returns the shared static list itself, not a copy.
            /// </summary>
            public List<Protocol> GwProtocols
            {
                get
                {
                    return Protocols.GatewayProtocols;
                }
            }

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
                get
                {
                    return phase;
                }
                set
                {
                    phase = value;
                    RaiseEvent("Phase");
                }
            }

            /// <summary>
            /// Public so the window can force a refresh of a property whose value has not changed.
            /// </summary>
            public void RaiseEvent(string propname)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propname));
            }
        }
    }
}
