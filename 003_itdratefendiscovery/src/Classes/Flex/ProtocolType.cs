/*
 * Protocol families; for example, PROFINETIO and PROFINETRT both map to PROFINET.
 */
namespace it.dratefen.discovery.Classes.Flex
{
    public enum ProtocolType
    {
        MODBUS,
        PROFINET,
        METERBUS,
        ETHERNETIP,
        IEC61850,
        OPCUA,
        CLOUD
    }
}
