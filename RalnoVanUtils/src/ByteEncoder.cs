/*
 * Converts numeric values between the host's byte order and a fixed big- or little-endian order.
 * Each BigEndian or LittleEndian overload checks the host order, read once from BitConverter, and
 * either returns its input unchanged or hands it to the matching SwapBytes overload. The 16- and
 * 32-bit swaps use masks and shifts. The signed ones reuse the unsigned ones through an unchecked
 * cast. The 64-bit and floating-point ones reverse the bytes given by BitConverter. A swap undone
 * by a second swap gives back the input, so each method serves for both writing and reading.
 */
using System;
using System.Text;

namespace RalnoVan.Utils
{
    public static class ByteEncoder
    {
        /// <summary>
        /// Every conversion method picks between returning its input and swapping it by this value
        /// alone.
        /// </summary>
        private static bool IsLittleEndian =
            BitConverter.IsLittleEndian;

        public static ushort BigEndian(ushort value)
        {
            // On a little-endian host 0x1234 comes back as 0x3412; on a big-endian host it is
            // returned as is.
            return IsLittleEndian ? SwapBytes(value) : value;
        }

        public static uint BigEndian(uint value)
        {
            return IsLittleEndian ? SwapBytes(value) : value;
        }

        public static ulong BigEndian(ulong value)
        {
            return IsLittleEndian ? SwapBytes(value) : value;
        }

        public static short BigEndian(short value)
        {
            return IsLittleEndian ? SwapBytes(value) : value;
        }

        public static int BigEndian(int value)
        {
            return IsLittleEndian ? SwapBytes(value) : value;
        }

        public static long BigEndian(long value)
        {
            return IsLittleEndian ? SwapBytes(value) : value;
        }

        public static float BigEndian(float value)
        {
            return IsLittleEndian ? SwapBytes(value) : value;
        }

        public static double BigEndian(double value)
        {
            return IsLittleEndian ? SwapBytes(value) : value;
        }

        public static ushort LittleEndian(ushort value)
        {
            return IsLittleEndian ? value : SwapBytes(value);
        }

        public static uint LittleEndian(uint value)
        {
            return IsLittleEndian ? value : SwapBytes(value);
        }

        public static ulong LittleEndian(ulong value)
        {
            return IsLittleEndian ? value : SwapBytes(value);
        }

        public static short LittleEndian(short value)
        {
            return IsLittleEndian ? value : SwapBytes(value);
        }

        public static int LittleEndian(int value)
        {
            return IsLittleEndian ? value : SwapBytes(value);
        }

        public static long LittleEndian(long value)
        {
            return IsLittleEndian ? value : SwapBytes(value);
        }

        public static float LittleEndian(float value)
        {
            return IsLittleEndian ? value : SwapBytes(value);
        }

        public static double LittleEndian(double value)
        {
            return IsLittleEndian ? value : SwapBytes(value);
        }

        public static ushort SwapBytes(ushort value)
        {
            // Each mask keeps one byte and the shift moves it to the other half: 0x1234 gives
            // 0x0012 | 0x3400 = 0x3412.
            return (ushort)(
                ((value & 0xff00) >> 8) |
                ((value & 0x00ff) << 8)
                );
        }

        public static uint SwapBytes(uint value)
        {
            // Byte i moves to byte 3 - i, so 0x11223344 becomes 0x44332211.
            return
                ((value & 0xff000000) >> 24) |
                ((value & 0x00ff0000) >> 8) |
                ((value & 0x0000ff00) << 8) |
                ((value & 0x000000ff) << 24);
        }

        public static ulong SwapBytes(ulong value)
        {
            // GetBytes gives the bytes in host order; reversing them and reading them back in host
            // order swaps them on either kind of host.
            byte[] b = BitConverter.GetBytes(value);
            Array.Reverse(b);
            return (BitConverter.ToUInt64(b, 0));
        }

        public static short SwapBytes(short value)
        {
            // The unchecked casts keep the bit pattern: -2 (0xFFFE) swaps to 0xFEFF, which reads
            // back as -257.
            return unchecked((short)SwapBytes((ushort)value));
        }

        public static int SwapBytes(int value)
        {
            return unchecked((int)SwapBytes((uint)value));
        }

        public static long SwapBytes(long value)
        {
            byte[] b = BitConverter.GetBytes(value);
            Array.Reverse(b);
            return (BitConverter.ToInt64(b, 0));
        }

        public static float SwapBytes(float value)
        {
            // The reversed bytes are read back as a float, so the result carries the swapped bit
            // pattern rather than a meaningful number.
            byte[] b = BitConverter.GetBytes(value);
            Array.Reverse(b);
            return (BitConverter.ToSingle(b, 0));
        }

        public static double SwapBytes(double value)
        {
            byte[] b = BitConverter.GetBytes(value);
            Array.Reverse(b);
            return (BitConverter.ToDouble(b, 0));
        }

    }
}
