using System;
using model;

namespace WelraNor.DictManager
{
	/// <summary>
	/// 词库管理：列出所选词典的词条，增加、编辑、删除词条，生成反向库，批量导入和导出
	/// </summary>
	public class frmDictManager : frmLibManager
	{
		public frmDictManager() : this("词库", "单词", typeof(frmAddWordEx), typeof(frmModifyWordEx), typeof(frmCreateDeWayBase), typeof(frmBatchImportBegin), typeof(frmBatchExportWordBegin))
		{
		}

		protected frmDictManager(string kindName, string nameColumn, params Type[] forms) : base(kindName, new string[] { nameColumn, "解释", "专业", "备注" }, typeof(Word), forms)
		{
		}

		protected override ColEngine.DbEngine LocalEngine
		{
			get { return GlobalEngines.dictEngines.GetEngineByName(DB.name); }
		}

		protected override object[] LoadItems()
		{
			if (Global.IsDBmanagerNetVer) return GetNetWords();
			DictEngine.DictEngine engine = (DictEngine.DictEngine)this.LocalEngine;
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
			return ((DictEngine.DictEngine)this.LocalEngine).DeleteWord((Word)item);
		}

		protected virtual bool DeleteNetWord(Word word)
		{
			return GlobalNetEngines.netDictEngine.DeleteWord(word, DB.name);
		}

		/// <summary>
		/// 打开库窗口选择一个库后打开它（frmDictManagerBegin.SelectFinished）
		/// </summary>
		public static void Open(object sender, frmDictManagerBegin.SelectEventArgs e)
		{
			ShowLibrary(new frmDictManager(), e.Engine);
		}
	}
}
