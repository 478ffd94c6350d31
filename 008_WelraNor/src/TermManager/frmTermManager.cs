using System;
using model;

namespace WelraNor.TermManager
{
	/// <summary>
	/// 术语管理：术语库的条目与词典相同，打开术语的增加、编辑、反向库、导入和导出窗口
	/// </summary>
	public class frmTermManager : WelraNor.DictManager.frmDictManager
	{
		public frmTermManager() : base("术语库", "术语")
		{
		}

		/// <summary>
		/// 打开库窗口选择一个库后打开它（frmTermManagerBegin.SelectFinished）
		/// </summary>
		public static void Open(object sender, frmTermManagerBegin.SelectEventArgs e)
		{
			if (e.Engine == null) return;
			frmTermManager frm = new frmTermManager();
			frm.SetDB(GetDatabase(e.Engine));
			frm.Show();
		}

		protected override DictEngine.DictEngine Engine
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

		protected override void AddItem()
		{
			frmAddTermEx frm = new frmAddTermEx();
			frm.DB = DB;
			frm.AddFinished += new frmAddTermEx.AddHandle(DoFinished);
			frm.ShowDialog();
		}

		protected override void ModifyItem(object item)
		{
			frmModifyTermEx frm = new frmModifyTermEx();
			frm.DB = DB;
			frm.Word = (Word)item;
			frm.ModifyFinished += new frmModifyTermEx.ModifyHandle(DoFinished);
			frm.ShowDialog();
		}

		protected override void CreateDeWayBase()
		{
			WelraNor.TermMamager.frmCreateDeWayBase frm = new WelraNor.TermMamager.frmCreateDeWayBase();
			frm.Engine = (TermEngine.TermEngine)this.Engine;
			if (frm.Engine != null) frm.ShowDialog();
		}

		protected override void BatchImport()
		{
			frmBatchImportBegin frm = new frmBatchImportBegin();
			frm.Engine = (TermEngine.TermEngine)this.Engine;
			frm.ImportFinished += new frmBatchImportBegin.ImportHandle(DoFinished);
			ShowWithLibrary(frm, null, null);
		}

		protected override void BatchExport()
		{
			ShowWithLibrary(new frmBatchExportBegin(), "Words", GetPageItems<Word>());
		}
	}
}
