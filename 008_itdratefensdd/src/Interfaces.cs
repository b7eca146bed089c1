using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace it.dratefen.sdd
{
    public class Interface
    {
        public string IP { get; set; }
        public string Netmask { get; set; }
        public string Name { get; set; }
    }

    public static class Interfaces
    {
        /// <summary>
        /// The addresses of this machine's network cards. upOnly leaves out cards that are not up
        /// (loopback is kept, as some systems report its state as unknown); ipv4Only leaves out
        /// every address but IPv4 ones.
        /// </summary>
        public static List<Interface> Enumerate(bool upOnly, bool ipv4Only)
        {
            var list = new List<Interface>();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (upOnly && ni.OperationalStatus != OperationalStatus.Up && ni.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    continue;
                foreach (UnicastIPAddressInformation ip in ni.GetIPProperties().UnicastAddresses)
                {
                    bool v4 = ip.Address.AddressFamily == AddressFamily.InterNetwork;
                    if (ipv4Only && !v4)
                        continue;
                    list.Add(new Interface { IP = ip.Address.ToString(), Netmask = v4 ? ip.IPv4Mask?.ToString() : null, Name = ni.Name });
                }
            }
            return list;
        }
    }
}
