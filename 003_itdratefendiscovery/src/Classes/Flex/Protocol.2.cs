/*
 * Plain data record for one protocol, holding its enum id, a name, a display label, its protocol
 * family and a short acronym; the family and acronym can only be set inside this assembly.
 */
namespace it.dratefen.discovery.Classes.Flex
{
    public class Protocol
    {
        public ProtocolId Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public ProtocolType PType { get; internal set; }
        public string Acronym { get; internal set; }
    }
}
