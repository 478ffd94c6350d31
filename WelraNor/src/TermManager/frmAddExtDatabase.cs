/*
 * Imports an existing term database (.tmd) file into the application's data/term folder under a
 * chosen name, loads it as a term engine and registers it globally. The browse button fills in
 * both the source path and a default name. OK then validates the input, copies the file, loads it,
 * and updates the saved engine selection for the matching language direction. When it replaces a
 * file of the same name, it backs that file up to a temporary file and restores it if the new
 * engine fails to initialise. AddFinished subscribers receive the new engine before the dialog
 * closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
namespace WelraNor.TermManager
{
	public class frmAddExtDatabase : System.Windows.Forms.Form
	{
		/// <summary>
		/// Carries the newly loaded engine to AddFinished subscribers.
		/// </summary>
		public class AddEventArgs:EventArgs
		{
			private TermEngine.TermEngine _engine;
	
			public  AddEventArgs(TermEngine.TermEngine engine)
			{
				this._engine = engine;
			}
    
			public TermEngine.TermEngine Engine
			{
				get{return this._engine;}
			}
		}
		public delegate void AddHandle(object sender, AddEventArgs e);
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.Label lblNewName;
		private System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.Label lnlName;
		private System.Windows.Forms.TextBox edtNewName;
		private System.Windows.Forms.Button btnSel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label lblNote;
		public event AddHandle AddFinished;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAddExtDatabase()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.gbxMain = new System.Windows.Forms.GroupBox();
			this.btnSel = new System.Windows.Forms.Button();
			this.edtNewName = new System.Windows.Forms.TextBox();
			this.lblNewName = new System.Windows.Forms.Label();
			this.edtName = new System.Windows.Forms.TextBox();
			this.lnlName = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.lblNote = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			this.gbxMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblNote);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Controls.Add(this.gbxMain);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(402, 191);
			this.pnlMain.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(309, 149);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(209, 149);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// gbxMain
			// 
			this.gbxMain.Controls.Add(this.btnSel);
			this.gbxMain.Controls.Add(this.edtNewName);
			this.gbxMain.Controls.Add(this.lblNewName);
			this.gbxMain.Controls.Add(this.edtName);
			this.gbxMain.Controls.Add(this.lnlName);
			this.gbxMain.Location = new System.Drawing.Point(18, 16);
			this.gbxMain.Name = "gbxMain";
			this.gbxMain.Size = new System.Drawing.Size(366, 117);
			this.gbxMain.TabIndex = 2;
			this.gbxMain.TabStop = false;
			this.gbxMain.Text = "选择";
			// 
			// btnSel
			// 
			this.btnSel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSel.Location = new System.Drawing.Point(306, 34);
			this.btnSel.Name = "btnSel";
			this.btnSel.Size = new System.Drawing.Size(48, 23);
			this.btnSel.TabIndex = 6;
			this.btnSel.Text = "浏览";
			this.btnSel.Click += new System.EventHandler(this.btnSel_Click);
			// 
			// edtNewName
			// 
			this.edtNewName.Location = new System.Drawing.Point(72, 77);
			this.edtNewName.MaxLength = 100;
			this.edtNewName.Name = "edtNewName";
			this.edtNewName.Size = new System.Drawing.Size(224, 21);
			this.edtNewName.TabIndex = 5;
			this.edtNewName.Text = "";
			// 
			// lblNewName
			// 
			this.lblNewName.AutoSize = true;
			this.lblNewName.Location = new System.Drawing.Point(26, 78);
			this.lblNewName.Name = "lblNewName";
			this.lblNewName.Size = new System.Drawing.Size(42, 17);
			this.lblNewName.TabIndex = 4;
			this.lblNewName.Text = "重命名";
			this.lblNewName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtName
			// 
			this.edtName.Location = new System.Drawing.Point(72, 35);
			this.edtName.MaxLength = 100;
			this.edtName.Name = "edtName";
			this.edtName.Size = new System.Drawing.Size(224, 21);
			this.edtName.TabIndex = 3;
			this.edtName.Text = "";
			// 
			// lnlName
			// 
			this.lnlName.AutoSize = true;
			this.lnlName.Location = new System.Drawing.Point(26, 37);
			this.lnlName.Name = "lnlName";
			this.lnlName.Size = new System.Drawing.Size(42, 17);
			this.lnlName.TabIndex = 2;
			this.lnlName.Text = "库文件";
			this.lnlName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "tmd";
			this.openFileDialog1.Filter = "术语库文件(*.tmd)|*.tmd";
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Location = new System.Drawing.Point(43, 153);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(140, 17);
			this.lblNote.TabIndex = 7;
			this.lblNote.Text = "添加一个已存在的外部库";
			// 
			// frmAddExtDatabase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(402, 191);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddExtDatabase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "增加库";
			this.TopMost = true;
			this.pnlMain.ResumeLayout(false);
			this.gbxMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnSel_Click(object sender, System.EventArgs e)
		{
			if( this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				this.edtName.Text = this.openFileDialog1.FileName;
				string s = this.openFileDialog1.FileName;
				// LastIndexOfAny returns -1 when there is no separator, so Substring(0) keeps the
				// whole name; for "C:\\dict\\law.tmd" the suggested name becomes "law.tmd".
				int i = s.LastIndexOfAny(new char[] { '\\', '/' });
				s = s.Substring(i+1);
				this.edtNewName.Text = s;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string sFile = this.edtName.Text.Trim();
			if(sFile.Length <1)
			{
				MessageBox.Show("必须选择一个库。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(!File.Exists(sFile))
			{
				MessageBox.Show("库文件不存在,请检查！。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			string newName=this.edtNewName.Text.Trim();
			if(newName.Length<1)
			{
				MessageBox.Show("库名称不能为空,请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// A name with a dot must end in ".tmd", ignoring case: "glossary" becomes
			// "glossary.tmd", while "glossary.txt" or "a.b" is rejected.
			if(newName.IndexOf(".")>-1)
			{
				if(!newName.ToLower().EndsWith(".tmd"))
				{
					MessageBox.Show("库文件名称后缀必须为\".tmd\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			else
			{
				newName+=".tmd";
			}
			string basePath = Global.CurrentAppPath+"/data/term/";
			// orgPath keeps the trailing separator so that it lines up with basePath, which ends
			// in "/". Files already in the data folder are refused, so a library is never copied
			// onto its own location.
			string orgPath = sFile.Substring(0,sFile.LastIndexOfAny(new char[] { '\\', '/' })+1);
			if(orgPath.ToLower() == basePath.ToLower())
			{
				MessageBox.Show("不能选择该路径下的库文件！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			bool overwrite = false;
			// A name clash with a registered engine needs confirmation. The overwrite flag then
			// drives the backup below and the later remove-then-add.
			if(GlobalEngines.termEngines.GetEngineByName(newName)!=null)
			{
				if(MessageBox.Show("已存在一个相同名称的库,是否将其覆盖？","提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes)
				{
					return;
				}
				overwrite = true;
			}
			string backup = null;
			try
			{
				if(overwrite && File.Exists(basePath+newName))
				{
					// The current file is copied to a temp file so it can be put back if the
					// replacement fails to initialise.
					backup = Path.GetTempFileName();
					File.Copy(basePath+newName,backup,true);
				}
				File.Copy(sFile,basePath+newName,true);
			}
			catch(System.Exception e1)
			{
				MessageBox.Show(e1.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			TermEngine.TermEngine engine = null;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				engine = new TermEngine.TermEngine(basePath+newName, false);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// On a failed load the backup is restored and deleted, with errors ignored. The engine
			// list is not touched in this case.
			if(!engine.IsInited)
			{
				if(backup!=null)
				{
					try
					{
						File.Copy(backup,basePath+newName,true);
						File.Delete(backup);
					}
					catch
					{}
				}
				MessageBox.Show("增加库失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(backup!=null)
			{
				try
				{
					File.Delete(backup);
				}
				catch
				{}
			}
			// The old engine is removed first, so only one engine with this name stays registered.
			// The replacement is then reloaded and reindexed.
			if(overwrite)
			{
				GlobalEngines.termEngines.RemoveEngineByName(newName);
			}
			GlobalEngines.termEngines.AddEngine(engine);
			if(overwrite)
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					engine.ReLoadEngine();
					engine.MakeIndex();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			try
			{
				string sTermKey = "Term";
				string sPrefix, sKey;
				// Selected names are kept as one ";"-joined string. Wrapping both the list and the
				// name in ";" matches whole names only, so "ab" is not found in "x;abc". Each
				// direction is saved under a "<source>-<target>_Term" settings key. Setting errors
				// are swallowed, so the add still counts as finished.
				if(engine.SourceLanguage == Global.SourceLan && engine.TargetLanguage == Global.TargetLan)
				{
					if((";"+Global.SelectedTermEngineNames+";").IndexOf(";"+engine.Name+";")<0)
						Global.SelectedTermEngineNames += ";"+engine.Name;
					GlobalEngines.termEngines.SelectedEngineNames=Global.SelectedTermEngineNames;
					sPrefix = Global.SourceLan.ToString()+"-"+Global.TargetLan.ToString()+"_";
					sKey = sPrefix+sTermKey;
					Global.appEngine.SetSettingValue(sKey,Global.SelectedTermEngineNames);
				}
				else if(engine.SourceLanguage == Global.TargetLan && engine.TargetLanguage == Global.SourceLan)
				{
					if((";"+Global.DeWaySelectedTermEngineNames+";").IndexOf(";"+engine.Name+";")<0)
						Global.DeWaySelectedTermEngineNames += ";"+engine.Name;
					sPrefix = Global.TargetLan.ToString()+"-"+Global.SourceLan.ToString()+"_";
					sKey = sPrefix+sTermKey;
					Global.appEngine.SetSettingValue(sKey,Global.DeWaySelectedTermEngineNames);
				}
			}
			catch
			{}
			if(AddFinished!=null)
			{
				AddFinished.Invoke(this,new AddEventArgs(engine));
			}
			this.DialogResult = DialogResult.OK;
			this.Close();


		}
	}
}
