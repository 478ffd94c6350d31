/*
 * Collects a name, a source and target language and a description for a new terminology database,
 * then creates it when OK is clicked. In the networked edition the click first checks the user's
 * right, asks the server whether the name exists and has the server create it. In the local
 * edition it checks the registered engines instead, copies the template file into the term data
 * folder, writes the database info and registers the engine. It also adds the database to the
 * saved selection when its languages match the current pair either way round. Success raises
 * AddFinished and closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.TermManager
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
		/// Holds the list most recently passed to SetLanguages; both combo boxes are filled from
		/// that same list.
		/// </summary>
		public model.Language[] Languages =WelraNor.Global.Languages;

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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 添加事件
		public delegate void AddHandle(object sender, AddEventArgs e);
		/// <summary>
		/// Raised only after creation succeeds in either edition, before DialogResult is set;
		/// handlers get the same Database object that was built from the inputs.
		/// </summary>
		public event AddHandle AddFinished ;
		
		public class AddEventArgs : System.EventArgs

		{
			private model.Database _db;
			public AddEventArgs(model.Database db)
			{
				_db = db;
			}
			public model.Database DB
			{
				get{
					return _db;
				}
			}
		}

		#endregion
	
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
			this.pnlMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.btnCancel,
																				  this.btnOk,
																				  this.gbxMain});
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
			this.gbxMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.label3,
																				  this.edtDesc,
																				  this.cbxTargetLan,
																				  this.cbxSourceLan,
																				  this.label2,
																				  this.label1,
																				  this.edtName,
																				  this.lnlName});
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
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlMain});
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
			#region 检查权限
			// Only the networked edition checks rights; a user named "admin" in any letter case
			// passes, and everyone else must hold right "9001" on the server.
			if (WelraNor.Global.IsDBmanagerNetVer)
			{
				bool bRight = false;
				if (WelraNor.Global.UserName.ToLower() == "admin")
				{
					bRight = true;
				}
				else
				{
					bRight = WelraNor.GlobalNetEngines.netUserEngine.IsUserHasRight(WelraNor.Global.UserId, "9001");
				}

				if (!bRight)
				{
					MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			#endregion
			//检查输入的信息
			string dictName = this.edtName.Text.Trim();
			
			if (dictName.Length < 1)
			{
				MessageBox.Show("库名称不能为空！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			string ext = ".tmd";
			// Any name containing a dot must end in ".tmd" in any case, and its case is kept;
			// otherwise the suffix is appended. Examples: "glossary" becomes "glossary.tmd",
			// "a.TMD" stays as is, and "a.txt" or "v1.2" is rejected.
			if (dictName.IndexOf(".") > -1)//只允许一个名称，规定的名称为dictName.tmd
			{
				if (!dictName.ToLower().EndsWith(ext))
				{
					MessageBox.Show("库文件名称后缀必须为\"" + ext + "\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			else
			{
				dictName = dictName + ext;
			}
			model.Database db = new model.Database();
			db.name = dictName;
			// GetSelectLanId returns -1 when nothing is selected, and that value is stored as is.
			db.SourceLanguage = this.GetSelectLanId(this.cbxSourceLan);
			db.TargetLanguage = this.GetSelectLanId(this.cbxTargetLan);
            db.Description = this.edtDesc.Text.Trim();
            db.createUser = WelraNor.Global.UserName;
            // This string is also written into the file's info as CreateDate, so both places hold
            // the same timestamp.
            db.createDate = DateTime.Now.ToString(Global.DateTimeFormat);

            bool IsExists = false;
			//1.看库是否已经存在
			if (!WelraNor.Global.IsDBmanagerNetVer)
			{
				// Locally, a name counts as taken only if an engine with that name is already
				// registered. A file on disk that is not registered does not count.
				IsExists = WelraNor.GlobalEngines.termEngines.GetEngineByName(dictName) != null;
			}
			else
			{
				IsExists = WelraNor.GlobalNetEngines.netDictEngine.IsTermDBExists(dictName);
			}
			if (IsExists)
			{
				MessageBox.Show("库名称已经存在！请更换名称。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			//2.自动拷贝模板库到term文件夹下
			if (!WelraNor.Global.IsDBmanagerNetVer)
			{
				string sourceDir = WelraNor.Global.CurrentAppPath + "/template/";
				string sourceDictName = "template" + ext;
				string destDir = WelraNor.Global.CurrentAppPath + "/data/term/";
				
				try
				{
					// The copy does not overwrite, so an existing file of the same name that is not
					// registered as an engine is kept and the copy fails.
					System.IO.File.Copy(sourceDir + sourceDictName, destDir + dictName, false);
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				
				//3.修改dic库的信息
				TermEngine.TermEngine dictEngine = new TermEngine.TermEngine(destDir + dictName,true);
				if (!dictEngine.IsInited)
				{
					System.Windows.Forms.MessageBox.Show("创建库失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				dictEngine.SetSourceLanguage(db.SourceLanguage);
				dictEngine.SetTargetLanguage(db.TargetLanguage);
				dictEngine.SetDescription(db.Description);
				dictEngine.SetInfoValue("CreateUser",WelraNor.Global.UserName);
				dictEngine.SetInfoValue("CreateDate",db.createDate);

				// Registering the engine makes it findable by name, so a second add with the same
				// name fails the duplicate check.
				WelraNor.GlobalEngines.termEngines.AddEngine(dictEngine);
				
				#region 设置新建库的启用状态
				try
				{
					//在配置文件中保存选择中的字典名称
					string cfgKey = "Term";
					// Example: with the current pair 1→2, a new database 1→2 is appended to the
					// ";"-separated list and saved under key "1-2_Term". A database 2→1 goes to
					// the reverse list under key "2-1_Term". Any other pair is left unselected,
					// and any error here is ignored.
					if (dictEngine.SourceLanguage == WelraNor.Global.SourceLan && dictEngine.TargetLanguage == WelraNor.Global.TargetLan)
					{
						WelraNor.Global.SelectedTermEngineNames = WelraNor.Global.SelectedTermEngineNames + ";" + dictEngine.Name;
                        WelraNor.GlobalEngines.termEngines.SelectedEngineNames = WelraNor.Global.SelectedTermEngineNames;
						
						string waySection = WelraNor.Global.SourceLan.ToString() + "-" + WelraNor.Global.TargetLan.ToString() + "_";
						string waySectionKey = waySection + cfgKey;

						WelraNor.Global.appEngine.SetSettingValue(waySectionKey,WelraNor.Global.SelectedTermEngineNames);

					}
					else if (dictEngine.SourceLanguage == WelraNor.Global.TargetLan && dictEngine.TargetLanguage == WelraNor.Global.SourceLan)
					{
						// Unlike the forward branch, this branch does not push the list to
						// termEngines.SelectedEngineNames.
						WelraNor.Global.DeWaySelectedTermEngineNames = WelraNor.Global.DeWaySelectedTermEngineNames + ";" + dictEngine.Name;
						string waySection = WelraNor.Global.TargetLan.ToString() + "-" + WelraNor.Global.SourceLan.ToString() + "_";
						string waySectionKey = waySection + cfgKey;
						WelraNor.Global.appEngine.SetSettingValue(waySectionKey,WelraNor.Global.DeWaySelectedTermEngineNames);
					}
				}
				catch{}
				#endregion
			}
			else
			{
                // In the networked edition the server does all the creation. On failure the dialog
                // stays open and no event is raised.
                if (!WelraNor.GlobalNetEngines.netDictEngine.AddTermDB(db))
                {
                    MessageBox.Show("创建库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
			}
			if (this.AddFinished != null)
			{
				this.AddFinished(this,new AddEventArgs(db));
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void AddLanguagesToComboBox(model.Language[] lans,ComboBox cbx)
		{
            // A null or empty list leaves the combo box's existing items untouched; DisplayMember
            // makes each Language show its name.
            if (lans == null || cbx == null) return;
			if (lans.Length < 1) return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}
		#region 选择项
		private void SelectLanguageItemByLanId(ComboBox cbx,int lanId)
		{
			if (cbx.Items.Count > 0)
			{
                model.Language objTmp = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					// A failed cast keeps the previous item's value in objTmp, and a null item
					// ends the search. With no matching id, the current selection is left
					// unchanged.
					try{objTmp = (model.Language)cbx.Items[i];}catch{}
					if (objTmp == null) return;
					if (objTmp.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
		private int GetSelectLanId(ComboBox cbx)
		{
			int id = -1;
			if (cbx.Items.Count > 0)
			{
				model.Language objTmp = null;
				// Returns -1 when the box is empty, has no selection, or the selected item is not
				// a Language.
				try{objTmp = (model.Language)cbx.SelectedItem;}catch{}
				if (objTmp != null)
				{
					id = objTmp.id;
				}
			}
			return id;
		}
		/// <summary>
		/// 设置语言集合，在显示前先调用
		/// </summary>
		/// <param name="languages"></param>
		public void SetLanguages(model.Language[] languages)
		{
			// Fills both boxes from the same list and preselects the current global source and
			// target languages.
			this.Languages = languages;
			this.AddLanguagesToComboBox(languages,this.cbxSourceLan);
			this.AddLanguagesToComboBox(languages,this.cbxTargetLan);
			this.SelectLanguageItemByLanId(cbxSourceLan,WelraNor.Global.SourceLan);
			this.SelectLanguageItemByLanId(cbxTargetLan,WelraNor.Global.TargetLan);
		}
		#endregion

		private void frmAddDatabase_Load(object sender, System.EventArgs e)
		{
            // Runs on Load, so the list from Global.Languages replaces any list passed to
            // SetLanguages before the form was shown.
            this.SetLanguages(WelraNor.Global.Languages);
		}
	}
}
