/*
 * Runs a dialog that creates a new dictionary database from a name, a source and target language,
 * and a description. The language lists are filled on Load through SetLanguages. OK checks rights
 * in the network mode, then validates the name and forces a ".did" suffix, and rejects duplicates.
 * Next it either copies a template file into the local dict folder and registers it as an engine,
 * or asks the network engine to add it. On success it raises AddFinished with the new Database and
 * closes with DialogResult.OK.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using model;

namespace WelraNor.DictManager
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
		private System.Windows.Forms.Label lblNote;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAddDatabase()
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
				if (components != null) 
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
			this.label3 = new System.Windows.Forms.Label();
			this.edtDesc = new System.Windows.Forms.TextBox();
			this.cbxTargetLan = new System.Windows.Forms.ComboBox();
			this.cbxSourceLan = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.edtName = new System.Windows.Forms.TextBox();
			this.lnlName = new System.Windows.Forms.Label();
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
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Location = new System.Drawing.Point(52, 236);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(79, 17);
			this.lblNote.TabIndex = 6;
			this.lblNote.Text = "新建一个空库";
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

		/// <summary>
		/// Closes without raising AddFinished, so subscribers see nothing when the user cancels.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// Carries the Database built in btnOk_Click to AddFinished subscribers.
        /// </summary>
        public class AddEventArgs : EventArgs
        {
            private Database _db;
            public AddEventArgs(Database db)
            {
                _db = db;
            }
            public Database DB
            {
                get { return _db; }
            }
        }

        public delegate void AddHandle(Object sender, AddEventArgs e);

        /// <summary>
        /// The accessors are marked Synchronized, so subscribing and unsubscribing lock on this
        /// form instance.
        /// </summary>
        public event AddHandle AddFinished
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { ah += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { ah -= value; }
        }

        /// <summary>
        /// Stays null until someone subscribes, which is why both success paths test it before
        /// invoking.
        /// </summary>
        private AddHandle ah = null;

        /// <summary>
        /// Starts as Global.Languages and is replaced by SetLanguages, but the combo boxes are
        /// filled from the argument passed there, not from this field.
        /// </summary>
        public Language[] Languages = Global.Languages;

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The rights check applies only to the network version. A user named "admin" in any
			// letter case passes, and any other user needs right "9001".
			if (Global.IsDBmanagerNetVer)
			{
				bool bHasRight = false;
				if (Global.UserName.ToLower() == "admin")
				{
					bHasRight = true;
				}
				else
				{
					bHasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"9001");
				}
				if (!bHasRight) 
				{
					MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}

			string dbName = edtName.Text.Trim();
			// The name is trimmed first, so a name of only spaces counts as empty.
			if (dbName.Length < 1)
			{
				MessageBox.Show("库名称不能为空！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			string dbExt = ".did";
			//check file is name postfix
			if (dbName.IndexOf(".") > -1)//include "."
			{
				// Any name containing a dot must end in ".did", ignoring case. For example,
				// "my.dict" is rejected, "Words.DID" is kept as typed, and "Words" becomes
				// "Words.did".
				if (!dbName.ToLower().EndsWith(dbExt))
				{
					MessageBox.Show("库文件名称后缀必须为\"" + dbExt + "\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			else
			{
				dbName = dbName + dbExt;
			}
			Database db = new Database();
			db.name = dbName;
			// Stores -1 when a combo box is empty or has no selection.
			db.SourceLanguage = GetSelectLanId(cbxSourceLan);
			db.TargetLanguage = GetSelectLanId(cbxTargetLan);
			db.Description = edtDesc.Text.Trim();
			db.createUser = Global.UserName;
			db.createDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			// The duplicate check uses the normalized name, so "Words" and "Words.did" collide.
			bool exists = false;
			if (!Global.IsDBmanagerNetVer) 
			{
				exists = (GlobalEngines.dictEngines.GetEngineByName(dbName) != null);
			}
			else
			{
				exists = (GlobalNetEngines.netDictEngine.IsDictDBExists(dbName));
			}
			if (exists)
			{
				MessageBox.Show("库名称已经存在！请更换名称。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			//copy template database to user's database, then open it.
			if (!Global.IsDBmanagerNetVer) 
			{
				string templatepath=Global.CurrentAppPath  + "\\template\\";
				string templatefilename="template" + dbExt;
                string dbpath = Global.CurrentAppPath + "\\data\\dict\\";
				try
				{
					// Overwrite is false, so a file left in the data folder but not loaded as an
					// engine is kept and the copy fails.
					System.IO.File.Copy(templatepath + templatefilename,dbpath + dbName,false);
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message ,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				// Opens the copied file, and only IsInited is checked. If it fails, the copied
				// file stays in the data folder.
				DictEngine.DictEngine dict=new DictEngine.DictEngine(dbpath + dbName, true);
				if (!dict.IsInited) 
				{
					MessageBox.Show("创建库失败！" ,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				// The values the user entered are written into the newly opened file only after it
				// has initialized.
				dict.SetSourceLanguage(db.SourceLanguage);
				dict.SetTargetLanguage(db.TargetLanguage);
				dict.SetDescription(db.Description);
				dict.SetInfoValue("CreateUser",Global.UserName);
			
				dict.SetInfoValue("CreateDate",db.createDate);
				GlobalEngines.dictEngines.AddEngine(dict);
				//如果字典方向与当前窗口方向一致，则加入到当前查询中
	            try
	            {
					string regpath = "Dict";
					// If the new dictionary has the current direction, its name is appended with
					// ";" and saved under "<src>-<tgt>_Dict". For example, source 1 and target 2
					// gives "1-2_Dict". The reverse direction goes to the DeWay list under
					// "2-1_Dict". Errors here are swallowed, so creation still completes.
					if (dict.SourceLanguage == Global.SourceLan && dict.TargetLanguage == Global.TargetLan)
					{
						Global.SelectedDictEngineNames += ";" + dict.Name;
						GlobalEngines.dictEngines.SelectedEngineNames = Global.SelectedDictEngineNames;
						string keyPrefix = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";
						string keyname = keyPrefix + regpath;
						Global.appEngine.SetSettingValue(keyname, Global.SelectedDictEngineNames);
					}
					else if(dict.SourceLanguage == Global.TargetLan && dict.TargetLanguage == Global.SourceLan)
					{
						Global.DeWaySelectedDictEngineNames += ";" + dict.Name;
						string keyPrefix = Global.TargetLan.ToString() + "-" + Global.SourceLan.ToString() + "_";
						string keyname = keyPrefix + regpath;
						Global.appEngine.SetSettingValue(keyname, Global.DeWaySelectedDictEngineNames);
					}
	            }
	            catch
	            {
	            }
	            // AddFinished fires only after the engine has been registered, and before the form
	            // closes.
	            if (ah != null)
	            {
		            ah(this, new AddEventArgs(db));
	            }
	            this.DialogResult = DialogResult.OK;
	            this.Close();
			}
			else 
			{
                // In the network mode no file is copied and no selection list is updated; the
                // server-side add is the whole job.
                if (!GlobalNetEngines.netDictEngine.AddDictDB(db))
                {
                    MessageBox.Show("创建库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    if (ah != null)
                    {
                        ah(this, new AddEventArgs(db));
                    }
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
			}
		}
		private void AddLanguagesToComboBox(Language[] lans, ComboBox cbx)
		{
			// Null or empty input returns early, leaving the combo box's existing items untouched.
			if (lans == null || cbx == null) return;
			if (lans.Length < 1) return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}
		private void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if (cbx.Items.Count > 0)
			{
				Language la=null;
				// Stops at the first item whose id matches. If nothing matches, the current
				// selection is left unchanged.
				for (int i=0;i < cbx.Items.Count;i++)
				{
					try
					{
						la = (Language)cbx.Items[i];
					}
					catch
					{
					}
					if (la == null) return;
					if (la.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Returns -1 when the combo box has no items or no selected item.
		/// </summary>
		private int GetSelectLanId(ComboBox cbx)
		{
			int lanid = -1;
			if (cbx.Items.Count > 0)
			{
				Language la=null;
				try
				{
					la = (Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if (la != null)
				{
					lanid = la.id;
				}
			}
			return lanid;
		}
		/// <summary>
		/// Rebuilds both lists, then preselects the global current source and target languages as
		/// defaults.
		/// </summary>
		public void SetLanguages(Language[] languages)
		{
			Languages = languages;
			AddLanguagesToComboBox(languages,cbxSourceLan);
			AddLanguagesToComboBox(languages,cbxTargetLan);
			SelectLanguageItemByLanId(cbxSourceLan,Global.SourceLan);
			SelectLanguageItemByLanId(cbxTargetLan,Global.TargetLan);
		}

		private void frmAddDatabase_Load(object sender, System.EventArgs e)
		{
			// Filling happens on Load, after the constructor, so a SetLanguages call made before
			// showing the form is replaced with Global.Languages.
			SetLanguages(Global.Languages);
		}
	}
}
