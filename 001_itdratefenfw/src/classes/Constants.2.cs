namespace it.dratefen.fw.classes
{
    internal class Constants
    {
        public const string FW_FILE_EXT = "bin";
    }
}
