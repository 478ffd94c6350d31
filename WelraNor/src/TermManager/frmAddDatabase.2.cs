/*
 * Dialog for creating a new term library from a name, a source language, a target language and a
 * description. Clicking OK checks permission (network mode only), validates the name and rejects
 * names that already exist. In local mode it copies a template file, opens it as a TermEngine and
 * writes the settings into it; in network mode it asks the network engine to create it. On success
 * it raises AddFinished with the built Database, sets DialogResult to OK and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GlobalEngines;

namespace WelraNor.TermManager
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
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Starts as Global.Languages and is replaced by SetLanguages, but the combo boxes are
        /// filled from SetLanguages' argument, not read back from this field.
        /// </summary>
        public model.Language[] Languages = Global.Languages;
		public delegate void AddHandle(object sender,AddEventArgs e);
		//成功创建库后触发
		public event AddHandle AddFinished=null;


		public frmAddDatabase()
		{
			// Windows 窗体设计器支持所必需的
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
			// Closes without creating anything and without raising AddFinished.
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            #region 权限
            // Permission is checked only in network mode; the user name "admin", compared
            // case-insensitively, bypasses the check, and any other user needs right "9001" on the
            // server.
            if (Global.IsDBmanagerNetVer)
            {
                bool ret = false;
                if (Global.UserName.ToLower() == "admin")
                {
                    ret = true;
                }
                else
                {
                    ret = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9001");
                }
                if (!ret)
                {
                    MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            #endregion

			// The trimmed name must be non-empty. A name with no dot gets the suffix, so "Legal"
			// becomes "Legal.tmd". A dotted name must already end with ".tmd" in any case, so
			// "legal.TMD" passes unchanged and "legal.txt" is rejected.
			string fileName=this.edtName.Text.Trim();
			if(fileName.Length<1)
			{
				MessageBox.Show("库名称不能为空！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
            string suffix = ".tmd";
			if(fileName.IndexOf(".")>-1)
			{
				if(!fileName.ToLower().EndsWith(suffix))
				{
                    MessageBox.Show("库文件名称后缀必须为\"" + suffix + "\",请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			else
			{
				fileName+=suffix;
			}

			model.Database udb=new model.Database();
			udb.name=fileName;
			// GetSelectLanId yields -1 when nothing is selected, and that value is stored as is.
			udb.SourceLanguage=this.GetSelectLanId(this.cbxSourceLan);
			udb.TargetLanguage=this.GetSelectLanId(this.cbxTargetLan);
			udb.Description=this.edtDesc.Text.Trim();
			udb.createUser=Global.UserName;
			// The same formatted string is later written into the local engine's "CreateDate"
			// info.
			udb.createDate=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

			bool isExists=false;
            if (!Global.IsDBmanagerNetVer)
            {
                // Local mode asks the loaded engine list for the name; network mode asks the
                // server instead.
                isExists = GlobalEngines.termEngines.GetEngineByName(fileName) != null;
            }
            else
            {
                isExists = GlobalNetEngines.netDictEngine.IsTermDBExists(fileName);                
            }

			if(isExists)
			{
				MessageBox.Show("库名称已经存在！请更换名称。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

            if (!Global.IsDBmanagerNetVer)
            {
                //直接复制一个模板库
                string tplPath = Global.CurrentAppPath + "\\template\\";
                string tplName = "template" + suffix;
                string targetPath = Global.CurrentAppPath + "\\data\\term\\";

                try
                {
                    // Overwrite is false, and the existence check above has already rejected a name
                    // that the local engine list knows about. A file on disk that no loaded engine
                    // names makes the copy fail, and the error is shown below.
                    System.IO.File.Copy(tplPath + tplName, targetPath + fileName, false);
                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                //打开创建的引擎,并设置语言。
                TermEngine.TermEngine newEngine = new TermEngine.TermEngine(targetPath + fileName, true);
                if (!newEngine.IsInited)
                {
                    MessageBox.Show("创建库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The copied template's language, description and creator info are overwritten
                // with this dialog's values.
                newEngine.SetSourceLanguage(udb.SourceLanguage);
                newEngine.SetTargetLanguage(udb.TargetLanguage);
                newEngine.SetDescription(udb.Description);
                newEngine.SetInfoValue("CreateUser", Global.UserName);
                newEngine.SetInfoValue("CreateDate", udb.createDate);

                // Registering the engine makes later local existence checks find this name.
                GlobalEngines.termEngines.AddEngine(newEngine);

                #region
                // If the new library matches the current direction, for example SourceLan 1 and
                // TargetLan 2, ";Name" is appended to the selected list, which is pushed to the
                // engine list and saved under "1-2_Term". The reverse direction appends to the
                // reverse list and saves under "2-1_Term" without updating the engine list. Any
                // exception here is ignored, so the creation still counts as successful.
                try
                {
                    //创建了一个新库自动选中
                    string engineType = "Term";
                    if (newEngine.SourceLanguage == Global.SourceLan && newEngine.TargetLanguage == Global.TargetLan)
                    {
                        Global.SelectedTermEngineNames += (";" + newEngine.Name);

                        GlobalEngines.termEngines.SelectedEngineNames = Global.SelectedTermEngineNames;

                        string vkey = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";
                        string vkeyStr = vkey + engineType;


                        Global.appEngine.SetSettingValue(vkeyStr, Global.SelectedTermEngineNames);
                    }
                    else if (newEngine.SourceLanguage == Global.TargetLan && newEngine.TargetLanguage == Global.SourceLan)
                    {
                        Global.DeWaySelectedTermEngineNames += (";" + newEngine.Name);

                        string vkey = Global.TargetLan.ToString() + "-" + Global.SourceLan.ToString() + "_";
                        string vkeyStr = vkey + engineType;


                        Global.appEngine.SetSettingValue(vkeyStr, Global.DeWaySelectedTermEngineNames);
                    }
                }
                catch
                {

                }
                #endregion

            }
            else
            {
                //创建一个数据库的库
                if(!GlobalNetEngines.netDictEngine.AddTermDB(udb))
                {
                    MessageBox.Show("创建库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // The event has no subscribers by default, so the null check prevents a
            // NullReferenceException.
            if (this.AddFinished != null)
            {
                AddFinished(this, new AddEventArgs(udb));
            }

			this.DialogResult=DialogResult.OK;

			this.Close();
		}

        /// <summary>
        /// A null or empty array leaves the combo box's existing items untouched; items are shown
        /// through their "name" member.
        /// </summary>
        private void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx)
		{
			if(lans==null || cbx==null)return;
			if(lans.Length<1) return;

			cbx.DisplayMember="name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}

		/// <summary>
		/// Selects the first item whose id matches; with no match the current selection stays. If
		/// the first item is not a Language, l stays null and the scan ends.
		/// </summary>
		private void SelectLanguageItemByLanId(ComboBox cbx,int lanId)
		{
			if(cbx.Items.Count>0)
			{
				model.Language l=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						l=(model.Language)cbx.Items[i];
					}
					catch{}
					if(l==null)return;

					if(l.id==lanId)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}//end for
			}
		}


		/// <summary>
		/// Returns -1 for an empty list, for no selection, or when the selected item is not a
		/// Language.
		/// </summary>
		private int GetSelectLanId(ComboBox cbx)
		{
			int result=-1;
			if(cbx.Items.Count>0)
			{
				model.Language l=null;
				try
				{
					l=(model.Language)cbx.SelectedItem;
				}
				catch{}
				if(l != null)
				{
					result=l.id;
				}
			}
			return result;
		}

        /// <summary>
        /// Fills both lists, then preselects the global source and target languages.
        /// </summary>
        public void SetLanguages(model.Language[] languages)
        {
            this.Languages = languages;
            this.AddLanguagesToComboBox(languages, this.cbxSourceLan);
            this.AddLanguagesToComboBox(languages, this.cbxTargetLan);

            this.SelectLanguageItemByLanId(this.cbxSourceLan, Global.SourceLan);
            this.SelectLanguageItemByLanId(this.cbxTargetLan, Global.TargetLan);
        }

        /// <summary>
        /// Runs on Load, so a list passed to SetLanguages before the form is shown is replaced by
        /// Global.Languages.
        /// </summary>
        private void frmAddDatabase_Load(object sender, System.EventArgs e)
        {
            SetLanguages(Global.Languages);
        }

		/// <summary>
		/// Carries the created Database to AddFinished handlers through the read-only DB property.
		/// </summary>
		public class AddEventArgs : System.EventArgs
		{
			private model.Database _db;

			public AddEventArgs(model.Database db)
			{
				this._db=db;
			}

			public model.Database DB
			{
				get
				{
					return this._db;
				}
			}
		}

	}//end class
}
