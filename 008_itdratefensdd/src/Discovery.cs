/*
 * Device discovery over UDP. Requests go as broadcasts to DevicePort on the scanned subnet (its
 * directed broadcast, never 255.255.255.255); devices answer to the port the request came from.
 *
 * Datagram (numbers big-endian):
 *   0     2  magic "DD"
 *   2     1  command: 'S' scan, 'R' scan reply, 'A' assign IP, 'G' generic, 'C' command,
 *            'F' file chunk, 'K' acknowledgement
 *   3     6  MAC: the target device for A, G, C and F; the sender for R and K; zeros for S
 *   9     2  sequence number; an acknowledgement repeats the one of its request
 *   11    2  payload length N
 *   13    N  payload
 *   13+N  2  checksum: sum of bytes 0 .. 12+N, modulo 65536
 *
 * Payloads:
 *   S  none
 *   R  IP(4) mode(1: 0 DHCP, 1 STATIC) FW(4) Extra(4), then model code, version text and host
 *      name, each as length(1) + UTF-8
 *   A  mode(1: 0 DHCP, 1 static) IP(4) netmask(4) gateway(4)
 *   G  the three bytes given
 *   C  CommandType value(1)
 *   F  FileType value(1) file length(4) offset(4) data(up to 1024)
 *   K  status(1): 0 done, anything else refused
 */
using it.dratefen.helpers;
using it.dratefen.log;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace it.dratefen.sdd
{
    public class Discovery
    {
        public const int DevicePort = 24860;
        const int HEADER = 13;
        const int CHUNK = 1024;
        const int ACK_TIMEOUT = 3000;

        public event EventHandler<DeviceEventArgs> DeviceDiscovered;
        public bool Bind { get; private set; }

        private UdpClient udp;
        private Interface scanned;
        private IPEndPoint target;
        private readonly Stopwatch sinceScan = new Stopwatch();
        private readonly object sending = new object();
        private readonly AutoResetEvent acked = new AutoResetEvent(false);
        private ushort seq;
        private ushort waitSeq;
        private byte[] waitMac;
        private byte ackStatus;

        public Discovery()
        {
            try
            {
                udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)) { EnableBroadcast = true };
                Bind = true;
                new Thread(Receive) { IsBackground = true, Name = "sdd" }.Start();
            }
            catch (SocketException ex)
            {
                Logs.Error("SDD BIND: {0}", ex.Message);
            }
        }

        /// <summary>Broadcasts a scan request on the subnet of the local interface that holds localIp.</summary>
        public void Scan(string localIp)
        {
            var nic = Interfaces.Enumerate(false, true).FirstOrDefault(i => i.IP == localIp);
            if (nic == null || nic.Netmask == null)
                throw new ArgumentException(string.Format("Interfaccia {0} non trovata", localIp));
            byte[] ip = IPAddress.Parse(nic.IP).GetAddressBytes();
            byte[] mask = IPAddress.Parse(nic.Netmask).GetAddressBytes();
            for (int i = 0; i < 4; i++)
                ip[i] |= (byte)~mask[i];
            scanned = nic;
            target = new IPEndPoint(new IPAddress(ip), DevicePort);
            sinceScan.Restart();
            Send('S', new byte[6], new byte[0], ++seq);
        }

        public void AssignIP(Device device, IP_MODE mode, string ip, string nm, string gw)
        {
            var payload = new List<byte> { (byte)(mode == IP_MODE.DHCP ? 0 : 1) };
            foreach (var a in new[] { ip, nm, gw })
                payload.AddRange(mode == IP_MODE.DHCP && string.IsNullOrEmpty(a) ? new byte[4] : IPAddress.Parse(a).GetAddressBytes());
            Request(device, 'A', payload.ToArray());
        }

        public void Generic(Device device, byte a, byte b, byte c)
        {
            Request(device, 'G', new[] { a, b, c });
        }

        public void SendCommand(Device device, CommandType command)
        {
            Request(device, 'C', new[] { (byte)command });
        }

        /// <summary>Sends the file in chunks, each acknowledged; update(length, sent so far) follows every chunk.</summary>
        public void SendFile(Device device, string path, FileType type, Action<double, double> update)
        {
            byte[] data = File.ReadAllBytes(path);
            int offset = 0;
            do
            {
                int len = Math.Min(CHUNK, data.Length - offset);
                var payload = new byte[9 + len];
                payload[0] = (byte)type;
                Put(payload, 1, data.Length);
                Put(payload, 5, offset);
                Buffer.BlockCopy(data, offset, payload, 9, len);
                Request(device, 'F', payload);
                offset += len;
                update?.Invoke(data.Length, offset);
            }
            while (offset < data.Length);
        }

        private void Request(Device device, char command, byte[] payload)
        {
            if (target == null)
                throw new InvalidOperationException("Nessuna rete scansionata");
            lock (sending)
            {
                acked.Reset();
                waitMac = device.HW;
                // Known before sending: on a fast link the acknowledgement can come back first.
                waitSeq = ++seq;
                Send(command, device.HW, payload, waitSeq);
                if (!acked.WaitOne(ACK_TIMEOUT))
                    throw new TimeoutException(string.Format("Nessuna risposta dal dispositivo {0}", device.HWString));
                if (ackStatus != 0)
                    throw new InvalidOperationException(string.Format("Comando rifiutato dal dispositivo {0}", device.HWString));
            }
        }

        private void Send(char command, byte[] mac, byte[] payload, ushort n)
        {
            var d = new byte[HEADER + payload.Length + 2];
            d[0] = (byte)'D';
            d[1] = (byte)'D';
            d[2] = (byte)command;
            Buffer.BlockCopy(mac, 0, d, 3, 6);
            d[9] = (byte)(n >> 8);
            d[10] = (byte)n;
            d[11] = (byte)(payload.Length >> 8);
            d[12] = (byte)payload.Length;
            Buffer.BlockCopy(payload, 0, d, HEADER, payload.Length);
            ushort sum = Checksum(d, d.Length - 2);
            d[d.Length - 2] = (byte)(sum >> 8);
            d[d.Length - 1] = (byte)sum;
            udp.Send(d, d.Length, target);
        }

        private static ushort Checksum(byte[] d, int len)
        {
            int sum = 0;
            for (int i = 0; i < len; i++)
                sum += d[i];
            return (ushort)sum;
        }

        private static void Put(byte[] d, int at, int value)
        {
            for (int i = 0; i < 4; i++)
                d[at + i] = (byte)(value >> (24 - 8 * i));
        }

        private static int Get(byte[] d, int at)
        {
            return (d[at] << 24) | (d[at + 1] << 16) | (d[at + 2] << 8) | d[at + 3];
        }

        private void Receive()
        {
            while (true)
            {
                byte[] d;
                try
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    d = udp.Receive(ref from);
                }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { continue; }
                if (d.Length < HEADER + 2 || d[0] != 'D' || d[1] != 'D' || d.Length != HEADER + ((d[11] << 8) | d[12]) + 2)
                    continue;
                bool crc = Checksum(d, d.Length - 2) == ((d[d.Length - 2] << 8) | d[d.Length - 1]);
                byte[] mac = d.Skip(3).Take(6).ToArray();
                try
                {
                    if (d[2] == 'R')
                        Discovered(d, mac, crc);
                    else if (d[2] == 'K' && crc && waitMac != null && mac.SequenceEqual(waitMac) && ((d[9] << 8) | d[10]) == waitSeq)
                    {
                        ackStatus = d[HEADER];
                        acked.Set();
                    }
                }
                catch (Exception ex)
                {
                    Logs.Error("SDD REPLY: {0}", ex.Message);
                }
            }
        }

        private void Discovered(byte[] d, byte[] mac, bool crc)
        {
            int p = HEADER;
            var device = new Device
            {
                HW = mac,
                CRCChecked = crc,
                IP = new IPAddress(d.Skip(p).Take(4).ToArray()).ToString(),
                ModeString = d[p + 4] == 0 ? "DHCP" : "STATIC",
                FW = Get(d, p + 5),
                Extra = Get(d, p + 9),
            };
            p += 13;
            var text = new string[3];
            for (int i = 0; i < 3; i++)
            {
                text[i] = Encoding.UTF8.GetString(d, p + 1, d[p]);
                p += 1 + d[p];
            }
            device.MachineID = text[0];
            device.FWString = text[1];
            device.HostName = text[2];
            var nic = scanned;
            device.Reachable = nic != null && HelperNetwork.CheckSameNetwork(nic.IP, nic.Netmask, device.IP);
            device.PingString = device.Reachable ? string.Format("{0} ms", sinceScan.ElapsedMilliseconds) : "Different Subnet";
            DeviceDiscovered?.Invoke(this, new DeviceEventArgs { device = device });
        }
    }
}
