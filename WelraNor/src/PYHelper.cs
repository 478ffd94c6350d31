/*
 * Turns text into a string of pinyin initials, one letter per Chinese character, keeping ASCII
 * characters as they are and marking others it cannot place with "*".
 */
using System.Text;

namespace WelraNor
{
	/// <summary>
	/// 拼音帮助类
	/// </summary>
	public class PYHelper
	{
		/// <summary>
		/// 获取中文的拼音。如果非中文的内容，则无法处理。
		/// </summary>
		/// <param name="text">中文内容</param>
		/// <returns></returns>
		public  static string GetPY(string text)
		{
			// Null and empty input both give an empty string. Each character maps to exactly one
			// output character, so the result is as long as the input.
			if (text==null)  return "" ;
			if (text.Length<1)  return "" ;

			string chineseText="";
			string chinesePY="";
			for (int i=0;i<text.Length;i++)
			{
				chinesePY=GetCharPY(text[i]);
				chineseText=chineseText+chinesePY;				
			}
		  	return chineseText;
		}

		/// <summary>
		/// Characters 0 to 126 pass through. Others are encoded with code page 936 and their bytes
		/// combined into one number, first byte high: bytes 176 and 161 give 176*256+161 = 45217.
		/// That is not below 45217 but is below 45253, so the result is "a".
		/// </summary>
		private  static string GetCharPY(char c) 
		{
			if ((int)c>=0 && (int)c<=126) 
			{
				return c.ToString();
			}

			byte[] pcode= new byte[2] ;
			try
			{
				pcode =System.Text.Encoding.GetEncoding(936).GetBytes(c.ToString());  
			}
			catch
			{
				// If the encoding cannot be obtained, the character itself is returned.
				return  c.ToString();
			}
			int modelNum=0;
			if (pcode.Length>1)
			{
				modelNum = (int) pcode[0] * 256 + (int) pcode[1];
			}
			else
			{
				modelNum=(int) pcode[0];
			}
			// Single-byte results are below 256 and so always give "*", as do values from 55290
			// up.
			if (modelNum<45217)
				return "*";
			// The bounds rise in order, and the first one the value falls below picks the letter.
			if (modelNum < 45253) 
				return "a"; 
			else if (modelNum < 45761) 
				return "b"; 
			if (modelNum < 46318) 
				return "c"; 
			else if (modelNum < 46826) 
				return "d"; 
			else if (modelNum < 47010) 
				return "e"; 
			else if (modelNum < 47297) 
				return "f"; 
			else if (modelNum < 47614) 
				return "g"; 
			else if (modelNum < 48119) 
				return "h"; 
			else if (modelNum < 49062) 
				return "j"; 
			else if (modelNum < 49324) 
				return "k"; 
			else if (modelNum < 49896) 
				return "l"; 
			else if (modelNum < 50371) 
				return "m"; 
			else if (modelNum < 50614) 
				return "n"; 
			else if (modelNum < 50622) 
				return "o"; 
			else if (modelNum < 50906) 
				return "p"; 
			else if (modelNum < 51387) 
				return "q"; 
			else if (modelNum < 51446) 
				return "r"; 
			else if (modelNum < 52218) 
				return "s"; 
			else if (modelNum < 52698) 
				return "t"; 
			else if (modelNum < 52980) 
				return "w"; 
			else if (modelNum < 53689) 
				return "x"; 
			else if (modelNum < 54481) 
				return "y"; 
			else if (modelNum < 55290) 
				return "z"; 
			return "*"; 
		} 
	}
}
