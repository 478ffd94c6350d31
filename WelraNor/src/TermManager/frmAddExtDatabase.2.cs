/*
 * Lets the user pick an existing .tmd term library, rename it, copy it into the application's
 * data\term folder, open it as a term engine and register it in the global engine list.
 * btnSel_Click fills both text boxes from the file dialog. btnOk_Click then validates the input,
 * copies the file (backing up any file it overwrites), builds the engine and restores the backup
 * if loading fails. On success it marks the engine as selected for the matching language
 * direction, raises AddFinished and closes with DialogResult.OK.
 */
using System;
using System.Drawing;	
using System.ComponentModel;
using System.Windows.Forms;
using WelraNor.TermManager;
namespace WelraNor.TermManager
{
	/// <summary>
	/// 添加外部术语库
	/// </summary>
	public class frmAddExtDatabase : System.Windows.Forms.Form
	{
		public delegate void AddHandle(object sender,AddEventArgs e);
		/// <summary>
		/// Raised only at the end of a successful add, after the engine is registered; handlers get
		/// the new engine through AddEventArgs.Engine.
		/// </summary>
		public event AddHandle AddFinished;
		#region 添加成功后传出的参数类
		public class AddEventArgs:EventArgs
		{
			private TermEngine.TermEngine _engine;
			public AddEventArgs(TermEngine.TermEngine engine)
			{
				_engine=engine;
			}
			public TermEngine.TermEngine Engine{get{return _engine;}}
		}
		#endregion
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
				if( components != null )
					components.Dispose();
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
			if(openFileDialog1.ShowDialog()==System.Windows.Forms.DialogResult.OK)
			{
				edtName.Text=openFileDialog1.FileName;
				string oldFullName=openFileDialog1.FileName;
				// Keeps only the part after the last backslash as the suggested name: "C:\a\b.tmd"
				// gives index 4, so Substring(5) is "b.tmd"; with no backslash the index is -1 and
				// the whole string is kept.
				int index=oldFullName.LastIndexOf('\\');
				oldFullName=oldFullName.Substring(index+1);
			    edtNewName.Text=oldFullName;
			}

		}

        private void btnCancel_Click(object sender, System.EventArgs e)
		{
            this.Close();	
		}

        private void btnOk_Click(object sender, System.EventArgs e)
		{
			string fullFileName=edtName.Text.Trim();
			if(fullFileName.Length<1)
			{
				MessageBox.Show("必须选择一个库。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;	
			}
			if(!System.IO.File.Exists(fullFileName))
			{
				MessageBox.Show("库文件不存在,请检查！。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;	
			}
			string fileName=edtNewName.Text.Trim();
			if(fileName.Length<1)
			{
				MessageBox.Show("库名称不能为空,请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;	
			}
			// A name with any dot must end in ".tmd", compared case-insensitively: "my.db" is
			// rejected and "Glossary.TMD" is kept as is, while "glossary" becomes "glossary.tmd".
			if(fileName.IndexOf(".")>-1)	//如果包含后缀
			{
				if(!fileName.ToLower().EndsWith(".tmd"))
				{
					MessageBox.Show("库文件名称后缀必须为\".tmd\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return;	
				}
			}
			else //自动添加词典后缀
			{
				fileName+=".tmd";
			}
			//要求库文件不能在中文通安装目录的data中
			string termPath=Global.CurrentAppPath+"\\data\\term\\";	
			// Directory part including its trailing backslash, e.g. "D:\x\t.tmd" gives "D:\x\". It
			// is compared case-insensitively with termPath, so a file already in the term folder
			// is refused rather than copied onto itself.
			string path=fullFileName.Substring(0,fullFileName.LastIndexOf('\\')+1);
			if(path.ToLower()==termPath.ToLower())
			{
				MessageBox.Show("不能选择该路径下的库文件！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;	
			}
			bool isExisted=false;
			// A name that is already registered needs confirmation; answering No returns before
			// any file is touched.
			if(GlobalEngines.termEngines.GetEngineByName(fileName)!=null)	//新的名称已存在
			{
				if(MessageBox.Show("已存在一个相同名称的库,是否将其覆盖？","提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==System.Windows.Forms.DialogResult.Yes)
				{
					isExisted=true;
				}
				else
				{
					return;
				}

			}
			string backupFile=null;
			try
			{
				// Only when overwriting an existing file is it first copied to a temp file, so a
				// failed load below can put it back.
				if(isExisted&&System.IO.File.Exists(termPath+fileName))
				{
					backupFile=System.IO.Path.GetTempFileName();
					System.IO.File.Copy(termPath+fileName,backupFile,true);
				}
				// Overwrites the target; any copy error is shown and nothing is registered.
				System.IO.File.Copy(fullFileName,termPath+fileName,true);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Hand);
				return;
			}
			//初始化引擎
			TermEngine.TermEngine engine=null;
			Cursor.Current=Cursors.WaitCursor;
			try
			{
				// The finally block restores the cursor even if the constructor throws; such an
				// exception is not caught here.
				engine =new TermEngine.TermEngine(termPath+fileName,false);
			}
			finally
			{
				Cursor.Current=Cursors.Default;
			}
			// If the engine did not initialise, the backed-up file is copied back and the temp
			// file deleted; errors while restoring are ignored.
			if(!engine.IsInited)
			{
				if(backupFile!=null)
				{
					try
					{
						System.IO.File.Copy(backupFile,termPath+fileName,true);
						System.IO.File.Delete(backupFile);
					}
					catch
					{
					}
				}
				MessageBox.Show("增加库失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;	

			}
			if(backupFile!=null)
			{
				try
				{
					System.IO.File.Delete(backupFile);
				}
				catch
				{
				}
			}
			// The old engine with the same name is removed first, so the list never holds two
			// engines under one name.
			if(isExisted)
			{
				GlobalEngines.termEngines.RemoveEngineByName(fileName);
			}
			GlobalEngines.termEngines.AddEngine(engine);
			if(isExisted)
			{
				// Only an overwritten library is reloaded and reindexed.
				Cursor.Current=Cursors.WaitCursor;
				try
				{
					engine.ReLoadEngine();
					engine.MakeIndex();
				}
				finally
				{
					Cursor.Current=Cursors.Default;
				}
			}
			try
			{
				////选择该引擎
				string dbType="Term";
				if(engine.SourceLanguage==Global.SourceLan&&engine.TargetLanguage==Global.TargetLan)
				{
					// The name is appended only if missing; "+ \"\"" turns a null list into "", so
					// the result is then ";name". The list is written to the "Source-Target_Term"
					// setting. The reverse branch does the same for DeWaySelectedTermEngineNames
					// under "Target-Source_Term". Other language pairs change nothing, and errors
					// here are swallowed.
					if(Array.IndexOf((Global.SelectedTermEngineNames+"").Split(';'),engine.Name)<0)
						Global.SelectedTermEngineNames=Global.SelectedTermEngineNames+";"+engine.Name;
					GlobalEngines.termEngines.SelectedEngineNames =Global.SelectedTermEngineNames;
					string dic=Global.SourceLan.ToString()+"-"+Global.TargetLan.ToString()+"_";
					string registryItemName=dic+dbType;
					Global.appEngine.SetSettingValue(registryItemName,Global.SelectedTermEngineNames);
				}
				else if(engine.SourceLanguage==Global.TargetLan&&engine.TargetLanguage==Global.SourceLan)
				{
					if(Array.IndexOf((Global.DeWaySelectedTermEngineNames+"").Split(';'),engine.Name)<0)
						Global.DeWaySelectedTermEngineNames=Global.DeWaySelectedTermEngineNames+";"+engine.Name;

					string dic=Global.TargetLan.ToString()+"-"+Global.SourceLan.ToString()+"_";
					string registryItemName=dic+dbType;
					Global.appEngine.SetSettingValue(registryItemName,Global.DeWaySelectedTermEngineNames);
				
				}
			
			}
			catch
			{
			}
			if(AddFinished!=null)
			{
				// Handlers run before the dialog closes.
				AddFinished(this,new AddEventArgs(engine));
			}
			this.DialogResult=System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
	}
}
