/*
 * Declares the capability categories a device can report and the web protocol choices, as plain
 * enums with no logic.
 */
namespace it.dratefen.discovery.Classes
{
    public enum CapabilityType
    {
        DATAACQUISITION,
        COMMUNICATION,
        REMOTECONTROL,
        GATEWAY,
        EDGEGATEWAY,
        ENERGYMETER,
        MEASUREMENT,
        DATALOGGER
    }

    public enum AVAILABLE_WEB_PROTOCOLS
    {
        BOTH,
        HTTP,
        HTTPS
    }
}
