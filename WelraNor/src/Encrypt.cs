/*
 * Reversibly scrambles text and byte arrays with a one-byte key. Text is turned into UTF-16 bytes
 * in big-endian order and each byte is XORed with the key. Each byte is then split into two 4-bit
 * halves, and each half is written as one character chosen through V1 and then V3 (or V4 for
 * license strings). DecryptString reads each pair of characters back through V3 and V2, since V2
 * holds the inverse permutation of V1. The byte-array pair instead works in place on raw bytes.
 */
using DictEngine;
using TermEngine;
using System.Windows.Forms;
using model;

namespace WelraNor
{
    public class Encrypt
    {
        /// <summary>
        /// Each input character gives two bytes and each byte gives two output characters, so the
        /// result is four times as long as str.
        /// </summary>
        public static string EncryptString(string str, byte key)
        {
            if (str == null) return "";
            if (str.Length < 1) return "";
            byte TheKey = (byte)(key % 256);//*除255取余,获取key值在255以内的byte数据
            byte[] temp = StringToByteArr(str);
            byte AChar, ACharLow, ACharHigh;
            string result = "";
            for (int i = 0; i < temp.Length; i++)
            {
                AChar = temp[i];
                AChar = (byte)(AChar ^ TheKey);
                // For example, 0x4B splits into high nibble 4 and low nibble 11; the high one is
                // written first, which DecryptString relies on.
                ACharHigh = (byte)(AChar / 16);
                ACharLow = (byte)(AChar % 16);
                result = result + V3[V1[ACharHigh]];
                result = result + V3[V1[ACharLow]];
            }
            return result;
        }
        /// <summary>
        /// Differs from EncryptString by walking the bytes from last to first and by using V4 as
        /// the character table.
        /// </summary>
        public static string EncryptLicenseString(string str, byte key)
        {
            if (str == null) return "";
            if (str.Length < 1) return "";
            byte TheKey = (byte)(key % 256);//*除255取余,获取key值在255以内的byte数据
            byte[] temp = StringToByteArr(str);
            byte AChar, ACharLow, ACharHigh;
            string result = "";
            for (int i = temp.Length - 1; i >= 0; i--)
            {
                AChar = temp[i];
                AChar = (byte)(AChar ^ TheKey);
                ACharHigh = (byte)(AChar / 16);
                ACharLow = (byte)(AChar % 16);
                result = result + V4[V1[ACharHigh]];
                result = result + V4[V1[ACharLow]];
            }
            return result;
        }
        public static string DecryptString(string str, byte key)
        {
            if (str == null) return "";
            if (str.Length < 1) return "";
            string result = "";
            byte TheKey = (byte)(key % 256);//*除255取余,获取key值在255以内的byte数据
            // Characters are read in pairs; an odd trailing character is ignored.
            int nCharLen = str.Length / 2;
            byte[] temp = new byte[nCharLen];
            int IH, IL;
            byte ACharHigh, ACharLow;
            for (int i = 0; i < nCharLen; i++)
            {
                try
                {
                    // A character not in V3 gives -1, and V2[-1] throws, so the catch below turns
                    // that pair into a zero byte before the XOR.
                    IH = GetCharIndex(str[2 * i], V3);
                    IL = GetCharIndex(str[2 * i + 1], V3);
                    ACharHigh = (byte)V2[IH];
                    ACharLow = (byte)V2[IL];
                }
                catch
                {
                    ACharHigh = 0;
                    ACharLow = 0;
                }
                temp[i] = (byte)(ACharHigh * 16 + ACharLow);
                temp[i] = (byte)(temp[i] ^ TheKey);
            }
            // Undoes the byte swap done by StringToByteArr.
            result = ByteArrToString(temp);
            return result;
        }
        public static void EncryptByteArr(ref byte[] arr, byte key)
        {
            if (arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    // XOR then add, wrapping mod 256; with key 3, byte 5 becomes 5^3=6, then
                    // 6+3=9.
                    arr[i] = (byte)((arr[i] ^ key) + key);
                }
            }
        }
        public static void DecryptByteArr(ref byte[] arr, byte key)
        {
            if (arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    // Reverses EncryptByteArr by subtracting first and XORing second; with key 3,
                    // 9-3=6 and 6^3=5.
                    arr[i] = (byte)((arr[i] - key) ^ key);
                }
            }
        }
        public static byte[] StringToByteArr(string str)
        {
            byte[] arr = new byte[] { };
            if (str != "")
            {
                // Encoding.Unicode is little-endian UTF-16; swapping each pair gives big-endian
                // order, so 'A' yields 0x00, 0x41.
                arr = System.Text.Encoding.Unicode.GetBytes(str);
                for (int i = 0; i < (arr.Length / 2); i++)
                {
                    SwapByte(ref arr[i * 2], ref arr[i * 2 + 1]);
                }
            }
            return arr;
        }
        /// <summary>
        /// Swaps the byte pairs of arr itself, so the caller's array is changed.
        /// </summary>
        private static string ByteArrToString(byte[] arr)
        {
            string result = "";
            if (arr.Length > 0)
            {
                for (int i = 0; i < (arr.Length / 2); i++)
                {
                    SwapByte(ref arr[i * 2], ref arr[i * 2 + 1]);
                }
                result = System.Text.Encoding.Unicode.GetString(arr);
            }
            return result;
        }
        private static void SwapByte(ref byte a, ref byte b)
        {
            byte c = a;
            a = b;
            b = c;
        }
        /// <summary>
        /// Returns the first match, or -1 when AChar is absent or arr is null.
        /// </summary>
        private static int GetCharIndex(char AChar, char[] arr)
        {
            if (arr == null)
            {
                return -1;
            }
            for (int i = 0; i < arr.Length; i++)
            {
                if (AChar == arr[i])
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// V1 maps a nibble to an index into V3 or V4, and V2 maps that index back to the nibble.
        /// </summary>
        private static int[] V1 = new int[] { 6, 12, 5, 9, 10, 0, 13, 8, 15, 3, 14, 4, 2, 11, 1, 7 };
        private static int[] V2 = new int[]{5, 14, 12, 9, 11, 2, 0, 15, 7, 3, 4, 13, 1, 6, 10, 8};
        private static char[] V3 = new char[] { 'Q', '6', 'Y', '2', '#', 'G', 'W', 'Z', '$', '3', '5', '?', '@', '%', '&', '*' };
        private static char[] V4 = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0', '1', '2', '3', '4', '5', '6' };
    }
}
