/*
 * Reversibly scrambles text and byte arrays with a one-byte key. A string becomes UTF-16
 * little-endian bytes, each byte is XORed with the key and then has the key added modulo 256, and
 * the bytes are read back as a UTF-16 string. Decryption runs the same path with the two steps
 * undone in reverse order.
 */
using System.Text;

using System.Security.Cryptography;

namespace DictEngine
{
    /// <summary>
    /// 加解密类
    /// </summary>
    public class Encrypt
    {
        /// <summary>
        /// 加密串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string EncryptString( string str, byte key )
        {
            // Null and empty input both yield an empty string without using the key.
            if ( str == null )
            {
                return "";
            }

            if ( str.Length < 1 )
            {
                return "";
            }

            // Each character becomes two bytes, so a 3-character string gives a 6-byte array.
            byte[] arr = StringToByteArr( str );

            EncryptByteArr( ref arr, key );

            return ByteArrToString( arr );
        }

        /// <summary>
        /// 解密串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string DecryptString( string str, byte key )
        {
            if ( str == null )
            {
                return "";
            }

            if ( str.Length < 1 )
            {
                return "";
            }

            byte[] arr = StringToByteArr( str );

            DecryptByteArr( ref arr, key );

            return ByteArrToString( arr );
        }


        /// <summary>
        /// 加密字节数组
        /// </summary>
        /// <param name="arr"></param>
        public static void EncryptByteArr( ref byte[] arr, byte key )
        {
            if ( arr.Length > 0 )
            {
                for ( int i = 0; i < arr.Length; i++ )
                {
                    // The sum is computed as an int and the cast keeps its low eight bits, so it
                    // wraps: with key 200, byte 100 becomes 100^200=172, then 372, stored as 116.
                    arr[i] = ( byte )( ( arr[i] ^ key ) + key );
                }
            }
        }

        /// <summary>
        /// 解密字节数组
        /// </summary>
        /// <param name="arr"></param>
        public static void DecryptByteArr( ref byte[] arr, byte key )
        {
            if ( arr.Length > 0 )
            {
                for ( int i = 0; i < arr.Length; i++ )
                {
                    // This undoes the step above in reverse order: 116-200 is -84, whose low byte
                    // is 172, and 172^200 gives back 100 after the cast.
                    arr[i] = ( byte )( ( arr[i] - key ) ^ key );
                }
            }
        }

        /// <summary>
        /// 将字符串转换成字节数组
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] StringToByteArr( string str )
        {
            byte[] arr = new byte[0];

            if ( str != "" )
            {
                arr = Encoding.Unicode.GetBytes( str );
            }

            return arr;
        }

        /// <summary>
        /// 将字节数组转换成字符串
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        public static string ByteArrToString( byte[] arr )
        {
            string str = "";

            if ( arr.Length > 0 )
            {
                // Reads the bytes as UTF-16 little-endian, two bytes per character.
                str = Encoding.Unicode.GetString( arr );
            }

            return str;
        }
    }
}
