using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.IO;
using System.Threading;
using System.Reflection;

namespace it.dratefen.ui
{
    /// <summary>
    /// Classe BASE per gestione workspace applicazioni
    /// </summary>
    public class WorkspaceBase
    {
        /// <summary>
        /// Path Workspace Attuale
        /// </summary>
        private static string _folder = "";

        /// <summary>
        /// File Workspace Attuale
        /// </summary>
        private static string _filename = "";

        /// <summary>
        /// Root Nodi Attuale
        /// </summary>
        private static string _root = "";

        /// <summary>
        /// Versione Workspace Attuale
        /// </summary>
        private static int _version = 0;

        /// <summary>
        /// Data Ultima Modifica
        /// </summary>
        private static DateTime _date;

        /// <summary>
        /// Lingua Traduzione Applicativo - English
        /// </summary>
        private const string eng = "en";

        /// <summary>
        /// Lingua Traduzione Applicativo - Italian
        /// </summary>
        private const string ita = "it";

        /// <summary>
        /// Identificativo Culture - English
        /// </summary>
        private const string eng_code = "en-GB";

        /// <summary>
        /// Identificativo Culture - Italian
        /// </summary>
        private const string ita_code = "it-IT";

        /// <summary>
        /// Culture Instance - English
        /// </summary>
        public static CultureInfo EngCulture => CultureInfo.CreateSpecificCulture(eng_code);

        /// <summary>
        /// Culture Instance - Italian
        /// </summary>
        public static CultureInfo ItaCulture => CultureInfo.CreateSpecificCulture(ita);

        /// <summary>
        /// Culture Current Instance
        /// </summary>
        public static CultureInfo Culture => Thread.CurrentThread.CurrentCulture;

        /// <summary>
        /// Configurazione Indirizzo Workspace
        /// </summary>
        /// <param name="Dir">Indicazione Cartella</param>
        /// <param name="SubFolder">Sotto Cartella</param>
        /// <param name="Root">Root XML Contenuto</param>
        /// <param name="Version">Versione Attuale Configurazione</param>
        /// <param name="FileName">Nome File</param>
        public static void Configure(WorkspaceDirectory Dir, string SubFolder, string Root, int Version, string FileName = "Workspace.xml")
        {
            _root = Root;
            _version = Version;
            _date = DateTime.Now;
            _folder = Path.Combine(Folder(Dir), SubFolder);
            _filename = Path.Combine(_folder, FileName);
            if (!Directory.Exists(_folder))
            {
                Directory.CreateDirectory(_folder);
            }
            if (Exists)
            {
                Load();
            }
        }

        /// <summary>
        /// Verifica se il workspace esiste
        /// </summary>
        public static bool Exists => File.Exists(_filename);

        /// <summary>
        /// Carica file workspace quando presente
        /// </summary>
        public static void Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(_filename);
            XmlNode root = doc.SelectSingleNode(_root);
            _version = Convert.ToInt16(LoadAttribute(root, "Version", _version));
            _date = Convert.ToDateTime(LoadAttribute(root, "Date", DateTime.Now));
            _content.Clear();
            foreach (XmlNode node in doc.SelectNodes(string.Format("{0}/Value", _root)))
            {
                _content.Add(node.Attributes["Name"].Value, node.InnerText);
            }
        }

        /// <summary>
        /// Carica attributo da nodo XML con default, convertito nel tipo del default
        /// </summary>
        /// <param name="Attr">Nodo padre</param>
        /// <param name="Name">Attributo</param>
        /// <param name="Default">Valore di default</param>
        /// <returns></returns>
        private static object LoadAttribute(XmlNode Attr, string Name, object Default)
        {
            try { return Convert.ChangeType(Attr.Attributes[Name].Value, Default.GetType(), CultureInfo.InvariantCulture); }
            catch { return Default; }
        }

        /// <summary>
        /// Scrittura Workspace
        /// </summary>
        public static void Write()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(_root);
            foreach (string key in _content.Keys)
            {
                XmlElement _valueNode = doc.CreateElement("Value");
                XmlAttribute _valueAttr = doc.CreateAttribute("Name");
                _valueAttr.Value = key;
                _valueNode.Attributes.Append(_valueAttr);
                _valueNode.InnerText = _content[key];
                root.AppendChild(_valueNode);
            }
            XmlAttribute verAttr = doc.CreateAttribute("Version");
            XmlAttribute dateAttr = doc.CreateAttribute("Date");
            verAttr.Value = Convert.ToString(_version);
            dateAttr.Value = Convert.ToString(_date, CultureInfo.InvariantCulture);
            root.Attributes.Append(verAttr);
            root.Attributes.Append(dateAttr);
            doc.AppendChild(root);
            doc.Save(_filename);
        }

        /// <summary>
        /// Percorso Cartella da Indicazione di Parametro
        /// </summary>
        /// <param name="Dir">Desktop|Documents|PWD</param>
        /// <returns></returns>
        protected static string Folder(WorkspaceDirectory Dir)
        {
            switch (Dir)
            {
                case WorkspaceDirectory.Desktop:
                    return System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                case WorkspaceDirectory.Documents:
                    return System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                case WorkspaceDirectory.PWD:
                    return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                case WorkspaceDirectory.CommonDocuments:
                    return System.Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Versione Applicativa
        /// </summary>
        public static string Version
        {
            get
            {
                var ver = Assembly.GetEntryAssembly().GetName().Version;
                return string.Format("{0}.{1}.{2}.{3}", ver.Major, ver.Minor, ver.Build, ver.Revision);
            }
        }

        /// <summary>
        /// Carica XML vuoto
        /// </summary>
        /// <returns></returns>
        private static XmlDocument XMLDocument()
        {
            XmlDocument xmlDoc = new XmlDocument();
            return xmlDoc;
        }

        /// <summary>
        /// Valori Workspace Configurabili
        /// </summary>
        private static Dictionary<string, string> _content = new Dictionary<string, string>();

        /// <summary>
        /// Memorizzazione Valore
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <param name="Value">Valore</param>
        /// <param name="write">Indica di scrivere nel file</param>
        public static void Store(string Key, string Value, bool write = false)
        {
            if (_content.ContainsKey(Key))
            {
                _content[Key] = Value;
            }
            else
            {
                _content.Add(Key, Value);
            }
            if (write)
            {
                Write();
            }
        }

        /// <summary>
        /// Recupero Stringa dal Contenuto
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <returns>Valore</returns>
        public static string Read(string Key)
        {
            if (_content.ContainsKey(Key))
            {
                return _content[Key];
            }
            return null;
        }

        /// <summary>
        /// Memorizzazione Valore
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <param name="Value">Valore</param>
        /// <param name="write">Indica di scrivere nel file</param>
        public static void Store(string Key, int Value, bool write = false)
        {
            Store(Key, Convert.ToString(Value), write);
        }

        /// <summary>
        /// Memorizzazione Valore
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <param name="Value">Valore</param>
        /// <param name="write">Indica di scrivere nel file</param>
        public static void Store(string Key, double Value, bool write = false)
        {
            Store(Key, Convert.ToString(Value, CultureInfo.InvariantCulture), write);
        }

        /// <summary>
        /// Memorizzazione Valore
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <param name="Value">Valore</param>
        /// <param name="write">Indica di scrivere nel file</param>
        public static void Store(string Key, bool Value, bool write = false)
        {
            Store(Key, Convert.ToString(Value), write);
        }

        /// <summary>
        /// Memorizzazione Valore
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <param name="Value">Valore</param>
        /// <param name="write">Indica di scrivere nel file</param>
        public static void Store(string Key, DateTime Value, bool write = false)
        {
            Store(Key, Convert.ToString(Value, CultureInfo.InvariantCulture), write);
        }

        /// <summary>
        /// Ritorno Valore Numerico
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <param name="Default">Se non esiste o impossibile convertire</param>
        /// <returns></returns>
        public static int ReadInt(string Key, int Default = 0)
        {
            try { return Read(Key) is string value ? Convert.ToInt32(value) : Default; }
            catch { return Default; }
        }

        /// <summary>
        /// Ritorno Valore Decimale
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <param name="Default">Se non esiste o impossibile convertire</param>
        /// <returns></returns>
        public static double ReadDouble(string Key, double Default = 0)
        {
            try { return Read(Key) is string value ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : Default; }
            catch { return Default; }
        }

        /// <summary>
        /// Ritorno Valore Vero o Falso
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <param name="Default">Se non esiste o impossibile convertire</param>
        /// <returns></returns>
        public static bool ReadBool(string Key, bool Default = false)
        {
            try { return Read(Key) is string value ? Convert.ToBoolean(value) : Default; }
            catch { return Default; }
        }

        /// <summary>
        /// Ritorno Valore Data - Inizializzazione DateTime.Now
        /// </summary>
        /// <param name="Key">Chiave</param>
        /// <returns></returns>
        public static DateTime ReadDateTime(string Key)
        {
            try { return Read(Key) is string value ? Convert.ToDateTime(value, CultureInfo.InvariantCulture) : DateTime.Now; }
            catch { return DateTime.Now; }
        }

        /// <summary>
        /// Verifica Configurazione Lingua su Inglese
        /// </summary>
        public static bool IsEnglish => Read("Language") == eng_code;

        /// <summary>
        /// Definisci e Memorizza la Modalita' Italiana
        /// </summary>
        public static void SwitchITA()
        {
            Store("Language", ita_code, true);
        }

        /// <summary>
        /// Definisci e Memorizza la Modalita' Inglese
        /// </summary>
        public static void SwitchENG()
        {
            Store("Language", eng_code, true);
        }

        /// <summary>
        /// Configurazione Modalita' Lingua Corrente
        /// </summary>
        public static void SetCulture()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            if (Exists)
            {
                if (IsEnglish)
                {
                    Thread.CurrentThread.CurrentCulture = EngCulture;
                    Thread.CurrentThread.CurrentUICulture = EngCulture;
                }
                else
                {
                    Thread.CurrentThread.CurrentCulture = ItaCulture;
                    Thread.CurrentThread.CurrentUICulture = ItaCulture;
                }
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = EngCulture;
                Thread.CurrentThread.CurrentUICulture = EngCulture;
            }
        }
    }

    /// <summary>
    /// Seleziona cartella workspace
    /// </summary>
    public enum WorkspaceDirectory
    {
        Custom,
        Desktop,
        Documents,
        CommonDocuments,
        PWD
    }
}
