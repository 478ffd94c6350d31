/*
 * Implements a reversible byte-wise transform keyed by a single byte, plus string helpers around
 * it. A string is turned into its UTF-16 little-endian bytes, each byte is transformed in place,
 * and the bytes are turned back into a string. Decryption runs the same path with the inverse
 * per-byte step. Null or empty strings return "" before any conversion.
 */
namespace DictEngine
{
	/// <summary>
	/// 加解密类
	/// </summary>
	public class Encrypt
	{
        /// <summary>
        /// 加密字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="key">加密的密钥</param>
        /// <returns>字符串</returns>
        public static string EncryptString(string str, byte key)
        {
            //若不是正确的字符串，直接返回
            if (str == null)
            {
                return "";
            }
            else if (str.Length < 1)
            {
                return "";
            }

            byte[] tmpArr = StringToByteArr(str);
            EncryptByteArr(ref tmpArr, key);

            return ByteArrToString(tmpArr);
        }

        /// <summary>
        /// 解密字符串
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="key">解密的密钥</param>
        /// <returns>字符串</returns>
        public static string DecryptString(string str, byte key)
        {
            //若不是正确的字符串，直接返回
            if (str == null)
            {
                return "";
            }
            else if (str.Length < 1)
            {
                return "";
            }

            byte[] tmpArr = Encrypt.StringToByteArr(str);
            DecryptByteArr(ref tmpArr, key);

            return ByteArrToString(tmpArr);
        }


        /// <summary>
        /// 加密字节数组
        /// </summary>
        /// <param name="arr">字节数组</param>
        /// <param name="key">加密的密钥</param>
        public static void EncryptByteArr(ref byte[] arr, byte key)
        {
            if (arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    // Each byte is XORed with the key, then the key is added; the int result is
                    // cut to its low 8 bits, so it wraps. Example with key 3: 65 ^ 3 = 66, 66 + 3
                    // = 69. With key 100: 200 ^ 100 = 172, 172 + 100 = 272, stored as 16.
                    arr[i] = (byte)((arr[i] ^ key) + key);
                }
            }
        }

        /// <summary>
        /// 解密字节数组
        /// </summary>
        /// <param name="arr">字节数组</param>
        /// <param name="key">解密的密钥</param>
        public static void DecryptByteArr(ref byte[] arr, byte key)
        {
            if (arr.Length > 0)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    // Undoes EncryptByteArr by subtracting the key, then XORing with it. Only the
                    // low 8 bits survive the cast, so a wrapped value also returns. Example with
                    // key 100: 16 - 100 = -84, whose low byte 172 ^ 100 = 200.
                    arr[i] = (byte)((arr[i] - key) ^ key);
                }
            }
        }

        /// <summary>
        /// 字符串转字节数组
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns>字节数组</returns>
        public static byte[] StringToByteArr(string str)
        {
            byte[] tmpArr = new byte[0];

            if (str != "")
            {
                // Encoding.Unicode gives two bytes per char, low byte first, with no byte-order
                // mark.
                tmpArr = System.Text.Encoding.Unicode.GetBytes(str);
            }

            return tmpArr;
        }

        /// <summary>
        /// 字节数组转字符串
        /// </summary>
        /// <param name="arr">字节数组</param>
        /// <returns>字符串</returns>
        public static string ByteArrToString(byte[] arr)
        {
            string resStr = "";

            if (arr.Length > 0)
            {
                resStr = System.Text.Encoding.Unicode.GetString(arr);
            }

            return resStr;
        }
	}
}
