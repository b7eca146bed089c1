using System;

namespace it.dratefen.sdd
{
    public enum IP_MODE { DHCP, Static }

    public enum FileType { FIRMWARE, GATEWAY }

    public enum CommandType { REBOOT, FIRMWAREV2, APPLY_FIRMWARE_UPDATE }

    /// <summary>
    /// A device as its scan reply describes it. Commands need only HW, the MAC they are addressed to.
    /// </summary>
    public class Device
    {
        public byte[] HW { get; set; }
        public string HWString => HW == null ? "" : helpers.HelperNetwork.MacToString(HW);
        public string MachineID { get; set; }
        public string IP { get; set; }
        public string ModeString { get; set; }
        public int FW { get; set; }
        public int Extra { get; set; }
        public string FWString { get; set; }
        public string HostName { get; set; }
        public bool CRCChecked { get; set; }
        public bool Reachable { get; set; }
        /// <summary>The reply time, or "Different Subnet" when IP lies outside the scanning interface's subnet.</summary>
        public string PingString { get; set; }
    }

    public class DeviceEventArgs : EventArgs
    {
        public Device device;
    }
}
