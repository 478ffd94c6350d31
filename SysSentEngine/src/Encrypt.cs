/*
 * Scrambles strings reversibly by turning text into UTF-16 bytes, XORing each byte with a one-byte
 * key, adding the key, and turning the bytes back into text. Decryption undoes these steps in
 * reverse order. Null or empty input yields an empty string.
 */
using System.Text;

namespace SysSentEngine
{
	public class Encrypt
	{
		public static string EncryptString(string str, byte key) 
		{
			if (str == null) return "";
			if (str.Length < 1) return "";
			byte[] arrArray = StringToByteArr(str);
			EncryptByteArr(ref arrArray, key);
			return ByteArrToString(arrArray);
		}
		
		public static string DecryptString(string str, byte key)
		{
			if (str == null) return "";
			if (str.Length < 1) return "";
			byte[] arrArray = StringToByteArr(str);
			DecryptByteArr(ref arrArray, key);
			return ByteArrToString(arrArray);
		}

		public static void EncryptByteArr(ref byte[] arr, byte key)
		{
			if (arr.Length > 0) 
			{
				for (int i = 0; i < arr.Length; i++) 
				{
					// The cast wraps the sum modulo 256; for example, 0x41 with key 3 gives 0x42,
					// then 0x45.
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
					// Subtracting before the XOR reverses the encrypt order: 0x45 minus 3 is 0x42,
					// and XOR 3 gives 0x41.
					arr[i] = (byte)((arr[i] - key) ^ key);
				}
			}
		}
		
		public static byte[] StringToByteArr(string str)
		{
			byte[] buffer = new byte[0];
			if (str != "") 
			{
				buffer = Encoding.Unicode.GetBytes(str);
			}
			return buffer;
		}
		
		public static string ByteArrToString(byte[] arr)
		{
			string s = "";
			if (arr.Length > 0) 
			{
				s = Encoding.Unicode.GetString(arr);
			}
			return s;
		}
	}
}
