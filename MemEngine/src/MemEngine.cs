using System.Collections;

namespace MemEngine
{
	/// <summary>
	/// 一个记忆库文件（.mem），格式与收集库相同
	/// </summary>
	public class MemEngine : ColEngine.ColEngine
	{
		public MemEngine(ArrayList languageInfos, string wholeFileName, bool loadIndex) : base(languageInfos,wholeFileName,loadIndex,true)
		{
		}

		public model.Sent[] GetSentsByCondition(string sqlWhere)
		{
			return this.SelectSents(sqlWhere,-1);
		}

		public model.Sent[] GetTopSentsByCondition(string sqlWhere, int top)
		{
			return this.SelectSents(sqlWhere,top);
		}
	}
}
