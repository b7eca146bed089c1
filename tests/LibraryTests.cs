/*
 * Unit tests for the shared libraries, one class per area, each working through public calls only:
 * logging to a daily file, translation lookup, register and bit conversions, input and network
 * checks, zip archives and the background worker. Logs and i18n are used through static members,
 * so their settings are shared by every test that touches them, and a test that changes such a
 * setting puts it back.
 */
using it.dratefen.helpers;
using it.dratefen.lang;
using it.dratefen.log;
using it.dratefen.log.Drivers;
using it.dratefen.types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using Xunit;

namespace it.dratefen.tests
{
    public class LogTests
    {
        [Fact]
        public void MessagesReachTheDailyFileAndDebugNeedsDebugMode()
        {
            string dir = Support.TempDir();
            // Setup sends every following message to a file driver on dir, and the assertions
            // below read those messages back from the file it writes.
            Logs.Setup(new FileDriver(dir));
            Logs.Info("avvio {0}", "ok");
            // A message with braces and no arguments must arrive verbatim, which the check on it
            // below confirms; passing it through string.Format would throw a FormatException on
            // the unmatched brace.
            Logs.Info("config {\"lang\":\"it\"}");
            // Logged while DebugMode is off, so the DoesNotContain check on "nascosto" expects it
            // to be dropped, while the later Debug call with the mode on must appear.
            Logs.Debug("nascosto {0}", 1);
            Logs.DebugMode = true;
            Logs.Debug("visibile {0}", 2);
            // DebugMode is set through the type and is shared with every other test, so it is
            // turned off again before the assertions.
            Logs.DebugMode = false;

            // The driver names its file after the current day in yyyy-MM-dd form with a .log
            // extension.
            string file = Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            string text = File.ReadAllText(file);
            Assert.Contains("[INFO - ", text);
            Assert.Contains("avvio ok", text);
            Assert.Contains("config {\"lang\":\"it\"}", text);
            Assert.DoesNotContain("nascosto", text);
            Assert.Contains("[DEBUG - ", text);
            Assert.Contains("visibile 2", text);
        }
    }

    public class LangTests
    {
        [Fact]
        public void InitFromFileAndResourceThenTranslate()
        {
            string file = Path.Combine(Support.TempDir(), "de.xml");
            // The key is written "Chiudi", and the lookup below uses "chiudi", so the assertion
            // holds only if keys match regardless of case.
            File.WriteAllText(file, "<ArrayOfLocale><Locale key=\"Chiudi\">Schliessen</Locale></ArrayOfLocale>");
            i18n.Init(file);
            // Translation of "Chiudi" after this second Init shows that a later Init adds to what
            // earlier ones loaded instead of replacing it.
            i18n.Init(Assembly.GetExecutingAssembly(), "lang.en.xml");

            Assert.Equal("Schliessen", L.T("chiudi"));
            Assert.Equal("Resource", L.T("Risorsa"));
            Assert.Equal("Found 3 devices", L.T("Trovati {0} dispositivi", 3));
            // An unknown key with an argument becomes the format itself: "Sconosciuto {0}" with 7
            // gives "Sconosciuto 7".
            Assert.Equal("Sconosciuto 7", L.T("Sconosciuto {0}", 7));
            Assert.Equal("Sconosciuto", L.T("Sconosciuto"));
        }

        [Fact]
        public void MissingResourceNamesTheResource()
        {
            // Init is given "none.xml", but the message must show "it.dratefen.tests.none.xml",
            // the qualified name that was looked for.
            var ex = Assert.Throws<Exception>(() => i18n.Init(Assembly.GetExecutingAssembly(), "none.xml"));
            Assert.Contains("it.dratefen.tests.none.xml", ex.Message);
        }
    }

    public class HelperBitTests
    {
        /// <summary>
        /// Wraps each value in a Register so register-based overloads can be fed literal words.
        /// </summary>
        static List<Register> Regs(params ushort[] v) => v.Select(x => new Register { Value = x }).ToList();

        [Fact]
        public void RegistersAndBytesConvert()
        {
            // 0x3F80 then 0x0000 is the IEEE 754 single 1.0 with the high word first; the true
            // flag takes the words in the opposite order.
            Assert.Equal(1.0f, HelperBit.RegToFloat(Regs(0x3F80, 0x0000)));
            Assert.Equal(1.0f, HelperBit.RegToFloat(Regs(0x0000, 0x3F80), true));
            Assert.Equal(1.0f, HelperBit.RegToFloat(new byte[] { 0x3F, 0x80, 0, 0 }));
            Assert.Equal(1.0f, HelperBit.RegToFloat(new byte[] { 0, 0, 0x80, 0x3F }, true));
            // The same four bytes read as -2 signed and as 0xFFFFFFFE unsigned.
            Assert.Equal(-2, HelperBit.RegToInt(new byte[] { 0xFF, 0xFF, 0xFF, 0xFE }));
            Assert.Equal(0xFFFFFFFEu, HelperBit.RegToUInt(new byte[] { 0xFF, 0xFF, 0xFF, 0xFE }));
            Assert.Equal((short)-2, HelperBit.RegToShort(new byte[] { 0xFF, 0xFE }));
            // With true the bytes are read low first: 0x02, 0x01 becomes 0x0102.
            Assert.Equal((ushort)0x0102, HelperBit.RegToUShort(new byte[] { 0x02, 0x01 }, true));
            Assert.Equal(0x0102030405060708L, HelperBit.RegToLong(new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 }, true));
            Assert.Equal(0x0102030405060708L, HelperBit.RegToLong(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }));
            // The first register is the high word: (1 << 16) | 2 = 0x00010002.
            Assert.Equal(0x00010002, HelperBit.RegToLong(Regs(1, 2)));
            // FloatToUShortArray gives the low word first, the reverse of RegToFloat's default
            // order, so reading its output back needs the true flag.
            Assert.Equal(new ushort[] { 0x0000, 0x3F80 }, HelperBit.FloatToUShortArray(1.0f));
            // With true, epoch 0x12345678 comes back as low word 0x5678 followed by high word
            // 0x1234.
            Assert.Equal(new ushort[] { 0x5678, 0x1234 }, HelperBit.EpochToUshort(0x12345678, true));
            // Each register is written low byte first: 1 becomes 1, 0 and 2 becomes 2, 0.
            Assert.Equal(new byte[] { 1, 0, 2, 0 }, HelperBit.RegToByteArray(Regs(1, 2)));
            // 86400 seconds survives the trip through DateTime unchanged.
            Assert.Equal(86400, HelperBit.DateTimeToEpoch(HelperBit.EpochToDateTime(86400)));
        }

        [Fact]
        public void BitsSetResetAndExtract()
        {
            // 0xB4 is 10110100 in binary; the three bits starting at bit 2 are 101, that is 5.
            Assert.Equal(5, HelperBit.ExtractIntFromRegister(0xB4, 2, 3));
            // Writing 3 at bit 8 ORs in 0x300 and keeps every low bit of 0xB4.
            Assert.Equal(0xB4 | (3 << 8), HelperBit.SetBitsFromRegister(0xB4, 3, 8));
            Assert.True(HelperBit.IsBitSet(HelperBit.BitSet(0, 4), 4));
            Assert.Equal(0, HelperBit.BitReset(16, 4));
        }
    }

    public class HelperValidatorTests
    {
        [Fact]
        public void ValidatorsAcceptAndReject()
        {
            // An empty or non-numeric string is rejected instead of throwing.
            Assert.True(HelperValidator.IsValidIp("127.0.0.1"));
            Assert.False(HelperValidator.IsValidIp(""));
            Assert.False(HelperValidator.IsValidIp("abc"));
            // Underscore and hyphen are accepted, a space is not, and "gateway01" (9 characters)
            // fails a length limit of 4.
            Assert.True(HelperValidator.isValidAlphaNum("gw_01-a", 10));
            Assert.False(HelperValidator.isValidAlphaNum("gw 01"));
            Assert.False(HelperValidator.isValidAlphaNum("gateway01", 4));
            Assert.True(HelperValidator.isValidDottedAlphaNum("fw.1.2"));
            Assert.True(HelperValidator.isValidLatLng("45.5", "-120.25"));
            // Latitude 91 is out of range; a longitude that is not a number fails rather than
            // throwing.
            Assert.False(HelperValidator.isValidLatLng("91", "0"));
            Assert.False(HelperValidator.isValidLatLng("0", "x"));
            Assert.True(HelperValidator.IsValidEmail("tecnico@example.com"));
            // The display-name form with angle brackets is rejected; only the bare address passes.
            Assert.False(HelperValidator.IsValidEmail("Tecnico <tecnico@example.com>"));
            // 99999999999 is above Int32.MaxValue (2147483647), so the text "N/A" comes back
            // instead of an exception.
            Assert.Equal("N/A", HelperValidator.StringToInt("99999999999"));
        }

        [Fact]
        public void NetworksCompareUnderTheMask()
        {
            // HelperValidator and HelperNetwork each compare two addresses after masking, and both
            // classes are checked.
            Assert.True(HelperValidator.CheckSameNetwork("192.168.1.10", "255.255.255.0", "192.168.1.200"));
            Assert.False(HelperValidator.CheckSameNetwork("192.168.1.10", "255.255.255.0", "192.168.2.10"));
            Assert.True(HelperNetwork.CheckSameNetwork("127.0.0.1", "255.0.0.0", "127.9.9.9"));
            Assert.False(HelperNetwork.CheckSameNetwork("10.0.0.1", "255.255.0.0", "10.1.0.1"));
            Assert.True(HelperNetwork.IsPrivate("172.20.1.1"));
            Assert.True(HelperNetwork.IsPrivate("192.168.0.1"));
            Assert.False(HelperNetwork.IsPrivate("172.32.0.1"));
            Assert.False(HelperNetwork.IsPrivate("127.0.0.1"));
        }

        [Fact]
        public void TracertToLoopbackAnswersAtTheFirstHop()
        {
            // Loopback answers at the first hop, so a single entry with HopID 1 is expected.
            var hops = HelperNetwork.Tracert("127.0.0.1", 3, 1000).ToList();
            Assert.Single(hops);
            Assert.Equal(1, hops[0].HopID);
            Assert.Equal("127.0.0.1", hops[0].Address);
            Assert.Equal(IPStatus.Success, hops[0].ReplyStatus);
            // ToList forces enumeration, so the ArgumentException for a non-address surfaces
            // inside the lambda even if Tracert checks only as it is enumerated.
            Assert.Throws<ArgumentException>(() => HelperNetwork.Tracert("host", 3, 1000).ToList());
        }
    }

    public class HelperZipTests
    {
        [Fact]
        public void AddDirThenExtractAndUnzipFile()
        {
            string root = Support.TempDir();
            string cfg = Path.Combine(root, "cfg");
            Directory.CreateDirectory(cfg);
            File.WriteAllText(Path.Combine(cfg, "a.txt"), "alfa");
            File.WriteAllText(Path.Combine(cfg, "b.bin"), "beta");
            Directory.CreateDirectory(Path.Combine(cfg, "sub"));
            File.WriteAllText(Path.Combine(cfg, "sub", "c.txt"), "gamma");
            string zip = Path.Combine(root, "out.zip");
            var zipper = new HelperFileZipper(zip);
            // AddDir stores entries under the folder's own name, which is why the extracted files
            // are read from x/cfg.
            zipper.AddDir(cfg);

            string outDir = Path.Combine(root, "x");
            zipper.Extract(outDir);
            Assert.Equal("alfa", File.ReadAllText(Path.Combine(outDir, "cfg", "a.txt")));
            Assert.Equal("beta", File.ReadAllText(Path.Combine(outDir, "cfg", "b.bin")));
            Assert.Equal("gamma", File.ReadAllText(Path.Combine(outDir, "cfg", "sub", "c.txt")));

            string one = Path.Combine(root, "y");
            Directory.CreateDirectory(Path.Combine(one, "cfg"));
            // ".BIN" finds b.bin, so the extension is matched regardless of case; only that entry
            // is written, under its cfg folder, and its path is returned, while no match gives "".
            string got = zipper.UnzipFile(one, ".BIN");
            Assert.Equal(Path.Combine(one, "cfg", "b.bin"), got);
            Assert.False(File.Exists(Path.Combine(one, "cfg", "a.txt")));
            Assert.Equal("", zipper.UnzipFile(one, ".exe"));
        }

        [Fact]
        public void EntryOutsideTheFolderIsRefused()
        {
            string root = Support.TempDir();
            string zip = Path.Combine(root, "evil.zip");
            // The single entry's name climbs out of the target folder; Extract must throw
            // IOException, and the next check confirms nothing was written beside x.
            File.WriteAllBytes(zip, Support.Zip("../evil.txt", new byte[] { 1 }));
            Assert.Throws<IOException>(() => new HelperFileZipper(zip).Extract(Path.Combine(root, "x")));
            Assert.False(File.Exists(Path.Combine(root, "evil.txt")));
        }
    }

    public class HelperWorkerTests
    {
        class Worker : HelperWorker
        {
            public Worker(DoWorkEventHandler w, ProgressChangedEventHandler p, RunWorkerCompletedEventHandler c) : base(w, p, c) { }
            /// <summary>
            /// The waiter overrides do nothing, so the worker runs without showing anything.
            /// </summary>
            public override void ShowWaiter() { }
            public override void HideWaiter() { }
        }

        [Fact]
        public void RunsWorkBehindTheWaiterAndCompletes()
        {
            object result = null;
            var progress = new List<int>();
            Support.OnUiThread(() =>
            {
                // Declared as null first so the work lambda can capture w and report progress
                // through the worker that runs it.
                Worker w = null;
                w = new Worker((s, e) => { w.Update(50, "metà"); e.Result = (int)e.Argument * 2; },
                    (s, e) => progress.Add(e.ProgressPercentage),
                    (s, e) => result = e.Result);
                w.Run(21);
                w.Run(5);
            });
            // 10 is 5 × 2, so the completion of the second Run is the one whose result is kept.
            Assert.Equal(10, result);
            Assert.Contains(50, progress);
        }
    }
}
