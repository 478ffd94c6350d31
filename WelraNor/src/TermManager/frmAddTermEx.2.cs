/*
 * A dialog that collects a term's name, meaning, source and target languages, domain, subdomain,
 * remark and acronym flag, and adds it to the database held in DB. On load it fills the combo
 * boxes from the language and domain arrays and preselects items from DB or from Global defaults.
 * OK checks permission in network mode, validates the input, builds a model.Word and passes it to
 * the network or local engine. On success it raises AddFinished with the word and clears only the
 * meaning, so the form stays open for further entries.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.TermManager
{
	public class frmAddTermEx : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox gbxMain;
        private System.Windows.Forms.TextBox edtRemark;
        private System.Windows.Forms.Label lblRemark;
        private System.Windows.Forms.ComboBox cbxDomain;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.TextBox edtMeaning;
        private System.Windows.Forms.Label lblMeaning;
        private System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.ComboBox cbxSourceLan;
        private System.Windows.Forms.Label lblSourceLan;
        private System.Windows.Forms.ComboBox cbxTargetLan;
        private System.Windows.Forms.Label lblTargetLan;
        private System.Windows.Forms.TextBox edtSubDomain;
        private System.Windows.Forms.Label lblSubDomain;
        private System.Windows.Forms.CheckBox cbhxSaveAsAcronym;
        private System.Windows.Forms.Label lblWholeName;
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Target database. Its name is passed to the engines, and its language ids drive
        /// preselection on load. If it is null, OK does nothing and load skips language setup.
        /// </summary>
        public model.Database DB = new model.Database();
        /// <summary>
        /// Captured from Global when the form is constructed; assign a different array before Load
        /// to show other languages.
        /// </summary>
        public model.Language[] Languages = Global.Languages;
        public model.Domain[] Domains = Global.Domains;

        public frmAddTermEx()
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
            if (disposing)
            {
                if (components != null)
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
            this.gbxMain = new System.Windows.Forms.GroupBox();
            this.edtSubDomain = new System.Windows.Forms.TextBox();
            this.lblSubDomain = new System.Windows.Forms.Label();
            this.cbxTargetLan = new System.Windows.Forms.ComboBox();
            this.lblTargetLan = new System.Windows.Forms.Label();
            this.cbxSourceLan = new System.Windows.Forms.ComboBox();
            this.lblSourceLan = new System.Windows.Forms.Label();
            this.edtRemark = new System.Windows.Forms.TextBox();
            this.lblRemark = new System.Windows.Forms.Label();
            this.cbxDomain = new System.Windows.Forms.ComboBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.edtMeaning = new System.Windows.Forms.TextBox();
            this.lblMeaning = new System.Windows.Forms.Label();
            this.edtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.cbhxSaveAsAcronym = new System.Windows.Forms.CheckBox();
            this.lblWholeName = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.gbxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.cbhxSaveAsAcronym);
            this.pnlMain.Controls.Add(this.gbxMain);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(394, 327);
            this.pnlMain.TabIndex = 3;
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
            // 
            // gbxMain
            // 
            this.gbxMain.Controls.Add(this.lblWholeName);
            this.gbxMain.Controls.Add(this.edtSubDomain);
            this.gbxMain.Controls.Add(this.lblSubDomain);
            this.gbxMain.Controls.Add(this.cbxTargetLan);
            this.gbxMain.Controls.Add(this.lblTargetLan);
            this.gbxMain.Controls.Add(this.cbxSourceLan);
            this.gbxMain.Controls.Add(this.lblSourceLan);
            this.gbxMain.Controls.Add(this.edtRemark);
            this.gbxMain.Controls.Add(this.lblRemark);
            this.gbxMain.Controls.Add(this.cbxDomain);
            this.gbxMain.Controls.Add(this.lblDomain);
            this.gbxMain.Controls.Add(this.edtMeaning);
            this.gbxMain.Controls.Add(this.lblMeaning);
            this.gbxMain.Controls.Add(this.edtName);
            this.gbxMain.Controls.Add(this.lblName);
            this.gbxMain.Location = new System.Drawing.Point(23, 7);
            this.gbxMain.Name = "gbxMain";
            this.gbxMain.Size = new System.Drawing.Size(349, 281);
            this.gbxMain.TabIndex = 0;
            this.gbxMain.TabStop = false;
            // 
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(72, 179);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.Size = new System.Drawing.Size(248, 21);
            this.edtSubDomain.TabIndex = 24;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(27, 182);
            this.lblSubDomain.Name = "lblSubDomain";
            this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
            this.lblSubDomain.TabIndex = 23;
            this.lblSubDomain.Text = "子专业";
            this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxTargetLan
            // 
            this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLan.Location = new System.Drawing.Point(72, 118);
            this.cbxTargetLan.Name = "cbxTargetLan";
            this.cbxTargetLan.Size = new System.Drawing.Size(248, 20);
            this.cbxTargetLan.TabIndex = 3;
            // 
            // lblTargetLan
            // 
            this.lblTargetLan.AutoSize = true;
            this.lblTargetLan.Location = new System.Drawing.Point(15, 119);
            this.lblTargetLan.Name = "lblTargetLan";
            this.lblTargetLan.Size = new System.Drawing.Size(54, 17);
            this.lblTargetLan.TabIndex = 20;
            this.lblTargetLan.Text = "解释语言";
            this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxSourceLan
            // 
            this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLan.Location = new System.Drawing.Point(72, 87);
            this.cbxSourceLan.Name = "cbxSourceLan";
            this.cbxSourceLan.Size = new System.Drawing.Size(248, 20);
            this.cbxSourceLan.TabIndex = 2;
            // 
            // lblSourceLan
            // 
            this.lblSourceLan.AutoSize = true;
            this.lblSourceLan.Location = new System.Drawing.Point(27, 89);
            this.lblSourceLan.Name = "lblSourceLan";
            this.lblSourceLan.Size = new System.Drawing.Size(42, 17);
            this.lblSourceLan.TabIndex = 18;
            this.lblSourceLan.Text = "源语言";
            this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtRemark
            // 
            this.edtRemark.Location = new System.Drawing.Point(72, 212);
            this.edtRemark.MaxLength = 500;
            this.edtRemark.Multiline = true;
            this.edtRemark.Name = "edtRemark";
            this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtRemark.Size = new System.Drawing.Size(248, 56);
            this.edtRemark.TabIndex = 5;
            this.edtRemark.Text = "";
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.Location = new System.Drawing.Point(35, 213);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(29, 17);
            this.lblRemark.TabIndex = 16;
            this.lblRemark.Text = "备注";
            this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxDomain
            // 
            this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDomain.Location = new System.Drawing.Point(72, 149);
            this.cbxDomain.Name = "cbxDomain";
            this.cbxDomain.Size = new System.Drawing.Size(248, 20);
            this.cbxDomain.TabIndex = 4;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(39, 151);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(29, 17);
            this.lblDomain.TabIndex = 14;
            this.lblDomain.Text = "专业";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtMeaning
            // 
            this.edtMeaning.Location = new System.Drawing.Point(72, 55);
            this.edtMeaning.MaxLength = 100;
            this.edtMeaning.Name = "edtMeaning";
            this.edtMeaning.Size = new System.Drawing.Size(248, 21);
            this.edtMeaning.TabIndex = 1;
            this.edtMeaning.Text = "";
            // 
            // lblMeaning
            // 
            this.lblMeaning.AutoSize = true;
            this.lblMeaning.Location = new System.Drawing.Point(38, 58);
            this.lblMeaning.Name = "lblMeaning";
            this.lblMeaning.Size = new System.Drawing.Size(29, 17);
            this.lblMeaning.TabIndex = 12;
            this.lblMeaning.Text = "解释";
            this.lblMeaning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtName
            // 
            this.edtName.Location = new System.Drawing.Point(72, 23);
            this.edtName.MaxLength = 100;
            this.edtName.Name = "edtName";
            this.edtName.Size = new System.Drawing.Size(248, 21);
            this.edtName.TabIndex = 0;
            this.edtName.Text = "";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(38, 28);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 17);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "术语";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(294, 295);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(194, 295);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cbhxSaveAsAcronym
            // 
            this.cbhxSaveAsAcronym.Location = new System.Drawing.Point(56, 296);
            this.cbhxSaveAsAcronym.Name = "cbhxSaveAsAcronym";
            this.cbhxSaveAsAcronym.Size = new System.Drawing.Size(135, 24);
            this.cbhxSaveAsAcronym.TabIndex = 13;
            this.cbhxSaveAsAcronym.Text = "保存为缩略语";
            this.cbhxSaveAsAcronym.CheckedChanged += new System.EventHandler(this.cbhxSaveAsAcronym_CheckedChanged);
            // 
            // lblWholeName
            // 
            this.lblWholeName.AutoSize = true;
            this.lblWholeName.Location = new System.Drawing.Point(29, 232);
            this.lblWholeName.Name = "lblWholeName";
            this.lblWholeName.Size = new System.Drawing.Size(42, 17);
            this.lblWholeName.TabIndex = 25;
            this.lblWholeName.Text = "(全称)";
            this.lblWholeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWholeName.Visible = false;
            // 
            // frmAddTermEx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(394, 327);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddTermEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "增加术语";
            this.Load += new System.EventHandler(this.frmAddWordEx_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region 公共事件

        /// <summary>
        /// Carries the model.Word that was just stored, so AddFinished subscribers can refresh
        /// their views.
        /// </summary>
        public class AddEventArgs : EventArgs
        {
            model.Word _word;            
            
            public AddEventArgs(model.Word word)
            {
                _word = word;
            }

            public model.Word Word { get { return _word; } }
        }

        public delegate void AddHandle(object sender, AddEventArgs e);
        /// <summary>
        /// Backing delegate for AddFinished; it stays null until a handler subscribes.
        /// </summary>
        AddHandle l = null;

        public event AddHandle AddFinished
        {
            add { l += value; }
            remove { l -= value; }
        }
        #endregion

        #region 事件处理

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
             
        /// <summary>
        /// Order matters: permission first (network mode only), then the DB null check, then
        /// required fields, then subdomain validation, and the save last.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (Global.IsDBmanagerNetVer)
            {
                bool isHasRight = false;
                // Comparison is case-insensitive through ToLower; any other user needs the right
                // code passed to IsUserHasRight.
                if (Global.UserName.ToLower() == "admin")
                {
                    isHasRight = true;
                }
                else
                {
                    isHasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "3001");
                }

                if (!isHasRight)
                {
                    MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Returns silently, after the permission check has already passed.
            if (DB == null) return;

            model.Word word = new model.Word();
            word.Name = edtName.Text.Trim();
            word.Meaning = edtMeaning.Text.Trim();

            // Both fields are trimmed first, so whitespace-only input counts as empty.
            if (word.Name.Length < 1)
            {
                MessageBox.Show("术语名称不能为空，请填写！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (word.Meaning.Length < 1)
            {
                MessageBox.Show("术语解释不能为空，请填写！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Each helper yields -1 when its box is empty or has no selection, and that -1 is
            // stored as is.
            word.SourceLanguage = GetSelectLanId(cbxSourceLan);
            word.TargetLanguage = GetSelectLanId(cbxTargetLan);
            word.Domain         = GetSelectDomainId(cbxDomain);
            word.Speech         = 0;
            word.Remark         = edtRemark.Text.Trim();
            word.CreateDate     = DateTime.Now.ToString(Global.DateTimeFormat);
            word.UserId         = Global.UserId;
            word.ExString       = edtSubDomain.Text.Trim();
            // Returning false stops the save; anything shown to the user comes from CheckSubDomain
            // itself.
            if (!Share.CheckSubDomain(word.ExString, true))
            {
                return;
            }
            // ExInt is set to 1 only when the box is checked; otherwise it keeps whatever value
            // model.Word starts with.
            if (cbhxSaveAsAcronym.Checked)
            {
                word.ExInt = 1;
            }


            // Both engines report failure as a negative result; -1 stays only if neither branch
            // assigns.
            int re = -1;
            if (Global.IsDBmanagerNetVer)
            {
                re = GlobalNetEngines.netDictEngine.AddTerm(word, DB.name);
            }
            else
            {
                re = GlobalEngines.termEngines.AddWordToEngine(word, DB.name);
            }

            if (re < 0)
            {
                MessageBox.Show("增加失败!");
                return;
            }
            // Handlers are called only after a successful add, and before the success message box.
            if (l != null)
            {
                l(this, new AddEventArgs(word));
            }

            MessageBox.Show("增加成功！可继续增加。");
            // Name, languages, domain, subdomain, remark and the acronym flag are kept for the
            // next entry.
            edtMeaning.Text = "";
        }        
        #endregion

        #region 公用函数
        /// <summary>
        /// DisplayMember "name" makes the box show that member of each Domain. A null or empty
        /// array returns early and leaves the existing items in place.
        /// </summary>
        public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
        {
            if (domians == null || cbx == null) return;
            if (domians.Length < 1) return;

            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(domians);
        }

        /// <summary>
        /// Scans the items in order and selects the first one whose id matches; with no match, the
        /// selection is left unchanged. If the first item is not a model.Domain, the method returns
        /// without selecting anything.
        /// </summary>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            if (cbx.Items.Count > 0)
            {
                model.Domain domain = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        domain = (model.Domain)cbx.Items[i];
                    }
                    catch { }
                    if (domain == null) return;
                    if (domain.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Example: with no selection, SelectedItem is null and the result is -1. With a selected
        /// domain whose id is 5, the result is 5.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int re = -1;
            if (cbx.Items.Count > 0)
            {
                model.Domain domain = null;
                try
                {
                    domain = (model.Domain)cbx.SelectedItem;
                }
                catch { }
                if (domain != null)
                {
                    re = domain.id;
                }
            }
            return re;
        }

        /// <summary>
        /// Same as AddDomainsToCombox, but for languages; null or empty input leaves the box
        /// untouched.
        /// </summary>
        public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx)
        {
            if (lans == null || cbx == null) return;
            if (lans.Length < 1) return;

            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(lans);
        }

        /// <summary>
        /// Linear search by language id, with the same early return when the first item is not a
        /// model.Language.
        /// </summary>
        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                model.Language lan = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        lan = (model.Language)cbx.Items[i];
                    }
                    catch { }
                    if (lan == null) return;
                    if (lan.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the selected language's id, or -1 when the box is empty or nothing usable is
        /// selected.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int re = -1;
            if (cbx.Items.Count > 0)
            {
                model.Language lan = null;
                try
                {
                    lan = (model.Language)cbx.SelectedItem;
                }
                catch { }
                if (lan != null)
                {
                    re = lan.id;
                }
            }
            return re;
        }
        #endregion

        #region 窗口事件


        /// <summary>
        /// Both language boxes get the same list but separate preselection. Example: when
        /// DB.SourceLanguage is 0, Global.SourceLan is selected and the box stays editable. When it
        /// is 2, id 2 is selected and the box is locked.
        /// </summary>
        private void frmAddWordEx_Load(object sender, System.EventArgs e)
        {
            AddLanguagesToComboBox(Languages, cbxSourceLan);
            AddLanguagesToComboBox(Languages, cbxTargetLan);

            if (DB != null)
            {
                if (DB.SourceLanguage < 1)
                {
                    SelectLanguageItemByLanId(cbxSourceLan, Global.SourceLan);
                }
                else
                {
                    SelectLanguageItemByLanId(cbxSourceLan, DB.SourceLanguage);
                }

                if (DB.TargetLanguage < 1)
                {
                    SelectLanguageItemByLanId(cbxTargetLan, Global.TargetLan);
                }
                else
                {
                    SelectLanguageItemByLanId(cbxTargetLan, DB.TargetLanguage);
                }

                // A language box stays editable only when DB leaves that language unset (less than
                // 1).
                cbxSourceLan.Enabled = DB.SourceLanguage < 1;
                cbxTargetLan.Enabled = DB.TargetLanguage < 1;
            }
            
            // Domain and subdomain defaults come from Global and apply even when DB is null.
            AddDomainsToCombox(Domains, cbxDomain);
            SelectDomainItemById(cbxDomain, Global.Domain);
            edtSubDomain.Text = Global.SubDomain.Trim();
        }
        #endregion

        private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// The label starts hidden and is shown only while the acronym box is checked.
        /// </summary>
        private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
        {
            lblWholeName.Visible = cbhxSaveAsAcronym.Checked;
        }
    }    
}
