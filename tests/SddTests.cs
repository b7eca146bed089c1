using it.dratefen.sdd;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace it.dratefen.tests
{
    /// <summary>The device stand-in of stubs/, started once on 127.0.0.1 with the devices of its devices.txt.</summary>
    public sealed class StandIn : IDisposable
    {
        readonly Process process;
        /// <summary>
        /// Every stdout line in arrival order. Lines are never removed, so they accumulate for the
        /// life of the fixture and across tests.
        /// </summary>
        readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        public string Folder { get; } = Support.TempDir();
        public Discovery Discovery { get; } = new Discovery();

        public StandIn()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device-standin.exe");
            process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\"", exe, Folder))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // A null Data marks the end of the output stream and is not queued.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Enqueue(e.Data); };
            process.BeginOutputReadLine();
            WaitLine("READY");
        }

        /// <summary>
        /// Polls every 20 ms for a line beginning with start, for up to 10 seconds, then throws
        /// TimeoutException. Because nothing is dequeued, it returns the earliest matching line
        /// since the process started, even one printed during an earlier test.
        /// </summary>
        public string WaitLine(string start)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < 10000)
            {
                var line = lines.FirstOrDefault(l => l.StartsWith(start));
                if (line != null) return line;
                Thread.Sleep(20);
            }
            throw new TimeoutException("stand-in printed no " + start);
        }

        public Dictionary<string, Device> Scan()
        {
            var found = new ConcurrentDictionary<string, Device>();
            // Keyed by HWString, so a device that answers more than once keeps only its latest
            // event.
            EventHandler<DeviceEventArgs> h = (s, e) => found[e.device.HWString] = e.device;
            Discovery.DeviceDiscovered += h;
            Discovery.Scan("127.0.0.1");
            var sw = Stopwatch.StartNew();
            while (found.Count < 4 && sw.ElapsedMilliseconds < 5000) Thread.Sleep(20);
            // The loop above stops once four devices are found or five seconds pass. This extra
            // 200 ms lets late replies still be counted before the handler is removed.
            Thread.Sleep(200);
            Discovery.DeviceDiscovered -= h;
            return new Dictionary<string, Device>(found);
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited; that case
            // is ignored.
            try { process.Kill(); } catch (InvalidOperationException) { }
        }
    }

    /// <summary>
    /// xUnit builds one StandIn for all tests in this collection and disposes it after the last
    /// one.
    /// </summary>
    [CollectionDefinition("stand-in")]
    public class StandInCollection : ICollectionFixture<StandIn> { }

    [Collection("stand-in")]
    public class SddTests
    {
        readonly StandIn standIn;
        /// <summary>
        /// Builds a Device whose six-byte hardware address ends in last; for example, Mac(3)
        /// matches the device the scans list as 02:00:00:00:00:03.
        /// </summary>
        static Device Mac(int last) => new Device { HW = new byte[] { 2, 0, 0, 0, 0, (byte)last } };

        public SddTests(StandIn standIn)
        {
            this.standIn = standIn;
        }

        [Fact]
        public void ScanFindsEveryListedDevice()
        {
            Assert.True(standIn.Discovery.Bind);
            var found = standIn.Scan();
            // Four devices are expected, the same count Scan waits for.
            Assert.Equal(4, found.Count);

            var key = found["02:00:00:00:00:01"];
            Assert.Equal("Z-KEY-2E-P-[PFN] HW D", key.MachineID);
            Assert.Equal("127.0.0.21", key.IP);
            Assert.Equal("STATIC", key.ModeString);
            Assert.Equal(1234, key.FW);
            Assert.Equal(250, key.Extra);
            Assert.Equal("2.5.0", key.FWString);
            Assert.Equal("zkey-lab", key.HostName);
            Assert.True(key.CRCChecked);
            Assert.True(key.Reachable);
            Assert.EndsWith(" ms", key.PingString);
            Assert.Equal("DHCP", found["02:00:00:00:00:02"].ModeString);

            var edge = found["02:00:00:00:00:04"];
            Assert.Equal("Different Subnet", edge.PingString);
            Assert.False(edge.Reachable);
        }

        [Fact]
        public void AssignIPShowsInTheNextScan()
        {
            standIn.Scan();
            standIn.Discovery.AssignIP(Mac(3), IP_MODE.Static, "127.0.0.43", "255.0.0.0", "127.0.0.1");
            Assert.Contains("STATIC 127.0.0.43 255.0.0.0 127.0.0.1", standIn.WaitLine("ASSIGNIP 02:00:00:00:00:03"));
            var meter = standIn.Scan()["02:00:00:00:00:03"];
            Assert.Equal("127.0.0.43", meter.IP);
            Assert.Equal("STATIC", meter.ModeString);

            // Switches back to DHCP with empty address strings; the next scan is expected to
            // report the DHCP mode.
            standIn.Discovery.AssignIP(Mac(3), IP_MODE.DHCP, "", "", "");
            Assert.Equal("DHCP", standIn.Scan()["02:00:00:00:00:03"].ModeString);
        }

        [Fact]
        public void GenericAndCommandReachTheRightDevice()
        {
            standIn.Scan();
            standIn.Discovery.Generic(Mac(1), (byte)'V', (byte)'E', 1);
            // Requests go to two different devices, so each COMMAND line is matched by its MAC.
            // REBOOT is expected to print as 0 and APPLY_FIRMWARE_UPDATE as 2.
            standIn.Discovery.SendCommand(Mac(2), CommandType.REBOOT);
            standIn.Discovery.SendCommand(Mac(1), CommandType.APPLY_FIRMWARE_UPDATE);
            Assert.Equal("GENERIC 02:00:00:00:00:01 56-45-01", standIn.WaitLine("GENERIC"));
            Assert.Equal("COMMAND 02:00:00:00:00:02 0", standIn.WaitLine("COMMAND 02:00:00:00:00:02"));
            Assert.Equal("COMMAND 02:00:00:00:00:01 2", standIn.WaitLine("COMMAND 02:00:00:00:00:01"));
        }

        [Fact]
        public void SendFileDeliversTheSameBytes()
        {
            standIn.Scan();
            var data = new byte[2500];
            // A fixed seed gives the same 2500 bytes on each run.
            new Random(7).NextBytes(data);
            string path = Path.Combine(Support.TempDir(), "fw.bin");
            File.WriteAllBytes(path, data);
            var updates = new List<Tuple<double, double>>();
            standIn.Discovery.SendFile(Mac(2), path, FileType.FIRMWARE, (len, sent) => updates.Add(Tuple.Create(len, sent)));

            // Progress is expected after each 1024-byte step with the cumulative count sent: 1024,
            // 2048, then the remaining 452 bytes bring it to 2500.
            Assert.Equal(new[] { 1024.0, 2048, 2500 }, updates.Select(u => u.Item2));
            Assert.All(updates, u => Assert.Equal(2500.0, u.Item1));
            string file = standIn.WaitLine("FILE").Substring(5);
            Assert.Equal(data, File.ReadAllBytes(file));
        }

        [Fact]
        public void CommandForUnknownMacThrows()
        {
            standIn.Scan();
            // A device that no scan has found is expected to end in a TimeoutException naming its
            // MAC.
            var ex = Assert.Throws<TimeoutException>(() => standIn.Discovery.SendCommand(Mac(9), CommandType.REBOOT));
            Assert.Contains("02:00:00:00:00:09", ex.Message);
        }

        [Fact]
        public void CommandBeforeAnyScanOrOnUnknownInterfaceThrows()
        {
            var fresh = new Discovery();
            Assert.Throws<InvalidOperationException>(() => fresh.Generic(Mac(1), 1, 2, 3));
            Assert.Throws<ArgumentException>(() => fresh.Scan("127.0.0.2"));
        }

        [Fact]
        public void InterfacesKeepLoopbackAndFilterIPv4()
        {
            var v4 = Interfaces.Enumerate(true, true);
            Assert.Contains(v4, i => i.IP == "127.0.0.1" && i.Netmask == "255.0.0.0");
            Assert.DoesNotContain(v4, i => i.IP.Contains(":"));
            Assert.Contains(Interfaces.Enumerate(false, false), i => i.IP == "::1");
        }
    }
}
