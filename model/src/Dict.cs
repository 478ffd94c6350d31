namespace model
{
	/// <summary>
	/// 词条（词典词汇与术语共用，术语的Types为2）
	/// </summary>
	public class Word
	{
		public int Id = -1;
		public string Name = "";
		public string Meaning = "";
		public int Speech = 0;
		public int Domain = 0;
		/// <summary>子领域</summary>
		public string ExString = "";
		public int ExId = 0;
		/// <summary>1 表示缩略语</summary>
		public int ExInt = 0;
		public string CreateDate = "";
		public string ModifyDate = "";
		public int ModifyUser = 0;
		public int SourceLanguage = 0;
		public int TargetLanguage = 0;
		/// <summary>0 系统词典，1 用户词典，2 术语</summary>
		public int Types = 0;
		/// <summary>1000 表示来自网络</summary>
		public int VarInt = 0;
		/// <summary>来源库的全名</summary>
		public string VarString = "";
		public string Remark = "";
		public int UserId = 0;
		public int State = 0;
	}

	/// <summary>
	/// 词条类型，与Word.Types的取值一致
	/// </summary>
	public enum WordTypes
	{
		NoWord = -1,
		UserProgramWord = 1,
		TermWord = 2
	}

	/// <summary>
	/// 语言编号
	/// </summary>
	public enum Lans
	{
		En = 1,
		CnSimple = 2
	}

	/// <summary>
	/// 词典、术语库、记忆库的描述
	/// </summary>
	public class Database
	{
		public string name = "";
		public string Description = "";
		public int SourceLanguage = 0;
		public int TargetLanguage = 0;
		public string createDate = "";
		public string createUser = "";
		public string remark = "";
	}

	/// <summary>
	/// 语种（语种、领域、词性用属性，以便列表框按 name 显示）
	/// </summary>
	public class Language
	{
		public int id { get; set; }
		public string name { get; set; } = "";
	}

	/// <summary>
	/// 语言的分词信息
	/// </summary>
	public class LanguageInfo
	{
		public int Id;
		/// <summary>是否以空格分词</summary>
		public bool IsSpacedLanguage;
		public string WordSplitPatten = "";
	}

	public class Domain
	{
		public int id { get; set; }
		public string name { get; set; } = "";
		public string shortName { get; set; } = "";
	}

	/// <summary>
	/// 词性
	/// </summary>
	public class Speech
	{
		public int id { get; set; }
		public string name { get; set; } = "";
	}
}
