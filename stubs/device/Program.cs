/*
 * Device stand-in: NOT a device and not part of the product. A console program that plays every
 * device listed in a text file (devices.txt beside it) on the discovery protocol documented at the
 * top of 008_itdratefensdd/src/Discovery.cs, so the program and its tests have devices to find on
 * this machine. It answers scans, applies IP assignments, acknowledges generic requests, commands
 * and file chunks, prints one line for each, and writes each file it receives into the folder given.
 *
 *   mono device-standin.exe FOLDER [PORT] [LIST]      (PORT 24860, LIST devices.txt by default)
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DeviceStandIn
{
    /// <summary>
    /// Reads the device list and keeps one Unit per line that is neither blank nor starts with #;
    /// the fields are separated by semicolons. It then loops on one UDP socket. A valid scan gets
    /// an R reply for every Unit. Any other request whose MAC matches a Unit goes to Apply, which
    /// changes that Unit's state, and is answered with K. Unit.File collects F chunks until offset
    /// plus length reaches the total, and is then written to the folder.
    /// </summary>
    class Unit
    {
        public byte[] Mac;
        public string Model, Ip, Mask, Mode, Version, Host;
        public int Fw, Extra;
        public byte[] File;
    }

    static class Program
    {
        static string folder;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: device-standin FOLDER [PORT] [LIST]");
                return 2;
            }
            folder = args[0];
            Directory.CreateDirectory(folder);
            int port = args.Length > 1 ? int.Parse(args[1]) : 24860;
            string list = args.Length > 2 ? args[2] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt");
            var units = File.ReadAllLines(list).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(Parse).ToList();

            var udp = new UdpClient(new IPEndPoint(IPAddress.Any, port)) { EnableBroadcast = true };
            Console.WriteLine("READY {0} devices on port {1}", units.Count, port);
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] d = udp.Receive(ref from);
                if (d.Length < 15 || d[0] != 'D' || d[1] != 'D') continue;
                int n = (d[11] << 8) | d[12];
                if (d.Length != 15 + n || Sum(d, 13 + n) != ((d[13 + n] << 8) | d[14 + n])) continue;
                byte[] mac = d.Skip(3).Take(6).ToArray();
                byte[] body = d.Skip(13).Take(n).ToArray();
                if (d[2] == 'S')
                {
                    foreach (var u in units)
                        Reply(udp, from, 'R', u.Mac, d, Describe(u));
                    Console.WriteLine("SCAN from {0}", from);
                    continue;
                }
                var unit = units.FirstOrDefault(u => u.Mac.SequenceEqual(mac));
                if (unit == null) continue;
                Console.WriteLine(Apply(unit, (char)d[2], body));
                // The status byte is always 0, even after an unknown command, so this program
                // never refuses a request, though the protocol lets a device answer with a nonzero
                // status.
                Reply(udp, from, 'K', unit.Mac, d, new byte[] { 0 });
            }
        }

        static Unit Parse(string line)
        {
            var f = line.Split(';');
            return new Unit
            {
                Mac = f[0].Split(':').Select(h => Convert.ToByte(h, 16)).ToArray(),
                Model = f[1], Ip = f[2], Mask = f[3], Mode = f[4],
                Fw = int.Parse(f[5]), Extra = int.Parse(f[6]), Version = f[7], Host = f[8]
            };
        }

        static string Text(byte[] mac) => BitConverter.ToString(mac).Replace('-', ':');

        static string Apply(Unit u, char command, byte[] b)
        {
            switch (command)
            {
                case 'A':
                    u.Mode = b[0] == 0 ? "DHCP" : "STATIC";
                    if (b[0] != 0)
                    {
                        u.Ip = new IPAddress(b.Skip(1).Take(4).ToArray()).ToString();
                        u.Mask = new IPAddress(b.Skip(5).Take(4).ToArray()).ToString();
                    }
                    return string.Format("ASSIGNIP {0} {1} {2} {3} {4}", Text(u.Mac), u.Mode, u.Ip, u.Mask, new IPAddress(b.Skip(9).Take(4).ToArray()));
                case 'G':
                    return string.Format("GENERIC {0} {1}", Text(u.Mac), BitConverter.ToString(b));
                case 'C':
                    return string.Format("COMMAND {0} {1}", Text(u.Mac), b[0]);
                case 'F':
                    int total = Int(b, 1), offset = Int(b, 5), len = b.Length - 9;
                    if (offset == 0 || u.File == null) u.File = new byte[total];
                    Buffer.BlockCopy(b, 9, u.File, offset, len);
                    string line = string.Format("CHUNK {0} type {1} {2}+{3}/{4}", Text(u.Mac), b[0], offset, len, total);
                    if (offset + len < total) return line;
                    string path = Path.Combine(folder, string.Format("{0}.{1}.bin", Text(u.Mac).Replace(':', '-'), b[0]));
                    File.WriteAllBytes(path, u.File);
                    return line + Environment.NewLine + "FILE " + path;
            }
            return string.Format("UNKNOWN {0} {1}", Text(u.Mac), command);
        }

        static byte[] Describe(Unit u)
        {
            var p = new List<byte>(IPAddress.Parse(u.Ip).GetAddressBytes());
            p.Add((byte)(u.Mode == "DHCP" ? 0 : 1));
            p.AddRange(Be(u.Fw));
            p.AddRange(Be(u.Extra));
            foreach (var s in new[] { u.Model, u.Version, u.Host })
            {
                var t = Encoding.UTF8.GetBytes(s);
                p.Add((byte)t.Length);
                p.AddRange(t);
            }
            return p.ToArray();
        }

        static void Reply(UdpClient udp, IPEndPoint to, char command, byte[] mac, byte[] request, byte[] payload)
        {
            var d = new List<byte> { (byte)'D', (byte)'D', (byte)command };
            d.AddRange(mac);
            d.Add(request[9]);
            d.Add(request[10]);
            d.Add((byte)(payload.Length >> 8));
            d.Add((byte)payload.Length);
            d.AddRange(payload);
            int sum = Sum(d.ToArray(), d.Count);
            d.Add((byte)(sum >> 8));
            d.Add((byte)sum);
            udp.Send(d.ToArray(), d.Count, to);
        }

        static int Sum(byte[] d, int len) => d.Take(len).Sum(x => (int)x) & 0xFFFF;
        static int Int(byte[] b, int at) => (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        static byte[] Be(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }
}
