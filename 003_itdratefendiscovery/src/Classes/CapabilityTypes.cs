/*
 * Maps each CapabilityType to the lowercase folder name that holds resources for that category.
 * The static dictionary is public and mutable, so every caller shares the same map. Looking up a
 * type with no entry through the indexer throws KeyNotFoundException.
 */
using System.Collections.Generic;

using it.dratefen.helpers;
using it.dratefen.sdd;


namespace it.dratefen.discovery.Classes
{
    static class CapabilityTypes
    {        
        public static Dictionary<CapabilityType, string> FolderPathList = new Dictionary<CapabilityType, string>()
        {
            { CapabilityType.DATAACQUISITION, "data_acquisition"},
            { CapabilityType.COMMUNICATION, "communication" },
            { CapabilityType.REMOTECONTROL, "remote_control" },
            { CapabilityType.GATEWAY, "gateway" },
            { CapabilityType.EDGEGATEWAY, "edge_gateway" },
            { CapabilityType.ENERGYMETER, "energy_meter" },
            { CapabilityType.MEASUREMENT, "measurement" }
        };
    }
}
