using System;
using model;

namespace WelraNor.DictManager
{
	/// <summary>
	/// 词库管理：列出所选词典的词条，增加、编辑、删除词条，生成反向库，批量导入和导出
	/// </summary>
	public class frmDictManager : frmLibManager
	{
		public frmDictManager() : this("词库", "单词")
		{
		}

		protected frmDictManager(string kindName, string nameColumn) : base(kindName, new string[] { nameColumn, "解释", "专业", "备注" })
		{
		}

		/// <summary>
		/// 打开库窗口选择一个库后打开它（frmDictManagerBegin.SelectFinished）
		/// </summary>
		public static void Open(object sender, frmDictManagerBegin.SelectEventArgs e)
		{
			if (e.Engine == null) return;
			frmDictManager frm = new frmDictManager();
			frm.SetDB(GetDatabase(e.Engine));
			frm.Show();
		}

		/// <summary>
		/// 本地库的引擎
		/// </summary>
		protected virtual DictEngine.DictEngine Engine
		{
			get { return GlobalEngines.dictEngines.GetEngineByName(DB.name); }
		}

		protected override object[] LoadItems()
		{
			if (Global.IsDBmanagerNetVer) return GetNetWords();
			DictEngine.DictEngine engine = this.Engine;
			return engine == null ? null : engine.GetWordsByCondition(Condition);
		}

		protected virtual Word[] GetNetWords()
		{
			return GlobalNetEngines.netDictEngine.GetWordsByCondition(Condition, DB.name);
		}

		protected override string[] GetRow(object item)
		{
			Word w = (Word)item;
			return new string[] { w.Name, w.Meaning, Global.GetDomainNameById(w.Domain), w.Remark };
		}

		protected override bool DeleteItem(object item)
		{
			if (Global.IsDBmanagerNetVer) return DeleteNetWord((Word)item);
			return this.Engine.DeleteWord((Word)item);
		}

		protected virtual bool DeleteNetWord(Word word)
		{
			return GlobalNetEngines.netDictEngine.DeleteWord(word, DB.name);
		}

		protected override void AddItem()
		{
			frmAddWordEx frm = new frmAddWordEx();
			frm.DB = DB;
			frm.AddFinished += new frmAddWordEx.AddHandle(DoFinished);
			frm.ShowDialog();
		}

		protected override void ModifyItem(object item)
		{
			frmModifyWordEx frm = new frmModifyWordEx();
			frm.DB = DB;
			frm.Word = (Word)item;
			frm.ModifyFinished += new frmModifyWordEx.ModifyHandle(DoFinished);
			frm.ShowDialog();
		}

		protected override void CreateDeWayBase()
		{
			frmCreateDeWayBase frm = new frmCreateDeWayBase();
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
			ShowWithLibrary(new frmBatchExportWordBegin(), "Words", GetPageItems<Word>());
		}
	}
}
