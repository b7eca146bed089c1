/*
 * Loads key/text pairs from XML, from a file or an assembly's embedded resource, into one shared
 * static table that get consults. Keys are stored and looked up upper-cased, so matching ignores
 * case, and an unknown key comes back unchanged. Repeated Init calls add to the same table, and
 * the first text loaded for a key wins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace it.dratefen.lang
{
    public class i18n
    {
        /// <summary>
        /// Shared by every load and never cleared here, so entries accumulate.
        /// </summary>
        static Dictionary<string, string> res = new Dictionary<string, string>();
        public static Dictionary<string, string> Languages = new Dictionary<string, string>() { { "fr", "Française" }, { "de", "Deutsche" }, { "en", "English" }, { "it", "Italiano" }, { "es", "Español" } };
        public static string get(string value=null)
        {
            if (value == null)
            {
                return value;
            }
            if (res.ContainsKey(value.ToUpper()))
            {
                return res[value.ToUpper()];
            }
            else
            {
                return value;
            }
        }
        public static void Init(string filename)
        {
            using (var reader = new StreamReader(filename))
                Deserialize(reader);
        }
        public static void Init(Assembly assembly, string filename)
        {
            string resName = assembly.GetName().Name;
            // Resource names carry the assembly name as prefix, so assembly App and file lang.xml
            // give App.lang.xml.
            string name = string.Format("{0}.{1}", resName, filename);
            System.IO.Stream stream = assembly.GetManifestResourceStream(name);
            try
            {
                using (var reader = new StreamReader(stream))
                    Deserialize(reader);
            }
            catch(Exception e)
            {
                throw new Exception(string.Format("ERROR READING {0}: {1}", name, e.Message));
            }
        }
        public static void Deserialize(StreamReader reader)
        {
            var serializer = new XmlSerializer(typeof(List<Locale>));
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            var list = (List<Locale>)serializer.Deserialize(XmlReader.Create(reader, settings));
            foreach (Locale l in list)
            {
                // Duplicate keys, within one file or across loads, keep the earliest text.
                if (!res.ContainsKey(l.key.ToUpper())) res.Add(l.key.ToUpper(), l.Value);
            }
        }
    }
}
