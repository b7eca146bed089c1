/*
 * Holds one discovered device as a view model for the scan list. The static from method merges the
 * raw Device data with the capability record and button visibility found for it. It derives the
 * display strings, flags and Visibility values in one pass. Only selected raises change
 * notification; the other properties are plain, so a value changed after from builds the object
 * reaches no binding.
 */
using it.dratefen.discovery.Classes;
using it.dratefen.discovery.Classes.Flex;
using it.dratefen.sdd;
using System;
using System.Collections.Generic;
using System.Windows;

namespace it.dratefen.discovery.Classes.Scan
{
    public class ScannedDevice : ViewModelBase
    {
        private bool _selected;
        /// <summary>
        /// Raises PropertyChanged with "selected" on every set, even when the value is unchanged.
        /// </summary>
        public bool selected
        {
            get => _selected;
            set
            {
                _selected = value;
                RaiseEvent("selected");
            }
        }

        public bool Reachable { get; set; } = true;

        public string address { get; set; }
        public string hw { get; set; }
        public string name { get; set; }
        public string family { get; set; }
        public string fwCode { get; set; }
        public string fwVersion { get; set; }
        public string model { get; set; }

        public byte[] MAC { get; set; }
        public bool DHCP { get; set; }
        public string Ping { get; set; }
        /// <summary>
        /// Derived from DHCP: true shows "DHCP", false shows "STATIC".
        /// </summary>
        public string Mode => DHCP ? "DHCP" : "STATIC";
        public string CRC { get; set; }
        public string HOST { get; set; }


        public int AssignIpTimeout { get; set; }

        public bool HasDhcp { get; set; }
        public bool HasWebServer { get; set; }
        public bool HasAssignIP { get; set; }

        public bool IsFlex { get; set; }
        public Visibility IsVisibleFlex { get; set; } = Visibility.Hidden;
        public Visibility IsFlexLogoVisible { get; set; } = Visibility.Hidden;

        public Visibility IsVisibleIP { get; set; }
        public Visibility IsVisibleFW { get; set; } = Visibility.Hidden;
        public string FwUpdFuncName { get; set; }
        public Visibility IsVisibleWebServer { get; set; } = Visibility.Hidden;

        public bool HasTokenAuth { get; set; }
        public string FwLoginName { get; private set; }
        public string FwTokenRefreshName { get; private set; }

        public ProtocolId WorkingFlexProtocol { get; set; }

        /// <summary>
        /// Maps each web protocol choice to its display text.
        /// </summary>
        private static readonly Dictionary<AVAILABLE_WEB_PROTOCOLS, string> protocolDictionary = new Dictionary<AVAILABLE_WEB_PROTOCOLS, string> {
            { AVAILABLE_WEB_PROTOCOLS.BOTH, "HTTP/HTTPS" },
            { AVAILABLE_WEB_PROTOCOLS.HTTP, "HTTP" },
            { AVAILABLE_WEB_PROTOCOLS.HTTPS, "HTTPS" }
        };
        /// <summary>
        /// Defaults to "http", the lowercased HTTP entry.
        /// </summary>
        public string WebServerProtocol { get; set; } = protocolDictionary[AVAILABLE_WEB_PROTOCOLS.HTTP].ToLower();

        /// <summary>
        /// Defaults to 80; from overwrites it with the capability port.
        /// </summary>
        public int WebServerPort { get; set; } = Constants.DEFAULT_HTTP_WEB_SERVER_PORT;

        /// <summary>
        /// from replaces this default with the device's reported IP.
        /// </summary>
        public string WebServerIP { get; set; } = Constants.DEFAULT_IP;

        public bool HasWebServerEnabled { get; set; }

        public bool HasAssignIPEnabled { get; set; }

        public bool HasFirmwareUpdateEnabled { get; set; }

        public bool TurnWebServerOn { get; set; }

        public bool TurnWebServerOff { get; set; }

        public bool IsFlexButtonEnabled { get; set; }

        public Visibility IsVisibleToggleWebServerOn { get; set; } = Visibility.Hidden;

        public Visibility IsVisibleToggleWebServerOff { get; set; } = Visibility.Hidden;

        /// <summary>
        /// Public field set by from from the capability type; FwManager uses it to pick the
        /// firmware folder.
        /// </summary>
        public CapabilityType type;

        /// <summary>
        /// The capability record and the button visibility are both looked up from the same Device.
        /// </summary>
        public static ScannedDevice from(Device device)
        {
            var capability = Capabilities.Find(device);
            var visibility = Capabilities.GetButtonVisibility(device);
            // Both branches need HasWebServer, a ping result other than "Different Subnet", and
            // TurnWebServerOn false. They differ only in TurnWebServerOff, so that flag has no
            // effect. Example: HasWebServer true with ping "Different Subnet" gives false;
            // HasWebServer true with any other ping and TurnWebServerOn false gives true.
            bool webServerEnabled = (capability.HasWebServer && device.PingString != "Different Subnet" && !capability.TurnWebServerOff && !capability.TurnWebServerOn) 
                                    || (capability.HasWebServer && device.PingString != "Different Subnet" && capability.TurnWebServerOff && !capability.TurnWebServerOn);
            // fwCode is "SW" plus FW padded on the left to five characters, so 1074 becomes "SW
            // 1074". CRC shows "OK" or "ERROR". Firmware update and the Flex button are enabled
            // only when webServerEnabled is true. The Flex area shows only when visibility allows
            // it and the device is Flex. New devices start selected.
            return new ScannedDevice()
            {
                address = device.IP,
                hw = device.HWString,
                MAC = device.HW,
                DHCP = device.ModeString == "DHCP",
                name = device.MachineID,
                family = capability.Family,
                type = capability.Type,
                selected = true,
                fwCode = Constants.FWVER_PREFIX + device.FW.ToString().PadLeft(5),
                fwVersion = device.FWString,
                Ping = device.PingString,
                Reachable = device.Reachable,
                CRC = device.CRCChecked ? "OK" : "ERROR",
                HOST = device.HostName,
                HasAssignIP = capability.HasAssignIP,

                HasDhcp = capability.HasDhcp,
                HasWebServer = capability.HasWebServer,

                WorkingFlexProtocol = capability.WorkingFlexProtocol,
                IsFlex = capability.IsFlex,
                FwUpdFuncName = capability.FwUpdFuncName,
                HasTokenAuth = capability.HasTokenAuthentication,
                FwLoginName = capability.FwLoginName,
                FwTokenRefreshName = capability.FwTokenRefreshName,

                HasAssignIPEnabled = capability.HasAssignIP,
                HasWebServerEnabled = webServerEnabled,
                HasFirmwareUpdateEnabled = capability.FirmwareUpdate & webServerEnabled,

                TurnWebServerOn = capability.TurnWebServerOn,
                TurnWebServerOff = capability.TurnWebServerOff,

                IsFlexLogoVisible = capability.IsFlex ? Visibility.Visible : Visibility.Hidden,
                IsFlexButtonEnabled = capability.IsFlex & webServerEnabled,
                IsVisibleIP = visibility.VisibleIP ? Visibility.Visible : Visibility.Hidden,
                IsVisibleFW = visibility.VisibleFW ? Visibility.Visible : Visibility.Hidden,
                IsVisibleFlex = visibility.VisibleFlex && capability.IsFlex ? Visibility.Visible : Visibility.Hidden,
                IsVisibleWebServer = visibility.VisibleWebServer ? Visibility.Visible : Visibility.Hidden,
                IsVisibleToggleWebServerOn = visibility.VisibleToggleWebServerOn ? Visibility.Visible : Visibility.Hidden,
                IsVisibleToggleWebServerOff = visibility.VisibleToggleWebServerOff ? Visibility.Visible : Visibility.Hidden,

                WebServerPort = capability.WebServerPort,
                WebServerIP = device.IP,
                AssignIpTimeout = capability.AssignIpTimeout
            };
        }

    }
}
