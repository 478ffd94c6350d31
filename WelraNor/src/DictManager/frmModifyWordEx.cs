/*
 * Lets the user edit an existing dictionary entry and save it. The entry's name stays read-only
 * and its languages are shown but disabled, while meaning, domain, sub-domain, remark and an
 * acronym flag can be changed. The caller sets Word, DB, Languages and Domains before showing the
 * form, and the Load handler copies Word into the controls. On OK, networked mode first checks the
 * user's right, then the controls are copied back into the same Word object. The entry is saved
 * through the networked or local engine, and only after a successful save are ModifyFinished
 * listeners told.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DictEngine;

namespace WelraNor.DictManager
{
	/// <summary>
	/// 单词编辑
	/// </summary>
    public class frmModifyWordEx : System.Windows.Forms.Form
    {
        /// <summary>
        /// Signature of the ModifyFinished event; the args carry the Word that was just saved.
        /// </summary>
        public delegate void ModifyHandle(object sender, ModifyEventArgs e);

        /// <summary>
        /// Carries the saved Word to ModifyFinished listeners; the word cannot be changed after
        /// construction.
        /// </summary>
        public class ModifyEventArgs : EventArgs
        {
            private model.Word _word;

            public ModifyEventArgs(model.Word word)
            {
                this._word = word;
            }

            public model.Word Word
            {
                get
                {
                    return (_word);
                }
            }
        }

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.GroupBox gbxMain;
        private System.Windows.Forms.ComboBox cbxTargetLan;
        private System.Windows.Forms.Label lblTargetLan;
        private System.Windows.Forms.ComboBox cbxSourceLan;
        private System.Windows.Forms.Label lblSourceLan;
        private System.Windows.Forms.TextBox edtRemark;
        private System.Windows.Forms.Label lblRemark;
        private System.Windows.Forms.ComboBox cbxDomain;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.TextBox edtMeaning;
        private System.Windows.Forms.Label lblMeaning;
        private System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TextBox edtSubDomain;
        private System.Windows.Forms.Label lblSubDomain;
        private System.Windows.Forms.CheckBox cbhxSaveAsAcronym;
        private System.Windows.Forms.Label lblWholeName;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Target dictionary; its name is passed to the save call, and when it is null the Load
        /// handler selects no language.
        /// </summary>
        public model.Database DB = null;
        /// <summary>
        /// Both default to the global lists and are read only in the Load handler, so any
        /// replacement must be assigned before the form loads.
        /// </summary>
        public model.Language[] Languages = Global.Languages;
        public model.Domain[] Domains = Global.Domains;

        /// <summary>
        /// Entry being edited; it must be set before Load, and it is edited in place rather than
        /// copied.
        /// </summary>
        public  model.Word Word = null;

        /// <summary>
        /// Backing delegate for ModifyFinished, raised once per successful save.
        /// </summary>
        private ModifyHandle modifyFinishedHandler = null;
        public event ModifyHandle ModifyFinished
        {
            add
            {
                modifyFinishedHandler += value;
            }
            remove
            {
                modifyFinishedHandler -= value;
            }
        }

        public frmModifyWordEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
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
            this.pnlMain.TabIndex = 4;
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
            this.gbxMain.TabIndex = 1;
            this.gbxMain.TabStop = false;
            // 
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(72, 180);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.Size = new System.Drawing.Size(248, 21);
            this.edtSubDomain.TabIndex = 24;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(25, 182);
            this.lblSubDomain.Name = "lblSubDomain";
            this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
            this.lblSubDomain.TabIndex = 23;
            this.lblSubDomain.Text = "子专业";
            this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxTargetLan
            // 
            this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLan.Enabled = false;
            this.cbxTargetLan.Location = new System.Drawing.Point(72, 118);
            this.cbxTargetLan.Name = "cbxTargetLan";
            this.cbxTargetLan.Size = new System.Drawing.Size(248, 20);
            this.cbxTargetLan.TabIndex = 3;
            // 
            // lblTargetLan
            // 
            this.lblTargetLan.AutoSize = true;
            this.lblTargetLan.Location = new System.Drawing.Point(14, 121);
            this.lblTargetLan.Name = "lblTargetLan";
            this.lblTargetLan.Size = new System.Drawing.Size(54, 17);
            this.lblTargetLan.TabIndex = 20;
            this.lblTargetLan.Text = "解释语言";
            this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxSourceLan
            // 
            this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLan.Enabled = false;
            this.cbxSourceLan.Location = new System.Drawing.Point(72, 87);
            this.cbxSourceLan.Name = "cbxSourceLan";
            this.cbxSourceLan.Size = new System.Drawing.Size(248, 20);
            this.cbxSourceLan.TabIndex = 2;
            // 
            // lblSourceLan
            // 
            this.lblSourceLan.AutoSize = true;
            this.lblSourceLan.Location = new System.Drawing.Point(26, 89);
            this.lblSourceLan.Name = "lblSourceLan";
            this.lblSourceLan.Size = new System.Drawing.Size(42, 17);
            this.lblSourceLan.TabIndex = 18;
            this.lblSourceLan.Text = "源语言";
            this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtRemark
            // 
            this.edtRemark.Location = new System.Drawing.Point(72, 211);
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
            this.lblRemark.Location = new System.Drawing.Point(34, 214);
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
            this.lblDomain.Location = new System.Drawing.Point(38, 152);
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
            this.lblMeaning.Location = new System.Drawing.Point(38, 59);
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
            this.edtName.ReadOnly = true;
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
            this.lblName.Text = "单词";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(301, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(200, 296);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cbhxSaveAsAcronym
            // 
            this.cbhxSaveAsAcronym.Location = new System.Drawing.Point(57, 296);
            this.cbhxSaveAsAcronym.Name = "cbhxSaveAsAcronym";
            this.cbhxSaveAsAcronym.Size = new System.Drawing.Size(135, 24);
            this.cbhxSaveAsAcronym.TabIndex = 13;
            this.cbhxSaveAsAcronym.Text = "保存为缩略语";
            this.cbhxSaveAsAcronym.CheckedChanged += new System.EventHandler(this.cbhxSaveAsAcronym_CheckedChanged);
            // 
            // lblWholeName
            // 
            this.lblWholeName.AutoSize = true;
            this.lblWholeName.Location = new System.Drawing.Point(27, 232);
            this.lblWholeName.Name = "lblWholeName";
            this.lblWholeName.Size = new System.Drawing.Size(42, 17);
            this.lblWholeName.TabIndex = 25;
            this.lblWholeName.Text = "(全称)";
            this.lblWholeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWholeName.Visible = false;
            // 
            // frmModifyWordEx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(394, 327);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmModifyWordEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "编辑词条";
            this.Load += new System.EventHandler(this.frmModifyWordEx_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void frmModifyWordEx_Load(object sender, System.EventArgs e)
        {
            // Reads Word without a null check, so Word must be assigned before the form is shown.
            this.edtName.Text = this.Word.Name;
            this.edtMeaning.Text = this.Word.Meaning;

            // The combo boxes are filled before selection, because the Select helpers match only
            // items already in the list.
            AddLanguagesToComboBox(this.Languages, this.cbxSourceLan);
            AddLanguagesToComboBox(this.Languages, this.cbxTargetLan);
            if (this.DB != null)
            {
                SelectLanguageItemByLanId(this.cbxSourceLan, this.Word.SourceLanguage);
                SelectLanguageItemByLanId(this.cbxTargetLan, this.Word.TargetLanguage);
            }
            AddDomainsToCombox(this.Domains, this.cbxDomain);
            // For example, with domains of ids 3 and 7 listed and Word.Domain equal to 7, this
            // sets SelectedIndex to 1; an id that is not listed leaves nothing selected.
            SelectDomainItemById(this.cbxDomain, this.Word.Domain);
            this.edtRemark.Text = this.Word.Remark;

            this.edtSubDomain.Text = this.Word.ExString;
            //根据该缩略语的标记设定“存为缩略语”的选项情况
            this.cbhxSaveAsAcronym.Checked = (this.Word.ExInt == 1);
            // Keeps the "(全称)" hint in step with the box, because setting Checked in code only
            // raises CheckedChanged when the value actually changes.
            this.lblWholeName.Visible = this.cbhxSaveAsAcronym.Checked;
        }

        /// <summary>
        /// 添加专业项到组合框
        /// </summary>
        /// <param name="domians">专业数组</param>
        /// <param name="cbx">组合框</param>
        public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
        {
            // A null or empty array leaves the combo box untouched, so old items and DisplayMember
            // stay as they were.
            if (domians == null || cbx == null) return;
            if (domians.Length <= 0) return;
            // Shows each item's "name" member and stores the Domain objects themselves, so later
            // code can cast items back to Domain.
            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(domians);
        }

        /// <summary>
        /// 按照专业的id设置当前项
        /// </summary>
        /// <param name="cbx">组合框</param>
        /// <param name="id">专业id</param>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            // Finds the first item whose id equals the given id and stops there. An item that
            // cannot be cast keeps the previous value, and the loop returns early if no Domain has
            // been read yet.
            if (cbx.Items.Count > 0)
            {
                model.Domain domain = null;

                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        domain = (model.Domain)cbx.Items[i];
                    }
                    catch
                    {
                    }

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
        /// 获取选择的专业id
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            // Returns -1 when the list is empty, nothing is selected or the selection is not a
            // Domain; otherwise it returns that domain's id.
            int result = -1;

            if (cbx.Items.Count > 0)
            {
                model.Domain domain = null;
                try
                {
                    domain = (model.Domain)cbx.SelectedItem;
                }
                catch
                {
                }

                if (domain != null)
                {
                    result = domain.id;
                }
            }

            return (result);
        }

        /// <summary>
        /// 添加语言项到组合框
        /// </summary>
        /// <param name="lans">语言数组</param>
        /// <param name="cbx">组合框</param>
        public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx)
        {
            if (lans == null || cbx == null) return;
            if (lans.Length <= 0) return;
            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(lans);
        }

        /// <summary>
        /// 按照语言的id设置当前语言项
        /// </summary>
        /// <param name="cbx">组合框</param>
        /// <param name="lanId">语言id</param>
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
                    catch
                    {
                    }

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
        /// 获取选择的语言id
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            // Same rule as GetSelectDomainId: -1 unless a Language is selected.
            int result = -1;

            if (cbx.Items.Count > 0)
            {
                model.Language lan = null;
                try
                {
                    lan = (model.Language)cbx.SelectedItem;
                }
                catch
                {
                }

                if (lan != null)
                {
                    result = lan.id;
                }
            }

            return (result);
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            bool ok;

            // The right check runs before any field of Word is touched, so a refused user leaves
            // the entry unchanged.
            if (Global.IsDBmanagerNetVer)
            {
                //客户端的时候要验证是否有编辑的权限
                ok = false;
                // The "admin" user, matched without regard to case, skips the server right lookup.
                if (Global.UserName.ToLower() == "admin")
                {
                    ok = true;
                }
                else
                {
                    ok = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "2002");
                }
                if (!ok)
                {
                    MessageBox.Show("没有权限！", "提示信息",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            if (this.Word != null)
            {
                // word refers to the same object as this.Word, so every assignment below changes
                // the caller's entry; the inputs are checked first and a failed save puts the
                // earlier values back.
                model.Word word = this.Word;

                // The text is trimmed first, so "  abc " is stored as "abc" and input of spaces
                // only has length 0 and is refused.
                if (this.edtMeaning.Text.Trim().Length < 1)
                {
                    MessageBox.Show("词解释不能为空，请填写！", "提示信息",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // If Share.CheckSubDomain rejects the value, the form stays open and nothing is
                // saved.
                if (!Share.CheckSubDomain(this.edtSubDomain.Text.Trim(), true))
                {//子专业格式验证 
                    return;
                }

                string oldMeaning = word.Meaning;
                int oldSourceLanguage = word.SourceLanguage;
                int oldTargetLanguage = word.TargetLanguage;
                int oldDomain = word.Domain;
                object oldSpeech = word.Speech;
                string oldRemark = word.Remark;
                object oldModifyUser = word.ModifyUser;
                string oldExString = word.ExString;
                object oldExInt = word.ExInt;

                word.Meaning = this.edtMeaning.Text.Trim();
                // Read back from the disabled combos. If nothing was selected on load, such as
                // when DB was null, these become -1.
                word.SourceLanguage = GetSelectLanId(this.cbxSourceLan);
                word.TargetLanguage = GetSelectLanId(this.cbxTargetLan);
                word.Domain = GetSelectDomainId(this.cbxDomain);
                // Speech is always reset to 0 here, whatever the entry held before.
                word.Speech = 0;
                word.Remark = this.edtRemark.Text.Trim();
                word.ModifyUser = Global.UserId;

                // The sub-domain is stored in ExString, the same field that Load read into
                // edtSubDomain.
                word.ExString = this.edtSubDomain.Text.Trim();

                // ExInt holds the acronym flag: 1 when the box is checked, 0 otherwise, matching
                // the test in Load.
                if (this.cbhxSaveAsAcronym.Checked)
                {
                    word.ExInt = 1;
                }
                else
                {
                    word.ExInt = 0;
                }

                ok = false;
                // The same mode flag as the right check picks the engine, so networked saves
                // always go through a user who passed that check.
                if (Global.IsDBmanagerNetVer)
                {
                    ok = GlobalNetEngines.netDictEngine.ModifyWord(word, this.DB.name);
                }
                else
                {
                    ok = GlobalEngines.dictEngines.ModifyWordFromEngine(word, this.DB.name);
                }
                if (!ok)
                {
                    word.Meaning = oldMeaning;
                    word.SourceLanguage = oldSourceLanguage;
                    word.TargetLanguage = oldTargetLanguage;
                    word.Domain = oldDomain;
                    word.Speech = RestoreValue(word.Speech, oldSpeech);
                    word.Remark = oldRemark;
                    word.ModifyUser = RestoreValue(word.ModifyUser, oldModifyUser);
                    word.ExString = oldExString;
                    word.ExInt = RestoreValue(word.ExInt, oldExInt);
                    MessageBox.Show("修改失败!");
                }
                else
                {
                    // Listeners are notified before the form closes, so they see the saved word
                    // while the dialog still exists. A failed save raises no event and keeps the
                    // form open.
                    if (modifyFinishedHandler != null)
                    {
                        modifyFinishedHandler(this, new ModifyEventArgs(word));
                    }
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Shows the "(全称)" hint beside the remark box only while the acronym option is checked.
        /// </summary>
        private void cbhxSaveAsAcronym_CheckedChanged(object sender, EventArgs e)
        {
            this.lblWholeName.Visible = this.cbhxSaveAsAcronym.Checked;
        }

        /// <summary>
        /// Returns a value kept earlier as object, typed like the member it is written back to.
        /// </summary>
        private static T RestoreValue<T>(T current, object saved)
        {
            return (T)saved;
        }
    }
}
