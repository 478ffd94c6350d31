/*
 * Collects a name, source and target language and a description, then creates a memory database
 * when OK is pressed. On load, both language lists are filled from the global language table, and
 * the current working pair is preselected. In the local setup, the template is copied into the
 * data folder and opened as a new engine. The engine is stamped with the form values and added to
 * the shared engine list. In the networked setup, the user's right is checked first and the server
 * creates the record. AddFinished subscribers get the Database only after creation succeeds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using model;
using WelteTia;
using MemEngine;

namespace WelraNor.MemManager
{
	public class frmAddDatabase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox edtDesc;
		private System.Windows.Forms.ComboBox cbxTargetLan;
		private System.Windows.Forms.ComboBox cbxSourceLan;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.Label lnlName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Starts as the global table; SetLanguages replaces it with whatever list it was given.
		/// </summary>
		public Language[] Languages=Global.Languages;
		public class AddEventArgs:EventArgs
		{
			private Database _db;
			public AddEventArgs(Database db)
			{
				_db=db;
			}
			public Database DB
			{
				get {return _db;}
			}
		}
		public delegate void AddHandle(object sender,AddEventArgs e);
        private AddHandle addFinishedHandler = null;

        /// <summary>
        /// Handlers are added and removed under a lock on the form, so subscribing from another
        /// thread cannot lose a handler.
        /// </summary>
        public event AddHandle AddFinished
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.addFinishedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.addFinishedHandler -= value;
            }
        }


		public frmAddDatabase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
    
		
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.gbxMain = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.edtDesc = new System.Windows.Forms.TextBox();
			this.cbxTargetLan = new System.Windows.Forms.ComboBox();
			this.cbxSourceLan = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.edtName = new System.Windows.Forms.TextBox();
			this.lnlName = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			this.gbxMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Controls.Add(this.gbxMain);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(376, 269);
			this.pnlMain.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(273, 231);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(167, 231);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// gbxMain
			// 
			this.gbxMain.Controls.Add(this.label3);
			this.gbxMain.Controls.Add(this.edtDesc);
			this.gbxMain.Controls.Add(this.cbxTargetLan);
			this.gbxMain.Controls.Add(this.cbxSourceLan);
			this.gbxMain.Controls.Add(this.label2);
			this.gbxMain.Controls.Add(this.label1);
			this.gbxMain.Controls.Add(this.edtName);
			this.gbxMain.Controls.Add(this.lnlName);
			this.gbxMain.Location = new System.Drawing.Point(21, 11);
			this.gbxMain.Name = "gbxMain";
			this.gbxMain.Size = new System.Drawing.Size(336, 205);
			this.gbxMain.TabIndex = 0;
			this.gbxMain.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(41, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(42, 17);
			this.label3.TabIndex = 9;
			this.label3.Text = "库说明";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtDesc
			// 
			this.edtDesc.Location = new System.Drawing.Point(88, 128);
			this.edtDesc.MaxLength = 255;
			this.edtDesc.Multiline = true;
			this.edtDesc.Name = "edtDesc";
			this.edtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtDesc.Size = new System.Drawing.Size(224, 64);
			this.edtDesc.TabIndex = 8;
			this.edtDesc.Text = "";
			// 
			// cbxTargetLan
			// 
			this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTargetLan.Location = new System.Drawing.Point(89, 91);
			this.cbxTargetLan.Name = "cbxTargetLan";
			this.cbxTargetLan.Size = new System.Drawing.Size(223, 20);
			this.cbxTargetLan.TabIndex = 7;
			// 
			// cbxSourceLan
			// 
			this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSourceLan.Location = new System.Drawing.Point(88, 57);
			this.cbxSourceLan.Name = "cbxSourceLan";
			this.cbxSourceLan.Size = new System.Drawing.Size(224, 20);
			this.cbxSourceLan.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(31, 92);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 17);
			this.label2.TabIndex = 5;
			this.label2.Text = "解释语言";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(42, 60);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 17);
			this.label1.TabIndex = 4;
			this.label1.Text = "源语言";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtName
			// 
			this.edtName.Location = new System.Drawing.Point(88, 23);
			this.edtName.MaxLength = 100;
			this.edtName.Name = "edtName";
			this.edtName.Size = new System.Drawing.Size(224, 21);
			this.edtName.TabIndex = 3;
			this.edtName.Text = "";
			// 
			// lnlName
			// 
			this.lnlName.AutoSize = true;
			this.lnlName.Location = new System.Drawing.Point(41, 28);
			this.lnlName.Name = "lnlName";
			this.lnlName.Size = new System.Drawing.Size(42, 17);
			this.lnlName.TabIndex = 2;
			this.lnlName.Text = "库名称";
			this.lnlName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmAddDatabase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(376, 269);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddDatabase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "新建库";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmAddDatabase_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Only the networked setup checks rights: the user named admin (any case) always
			// passes, and everyone else needs right "9001".
			if(Global.IsDBmanagerNetVer)
			{
				bool bAllow=false;
				if(Global.UserName.ToLower()=="admin")
				{
					bAllow=true;
				}
				else
				{
					bAllow = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"9001");
				}
				if(!bAllow)
				{
					MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			
			string dbName=this.edtName.Text.Trim();
			if(dbName.Length<1)
			{
				MessageBox.Show("库名称不能为空！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			string ext=".mem";
			// The extension rule is case-insensitive: "law" becomes "law.mem", "law.MEM" is kept
			// as typed, and "law.txt" is rejected.
			if(dbName.IndexOf(".")>-1)
			{
				if(!dbName.ToLower().EndsWith(ext))
				{
					MessageBox.Show("库文件名称后缀必须为\""+ext+"\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			else
			{
				dbName=dbName+ext;
			}
            
			Database db=new Database();
			db.name=dbName;
			// GetSelectLanId gives -1 when nothing is selected, and that value is stored as is.
			db.SourceLanguage=this.GetSelectLanId(cbxSourceLan);
			db.TargetLanguage=this.GetSelectLanId(cbxTargetLan);
			db.Description=this.edtDesc.Text.Trim();
			db.createUser=Global.UserName;
			db.createDate=DateTime.Now.ToString(Global.DateTimeFormat);

			bool bExist=false;
			if(!Global.IsDBmanagerNetVer)
			{
				// Locally, a name clash means a loaded engine already has this name or the file
				// already exists in the data folder.
				bExist= GlobalEngines.memEngines.GetEngineByName(dbName)!=null
					|| File.Exists(Global.CurrentAppPath+"/data/mem/"+dbName);
			}
			else
			{
				bExist= GlobalNetEngines.netSentEngine.IsMemDBExists(dbName);
			}
			if(bExist)
			{
				MessageBox.Show("库名称已经存在！请更换名称。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(!Global.IsDBmanagerNetVer)
			{
			
				string sourceDir=Global.CurrentAppPath+"/template/";
				string sourceName="template"+ext;
				string destDir=Global.CurrentAppPath+"/data/mem/";
				try
				{
					// Passing true lets the copy replace a file already at the destination path.
					File.Copy(sourceDir+sourceName,destDir+dbName,true);
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}

				MemEngine.MemEngine newEngine= new MemEngine.MemEngine(Global.LanguageInfoList,destDir+dbName,true);
				// A file that was copied but failed to open is left in the data folder.
				if(!newEngine.IsInited)
				{
					MessageBox.Show("创建库失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				newEngine.SetSourceLanguage(db.SourceLanguage);
				newEngine.SetTargetLanguage(db.TargetLanguage);
				newEngine.SetDescription(db.Description);
				newEngine.SetInfoValue("CreateUser",Global.UserName);
				newEngine.SetInfoValue("CreateDate",db.createDate);

				// The engine is registered before the settings update below, so a failure there
				// does not undo the creation.
				GlobalEngines.memEngines.AddEngine(newEngine);

			
				try
				{
					string memKey="Mem";

					// With SourceLan 1 and TargetLan 2, a 1→2 database is appended to the
					// selection under key "1-2_Mem". A 2→1 database goes to the reverse list under
					// "2-1_Mem". Any other pair is not auto-selected.
					if(newEngine.SourceLanguage==Global.SourceLan && newEngine.TargetLanguage==Global.TargetLan)
					{
						Global.SelectedMemEngineNames =Global.SelectedMemEngineNames+";" +newEngine.Name;
						// Only the forward list is pushed to the engine collection; the reverse
						// list is just stored.
						GlobalEngines.memEngines.SelectedEngineNames=Global.SelectedMemEngineNames;
						string wayKey=Global.SourceLan.ToString()+"-"+Global.TargetLan.ToString()+"_";
						string settingKey=wayKey+memKey;
						Global.appEngine.SetSettingValue(settingKey,Global.SelectedMemEngineNames);
					}
					else if(newEngine.SourceLanguage==Global.TargetLan && newEngine.TargetLanguage==Global.SourceLan)
					{
						Global.DeWaySelectedMemEngineNames =Global.DeWaySelectedMemEngineNames+";" +newEngine.Name;
						string wayKey=Global.TargetLan.ToString()+"-"+Global.SourceLan.ToString()+"_";
						string settingKey=wayKey+memKey;
						Global.appEngine.SetSettingValue(settingKey,Global.DeWaySelectedMemEngineNames);

					}
				}
				catch{}
			}
			else
			{
				if(!GlobalNetEngines.netSentEngine.AddMemDB(db))
				{
					MessageBox.Show("创建库失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			// Raised only on the success path, after local or server creation.
			if( addFinishedHandler != null)
            {
                addFinishedHandler(this, new AddEventArgs(db));
            }
			this.DialogResult=DialogResult.OK;
			this.Close();
		}
		private void AddLanguagesToComboBox(Language[] lans,ComboBox cbx)
		{
			// A null or empty list leaves the combo box's existing items untouched.
			if(lans==null || cbx==null) return;
			if(lans.Length<1)return;
			cbx.DisplayMember="name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}
		private void SelectLanguageItemByLanId(ComboBox cbx,int lanId)
		{
			if(cbx.Items.Count>0)
			{
				Language objLan=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						objLan=(Language)cbx.Items[i];
					}
					catch{}
					// If the first item is not a Language, the search ends with no selection made.
					if(objLan==null) return;
					if(objLan.id==lanId)
					{
						// With no matching id, the selection stays as it was; after Items.Clear
						// that means none.
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}
		private int GetSelectLanId(ComboBox cbx)
		{
			// -1 means the list is empty or no Language is selected.
			int lanId=-1;
			if(cbx.Items.Count>0)
			{
				Language objLan=null;
				try
				{
					objLan=(Language)cbx.SelectedItem;
				}
				catch{}
				if(objLan!=null)
				{
					lanId= objLan.id;
				}
			}
			return lanId;
		}

		public void SetLanguages(Language[] languages)
		{
			this.Languages=languages;
			AddLanguagesToComboBox(languages,this.cbxSourceLan);
			AddLanguagesToComboBox(languages,this.cbxTargetLan);
			// Preselects the global working direction in each list.
			SelectLanguageItemByLanId(this.cbxSourceLan,Global.SourceLan);
			SelectLanguageItemByLanId(this.cbxTargetLan,Global.TargetLan);
		}

		private void frmAddDatabase_Load(object sender, System.EventArgs e)
		{
			// Runs on Load, so any earlier SetLanguages call with another list is overwritten by
			// the global table.
			this.SetLanguages(Global.Languages);
		}
	}
}
