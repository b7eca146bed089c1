/*
 * Static conversions between integers, floats, timestamps and 16-bit register words. IsBitSet,
 * BitSet and BitReset are the primitives that ExtractIntFromRegister builds on. The RegTo* readers
 * assemble two, four or eight bytes, or two Register values, into one number, and the
 * *ToUShortArray writers split numbers back into two words. The reverse flag selects word and byte
 * order, and its meaning differs between methods, so check each one. Results that pass through
 * BitConverter follow host byte order; the examples below assume a little-endian host.
 */
using it.dratefen.types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace it.dratefen.helpers
{
    public class HelperBit
    {
        /// <summary>
        /// pos should be 0 to 31, because C# masks an int shift count to its low 5 bits, so pos 32
        /// tests bit 0.
        /// </summary>
        public static bool IsBitSet(int value, int pos)
        {
            return (value & (1 << pos)) != 0;
        }

        public static int BitSet(int value, int pos)
        {
            return value | (1 << pos);
        }

        public static int BitReset(int value, int pos)
        {
            return value & ~(1 << pos);
        }

        /// <summary>
        /// Copies bitlen bits, starting at bitstart, into the low bits of the result. Example:
        /// register 180 (0b10110100), bitstart 2, bitlen 3 gives tmp = 45 (0b101101), and its low
        /// three bits 0b101 give 5. A negative register shifts in ones, but only the first bitlen
        /// bits are copied.
        /// </summary>
        public static int ExtractIntFromRegister(int register, int bitstart, int bitlen)
        {
            int res = 0;
            int tmp = register >> bitstart;

            for (int i = 0; i < bitlen; i++)
            {
                if (IsBitSet(tmp, i))
                    res = BitSet(res, i);
            }

            return res;
        }

        /// <summary>
        /// This only ORs value in at bitstart, so bits already set in the target field stay set and
        /// value is not cut to any width. Example: register 1, value 3, bitstart 2 gives 0b1101 =
        /// 13.
        /// </summary>
        public static int SetBitsFromRegister(int register, int value, int bitstart)
        {
            return (value << bitstart) | register;
        }

        /// <summary>
        /// By default regs[0] is the high word and regs[1] the low word; reverse swaps them. The 32
        /// bits are reinterpreted, not converted: regs 0x3F80 and 0x0000 give 0x3F800000, which is
        /// 1.0f. The list needs at least two elements.
        /// </summary>
        public static float RegToFloat(List<Register> regs, bool reverse = false)
        {
            int right = 0;
            int left = 0;

            if (reverse)
            {
                right = regs[1].Value;
                left = regs[0].Value;
            }
            else
            {
                right = regs[0].Value;
                left = regs[1].Value;
            }
            int value = (right << 16) | left;
            return BitConverter.ToSingle(BitConverter.GetBytes(value), 0);
        }

        /// <summary>
        /// By default the four bytes are read big-endian, so 3F 80 00 00 gives 1.0f. With reverse
        /// they are read fully little-endian, so 00 00 80 3F gives 1.0f.
        /// </summary>
        public static float RegToFloat(byte[] regs, bool reverse = false)
        {
            int right = 0;
            int left = 0;

            if (reverse)
            {
                right = (regs[2] | (regs[3] << 8));
                left = (regs[0] | (regs[1] << 8));
            }
            else { 
                right = (regs[1] | (regs[0] << 8));
                left = (regs[3] | (regs[2] << 8));
            }
            int value = (right << 16) | left;
            return BitConverter.ToSingle(BitConverter.GetBytes(value), 0);
        }


        /// <summary>
        /// These are the same byte-order rules as the four-byte readers, spread over eight bytes:
        /// big-endian by default, little-endian with reverse.
        /// </summary>
        public static long RegToLong(byte[] regs, bool reverse = false)
        {
            int right = 0;
            int left = 0;

            if (reverse)
            {
                right = regs[4] | (regs[5] << 8) | (regs[6] <<16) | (regs[7] << 24);
                left = regs[0] | (regs[1] << 8) | (regs[2] << 16) | (regs[3] << 24);
            }
            else
            {
                right = (regs[3] | regs[2] << 8 | regs[1] << 16 | regs[0] << 24);
                left = (regs[7] | regs[6] << 8 | regs[5] << 16 | regs[4] << 24);
            }
            // Both halves go through uint, so a half whose top bit is set is not sign-extended
            // into the upper 32 bits of the long.
            long value = ((long)(uint)right << 32) | (uint)left;
            return BitConverter.ToInt64(BitConverter.GetBytes(value), 0);
        }

        /// <summary>
        /// This is the same assembly as RegToFloat(byte[]), read as a signed int; RegToUInt below
        /// reads the same bits as unsigned.
        /// </summary>
        public static int RegToInt(byte[] regs, bool reverse = false)
        {
            int right = 0;
            int left = 0;

            if (reverse)
            {
                right = (regs[2] | (regs[3] << 8));
                left = (regs[0] | (regs[1] << 8));
            }
            else
            {
                right = (regs[1] | (regs[0] << 8));
                left = (regs[3] | (regs[2] << 8));
            }
            int value = (right << 16) | left;
            return BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
        }


        public static uint RegToUInt(byte[] regs, bool reverse = false)
        {
            int right = 0;
            int left = 0;

            if (reverse)
            {
                right = (regs[2] | (regs[3] << 8));
                left = (regs[0] | (regs[1] << 8));
            }
            else
            {
                right = (regs[1] | (regs[0] << 8));
                left = (regs[3] | (regs[2] << 8));
            }
            int value = (right << 16) | left;
            return BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
        }

        public static short RegToShort(byte[] regs, bool reverse = false)
        {
            int value = 0;

            if (reverse)
            {
                value = (regs[0] | (regs[1] << 8));
            }
            else
            {
                value = (regs[1] | (regs[0] << 8));
            }
            // value holds only 16 bits. ToInt16 reads the first two machine-order bytes of the
            // int, which on a little-endian host are those 16 bits, so bytes FF FE (default order)
            // give -2.
            return BitConverter.ToInt16(BitConverter.GetBytes(value), 0);
        }

        public static ushort RegToUShort(byte[] regs, bool reverse = false)
        {
            int value = 0;

            if (reverse)
            {
                value = (regs[0] | (regs[1] << 8));
            }
            else
            {
                value = (regs[1] | (regs[0] << 8));
            }
            return BitConverter.ToUInt16(BitConverter.GetBytes(value), 0);
        }

        /// <summary>
        /// Two registers form a 32-bit int. As in RegToFloat(List), regs[0] is the high word by
        /// default, and reverse makes regs[1] the high word.
        /// </summary>
        public static int RegToLong(List<Register> regs, bool reverse = false)
        {
            int right = 0;
            int left = 0;

            if (reverse)
            {
                left = regs[1].Value;
                right = regs[0].Value;
            }
            else
            {
                left = regs[0].Value;
                right = regs[1].Value;
            }
            int value = (left << 16) | right;
            return BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
        }

        public static byte[] RegToByteArray(Dictionary<ushort, Register> regs)
        {
            return RegToByteArray(ToListRegs(regs));
        }

        /// <summary>
        /// Values come out in the dictionary's enumeration order, not sorted by key.
        /// </summary>
        public static List<Register> ToListRegs(Dictionary<ushort, Register> regs)
        {
            List<Register> tmp = new List<Register>();
            foreach (var reg in regs)
            {
                tmp.Add(reg.Value);
            }
            return tmp;
        }

        /// <summary>
        /// Each register becomes two bytes in host order, so on a little-endian host 0x1234 is
        /// written as 34 12. The array is twice Count long.
        /// </summary>
        public static byte[] RegToByteArray(List<Register> regs)
        {
            List<byte> buffer = new List<byte>();
            for (int i = 0; i < regs.Count; i++)
            {
                ushort value = regs[i].Value;
                var tempByte = BitConverter.GetBytes(value);
                buffer.AddRange(tempByte);
            }
            return buffer.ToArray();
        }

        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// timestamp counts seconds since the Unix epoch; the result has Kind Utc.
        /// </summary>
        public static DateTime EpochToDateTime(int timestamp)
        {
            return epoch.AddSeconds(timestamp);
        }
        /// <summary>
        /// DateTime subtraction ignores Kind, so a local time is counted as if it were UTC.
        /// Convert.ToInt32 rounds fractional seconds to the nearest whole second, ties to even, and
        /// throws OverflowException for times beyond the int range.
        /// </summary>
        public static int DateTimeToEpoch(DateTime timestamp)
        {
            return Convert.ToInt32((timestamp - epoch).TotalSeconds);
        }

        public static byte[] EpochToBytes(int timestamp)
        {
            return BitConverter.GetBytes(timestamp);
        }

        /// <summary>
        /// Example for 0x12345678: reverse gives {0x5678, 0x1234}, low word first. The default
        /// gives {0x3412, 0x7856}, high word first with the two bytes of each word swapped.
        /// </summary>
        public static ushort[] EpochToUshort(int timestamp, bool reverse = false)
        {
            byte[] data = BitConverter.GetBytes(timestamp);
            if (reverse)
            {
                ushort[] r = new ushort[]
                {
                    (ushort)(data[0] | (data[1] << 8)),
                    (ushort)(data[2] | (data[3] << 8))
                };
                return r;
            }
            else
            {
                ushort[] r = new ushort[]
                {
                    (ushort)(data[3] |  (data[2] << 8)),
                    (ushort)(data[1] | (data[0] << 8))
                };
                return r;
            }
        }

        /// <summary>
        /// Here reverse=false gives the low word first, so 1.0f becomes {0x0000, 0x3F80}. Reverse
        /// gives {0x803F, 0x0000}, with the words swapped and the bytes within each word swapped
        /// too.
        /// </summary>
        public static ushort[] FloatToUShortArray(float value, bool reverse = false)
        {
            byte[] c = BitConverter.GetBytes(value);
            if (!reverse)
            {
                return new ushort[2] { (ushort)(c[0] | (c[1] << 8)), (ushort)(c[2] | (c[3] << 8)) };
            }
            else
            {
                return new ushort[2] { (ushort)(c[3] | (c[2] << 8)), (ushort)(c[1] | (c[0] << 8)) };
            }
        }

        /// <summary>
        /// This uses the same layout as FloatToUShortArray, applied to the int's bytes.
        /// </summary>
        public static ushort[] IntToUShortArray(int value, bool reverse = false)
        {
            byte[] c = BitConverter.GetBytes(value);
            if (!reverse)
            {
                return new ushort[2] { (ushort)(c[0] | (c[1] << 8)), (ushort)(c[2] | (c[3] << 8)) };
            }
            else
            {
                return new ushort[2] { (ushort)(c[3] | (c[2] << 8)), (ushort)(c[1] | (c[0] << 8)) };
            }
        }

    }
}
