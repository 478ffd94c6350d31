// 替身 (stand-in)：Microsoft Office 及其 PowerTrans 翻译加载宏不能在此运行。本文件代替 office.dll
// (Microsoft.Office.Core)，并提供三个程序共用的“翻译宏”：按段落/句子、单元格逐段交给客户端。
// Stand-in for Microsoft Office core (office.dll) and the PowerTrans add-in macros shared by the
// Word, Excel and PowerPoint stand-ins. It is not Office.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Core
{
	public enum MsoTriState
	{
		msoFalse = 0,
		msoTrue = -1
	}

	/// <summary>
	/// 文档中可翻译的一段：读出原文，写入译文
	/// </summary>
	internal class TransSegment
	{
		public string Text;
		public Action<string> SetText;
	}

	/// <summary>
	/// 段落中的句子：按句末标点切分，写回时整段重组
	/// </summary>
	internal static class Sentences
	{
		static readonly Regex End = new Regex(@"(?<=[.!?])\s+|(?<=[。！？])\s*");

		/// <summary>
		/// 把一个段落的文本切成句子加入 list；write 接收重组后的整段文本
		/// </summary>
		public static void Add(List<TransSegment> list, string text, Action<string> write)
		{
			// parts 交替保存句子和句间空白，改写一句后按原样拼回
			List<string> parts = new List<string>();
			int last = 0;
			foreach (Match m in End.Matches(text))
			{
				if (m.Index + m.Length >= text.Length) break;
				parts.Add(text.Substring(last, m.Index - last));
				parts.Add(m.Value);
				last = m.Index + m.Length;
			}
			parts.Add(text.Substring(last));
			for (int i = 0; i < parts.Count; i += 2)
			{
				if (parts[i].Trim().Length < 1) continue;
				int n = i;
				list.Add(new TransSegment { Text = parts[i], SetText = s => { parts[n] = s; write(string.Concat(parts)); } });
			}
		}
	}

	/// <summary>
	/// PowerTrans 加载宏：通过 TransData 组件 (Source/Meaning/AppHandle) 把文档逐段交给客户端，
	/// 每段向 AppHandle 发送 GETSOURCE(1025)，结束时发送 SOURCEEND(11023)
	/// </summary>
	internal class TransMacros
	{
		const int GETSOURCE = 1024 + 1;
		const int SOURCEEND = 1024 + 9999;

		static object transData = null;
		readonly Func<List<TransSegment>> load;
		List<TransSegment> segments = null;
		int pos = 0;
		bool running = false;

		/// <param name="load">读出当前文档的全部段</param>
		public TransMacros(Func<List<TransSegment>> load)
		{
			this.load = load;
		}

		public void Run(string macro)
		{
			switch (macro)
			{
				case "Trans_InitApp":
					TransData();
					break;
				case "Trans_GoToStart":
				case "AutoTrans_GoToStart":
					segments = load();
					pos = 0;
					break;
				case "Trans_GetSource":
					if (segments == null) segments = load();
					running = true;
					Post();
					break;
				case "Trans_GetNextSource":
					if (!running) break;
					pos++;
					Post();
					break;
				case "Trans_SetMeaning":
					if (segments != null && pos < segments.Count)
					{
						string meaning = (string)Property("Meaning");
						segments[pos].SetText(meaning);
					}
					break;
				case "Trans_Stop":
					running = false;
					break;
				case "Trans_LockTransTag":
				case "Trans_UnLockTransTag":
					// 替身没有翻译标记的保护，加锁解锁都无事可做
					break;
				default:
					throw new COMException("找不到宏: " + macro);
			}
		}

		void Post()
		{
			int handle = (int)Property("AppHandle");
			if (pos < segments.Count)
			{
				Property("Source", segments[pos].Text);
				com.OsApi.PostMessage(handle, GETSOURCE, 0, 0);
			}
			else
			{
				running = false;
				com.OsApi.PostMessage(handle, SOURCEEND, 0, 0);
			}
		}

		/// <summary>
		/// 相当于宏中的 CreateObject("TransData.TransDataCom")：在已载入的程序集中找已登记的组件类
		/// </summary>
		static object TransData()
		{
			if (transData != null) return transData;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType("TransData.TransDataComClass");
				if (t != null) return transData = Activator.CreateInstance(t);
			}
			throw new COMException("TransData 组件没有注册");
		}

		static object Property(string name)
		{
			object o = TransData();
			return o.GetType().GetProperty(name).GetValue(o, null);
		}

		static void Property(string name, object value)
		{
			object o = TransData();
			o.GetType().GetProperty(name).SetValue(o, value, null);
		}
	}
}
