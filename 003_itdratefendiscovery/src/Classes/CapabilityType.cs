/*
 * Enumerates the kinds of capability a device can be classed under.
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
        MEASUREMENT
    }
}
