/*
 * Holds one register's unsigned 16-bit value, its address and a read-only flag.
 */
namespace it.dratefen.types
{
    public class Register
    {
        public ushort Value { get; set; }
        public ushort Address { get; set; }
        public bool ReadOnly { get; set; }
    }
}
