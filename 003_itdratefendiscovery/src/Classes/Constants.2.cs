/*
 * Holds shared compile-time constants: version markers, protocol suffix letters, network defaults,
 * resource and folder names, firmware threshold numbers and the parts of the firmware download
 * URLs. FwManager imports them with using static and builds its three download URL templates from
 * the link base and the three suffixes. Workspace combines DOCUMENTS and BASE_FW_PATH under My
 * Documents for the log, settings and firmware folders.
 */
namespace it.dratefen.discovery.Classes
{
    class Constants
    {
        public const string FWVER_PREFIX = "SW";
        public const string HWVER_SUFFIX = "^HW";

        public const string MODBUS_SUFFIX = "0";
        public const string PROFINET_SUFFIX = "P";
        public const string ETHERNETIP_SUFFIX = "E";
        public const string IEC61850_SUFFIX = "I";
        public const string OPCUA_SUFFIX = "U";
        public const string CLOUD_SUFFIX = "C";
        /// <summary>
        /// A regular expression rather than a literal suffix: it matches one or more word
        /// characters inside square brackets, such as "[ABC]". The verbatim string keeps the
        /// backslashes for the regex engine.
        /// </summary>
        public const string OTHER_PROT_SUFFIX = @"\[\w+\]";

        public const string BROADCAST = "255.255.255.255";
        public const string LOCALHOST = "127.0.0.1";

        /// <summary>
        /// ScannedDevice sets WebServerIP and WebServerPort to the same values as literals instead
        /// of referring to these constants, so editing them here does not change those defaults.
        /// </summary>
        public const string DEFAULT_IP = "192.168.90.101";
        public const string DEFAULT_NETMASK = "255.255.255.0";
        public const string DEFAULT_GW = "192.168.90.1";
        public const int DEFAULT_WEB_SERVER_PORT = 80;
        public const int DEFAULT_PASS_WEB_SERVER_PORT = 8080;
        public const int DEFAULT_PASS_HTTPS_WEB_SERVER_PORT = 443;
        public const int DEFAULT_MODBUS_PORT = 502;

        /// <summary>
        /// Workspace.fullFwBasePath appends this folder name to DOCUMENTS, and FwManager.GetFwPath
        /// nests per-type and per-family folders below it.
        /// </summary>
        public const string BASE_FW_PATH = "fw";
        public const string TITLE = "DRATEFEN Discovery Device";
        public const string DIALOGS_TITLE = "DRATEFEN Discovery Device";
        public const string IMAGES_RES = "/it.dratefen.discovery;component/images/";
        /// <summary>
        /// A relative two-level path with a backslash separator; Path.Combine puts it under My
        /// Documents, where the logs and settings.json live.
        /// </summary>
        public const string DOCUMENTS = @"Dratefen\Dratefen Discovery Device";

        public const string XML_ROOT = "dsc";
        public const int XML_VER = 1;
        public const int MODEL_VER = 1;
        public const int MAX_LOG = 300;

        public const int MIN_PASS_FAMILY_HTTPS_FWVER = 4000;

        public const int MIN_RSG3__FWVER_FLEX = 1000;
        public const int MIN_RSG3P_FWVER_FLEX = 1000;
        
        public const int MIN_R4RTD8DIDO2__FWVER_FLEX = 1000;
        public const int MIN_R4RTD8DIDO2P_FWVER_FLEX = 1000;

        public const int MIN_R4AO8DIDO2__FWVER_FLEX = 1000;
        public const int MIN_R4AO8DIDO2P_FWVER_FLEX = 1000;

        public const int MIN_R8AI8DIDO2__FWVER_FLEX = 1000;
        public const int MIN_R8AI8DIDO2P_FWVER_FLEX = 1000;

        public const int MIN_R32DIDO2__FWVER_FLEX = 1000;
        public const int MIN_R32DIDO2P_FWVER_FLEX = 1000;

        public const int MIN_KEY0_FWVER_FLEX = 209;
        public const int MIN_KEYE_FWVER_FLEX = 202;
        public const int MIN_KEYI_FWVER_FLEX = 103;
        public const int MIN_KEYP_FWVER_FLEX = 301;
        public const int MIN_KEYU_FWVER_FLEX = 101;
        public const int MIN_KEYC_FWVER_FLEX = 100;

        public const int MIN_R2030_FWCODE_FLEX = 1987;
        public const int MIN_R203E_FWCODE_FLEX_1 = 2007;
        public const int MIN_R203E_FWCODE_FLEX_2 = 2008;
        public const int MIN_R203P_FWCODE_FLEX = 1988;
        public const int MIN_R203U_FWCODE_FLEX = 2010;

        public const int MIN_R2030_FWVER_TOKENAUTH = 1074;
        public const int MIN_R203E_FWVER_TOKENAUTH = 0000;
        public const int MIN_R203P_FWVER_TOKENAUTH = 0000;
        public const int MIN_R203U_FWVER_TOKENAUTH = 0000;

        public const int FW_UPDATE_TIMEOUT = 40;
        public const string FW_UPD_TOKENS = "OK,pageWaitUpd,1";

        /// <summary>
        /// FwManager joins this base, a literal {0} placeholder and one of the three suffixes below
        /// into a template, then fills the placeholder with the device family and lowercases the
        /// result.
        /// </summary>
        public const string BASE_DRATEFEN_FW_LINK = "https://firmware.example/products/";
        public const string LATEST_FW_SUFFIX = "/latest_firmware";
        public const string SECOND_TO_LAST_FW_SUFFIX = "/second-to-last_firmware";
        public const string THIRD_LAST_FW_SUFFIX = "/third-last_firmware";
    }
}
