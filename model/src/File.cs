namespace model
{
	/// <summary>
	/// 文件传输描述
	/// </summary>
	public class TransFile
	{
		public string name = "";
		/// <summary>1 词典，2 术语库，3 记忆库</summary>
		public int types;
		public string fromUser = "";
		public string toUser = "";
		public int len;
		/// <summary>文件在服务器上的位置</summary>
		public string exString = "";
	}

	/// <summary>
	/// 稿件
	/// </summary>
	public class Document
	{
		public int id;
		public string docName = "";
		public int docSize;
		public string docPosition = "";
		public string docAddUser = "";
		public string docAddDate = "";
		public string userName = "";
		public int projectId;
		public string remark = "";
		public string exInfo = "";
		public string exString = "";
	}
}
