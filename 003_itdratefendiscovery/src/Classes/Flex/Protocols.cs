/*
 * A static catalogue of protocol definitions with lookups by id. AvailableProtocols is the master
 * list: GetNameById and GetAcronymById search it, and UniversalFlexDevice filters it. The other
 * three lists are per-product subsets that carry their own menu labels. All four lists are public,
 * mutable static fields, so any change to them is seen by every reader in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace it.dratefen.discovery.Classes.Flex
{
    static class Protocols
    {
        /// <summary>
        /// Returns the Name of the first AvailableProtocols entry whose Id matches. First throws
        /// InvalidOperationException when nothing matches, but every ProtocolId value currently has
        /// an entry.
        /// </summary>
        public static string GetNameById(ProtocolId pid)
        {
            return AvailableProtocols.Where(p => p.Id == pid).First().Name;
        }

        /// <summary>
        /// Builds the acronym used as a name tag, optionally preceded by a dash. For example, OPCUA
        /// gives "U", or "-U" with suffix set.
        /// </summary>
        public static string GetAcronymById(ProtocolId pid, bool suffix = false)
        {
            string suffixChar = string.Empty;
            if (suffix) suffixChar = "-";
            // Modbus TCP always yields an empty string, even when suffix is requested, so it never
            // carries a tag.
            if (pid == ProtocolId.MODBUSTCP) return string.Empty;
            // Trim removes only whitespace. MODBUSRTU, whose acronym is empty, therefore yields
            // "-" when suffix is set and "" without it.
            return (suffixChar + AvailableProtocols.Where(p => p.Id == pid).First().Acronym).Trim();
        }

        #region static
        /// <summary>
        /// Master list with exactly one entry for each of the nine ProtocolId values. The lookups
        /// use First, so if a duplicate id is added, the earlier entry wins.
        /// </summary>
        public static List<Protocol> AvailableProtocols = new List<Protocol>()
        {
            new Protocol()
            {
                Id = ProtocolId.MODBUSTCP,
                Name = "MODBUSTCP",
                Label = "MODBUS TCP/IP",
                PType = ProtocolType.MODBUS,
                Acronym = ""
            },
            new Protocol()
            {
                Id = ProtocolId.MODBUSRTU,
                Name = "MODBUSRTU",
                Label = "MODBUS TCP/IP",
                PType = ProtocolType.MODBUS,
                Acronym = ""
            },
             new Protocol()
            {
                Id = ProtocolId.METERBUS,
                Name = "METERBUS",
                Label = "MODBUS TCP/IP",
                PType = ProtocolType.METERBUS,
                Acronym = "MBUS"
            },
            new Protocol()
            {
                Id = ProtocolId.PROFINETIO,
                Name = "PROFINETIO",
                Label = "MODBUS TCP/IP",
                PType = ProtocolType.PROFINET,
                Acronym = "P"
            },
            new Protocol()
            {
                Id = ProtocolId.PROFINETRT,
                Name = "PROFINETRT",
                Label = "MODBUS TCP/IP",
                PType = ProtocolType.PROFINET,
                Acronym = "P"
            },
            new Protocol()
            {
                Id = ProtocolId.ETHERNETIP,
                Name = "ETHERNETIP",
                Label = "MODBUS TCP/IP",
                PType = ProtocolType.ETHERNETIP,
                Acronym = "E"
            },
             new Protocol()
            {
                Id = ProtocolId.IEC61850,
                Name = "IEC61850",
                Label = "IEC 61850",
                PType = ProtocolType.IEC61850,
                Acronym = "I"
            },
             new Protocol()
            {
                Id = ProtocolId.OPCUA,
                Name = "OPCUA",
                Label = "OPC UA",
                PType = ProtocolType.OPCUA,
                Acronym = "U"
            },
             new Protocol()
            {
                Id = ProtocolId.CLOUD,
                Name = "CLOUD",
                Label = "CLOUD",
                PType = ProtocolType.CLOUD,
                Acronym = "C"
            }
        };

        /// <summary>
        /// Six protocols offered for the gateway product. Each label starts with its acronym tag in
        /// brackets, with "-0" standing for Modbus, and names the conversion to Modbus. MODBUSRTU,
        /// METERBUS and PROFINETRT are not included.
        /// </summary>
        public static List<Protocol> GwFlexProtocols = new List<Protocol>()
        {
            new Protocol()
            {
                Id = ProtocolId.MODBUSTCP,
                Name = "MODBUSTCP",
                Label = "(-0) MODBUS SERIAL SERVER <-> MODBUS RTU/ASCII/TCP",
                PType = ProtocolType.MODBUS,
                Acronym = ""
            },
            new Protocol()
            {
                Id = ProtocolId.PROFINETIO,
                Name = "PROFINETIO",
                Label = "(-P) PROFINET IO <-> MODBUS RTU/ASCII/TCP",
                PType = ProtocolType.PROFINET,
                Acronym = "P"
            },
             new Protocol()
            {
                Id = ProtocolId.ETHERNETIP,
                Name = "ETHERNETIP",
                Label = "(-E) ETHERNET/IP <-> MODBUS RTU/ASCII/TCP",
                PType = ProtocolType.ETHERNETIP,
                Acronym = "E"
            },
            new Protocol()
            {
                Id = ProtocolId.IEC61850,
                Name = "IEC61850",
                Label = "(-I) IEC 61850 <-> MODBUS RTU/ASCII/TCP",
                PType = ProtocolType.IEC61850,
                Acronym = "I"
            },
             new Protocol()
            {
                Id = ProtocolId.OPCUA,
                Name = "OPCUA",
                Label = "(-U) OPC UA <-> MODBUS RTU/ASCII/TCP",
                PType = ProtocolType.OPCUA,
                Acronym = "U"
            },
            new Protocol()
            {
                Id = ProtocolId.CLOUD,
                Name = "CLOUD",
                Label = "(-C) CLOUD <-> MODBUS RTU/ASCII/TCP",
                PType = ProtocolType.CLOUD,
                Acronym = "C"
            }
        };

        /// <summary>
        /// Five protocols for the energy meter: the same ids as the gateway list minus CLOUD, with
        /// shorter labels. The trailing comma after the last entry is legal in a C# collection
        /// initializer.
        /// </summary>
        public static List<Protocol> EnergyMeterFlexProtocols = new List<Protocol>()
        {
            new Protocol()
            {
                Id = ProtocolId.MODBUSTCP,
                Name = "MODBUSTCP",
                Label = "(-0) MODBUS",
                PType = ProtocolType.MODBUS,
                Acronym = ""
            },
            new Protocol()
            {
                Id = ProtocolId.PROFINETIO,
                Name = "PROFINETIO",
                Label = "(-P) PROFINET IO",
                PType = ProtocolType.PROFINET,
                Acronym = "P"
            },
             new Protocol()
            {
                Id = ProtocolId.ETHERNETIP,
                Name = "ETHERNETIP",
                Label = "(-E) ETHERNET/IP",
                PType = ProtocolType.ETHERNETIP,
                Acronym = "E"
            },
            new Protocol()
            {
                Id = ProtocolId.IEC61850,
                Name = "IEC61850",
                Label = "(-I) IEC 61850",
                PType = ProtocolType.IEC61850,
                Acronym = "I"
            },
             new Protocol()
            {
                Id = ProtocolId.OPCUA,
                Name = "OPCUA",
                Label = "(-U) OPC UA",
                PType = ProtocolType.OPCUA,
                Acronym = "U"
            },
        };

        /// <summary>
        /// Two protocols for data acquisition: Modbus TCP and PROFINET IO.
        /// </summary>
        public static List<Protocol> DataAcqFlexProtocols = new List<Protocol>()
        {
            new Protocol()
            {
                Id = ProtocolId.MODBUSTCP,
                Name = "MODBUSTCP",
                Label = "MODBUS TCP/IP",
                PType = ProtocolType.MODBUS,
                Acronym = ""
            },
            new Protocol()
            {
                Id = ProtocolId.PROFINETIO,
                Name = "PROFINETIO",
                Label = "(-P) PROFINET IO",
                PType = ProtocolType.PROFINET,
                Acronym = "P"
            }
        };
        #endregion
    }
}
