/*
 * Holds the capability profile for one kind of device: feature flags, web-server defaults, and
 * delegates for Flex and token-login checks. SecureWebServer and AssignableIP rewrite fields of
 * this instance from a discovered Device, so a shared profile keeps the values from the last
 * device passed in. Type, WebServerPort, IsMqx and MinVersion must be set before those calls.
 */
using System;

using it.dratefen.sdd;
using it.dratefen.discovery.Classes;
using it.dratefen.discovery.Classes.Flex;

namespace it.dratefen.discovery.Classes
{
    public class Capability
    {
        #region MEMBERS

        public string ID { get; set; }
        public string Family { get; set; }
        public CapabilityType Type { get; set; }

        public bool HasDhcp { get; set; }
        public bool HasWebServer { get; set; }
        public bool HasAssignIP { get; set; }
        public int MinVersion { get; set; }
        public bool IsMqx { get; set; }

        public void SecureWebServer(Device device)
        {
            if(this.Type == CapabilityType.EDGEGATEWAY)
            {
                this.WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTPS;
                // Falls back only when the port is still 443 and device.Extra is below 4000. With
                // Extra 3999 the result is HTTP on port 8080. With Extra 4000 it stays HTTPS on
                // port 443. With the default port 80 it becomes HTTPS on port 80.
                if (this.WebServerPort == Constants.DEFAULT_PASS_HTTPS_WEB_SERVER_PORT && device.Extra < Constants.MIN_PASS_FAMILY_HTTPS_FWVER)
                {
                    this.WebServerPort = Constants.DEFAULT_PASS_WEB_SERVER_PORT;
                    this.WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTP;
                }
            }
        }

        public void AssignableIP(Device device)
        {
            // The IsMqx flag chooses which device number is compared. With MinVersion 200, a FW or
            // Extra of 199 gives false and 200 gives true. If MinVersion is left at 0, any
            // non-negative value passes.
            if (this.IsMqx)
            {
                this.HasAssignIP= device.FW >= this.MinVersion;
            }
            else
            {
                this.HasAssignIP = device.Extra >= this.MinVersion;
            }
        }

        public bool FirmwareUpdate { get; set; }
        public bool TurnWebServerOff { get; set; }
        public bool TurnWebServerOn { get; set; }
        public AVAILABLE_WEB_PROTOCOLS WebServerProtocol { get; set; } = AVAILABLE_WEB_PROTOCOLS.HTTP;
        public int WebServerPort { get; set; } = Constants.DEFAULT_HTTP_WEB_SERVER_PORT;
        public string WebServerIP { get; set; } = Constants.DEFAULT_IP;
        public int AssignIpTimeout { get; set; } = 30000;

        public string FwUpdFuncName { get; set; } = "";

        #region Flex

        public ProtocolId WorkingFlexProtocol { get; set; }
        public bool IsFlex { get; set; }
        /// <summary>
        /// Takes a ProtocolId and two ints and returns whether they are compatible. It stays null
        /// unless assigned, so callers must check for null before invoking it.
        /// </summary>
        public Func<ProtocolId, int, int, bool> checkFlexCompatibility;

        #endregion

        #region Token Authentication

        public bool HasTokenAuthentication;
        public string FwLoginName { get; set; } = "login.cgi";
        public string FwTokenRefreshName { get; set; } = "sessionInfo.cgi";
        public Func<ProtocolId, int, int, bool> checkTokenAuthCompatibility;

        #endregion

        #endregion
    }
}
