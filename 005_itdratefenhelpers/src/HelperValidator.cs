/*
 * Static checks on text entered as host names, IP addresses, identifiers, coordinates and e-mail
 * addresses, plus a subnet test and a lookup of local network adapters. The validators return
 * false instead of throwing, either by catching exceptions or by using TryParse/TryCreate.
 * ISCompatibleIP walks the adapters that are up and passes each IPv4 address and mask to
 * CheckSameNetwork. CheckSameNetwork turns all three addresses into integers through
 * ConvertIPToUint and compares their masked values.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace it.dratefen.helpers
{
    public class HelperValidator
    {
        public static Boolean IsValidHostName(string name)
        {
            Uri uri;
            // Wrapping the name as an https URL lets Uri do the host parsing; any text that Uri
            // rejects in that position returns false.
            if (!Uri.TryCreate(string.Format(@"https://{0}/", name), UriKind.Absolute, out uri))
                return false;
            if (uri.Scheme != Uri.UriSchemeHttps)
                return false;

            return true;
        }

        public static Boolean IsValidString(string name)
        {
            // Only null and empty are rejected; whitespace such as " " passes.
            if (name == null || name == "" || name == string.Empty)
                return false;
            return true;
        }

        public static Boolean IsValidIp(string addr)
        {
            // TryParse accepts both IPv4 and IPv6 notation.
            return !string.IsNullOrEmpty(addr) && IPAddress.TryParse(addr, out _);
        }

        public static Boolean isValidAlphaNum(string data, int len = -1)
        {
            if (data == null) return false;
            // The * quantifier also matches an empty string, so "" is valid whatever len is.
            Regex reg = new Regex(@"^[a-zA-Z0-9_\-]*$");
            if (!reg.IsMatch(data)) return false;
            // A len of -1 means no limit; any other value is a maximum, so "ab_1" with len 3
            // fails.
            if (len != -1 && data.Length > len) return false;
            return true;
        }

        public static Boolean isValidDottedAlphaNum(string data, int len = -1)
        {
            if (data == null) return false;
            // Same as isValidAlphaNum with dots also allowed, so "a.b-c" passes.
            Regex reg = new Regex(@"^[a-zA-Z0-9_\-\.]*$");
            if (!reg.IsMatch(data)) return false;
            if (len != -1 && data.Length > len) return false;
            return true;
        }

        public static Boolean isValidLatLng(string lat, string lng)
        {
            try
            {
                Regex reg = new Regex(@"^[a-zA-Z0-9\-\.]*$");

                // Input is expected with '.' as its decimal point and is rewritten to the current
                // thread culture's separator before parsing, so "45.5" becomes "45,5" under a
                // comma culture; a separator longer than one character throws here and ends in
                // false.
                char comma = Convert.ToChar(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                double lat_d = Convert.ToDouble(lat.Replace('.', comma));
                double lng_d = Convert.ToDouble(lng.Replace('.', comma));

                // The character check runs after parsing, so text that fails to parse reaches the
                // catch and returns false before this line.
                if (!reg.IsMatch(lat) || !reg.IsMatch(lng)) return false;
                if (double.IsNaN(lat_d) || double.IsNaN(lng_d)) return false;
                // Latitude spans -90..90 and longitude spans -180..180, both inclusive.
                if (lat_d < -90 || lat_d > 90) return false;
                if (lng_d < -180 || lng_d > 180) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string StringToInt(string value)
        {
            try
            {
                // Convert.ToInt32 returns 0 for null, giving "0"; "007" comes back as "7"; text
                // that is not an integer or that overflows falls through to "N/A".
                return Convert.ToInt32(value).ToString();
            }
            catch
            {
            }

            return "N/A";
        }

        public static bool CheckSameNetwork(string firstIP, string subNet, string secondIP)
        {
            uint mask = ConvertIPToUint(subNet);
            uint ipAddress1 = ConvertIPToUint(firstIP);
            uint ipAddress2 = ConvertIPToUint(secondIP);
            uint network1 = ipAddress1 & mask;
            uint network2 = ipAddress2 & mask;
            if (network1 == network2)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the description and mask of the first up adapter with an IPv4 address on the
        /// device's subnet, or null when none matches or the input is empty or no IP address.
        /// </summary>
        public static string ISCompatibleIP(string device_ip)
        {
            if (device_ip != "" && device_ip != null && IPAddress.TryParse(device_ip, out _))
            {
                System.Net.NetworkInformation.NetworkInterface[] adapters = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
                foreach (System.Net.NetworkInformation.NetworkInterface adapter in adapters)
                {
                    if (adapter.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                        foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
                        {
                            // Only IPv4 entries that carry a mask are compared, because
                            // ConvertIPToUint reads four bytes.
                            if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                {
                                    if (ip.IPv4Mask != null)
                                    {
                                        string firstIP = ip.Address.ToString();
                                        string subnetMask = ip.IPv4Mask.ToString();
                                        if (CheckSameNetwork(firstIP, subnetMask, device_ip) == true)
                                        {
                                            return string.Format("{0} [{1}]", adapter.Description, subnetMask);
                                        }
                                    }
                                }
                        }
                }
            }
            return null;
        }

        private static uint ConvertIPToUint(string ipAddress)
        {
            IPAddress ip = System.Net.IPAddress.Parse(ipAddress);
            byte[] bytes = ip.GetAddressBytes();
            uint addr = ((uint)bytes[3]) << 24;
            addr += ((uint)bytes[2]) << 16;
            addr += ((uint)bytes[1]) << 8;
            addr += (uint)bytes[0];
            return addr;
        }

        public static bool IsValidEmail(string email)
        {
            try
            {
                MailAddress a = new MailAddress(email);
                return a.Address == email;
            }
            catch
            {
                return false;
            }
        }
    }
}
