/*
 * Identifies each specific protocol variant; several ids can map to one ProtocolType family.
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
        CLOUD
    }
}
