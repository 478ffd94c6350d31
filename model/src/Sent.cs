namespace model
{
	/// <summary>
	/// 句对（记忆库、例句库）
	/// </summary>
	public class Sent
	{
		public int Id = -1;
		public string Source = "";
		public string Meaning = "";
		public string Meaning2 = "";
		public int SourceLanguage = 0;
		public int TargetLanguage = 0;
		public int Domain = 0;
		public string ExString = "";
		public string Remark = "";
		public string CreateDate = "";
		public int UserId = 0;
		public int ModifyUser = 0;
		public int Project = 0;
		/// <summary>相似度 0-100</summary>
		public int Similarity = 0;
		/// <summary>1000 表示来自网络</summary>
		public int VarInt = 0;
		/// <summary>来源库的全名</summary>
		public string VarString = "";
	}
}
