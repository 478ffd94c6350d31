/*
 * Collects a name, source and target language and description for a new memory database and
 * creates it either as a local ".mem" file or on the server, depending on
 * Global.IsDBmanagerNetVer. On Load, SetLanguages fills both language lists from Global.Languages
 * and preselects the current direction. The OK handler checks rights (net version only), validates
 * and normalises the name, builds a model.Database and rejects names that already exist. Locally
 * it copies the template file, opens it as a MemEngine, registers it and may add it to the saved
 * selection for the current language pair; on the server it calls AddMemDB. After success it
 * raises AddFinished with the database, sets DialogResult to OK and closes.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.MemManager
{
	/// <summary>
	/// frmAddDatabase 的摘要说明。
	/// </summary>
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
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Starts as Global.Languages and is overwritten each time SetLanguages runs; the combo
		/// boxes are filled from the argument passed there.
		/// </summary>
		public model.Language[] Languages = Global.Languages;

		/// <summary>
		/// 构造函数
		/// </summary>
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
            // The right check runs before any input validation. A user named "admin" in any letter
            // case passes, and any other user needs right "9001".
            if (Global.IsDBmanagerNetVer)
            {
                bool hasRight = false;
                if (Global.UserName.ToLower() == "admin")
                {
                    hasRight = true;
                }
                else
                {
                    hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9001");
                }
                if (!hasRight)
                {
                    MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }      
				// A name that is empty after trimming is rejected.
				string filename = this.edtName.Text.Trim();
				if(filename.Length < 1) 
				{
                    MessageBox.Show("库名称不能为空！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				string ext = ".mem";

				// Any dot means the name must already end in ".mem", compared case-insensitively.
				// For example, "abc" becomes "abc.mem", "abc.MEM" is kept as typed, and "abc.txt"
				// or "a.b" is rejected.
				if(filename.IndexOf(".") > -1)
				{
					if(!filename.ToLower().EndsWith(ext))
					{
                        MessageBox.Show("库文件名称后缀必须为\"" + ext + "\",请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
				else
				{
					filename = filename + ext;
				}

			model.Database db = new model.Database();
			db.name = filename;
			// GetSelectLanId yields -1 when nothing is selected, and nothing here rejects that
			// value.
			db.SourceLanguage = GetSelectLanId(this.cbxSourceLan);
			db.TargetLanguage = GetSelectLanId(this.cbxTargetLan);
			db.Description = this.edtDesc.Text.Trim();
			db.createUser = Global.UserName;
			// The 24-hour timestamp string is reused below as the engine's CreateDate info value.
			db.createDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

			bool isExist = false;
			// The local version looks the name up among the loaded memory engines, while the net
			// version asks the server.
			if(!Global.IsDBmanagerNetVer)
			{
				isExist = GlobalEngines.memEngines.GetEngineByName(filename) != null;
			}
			else
			{
				isExist = GlobalNetEngines.netSentEngine.IsMemDBExists(filename);
			}

				if(isExist)
				{
					MessageBox.Show("库名称已经存在！请更换名称。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
				}

                if (!Global.IsDBmanagerNetVer)
                {
                    string templeatepath = Global.CurrentAppPath + "\\template\\";
                    string templatefile = "template" + ext;
                    // Both paths are built from Global.CurrentAppPath with backslash separators,
                    // so the file in data\mem gets the same name as the database.
                    string fileFullPath = Global.CurrentAppPath + "\\data\\mem\\";
                    try
                    {
                        // Overwrite is false, so a file with this name in data\mem that is not a
                        // loaded engine is kept and the copy fails.
                        System.IO.File.Copy(templeatepath + templatefile, fileFullPath + filename, false);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // The new engine opens the copied file. If IsInited is false, the user sees a
                    // failure message and nothing is registered.
                    MemEngine.MemEngine eg = new MemEngine.MemEngine(Global.LanguageInfoList, fileFullPath + filename, true);
                    if (!eg.IsInited)
                    {
                        MessageBox.Show("创建库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return; 
                    }
                    // Languages and description are written into the new file only after it opens,
                    // and the creator and date are stored as info values.
                    eg.SetSourceLanguage(db.SourceLanguage);
                    eg.SetTargetLanguage(db.TargetLanguage);
                    eg.SetDescription(db.Description);

                    eg.SetInfoValue("CreateUser", Global.UserName);
                    eg.SetInfoValue("CreateDate", db.createDate);

                    // Registers the engine in the same collection that GetEngineByName searched
                    // above.
                    GlobalEngines.memEngines.AddEngine(eg);

                    // The empty catch swallows any failure while updating the selection. The
                    // engine stays registered and the dialog still reports success.
                    try
                    {
                        string dbtype = "Mem";
                        // When the new pair matches the current direction, the name is appended
                        // with ";" and saved under a key "{source}-{target}_Mem". For example,
                        // SourceLan 1 and TargetLan 2 give the key "1-2_Mem".
                        if (eg.SourceLanguage == Global.SourceLan && eg.TargetLanguage == Global.TargetLan)
                        {
                            Global.SelectedMemEngineNames = Global.SelectedMemEngineNames + ";" + eg.Name;
                            GlobalEngines.memEngines.SelectedEngineNames = Global.SelectedMemEngineNames;

                            string lanway = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";
                            string settingKey = lanway + dbtype;
                            Global.appEngine.SetSettingValue(settingKey, Global.SelectedMemEngineNames);
                        }
                        else if (eg.SourceLanguage == Global.TargetLan && eg.TargetLanguage == Global.SourceLan)
                        {
                            Global.DeWaySelectedMemEngineNames = Global.DeWaySelectedMemEngineNames + ";" + eg.Name;
                            string lanway = Global.TargetLan.ToString() + "-" + Global.SourceLan.ToString() + "_";
                            string settingKey = lanway + dbtype;
                            Global.appEngine.SetSettingValue(settingKey, Global.DeWaySelectedMemEngineNames);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // In the net version nothing is copied locally, and the server creates the
                    // database from db.
                    if (!GlobalNetEngines.netSentEngine.AddMemDB(db))
                    {
                        MessageBox.Show("创建库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }


				// Subscribers receive the same db object that was built above, and only after
				// creation succeeded.
				if(this.AddFinished != null)
				{
					this.AddFinished(this, new frmAddDatabase.AddEventArgs(db));
				}
            DialogResult = DialogResult.OK;
            this.Close();
		}

		/// <summary>
		/// For a null or empty array the method returns early and leaves the existing items
		/// unchanged. Items display their "name" member.
		/// </summary>
		private void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx)
		{
			if(lans == null || cbx == null) return;
			if(lans.Length < 1) return;
			cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(lans);
		}

		/// <summary>
		/// Selects the first item whose id equals lanId, and leaves the selection unchanged if none
		/// does. A failed cast keeps the previous element in item, so the null check ends the scan
		/// only when the first element fails.
		/// </summary>
		private void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
            if (cbx.Items.Count > 0)
            {
                model.Language item = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        item = (model.Language)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    if (item == null) return;
                    if (item.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// Returns -1 when the list is empty, nothing is selected, or the selected item is not a
		/// model.Language.
		/// </summary>
		private int GetSelectLanId(ComboBox cbx)
		{
			int id = -1;
			if(cbx.Items.Count > 0) 
			{
				model.Language lan = null;
				try
				{
					lan = (model.Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if(lan != null)
				{
					id = lan.id;
				}
			}
			return id;
		}

		/// <summary>
		/// Selection must follow filling, because AddRange after Clear resets the items that
		/// SelectedIndex refers to.
		/// </summary>
		public void SetLanguages(model.Language[] languages)
		{
			this.Languages = languages;
			AddLanguagesToComboBox(languages, this.cbxSourceLan);
			AddLanguagesToComboBox(languages, this.cbxTargetLan);
			SelectLanguageItemByLanId(this.cbxSourceLan, Global.SourceLan);
			SelectLanguageItemByLanId(this.cbxTargetLan, Global.TargetLan);
		}
		/// <summary>
		/// Carries the newly created database to AddFinished subscribers.
		/// </summary>
		public class AddEventArgs : System.EventArgs
		{
			private model.Database _db = null;
			public AddEventArgs(model.Database db)
			{
				_db = db;
			}

			public model.Database DB
			{
				get
				{
					return _db;
				}
			}
			
		}
		public delegate void AddHandle(object sender, frmAddDatabase.AddEventArgs e);

		public event frmAddDatabase.AddHandle AddFinished = null;

		/// <summary>
		/// Load calls SetLanguages with Global.Languages, so this replaces any list passed to
		/// SetLanguages before the form was shown.
		/// </summary>
		private void frmAddDatabase_Load(object sender, System.EventArgs e)
		{
			this.SetLanguages(Global.Languages);
		}
	}
}
