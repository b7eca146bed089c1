/*
 * Lists the COM ports present on Windows through the SetupAPI and registry P/Invoke calls declared
 * at the top. GetAllCOMPorts opens a device information set for the COM port interface class and
 * walks it by index until SetupDiEnumDeviceInfo returns false. For each device it reads the port
 * name from the device's registry key and the description from its device property. The set handle
 * is destroyed in a finally block, even when a per-device read throws. A failure to read any
 * single name or description aborts the whole listing with an exception.
 */
using it.dratefen.types;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace it.dratefen.helpers
{
    public static class HelperComs
    {
        #region Extern
        /// <summary>
        /// The layout must match the native SP_DEVINFO_DATA, since the struct is passed by
        /// reference to the SetupAPI calls.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SP_DEVINFO_DATA
        {
            public Int32 cbSize;
            public Guid ClassGuid;
            public Int32 DevInst;
            /// <summary>
            /// UIntPtr keeps Reserved pointer-sized, so the struct size comes out right in both
            /// 32-bit and 64-bit processes.
            /// </summary>
            public UIntPtr Reserved;
        }

        [DllImport("setupapi.dll", EntryPoint = "SetupDiDestroyDeviceInfoList")]
        private static extern int SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiEnumDeviceInfo")]
        private static extern bool SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet,
           int MemberIndex, ref SP_DEVINFO_DATA DeviceInterfaceData);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetDeviceRegistryProperty", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern Boolean SetupDiGetDeviceRegistryProperty(
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA deviceInfoData,
            UInt32 property,
            out UInt32 propertyRegDataType,
            StringBuilder propertyBuffer,
            UInt32 propertyBufferSize,
            out UInt32 requiredSize
        );

        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetClassDevs", SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(
                                             ref Guid gClass,
                                             UInt32 iEnumerator,
                                             IntPtr hParent,
                                             UInt32 nFlags);

        [DllImport("Setupapi", EntryPoint = "SetupDiOpenDevRegKey", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr SetupDiOpenDevRegKey(IntPtr hDeviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData, UInt32 scope, UInt32 hwProfile, UInt32 parameterRegistryValueKind, UInt32 samDesired);

        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int lpReserved,
            out uint lpType, StringBuilder lpData, ref uint lpcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern int RegCloseKey(IntPtr hKey);


        [DllImport("kernel32.dll")]
        static extern int GetLastError();


        /// <summary>
        /// DIGCF_DEVICEINTERFACE makes SetupDiGetClassDevs treat the GUID as a device interface
        /// class, and DIGCF_PRESENT limits the set to devices currently attached.
        /// </summary>
        private const UInt32 DIGCF_PRESENT = 0x00000002;
        private const UInt32 DIGCF_DEVICEINTERFACE = 0x00000010;
        private const UInt32 SPDRP_DEVICEDESC = 0x0;
        private const UInt32 DICS_FLAG_GLOBAL = 0x00000001;
        /// <summary>
        /// DIREG_DEV with DICS_FLAG_GLOBAL opens the device's hardware key, where the PortName
        /// value is read from. KEY_QUERY_VALUE asks only for read access.
        /// </summary>
        private const UInt32 DIREG_DEV = 0x00000001;
        private const UInt32 KEY_QUERY_VALUE = 0x0001;
        #endregion

        /// <summary>
        /// This is the well-known interface class GUID for COM port devices.
        /// </summary>
        private const string GUID_DEVINTERFACE_COMPORT = "86E0D1E0-8089-11D0-9CE4-08003E301F73";

        public class DeviceInfo
        {
            public string name;
            public string description;

            /// <summary>
            /// string.Contains is an ordinal, case-sensitive substring test. GetAllCOMPorts always
            /// fills description or throws before adding the entry.
            /// </summary>
            public bool IsDratefen
            {
                get
                {
                    return description.Contains("Dratefen Virtual Com Port");
                }
            }
        }

        public static List<DeviceInfo> GetAllCOMPorts()
        {
            Guid guid = new Guid(GUID_DEVINTERFACE_COMPORT);
            IntPtr hDeviceInfoSet = SetupDiGetClassDevs(ref guid, 0, IntPtr.Zero, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
            // SetupDiGetClassDevs reports failure as INVALID_HANDLE_VALUE (-1); zero is rejected
            // as well.
            if (hDeviceInfoSet == IntPtr.Zero || hDeviceInfoSet == new IntPtr(-1))
                throw new Exception("Failed to get device information set for the COM ports");
            try
            {
                List<DeviceInfo> result = new List<DeviceInfo>();
                int iMemberIndex = 0;
                // Indices run upward from 0, and the first index that SetupDiEnumDeviceInfo
                // rejects ends the loop, so a set with no ports returns an empty list.
                while (true)
                {
                    SP_DEVINFO_DATA deviceInfoData = new SP_DEVINFO_DATA();
                    // The enumeration call requires cbSize to hold the managed struct's marshalled
                    // size, so it is set on every fresh struct.
                    deviceInfoData.cbSize = Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
                    bool br = SetupDiEnumDeviceInfo(hDeviceInfoSet, iMemberIndex, ref deviceInfoData);
                    if (!br)
                        break;
                    DeviceInfo deviceInfo = new DeviceInfo();
                    deviceInfo.name = GetDeviceName(hDeviceInfoSet, deviceInfoData);
                    deviceInfo.description = GetDeviceDescription(hDeviceInfoSet, deviceInfoData);
                    result.Add(deviceInfo);

                    iMemberIndex++;
                }
                return result;
            }
            finally
            {
                SetupDiDestroyDeviceInfoList(hDeviceInfoSet);
            }
        }

        /// <summary>
        /// Reads the PortName value, such as COM3, from the device's hardware registry key, and
        /// closes the key in finally whether or not the read succeeds. RegQueryValueEx returns 0 on
        /// success; any other code, including ERROR_MORE_DATA for a value longer than the buffer,
        /// throws.
        /// </summary>
        private static string GetDeviceName(IntPtr pDevInfoSet, SP_DEVINFO_DATA deviceInfoData)
        {
            IntPtr hDeviceRegistryKey = SetupDiOpenDevRegKey(pDevInfoSet, ref deviceInfoData, DICS_FLAG_GLOBAL, 0, DIREG_DEV, KEY_QUERY_VALUE);
            if (hDeviceRegistryKey == IntPtr.Zero)
                throw new Exception("Failed to open a registry key for device-specific configuration information");
            try
            {
                StringBuilder sb = new StringBuilder(256);
                uint lpRegKeyType = 0;
                uint nSize = (uint)sb.Capacity;
                int result = RegQueryValueEx(hDeviceRegistryKey, "PortName", 0,
                    out lpRegKeyType, sb, ref nSize);
                if (result != 0)
                    throw new Exception("Can not read registry value PortName for device " + deviceInfoData.ClassGuid.ToString());
                return sb.ToString();
            }
            finally
            {
                RegCloseKey(hDeviceRegistryKey);
            }
        }

        /// <summary>
        /// Unlike GetDeviceName, this opens no registry key; a false return from the property call
        /// throws.
        /// </summary>
        private static string GetDeviceDescription(IntPtr hDeviceInfoSet, SP_DEVINFO_DATA deviceInfoData)
        {
            StringBuilder sb = new StringBuilder(256);
            uint lpRegKeyType = 0;
            uint nSize = (uint)sb.Capacity;
            // SPDRP_DEVICEDESC returns the driver's description string, which IsDratefen matches
            // against.
            bool br = SetupDiGetDeviceRegistryProperty(hDeviceInfoSet, ref deviceInfoData, SPDRP_DEVICEDESC
                , out lpRegKeyType, sb, nSize, out nSize);
            if (!br)
                throw new Exception("Can not read registry value PortName for device " + deviceInfoData.ClassGuid.ToString());
            return sb.ToString();
        }
    }
}
