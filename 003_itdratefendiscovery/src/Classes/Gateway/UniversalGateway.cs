/*
 * UniversalGateway keeps the protocol a gateway currently works in, the protocols it talks to on
 * its inner side, and the firmware folder for that protocol. The folder comes from
 * FwManager.GetFwPath, and GetMostRecentFwPath returns the file in that folder whose path sorts
 * last. Setting WorkingProtocol is the one place that changes both the inner protocol list and the
 * folder, so a new working protocol always comes with a matching folder. Protocols holds two
 * shared static catalogs that every lookup here filters with First or Where.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Xml.Serialization;
using it.dratefen.lang;

namespace it.dratefen.discovery.Classes.Gateway
{
    class UniversalGateway : IGatewayConverter
    {
        /// <summary>
        /// Firmware folder for the current working protocol; it is recomputed on every
        /// WorkingProtocol assignment.
        /// </summary>
        private String fullFwPath;
        private FwManager fwManager;
        /// <summary>
        /// The default working protocol is MODBUSTCP; First throws when the catalog has no such
        /// entry.
        /// </summary>
        private Protocol workingProtocol = Protocols.AvailableProtocols.Where(p => p.Id == ProtocolId.MODBUSTCP).First();
        private List<Protocol> internalProtocols = Protocols.AvailableProtocols.Where(p => p.Id == ProtocolId.MODBUSRTU).ToList();
        private string deviceName = string.Empty;
        private string deviceRootName = string.Empty;

        public UniversalGateway(FwManager fwman) 
        { 
            fwManager = fwman;
            // The first space-separated token of the device name, upper-cased, e.g. "ab-cd-ef
            // rev2" gives "AB-CD-EF".
            deviceName = fwManager.CurrentDevice.name.Split(' ').First().ToUpper();
            // Keeps the first two dash-separated parts, e.g. "AB-CD-EF" gives "AB-CD"; a name with
            // no dash throws IndexOutOfRangeException.
            deviceRootName = (deviceName.Split('-')[0] + "-" + deviceName.Split('-')[1]).ToUpper();
            // The enum cast goes by underlying integer value, so MODBUSTCP is passed on as 0.
            fullFwPath = fwManager.GetFwPath((Flex.ProtocolId)ProtocolId.MODBUSTCP);
        }

        public List<Protocol> InternalProtocols { get => internalProtocols; }

        public Protocol WorkingProtocol
        {
            get => workingProtocol;
            set
            {
                workingProtocol = value;
                // Ids with no case here, such as IEC61850 or OPCUA, keep the previous inner list,
                // but the firmware folder below is still updated.
                switch (workingProtocol.Id)
                {
                    case ProtocolId.MODBUSTCP:
                        this.internalProtocols = Protocols.AvailableProtocols.Where(p => p.Id == ProtocolId.MODBUSRTU).ToList();
                        break;
                    case ProtocolId.PROFINETIO:
                        // Matches by type, not by id, so both MODBUSTCP and MODBUSRTU are
                        // included.
                        this.internalProtocols = Protocols.AvailableProtocols.Where(p => p.PType == ProtocolType.MODBUS).ToList();
                        break;
                    case ProtocolId.ETHERNETIP:
                        this.internalProtocols = Protocols.AvailableProtocols.Where(p => p.PType == ProtocolType.MODBUS).ToList();
                        break;
                }
                fullFwPath = fwManager.GetFwPath((Flex.ProtocolId)workingProtocol.Id);
            }
        }
        public string GetWorkingProtocolFwPath
        {
            get => fullFwPath;
        }

        public string GetMostRecentFwPath()
        {
            if (String.IsNullOrEmpty(fullFwPath)) return string.Empty;
            if (!Directory.Exists(fullFwPath)) return string.Empty;
            // Sorts full paths as plain strings, so "fw_1.9.bin" sorts after "fw_1.10.bin" and is
            // the one returned.
            var allFilesInDirectory = Directory.GetFiles(fullFwPath).OrderBy(f => f);
            if (allFilesInDirectory.Count() <= 0) return string.Empty;
            return allFilesInDirectory.Last();
        }
    }

    /// <summary>
    /// These values are cast to Flex.ProtocolId by number, so changing one changes which firmware
    /// folder is looked up.
    /// </summary>
    public enum ProtocolId
    {
        MODBUSTCP = 0,
        MODBUSRTU = 1,
        PROFINETIO = 2,
        PROFINETRT = 3,
        METERBUS = 4,
        ETHERNETIP = 5,
        IEC61850 = 6,
        OPCUA = 7
    }
    public enum ProtocolType { MODBUS, PROFINET, METERBUS, ETHERNETIP, IEC61850, OPCUA }

    public class Protocol
    {
        public ProtocolId Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public ProtocolType PType { get; internal set; }
        public string Acronym { get; internal set; }
    }

    static class Protocols
    {
        /// <summary>
        /// Public mutable static list shared by every caller; each entry is looked up by Id with
        /// First.
        /// </summary>
        public static List<Protocol> AvailableProtocols = new List<Protocol> {
            new Protocol { Id = ProtocolId.MODBUSTCP, Name = "MODBUSTCP", Label = "MODBUS TCP/IP", PType = ProtocolType.MODBUS, Acronym = "" },
            new Protocol { Id = ProtocolId.MODBUSRTU, Name = "MODBUSRTU", Label = "MODBUS TCP/IP", PType = ProtocolType.MODBUS, Acronym = "" },
            new Protocol { Id = ProtocolId.METERBUS, Name = "METERBUS", Label = "MODBUS TCP/IP", PType = ProtocolType.METERBUS, Acronym = "MBUS" },
            new Protocol { Id = ProtocolId.PROFINETIO, Name = "PROFINETIO", Label = "MODBUS TCP/IP", PType = ProtocolType.PROFINET, Acronym = "P" },
            new Protocol { Id = ProtocolId.PROFINETRT, Name = "PROFINETRT", Label = "MODBUS TCP/IP", PType = ProtocolType.PROFINET, Acronym = "P" },
            new Protocol { Id = ProtocolId.ETHERNETIP, Name = "ETHERNETIP", Label = "MODBUS TCP/IP", PType = ProtocolType.ETHERNETIP, Acronym = "E" },
            new Protocol { Id = ProtocolId.IEC61850, Name = "IEC61850", Label = "IEC 61850", PType = ProtocolType.IEC61850, Acronym = "I" },
            new Protocol { Id = ProtocolId.OPCUA, Name = "OPCUA", Label = "OPC UA", PType = ProtocolType.OPCUA, Acronym = "U" }
        };

        /// <summary>
        /// The subset offered as gateway targets; ids missing here, such as MODBUSRTU, METERBUS or
        /// PROFINETRT, make First lookups by those ids throw.
        /// </summary>
        public static List<Protocol> GatewayProtocols = new List<Protocol> {
            new Protocol { Id = ProtocolId.MODBUSTCP, Name = "MODBUSTCP", Label = "(-0) MODBUS SERIAL SERVER <-> MODBUS RTU/ASCII/TCP", PType = ProtocolType.MODBUS, Acronym = "" },
            new Protocol { Id = ProtocolId.PROFINETIO, Name = "PROFINETIO", Label = "(-P) PROFINET IO <-> MODBUS RTU/ASCII/TCP", PType = ProtocolType.PROFINET, Acronym = "P" },
            new Protocol { Id = ProtocolId.ETHERNETIP, Name = "ETHERNETIP", Label = "(-E) ETHERNET/IP <-> MODBUS RTU/ASCII/TCP", PType = ProtocolType.ETHERNETIP, Acronym = "E" },
            new Protocol { Id = ProtocolId.IEC61850, Name = "IEC61850", Label = "(-I) IEC 61850 <-> MODBUS RTU/ASCII/TCP", PType = ProtocolType.IEC61850, Acronym = "I" },
            new Protocol { Id = ProtocolId.OPCUA, Name = "OPCUA", Label = "(-U) OPC UA <-> MODBUS RTU/ASCII/TCP", PType = ProtocolType.OPCUA, Acronym = "U" }
        };
    }
    /// <summary>
    /// The contract UniversalGateway fulfils: WorkingProtocol must be set before the path members
    /// reflect that protocol.
    /// </summary>
    interface IGatewayConverter
    {
        List<Protocol> InternalProtocols { get; }
        Protocol WorkingProtocol { get; set; }
        string GetWorkingProtocolFwPath { get; }
        string GetMostRecentFwPath();
    }
}
