using System.Collections;

namespace MemEngine
{
	/// <summary>
	/// 用户记忆库（data/mem/*.mem），容器的其余部分与收集库相同
	/// </summary>
	public class MemEngines : ColEngine.ColEngines
	{
		protected override ColEngine.ColEngine NewEngine(ArrayList languageInfos, string wholeName, bool loadIndex, bool loadInfo)
		{
			return new MemEngine(languageInfos,wholeName,loadIndex);
		}

		public new MemEngine GetEngineByName(string engineName)
		{
			return base.GetEngineByName(engineName) as MemEngine;
		}

		public new MemEngine GetEngineByWholeName(string engineName)
		{
			return base.GetEngineByWholeName(engineName) as MemEngine;
		}
	}
}
