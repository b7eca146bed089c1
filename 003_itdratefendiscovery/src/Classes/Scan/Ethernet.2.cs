/*
 * Runs a network scan through the shared Workspace.Discovery instance and forwards device commands
 * to it, addressing each device by its MAC. Run clears Found, starts Discovery.Scan on the chosen
 * interface and then polls once a second for up to TIMEOUT seconds, reporting progress to the
 * UIWorker. DeviceDiscovered, attached in the constructor, adds to Found only while running is
 * true. Stop and Complete clear running, and Find copies matching Found entries into Scan for
 * display. Close detaches the handler from the shared Discovery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using it.dratefen.sdd;
using System.Threading;
using System.Windows;
using it.dratefen.log;

namespace it.dratefen.discovery.Classes.Scan
{
    public class Ethernet : IScanner
    {
        private const int TIMEOUT = 30;

        public ScanViewModel Scan { get; } = new ScanViewModel(true);

        public ScanViewModel Found { get; } = new ScanViewModel(true);

        public List<Interface> EthInterfaces { get { return Interfaces.Enumerate(true, true); } }
        public Interface EthInterface { get; set; }

        public bool IsNetwork { get { return true; } }

        public ScannedDevice Selected { get; set; } = null;
        /// <summary>
        /// Visible when no device is selected and Collapsed otherwise.
        /// </summary>
        public Visibility IsNull { get { if (Selected == null) { return Visibility.Visible; } else return Visibility.Collapsed; } }

        private UIWorker worker;

        /// <summary>
        /// Read by the polling loop in Run and by the discovery callback, and cleared by Stop and
        /// Complete. Clearing it ends the loop within one second and stops Found from growing.
        /// </summary>
        private bool running;

        public Ethernet(UIWorker worker)
        {
            this.worker = worker;
            Workspace.Discovery.DeviceDiscovered += DeviceDiscovered;
        }

        private void DeviceDiscovered(object sender, DeviceEventArgs arg)
        {
            if (running)
            {
                ScannedDevice device = ScannedDevice.from(arg.device);
                Found.Devices.Add(device);
                Logs.Info("FOUND {0} {1} {2} {3}", arg.device.MachineID, arg.device.HWString, arg.device.IP, arg.device.FWString);
            }
        }

        public void Close()
        {
            Workspace.Discovery.DeviceDiscovered -= DeviceDiscovered;
        }

        public void Clear()
        {
            this.Scan.Devices.Clear();
        }

        public void Run()
        {
            this.running = true;

            this.Scan.Ready = false;
            this.Found.Devices.Clear();

            Workspace.Discovery.Scan(EthInterface?.IP);

            for (int i = 0; i < TIMEOUT; i++)
            {
                if (!running)
                    break;
                // Progress as a percentage of the loop. With TIMEOUT 30, i = 14 gives 15*100/30 =
                // 50. Integer division keeps it whole, and the last pass reports 100.
                worker.Update(((i + 1) * 100) / TIMEOUT, string.Format("{0} found", Found.Devices.Count));
                Thread.Sleep(1000);
            }
        }

        public void Complete()
        {
            this.Scan.Ready = true; this.running = false;
        }

        public void AssignIP(ScannedDevice device, IP_MODE mode, string ip, string nm, string gw)
        {
            Workspace.Discovery.AssignIP(new Device() { HW = device.MAC }, mode, ip, nm, gw);
        }

        public void Find(string value)
        {
            foreach (ScannedDevice device in Found.Devices)
            {
                // A null or empty filter matches every device; otherwise a case-insensitive
                // substring of address, hw, fwVersion or name matches. Scan is not cleared here,
                // so repeated calls without Clear add the same devices again.
                if (string.IsNullOrEmpty(value) || device.address.ToLower().Contains(value.ToLower()) || device.hw.ToLower().Contains(value.ToLower())
                    || device.fwVersion.ToLower().Contains(value.ToLower()) || device.name.ToLower().Contains(value.ToLower()))
                {
                    this.Scan.Devices.Add(device);
                }
            }
        }

        public void Stop()
        {
            this.running = false;
            worker.Update(100, string.Format("{0} found", Found.Devices.Count));
        }

        public void ToggleWebServer(ScannedDevice device, byte payload)
        {
            Workspace.Discovery.Generic(new Device() { HW = device.MAC }, 0x56, 0x45, payload, 10000);
        }

        public void Firmware(ScannedDevice device, string filename, Action<double, double> update)
        {
            Device dev = new Device() { HW = device.MAC };
            Workspace.Discovery.SendFile(dev, filename, FileType.Firmware, update);
        }

        public void FirmwareCommand(ScannedDevice device)
        {
            Workspace.Discovery.SendCommand(new Device() { HW = device.MAC }, CommandType.Reboot);
        }
    }

}
