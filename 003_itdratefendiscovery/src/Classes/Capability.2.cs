/*
 * Describes what one device class supports, with defaults for web server address and port, the
 * IP-assign timeout and the firmware login and token-refresh endpoint names. SecureWebServer and
 * AssignableIP rewrite WebServerPort and HasAssignIP from a given device's FW or Extra value, so
 * their results depend on the device passed in.
 */
using it.dratefen.discovery.Classes.Flex;
using System;


namespace it.dratefen.discovery.Classes
{
    public class Capability
    {
        /// <summary>
        /// Both delegates stay null until assigned, and nothing in this class invokes them.
        /// </summary>
        public Func<ProtocolId, int, int, bool> checkFlexCompatibility = null;
        public Func<ProtocolId, int, int, bool> checkTokenAuthCompatibility = null;
        public string ID { get; set; }
        public string Family { get; set; }
        public CapabilityType Type { get; set; }
        public int WebServerPort { get; set; } = 80;
        public string WebServerIP { get; set; } = "192.168.90.101";
        public bool HasDhcp { get; set; }
        public bool HasWebServer { get; set; }
        public bool HasAssignIP { get; set; }
        public int AssignIpTimeout { get; set; } = 30000;
        public int MinVersion { get; set; }
        public bool IsMqx { get; set; }
        public void SecureWebServer(it.dratefen.sdd.Device device)
        {
            // Only an edge gateway on 443 moves to 8080: Extra 3999 becomes 8080, while Extra 4000
            // keeps 443.
            if (this.Type == CapabilityType.EDGEGATEWAY && this.WebServerPort == 443 && device.Extra < 4000)
            {
                this.WebServerPort = 8080;
            }
        }
		public void AssignableIP(it.dratefen.sdd.Device device)
		{
			// MQX devices compare FW against MinVersion and others compare Extra; an equal value
			// counts as supported.
			if (IsMqx)
			{
				this.HasAssignIP = device.FW >= this.MinVersion;
			}
			else
			{
				this.HasAssignIP = device.Extra >= this.MinVersion;
			}
		}

		public bool HasTokenAuthentication = false;
        public bool FirmwareUpdate { get; set; }
        public bool TurnWebServerOff { get; set; }
        public bool TurnWebServerOn { get; set; }
        public string FwUpdFuncName { get; set; } = "";
        public string FwLoginName { get; set; } = "login.cgi";
        public string FwTokenRefreshName { get; set; } = "sessionInfo.cgi";

        public ProtocolId WorkingFlexProtocol { get; set; }
        public bool IsFlex { get; set; }
    }
}
