/*
 * Holds one scan's device list for data binding. It skips devices whose hw value is already listed
 * and re-sorts the list in place on request. Setting Ready raises change notifications for Ready,
 * Running and several visibility property names, so bound controls refresh together.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace it.dratefen.discovery.Classes.Scan
{
    public class ScanViewModel : ViewModelBase
    {
        private bool _network;
        public bool Ready
        {
            get 
            {
                return _ready; 
            }
            set 
            {
                _ready = value;
                RaiseEvents("Ready", "Running", "VisibleIP", "VisibleFW", "VisibleFlex", "VisibleWebServer", "VisibleToggleWebServerOn", "VisibleToggleWebServerOff");
            
            }
        }

        /// <summary>
        /// Always the inverse of Ready; it has no field of its own.
        /// </summary>
        public bool Running
        {
            get { return !_ready; }
        }

        /// <summary>
        /// Fixed at construction; it cannot change afterwards.
        /// </summary>
        public bool Network
        {
            get { return _network; }
        }

        private bool _ascending = true;
        private bool _ready = true;

        public ObservableCollection<ScannedDevice> Devices { get; set; } = new ObservableCollection<ScannedDevice>();

        public ScanViewModel(bool network)
        {
            _network = network;
        }

        public void Add(ScannedDevice device)
        {
            // Duplicates are detected by hw alone, so a second device with the same hw is dropped
            // even if its address differs.
            if (Devices.Where(dev => dev.hw == device.hw).Count() > 0) return;
            Devices.Add(device);
        }

        //0 => DEVICE
        //1 => IP
        //2 => HW 
        //3 => FW
        public void OrderBy(int index)
        {
            // The direction flips on every call, whichever column is chosen, and _ascending starts
            // true. The first sort is therefore descending. An index outside 0 to 3 still flips
            // the direction but leaves the order unchanged.
            _ascending = !_ascending;
            ObservableCollection<ScannedDevice> sorted = new ObservableCollection<ScannedDevice>(Devices);
            switch (index)
            {
                case 0:
                    if (_ascending) sorted = new ObservableCollection<ScannedDevice>(Devices.OrderBy(item => item.name));
                    else sorted = new ObservableCollection<ScannedDevice>(Devices.OrderByDescending(item => item.name));
                    break;
                case 1:
                    if (_ascending) sorted = new ObservableCollection<ScannedDevice>(Devices.OrderBy(item => item.address));
                    else sorted = new ObservableCollection<ScannedDevice>(Devices.OrderByDescending(item => item.address));
                    break;
                case 2:
                    if (_ascending) sorted = new ObservableCollection<ScannedDevice>(Devices.OrderBy(item => item.hw));
                    else sorted = new ObservableCollection<ScannedDevice>(Devices.OrderByDescending(item => item.hw));
                    break;
                case 3:
                    if (_ascending) sorted = new ObservableCollection<ScannedDevice>(Devices.OrderBy(item => item.fwVersion));
                    else sorted = new ObservableCollection<ScannedDevice>(Devices.OrderByDescending(item => item.fwVersion));
                    break;
            }

            // Refills the same collection instance rather than replacing it, so controls bound to
            // Devices receive Reset and Add notifications and keep working.
            Devices.Clear();
            foreach (var item in sorted) Devices.Add(item);

        }
    }
}
