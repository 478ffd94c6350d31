/*
 * Creates a new, empty dictionary from a name, a source and target language and a description. On
 * load, SetLanguages fills both language lists and preselects the current global language pair;
 * GetSelectLanId later reads the choices back as ids. btnOk_Click checks rights in network mode,
 * gives the name a ".did" extension and rejects duplicates. It then either copies a template file
 * and opens it as a DictEngine, or asks the server engine to add the record. AddFinished
 * subscribers receive the new model.Database before the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DictEngine;
using AppEngine;
using ComLib;
using TermEngine;
using model;

namespace WelraNor.DictManager
{
	/// <summary>
	/// Summary description for frmAddDatabase.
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
        private System.Windows.Forms.Label lblNote;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts as Global.Languages and is replaced whenever SetLanguages runs.
		/// </summary>
		public model.Language[] Languages = Global.Languages;

		public frmAddDatabase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }


        public delegate void AddHandle(object sender, AddEventArgs e);
        /// <summary>
        /// Backing delegate for AddFinished; btnOk_Click reads it directly and invokes it only when
        /// it is not null.
        /// </summary>
        private AddHandle addFinishedHandler = null;
        /// <summary>
        /// Subscribing and unsubscribing lock on the form itself, so handlers added from other
        /// threads combine without losing one another.
        /// </summary>
        public event AddHandle AddFinished
        {
            add
            {
                lock (this)
                {
                    addFinishedHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    addFinishedHandler -= value;
                }
            }
        }

        /// <summary>
        /// Carries the Database built in btnOk_Click, whose name already includes the ".did"
        /// extension.
        /// </summary>
        public class AddEventArgs : EventArgs
        {
            private model.Database _db;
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
		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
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

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			#region 网络权限判断
            // Rights are checked only in network mode. A user named "admin", in any letter case,
            // passes without asking the server; any other user needs the right that IsUserHasRight
            // confirms.
            if (Global.IsDBmanagerNetVer)
            {
                bool isHasRight = false;
                if (Global.UserName.ToLower() == "admin")
                {
                    isHasRight = true;
                }
                else
                {
                    isHasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9001");
                }
                if (!isHasRight)
                {
                    MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            #endregion

			// Trimmed first, so a name of only spaces counts as empty.
			string name = edtName.Text.Trim();
			if(name.Length < 1)
			{
				MessageBox.Show("库名称不能为空！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			string ext = ".did";
			// A dot means the user typed an extension, and it must end in ".did" in any case. For
			// example, "law.DID" is kept as it is, "law.txt" is rejected and "law" becomes
			// "law.did". A name such as "v1.2" is also rejected.
			if(name.IndexOf(".") > -1)
			{
				if(!name.ToLower().EndsWith(ext))
				{
					MessageBox.Show("库文件名称后缀必须为\""+ext+"\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			else
			{
				name += ext;
			}

			model.Database db = new model.Database();
			db.name = name;
			// Each id is -1 when its list is empty or has no selection.
			db.SourceLanguage = GetSelectLanId(cbxSourceLan);
			db.TargetLanguage = GetSelectLanId(cbxTargetLan);
			db.Description = edtDesc.Text.Trim();
			db.createUser = Global.UserName;
			db.createDate = DateTime.Now.ToString(Global.DateTimeFormat);

            //创建库
            bool bDictExist = false;
			// Duplicates are checked against engines already loaded in the local container, or
			// against the server's list in network mode.
			if(!Global.IsDBmanagerNetVer)
			{//单机版，检查库是否存在				
                bDictExist = (GlobalEngines.dictEngines.GetEngineByName(name) != null);
			}
            else
            {//网络版，检查库是否存在
                bDictExist = GlobalNetEngines.netDictEngine.IsDictDBExists(name);
            }

            if (bDictExist)
            {//库已经存在
                MessageBox.Show("库名称已经存在！请更换名称。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {//新创建
                if (!Global.IsDBmanagerNetVer)
                {//单机版，直接拷贝模版文件到指定目录下
                    //source file
                    string sf_tpl_path = Global.CurrentAppPath + "/template/";
                    string sf_fname = "template" + ext;
                    //destinate file
                    string df_dict_path = Global.CurrentAppPath +"/data/dict/";

                    //拷贝
                    try
                    {
                        // The last argument forbids overwriting, so a file with this name on disk
                        // that is not loaded in the container is kept and the copy fails. A copy
                        // failure shows its message and keeps the dialog open.
                        System.IO.File.Copy(sf_tpl_path + sf_fname, df_dict_path + name, false);
                    }
                    catch (System.Exception cf_err)
                    {
                        MessageBox.Show(cf_err.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    //创建引擎实例并初始化
                    DictEngine.DictEngine de = new DictEngine.DictEngine(df_dict_path + name, true);
                    // Returns before the engine is registered or listeners are notified.
                    if (!de.IsInited)
                    {
                        MessageBox.Show("创建库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Writes the chosen languages, description and creator into the new dictionary
                    // file itself.
                    de.SetSourceLanguage(db.SourceLanguage);
                    de.SetTargetLanguage(db.TargetLanguage);
                    de.SetDescription(db.Description);
                    de.SetInfoValue("CreateUser", Global.UserName);
                    de.SetInfoValue("CreateDate", db.createDate);
                    //插入到容器
                    GlobalEngines.dictEngines.AddEngine(de);
                    //记录选词记录
                    try
                    {
                        const string dictKey = "Dict";
                        // The new dictionary joins the remembered selection only if its pair
                        // matches the current direction or its reverse. The list is saved under a
                        // key built from the language ids; for example, SourceLan 1 and TargetLan
                        // 2 give "1-2_Dict". Any exception in this block is swallowed, so creation
                        // still counts as a success.
                        if (de.SourceLanguage == Global.SourceLan && de.TargetLanguage == Global.TargetLan)
                        {
                            // The name is appended after a ";" even when the list is empty, so the
                            // list can begin with a separator.
                            Global.SelectedDictEngineNames = Global.SelectedDictEngineNames + ";" + de.Name;
                            GlobalEngines.dictEngines.SelectedEngineNames = Global.SelectedDictEngineNames;
                            string prefix = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";
                            string key_name = prefix + dictKey;
                            Global.appEngine.SetSettingValue(key_name, Global.SelectedDictEngineNames);
                        }
                        else if (de.SourceLanguage == Global.TargetLan && de.TargetLanguage == Global.SourceLan)
                        {
                            // For the reverse direction the setting is saved, but the container's
                            // SelectedEngineNames is left unchanged.
                            Global.DeWaySelectedDictEngineNames = Global.DeWaySelectedDictEngineNames + ";" + de.Name;
                            string prefix = Global.TargetLan.ToString() + "-" + Global.SourceLan.ToString() + "_";
                            string key_name = prefix + dictKey;
                            Global.appEngine.SetSettingValue(key_name, Global.DeWaySelectedDictEngineNames);
                        }
                    }
                    catch
                    { }
                }
                else
                {//网络版，上传创建
                    // In network mode the server record is the whole creation, and no local file
                    // or engine is made.
                    if (!GlobalNetEngines.netDictEngine.AddDictDB(db))
                    {
                        MessageBox.Show("创建库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                //触发添加成功事件
                if (addFinishedHandler != null)
                {
                    // Listeners run before DialogResult is set and the form closes.
                    addFinishedHandler(this, new AddEventArgs(db));
                }
                DialogResult = DialogResult.OK;
                Close();
            }
		}

		private void AddLanguagesToComboBox(model.Language[] lans,System.Windows.Forms.ComboBox cbx)
		{
			// A null or empty array leaves the combo box's existing items untouched.
			if(lans == null || cbx == null)	return;
			if(lans.Length < 1)	return;
			// The list shows each Language's "name" member, while the items themselves stay
			// Language objects for GetSelectLanId.
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);

		}
		private void SelectLanguageItemByLanId(System.Windows.Forms.ComboBox cbx,int lanId)
		{
			if(cbx.Items.Count > 0)
			{
				model.Language lanObj = null;
				// lanObj is not reset on each pass, so a failed cast keeps the previous item. The
				// null check therefore stops the scan only when the first item fails. If no id
				// matches, the current selection is left as it is.
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						lanObj = (model.Language)cbx.Items[i];
					}
					catch
					{}
					if(lanObj == null)	return;
					if(lanObj.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Returns the selected Language's id, or -1 when the list is empty or nothing is selected.
		/// </summary>
		private int GetSelectLanId(System.Windows.Forms.ComboBox cbx)
		{
			int lanid = -1;
			if(cbx.Items.Count > 0)
			{
				model.Language lanObj = null;
				try
				{
					lanObj = (model.Language)cbx.SelectedItem;
				}
				catch
				{}
				if(lanObj != null)
				{
					lanid = lanObj.id;
				}
			}
			return lanid;
		}


		/// <summary>
		/// Load calls this with Global.Languages, so any earlier call made before the form loads is
		/// overwritten by it.
		/// </summary>
		public void SetLanguages(model.Language[] languages)
		{
			Languages = languages;
			AddLanguagesToComboBox(languages,cbxSourceLan);
			AddLanguagesToComboBox(languages,cbxTargetLan);
			SelectLanguageItemByLanId(cbxSourceLan,Global.SourceLan);
			SelectLanguageItemByLanId(cbxTargetLan,Global.TargetLan);
		}

		private void frmAddDatabase_Load(object sender, System.EventArgs e)
		{
			SetLanguages(Global.Languages);
		}
	}
}
