using System;

namespace WelraNor.TermManager
{
	/// <summary>
	/// 从Yaxin2.5库文件(.saw)导入术语：与导入词典的窗口相同，写入术语库
	/// </summary>
	public class frmBatchImportForCyraren25 : WelraNor.DictManager.frmBatchImportWordForCyraren25
	{
		protected override WelraNor.DictManager.frmBatchImportProgress NewProgressForm()
		{
			return new frmBatchImportProgress();
		}
	}
}
