/*
 * Holds the devices found by one scan and whether the scan is idle, for the view to bind to. Add
 * keeps at most one entry per hw value. OrderBy reorders the same collection in place by one of
 * five columns, and the sort direction flips on every call. Setting Ready raises change
 * notifications for Ready, Running and several visibility names in one go.
 */
using it.dratefen.lang;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace it.dratefen.discovery.Classes.Scan
{
    public class ScanViewModel : ViewModelBase
    {
        public bool Ready
        {
            get { return _ready; }
            set
            {
                _ready = value;
                // Every assignment raises all these names, even if the value did not change;
                // Running is derived from _ready, so it has to be raised here too.
                RaiseEvents("Ready", "Running", "VisibleIP", "VisibleFW", "VisibleFlex", "VisibleWebServer", "VisibleToggleWebServerOn", "VisibleToggleWebServerOff");
            }
        }

        public bool Running { get { return !_ready; } }

        public ObservableCollection<ScannedDevice> Devices { get; set; } = new ObservableCollection<ScannedDevice>();

        /// <summary>
        /// The direction is flipped before each sort and is shared by all columns, so the first
        /// OrderBy call sorts descending, and picking a different column still toggles the
        /// direction.
        /// </summary>
        private bool _ascending = true;

        private bool _ready = true;

        private bool _network;
        public bool Network { get { return _network; } }

        public ScanViewModel(bool network)
        {
            _network = network;
        }

        public void Add(ScannedDevice device)
        {
            // Duplicates are judged by hw alone; a later device with the same hw is dropped
            // silently and the first entry's other values are kept.
            if (Devices.Where(dev => dev.hw == device.hw).Count() > 0) return;
            Devices.Add(device);
        }

        // For sorting IP address.
        private static uint IpToUInt32(string ip)
        {
            // An address that is blank, does not have four parts, or has a part outside 0–255 maps
            // to uint.MaxValue, so in ascending order such devices sort after every valid address.
            if (string.IsNullOrWhiteSpace(ip))
                return uint.MaxValue;

            var parts = ip.Split('.');
            if (parts.Length != 4)
                return uint.MaxValue;

            uint result = 0;
            for (int i = 0; i < 4; i++)
            {
                if (!byte.TryParse(parts[i], out byte b))
                    return uint.MaxValue;

                result = (result << 8) | b;
            }
            return result;
        }

        public void OrderBy(int index)
        {
            _ascending = !_ascending;
            // An index outside 0–4 leaves this copy in the current order, so the list is rebuilt
            // unchanged, but the direction has still been flipped.
            ObservableCollection<ScannedDevice> _source = new ObservableCollection<ScannedDevice>(Devices);
            switch (index)
            {
                case 0:
                    if (_ascending)
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderBy(item => item.name));
                    else
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderByDescending(item => item.name));
                    break;
                case 1:
                    if (_ascending)
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderBy(item => item.IsFlex));
                    else
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderByDescending(item => item.IsFlex));
                    break;
                case 2:
                    if (_ascending)
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderBy(item => IpToUInt32(item.address)));
                    else
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderByDescending(item => IpToUInt32(item.address)));
                    break;
                case 3:
                    if (_ascending)
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderBy(item => item.hw));
                    else
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderByDescending(item => item.hw));
                    break;
                case 4:
                    if (_ascending)
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderBy(item => item.fwVersion));
                    else
                        _source = new ObservableCollection<ScannedDevice>(Devices.OrderByDescending(item => item.fwVersion));
                    break;
            }
            // Devices is cleared and refilled rather than replaced, so bindings to this collection
            // instance see the new order; _source is a separate list, so clearing Devices does not
            // empty it.
            Devices.Clear();
            foreach (ScannedDevice d in _source) Devices.Add(d);
        }
    }
}
