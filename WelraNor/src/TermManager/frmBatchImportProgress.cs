using System;

namespace WelraNor.TermManager
{
	/// <summary>
	/// 批量导入术语的进度窗口：与词典的相同，写入术语库
	/// </summary>
	public class frmBatchImportProgress : WelraNor.DictManager.frmBatchImportProgress
	{
		protected override DictEngine.DictEngine GetEngine(string name)
		{
			return GlobalEngines.termEngines.GetEngineByName(name);
		}

		protected override void AddNetWord(model.Word w,string dbName)
		{
			GlobalNetEngines.netDictEngine.AddTerm(w,dbName);
		}
	}
}
