/*
 * Describes protocols and keeps the static tables that the device classes and the UI pick from.
 * AvailableProtocols is the master list used for every lookup by id, and UniversalFlexDevice
 * filters it by Id or PType. The three *FlexProtocols lists carry display labels for each device
 * family. Lookups use First, so an id missing from AvailableProtocols throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace it.dratefen.discovery.Classes.Flex
{
    /// <summary>
    /// Groups ids into families: MODBUSTCP and MODBUSRTU share MODBUS, and PROFINETIO and
    /// PROFINETRT share PROFINET.
    /// </summary>
    public enum ProtocolType
    {
        MODBUS,
        PROFINET,
        METERBUS,
        ETHERNETIP,
        IEC61850,
        OPCUA,
        CLOUD,
    };

    public class Protocol
    {
        public ProtocolId Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }

        /// <summary>
        /// PType and Acronym can be set only within the assembly, which the object initializers in
        /// this file rely on.
        /// </summary>
        public ProtocolType PType { get; internal set; }

        /// <summary>
        /// The short suffix for the protocol (P, E, I, U, C, MBUS); it is empty for the two Modbus
        /// entries.
        /// </summary>
        public string Acronym { get; internal set; }
    }

    static class Protocols
    {
        public static string GetNameById(ProtocolId pid)
        {
            // Throws if pid is not in AvailableProtocols.
            return AvailableProtocols.Where(p => p.Id == pid).First().Name;
        }

        /// <summary>
        /// Example: PROFINETIO gives "P", or "-P" with suffix; MODBUSTCP gives "" either way;
        /// MODBUSRTU has an empty acronym, so with suffix it yields "-".
        /// </summary>
        public static string GetAcronymById(ProtocolId pid, bool suffix = false)
        {
            string candidate = string.Empty;
            if(suffix) candidate += "-";

            // This returns before the lookup, so MODBUSTCP never reaches the table.
            if (pid == ProtocolId.MODBUSTCP)
                return string.Empty;

            // Trim removes only whitespace, so a leading "-" is kept.
            return (candidate + AvailableProtocols.Where(p => p.Id == pid).First().Acronym).Trim();
        }

        /// <summary>
        /// Entries are matched by Id, so their order matters only where the list is enumerated,
        /// such as the filters in UniversalFlexDevice.
        /// </summary>
        public static List<Protocol> AvailableProtocols = new List<Protocol>()
        {
            new Protocol(){ Id= ProtocolId.MODBUSTCP,                        Name = "MODBUSTCP",   Label = "MODBUS TCP/IP",                     PType = ProtocolType.MODBUS,     Acronym = "" },
            new Protocol(){ Id= ProtocolId.MODBUSRTU,                       Name = "MODBUSRTU", Label = "MODBUS TCP/IP", PType = ProtocolType.MODBUS, Acronym = "" },
            new Protocol(){ Id= ProtocolId.METERBUS,      Name = "METERBUS",   Label = "MODBUS TCP/IP",                     PType = ProtocolType.METERBUS,     Acronym = "MBUS" },
            new Protocol(){ Id= ProtocolId.PROFINETIO,      Name = "PROFINETIO", Label = "MODBUS TCP/IP", PType = ProtocolType.PROFINET, Acronym = "P" },
            new Protocol(){ Id= ProtocolId.PROFINETRT,      Name = "PROFINETRT", Label = "MODBUS TCP/IP", PType = ProtocolType.PROFINET, Acronym = "P" },
            new Protocol(){ Id= ProtocolId.ETHERNETIP,       Name = "ETHERNETIP",  Label = "MODBUS TCP/IP",                     PType = ProtocolType.ETHERNETIP, Acronym = "E"  },
            new Protocol(){ Id= ProtocolId.IEC61850,      Name = "IEC61850",  Label = "IEC 61850",                            PType = ProtocolType.IEC61850, Acronym = "I" },
            new Protocol(){ Id= ProtocolId.OPCUA,              Name = "OPCUA",       Label = "OPC UA",                             PType = ProtocolType.OPCUA, Acronym = "U" },
            new Protocol(){ Id= ProtocolId.CLOUD,             Name = "CLOUD",         Label = "CLOUD",                              PType = ProtocolType.CLOUD, Acronym = "C" },
        };

        /// <summary>
        /// Protocols offered for gateway devices; each label's "(-X)" prefix matches the acronym
        /// suffix, with "-0" standing for Modbus's empty acronym. MODBUSRTU, PROFINETRT and
        /// METERBUS are not offered.
        /// </summary>
        public static List<Protocol> GwFlexProtocols = new List<Protocol>()
        {
            new Protocol(){ Id= ProtocolId.MODBUSTCP,                        Name = "MODBUSTCP",   Label = "(-0) MODBUS SERIAL SERVER <-> MODBUS RTU/ASCII/TCP",                     PType = ProtocolType.MODBUS,     Acronym = "" },
            new Protocol(){ Id= ProtocolId.PROFINETIO,       Name = "PROFINETIO", Label = "(-P) PROFINET IO <-> MODBUS RTU/ASCII/TCP", PType = ProtocolType.PROFINET, Acronym = "P" },
            new Protocol(){ Id= ProtocolId.ETHERNETIP,       Name = "ETHERNETIP",  Label = "(-E) ETHERNET/IP <-> MODBUS RTU/ASCII/TCP",                     PType = ProtocolType.ETHERNETIP, Acronym = "E"  },
            new Protocol(){ Id= ProtocolId.IEC61850,      Name = "IEC61850",  Label = "(-I) IEC 61850 <-> MODBUS RTU/ASCII/TCP",                            PType = ProtocolType.IEC61850, Acronym = "I" },
            new Protocol(){ Id= ProtocolId.OPCUA,              Name = "OPCUA",       Label = "(-U) OPC UA <-> MODBUS RTU/ASCII/TCP",                             PType = ProtocolType.OPCUA, Acronym = "U" },
            new Protocol(){ Id= ProtocolId.CLOUD,             Name = "CLOUD",         Label = "(-C) CLOUD <-> MODBUS RTU/ASCII/TCP",                              PType = ProtocolType.CLOUD, Acronym = "C" },
        };

        /// <summary>
        /// The same choices as the gateway list except CLOUD, with labels that give only the
        /// fieldbus name.
        /// </summary>
        public static List<Protocol> EnergyMeterFlexProtocols = new List<Protocol>()
        {
            new Protocol(){ Id= ProtocolId.MODBUSTCP,                        Name = "MODBUSTCP",   Label = "(-0) MODBUS",                     PType = ProtocolType.MODBUS,     Acronym = "" },
            new Protocol(){ Id= ProtocolId.PROFINETIO,       Name = "PROFINETIO", Label = "(-P) PROFINET IO", PType = ProtocolType.PROFINET, Acronym = "P" },
            new Protocol(){ Id= ProtocolId.ETHERNETIP,       Name = "ETHERNETIP",  Label = "(-E) ETHERNET/IP",                     PType = ProtocolType.ETHERNETIP, Acronym = "E"  },
            new Protocol(){ Id= ProtocolId.IEC61850,      Name = "IEC61850",  Label = "(-I) IEC 61850",                             PType = ProtocolType.IEC61850, Acronym = "I" },
            new Protocol(){ Id= ProtocolId.OPCUA,              Name = "OPCUA",       Label = "(-U) OPC UA",                              PType = ProtocolType.OPCUA, Acronym = "U" },
        };

        /// <summary>
        /// Data-acquisition devices are offered only Modbus, PROFINET IO and EtherNet/IP.
        /// </summary>
        public static List<Protocol> DataAcqFlexProtocols = new List<Protocol>()
        {
            new Protocol(){ Id= ProtocolId.MODBUSTCP,                        Name = "MODBUSTCP",   Label = "MODBUS TCP/IP",                     PType = ProtocolType.MODBUS,     Acronym = "" },
            new Protocol(){ Id= ProtocolId.PROFINETIO,       Name = "PROFINETIO", Label = "(-P) PROFINET IO", PType = ProtocolType.PROFINET, Acronym = "P" },
            new Protocol(){ Id= ProtocolId.ETHERNETIP,       Name = "ETHERNETIP",  Label = "(-E) ETHERNET/IP",                     PType = ProtocolType.ETHERNETIP, Acronym = "E"  },
        };
    }
}
