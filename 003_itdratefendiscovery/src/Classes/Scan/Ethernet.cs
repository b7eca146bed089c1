/*
 * Runs a network device scan through the shared Workspace.Discovery and keeps its results for
 * display. Run starts the scan, then waits for up to TIMEOUT seconds while DeviceDiscovered adds
 * each reported device to Found. Stop or Complete clears the running flag, which ends the wait
 * loop and makes later discovery events be ignored. Found holds the raw results, and Scan holds
 * the filtered list that Find builds from them. The device commands pick their target by MAC only.
 */
using it.dratefen.lang;
using it.dratefen.log;
using it.dratefen.sdd;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using it.dratefen.discovery.Classes.Flex;

namespace it.dratefen.discovery.Classes.Scan
{
    public class Ethernet : IScanner
    {
        /// <summary>
        /// Scan wait in seconds, with one progress step per second.
        /// </summary>
        private const int TIMEOUT = 30;

        /// <summary>
        /// Enumerated anew on each read.
        /// </summary>
        public List<Interface> EthInterfaces => Interfaces.Enumerate(true, true);
        public Interface EthInterface { get; set; }

        public bool IsNetwork { get { return true; } }

        public ScannedDevice Selected { get; set; }
        /// <summary>
        /// Visible when no device is selected.
        /// </summary>
        public Visibility IsNull => Selected == null ? Visibility.Visible : Visibility.Collapsed;

        public ScanViewModel Scan { get; } = new ScanViewModel(true);
        public ScanViewModel Found { get; } = new ScanViewModel(true);

        private bool running;
        private UIWorker worker;

        public Ethernet(UIWorker worker)
        {
            this.worker = worker;
            // Discovery is static and shared, so Close must remove this handler when the scanner
            // is dropped.
            Workspace.Discovery.DeviceDiscovered += DeviceDiscovered;
        }

        private void DeviceDiscovered(object sender, DeviceEventArgs arg)
        {
            if (!running) return;
            var device = ScannedDevice.from(arg.device);
            Found.Devices.Add(device);
            Logs.Info("FOUND {0} {1} {2} {3}", arg.device.MachineID, arg.device.HWString, arg.device.IP, arg.device.FWString);
        }

        public void Close()
        {
            Workspace.Discovery.DeviceDiscovered -= DeviceDiscovered;
        }

        public void Clear()
        {
            // Clears only the displayed list; Found keeps its results.
            Scan.Devices.Clear();
        }

        public void Run()
        {
            running = true;
            Scan.Ready = false;
            Found.Devices.Clear();
            // A null IP is passed when no interface has been chosen.
            Workspace.Discovery.Scan(EthInterface?.IP);
            for (int i = 0; i < TIMEOUT; i++)
            {
                // Stop takes effect at this check, so up to one second after it is called.
                if (!running) break;
                // Progress is (i+1)*100/TIMEOUT with integer division: i=0 gives 3, i=14 gives 50,
                // i=29 gives 100.
                worker.Update((i + 1) * 100 / TIMEOUT, string.Format("{0} found", Found.Devices.Count));
                Thread.Sleep(1000);
            }
        }

        public void Complete()
        {
            Scan.Ready = true;
            running = false;
        }

        public void AssignIP(ScannedDevice device, IP_MODE mode, string ip, string nm, string gw)
        {
            Workspace.Discovery.AssignIP(new Device() { HW = device.MAC }, mode, ip, nm, gw);
        }

        /// <summary>
        /// Copies each found device into Scan, then removes it unless value appears,
        /// case-insensitively, in its address, hw, fwVersion or name. An empty value matches every
        /// device.
        /// </summary>
        public void Find(string value)
        {
            foreach (var current in Found.Devices)
            {
                if (!Scan.Devices.Contains(current))
                    Scan.Devices.Add(current);

                if (!current.address.ToLower().Contains(value.ToLower()) &&
                    !current.hw.ToLower().Contains(value.ToLower()) &&
                    !current.fwVersion.ToLower().Contains(value.ToLower()) &&
                    !current.name.ToLower().Contains(value.ToLower()))
                {
                    Scan.Devices.Remove(current);
                }
            }
        }

        public void Stop()
        {
            running = false;
            worker.Update(100, string.Format("{0} found", Found.Devices.Count));
        }

        public void ToggleWebServer(ScannedDevice device, byte payload)
        {
            // The two command bytes and the payload are sent to the device as given.
            Workspace.Discovery.Generic(
                new Device() { HW = device.MAC },
                (byte)'V',
                (byte)'E',
                payload);
        }

        public void Firmware(ScannedDevice device, string filename, System.Action<double, double> update)
        {
            var dev = new Device() { HW = device.MAC };
            Workspace.Discovery.SendFile(dev, filename, FileType.FIRMWARE, update);
        }

        public void FirmwareCommand(ScannedDevice device)
        {
            Workspace.Discovery.SendCommand(new Device() { HW = device.MAC }, CommandType.FIRMWAREV2);
        }
    }
}
