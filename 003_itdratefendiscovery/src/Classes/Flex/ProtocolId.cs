/*
 * Identifies each protocol; the Protocols tables and UniversalFlexDevice match entries on these
 * values.
 */
namespace it.dratefen.discovery.Classes.Flex
{
    public enum ProtocolId
    {
        MODBUSTCP,
        MODBUSRTU,
        PROFINETIO,
        PROFINETRT,
        METERBUS,
        ETHERNETIP,
        IEC61850,
        OPCUA,
        CLOUD,
    };
}
