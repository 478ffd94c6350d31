using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace CfgEngine
{
	/// <summary>
	/// 配置文件引擎：读写 key=value 形式的配置文件（如 AppMain.cfg、msg\msg.ini）。
	/// 每次调用都指定文件，引擎本身不保存状态；文件或键不存在时返回调用者给出的默认值。
	/// 相对路径的文件名相对于程序所在目录。
	/// </summary>
	public class CfgEngine
	{
		public string GetStrValue(string fileName, string key, string defaultValue)
		{
			string[] lines = ReadLines(fileName);
			int i = FindKey(lines, key);
			if (i < 0) return defaultValue;
			return lines[i].Substring(lines[i].IndexOf('=') + 1);
		}

		public int GetIntValue(string fileName, string key, int defaultValue)
		{
			int val;
			return int.TryParse(GetStrValue(fileName, key, "").Trim(), out val) ? val : defaultValue;
		}

		public bool GetBoolValue(string fileName, string key, bool defaultValue)
		{
			bool val;
			return bool.TryParse(GetStrValue(fileName, key, "").Trim(), out val) ? val : defaultValue;
		}

		public float GetFloatValue(string fileName, string key, float defaultValue)
		{
			float val;
			return float.TryParse(GetStrValue(fileName, key, "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? val : defaultValue;
		}

		public void SetStrValue(string fileName, string key, string value)
		{
			string[] lines = ReadLines(fileName);
			string line = key + "=" + (value == null ? "" : value.Replace("\r", "").Replace("\n", ""));
			int i = FindKey(lines, key);
			if (i >= 0)
			{
				lines[i] = line;
			}
			else
			{
				Array.Resize(ref lines, lines.Length + 1);
				lines[lines.Length - 1] = line;
			}
			string wholeName = GetWholeName(fileName);
			string dir = Path.GetDirectoryName(wholeName);
			if (dir.Length > 0 && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
			File.WriteAllLines(wholeName, lines, Encoding.UTF8);
		}

		public void SetIntValue(string fileName, string key, int value)
		{
			SetStrValue(fileName, key, value.ToString());
		}

		public void SetBoolValue(string fileName, string key, bool value)
		{
			SetStrValue(fileName, key, value.ToString());
		}

		public void SetFloatValue(string fileName, string key, float value)
		{
			SetStrValue(fileName, key, value.ToString(CultureInfo.InvariantCulture));
		}

		private static string GetWholeName(string fileName)
		{
			if (Path.IsPathRooted(fileName)) return fileName;
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
		}

		private static string[] ReadLines(string fileName)
		{
			string wholeName = GetWholeName(fileName);
			if (!File.Exists(wholeName)) return new string[0];
			return File.ReadAllLines(wholeName, Encoding.UTF8);
		}

		/// <summary>
		/// 查找键所在的行，键不区分大小写；找不到返回 -1
		/// </summary>
		private static int FindKey(string[] lines, string key)
		{
			for (int i = 0; i < lines.Length; i++)
			{
				int pos = lines[i].IndexOf('=');
				if (pos > 0 && string.Compare(lines[i].Substring(0, pos).Trim(), key, true) == 0) return i;
			}
			return -1;
		}
	}
}
