/*
 * Finds the folder of the program registered to open .Pdf files and returns its plug_ins
 * subfolder, or an empty string when a registry step yields nothing or throws. The extension's
 * default value gives a ProgID, whose open command holds the program path.
 */
using System;
using System.IO;

namespace WelraNor
{
	/// <summary>
	///Reg操作
	/// </summary>
	public class RegHelper
	{
		/// <summary>
		/// 获取Pdf插件目录
		/// </summary>
		/// <returns></returns>
		public static string GetPdfPluginPath()
		{
			string strPath = "";
			string strProgramDir = "";

			try
			{
				string strAcrobatReaderPath = ".Pdf";
				string strKeyPath1 = "";

				//Create a reference to the root key
				Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(strAcrobatReaderPath);
				// No association for the extension means no program directory.
				if (Key == null) return "";

				object keyTemp = Key.GetValue("");
				if (keyTemp != null)
				{
					strKeyPath1 = (string)keyTemp;
				}
				strKeyPath1 = strKeyPath1.Trim();
				Key.Close();
				if (strKeyPath1.Length < 1) return "";

				string strKeyPath2 = strKeyPath1 + "\\shell\\Open\\command";
				string strAcrobatReader = "";

				Key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(strKeyPath2);
				if (Key == null) return "";

				keyTemp = Key.GetValue("");
				if (keyTemp != null)
				{
					strAcrobatReader = (string)keyTemp;
				}
				strAcrobatReader = strAcrobatReader.Trim();
				Key.Close();
				if (strAcrobatReader.Length < 1) return "";


				// Drop a leading quote so the cut below starts at the path, e.g. "C:\R\r.exe" "%1"
				// becomes C:\R\r.exe" "%1".
				if (strAcrobatReader.StartsWith("\""))
				{
					strAcrobatReader = strAcrobatReader.Substring(1);
				}
				
				int iIndex = strAcrobatReader.IndexOf(".exe");
				if (iIndex > 1)
				{
					// Keeping four characters past the match retains ".exe" and drops the
					// arguments; GetDirectoryName then gives C:\R.
					strProgramDir = strAcrobatReader.Substring(0, iIndex + 4);
					strProgramDir = Path.GetDirectoryName(strProgramDir);
				}
			}
			catch{ }
			
			// Stays empty when an exception was swallowed or no ".exe" was found.
			if (strProgramDir.Length > 0)
			{
				strPath = strProgramDir + "\\plug_ins";
			}

			return strPath;
		}

		
	}
}
