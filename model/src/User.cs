namespace model
{
	public class User
	{
		public int id;
		public string name = "";
		public string trueName = "";
		public string email = "";
		/// <summary>0 普通用户，1 特权用户</summary>
		public int types;
		/// <summary>列表框显示的名称（DisplayMember "TrueName"）</summary>
		public string TrueName { get { return trueName; } }
	}

	public class Right
	{
		public string rightCode = "";
		/// <summary>1 表示有此权限</summary>
		public int rightValue;
	}

	public class Company
	{
	}

	public class Message
	{
		public int id;
		public string fromUser = "";
		public string toUser = "";
		public string content = "";
		public string createDate = "";
		public int types;
		public int state;
		public int exInt;
		public string exString = "";
		public int varInt;
		public string varString = "";
	}

	public class MessageLog
	{
		public int id;
		public string fromUser = "";
		public string fromUserName = "";
		public string toUser = "";
		public string toUserName = "";
		public string content = "";
		public string createDate = "";
		public int types;
		public int state;
		public int exInt;
		public string exString = "";
		public int varInt;
		public string varString = "";
	}

	public class Log
	{
	}
}
