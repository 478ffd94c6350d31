using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor.MemManager
{
	/// <summary>
	/// 向导：批量导入句子到记忆库。选择文件类型和文件，再打开相应的导入窗口
	/// </summary>
	public class frmBatchImportBegin : System.Windows.Forms.Form
	{
		//参数
		public MemEngine.MemEngine Engine = null;
		public model.Database DB = null;
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;

		/// <summary>
		/// 文件类型：文本、TMX、记忆库、Yaxin2.5、Yaxin3.5、对齐文件；对齐文件在导入窗口中选择两个文件
		/// </summary>
		private static readonly string[] FileTypes = { "文本文件(*.txt)", "TMX文件(*.tmx)", "记忆库文件(*.mem)", "Cyraren2.5库文件(*.rf0)", "Cyraren3.5库文件(*.yxa)", "对齐文件(两个*.txt)" };
		private static readonly string[] Filters = { "Text文件(*.txt)|*.txt", "TMX文件(*.tmx)|*.tmx", "记忆库文件(*.mem)|*.mem", "Cyraren2.5库文件(*.rf0)|*.rf0", "Cyraren3.5库文件(*.yxa)|*.yxa", null };
		private RadioButton[] rbtnTypes = new RadioButton[FileTypes.Length];
		private OpenFileDialog dlgImport = new OpenFileDialog();

		public frmBatchImportBegin()
		{
			frmLibManager.InitDialog(this, "批量导入向导", new Size(442, 335));
			GroupBox gbxType = new GroupBox();
			gbxType.Text = "选择导入文件类型";
			gbxType.SetBounds(22, 21, 394, 267);
			for (int i = 0; i < FileTypes.Length; i++)
			{
				rbtnTypes[i] = new RadioButton();
				rbtnTypes[i].Text = FileTypes[i];
				rbtnTypes[i].SetBounds(41, 26 + i * 40, 250, 24);
				gbxType.Controls.Add(rbtnTypes[i]);
			}
			rbtnTypes[0].Checked = true;
			frmLibManager.AddOkCancel(this, "下一步", new Point(234, 301), new EventHandler(this.btnOk_Click));
			this.Controls.Add(gbxType);
			dlgImport.Title = "选择导入文件";
		}

		public delegate void ImportHandle(object sender, EventArgs e);
		public event ImportHandle ImportFinished;

		private void btnOk_Click(object sender, EventArgs e)
		{
			// 网络版须有导入的权限(9004)，admin 用户有全部权限
			if (Global.IsDBmanagerNetVer && Global.UserName.ToLower() != "admin" && !GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9004"))
			{
				MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			int type = Array.FindIndex(rbtnTypes, delegate(RadioButton r) { return r.Checked; });
			string fileName = "";
			if (Filters[type] != null)
			{
				dlgImport.Filter = Filters[type] + "|所有文件(*.*)|*.*";
				if (dlgImport.ShowDialog() != DialogResult.OK) return;
				fileName = dlgImport.FileName;
			}
			this.Hide();
			this.Close();
			this.Act_BatchImport(type, fileName);
		}

		/// <summary>
		/// 各种文件的导入窗口，次序同 FileTypes
		/// </summary>
		private static readonly Type[] ImportForms = { typeof(frmBatchImportForText), typeof(frmBatchImportForTMX), typeof(frmBatchImportForBase), typeof(frmBatchImportForCyraren25), typeof(frmBatchImportForCyraren), typeof(frmBatchImportForAlignFile) };

		/// <summary>
		/// 打开第 type 种文件的导入窗口
		/// </summary>
		public void Act_BatchImport(int type, string fileName)
		{
			Form frm = (Form)Activator.CreateInstance(ImportForms[type]);
			frmLibManager.SetFields(frm, "FileName", fileName, "DB", DB, "SourceLan", SourceLan, "TargetLan", TargetLan, "Domain", Domain);
			if (type == 2)
			{
				// 所选记忆库为源库，语言对取向导的语言对
				frmLibManager.SetFields(frm, "SourceEngine", new MemEngine.MemEngine(Global.LanguageInfoList, fileName, false), "SourceEngineSourceLan", SourceLan, "SourceEngineTargetLan", TargetLan, "Domain", -1);
			}
			frmLibManager.OnFinished(frm, new EventHandler(this.DoImportFinished));
			frm.ShowDialog();
			frm.Dispose();
		}

		private void DoImportFinished(object sender, EventArgs e)
		{
			if (ImportFinished != null) ImportFinished(this, EventArgs.Empty);
		}
	}
}
