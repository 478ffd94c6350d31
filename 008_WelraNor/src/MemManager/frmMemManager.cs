using System;
using model;

namespace WelraNor.MemManager
{
	/// <summary>
	/// 记忆库管理：列出所选记忆库的句子，增加、编辑、删除句子，生成反向库，批量导入和导出
	/// </summary>
	public class frmMemManager : frmLibManager
	{
		public frmMemManager() : base("记忆库", new string[] { "原文", "译文", "专业", "备注" })
		{
		}

		/// <summary>
		/// 打开库窗口选择一个库后打开它（frmMemManagerBegin.SelectFinished）
		/// </summary>
		public static void Open(object sender, frmMemManagerBegin.SelectEventArgs e)
		{
			if (e.Engine == null) return;
			frmMemManager frm = new frmMemManager();
			frm.SetDB(GetDatabase(e.Engine));
			frm.Show();
		}

		/// <summary>
		/// 本地库的引擎
		/// </summary>
		protected virtual MemEngine.MemEngine Engine
		{
			get { return GlobalEngines.memEngines.GetEngineByName(DB.name); }
		}

		protected override object[] LoadItems()
		{
			if (Global.IsDBmanagerNetVer) return GlobalNetEngines.netSentEngine.GetSentsByCondition(Condition, DB.name);
			MemEngine.MemEngine engine = this.Engine;
			return engine == null ? null : engine.GetSentsByCondition(Condition);
		}

		protected override string[] GetRow(object item)
		{
			Sent s = (Sent)item;
			return new string[] { s.Source, s.Meaning, Global.GetDomainNameById(s.Domain), s.Remark };
		}

		protected override bool DeleteItem(object item)
		{
			if (Global.IsDBmanagerNetVer) return GlobalNetEngines.netSentEngine.DeleteSent((Sent)item, DB.name);
			return this.Engine.DeleteSent((Sent)item);
		}

		protected override void AddItem()
		{
			frmAddSentEx frm = new frmAddSentEx();
			frm.DB = DB;
			frm.AddFinished += new frmAddSentEx.AddHandle(DoFinished);
			frm.ShowDialog();
		}

		protected override void ModifyItem(object item)
		{
			frmModifySentEx frm = new frmModifySentEx();
			frm.DB = DB;
			frm.Sent = (Sent)item;
			frm.ModifyFinished += new frmModifySentEx.ModifyHandle(DoFinished);
			frm.ShowDialog();
		}

		protected override void CreateDeWayBase()
		{
			WelraNor.MemMamager.frmCreateDeWayBase frm = new WelraNor.MemMamager.frmCreateDeWayBase();
			frm.Engine = this.Engine;
			if (frm.Engine != null) frm.ShowDialog();
		}

		protected override void BatchImport()
		{
			frmBatchImportBegin frm = new frmBatchImportBegin();
			frm.Engine = this.Engine;
			frm.ImportFinished += new frmBatchImportBegin.ImportHandle(DoFinished);
			ShowWithLibrary(frm, null, null);
		}

		protected override void BatchExport()
		{
			ShowWithLibrary(new frmBatchExportBegin(), "Sents", GetPageItems<Sent>());
		}
	}
}
