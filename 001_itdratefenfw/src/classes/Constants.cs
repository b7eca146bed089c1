namespace it.dratefen.fw.classes
{
    /// <summary>
    /// This class contains all constant values used in this library.
    /// <para>Here are defined all constants like the file extension for FW.</para>
    /// </summary>
    /// <remarks>Internally the string extension is declared as a constant firmware file.</remarks>
    class Constants
    {
        /// <summary>Extension of the firmware file</summary>
        /// <value>The extension of the constant firmware file have a constant value of "bin". </value>
        public const string FW_FILE_EXT = "bin";
    }
}
