using System;

namespace WelraNor.MemManager
{
	/// <summary>
	/// 已收录的句子（收集库 collect/colsent.mem）：浏览、删除和导出
	/// </summary>
	public class frmColSentManager : frmMemManager
	{
		private MemEngine.MemEngine colEngine;

		public frmColSentManager()
		{
			colEngine = new MemEngine.MemEngine(Global.LanguageInfoList, GlobalEngines.colEngine.WholeName, false);
			// 句子的增加和编辑窗口写入记忆库，收集库只浏览、删除和导出
			btnAdd.Visible = btnModify.Visible = btnDeWay.Visible = btnImport.Visible = false;
			this.Load += delegate { this.SetDB(GetDatabase(colEngine)); this.Text = "已收录句子"; };
		}

		protected override ColEngine.DbEngine LocalEngine
		{
			get { return colEngine; }
		}

		protected override void ModifyItem(object item)
		{
		}
	}
}
