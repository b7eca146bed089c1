/*
 * Declares a contract for a register-based device link: open, close, connection check, and reading
 * or writing registers by start address and length or as ushort-keyed maps.
 */
using System.Collections.Generic;

namespace it.dratefen.types
{
    public interface IModbusAdapter
    {
        bool Connected();
        Dictionary<ushort, Register> Read(ushort address, ushort len);
        void Write(ushort address, ushort[] data);
        ushort ReadID(ushort address);
        Dictionary<ushort, Register> Registers(Dictionary<ushort, Register> addresses);
        void WriteRegisters(Dictionary<ushort, Register> addresses);
        void Open();
        void Close();
    }
}
