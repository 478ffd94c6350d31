namespace MsgLogEngine
{
	/// <summary>
	/// 消息记录引擎：用户的历史消息保存在消息目录下的 {用户名}msglog.dat（由 msg/msglog.dat 复制来的库文件，表 data 存消息）
	/// </summary>
	public class MsgLogEngine : ColEngine.DbEngine
	{
		private static readonly string[] Columns = { "fromUser", "fromUserName", "toUser", "toUserName", "content", "createDate", "types", "state", "exInt", "exString", "varInt", "varString" };

		/// <param name="path">消息记录目录</param>
		/// <param name="file">消息记录文件名</param>
		public MsgLogEngine(string path, string file) : base(System.IO.Path.Combine(path, file), "createDate")
		{
		}

		/// <summary>
		/// 记下一条消息，返回它的编号，失败返回 -1
		/// </summary>
		public int AddMessageLog(model.MessageLog msgLog)
		{
			return Insert(Columns, msgLog);
		}

		/// <summary>
		/// 与某人（发出或收到）的全部消息，按记录顺序
		/// </summary>
		public model.MessageLog[] GetMessageLogs(string userName)
		{
			return SelectItems<model.MessageLog>(Columns, "fromUser=@p0 or toUser=@p0", -1, userName);
		}
	}
}
