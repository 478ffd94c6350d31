using System;

namespace TransData
{
	/// <summary>
	/// 内容翻译数据组件的接口：Office 中的翻译宏放入原文 (Source) 并向 AppHandle 发送消息，
	/// 程序回填译文 (Meaning) 和相似度 (ExInt)
	/// </summary>
	public interface ITransDataCom
	{
		string Source { get; set; }
		string Meaning { get; set; }
		int ExInt { get; set; }
		int AppHandle { get; set; }
	}

	/// <summary>
	/// 内容翻译数据组件。如同只登记一次的 COM 服务器，所有实例共用同一份数据，
	/// 所以宏一侧和程序一侧看到的是同一个 Source/Meaning/ExInt/AppHandle
	/// </summary>
	public class TransDataComClass : ITransDataCom
	{
		static string source = "";
		static string meaning = "";
		static int exInt = 0;
		static int appHandle = 0;
		static int sourceLanguageType = 0;

		public string Source
		{
			get { return source; }
			set { source = value; }
		}

		public string Meaning
		{
			get { return meaning; }
			set { meaning = value; }
		}

		public int ExInt
		{
			get { return exInt; }
			set { exInt = value; }
		}

		public int AppHandle
		{
			get { return appHandle; }
			set { appHandle = value; }
		}

		/// <summary>
		/// 原文语言的分词方式：1 以空格分词，0 不以空格分词
		/// </summary>
		public int SourceLanguageType
		{
			get { return sourceLanguageType; }
			set { sourceLanguageType = value; }
		}
	}
}
