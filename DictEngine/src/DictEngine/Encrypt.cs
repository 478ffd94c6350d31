using System.Text;

namespace DictEngine
{
	/// <summary>
	/// 加密解密类
	/// </summary>
	public class Encrypt
	{
		/// <summary>
		/// Holds no state; every member is static, so instances are never needed.
		/// </summary>
		public Encrypt()
		{
		}
		#region  加密解密
		/// <summary>
		/// 加密字符串
		/// </summary>
		/// <param name="str">待加密字符串</param>
		/// <param name="key">加密密码，可随意取，0-255</param>
		/// <returns></returns>
		public static string EncryptString(string str, byte key)
		{
			if (str == null)
			{
				return "";
			}
			if (str.Length < 1)
			{
				return "";
			}
			//转换为字节数组
			byte[] arr = CharsToRawBytes(str);
			//对字节数组加密
			EncryptByteArr(ref arr, key);
			//转换为字符串
			return RawBytesToChars(arr);
		}
		/// <summary>
		/// 解密字符串
		/// </summary>
		/// <param name="str">待解密字符串</param>
		/// <param name="key">加密密码，可随意取，0-255</param>
		/// <returns></returns>
		public static string DecryptString(string str, byte key)
		{
			if (str == null)
			{
				return "";
			}
			if (str.Length < 1)
			{
				return "";
			}
			//转换为字节数组
			byte[] arr = CharsToRawBytes(str);
			//对字节数组解密
			DecryptByteArr(ref arr, key);
			//转换为字符串
			return RawBytesToChars(arr);
		}
		/// <summary>
		/// 加密字节数组
		/// </summary>
		/// <param name="arr">待加密的字节数组</param>
		/// <param name="key">加密密码，可随意取，0-255</param>
		public static void EncryptByteArr(ref byte[] arr, byte key)
		{
			if (arr.Length > 0)
			{
				for (int i = 0; i < arr.Length; i++)
				{
					arr[i] = (byte)((arr[i] ^ key) + key);
				}
			}
		}
		/// <summary>
		/// 解密字节数组
		/// </summary>
		/// <param name="arr">待解密的字节数组</param>
		/// <param name="key">加密密码，可随意取，0-255</param>
		public static void DecryptByteArr(ref byte[] arr, byte key)
		{
			if (arr.Length > 0)
			{
				for (int i = 0; i < arr.Length; i++)
				{
					// The byte cast keeps the subtraction modulo 256, matching the wrap of the
					// addition in EncryptByteArr.
					arr[i] = (byte)((arr[i] - key) ^ key);
				}
			}
		}
		/// <summary>
		/// 将字符串转换为字节数组
		/// </summary>
		/// <param name="str">字符串</param>
		/// <returns>字节数组</returns>
		public static byte[] StringToByteArr(string str)
		{
			byte[] result = new byte[0];
			if (str != "")
			{
				// Encoding.Unicode is UTF-16 little-endian, so each char gives two bytes.
				// ByteArrToString must use the same encoding for a round trip.
				result = Encoding.Unicode.GetBytes(str);
			}
			return result;
		}
		/// <summary>
		/// 将字节数组转换为字符串
		/// </summary>
		/// <param name="arr">字节数组</param>
		/// <returns>字符串</returns>
		public static string ByteArrToString(byte[] arr)
		{
			string result = "";
			if (arr.Length > 0)
			{
				// The scrambled bytes are read back as UTF-16, so the result can hold arbitrary
				// code units, including unpaired surrogates.
				result = Encoding.Unicode.GetString(arr);
			}
			return result;
		}	
		/// <summary>
		/// Splits each char into two bytes, little-endian, without validating surrogates.
		/// </summary>
		private static byte[] CharsToRawBytes(string str)
		{
			byte[] result = new byte[str.Length * 2];
			for (int i = 0; i < str.Length; i++)
			{
				result[2 * i] = (byte)str[i];
				result[2 * i + 1] = (byte)(str[i] >> 8);
			}
			return result;
		}
		/// <summary>
		/// Joins byte pairs, little-endian, into chars without validating surrogates.
		/// </summary>
		private static string RawBytesToChars(byte[] arr)
		{
			char[] chars = new char[arr.Length / 2];
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(arr[2 * i] | (arr[2 * i + 1] << 8));
			}
			return new string(chars);
		}
		#endregion
	}
}
