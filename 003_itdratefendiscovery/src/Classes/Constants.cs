using System;

namespace it.dratefen.discovery.Classes
{
    public class Constants
    {
        // Firmware
        public const String FWVER_PREFIX = "SW";

        // New flex code extraction
        public const String HWVER_SUFFIX = @"^HW";
        public const String MODBUS_SUFFIX = @"0";
        public const String PROFINET_SUFFIX = @"P";
        public const String ETHERNETIP_SUFFIX = @"E";
        public const String IEC61850_SUFFIX = @"I";
        public const String OPCUA_SUFFIX = @"U";
        public const String CLOUD_SUFFIX = @"C";
        public const String OTHER_PROT_SUFFIX = @"\[\w+\]";

        // Network
        public const String BROADCAST = "255.255.255.255";
        public const String LOCALHOST = "127.0.0.1";
        public const string DEFAULT_IP = "192.168.90.101";
        public const string DEFAULT_NETMASK = "255.255.255.0";
        public const string DEFAULT_GW = "192.168.90.1";
        // Web server protocol
        public const AVAILABLE_WEB_PROTOCOLS DEFAULT_WEB_PROTOCOL = AVAILABLE_WEB_PROTOCOLS.HTTP;
        public const int DEFAULT_HTTP_WEB_SERVER_PORT = 80;
        public const int DEFAULT_HTTPS_WEB_SERVER_PORT = 443;

        // Pass Family web server port
        public const int DEFAULT_PASS_WEB_SERVER_PORT = 8080;
        public const int DEFAULT_PASS_HTTPS_WEB_SERVER_PORT = 443;

        // Flex - Modbus TCP Ethernet protocol port
        public const int DEFAULT_MODBUS_PORT = 502;

        // Files
        public const String BASE_FW_PATH = "fw";

        public const String TITLE = "DRATEFEN Discovery Device";
        public const String DIALOGS_TITLE = "DRATEFEN Discovery Device";

        public const String IMAGES_RES = "/it.dratefen.discovery;component/images/";

        public const String DOCUMENTS = @"Dratefen\Dratefen Discovery Device";
        public const String XML_ROOT = "dsc";
        public const int XML_VER = 1;
        public const int MODEL_VER = 1;

        public const int MAX_LOG = 300;

        // Minimum acceptable HTTPS FW version number for allow user to use web server SSL (Pass family)
        public const int MIN_PASS_FAMILY_HTTPS_FWVER = 4000;

        // Minimum acceptable HTTPS FW version number for allow user to use web server SSL (Energy Meter)
        public const int MIN_ENERGYMETER_HTTPS_FWVER = 2020;

        // From the following FW codes the new Flex firmware is available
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


        // From the following FW codes audio/video authentication must be done using the
        // MODBUS function 46
        public const int MIN_R2030_FWCODE_FLEX = 1987;
        public const int MIN_R203E_FWCODE_FLEX_1 = 2007;
        public const int MIN_R203E_FWCODE_FLEX_2 = 2008;
        public const int MIN_R203P_FWCODE_FLEX = 1988;
        public const int MIN_R203U_FWCODE_FLEX = 2010;

        // From the following FW versions AV token authentication must be attempted first
        // and if failed the legacy authentication can be used
        public const int MIN_R2030_FWVER_TOKENAUTH = 1074;
        public const int MIN_R203E_FWVER_TOKENAUTH = 0;    // For R203E From now...
        public const int MIN_R203P_FWVER_TOKENAUTH = 0;    //  "      "      "
        public const int MIN_R203U_FWVER_TOKENAUTH = 0;    //  "      "      "

        // Max timeout for client to detect the reboot of FW Update and then reconnect
        public const int FW_UPDATE_TIMEOUT = 40;
        public const string FW_UPD_TOKENS = "OK,pageWaitUpd,1";

        // Base HTML link for getting the latest compatible firmware relying on search result of the frendly model name ( i.e. "R485PRO" for "R485")
        public const string BASE_DRATEFEN_FW_LINK = "https://www.vendor.example/products/";
        public const string LATEST_FW_SUFFIX = @"/latest_firmware";
        public const string SECOND_TO_LAST_FW_SUFFIX = @"/second-to-last_firmware";
        public const string THIRD_LAST_FW_SUFFIX = @"/third-last_firmware";
    }
}
