/*
 * Holds one discovered device as a bindable UI row and builds it from an sdd Device. The static
 * from method looks up the device's Capability and ButtonVisibility and works out whether the web
 * server can be used. It then copies raw device fields, capability flags and derived Visibility
 * values into a new instance. Only selected raises a change notification; the other properties are
 * filled once at construction, so later assignments do not refresh bindings on their own.
 */
using it.dratefen.sdd;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using it.dratefen.discovery.Classes.Flex;
using it.dratefen.helpers;
using it.dratefen.lang;
using it.dratefen.log;
using it.dratefen.ui;


namespace it.dratefen.discovery.Classes.Scan
{
    public class ScannedDevice : ViewModelBase
    {
        private bool _selected;

        /// <summary>
        /// The only notifying property; from sets it to true, so new devices start selected.
        /// </summary>
        public bool selected { get { return _selected; } set { _selected = value; RaiseEvent("selected"); } }
        public string address { get; set; }
        public string hw { get; set; }
        public string name { get; set; }
        public string family { get; set; }
        public string fwCode { get; set; }
        public string fwVersion { get; set; }
        public string model { get; set; }

        public byte[] MAC { get; set; }

        public bool Reachable { get; set; } = true;
        public bool DHCP { get; set; }

        public string Ping { get; set; }

        /// <summary>
        /// Derived from DHCP on every read; changing DHCP raises no notification for Mode.
        /// </summary>
        public string Mode
        {
            get
            {
                if (!DHCP)
                    return "STATIC";
                else
                    return "DHCP";
            }
        }

        public string CRC { get; set; }
        public string HOST { get; set; }
        public int AssignIpTimeout { get; set; }
        public bool HasDhcp { get; set; }
        public bool HasWebServer { get; set; }
        public bool HasAssignIP { get; set; }
        public bool IsFlex { get; set; }

        public string FwUpdFuncName { get; set; }
        public bool HasTokenAuth { get; set; }
        /// <summary>
        /// With private setters, only code inside this class, such as the object initializer in
        /// from, can assign these.
        /// </summary>
        public string FwLoginName { get; private set; }
        public string FwTokenRefreshName { get; private set; }

        public ProtocolId WorkingFlexProtocol { get; set; }

        public bool HasWebServerEnabled { get; set; }

        public bool HasAssignIPEnabled { get; set; }
        public bool HasFirmwareUpdateEnabled { get; set; }
        public bool TurnWebServerOn { get; set; }
        public bool TurnWebServerOff { get; set; }
        public bool IsFlexButtonEnabled { get; set; }

        /// <summary>
        /// These defaults hold only for instances created outside from, which overwrites both
        /// WebServerPort and WebServerIP.
        /// </summary>
        public int WebServerPort { get; set; } = 80;
        public string WebServerIP { get; set; } = "192.168.90.101";
        public Visibility IsVisibleIP { get; set; }

        public Visibility IsVisibleFlex { get; set; } = Visibility.Hidden;

        public Visibility IsFlexLogoVisible { get; set; } = Visibility.Hidden;

        public Visibility IsVisibleFW { get; set; } = Visibility.Hidden;

        public Visibility IsVisibleWebServer { get; set; } = Visibility.Hidden;

        public Visibility IsVisibleToggleWebServerOn { get; set; } = Visibility.Hidden;

        public Visibility IsVisibleToggleWebServerOff { get; set; } = Visibility.Hidden;

        /// <summary>
        /// A public field rather than a property; FwManager.GetFwPath uses it as the key into
        /// CapabilityTypes.FolderPathList.
        /// </summary>
        public CapabilityType type;

        public static ScannedDevice from(Device device)
        {
            Capability capab = Capabilities.Find(device);
            ButtonVisibility buttonVisibility = Capabilities.GetButtonVisibility(device);
            // Both branches need HasWebServer, a ping string other than "Different Subnet" and
            // TurnWebServerOn false; they differ only in TurnWebServerOff, which therefore has no
            // effect on the result. For example, HasWebServer true, same subnet and
            // TurnWebServerOn true gives false.
            bool hasWebServerEnabled = (capab.HasWebServer && device.PingString != "Different Subnet" && !capab.TurnWebServerOff && !capab.TurnWebServerOn) ||
                                     (capab.HasWebServer && device.PingString != "Different Subnet" && capab.TurnWebServerOff && !capab.TurnWebServerOn);

            // fwCode pads the numeric FW to width 5 with leading spaces, so FW 1074 gives "SW
            // 1074". Firmware update and the Flex button are enabled only when hasWebServerEnabled
            // holds. The Flex button is visible only when VisibleFlex and IsFlex are both true.
            return new ScannedDevice()
            {
                address = device.IP,
                hw = device.HWString,
                MAC = device.HW,
                DHCP = device.ModeString == @"DHCP",
                name = device.MachineID,
                family = capab.Family,
                type = capab.Type,
                selected = true,
                fwCode = "SW" + device.FW.ToString().PadLeft(5),
                fwVersion = device.FWString,
                Ping = device.PingString,
                Reachable = device.Reachable,
                CRC = device.CRCChecked ? "OK" : "ERROR",
                HOST = device.HostName,
                HasAssignIP = capab.HasAssignIP,
                HasDhcp = capab.HasDhcp,
                HasWebServer = capab.HasWebServer,
                WorkingFlexProtocol = capab.WorkingFlexProtocol,
                IsFlex = capab.IsFlex,
                FwUpdFuncName = capab.FwUpdFuncName,
                HasTokenAuth = capab.HasTokenAuthentication,
                FwLoginName = capab.FwLoginName,
                FwTokenRefreshName = capab.FwTokenRefreshName,
                HasAssignIPEnabled = capab.HasAssignIP,
                HasWebServerEnabled = hasWebServerEnabled,
                HasFirmwareUpdateEnabled = capab.FirmwareUpdate && hasWebServerEnabled,
                TurnWebServerOn = capab.TurnWebServerOn,
                TurnWebServerOff = capab.TurnWebServerOff,
                IsFlexLogoVisible = capab.IsFlex ? Visibility.Visible : Visibility.Hidden,
                IsFlexButtonEnabled = capab.IsFlex && hasWebServerEnabled,
                IsVisibleIP = buttonVisibility.VisibleIP ? Visibility.Visible : Visibility.Hidden,
                IsVisibleFW = buttonVisibility.VisibleFW ? Visibility.Visible : Visibility.Hidden,
                IsVisibleFlex = buttonVisibility.VisibleFlex && capab.IsFlex ? Visibility.Visible : Visibility.Hidden,
                IsVisibleWebServer = buttonVisibility.VisibleWebServer ? Visibility.Visible : Visibility.Hidden,
                IsVisibleToggleWebServerOn = buttonVisibility.VisibleToggleWebServerOn ? Visibility.Visible : Visibility.Hidden,
                IsVisibleToggleWebServerOff = buttonVisibility.VisibleToggleWebServerOff ? Visibility.Visible : Visibility.Hidden,
                WebServerPort = capab.WebServerPort,
                WebServerIP = device.IP,
                AssignIpTimeout = capab.AssignIpTimeout
            };
        }
    }
}
