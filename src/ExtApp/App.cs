using System;

namespace Calbevex.ExtApp
{
    /// <summary>
    /// Converts between binary data and hexadecimal strings.
    /// </summary>
    public static class App
    {
        /// <summary>
        /// Converts a string of hexadecimal pairs (0 .. 9, A .. F, either case) into bytes.
        /// </summary>
        /// <param name="hexString">The string containing the hex bytes.</param>
        /// <returns>
        /// The bytes of the hex pairs up to the first character that is not a hex digit.
        /// </returns>
        public static byte[] StringToBinary(string hexString)
        {
            // Only the leading run of hex digits is converted. "0A1-FF" stops at '-' and gives
            // count 3.
            int count = 0;
            while (count < hexString.Length && char.IsAsciiHexDigit(hexString[count]))
                count++;

            // An odd trailing digit is dropped. Count 3 becomes 2, so "0A1" gives { 0x0A }. An
            // empty or non-hex start gives an empty array.
            return Convert.FromHexString(hexString.AsSpan(0, count - count % 2));
        }

        /// <summary>
        /// Returns the bytes in a string as a sequence of upper-case hex pairs, e.g. "0014CA34".
        /// </summary>
        /// <param name="bytes">The bytes to convert.</param>
        public static string BinaryToString(byte[] bytes)
        {
            // Convert.ToHexString always writes upper-case digits.
            return Convert.ToHexString(bytes);
        }

        /// <summary>
        /// Returns a range of the bytes in a string as a sequence of upper-case hex pairs.
        /// </summary>
        /// <param name="bytes">The bytes to convert.</param>
        /// <param name="index">The start position in <paramref name="bytes"/>.</param>
        /// <param name="count">The number of bytes to convert.</param>
        public static string BinaryToString(byte[] bytes, int index, int count)
        {
            // Convert throws ArgumentOutOfRangeException when index and count reach outside bytes.
            return Convert.ToHexString(bytes, index, count);
        }
    }
}
