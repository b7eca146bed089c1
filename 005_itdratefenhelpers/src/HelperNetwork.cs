/*
 * IPv4 network utilities built on the local interface list and on ICMP. NetworkInterfacesIpList
 * collects the IPv4 address and mask of every interface that is up, skipping 127.0.0.1.
 * CheckSameNetwork masks two addresses with one mask and compares them, and ExitIP, ISCompatibleIP
 * and CheckSameHostNetwork run it against each listed interface. Tracert lazily sends one ping per
 * hop with a rising TTL, and ExitIP takes the hop-1 reply from it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace it.dratefen.helpers
{
    public class IPAddr
    {
        public string IP { get; set; }
        public string Netmask { get; set; }
        /// <summary>
        /// Prefix length as text, for example "24" for 255.255.255.0.
        /// </summary>
        public string Bitmask { get; set; }
        public string Description { get; set; }
    }
    

    public class HelperNetwork
    {
        /// <summary>
        /// Returns false for anything that does not parse, so invalid input and IPv4 addresses get
        /// the same answer.
        /// </summary>
        public static bool IsIPv6(string input)
        {
            IPAddress address;
            if (IPAddress.TryParse(input, out address))
            {
                switch (address.AddressFamily)
                {
                    case System.Net.Sockets.AddressFamily.InterNetwork:
                        return false;
                    case System.Net.Sockets.AddressFamily.InterNetworkV6:
                        return true;
                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Example: bytes 00 1A 2B give "00:1A:2B".
        /// </summary>
        public static string MacToString(byte[] mac)
        {
            return string.Join(":", (from z in mac select z.ToString("X2")).ToArray());
        }

        /// <summary>
        /// Returns the local interface whose subnet holds the hop-1 reply (the gateway, or host
        /// itself on the same link), or null if none matches. host must be an IP literal, or
        /// Tracert throws.
        /// </summary>
        public static IPAddr ExitIP(String host)
        {
            string ip = null;
            // The whole trace is enumerated, up to 10 probes with a 1 ms timeout each, even though
            // only the hop-1 address is kept.
            foreach (TracertEntry entry in Tracert(host, 10, 1))
                if (entry.HopID == 1)
                {
                    ip = entry.Address;
                }
            foreach (var obj in NetworkInterfacesIpList())
            {
                // "N/A" is Tracert's marker for a hop with no reply; it would fail to parse in
                // CheckSameNetwork, so it is checked first.
                if (ip != "N/A" && CheckSameNetwork(obj.IP, obj.Netmask, ip))
                {
                    return obj;
                }
            }
            return null;
        }

        public static string ISCompatibleIP(string device_ip)
        {
            if (device_ip != "" && device_ip != null)
                foreach (var ip in NetworkInterfacesIpList())
                {
                    if (CheckSameNetwork(ip.IP, ip.Netmask, device_ip))
                        return string.Format( "{0} [{1}]",ip.IP,ip.Netmask);
                }
            return null;
        }

        private static UInt32 ConvertIPToUint(string ipAddress)
        {
            IPAddress ip = IPAddress.Parse(ipAddress);
            Byte[] ipBytes = ip.GetAddressBytes();

            UInt32 ipUint = ((UInt32)ipBytes[3]) << 24;
            ipUint += ((UInt32)ipBytes[2]) << 16;
            ipUint += ((UInt32)ipBytes[1]) << 8;
            ipUint += ((UInt32)ipBytes[0]);

            return ipUint;
        }

        public static bool CheckSameNetwork(string firstIP, string subNet, string secondIP)
        {
            UInt32 subnetUint = ConvertIPToUint(subNet);

            UInt32 firstIPUint = ConvertIPToUint(firstIP);
            UInt32 secondIPUint = ConvertIPToUint(secondIP);

            UInt32 firstIPmaskedValue = firstIPUint & subnetUint;
            UInt32 secondIPmaskedValue = secondIPUint & subnetUint;

            if (firstIPmaskedValue == secondIPmaskedValue) return true; else return false;
        }

        public static bool CheckSameHostNetwork(string IP)
        {
            foreach (var obj in NetworkInterfacesIpList())
            {
                if (CheckSameNetwork(obj.IP, obj.Netmask, IP))
                    return true;
            }
            return false;
        }

        public static List<IPAddr> NetworkInterfacesIpList()
        {
            List<IPAddr> tmp = new List<IPAddr>();

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (UnicastIPAddressInformation ip in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            if (ip.IPv4Mask != null && ip.Address.ToString() != "127.0.0.1")
                            {
                                tmp.Add(new IPAddr()
                                {
                                    IP = ip.Address.ToString(),
                                    Netmask = ip.IPv4Mask.ToString(),
                                    Bitmask = CountBit(ip.IPv4Mask.ToString()).ToString(),
                                    Description = ni.Description
                                });
                            }
                        }
                    }
                }
            }
            return tmp;
        }

        /// <summary>
        /// Covers only the 10/8, 172.16/12 and 192.168/16 ranges. A non-numeric part throws
        /// FormatException, and a single part other than 10 throws IndexOutOfRangeException.
        /// </summary>
        public static bool IsPrivate(string ipAddress)
        {
            int[] ipParts = ipAddress.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries)
                                     .Select(s => int.Parse(s))
                                     .ToArray();

            // in private ip range
            if (ipParts[0] == 10 ||
                (ipParts[0] == 192 && ipParts[1] == 168) ||
                (ipParts[0] == 172 && (ipParts[1] >= 16 && ipParts[1] <= 31)))
            {
                return true;
            }

            // IP Address is probably public.
            return false;
        }

        /// <summary>
        /// This is an iterator, so the argument checks and pings run only when enumeration starts,
        /// not at the call. TTL starts at 1 and rises by one per probe, and enumeration ends after
        /// a Success reply or once TTL passes maxHops. timeout is in milliseconds.
        /// </summary>
        public static IEnumerable<TracertEntry> Tracert(string ipAddress, int maxHops, int timeout)
        {
            IPAddress address;
            if (!IPAddress.TryParse(ipAddress, out address))
                throw new ArgumentException(String.Format("{0} is not a valid IP address.", ipAddress));
            if (maxHops < 1)
                throw new ArgumentException("Max hops can't be lower than 1.");
            if (timeout < 1)
                throw new ArgumentException("Timeout value must be higher than 0.");

            using Ping pinger = new Ping();
            // The second argument sets DontFragment; each probe carries a one-byte payload.
            PingOptions pingerOptions = new PingOptions(1, true);

            Stopwatch pingReplyTime = new Stopwatch();
            PingReply reply;
            do
            {
                pingReplyTime.Start();
                reply = pinger.Send(address, timeout, new byte[1], pingerOptions);
                pingReplyTime.Stop();
                string hostname = string.Empty;
                // Reverse DNS runs for every reply that has an address and can block; a
                // SocketException leaves the hostname empty.
                if (reply.Address != null)
                {
                    try { hostname = Dns.GetHostEntry(reply.Address).HostName; }
                    catch (SocketException) { }
                }

                yield return new TracertEntry
                {
                    HopID = pingerOptions.Ttl,
                    Address = (reply.Address == null) ? "N/A" : reply.Address.ToString(),
                    Hostname = hostname,
                    ReplyTime = pingReplyTime.ElapsedMilliseconds,
                    ReplyStatus = reply.Status,
                };

                pingerOptions.Ttl++;
                pingReplyTime.Reset();
            }
            while (reply.Status != IPStatus.Success && pingerOptions.Ttl <= maxHops);
        }
        public static uint CountBit(string mask)
        {
            uint ones = 0;
            Array.ForEach(mask.Split(new char[] { '.' }), s =>
            Array.ForEach((from c in Convert.ToString(int.Parse(s), 2)
                           where c == '1'
                           select c).ToArray(), k => { ones++; }));
            return ones;
        }
    }
}
