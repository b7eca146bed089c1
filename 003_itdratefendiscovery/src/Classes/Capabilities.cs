/*
 * Maps the model code a discovered Device reports to a table entry describing what that model
 * supports, and to the set of action buttons to show for it. Both lookups first normalize the raw
 * MachineID in two steps, CleanMachineIdItem and then RemoveSuffix with the "^HW" pattern, which
 * drops the parts that begin with HW (the hardware revision) and keeps "2ETH" or "H". Each
 * then scans a static list in order, and every entry whose ID is a case-insensitive prefix of the
 * normalized code overwrites the result, so the last matching entry wins. Find also calls
 * per-entry firmware checks (CheckKeyFlexCompliance, CheckR203FlexCompliance,
 * CheckR203TokenAuthCompliance) with the device's FW and Extra values to decide whether the
 * fieldbus protocol and token login apply. The static List is shared state read on every lookup,
 * so where an entry sits in it decides which model codes it wins for.
 */
using it.dratefen.discovery.Classes.Flex;
using it.dratefen.log;
using it.dratefen.sdd;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace it.dratefen.discovery.Classes {
    /// <summary>
    /// Keeps no per-call state. The two default flags and the capability table are static and are
    /// read by every lookup, so any change to List, including a change to its order, affects every
    /// later call to Find.
    /// </summary>
    internal static class Capabilities {
        // WebServer
        public static bool HasWebServer { get; } = false;

        // AssignIP
        public static bool HasAssignIP { get; } = false;

        /// <summary>
        /// Ottiene la visibilità dei bottoni per la referenziazione dei modelli di device enumerati
        /// </summary>
        public static ButtonVisibility GetButtonVisibility(Device item) {
            // MachineID is trimmed once for the log line and again before normalizing. A null
            // MachineID throws here, before any lookup is attempted.
            Logs.Debug("Find right button visibility for device original FW name: " + item.MachineID.Trim());

            // Rimuove eventuali suffissi dovuti a problemi nel fw
            string id = RemoveSuffix(CleanMachineIdItem(item.MachineID.Trim()), Constants.HWVER_SUFFIX, true);

            // ID holds the normalized code, not the raw MachineID. For example "Z-KEY  P  [PFN]"
            // (with double spaces) becomes "Z-KEY-P-[PFN]-" after CleanMachineIdItem, and then
            // "Z-KEY-P-[PFN]" once RemoveSuffix drops the empty last component. Unlike in Find,
            // this ID is never replaced by the matching entry's ID. When no entry matches, the six
            // visibility flags keep whatever values ButtonVisibility gives them on construction.
            ButtonVisibility result = new ButtonVisibility {
                ID = id,
            };

            // Every entry is tested with no early exit. An entry matches when its ID equals id or
            // is a case-insensitive prefix of it, and each match overwrites all six flags, so
            // entries later in Visibilities.List override earlier, shorter ones. The prefix test
            // works on characters, not on dash-separated parts, so a shorter ID such as "R-SG" is
            // also a prefix of "R-SG3-P".
            foreach (ButtonVisibility cap in Visibilities.List) {
                // L'ultima capability trovata di una famiglia è quella che vince (l'ordine di inserimento è importante)
                if (cap.ID == id || id.StartsWith(cap.ID, StringComparison.OrdinalIgnoreCase)) {
                    // All six flags are copied together from one entry, so the result never mixes
                    // flags from two entries. The last match alone decides every flag, even where
                    // an earlier, more general match had a different value.
                    result.VisibleIP = cap.VisibleIP;
                    result.VisibleFW = cap.VisibleFW;
                    result.VisibleWebServer = cap.VisibleWebServer;
                    result.VisibleFlex = cap.VisibleFlex;
                    // The two toggle flags are copied as two independent values, so the result can
                    // show both, neither, or just one of the on/off buttons, exactly as the
                    // winning entry has them.
                    result.VisibleToggleWebServerOn = cap.VisibleToggleWebServerOn;
                    result.VisibleToggleWebServerOff = cap.VisibleToggleWebServerOff;
                }
            }

            // Returns a new object on each call. The entries of Visibilities.List are only read
            // and their values copied, so a caller changing the result does not change the shared
            // list.
            return result;
        }

        /// <summary>
        /// Trova la capability associata ai dati trasmessi
        /// </summary>
        public static Capability Find(Device item) {
            // Same logging and normalization as GetButtonVisibility, so a device code is looked up
            // under the same normalized string in both lists. A null MachineID throws here too.
            Logs.Debug("Find right capability for device original FW name: " + item.MachineID.Trim());

            // Rimuove eventuali suffissi dovuti a problemi nel fw
            string id = RemoveSuffix(CleanMachineIdItem(item.MachineID.Trim()), Constants.HWVER_SUFFIX, true);

            // The starting values cover the no-match case: ID is the normalized code, and the two
            // flags come from the static defaults, both false. When any entry matches, ID is
            // replaced by that entry's ID. For example, a device reporting "R-4AO-8DIDO-2-P-X"
            // ends with ID "R-4AO-8DIDO-2-P". Among the assignments shown, HasAssignIP is given
            // only this starting value and is not copied from the entry.
            Capability result = new Capability {
                ID = id,
                HasWebServer = HasWebServer,
                HasAssignIP = HasAssignIP
            };

            // Walks the whole table with no break, and each matching entry overwrites the result,
            // so the last match in List order wins. Trace for "Z-KEY-2E-P-[PFN]": "Z-KEY" matches
            // first. "Z-KEY-2ETH" does not, because its fifth character onward differs from
            // "2E-P". "Z-KEY-2E-P-[PFN]" matches later, and no entry after it is a prefix, so its
            // values are the ones returned.
            foreach (Capability cap in List) {
                // L'ultima capability trovata di una famiglia è quella che vince (l'ordine di inserimento è importante)
                if (cap.ID == id || id.StartsWith(cap.ID, StringComparison.OrdinalIgnoreCase)) {
                    // Copies the table ID rather than the device code, so callers see which entry
                    // won. The winner's ID is always a prefix of the normalized code, never longer
                    // than it.
                    result.ID = cap.ID;
                    // Family groups entries that differ only by protocol or variant; for example,
                    // every R-4AO-8DIDO variant has Family "R-4AO-8DIDO". It is copied exactly as
                    // stored, so a "Z-KEY-MBUS" match reports Family "Z-KEY", and "R203/R204-2"
                    // entries report "R204".
                    result.Family = cap.Family;
                    // Type is copied from the winning entry. In the table the R203 and R204
                    // entries are ENERGYMETER, the KEY entries GATEWAY, Z-PASS and SMART-DISPLAY
                    // EDGEGATEWAY, VPN-BOX REMOTECONTROL and Z-LTE4 DATALOGGER.
                    result.Type = cap.Type;
                    // Copied as stored. "MSC-D", the R-series I/O, the energy and the KEY entries
                    // set IsMqx, while the ZE, Z-PASS and SMART-DISPLAY entries leave it at the
                    // Capability default.
                    result.IsMqx = cap.IsMqx;
                    // HasDhcp cannot be inferred from the protocol. Most PROFINETIO and ETHERNETIP
                    // variants set it false, but the R203, R-SG3 and R-4RTD-8DIDO variants and
                    // "ZE-SG3-E" keep it true.
                    result.HasDhcp = cap.HasDhcp;
                    // Overwrites the static default. Every entry in List sets HasWebServer to
                    // true, so any match turns it on, and only the no-match case returns false.
                    result.HasWebServer = cap.HasWebServer;
                    // Entries that do not set WebServerPort carry whatever Capability defaults to,
                    // and that value replaces any port taken from an earlier match. For "R-SG3-P",
                    // the matching entries "R-SG", "R-SG3" and "R-SG3-P" all leave it unset, while
                    // "R-GWR" and the energy entries set 80.
                    result.WebServerPort = cap.WebServerPort;
                    // SecureWebServer is called with the device after WebServerPort is copied and
                    // before WebServerIP is copied. With several matches it runs once per matching
                    // entry, each time after that entry's port is in place, so the last call is
                    // the one made with the winning entry's port.
                    result.SecureWebServer(item);
                    // No entry in List sets WebServerIP, so this copies the Capability default
                    // into the result.
                    result.WebServerIP = cap.WebServerIP;
                    // AssignableIP is likewise called with the device once per matching entry. It
                    // runs between the WebServerIP copy and the AssignIpTimeout copy, so at that
                    // moment the result still holds the timeout from the previous match, or the
                    // initial value on the first match.
                    result.AssignableIP(item);
                    // AssignIpTimeout is 5000 in every entry that sets it. Entries such as
                    // "Z-PASS1", "R-PASS" and "SMART-DISPLAY" leave it at the Capability default,
                    // which then replaces any earlier match's value.
                    result.AssignIpTimeout = cap.AssignIpTimeout;
                    // FirmwareUpdate can differ within a family. "Z-KEY-P-[PFN]" sets it false
                    // while "Z-KEY-P-[WEB]" sets it true, so the bracketed part of the reported
                    // code decides it.
                    result.FirmwareUpdate = cap.FirmwareUpdate;
                    // The on/off pair is set only on the bracketed entries, always as opposites:
                    // "[IEC]", "[OPCUA]" and "[PFN]" entries have TurnWebServerOn true, and
                    // "[WEB]" entries have TurnWebServerOff true. Other entries leave both at the
                    // Capability default.
                    result.TurnWebServerOff = cap.TurnWebServerOff;
                    result.TurnWebServerOn = cap.TurnWebServerOn;
                    // True only when the entry is marked IsFlex and, if it carries a
                    // checkFlexCompatibility function, that function accepts the device. The
                    // function receives WorkingFlexProtocol, then item.FW as the firmware code,
                    // then item.Extra as the version. Example: "Z-KEY-E" passes (ETHERNETIP, FW,
                    // Extra) to CheckKeyFlexCompliance, so IsFlex is true for Extra 202 and false
                    // for Extra 201. Because of short-circuit evaluation, the function is not
                    // called when the entry's IsFlex is false.
                    result.IsFlex = cap.IsFlex && (cap.checkFlexCompatibility == null || (cap.checkFlexCompatibility != null && cap.checkFlexCompatibility(cap.WorkingFlexProtocol, item.FW, item.Extra)));
                    // Copied even when the check on the line above fails, so a result can name a
                    // protocol while IsFlex is false. "R-KEY-MBUS" sets METERBUS without setting
                    // IsFlex at all.
                    result.WorkingFlexProtocol = cap.WorkingFlexProtocol;
                    // Holds a CGI script name: "updfw.cgi" for the ZE and KEY entries,
                    // "update_fw.cgi" for the R-series I/O and energy entries, and the Capability
                    // default for the rest.
                    result.FwUpdFuncName = cap.FwUpdFuncName;
                    // Decided only by the entry's checkTokenAuthCompatibility, called with the
                    // same argument order as the flex check; entries without one give false. It
                    // does not depend on IsFlex. For an "R203-1" match with FW 1987, Extra 1074
                    // gives true and Extra 1073 gives false.
                    result.HasTokenAuthentication = cap.checkTokenAuthCompatibility != null ? cap.checkTokenAuthCompatibility(cap.WorkingFlexProtocol, item.FW, item.Extra) : false; // Per alcuni device se la firmware non ha autenticazione non viene riconosciuta l'authcookie
                }
            }

            // When nothing matched, every field not set in the initializer keeps the Capability
            // default, and SecureWebServer and AssignableIP are never called. Find does not assign
            // MinVersion or WebServerProtocol from an entry itself.
            return result;
        }


        /// <summary>
        /// Rimuove i doppi spazi con i trattini
        /// </summary>
        public static string CleanMachineIdItem(string machineId) {
            // Splitting on single spaces turns each extra space into an empty string, which the
            // length test below skips; for example "A  B C" splits into "A", "", "B", "C".
            string[] ids = machineId.Split(' ');
            StringBuilder sb = new StringBuilder();
            foreach(string s in ids) {
                // A part is skipped when it is empty or holds only whitespace, so no run of spaces
                // ever produces two dashes in a row.
                if(s.Trim().Length > 0) {
                    // The part is appended as split, not trimmed. Since the split is on spaces
                    // only, a part keeps any other whitespace, such as a tab.
                    sb.Append(s);
                    // A dash follows every kept part, including the last, so the result ends in
                    // "-" whenever at least one part was kept; "A  B C" becomes "A-B-C-".
                    sb.Append('-');
                }
            }
            // Trim removes whitespace only, so the trailing dash stays. Callers pass the result to
            // RemoveSuffix, whose empty-component rule strips that dash. An empty or all-space
            // input returns an empty string.
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Rimuove il suffisso indesiderato trovato
        /// </summary>
        public static string RemoveSuffix(string source, string suffix, bool isRegexp = false) {
            // Splits on both dashes and spaces, so dash-joined and space-joined parts are treated
            // alike. The separators are not kept, and every kept part is rejoined with a single
            // dash.
            string[] comps = source.Split('-', ' ');
            StringBuilder sb = new StringBuilder();
            
            // The array's non-generic enumerator yields objects, which is why each element goes
            // through ToString.
            var it = comps.GetEnumerator();
            // Split always returns at least one element, so this first MoveNext succeeds even for
            // an empty source. A null source throws at the Split above.
            it.MoveNext();
            // The first component is appended without trimming and without the suffix test, so it
            // is never removed even if it equals the suffix. If source starts with a dash, this
            // component is empty and the result begins with a dash: "-A" gives "-A".
            sb.Append(it.Current.ToString());
            // The loop resumes at the second component, since the first was consumed above.
            while (it.MoveNext()) {
                // Later components are trimmed, and empty ones are dropped below. This removes the
                // trailing dash left by CleanMachineIdItem and collapses repeated separators, so
                // "A--B-" becomes "A-B".
                string current = it.Current.ToString().Trim();
                if (current.Length > 0) {
                    // Without isRegexp, a component is dropped only when it equals suffix exactly
                    // and case-sensitively. With isRegexp, it is dropped when the pattern matches
                    // anywhere in it, because Regex.Matches searches without anchors. Every
                    // matching component is removed, not only the last one, so "ABC-1-HW-D"
                    // becomes "ABC-1-D".
                    if ((!isRegexp && current != suffix) || (isRegexp && Regex.Matches(current, suffix).Count == 0)) {
                        // Kept components are joined with a dash, so spaces in source become
                        // dashes: "A B-C" becomes "A-B-C".
                        sb.Append("-").Append(current);
                    }
                }
            }
            // Trim here can only affect leading whitespace of the unchecked first component, since
            // every later component was trimmed before being appended.
            return sb.ToString().Trim();
        }


        /// <summary>
        /// Rimuove una serie di suffissi
        /// </summary>
        public static string RemoveSuffixes(string source, string[] suffixes, bool breakAtFirstOne = false) {
            // Applies each suffix in turn to the running result, so later suffixes see the output
            // of earlier ones.
            string result = source;
            // Each suffix is matched literally, never as a pattern, because RemoveSuffix is called
            // below with isRegexp false.
            foreach (string suffix in suffixes) {
                // Calling ToString on a string returns the same text; a null element in suffixes
                // throws here.
                string res = RemoveSuffix(result, suffix.ToString(), false);
                if (breakAtFirstOne && res != result) return res;
                // Each pass also rewrites spaces and repeated dashes as single dashes through
                // RemoveSuffix, even when no component equals the suffix, so "A B" comes back as
                // "A-B".
                result = res;
            }
            // An empty suffixes array returns source unchanged and without that dash
            // normalization.
            return result;
        }


        /// <summary>
        /// Controlla che la versione di firmware dell'attuatore abbia il supporto
        /// al protocollo selezionato
        /// </summary>
        public static bool CheckKeyFlexCompliance(Flex.ProtocolId prot, int FwCode, int fwVer) {
            // Only fwVer is compared; FwCode is not read here. Find passes item.Extra as fwVer.
            // Every threshold is inclusive, despite the "superiori" wording in the comments below:
            // MODBUSTCP passes at 209 and fails at 208.
            switch(prot) {
                // MODBUSTCP is the protocol of the base "Z-KEY", "Z-KEY-0", "Z-KEY-2ETH",
                // "Z-KEY-2ETH-0", "R-KEY-LT" and "R-KEY-LT-0" entries, so all of them need version
                // 209 or later to report IsFlex.
                case ProtocolId.MODBUSTCP:
                    // Versioni KEY superiori alla 209
                    if (fwVer >= Constants.MIN_KEY0_FWVER_FLEX) return true;
                    // A version below the threshold breaks out of the switch and reaches the final
                    // return false.
                    break;
                // ETHERNETIP is the protocol of "Z-KEY-E", "Z-KEY-2ETH-E" and "R-KEY-LT-E", so all
                // of them report IsFlex from version 202.
                case ProtocolId.ETHERNETIP:
                    // Versioni KEY superiori alla 202
                    if (fwVer >= Constants.MIN_KEYE_FWVER_FLEX) return true;
                    break;
                // IEC61850 is the protocol of the "-I-[IEC]" and "-I-[WEB]" entries, so both forms
                // need version 103 or later, whichever web-server toggle they carry.
                case ProtocolId.IEC61850:
                    // Versioni KEY superiori alla 103
                    if (fwVer >= Constants.MIN_KEYI_FWVER_FLEX) return true;
                    break;
                // PROFINETIO is the protocol of the "-P-[PFN]" and "-P-[WEB]" entries, which have
                // the highest threshold here: 301 passes and 300 does not.
                case ProtocolId.PROFINETIO:
                    // Versioni KEY superiori alla 301
                    if (fwVer >= Constants.MIN_KEYP_FWVER_FLEX) return true;
                    break;
                // OPCUA is the protocol of the "-U-[OPCUA]" and "-U-[WEB]" entries: 101 passes and
                // 100 does not.
                case ProtocolId.OPCUA:
                    // Versioni KEY superiori alla 101
                    if (fwVer >= Constants.MIN_KEYU_FWVER_FLEX) return true;
                    break;
                // CLOUD is the protocol of "Z-KEY-C", "Z-KEY-2ETH-C" and "R-KEY-LT-C", so any
                // version of 100 or more passes.
                case ProtocolId.CLOUD:
                    // Versioni KEY superiori alla 100
                    if (fwVer >= Constants.MIN_KEYC_FWVER_FLEX) return true;
                    break;
                // Any other protocol, METERBUS included, is refused. No entry in List pairs this
                // check with such a protocol, since "R-KEY-MBUS" has no check function.
                default:
                    return false;
            }
            // Reached only through a break, that is, a handled protocol whose version is below its
            // threshold.
            return false;
        }

        /// <summary>
        /// Controlla che il codice firmware dell'energy supporti il protocollo selezionato
        /// </summary>
        public static bool CheckR203FlexCompliance(Flex.ProtocolId prot, int FwCode, int fwVer) {
            // Here only FwCode is compared and fwVer is ignored, the reverse of
            // CheckKeyFlexCompliance; Find passes item.FW as FwCode. MODBUSTCP, PROFINETIO and
            // OPCUA each need one exact code, while ETHERNETIP accepts a closed range.
            switch (prot) {
                // Used by the MODBUSTCP energy entries: "R203-1", "R203-2", their "-H" and "-L"
                // variants, and the "R203/R204-2" ones without a protocol letter. Only FW 1987
                // passes; 1986 and 1988 do not.
                case ProtocolId.MODBUSTCP:
                    // opzione attiva solo se si "compra" la licenza per l'utilizzo
                    if (FwCode == Constants.MIN_R2030_FWCODE_FLEX)
                        return true;
                    break;
                case ProtocolId.ETHERNETIP:
                    // Codici firmware R203 tra 2007 e 2008
                    if (FwCode >= Constants.MIN_R203E_FWCODE_FLEX_1 && FwCode <= Constants.MIN_R203E_FWCODE_FLEX_2) return true;
                    // Both 2007 and 2008 pass; 2006 and 2009 break out and reach the final return
                    // false.
                    break;
                // Used by the energy entries ending in "-P". Only FW 1988 passes.
                case ProtocolId.PROFINETIO:
                    // opzione attiva solo se si "compra" la licenza per l'utilizzo
                    if (FwCode == Constants.MIN_R203P_FWCODE_FLEX) return true;
                    break;
                // Used by the energy entries ending in "-U". Only FW 2010 passes.
                case ProtocolId.OPCUA:
                    // opzione attiva solo se si "compra" la licenza per l'utilizzo
                    if (FwCode == Constants.MIN_R203U_FWCODE_FLEX) return true;
                    break;
                // IEC61850, CLOUD, METERBUS and any other protocol are refused. The energy entries
                // in List pair this check only with the four protocols handled above.
                default:
                    return false;
            }
            // Reached after a break: a handled protocol whose code is outside the value or range
            // it accepts.
            return false;
        }


        /// <summary>
        /// Controlla che il firmware dell'energy e R204 supporti l'autenticazione
        /// con token per il protocollo selezionato
        /// </summary>
        public static bool CheckR203TokenAuthCompliance(Flex.ProtocolId prot, int FwCode, int fwVer) {
            // Unlike the flex check, this reads both arguments, and only MODBUSTCP can return
            // true: FwCode must be exactly 1987 and fwVer at least 1074. Find passes item.FW and
            // item.Extra, so FW 1987 with Extra 1074 gives true. FW 1987 with Extra 1073, or FW
            // 1988 with any Extra, gives false.
            switch (prot) {
                case ProtocolId.MODBUSTCP:
                    // Versioni R203 (GRD_R202-D008_1080) con codice 1987 e versione superiore alla 1073
                    if (FwCode == Constants.MIN_R2030_FWCODE_FLEX && fwVer >= Constants.MIN_R2030_FWVER_TOKENAUTH) return true;
                    break;
                // For ETHERNETIP, a code of 2007 or more returns false here, and a lower code
                // breaks to the final return false, so every code gives false.
                case ProtocolId.ETHERNETIP:
                    // Versioni compatibilità con H/W A
                    if (FwCode >= Constants.MIN_R203E_FWCODE_FLEX_1) return false;
                    break;
                // PROFINETIO, OPCUA and any other protocol return false at once, whatever the code
                // and version.
                case ProtocolId.PROFINETIO:
                    return false;
                case ProtocolId.OPCUA:
                    return false;
                default:
                    return false;
            }
            // Reached from the MODBUSTCP and ETHERNETIP breaks, when their tests did not already
            // return.
            return false;
        }


        // Lista delle tipologie di prodotto
        public static List<Capability> List = new List<Capability> {
            new Capability {
                // Order in List is part of its meaning. Find takes the last entry whose ID is a
                // case-insensitive prefix of the normalized device code, so a longer, more
                // specific ID has to come after the shorter IDs it extends. For "R-32DIDO-P-1",
                // the entries "R-32DIDO", "R-32DIDO-P" and "R-32DIDO-P-1" all match, and the last
                // one wins. Fields an entry leaves unset take the Capability defaults, which
                // replace an earlier match's values.
                ID = "MSC-D", Family = "MSC-D", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, WebServerPort = 443, IsMqx = true, AssignIpTimeout = 5000
            },
            new Capability {
                ID = "ZE-2AI", Family = "ZE-2AI", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "ZE-2AI-P", Family = "ZE-2AI", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "ZE-2AI-E", Family = "ZE-2AI", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "ZE-4DI-2AI-2DO", Family = "ZE-4DI-2AI-2DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "ZE-4DI-2AI-2DO-P", Family = "ZE-4DI-2AI-2DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "ZE-4DI-2AI-2DO-E", Family = "ZE-4DI-2AI-2DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "ZE-SG3", Family = "ZE-SG3", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "ZE-SG3-E", Family = "ZE-SG3", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-PASS1", Family = "Z-PASS1", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 200, WebServerPort = 8080
            },
            new Capability {
                ID = "Z-PASS1-RT", Family = "Z-PASS1-RT", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 200, WebServerPort = 443, WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTPS
            },
            new Capability {
                ID = "Z-PASS2", Family = "Z-PASS2", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 200, WebServerPort = 8080
            },
            new Capability {
                ID = "Z-PASS2-S", Family = "Z-PASS2-S", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 300, WebServerPort = 8080
            },
            new Capability {
                ID = "Z-PASS2-RT-4G", Family = "Z-PASS2-RT-4G", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 300, WebServerPort = 443, WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTPS
            },
            new Capability {
                ID = "Z-PASS2-RT-4G-S", Family = "Z-PASS2-RT-4G-S", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 300, WebServerPort = 443, WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTPS
            },
            new Capability {
                ID = "Z-TWS4", Family = "Z-TWS4", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 300, WebServerPort = 8080
            },
            new Capability {
                ID = "Z-TWS4-RT-S", Family = "Z-TWS4-RT-S", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 300, WebServerPort = 8080
            },
            new Capability {
                ID = "R-PASS", Family = "R-PASS", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 443, WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTPS
            },
            new Capability {
                ID = "R-PASS-S", Family = "R-PASS-S", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 443, WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTPS
            },
            new Capability {
                ID = "R-2AI-6DIDO", Family = "R-2AI-6DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-2AI-6DIDO-P", Family = "R-2AI-6DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-2AI-6DIDO-E", Family = "R-2AI-6DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4AO-8DIDO", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, 
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4AO-8DIDO-2", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4AO-8DIDO-P", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4AO-8DIDO-2-P", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4AO-8DIDO-P-2", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4AO-8DIDO-E", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4AO-8DIDO-2-E", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4AO-8DIDO-E-2", Family = "R-4AO-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-8AI-8DIDO", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-8AI-8DIDO-2", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, 
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-8AI-8DIDO-P", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-8AI-8DIDO-2-P", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-8AI-8DIDO-P-2", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-8AI-8DIDO-E", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-8AI-8DIDO-2-E", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-8AI-8DIDO-E-2", Family = "R-8AI-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4RTD-8DIDO", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, 
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4RTD-8DIDO-2", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, 
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4RTD-8DIDO-P", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4RTD-8DIDO-2-P", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi" 
            },
            new Capability {
                ID = "R-4RTD-8DIDO-P-2", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4RTD-8DIDO-E", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4RTD-8DIDO-2-E", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-4RTD-8DIDO-E-2", Family = "R-4RTD-8DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-16DI-8DO", Family = "R-16DI-8DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-16DI-8DO-P", Family = "R-16DI-8DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-16DI-8DO-E", Family = "R-16DI-8DO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true, 
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-1", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-2", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-P", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-P-1", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-2-P", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-P-2", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-E", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-E-1", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-2-E", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-32DIDO-E-2", Family = "R-32DIDO", Type = CapabilityType.DATAACQUISITION, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-SG", Family = "R-SG", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000
            },
            new Capability {
                ID = "R-SG3", Family = "R-SG3", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-SG3-P", Family = "R-SG3", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-SG3-E", Family = "R-SG3", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, FwUpdFuncName = "update_fw.cgi"
            },
            new Capability {
                ID = "R-GWR", Family = "R-GWR", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000
            },
            new Capability {
                ID = "R203", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000,
                FirmwareUpdate = true
            },
            new Capability {
                ID = "R203-1", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-H", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-L", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-H", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-L", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-H-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-L-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-H-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-L-P", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-H-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-L-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-H-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-L-E", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-H-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-1-L-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-H-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203-2-L-U", Family = "R203", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203/R204-2", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203/R204-2-HW-D", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203/R204-2-L", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203/R204-2-P", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203/R204-2-L-P", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203/R204-2-E", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203/R204-2-L-E", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203/R204-2-U", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },
            new Capability {
                ID = "R203/R204-2-L-U", Family = "R204", Type = CapabilityType.ENERGYMETER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, WebServerPort = 80, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckR203FlexCompliance,
                FwUpdFuncName = "update_fw.cgi", checkTokenAuthCompatibility = CheckR203TokenAuthCompliance
            },

            // NUOVO HARDWARE

            new Capability {
                ID = "Z-KEY", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 108, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-0", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 108, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2ETH", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2ETH-0", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-WIFI", Family = "Z-KEY-WIFI", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true
            },
            new Capability {
                ID = "Z-KEY-MBUS", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true
            },
            new Capability {
                ID = "Z-KEY-C", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.CLOUD, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-E", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2ETH-E", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-I-[IEC]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-I-[WEB]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-U-[OPCUA]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-U-[WEB]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2ETH-C", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.CLOUD, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2ETH-I-[IEC]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2ETH-I-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2E-I-[IEC]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2E-I-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2ETH-U-[OPCUA]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2ETH-U-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2E-U-[OPCUA]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2E-U-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2E-P-[PFN]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = false,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-2E-P-[WEB]", Family = "Z-KEY-2ETH", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-P-[PFN]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = false,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "Z-KEY-P-[WEB]", Family = "Z-KEY", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-MBUS", Family = "R-KEY-MBUS", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 0, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                WorkingFlexProtocol = ProtocolId.METERBUS
            },
            new Capability {
                ID = "R-KEY-LT", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 102, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-LT-0", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 102, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.MODBUSTCP, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-LT-E", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 200, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,

                WorkingFlexProtocol = ProtocolId.ETHERNETIP, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-LT-C", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 200, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                WorkingFlexProtocol = ProtocolId.CLOUD, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-LT-I-[IEC]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-LT-I-[WEB]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.IEC61850, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-LT-U-[OPCUA]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-LT-U-[WEB]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.OPCUA, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-P-[PFN]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = false,
                
                TurnWebServerOn = true, TurnWebServerOff = false,
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },
            new Capability {
                ID = "R-KEY-P-[WEB]", Family = "R-KEY-LT", Type = CapabilityType.GATEWAY, HasDhcp = false, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, IsMqx = true, AssignIpTimeout = 5000, FirmwareUpdate = true,
                
                TurnWebServerOn = false, TurnWebServerOff = true,
                WorkingFlexProtocol = ProtocolId.PROFINETIO, IsFlex = true, checkFlexCompatibility = CheckKeyFlexCompliance,
                FwUpdFuncName = "updfw.cgi"
            },

            // Nuovo hardware

            new Capability {
                ID = "S6001-RTU", Family = "S6001-RTU", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 300, WebServerPort = 8080
            },

            new Capability {
                ID = "SMART-DISPLAY", Family = "SMART-DISPLAY", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, WebServerPort = 443, WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTPS
            },
            new Capability {
                ID = "SMART-DISPLAY-S", Family = "SMART-DISPLAY", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, WebServerPort = 443, WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTPS
            },
            new Capability {
                ID = "SMART-DISPLAY-E", Family = "SMART-DISPLAY", Type = CapabilityType.EDGEGATEWAY, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 1000, WebServerPort = 443, WebServerProtocol = AVAILABLE_WEB_PROTOCOLS.HTTPS
            },

            new Capability {
                ID = "VPN-BOX", Family  = "VPN-BOX", Type = CapabilityType.REMOTECONTROL, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, AssignIpTimeout = 5000
            },
            new Capability {
                ID = "VPN-BOX-2", Family = "VPN-BOX", Type = CapabilityType.REMOTECONTROL, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, AssignIpTimeout = 5000
            },
            new Capability {
                ID = "Z-TWS11", Family = "Z-TWS11", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = false, MinVersion = 108, IsMqx = true, AssignIpTimeout = 5000
            },
            new Capability {
                ID = "Z-MINIRTU", Family = "Z-MINIRTU", Type = CapabilityType.DATAACQUISITION, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 108, IsMqx = true, AssignIpTimeout = 5000
            },
            new Capability
            {
                ID = "Z-LTE4", Family = "Z-LTE4", Type = CapabilityType.DATALOGGER, HasDhcp = true, HasWebServer = true,
                HasAssignIP = true, MinVersion = 100, AssignIpTimeout = 5000
            },
        };
    }
}
