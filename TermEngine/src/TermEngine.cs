namespace TermEngine
{
	/// <summary>
	/// 一个术语库文件（.tmd），格式与词典相同，返回的词条 Types 为 2
	/// </summary>
	public class TermEngine : DictEngine.DictEngine
	{
		public TermEngine(string wholeFileName, bool loadIndex) : base(wholeFileName,loadIndex)
		{
			this.wordTypes = 2;
		}
	}
}
