namespace MsgLogEngine
{
	/// <summary>
	/// 消息记录引擎：用户的历史消息保存在消息目录下的 {用户名}msglog.dat
	/// </summary>
	public class MsgLogEngine
	{
		private string _fileName = "";	//消息记录文件全名

		/// <param name="path">消息记录目录</param>
		/// <param name="file">消息记录文件名</param>
		public MsgLogEngine(string path, string file)
		{
			_fileName = System.IO.Path.Combine(path, file);
		}
	}
}
