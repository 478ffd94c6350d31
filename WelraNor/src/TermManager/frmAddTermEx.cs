/*
 * A dialog that collects one term from the user and adds it to the database named by DB, through
 * the network dictionary engine when Global.IsDBmanagerNetVer is set and through the local term
 * engine otherwise. On load it fills both language boxes from Languages and the domain box from
 * Domains, then preselects entries from DB or from the Global defaults. Pressing OK checks rights
 * (network mode only), validates the text, builds a model.Word, stores it, and on success raises
 * AddFinished with that word. Callers must assign DB, Languages and Domains before the form loads,
 * because the Load handler reads them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.TermManager
{
	public class frmAddTermEx : System.Windows.Forms.Form
	{
        /// <summary>
        /// Event data for AddFinished; it carries the Word that was just stored successfully.
        /// </summary>
        public class  AddEventArgs: EventArgs 
        {
            private model.Word _word;
            public AddEventArgs(model.Word word)
            {
                this._word = word;
            }
            public model.Word Word 
            {
                get 
                {
                    return _word;
                }
            }
        }

        public delegate void AddHandle(object sender, AddEventArgs e);

        /// <summary>
        /// Custom accessors lock on the form instance while changing the addFinished delegate, so
        /// subscribing and unsubscribing from several threads do not lose handlers.
        /// </summary>
        public event AddHandle AddFinished 
        {
            add
            {
                lock (this)
                {
                    addFinished += value;
                }
            }
            remove
            {
                lock (this)
                {
                    addFinished -= value;
                }
            }
        }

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
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// DB is read both at load time and on every OK press; if it is null, OK does nothing and
        /// no language is preselected.
        /// </summary>
        public model.Database DB = new model.Database();
        /// <summary>
        /// Languages and Domains default to the Global arrays as they stand when the form is
        /// constructed; reassign them before Load to show other lists.
        /// </summary>
        public model.Language[] Languages = Global.Languages;
        public model.Domain[] Domains = Global.Domains;

        /// <summary>
        /// Backing delegate for AddFinished; it stays null while nobody is subscribed, so raising
        /// it needs the null check in btnOk_Click.
        /// </summary>
        private AddHandle addFinished = null;

		public frmAddTermEx()
		{
            //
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
        #region control's event methods

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each early return leaves the form open and the typed values intact, so the user can
        /// correct the input and press OK again.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // In network mode the user name "admin" (any letter case, because of ToLower) passes
            // without a lookup; every other user needs right "3001" from the user engine.
            if (Global.IsDBmanagerNetVer)
            {
                bool bHasRight = false;
                if (Global.UserName.ToLower() == "admin")
                {
                    bHasRight = true;
                }
                else
                {
                    bHasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "3001");
                }

                if (!bHasRight)
                {
                    MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            if (this.DB == null) return;

            model.Word newWord = new model.Word();

            newWord.Name = edtName.Text.Trim();
            newWord.Meaning = edtMeaning.Text.Trim();

            // Name and meaning are trimmed first, so input made only of spaces counts as empty.
            if (newWord.Name.Length < 1)
            {
                MessageBox.Show("术语名称不能为空，请填写！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (newWord.Meaning.Length < 1)
            {
                MessageBox.Show("术语解释不能为空，请填写！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // An empty box or a missing selection yields -1 from these helpers; the word is saved
            // with -1 in that case.
            newWord.SourceLanguage = GetSelectLanId(cbxSourceLan);
            newWord.TargetLanguage = GetSelectLanId(cbxTargetLan);
            newWord.Domain = GetSelectDomainId(cbxDomain);
            newWord.Speech = 0;
            newWord.Remark = edtRemark.Text.Trim();
            // CreateDate is stored as text in Global.DateTimeFormat, not as a DateTime.
            newWord.CreateDate = DateTime.Now.ToString(Global.DateTimeFormat);
            newWord.UserId = Global.UserId;


            
            newWord.ExString = edtSubDomain.Text.Trim();

            // When the subdomain check fails, the method returns without saving; no message is
            // shown from this method.
            if (!WelraNor.Share.CheckSubDomain(newWord.ExString, true))
            {

                return;
            }


            // ExInt is only set to 1 when the acronym box is checked; otherwise it keeps the value
            // a new Word starts with.
            if (this.cbhxSaveAsAcronym.Checked)
            {
                newWord.ExInt = 1;
            }




            // Starts at -1 so that only a non-negative result from the engine counts as success.
            int iRet = -1;


            if (Global.IsDBmanagerNetVer)
            {
                iRet = GlobalNetEngines.netDictEngine.AddTerm(newWord, this.DB.name);
                
            }
            else
            {
              
                iRet = GlobalEngines.termEngines.AddWordToEngine(newWord, this.DB.name);
            }

            if (iRet < 0)
            {
                MessageBox.Show("增加失败!");
            }
            else
            {             

                // Subscribers are notified before the success message box, so a caller's list can
                // update while the message is still open.
                if (addFinished != null)
                {
                    addFinished(this, new AddEventArgs(newWord));
                }

                MessageBox.Show("增加成功！可继续增加。");
                // Only the meaning is cleared; the name, languages, domain, subdomain and remark
                // stay filled for the next entry.
                this.edtMeaning.Text = "";
            }
          
        }
        #endregion
        #region control's helper methods

        /// <summary>
        /// 向ComboBox中增加专业项
        /// </summary>
        public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
        {
            // A null or empty array leaves the combo box as it was, including any items it already
            // holds.
            if (domians == null || cbx == null) return;
            if (domians.Length < 1) return;

            // The box shows each item's "name" member, while the items themselves stay Domain
            // objects for GetSelectDomainId.
            cbx.DisplayMember = "name";
            cbx.Items.Clear();

            cbx.Items.AddRange(domians);
        }


        /// <summary>
        /// 选择Domain
        /// </summary>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            // Walks the items in order and selects the first Domain whose id matches; when nothing
            // matches, the current selection is unchanged.
            if (cbx.Items.Count > 0)
            {
                model.Domain dm = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        dm = (model.Domain)(cbx.Items[i]);
                    }
                    catch { }
                    if (dm == null) return;
                    if (dm.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 获得选中的Domain的Id,-1如果不存在
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            // Returns -1 when the box is empty, nothing is selected, or the selected item is not a
            // Domain.
            int id = -1;
            if (cbx.Items.Count > 0)
            {
                model.Domain dm = null;
                try
                {
                    dm = (model.Domain)(cbx.SelectedItem);
                }
                catch { }
                if (dm != null)
                {
                    id = dm.id;
                }
            }
            return id;
        }

        /// <summary>
        /// Same rules as AddDomainsToCombox: null or empty input leaves the box untouched.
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
        /// Selects the first Language whose id equals lanId; with no match, the selection does not
        /// change.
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
                        lan = (model.Language)(cbx.Items[i]);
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
        /// Returns -1 for an empty box, no selection, or a selected item that is not a Language.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int id = -1;
            if (cbx.Items.Count > 0)
            {
                model.Language lan = null;
                try
                {
                    lan = (model.Language)(cbx.SelectedItem);
                }
                catch { }
                if (lan != null)
                {
                    id = lan.id;
                }
            }
            return id;
        }
        #endregion

        /// <summary>
        /// Languages are loaded into both boxes before any selection, because the select helpers
        /// only search items already present.
        /// </summary>
        private void frmAddWordEx_Load(object sender, System.EventArgs e)
        {
            this.AddLanguagesToComboBox(this.Languages, this.cbxSourceLan);
            this.AddLanguagesToComboBox(this.Languages, this.cbxTargetLan);

            if (this.DB!=null)
            {
                // A DB language below 1 means the database does not fix it, so the Global default
                // is used. For example, SourceLanguage 0 selects Global.SourceLan, while 2 selects
                // the language with id 2.
                if (this.DB.SourceLanguage < 1)
                {
                    this.SelectLanguageItemByLanId(this.cbxSourceLan, Global.SourceLan);
                }
                else
                {
                    this.SelectLanguageItemByLanId(this.cbxSourceLan, this.DB.SourceLanguage);
                }

                if (this.DB.TargetLanguage < 1)
                {
                    this.SelectLanguageItemByLanId(this.cbxTargetLan, Global.TargetLan);
                }
                else
                {
                    this.SelectLanguageItemByLanId(this.cbxTargetLan, this.DB.TargetLanguage);
                }
                // A language box stays editable only when the database does not fix that language.
                // With SourceLanguage 2, cbxSourceLan is locked on id 2.
                this.cbxSourceLan.Enabled = this.DB.SourceLanguage < 1;
                this.cbxTargetLan.Enabled = this.DB.TargetLanguage < 1;
            }


            // Domains are filled and preselected from Global.Domain whether or not DB is null.
            this.AddDomainsToCombox(this.Domains, this.cbxDomain);
            this.SelectDomainItemById(this.cbxDomain, Global.Domain);

            
            // The subdomain starts as the trimmed Global.SubDomain, and btnOk_Click validates it
            // again before saving.
            this.edtSubDomain.Text = Global.SubDomain.Trim();
        }

        private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// The "(全称)" label next to the remark box is visible exactly while the acronym box is
        /// checked.
        /// </summary>
        private void cbhxSaveAsAcronym_CheckedChanged(object sender, EventArgs e)
        {
            this.lblWholeName.Visible = this.cbhxSaveAsAcronym.Checked;
        }
    }
}
