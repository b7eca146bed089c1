/*
 * Maps a discovered device's machine ID onto a static table of capability entries and onto a set
 * of button-visibility entries. Both lookups first normalize the ID: CleanMachineIdItem joins
 * space-separated words with dashes, then RemoveSuffix drops dash tokens that match
 * Constants.HWVER_SUFFIX as a regex. The normalized string is tested against every table ID by
 * equality or case-insensitive prefix, and each match overwrites the result, so the last matching
 * entry in list order wins. The static constructor builds the table once, so entry order decides
 * precedence. Three small predicates, attached to entries as delegates, decide from the device's
 * firmware values whether flex support and token authentication are reported.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace it.dratefen.discovery.Classes {

    /// <summary>
    /// Static, so List and the two default flags are shared by every caller. The static constructor
    /// fills List before any member of the class is first touched, so Find and GetButtonVisibility
    /// never run against an unbuilt table.
    /// </summary>
    static class Capabilities {

        /// <summary>
        /// Capability table searched by Find. It is a public, writable field, so entries added or
        /// removed elsewhere take part in matching. An entry's position decides whether it
        /// overrides, or is overridden by, entries whose IDs are prefixes of one another.
        /// </summary>
        public static List<Capability> List;
        /// <summary>
        /// Get-only, initialized to false and assigned nowhere else, so it is always false. Find
        /// uses it only as the HasWebServer value on the fresh record, which survives only when no
        /// table entry matches.
        /// </summary>
        public static bool HasWebServer { get; } = false;
        /// <summary>
        /// Always false for the same reason. Find puts it on the fresh record and never copies
        /// HasAssignIP from a matched entry, so Find's own assignments leave the record with this
        /// value.
        /// </summary>
        public static bool HasAssignIP { get; } = false;

        /// <summary>
        /// Builds the button flags for a device with the same normalize-then-match scheme as Find,
        /// but against Visibilities.List instead of List. Unlike Find, the returned ID stays the
        /// normalized device string rather than the matched entry's ID. Only the six visibility
        /// flags are copied from the winning entry.
        /// </summary>
        public static ButtonVisibility GetButtonVisibility(it.dratefen.sdd.Device item)
        {
            // Logs the trimmed raw machine ID before cleaning, so it can be compared with the
            // normalized string when a lookup picks an unexpected entry. A null device or a null
            // MachineID throws here, before any matching.
            it.dratefen.log.Logs.Debug("Find right button visibility for device original FW name: " + item.MachineID.Trim());


            // Normalization runs in two passes, with the hardware-version pattern applied as a
            // regex. Example: "R203  1 H" becomes "R203-1-H-" from CleanMachineIdItem, because the
            // double space collapses and the trailing dash stays. RemoveSuffix then splits on
            // dashes, skips the empty last token and rebuilds "R203-1-H", minus any token the
            // pattern matches.
            string cleanStr = RemoveSuffix(CleanMachineIdItem(item.MachineID.Trim()), Constants.HWVER_SUFFIX, true);

            // The ID is set once here and never replaced, so the caller sees which normalized
            // string was looked up, even when an entry matched only by prefix.
            var bv = new ButtonVisibility { ID = cleanStr };

            // There is no break: every entry is tested, and each match overwrites all six flags,
            // so the last matching entry in Visibilities.List decides the result.
            foreach (var vis in Visibilities.List)
            {
                // The ordinal-ignore-case StartsWith also catches strings that are equal apart
                // from case, so the equality test only adds a quick exact hit. Prefixes are
                // compared by character, not by token: an entry "R-SG" matches a device string
                // "R-SG3".
                if ((vis.ID == cleanStr) || (cleanStr.StartsWith(vis.ID, System.StringComparison.OrdinalIgnoreCase)))
                {
                    // Each iteration copies all six flags from one entry, so after the loop every
                    // flag comes from the same, last, matching entry and never from a mix of two.
                    bv.VisibleIP = vis.VisibleIP;
                    bv.VisibleFW = vis.VisibleFW;
                    bv.VisibleWebServer = vis.VisibleWebServer;
                    bv.VisibleFlex = vis.VisibleFlex;
                    bv.VisibleToggleWebServerOn = vis.VisibleToggleWebServerOn;
                    bv.VisibleToggleWebServerOff = vis.VisibleToggleWebServerOff;
                }
            }

            // With no match, the flags keep whatever ButtonVisibility's initializer gives them,
            // and ID holds the normalized string.
            return bv;
        }

        /// <summary>
        /// Resolves the capability record for a discovered device. It normalizes the machine ID and
        /// starts from a record holding that string and the two static false defaults. It then
        /// walks the whole table and overwrites the record's fields from each entry whose ID equals
        /// or prefixes the string. Flex and token support are not copied but computed from the
        /// matched entry's delegates, using the device's FW and Extra values. A record is returned
        /// whether or not anything matched.
        /// </summary>
        public static Capability Find(it.dratefen.sdd.Device item) {

            it.dratefen.log.Logs.Debug("Find right capability for device original FW name: " + item.MachineID.Trim());


            // Same normalization as GetButtonVisibility, so both lookups see the identical string
            // for one device. Changing one without the other would let the buttons and the
            // capability record come from different entries.
            string cleanStr = RemoveSuffix(CleanMachineIdItem(item.MachineID.Trim()), Constants.HWVER_SUFFIX, true);

            // Default record for an unmatched device: ID is the normalized string, and only
            // HasWebServer and HasAssignIP are set explicitly, both false.
            var cp = new Capability() { ID = cleanStr, HasWebServer = HasWebServer, HasAssignIP = HasAssignIP };

            // Every matching entry overwrites the one before, so order in List acts as
            // specificity. Example: "Z-KEY-2ETH-E" matches "Z-KEY" by prefix, then "Z-KEY-2ETH",
            // then itself, and that last entry, added after the others, leaves its fields in cp.
            // "R203/R204-2-L" also starts with "R203", so the plain R203 entry matches first and
            // the R204 entries then override it.
            foreach (var cap in List)
                if ((cap.ID == cleanStr) || (cleanStr.StartsWith(cap.ID, System.StringComparison.OrdinalIgnoreCase))) {
                    // cp.ID is replaced with the table ID, so after a prefix match the record
                    // names the entry rather than the device string. MinVersion and HasAssignIP
                    // are not copied from the entry.
                    cp.ID = cap.ID; cp.Family = cap.Family; cp.Type = cap.Type;
                    cp.IsMqx = cap.IsMqx; cp.HasDhcp = cap.HasDhcp; cp.HasWebServer = cap.HasWebServer;
                    // SecureWebServer and AssignableIP run on cp, with the device, partway through
                    // the copying. They can see the fields copied before them in this block but
                    // not AssignIpTimeout or anything below, so moving either call changes the
                    // state it observes.
                    cp.WebServerPort = cap.WebServerPort; cp.SecureWebServer(item); cp.WebServerIP = cap.WebServerIP; cp.AssignableIP(item);
                    cp.AssignIpTimeout = cap.AssignIpTimeout;
                    // FirmwareUpdate and the two web-server toggle flags are copied verbatim.
                    // Entries with bracketed IDs set TurnWebServerOn and TurnWebServerOff as
                    // opposite pairs, and the record keeps the pair of the winning entry.
                    cp.FirmwareUpdate = cap.FirmwareUpdate;
                    cp.TurnWebServerOff = cap.TurnWebServerOff;
                    cp.TurnWebServerOn = cap.TurnWebServerOn;

                    // Flex is reported only if the entry allows it and its checker, when present,
                    // accepts the device; an entry without a checker keeps IsFlex as declared. The
                    // checker receives the entry's protocol, the device FW as FwCode and Extra as
                    // fwVer. Example: an "R203-1" device with FW 1987 gives
                    // CheckR203FlexCompliance(MODBUSTCP, 1987, …) = true, so IsFlex is true; with
                    // FW 2007 it is false.
                    cp.IsFlex = cap.IsFlex && (cap.checkFlexCompatibility == null || (cap.checkFlexCompatibility != null && cap.checkFlexCompatibility(cap.WorkingFlexProtocol, item.FW, item.Extra)));
                    // Copied after IsFlex, but IsFlex read cap.WorkingFlexProtocol directly, so
                    // swapping these two lines changes nothing.
                    cp.WorkingFlexProtocol = cap.WorkingFlexProtocol;

                    cp.FwUpdFuncName = cap.FwUpdFuncName;
                    // Token authentication is false for any entry without a token checker. For
                    // entries carrying CheckR203TokenAuthCompliance, it is true only when the
                    // protocol is MODBUSTCP, FW is 1987 and Extra is at least 1074; Extra 1073
                    // gives false.
                    cp.HasTokenAuthentication = (cap.checkTokenAuthCompatibility != null && cap.checkTokenAuthCompatibility(cap.WorkingFlexProtocol, item.FW, item.Extra));
                }

            // Returned whether or not anything matched. By now the checkers of every matching
            // entry have run, not only the winner's, which changes nothing for the three
            // predicates here because they only compare numbers.
            return cp;
        }

        /// <summary>
        /// Joins the space-separated words of a machine ID with dashes and skips the empty words
        /// that repeated spaces produce. Every kept word is followed by a dash, so the result ends
        /// in "-" whenever any word exists: "Z KEY  2ETH" gives "Z-KEY-2ETH-". An empty or
        /// all-space input yields an empty string. Callers pass the result to RemoveSuffix, whose
        /// dash split drops the trailing empty token.
        /// </summary>
        public static string CleanMachineIdItem(string machineId) {
            // Only the space character separates words; tabs and other whitespace stay inside a
            // word and reach the output.
            string[] tokens = machineId.Split(' ');
            var clean = new System.Text.StringBuilder();
            foreach (var item in tokens) {
                // The test trims, but the word appended is the untrimmed one. The two differ only
                // when a word holds other whitespace such as a tab, so a word made only of tabs is
                // dropped, while a word with a tab beside letters keeps it.
                if (item.Trim().Length > 0) {
                    clean.Append(item);
                    // Appending the dash after each word, rather than before, is what leaves the
                    // trailing dash described above.
                    clean.Append('-');
                }
            }

            // Trim removes whitespace only, so the trailing dash survives this call. It goes away
            // later because RemoveSuffix skips empty tokens.
            return clean.ToString().Trim();
        }

        /// <summary>
        /// Rebuilds a dash-joined string from the input's dash- or space-separated tokens. In
        /// literal mode it drops tokens equal to suffix; in regex mode it drops tokens containing
        /// any match of suffix. The first token is always kept as is, later tokens are trimmed, and
        /// empty ones are skipped. Literal examples: ("Z-KEY-0", "0") gives "Z-KEY", and ("A--B ",
        /// "X") gives "A-B", so the call also normalizes separators when nothing is removed.
        /// </summary>
        public static string RemoveSuffix(string source, string suffix, bool isRegexp = false) {
            // Dash and space both separate tokens, so a space left inside the input comes out as a
            // dash.
            string[] tokens = source.Split(new char[] { '-', ' ' });
            var s = new System.Text.StringBuilder();
            var e = tokens.GetEnumerator();
            // String.Split always returns at least one element, so this first MoveNext always
            // succeeds and the first token is appended without any check.
            e.MoveNext();
            // The first token is never compared with suffix and never trimmed. A token equal to
            // suffix in first place therefore stays, and an input starting with a dash yields an
            // empty first token, so "-A" comes back as "-A".
            s.Append(e.Current.ToString());
            // In regex mode, suffix is parsed as a pattern for each token tested, and an invalid
            // pattern makes Regex.Matches throw ArgumentException.
            while (e.MoveNext()) {
                // Trimming here makes surrounding whitespace irrelevant both to the suffix
                // comparison and to the rebuilt string.
                var tok = e.Current.ToString().Trim();
                // Skipping empty tokens collapses repeated separators and drops the trailing dash
                // that CleanMachineIdItem leaves.
                if (tok.Length > 0) {
                    // Regex mode counts any match anywhere in the token. With "^HW" only a token
                    // that begins with HW is dropped, so "R203-1-H" and "2ETH" stay.
                    if ((isRegexp == false && tok != suffix) || (isRegexp == true && Regex.Matches(tok, suffix).Count == 0))
                        s.Append("-").Append(tok);
                }
            }
            // This Trim only affects whitespace around the first token, since every later token
            // was trimmed before it was joined.
            return s.ToString().Trim();
        }

        /// <summary>
        /// Applies RemoveSuffix in literal mode once per suffix and feeds each result into the next
        /// call. With breakAtFirstOne, it returns the first result that differs from its input.
        /// Example: ("Z-KEY-2ETH-E", ["E", "2ETH"]) gives "Z-KEY-2ETH" after the first pass and
        /// "Z-KEY" after the second; with breakAtFirstOne it stops at "Z-KEY-2ETH".
        /// </summary>
        public static string RemoveSuffixes(string source, string[] suffixes, bool breakAtFirstOne = false) {
            string rit = source;
            foreach (var item in suffixes) {
                // item.ToString on a string returns that string; a null entry in suffixes throws
                // here.
                var ert = RemoveSuffix(rit, item.ToString(), false);
                // The comparison detects any change, including pure normalization. For "A--B", the
                // first suffix already yields "A-B", which is returned even though no token was
                // removed.
                if (breakAtFirstOne && (ert != rit)) return ert;
                rit = ert;
            }
            // With an empty suffixes array the loop never runs, so source comes back unchanged and
            // unnormalized.
            return rit;
        }

        /// <summary>
        /// Flex predicate for the key-type gateway entries. It ignores FwCode and compares fwVer,
        /// which Find fills from the device's Extra value, with a minimum for each protocol.
        /// Protocols other than the six listed return false.
        /// </summary>
        public static bool CheckKeyFlexCompliance(Classes.Flex.ProtocolId prot, int FwCode, int fwVer) {
            switch (prot) {
                // Example: MODBUSTCP with fwVer 208 breaks out and ends in the false below, while
                // 209 returns true. The other cases work the same way with their own minimums.
                case Classes.Flex.ProtocolId.MODBUSTCP: if (fwVer >= 209) return true; break;
                case Classes.Flex.ProtocolId.ETHERNETIP: if (fwVer >= 202) return true; break;
                case Classes.Flex.ProtocolId.IEC61850: if (fwVer >= 103) return true; break;
                case Classes.Flex.ProtocolId.PROFINETIO: if (fwVer >= 301) return true; break;
                case Classes.Flex.ProtocolId.OPCUA: if (fwVer >= 101) return true; break;
                case Classes.Flex.ProtocolId.CLOUD: if (fwVer >= 100) return true; break;
                // Any other protocol, METERBUS among them, returns false at once.
                default: return false;
            }

            // Reached only when a listed protocol's minimum was not met.
            return false;
        }

        /// <summary>
        /// Flex predicate for the R203/R204 entries. It looks only at FwCode, which Find fills from
        /// the device FW value, and never at fwVer. It requires an exact code or, for ETHERNETIP, a
        /// closed range. IEC61850, CLOUD and every other unlisted protocol are never compliant.
        /// </summary>
        public static bool CheckR203FlexCompliance(Classes.Flex.ProtocolId prot, int FwCode, int fwVer)
        {
            switch (prot)
            {
                case Classes.Flex.ProtocolId.MODBUSTCP: if (FwCode == 1987) return true; break;
                // Both bounds are inclusive: FwCode 2007 and 2008 pass, while 2006 and 2009 fall
                // through to false.
                case Classes.Flex.ProtocolId.ETHERNETIP: if ((FwCode >= 2007) && (FwCode <= 2008)) return true; break;
                case Classes.Flex.ProtocolId.PROFINETIO: if (FwCode == 1988) return true; break;
                case Classes.Flex.ProtocolId.OPCUA: if (FwCode == 2010) return true; break;
                // Covers every protocol not named above.
                default: return false;
            }

            // Reached when a named protocol's code did not match.
            return false;
        }

        /// <summary>
        /// Token-auth predicate for the R203/R204 entries. Only MODBUSTCP with FwCode 1987 and
        /// fwVer at least 1074 returns true. Every other path returns false, ETHERNETIP included,
        /// whichever side of 2007 FwCode lies on.
        /// </summary>
        public static bool CheckR203TokenAuthCompliance(Classes.Flex.ProtocolId prot, int FwCode, int fwVer)
        {
            switch (prot)
            {
                // Example: (MODBUSTCP, 1987, 1074) is true, while (MODBUSTCP, 1987, 1073) and
                // (MODBUSTCP, 1988, 2000) both fall through to false.
                case Classes.Flex.ProtocolId.MODBUSTCP: if ((FwCode == 1987) && (fwVer >= 1074)) return true; break;
                // A FwCode at or above 2007 returns false here; a lower code breaks and also ends
                // in false.
                case Classes.Flex.ProtocolId.ETHERNETIP: if (FwCode >= 2007) return false; break;
                case Classes.Flex.ProtocolId.PROFINETIO: return false;
                case Classes.Flex.ProtocolId.OPCUA: return false;
                default: return false;
            }

            // Reached from the MODBUSTCP and ETHERNETIP breaks.
            return false;
        }


        /// <summary>
        /// Builds the capability table once, before the first use of any static member. Entries are
        /// grouped by family, and each ID here that is a character prefix of another ID is added
        /// before it. Find reaches the longer ID through the shorter one as well, so the longer one
        /// is applied last and wins. Keep that ordering when inserting: an entry whose ID prefixes
        /// an existing one must go before it.
        /// </summary>
        static Capabilities() {
            List = new List<Capability>();

            //Device DataAcquisition types
            List.Add(new Capability { ID = "MSC-D", Family = "MSC-D", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000 });
            // These entries set no WebServerPort or IsMqx, so those properties in Find's result
            // take Capability's own defaults. MinVersion 0 here is not carried into Find's result,
            // because Find does not copy MinVersion.
            List.Add(new Capability { ID = "ZE-2AI", Family = "ZE-2AI", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000 });
            List.Add(new Capability { ID = "ZE-4DI-2AI-2DO", Family = "ZE-4DI-2AI-2DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000 });
            // The "-P" variants share their base Family but set HasDhcp to false. They come after
            // the base, so a "ZE-2AI-P" device, which also matches "ZE-2AI" by prefix, ends with
            // these values.
            List.Add(new Capability { ID = "ZE-2AI-P", Family = "ZE-2AI", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000 });
            List.Add(new Capability { ID = "ZE-4DI-2AI-2DO-P", Family = "ZE-4DI-2AI-2DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000 });
            List.Add(new Capability { ID = "ZE-SG3", Family = "ZE-SG3", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000 });

            //Device EdgeGatewey types
            List.Add(new Capability { ID = "Z-PASS1", Family = "Z-PASS1", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 200, WebServerPort = 8080 });
            // The edge-gateway entries set a WebServerPort but no AssignIpTimeout, IsMqx,
            // FirmwareUpdate or flex fields, so those properties in Find's result come from
            // Capability's defaults.
            List.Add(new Capability { ID = "Z-PASS1-RT", Family = "Z-PASS1-RT", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 200, WebServerPort = 443 });
            List.Add(new Capability { ID = "Z-PASS2", Family = "Z-PASS2", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 200, WebServerPort = 8080 });
            List.Add(new Capability { ID = "Z-PASS2-S", Family = "Z-PASS2-S", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 300, WebServerPort = 8080 });
            List.Add(new Capability { ID = "Z-PASS2-RT-4G", Family = "Z-PASS2-RT-4G", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 300, WebServerPort = 443 });
            List.Add(new Capability { ID = "Z-PASS2-RT-4G-S", Family = "Z-PASS2-RT-4G-S", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 300, WebServerPort = 443 });
            List.Add(new Capability { ID = "Z-TWS4", Family = "Z-TWS4", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 300, WebServerPort = 8080 });
            List.Add(new Capability { ID = "Z-TWS4-RT-S", Family = "Z-TWS4-RT-S", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 300, WebServerPort = 8080 });
            List.Add(new Capability { ID = "R-PASS", Family = "R-PASS", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 443 });
            List.Add(new Capability { ID = "R-PASS-S", Family = "R-PASS-S", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 443 });


            //Device R-Types DataAcquisition
            // R-2AI-6DIDO
            List.Add(new Capability { ID = "R-2AI-6DIDO", Family = "R-2AI-6DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            // These I/O entries enable IsFlex without a checker delegate, so Find reports flex for
            // any firmware on a matching device. The base and "-P" variants differ in
            // WorkingFlexProtocol: MODBUSTCP against PROFINETIO.
            List.Add(new Capability { ID = "R-2AI-6DIDO-P", Family = "R-2AI-6DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            // R-4AO-8DIDO
            List.Add(new Capability { ID = "R-4AO-8DIDO", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            // The "-2" and "-P-2" variants follow their prefixes. A device "R-4AO-8DIDO-2-P"
            // matches the base, then "-2", then itself, and keeps the last.
            List.Add(new Capability { ID = "R-4AO-8DIDO-2", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-4AO-8DIDO-P", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-4AO-8DIDO-2-P", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-4AO-8DIDO-P-2", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            // R-8AI-8DIDO
            List.Add(new Capability { ID = "R-8AI-8DIDO", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, FwUpdFuncName = "update_fw.cgi" });
            // The plain "R-8AI-8DIDO" entry sets no flex fields, while the "-2" variants carry a
            // protocol and IsFlex, so for this family the suffix alone decides whether Find
            // reports flex.
            List.Add(new Capability { ID = "R-8AI-8DIDO-2", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-8AI-8DIDO-P", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-8AI-8DIDO-2-P", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-8AI-8DIDO-P-2", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            // R-4RTD-8DIDO
            List.Add(new Capability { ID = "R-4RTD-8DIDO", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, FwUpdFuncName = "update_fw.cgi" });
            // In this family every "-P" variant keeps HasDhcp true, unlike the "-P" entries of the
            // neighbouring families.
            List.Add(new Capability { ID = "R-4RTD-8DIDO-P", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-4RTD-8DIDO-2", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-4RTD-8DIDO-2-P", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-4RTD-8DIDO-P-2", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            // R-16DI-8DO
            List.Add(new Capability { ID = "R-16DI-8DO", Family = "R-16DI-8DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, FwUpdFuncName = "update_fw.cgi" });
            // As in most families here, the "-P" variant differs from its base only in ID and
            // HasDhcp false.
            List.Add(new Capability { ID = "R-16DI-8DO-P", Family = "R-16DI-8DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, FwUpdFuncName = "update_fw.cgi" });
            // R-32DIDO
            List.Add(new Capability { ID = "R-32DIDO", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, FwUpdFuncName = "update_fw.cgi" });
            // The R-32DIDO entries up to "-P-1" set WorkingFlexProtocol without IsFlex = true.
            // Find copies their protocol, but IsFlex keeps Capability's default; only the "-2"
            // variants below set IsFlex.
            List.Add(new Capability { ID = "R-32DIDO-P", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-32DIDO-1", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-32DIDO-P-1", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-32DIDO-2", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-32DIDO-2-P", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-32DIDO-P-2", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            // R-SG
            List.Add(new Capability { ID = "R-SG", Family = "R-SG", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000 });
            // "R-SG" is a character prefix of "R-SG3", so an "R-SG3" device first takes the "R-SG"
            // values and then these. The "R-SG" entry itself has no firmware-update or flex
            // fields.
            List.Add(new Capability { ID = "R-SG3", Family = "R-SG3", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            List.Add(new Capability { ID = "R-SG3-P", Family = "R-SG3", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" });
            // R-GWR
            List.Add(new Capability { ID = "R-GWR", Family = "R-GWR", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000 });

            // Energy Meters Type
            // R203
            List.Add(new Capability { ID = "R203", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true });
            // From here on, the R203 entries carry both R203 checkers, so IsFlex and
            // HasTokenAuthentication depend on the device's FW and Extra values rather than on the
            // table alone. The plain "R203" entry above has neither and leaves flex to its own
            // IsFlex.
            List.Add(new Capability { ID = "R203-1", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-1-H", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-1-L", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-H", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-L", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            // The protocol variants differ from their neighbours only in ID and
            // WorkingFlexProtocol, and the checker receives that protocol. An "R203-1-P" device,
            // for example, is flex only with FW 1988.
            List.Add(new Capability { ID = "R203-1-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-1-H-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-1-L-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-H-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-L-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            // For the ETHERNETIP variants, flex needs FW 2007 or 2008, and token authentication is
            // never reported.
            List.Add(new Capability { ID = "R203-1-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-1-H-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-1-L-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-H-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-L-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            // For the OPCUA variants, flex needs FW exactly 2010, and token authentication is
            // never reported.
            List.Add(new Capability { ID = "R203-1-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-1-H-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-1-L-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-H-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203-2-L-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });

            // R204
            List.Add(new Capability { ID = "R203/R204-2", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            // Cleaned device names lose any token beginning with HW, so "HW" never survives into
            // the compared string. This ID can still act as a prefix only through the table side.
            List.Add(new Capability { ID = "R203/R204-2-HW-D", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            // The R204-family IDs begin with "R203" too, so a device string here first matches the
            // plain "R203" entry and is then overridden. They reuse both R203 checkers unchanged.
            List.Add(new Capability { ID = "R203/R204-2-L", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203/R204-2-P", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203/R204-2-L-P", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203/R204-2-E", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203/R204-2-L-E", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203/R204-2-U", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });
            List.Add(new Capability { ID = "R203/R204-2-L-U", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203FlexCompliance), FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckR203TokenAuthCompliance) });

            //Key
            List.Add(new Capability { ID = "Z-KEY", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 108, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            // The key-gateway entries use CheckKeyFlexCompliance, which tests the device Extra
            // value against a per-protocol minimum. They name "updfw.cgi" rather than
            // "update_fw.cgi" as FwUpdFuncName.
            List.Add(new Capability { ID = "Z-KEY-0", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 108, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2ETH", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            // "Z-KEY-WIFI" and "Z-KEY-MBUS" set no flex fields, though a device string starting
            // with "Z-KEY" matches the flex-enabled "Z-KEY" entry first. Find recomputes IsFlex
            // from each later match, so the earlier result does not carry over.
            List.Add(new Capability { ID = "Z-KEY-WIFI", Family = "Z-KEY-WIFI", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true });
            List.Add(new Capability { ID = "Z-KEY-MBUS", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true });
            List.Add(new Capability { ID = "Z-KEY-C", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.CLOUD, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-E", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2ETH-E", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            // These entries come in [IEC]/[WEB] pairs with opposite TurnWebServerOn and
            // TurnWebServerOff. Neither ID in a pair prefixes the other, so a device string
            // selects one of the pair only through its bracketed token.
            List.Add(new Capability { ID = "Z-KEY-I-[IEC]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-I-[WEB]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-U-[OPCUA]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-U-[WEB]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2ETH-I-[IEC]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2ETH-I-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            // The "Z-KEY-2E-" IDs belong to the "Z-KEY-2ETH" family but do not start with
            // "Z-KEY-2ETH". They are reached through the plain "Z-KEY" entry by prefix and then by
            // their own ID.
            List.Add(new Capability { ID = "Z-KEY-2E-I-[IEC]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2E-I-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2ETH-U-[OPCUA]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2ETH-U-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2E-U-[OPCUA]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2E-U-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            // The [PFN] entries set FirmwareUpdate to false while their [WEB] partners set it to
            // true; both sides have HasDhcp false.
            List.Add(new Capability { ID = "Z-KEY-2E-P-[PFN]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = false, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-2E-P-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-P-[PFN]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = false, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "Z-KEY-P-[WEB]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });

            // R Key devices
            List.Add(new Capability { ID = "R-KEY-LT", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 102, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            // Sets METERBUS as its protocol without IsFlex or a checker. CheckKeyFlexCompliance
            // would reject METERBUS anyway, through its default branch.
            List.Add(new Capability { ID = "R-KEY-MBUS", Family = "R-KEY-MBUS", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.METERBUS });
            // "R-KEY-LT-E" follows "R-KEY-LT", which it also matches by prefix. Its MinVersion of
            // 200 is higher than the base's 102.
            List.Add(new Capability { ID = "R-KEY-LT-E", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 200, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "R-KEY-LT-I-[IEC]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "R-KEY-LT-I-[WEB]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "R-KEY-LT-U-[OPCUA]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "R-KEY-LT-U-[WEB]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            // The "R-KEY-P-" IDs belong to the R-KEY-LT family but do not start with "R-KEY-LT",
            // so only their own IDs lead to them.
            List.Add(new Capability { ID = "R-KEY-P-[PFN]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = false, TurnWebServerOn = true, TurnWebServerOff = false, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });
            List.Add(new Capability { ID = "R-KEY-P-[WEB]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true, HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, TurnWebServerOn = false, TurnWebServerOff = true, WorkingFlexProtocol = Classes.Flex.ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = new System.Func<Classes.Flex.ProtocolId, int, int, bool>(CheckKeyFlexCompliance), FwUpdFuncName = "updfw.cgi" });

            //Device S-Types DataAcquisition
            List.Add(new Capability { ID = "S6001-RTU", Family = "S6001-RTU", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 300, WebServerPort = 8080 });

            // Display
            List.Add(new Capability { ID = "SMART-DISPLAY", Family = "SMART-DISPLAY", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, WebServerPort = 443 });
            // "SMART-DISPLAY" precedes its "-S" and "-E" variants, which match it by prefix and
            // then overwrite it with identical values apart from ID.
            List.Add(new Capability { ID = "SMART-DISPLAY-S", Family = "SMART-DISPLAY", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, WebServerPort = 443 });
            List.Add(new Capability { ID = "SMART-DISPLAY-E", Family = "SMART-DISPLAY", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 1000, WebServerPort = 443 });

            // Vpn box
            List.Add(new Capability { ID = "VPN-BOX", Family = "VPN-BOX", Type = CapabilityType.REMOTECONTROL, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, AssignIpTimeout = 5000 });
            // "VPN-BOX-2" follows "VPN-BOX" for the same reason; neither entry sets a
            // WebServerPort, so Find's result keeps Capability's default.
            List.Add(new Capability { ID = "VPN-BOX-2", Family = "VPN-BOX", Type = CapabilityType.REMOTECONTROL, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 100, AssignIpTimeout = 5000 });

            //RTU
            List.Add(new Capability { ID = "Z-TWS11", Family = "Z-TWS11", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = false, MinVersion = 108, IsMqx = true, AssignIpTimeout = 5000 });
            // These two RTU entries close the table. Neither ID is a prefix of another entry, so a
            // device string starting with one of them settles on that entry.
            List.Add(new Capability { ID = "Z-MINIRTU", Family = "Z-MINIRTU", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true, HasAssignIP = true, MinVersion = 108, IsMqx = true, AssignIpTimeout = 5000 });
        }




    }

}
