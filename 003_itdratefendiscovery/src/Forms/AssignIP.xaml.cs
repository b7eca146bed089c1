/*
 * Modal dialog that collects how one scanned device should get its address: DHCP, or a static IP,
 * netmask and gateway. The constructor prefills the fields, and the public properties forward to a
 * private view model that is also the DataContext. The caller sets DHCP and HasDhcp after
 * construction and reads IP, NM and GW once ShowDialog returns true. OK checks the static values
 * only while DHCP is off.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using it.dratefen.discovery.Classes;
using it.dratefen.discovery.Classes.Scan;
using it.dratefen.helpers;
using it.dratefen.lang;

namespace it.dratefen.discovery.Forms
{
  /// <summary>
  /// Interaction logic for AssignIP.xaml
  /// </summary>
  public partial class AssignIP : Window
  {
    private ViewModel VM;
    public string IP { get => this.VM.IP; set => this.VM.IP = value; }
    public string NM { get => this.VM.NM; set => this.VM.NM = value; }
    public string GW { get => this.VM.GW; set => this.VM.GW = value; }
    public bool DHCP { get => this.VM.DHCP; set => this.VM.DHCP = value; }
    public bool HasDhcp { get => this.VM.HasDhcp; set => this.VM.HasDhcp = value; }

    public AssignIP(ScannedDevice device)
    {
      InitializeComponent();
      this.VM = new ViewModel
      {
        IP = device.address,
        GW = string.Join(".", device.address.Split('.').Take(3)) + ".1",
      };

      this.DataContext = this.VM;
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
      // Checks run in the order IP, netmask, gateway, then the same-network test; the first
      // failure shows its message and leaves the dialog open.
      if (!HelperValidator.IsValidIp(this.VM.IP) && !DHCP)
      {
        HelperDialog.ErrorDialog(L.T("IP non valido!"));
        return;
      }

      if (!HelperValidator.IsValidIp(this.VM.NM) && !DHCP)
      {
        HelperDialog.ErrorDialog(L.T("Netmask non valida!"));
        return;
      }

      if (!HelperValidator.IsValidIp(this.VM.GW) && !DHCP)
      {
        HelperDialog.ErrorDialog(L.T("Gateway non valido!"));
        return;
      }

      if (!HelperNetwork.CheckSameNetwork(this.VM.IP, this.VM.NM, this.VM.GW) && !DHCP)
      {
        HelperDialog.ErrorDialog(L.T("IP e Gateway non sono compatibili!"));
        return;
      }

      this.DialogResult = true;
      this.Close();
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
      // Closing without setting DialogResult makes ShowDialog return false.
      this.Close();
    }

    private class ViewModel
    {
      public string IP { get; set; } = Constants.DEFAULT_IP;
      public string NM { get; set; } = Constants.DEFAULT_NETMASK;
      public string GW { get; set; } = Constants.DEFAULT_GW;
      public bool DHCP { get; set; } = true;
      public bool HasDhcp { get; set; } = true;
    }
  }
}
