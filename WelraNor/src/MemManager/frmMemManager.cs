using System;
using model;

namespace WelraNor.MemManager
{
	/// <summary>
	/// 记忆库管理：列出所选记忆库的句子，增加、编辑、删除句子，生成反向库，批量导入和导出
	/// </summary>
	public class frmMemManager : frmLibManager
	{
		public frmMemManager() : base("记忆库", new string[] { "原文", "译文", "专业", "备注" }, typeof(Sent),
			typeof(frmAddSentEx), typeof(frmModifySentEx), typeof(WelraNor.MemMamager.frmCreateDeWayBase), typeof(frmBatchImportBegin), typeof(frmBatchExportBegin))
		{
		}

		protected override ColEngine.DbEngine LocalEngine
		{
			get { return GlobalEngines.memEngines.GetEngineByName(DB.name); }
		}

		protected override object[] LoadItems()
		{
			if (Global.IsDBmanagerNetVer) return GlobalNetEngines.netSentEngine.GetSentsByCondition(Condition, DB.name);
			MemEngine.MemEngine engine = (MemEngine.MemEngine)this.LocalEngine;
			return engine == null ? null : engine.GetSentsByCondition(Condition);
		}

		protected override string[] GetRow(object item)
		{
			Sent s = (Sent)item;
			// 收录的句子只有初译文(Meaning2)时显示初译文
			return new string[] { s.Source, s.Meaning.Length > 0 ? s.Meaning : s.Meaning2, Global.GetDomainNameById(s.Domain), s.Remark };
		}

		protected override bool DeleteItem(object item)
		{
			if (Global.IsDBmanagerNetVer) return GlobalNetEngines.netSentEngine.DeleteSent((Sent)item, DB.name);
			return ((MemEngine.MemEngine)this.LocalEngine).DeleteSent((Sent)item);
		}

		/// <summary>
		/// 打开库窗口选择一个库后打开它（frmMemManagerBegin.SelectFinished）
		/// </summary>
		public static void Open(object sender, frmMemManagerBegin.SelectEventArgs e)
		{
			ShowLibrary(new frmMemManager(), e.Engine);
		}
	}
}
