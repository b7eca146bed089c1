using it.dratefen.discovery.Classes;
using it.dratefen.discovery.Classes.Flex;
using it.dratefen.helpers;
using it.dratefen.lang;
using it.dratefen.sdd;
using System.Linq;
using System.Net;
using Xunit;

namespace it.dratefen.tests
{
    /// <summary>
    /// In xUnit the collection attribute shares one StandIn fixture, passed to the constructor,
    /// among its classes, and tests in a collection run one at a time.
    /// </summary>
    [Collection("stand-in")]
    public class CapabilitiesTests
    {
        readonly StandIn standIn;
        public CapabilitiesTests(StandIn standIn) { this.standIn = standIn; }

        /// <summary>
        /// Builds a device without scanning, so model code, FW and Extra can be set directly.
        /// </summary>
        static Device Dev(string model, int fw, int extra) => new Device { MachineID = model, FW = fw, Extra = extra };

        [Fact]
        public void ScannedDevicesAreRecognised()
        {
            var found = standIn.Scan();
            var key = Capabilities.Find(found["02:00:00:00:00:01"]);
            Assert.Equal("Z-KEY-2E-P-[PFN]", key.ID);
            Assert.Equal("Z-KEY-2ETH", key.Family);
            Assert.Equal(CapabilityType.GATEWAY, key.Type);
            Assert.True(key.TurnWebServerOn);
            Assert.False(key.FirmwareUpdate);
            Assert.Equal(ProtocolId.PROFINETIO, key.WorkingFlexProtocol);
            // The buttons follow the capabilities just checked: web-server toggle shown, firmware
            // button hidden.
            var keyButtons = Capabilities.GetButtonVisibility(found["02:00:00:00:00:01"]);
            Assert.True(keyButtons.VisibleToggleWebServerOn);
            Assert.False(keyButtons.VisibleFW);

            Assert.Equal("R-4AO-8DIDO-2-P", Capabilities.Find(found["02:00:00:00:00:02"]).ID);
            Assert.Equal(CapabilityType.ENERGYMETER, Capabilities.Find(found["02:00:00:00:00:03"]).Type);
            var edge = Capabilities.Find(found["02:00:00:00:00:04"]);
            Assert.Equal(CapabilityType.EDGEGATEWAY, edge.Type);
            Assert.Equal(443, edge.WebServerPort);
        }

        [Fact]
        public void LastPrefixMatchWinsAndHwSuffixIsDropped()
        {
            // Plain "Z-KEY" resolves to its own entry although longer IDs begin with it.
            Assert.Equal("Z-KEY", Capabilities.Find(Dev("Z-KEY", 1, 300)).ID);
            // Everything from "HW" on, along with the extra spaces, is dropped before the lookup.
            Assert.Equal("Z-KEY-2E-P-[WEB]", Capabilities.Find(Dev("Z-KEY-2E-P-[WEB]  HW  B", 1, 300)).ID);
            Assert.True(Capabilities.Find(Dev("Z-KEY-2E-P-[WEB]", 1, 300)).FirmwareUpdate);
            // Spaces become hyphens before the lookup: "Z-KEY P [PFN] HW" becomes "Z-KEY-P-[PFN]".
            Assert.Equal("Z-KEY-P-[PFN]", Capabilities.GetButtonVisibility(Dev("Z-KEY P [PFN] HW", 1, 1)).ID);
            Assert.False(Capabilities.GetButtonVisibility(Dev("Z-KEY-P-[PFN]", 1, 1)).VisibleFW);
            Assert.True(Capabilities.GetButtonVisibility(Dev("Z-KEY-P", 1, 1)).VisibleFW);
            Assert.Equal("Z-KEY-2ETH-E", Capabilities.Find(Dev("Z-KEY-2ETH-E", 1, 202)).ID);
            Assert.Equal("R203-1-H-P", Capabilities.Find(Dev("R203-1-H-P HW D", 1988, 1)).ID);
            // "Z-KEY-P-X" loses only its "-X"; the "-P" left at the end is kept although P is also
            // in the list.
            Assert.Equal("Z-KEY-P", Capabilities.RemoveSuffixes("Z-KEY-P-X", new[] { "X", "P" }, true));
        }

        [Fact]
        public void VersionRules()
        {
            // For Z-KEY-E, Extra 202 gives Flex and 201 does not; below that, the working protocol
            // is fixed to ETHERNETIP.
            Assert.True(Capabilities.Find(Dev("Z-KEY-E", 1, 202)).IsFlex);
            Assert.False(Capabilities.Find(Dev("Z-KEY-E", 1, 201)).IsFlex);
            Assert.Equal(ProtocolId.ETHERNETIP, Capabilities.Find(Dev("Z-KEY-E", 1, 201)).WorkingFlexProtocol);

            // Extra 3999 gives HTTP on port 8080 and 4000 gives HTTPS on 443, so the switch
            // happens at 4000.
            var oldEdge = Capabilities.Find(Dev("Z-PASS2-RT-4G", 1, 3999));
            Assert.Equal(8080, oldEdge.WebServerPort);
            Assert.Equal(AVAILABLE_WEB_PROTOCOLS.HTTP, oldEdge.WebServerProtocol);
            var newEdge = Capabilities.Find(Dev("Z-PASS2-RT-4G", 1, 4000));
            Assert.Equal(443, newEdge.WebServerPort);
            Assert.Equal(AVAILABLE_WEB_PROTOCOLS.HTTPS, newEdge.WebServerProtocol);

            // For R203-1 with FW 1987, token authentication starts at Extra 1074.
            Assert.True(Capabilities.Find(Dev("R203-1", 1987, 1074)).HasTokenAuthentication);
            Assert.False(Capabilities.Find(Dev("R203-1", 1987, 1073)).HasTokenAuthentication);
        }

        [Fact]
        public void UnknownModelKeepsItsCodeAndNoWebServer()
        {
            // An unknown code is still normalised ("XYZ  99" becomes "XYZ-99") but gets no web
            // server, no IP assignment and no visible buttons.
            var unknown = Capabilities.Find(Dev("XYZ  99", 1, 1));
            Assert.Equal("XYZ-99", unknown.ID);
            Assert.False(unknown.HasWebServer);
            Assert.False(unknown.HasAssignIP);
            var buttons = Capabilities.GetButtonVisibility(Dev("XYZ", 1, 1));
            Assert.False(buttons.VisibleIP || buttons.VisibleFW || buttons.VisibleWebServer);
        }
    }

    public class ProgramSupportTests
    {
        [Fact]
        public void ProtocolLookups()
        {
            Assert.Equal("PROFINETIO", Protocols.GetNameById(ProtocolId.PROFINETIO));
            // The true flag prefixes a hyphen; MODBUSTCP has no acronym at all, and OPCUA without
            // the flag gives the bare "U".
            Assert.Equal("-P", Protocols.GetAcronymById(ProtocolId.PROFINETIO, true));
            Assert.Equal("", Protocols.GetAcronymById(ProtocolId.MODBUSTCP, true));
            Assert.Equal("U", Protocols.GetAcronymById(ProtocolId.OPCUA));
            Assert.Contains(Protocols.DataAcqFlexProtocols, p => p.Id == ProtocolId.ETHERNETIP);
            Assert.DoesNotContain(Protocols.EnergyMeterFlexProtocols, p => p.Id == ProtocolId.CLOUD);
        }

        [Fact]
        public void ShippedTranslationsLoadAsWorkspaceLoadsThem()
        {
            var program = typeof(Capabilities).Assembly;
            // Loaded Italian then English, and the Italian texts come back in English.
            i18n.Init(program, "Res.it.xml");
            i18n.Init(program, "Res.en.xml");
            Assert.Equal("No network interface selected!", L.T("Nessuna interfaccia di rete selezionata!"));
            Assert.Equal("Server connection error: boom", L.T("Errore di connessione al server: {0}", "boom"));
        }

        [Fact]
        public void FileNameComesFromTheServer()
        {
            using (var http = new LocalHttp())
            {
                // The name comes from the URL the redirect ends at, not from "latest".
                http.Routes["/latest"] = r => r.Redirect(http.Root + "files/z-key-p-301.bin");
                http.Serve("/files/z-key-p-301.bin", new byte[] { 1 });
                // The Content-Disposition name wins over the path segment "named".
                http.Routes["/named"] = r => { r.AddHeader("Content-Disposition", "attachment; filename=\"fw-300.bin\""); LocalHttp.Write(r, new byte[] { 1 }); };
                http.Serve("/files/noext", new byte[] { 1 });

                Assert.Equal("z-key-p-301.bin", HelperHttp.GetFileNameFromUrl(http.Root + "latest", "dat"));
                Assert.Equal("fw-300.bin", HelperHttp.GetFileNameFromUrl(http.Root + "named", "dat"));
                // A last segment without an extension gets the given one after a dot.
                Assert.Equal("noext.dat", HelperHttp.GetFileNameFromUrl(http.Root + "files/noext", "dat"));
                // The path has no route, and the error answer surfaces as a WebException.
                Assert.Throws<WebException>(() => HelperHttp.GetFileNameFromUrl(http.Root + "missing", "dat"));
            }
        }
    }
}
