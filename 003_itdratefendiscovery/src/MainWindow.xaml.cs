/*
 * Main window of the discovery tool: it runs network scans through an Ethernet scanner and sends
 * commands to the device selected in the grid. A scan goes from ScanNetwork_Click to RunScan, then
 * through the worker's DoScan, UpdateScan on each progress report and CompleteScan. The scanner is
 * both the DataContext and the state every handler shares. Device commands run in their own
 * UIWorker, keep any exception as the result, wait for the device and report when done.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using it.dratefen.discovery.Classes;
using it.dratefen.discovery.Classes.Scan;
using it.dratefen.discovery.Forms;
using it.dratefen.helpers;
using it.dratefen.lang;
using it.dratefen.log;
using it.dratefen.sdd;

namespace it.dratefen.discovery
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    private UIWorker worker;
    private IScanner scanner;

    public MainWindow()
    {
      InitializeComponent();
      // Workspace is initialised first because the title reads Workspace.Version and Window_Loaded
      // reads Workspace.Discovery.
      Workspace.Init();

      worker = new UIWorker(new DoWorkEventHandler(this.DoScan),
                             new ProgressChangedEventHandler(this.UpdateScan),
                             new RunWorkerCompletedEventHandler(this.CompleteScan),
                             false);

      this.Title = string.Format("{0} v{1}", Constants.TITLE, Workspace.Version);

      scanner = new Ethernet(worker);
      this.DataContext = scanner;
    }

    private void ScanNetwork_Click(object sender, RoutedEventArgs e)
    {
      if (!IsEthCardSelected())
      {
        HelperDialog.WarningDialog(L.T("Nessuna interfaccia di rete selezionata!"));
        return;
      }

      find.Text = "";
      RunScan();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // If binding to the network card failed, the window reports it and closes itself as soon as
      // it has loaded.
      if (!Workspace.Discovery.Bind)
      {
        HelperDialog.ErrorDialog(i18n.get("Impossibile usare la scheda di rete per lo scan!"));
        this.Close();
      }
    }

    private void RunScan(bool delayed = false, int msec = 2000)
    {
      // With delayed set, the calling thread is blocked for msec milliseconds (2000 by default)
      // before the running check.
      if (delayed)
        Thread.Sleep(msec);
      // One scan at a time: the worker is busy until the running scan completes.
      if (this.scanner.Scan.Running)
        return;

      this.scanner.Clear();
      this.worker.Run(null);
    }

    private void DoScan(object sender, DoWorkEventArgs e)
    {
      this.scanner.Run();
    }

    private void UpdateScan(object sender, ProgressChangedEventArgs e)
    {
      this.bar.Value = e.ProgressPercentage;
      this.status.Content = (string)e.UserState;

      // The whole found list, sorted by name, is passed to Scan.Add on every progress report, not
      // just the devices added since the last one.
      var ord = from dev in this.scanner.Found.Devices orderby dev.name select dev;
      foreach (var device in ord)
        this.scanner.Scan.Add(device);
    }

    private void CompleteScan(object sender, RunWorkerCompletedEventArgs e)
    {
      this.scanner.Complete();
    }

    private void AssignIp_Click(object sender, RoutedEventArgs e)
    {
      var device = this.devices.SelectedItem as ScannedDevice;

      if (device != null)
      {
        // The device's timeout is read before the dialog opens; the worker later waits that many
        // milliseconds after sending the command.
        int delay = device.AssignIpTimeout;
        var form = new AssignIP(device);
        // DHCP is preselected only when the device has DHCP on and also supports it.
        form.DHCP = device.DHCP && device.HasDhcp;
        form.HasDhcp = device.HasDhcp;

        bool? dialogResult = form.ShowDialog();
        // ShowDialog gives true only after OK passed validation; Cancel or closing the window
        // gives false.
        if (dialogResult.Value)
        {
          // Esecuzione assegnazione IP in asincrono
          UIWorker w = new UIWorker((s, ev) =>
            {
              // An exception from the send is stored in ev.Result instead of escaping, so the
              // completion handler tells success (null) from failure; the device wait runs in both
              // cases.
              try
              {
                (this.scanner as Ethernet).AssignIP(device, form.DHCP ? IP_MODE.DHCP : IP_MODE.Static, form.IP, form.NM, form.GW);
              }
              catch (Exception ex)
              {
                ev.Result = ex;
              }

              // Attesa timeout dispositivo
              Task.Delay(delay).Wait();
            },
            null,
            (s, ev) =>
            {
              if (ev.Result == null) // Nessun errore
              {
                HelperDialog.InfoDialog(L.T("Comando inviato con successo!"));

                // Rilancio dello scan dopo una breve attesa
                RunScan(true);
              }
              else
              {
                HelperDialog.ErrorDialog(L.T("Errore: {0}", (ev.Result as Exception).Message));
              }
            },
            true);

          w.Run(null);
        }
      }
    }

    private void OpenWebserver_Click(object sender, RoutedEventArgs e)
    {
      if (this.scanner.Selected != null)
      {
        string uri = $"http://{this.scanner.Selected.address}:{this.scanner.Selected.WebServerPort}";
        if (this.scanner.Selected.WebServerPort == Constants.DEFAULT_HTTPS_WEB_SERVER_PORT)
          uri = $"https://{this.scanner.Selected.address}";

        System.Diagnostics.Process.Start(uri);
      }
    }

    private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
      this.scanner.Find((sender as TextBox).Text);
    }

    private void Columns_Click(object sender, RoutedEventArgs e)
    {
      // DisplayIndex is the column's current on-screen position, so the sort key follows the
      // columns as the user has arranged them.
      var header = sender as DataGridColumnHeader;
      if (header != null)
        this.scanner.Scan.OrderBy(header.DisplayIndex);
    }

    private void ScanNetwork_Stop_Click(object sender, RoutedEventArgs e)
    {
      this.scanner.Stop();
    }

    private void Firmware_Click(object sender, RoutedEventArgs e)
    {
      var device = this.devices.SelectedItem as ScannedDevice;
      if (device == null)
      {
        HelperDialog.InfoDialog(L.T("Nessun device selezionato!"));
        return;
      }

      var form = new Firmware(device);
      if (form.ShowDialog().Value)
        RunScan(true);
    }

    private void WebserverOn_Click(object sender, RoutedEventArgs e)
    {
      var device = this.devices.SelectedItem as ScannedDevice;
      if (device == null)
      {
        HelperDialog.InfoDialog(L.T("Nessun device selezionato!"));
        return;
      }

      // The on handler sends payload 1 and the off handler below sends 0; both go through
      // ToggleWebServer.
      ToggleWebServer(device, (byte)1);
    }

    private void WebserverOff_Click(object sender, RoutedEventArgs e)
    {
      var device = this.devices.SelectedItem as ScannedDevice;
      if (device == null)
      {
        HelperDialog.InfoDialog(L.T("Nessun device selezionato!"));
        return;
      }

      ToggleWebServer(device, (byte)0);
    }

    /// <summary>
    /// Same pattern as the IP assignment worker, but with a fixed 5000 ms wait and no rescan
    /// afterwards.
    /// </summary>
    private void ToggleWebServer(ScannedDevice device, byte payload)
    {
      // Esecuzione WebServer on/off in asincrono
      UIWorker w = new UIWorker((s, ev) =>
      {
        try
        {
          (this.scanner as Ethernet).ToggleWebServer(device, payload);
        }
        catch (Exception ex)
        {
          ev.Result = ex;
        }

        // Attesa timeout dispositivo
        Task.Delay(5000).Wait();
      },
      null,
      (s, ev) =>
      {
        if (ev.Result == null) // Nessun errore
          HelperDialog.InfoDialog(L.T("Comando inviato con successo!"));
        else
          HelperDialog.ErrorDialog(L.T("Errore: {0}", (ev.Result as Exception).Message));
      },
      true);

      w.Run(null);
    }

    private void ProtocolChange_Click(object sender, RoutedEventArgs e)
    {
      var device = this.devices.SelectedItem as ScannedDevice;
      if (device == null)
      {
        HelperDialog.InfoDialog(L.T("Nessun device selezionato!"));
        return;
      }

      var form = new ChangeProtocol(device);
      if (form.ShowDialog().Value)
        RunScan(true);
    }

    private bool IsEthCardSelected()
    {
      // A missing interface and an interface without an IP both count as no selection.
      string ipAddr = (this.scanner as Ethernet).EthInterface?.IP;
      if (ipAddr == null)
      {
        Logs.Warning("*** NO ETH INTERFACE SET! ***");
        return false;
      }

      Logs.Info("IP address of selected ETH card: {0}", ipAddr);
      return true;
    }

    private void CbEthCard_DropDownOpened(object sender, EventArgs e)
    {
      // The list is reassigned every time the drop-down opens, so it shows what EthInterfaces
      // returns at that moment.
      this.CbEthCard.ItemsSource = (this.scanner as Ethernet).EthInterfaces;
    }
  }
}
