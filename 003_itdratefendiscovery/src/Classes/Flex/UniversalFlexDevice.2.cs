/*
 * Tracks the protocol chosen for one device and the firmware folder that matches it. The
 * constructor reads the device name from the FwManager's current device and starts on Modbus TCP,
 * asking the FwManager for that protocol's folder. Setting WorkingProtocol rebuilds the internal
 * protocol list and fetches the new folder. GetMostRecentFwPath then lists that folder and picks a
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace it.dratefen.discovery.Classes.Flex
{
    class UniversalFlexDevice : IFlexConverter
    {
        private string fullFwPath;
        private FwManager fwManager;

        /// <summary>
        /// Starts on Modbus TCP, which matches the firmware path the constructor loads.
        /// </summary>
        private Protocol workingProtocol = Protocols.AvailableProtocols.Where(p => p.Id == ProtocolId.MODBUSTCP).First();

        /// <summary>
        /// Starts with Modbus RTU only, which is the same list the setter builds for Modbus TCP.
        /// </summary>
        private List<Protocol> internalProtocols = Protocols.AvailableProtocols.Where(p => p.Id == ProtocolId.MODBUSRTU).ToList();

        private string deviceName = string.Empty;

        private string deviceRootName = string.Empty;


        public UniversalFlexDevice(FwManager fwman)
        {
            fwManager = fwman;
            // Keeps the first space-separated token of the device name, upper-cased.
            deviceName = fwManager.CurrentDevice.name.Split(' ').First().ToUpper();
            // Joins the first two dash-separated parts; for example, "AB-CD-EF" gives "AB-CD". A
            // name with no dash throws IndexOutOfRangeException here.
            deviceRootName = (deviceName.Split('-')[0] + "-" + deviceName.Split('-')[1]).ToUpper();
            fullFwPath = fwManager.GetFwPath(ProtocolId.MODBUSTCP);
        }

        #region IFlexConverter
        public List<Protocol> InternalProtocols
        {
            get
            {
                return internalProtocols;
            }
        }

        public Protocol WorkingProtocol
        {
            get
            {
                return workingProtocol;
            }
            set
            {
                workingProtocol = value;

                // For Modbus TCP, only Modbus RTU stays internal. For PROFINET IO, EtherNet/IP,
                // OPC UA, IEC 61850 and CLOUD, both MODBUS-family entries (TCP and RTU) become
                // internal. Any other id keeps the previous list unchanged.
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

                // Runs for every id after the switch, so the firmware path always follows the
                // protocol just set.
                fullFwPath = fwManager.GetFwPath(workingProtocol.Id);
            }
        }

        public string GetWorkingProtocolFwPath
        {
            get
            {
                return fullFwPath;
            }
        }

        /// <summary>
        /// Returns an empty string when no path is set, the folder does not exist, or the folder
        /// holds no files.
        /// </summary>
        public string GetMostRecentFwPath()
        {
            if (string.IsNullOrEmpty(fullFwPath))
                return string.Empty;

            if (!Directory.Exists(fullFwPath))
                return String.Empty;

            // Sorts the full paths as strings, not by date, so "most recent" means last in sort
            // order. For example, "fw_1.9" sorts after "fw_1.10". Because the query is lazy, Count
            // and Last each run the sort again.
            var dirFiles = Directory.GetFiles(fullFwPath).OrderBy(f => f);
            if (dirFiles.Count() <= 0)
                return String.Empty;

            return dirFiles.Last();
        }
        #endregion
    }
}
