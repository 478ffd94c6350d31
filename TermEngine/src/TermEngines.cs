namespace TermEngine
{
	/// <summary>
	/// 用户术语库（data/term/*.tmd）
	/// </summary>
	public class TermEngines : DictEngine.DictEngines
	{
		protected override string DataFileExtName{get{return "tmd";}}

		protected override DictEngine.DictEngine NewEngine(string wholeName)
		{
			return new TermEngine(wholeName,true);
		}

		public new TermEngine GetEngineByName(string name)
		{
			return base.GetEngineByName(name) as TermEngine;
		}
	}
}
