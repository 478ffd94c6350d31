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

		public delegate void ImportHandle(object sender, EventArgs e);
		public event ImportHandle ImportFinished;

		public frmBatchImportBegin()
		{
			this.Text = "批量导入向导";
			this.Font = new Font("宋体", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(442, 335);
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
			Button btnOk = new Button();
			btnOk.Text = "下一步";
			btnOk.SetBounds(234, 301, 75, 23);
			btnOk.Click += new EventHandler(this.btnOk_Click);
			Button btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.SetBounds(341, 301, 75, 23);
			btnCancel.Click += delegate { this.Close(); };
			this.Controls.AddRange(new Control[] { gbxType, btnOk, btnCancel });
			dlgImport.Title = "选择导入文件";
		}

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
		/// 打开第 type 种文件的导入窗口
		/// </summary>
		public void Act_BatchImport(int type, string fileName)
		{
			Form frm;
			switch (type)
			{
				case 0:
					frmBatchImportForText fText = new frmBatchImportForText();
					fText.FileName = fileName; fText.DB = DB; fText.SourceLan = SourceLan; fText.TargetLan = TargetLan; fText.Domain = Domain;
					fText.ImportFinished += new frmBatchImportForText.ImportHandle(this.DoImportFinished);
					frm = fText;
					break;
				case 1:
					frmBatchImportForTMX fTmx = new frmBatchImportForTMX();
					fTmx.FileName = fileName; fTmx.DB = DB; fTmx.SourceLan = SourceLan; fTmx.TargetLan = TargetLan; fTmx.Domain = Domain;
					fTmx.ImportFinished += new frmBatchImportForTMX.ImportHandle(this.DoImportFinished);
					frm = fTmx;
					break;
				case 2:
					// 所选记忆库为源库，语言对取向导的语言对
					frmBatchImportForBase fBase = new frmBatchImportForBase();
					fBase.FileName = fileName; fBase.DB = DB; fBase.SourceLan = SourceLan; fBase.TargetLan = TargetLan; fBase.Domain = -1;
					fBase.SourceEngine = new MemEngine.MemEngine(Global.LanguageInfoList, fileName, false);
					fBase.SourceEngineSourceLan = SourceLan;
					fBase.SourceEngineTargetLan = TargetLan;
					fBase.ImportFinished += new frmBatchImportForBase.ImportHandle(this.DoImportFinished);
					frm = fBase;
					break;
				case 3:
					frmBatchImportForCyraren25 f25 = new frmBatchImportForCyraren25();
					f25.FileName = fileName; f25.DB = DB; f25.SourceLan = SourceLan; f25.TargetLan = TargetLan; f25.Domain = Domain;
					f25.ImportFinished += new frmBatchImportForCyraren25.ImportHandle(this.DoImportFinished);
					frm = f25;
					break;
				case 4:
					frmBatchImportForCyraren f35 = new frmBatchImportForCyraren();
					f35.FileName = fileName; f35.DB = DB; f35.SourceLan = SourceLan; f35.TargetLan = TargetLan; f35.Domain = Domain;
					f35.ImportFinished += new frmBatchImportForCyraren.ImportHandle(this.DoImportFinished);
					frm = f35;
					break;
				default:
					frmBatchImportForAlignFile fAlign = new frmBatchImportForAlignFile();
					fAlign.DB = DB; fAlign.SourceLan = SourceLan; fAlign.TargetLan = TargetLan; fAlign.Domain = Domain;
					fAlign.ImportFinished += new frmBatchImportForAlignFile.ImportHandle(this.DoImportFinished);
					frm = fAlign;
					break;
			}
			frm.ShowDialog();
		}

		private void DoImportFinished(object sender, EventArgs e)
		{
			if (ImportFinished != null) ImportFinished(this, EventArgs.Empty);
		}
	}
}
