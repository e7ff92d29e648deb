/*
 * Byte-array extension helpers: hex text for key IDs, and decoding a byte range into a string.
 */
using System;
using System.Text;

namespace SK_Token
{
    static class Utils
    {
        internal static String ToHexString(this byte[] value)
        {
            // Gives uppercase hex with no separators, so {0x0A, 0xFF} becomes "0AFF"; null stays
            // null.
            return value != null ? BitConverter.ToString(value).Replace("-", String.Empty) : null;
        }
        internal static string ToString(this byte[] value, int pos, int len)
        {
            // An empty array returns an empty string whatever pos and len are; otherwise the range
            // is decoded with Encoding.Default.
            if (value.Length == 0) return String.Empty;
            byte[] tmp = new byte[len];
            Array.Copy(value, pos, tmp, 0, len);
            return Encoding.Default.GetString(tmp);
        }
    }
}
