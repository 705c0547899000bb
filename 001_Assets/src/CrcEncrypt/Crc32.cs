/*
 * Builds the 256-entry lookup table on the first call and caches it in a static field. It then
 * folds each byte of the string into the running value.
 */
using System.Text;

namespace CrcEncrypt
{
    /// <summary>
    /// CRC-32 (the zip/ethernet polynomial, reflected) of a string's UTF-8 bytes: the message ids.
    /// </summary>
    public class Crc32
    {
        static uint[] m_table;

        static uint[] GetTable()
        {
            if (m_table == null)
            {
                uint[] table = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++)
                    {
                        // Each entry takes eight one-bit shift steps. When the low bit is set, the
                        // shifted value is also XORed with the polynomial.
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[i] = c;
                }
                m_table = table;
            }
            return m_table;
        }

        public static uint GetCRC32(string strText)
        {
            uint[] table = GetTable();
            // The value starts at all ones and is inverted at the end, so an empty string gives
            // 0xFFFFFFFF ^ 0xFFFFFFFF = 0.
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(strText))
            {
                // The low byte of crc XOR the input byte selects the table entry. That entry is
                // XORed into crc shifted right by 8.
                crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
