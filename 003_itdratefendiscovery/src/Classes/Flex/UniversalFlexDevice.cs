/*
 * Tracks which fieldbus protocol a configurable gateway runs, the internal protocols that go with
 * it, and the firmware folder for that choice. The folder path comes from FwManager, and the
 * choices come from Protocols.AvailableProtocols. Setting WorkingProtocol recomputes both the
 * internal list and the folder path. GetMostRecentFwPath then picks a file from that folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace it.dratefen.discovery.Classes.Flex
{
    interface IFlexConverter
    {
        List<Protocol> InternalProtocols { get; }
        Protocol WorkingProtocol { get; set; }
        string GetWorkingProtocolFwPath { get; }
        string GetMostRecentFwPath();
    }

    class UniversalFlexDevice: IFlexConverter
    {
        private string fullFwPath;
        private FwManager fwManager;

        /// <summary>
        /// These defaults match the MODBUSTCP case of the setter; First throws if the id is missing
        /// from AvailableProtocols.
        /// </summary>
        private Protocol workingProtocol = Protocols.AvailableProtocols.Where(p => p.Id == ProtocolId.MODBUSTCP).First();
        private List<Protocol> internalProtocols = Protocols.AvailableProtocols.Where(p => p.Id == ProtocolId.MODBUSRTU).ToList();
        private string deviceName = string.Empty;
        private string deviceRootName = string.Empty;


        public UniversalFlexDevice(FwManager fwman)
        {
            fwManager = fwman;

            // Example: the name "ABC-DEF-P 1.0" gives deviceName "ABC-DEF-P" and deviceRootName
            // "ABC-DEF"; the first word must contain at least one '-', or the [1] index throws.
            this.deviceName = fwManager.CurrentDevice.name.Split(' ').First().ToUpper();
            this.deviceRootName = (deviceName.Split('-')[0] + "-" + deviceName.Split('-')[1]).ToUpper();
            // The starting path comes from the parameterless GetFwPath call, not from the
            // per-protocol overload that the setter uses.
            this.fullFwPath = fwManager.GetFwPath();
        }

        public List<Protocol> InternalProtocols { get { return this.internalProtocols; } }

        public Protocol WorkingProtocol
        {
            get { return workingProtocol; }
            set
            {
                workingProtocol = value;
                // Ids with no case here (MODBUSRTU, PROFINETRT, METERBUS) keep the previous
                // internal list; the Modbus-type filter yields MODBUSTCP and MODBUSRTU, in list
                // order.
                switch (workingProtocol.Id)
                {
                    case ProtocolId.MODBUSTCP:
                        internalProtocols = Protocols.AvailableProtocols.Where(p => p.Id == ProtocolId.MODBUSRTU).ToList();
                        break;

                    case ProtocolId.PROFINETIO:
                        internalProtocols = Protocols.AvailableProtocols.Where(p => p.PType == ProtocolType.MODBUS).ToList();
                        break;

                    case ProtocolId.ETHERNETIP:
                        internalProtocols = Protocols.AvailableProtocols.Where(p => p.PType == ProtocolType.MODBUS).ToList();
                        break;

                    case ProtocolId.OPCUA:
                        internalProtocols = Protocols.AvailableProtocols.Where(p => p.PType == ProtocolType.MODBUS).ToList();
                        break;

                    case ProtocolId.IEC61850:
                        internalProtocols = Protocols.AvailableProtocols.Where(p => p.PType == ProtocolType.MODBUS).ToList();
                        break;
                    case ProtocolId.CLOUD:
                        internalProtocols = Protocols.AvailableProtocols.Where(p => p.PType == ProtocolType.MODBUS).ToList();
                        break;
                }

                // The path is recomputed on every assignment, including for ids that fall through
                // the switch.
                fullFwPath = fwManager.GetFwPath(workingProtocol.Id);
            }
        }

        public string GetWorkingProtocolFwPath { get { return this.fullFwPath; } }       

        public String GetMostRecentFwPath()
        {
            // An empty string is returned when there is no path, the folder does not exist, or the
            // folder holds no files.
            if (string.IsNullOrEmpty(this.fullFwPath))
                return string.Empty;

            if (!System.IO.Directory.Exists(this.fullFwPath))
                return string.Empty;

            // The full paths are sorted as strings and the last one is returned, e.g. of fw_v1.bin
            // and fw_v2.bin this returns fw_v2.bin.
            var files = System.IO.Directory.GetFiles(this.fullFwPath).OrderBy(f => f);
            if (files.Count() <= 0)
                return string.Empty;

            return files.Last();
        }
    }
}
