using System;
using model;

namespace WelraNor.TermManager
{
	/// <summary>
	/// 术语管理：术语库的条目与词典相同，打开术语的增加、编辑、反向库、导入和导出窗口
	/// </summary>
	public class frmTermManager : WelraNor.DictManager.frmDictManager
	{
		public frmTermManager() : base("术语库", "术语", typeof(frmAddTermEx), typeof(frmModifyTermEx), typeof(WelraNor.TermMamager.frmCreateDeWayBase), typeof(frmBatchImportBegin), typeof(frmBatchExportBegin))
		{
		}

		protected override ColEngine.DbEngine LocalEngine
		{
			get { return GlobalEngines.termEngines.GetEngineByName(DB.name); }
		}

		protected override Word[] GetNetWords()
		{
			return GlobalNetEngines.netDictEngine.GetTermsByCondition(Condition, DB.name);
		}

		protected override bool DeleteNetWord(Word word)
		{
			return GlobalNetEngines.netDictEngine.DeleteTerm(word, DB.name);
		}

		/// <summary>
		/// 打开库窗口选择一个库后打开它（frmTermManagerBegin.SelectFinished）
		/// </summary>
		public static void Open(object sender, frmTermManagerBegin.SelectEventArgs e)
		{
			ShowLibrary(new frmTermManager(), e.Engine);
		}
	}
}
