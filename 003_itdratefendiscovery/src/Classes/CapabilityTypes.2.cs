/*
 * Maps each listed capability type to a folder name string. Looking up any type not in this map
 * with the indexer throws KeyNotFoundException, so use TryGetValue when the type may be unlisted.
 */
using System.Collections.Generic;

namespace it.dratefen.discovery.Classes
{
    internal static class CapabilityTypes
    {
        public static Dictionary<CapabilityType, string> FolderPathList = new Dictionary<CapabilityType, string>()
        {
            { CapabilityType.DATAACQUISITION, "data_acquisition" },
            { CapabilityType.COMMUNICATION, "communication" },
            { CapabilityType.REMOTECONTROL, "remote_control" },
            { CapabilityType.GATEWAY, "gateway" },
            { CapabilityType.EDGEGATEWAY, "edge_gateway" },
            { CapabilityType.ENERGYMETER, "energy_meter" },
            { CapabilityType.MEASUREMENT, "measurement" },
        };
    }
}
