/*
 * One XML entry whose key attribute and element text form a translation pair.
 */
using System.Xml.Serialization;

namespace it.dratefen.lang
{
    public class Locale
    {
        [XmlAttribute]
        public string key { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
