/*
 * Edits an existing term record that the caller puts in Word before showing the dialog, since the
 * Load handler reads Word without a null check. Load copies the record's name, meaning, languages,
 * domain, remark, sub-domain text and acronym flag into the controls, filling the combo boxes from
 * Languages and Domains. OK checks the user's right when the networked setting is on, writes the
 * control values back into that same Word object and saves it through either the network or the
 * local engine under DB.name. A reflection snapshot of Word's fields, taken before any edit, is
 * written back whenever validation or the save fails. On success, ModifyFinished subscribers get
 * the edited word and the dialog closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Global = WelraNor.Global;
using GlobalEngines = WelraNor.GlobalEngines;
using GlobalNetEngines = WelraNor.GlobalNetEngines;

namespace WelraNor.TermManager
{
    /// <summary>
    /// Summary description for frmModifyTermEx.
    /// </summary>
    public class frmModifyTermEx : System.Windows.Forms.Form
    {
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
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// When null, Load leaves both language boxes unselected; OK then stores -1 for both
        /// languages, because that is what GetSelectLanId returns when nothing is selected.
        /// </summary>
        public model.Database DB = null;
        /// <summary>
        /// Taken from the global lists when the form is built; assign a different array before Load
        /// to offer other choices.
        /// </summary>
        public model.Language[] Languages = WelraNor.Global.Languages;
        public model.Domain[] Domains = WelraNor.Global.Domains;
        /// <summary>
        /// Edited in place, so the caller's object holds the new values after a successful OK.
        /// </summary>
        public model.Word Word = null;
        public frmModifyTermEx()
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
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }

            base.Dispose( disposing );
        }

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
            this.edtSubDomain.Location = new System.Drawing.Point(72, 181);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.Size = new System.Drawing.Size(248, 21);
            this.edtSubDomain.TabIndex = 24;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(26, 183);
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
            this.lblTargetLan.Location = new System.Drawing.Point(14, 120);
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
            this.edtRemark.Location = new System.Drawing.Point(72, 214);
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
            this.lblRemark.Location = new System.Drawing.Point(35, 214);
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
            this.lblDomain.Location = new System.Drawing.Point(38, 150);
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
            this.lblMeaning.Location = new System.Drawing.Point(40, 58);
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
            this.lblName.Location = new System.Drawing.Point(40, 28);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 17);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "术语";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(302, 295);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(198, 295);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cbhxSaveAsAcronym
            // 
            this.cbhxSaveAsAcronym.Location = new System.Drawing.Point(58, 296);
            this.cbhxSaveAsAcronym.Name = "cbhxSaveAsAcronym";
            this.cbhxSaveAsAcronym.Size = new System.Drawing.Size(135, 24);
            this.cbhxSaveAsAcronym.TabIndex = 14;
            this.cbhxSaveAsAcronym.Text = "保存为缩略语";
            this.cbhxSaveAsAcronym.CheckedChanged += new System.EventHandler(this.cbhxSaveAsAcronym_CheckedChanged);
            // 
            // lblWholeName
            // 
            this.lblWholeName.AutoSize = true;
            this.lblWholeName.Location = new System.Drawing.Point(29, 232);
            this.lblWholeName.Name = "lblWholeName";
            this.lblWholeName.Size = new System.Drawing.Size(42, 17);
            this.lblWholeName.TabIndex = 26;
            this.lblWholeName.Text = "(全称)";
            this.lblWholeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWholeName.Visible = false;
            // 
            // frmModifyTermEx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(394, 327);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmModifyTermEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "编辑术语";
            this.Load += new System.EventHandler(this.frmModifyWordEx_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The combo boxes are filled before any selection is made, because the Select methods only
        /// scan items that are already present.
        /// </summary>
        private void frmModifyWordEx_Load(object sender, System.EventArgs e)
        {
            this.edtName.Text = Word.Name;
            this.edtMeaning.Text = Word.Meaning;
            //创建源语言下拉菜单
            AddLanguagesToComboBox(Languages, this.cbxSourceLan);
            //创建目标语言下拉菜单
            AddLanguagesToComboBox(Languages, this.cbxTargetLan);
           
            if (DB != null)
            {
                this.SelectLanguageItemByLanId(this.cbxSourceLan, Word.SourceLanguage);
                this.SelectLanguageItemByLanId(this.cbxTargetLan, Word.TargetLanguage);
            }
            //创建专业下拉菜单
            this.AddDomainsToCombox(Domains, this.cbxDomain);
            //添加选中的专业
            this.SelectDomainItemById(this.cbxDomain, Word.Domain);
            this.edtRemark.Text = this.Word.Remark;
            this.edtSubDomain.Text = this.Word.ExString;
            // Only the value 1 checks the box; any other ExInt value leaves it unchecked.
            this.cbhxSaveAsAcronym.Checked = (this.Word.ExInt == 1);
            // Set directly because CheckedChanged does not fire when Checked stays false, so the
            // label would not be updated otherwise.
            this.lblWholeName.Visible = this.cbhxSaveAsAcronym.Checked;
        }
        /// <summary>
        /// A null or empty array returns early and leaves the box's existing items untouched.
        /// DisplayMember makes each item show its name member.
        /// </summary>
        public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
        {
            if (domians == null || cbx == null)
                return;
            if (domians.Length < 1)
                return;

            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(domians);
        }
        /// <summary>
        /// Scans linearly and selects the first item whose id equals id. If nothing matches, the
        /// current selection stays as it is. If the first item is not a Domain, the scan stops at
        /// once.
        /// </summary>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            if (cbx.Items.Count > 0)
            {
                model.Domain td = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        td = (model.Domain)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    if (td == null)
                        return;

                    if (td.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the selected Domain's id, for example 7 when the chosen domain has id 7. Returns
        /// -1 when the box is empty, nothing is selected or the selected item is not a Domain.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int i = -1;
            if (cbx.Items.Count > 0)
            {
                model.Domain td = null;
                try
                {
                    td = (model.Domain)cbx.SelectedItem;
                }
                catch
                {
                }
                if (td != null)
                {
                    i = td.id;
                }
            }
            return i;
        }

        /// <summary>
        /// Works the same way as AddDomainsToCombox, but with Language items.
        /// </summary>
        public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx)
        {
            if (lans == null || cbx == null)
                return;
            if (lans.Length < 1)
                return;

            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(lans);
        }
        /// <summary>
        /// Works the same way as SelectDomainItemById: the first matching id wins, and no match
        /// leaves the selection unchanged.
        /// </summary>
        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                model.Language tl = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        tl = (model.Language)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    if (tl == null)
                        return;

                    if (tl.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns -1 when the box is empty, nothing is selected or the selected item is not a
        /// Language; otherwise it returns that item's id.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int i = -1;
            if (cbx.Items.Count > 0)
            {
                model.Language tl = null;
                try
                {
                    tl = (model.Language)cbx.SelectedItem;
                }
                catch
                {
                }
                if (tl != null)
                {
                    i = tl.id;
                }
            }
            return i;
        }

        /// <summary>
        /// Passes the same Word instance that was saved, not a copy.
        /// </summary>
        public class ModifyEventArgs : System.EventArgs
        {
            private model.Word _word;
            public ModifyEventArgs(model.Word word)
            {
                _word = word;

            }
            public model.Word Word
            {
                get
                {
                    return _word;
                }
            }
        }
        public delegate void ModifyHandle(object sender, ModifyEventArgs e);
        /// <summary>
        /// Synchronized accessors lock on the form instance, so concurrent subscribe and
        /// unsubscribe calls are serialized.
        /// </summary>
        public event ModifyHandle ModifyFinished
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                modifyFinishedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                modifyFinishedHandler -= value;
            }
        }

        private ModifyHandle modifyFinishedHandler = null;

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (Global.IsDBmanagerNetVer)
            {
                bool IsHasRight = false;
                // The comparison ignores case through ToLower. Any other user needs the named
                // right from the network user engine.
                if (Global.UserName.ToLower() == "admin")
                {
                    IsHasRight = true;
                }
                else
                {
                    IsHasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "3002");
                }
                if (!IsHasRight)
                {
                    MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // With a null Word the button does nothing and the dialog stays open.
            if (this.Word != null)
            {
                model.Word word = this.Word;
                // Taken before any assignment, so every early return can roll the object back to
                // exactly what the caller passed in.
                Dictionary<FieldInfo, object> savedFields = SaveWordFields(word);

                // The trimmed meaning must not be empty; whitespace alone counts as empty.
                word.Meaning = this.edtMeaning.Text.Trim();
                if (word.Meaning.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("术语解释不能为空，请填写！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    RestoreWordFields(word, savedFields);
                    return;
                }

                word.SourceLanguage = this.GetSelectLanId(this.cbxSourceLan);
                word.TargetLanguage = this.GetSelectLanId(this.cbxTargetLan);
                word.Domain = this.GetSelectDomainId(this.cbxDomain);
                // Speech is always reset to 0 on save, whatever it held before.
                word.Speech = 0;
                word.Remark = this.edtRemark.Text.Trim();

                word.ModifyUser = Global.UserId;
                word.ExString = edtSubDomain.Text.Trim();

                // A false result restores the snapshot and keeps the dialog open.
                if (!Share.CheckSubDomain(word.ExString, true))
                {
                    RestoreWordFields(word, savedFields);
                    return;
                }

                // The checkbox maps to 1 or 0, the reverse of the mapping applied in Load.
                if (cbhxSaveAsAcronym.Checked)
                {
                    word.ExInt = 1;
                }
                else
                {
                    word.ExInt = 0;
                }

                bool b = false;
                // The same flag chooses the storage path as the one that chose whether to check
                // rights, so network saves always pass the rights check first.
                if (Global.IsDBmanagerNetVer)
                {
                    b = GlobalNetEngines.netDictEngine.ModifyTerm(word, DB.name);
                }
                else
                {
                    b = GlobalEngines.termEngines.ModifyWordFromEngine(word, DB.name);
                }
                if (!b)
                {
                    System.Windows.Forms.MessageBox.Show("修改失败!");
                    RestoreWordFields(word, savedFields);
                    return;
                }
                // Subscribers run synchronously before the dialog closes, and they see the saved
                // values.
                if (modifyFinishedHandler != null)
                {
                    modifyFinishedHandler(this, new ModifyEventArgs(word));
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
        {
            lblWholeName.Visible = cbhxSaveAsAcronym.Checked;
        }

        /// <summary>
        /// Records every instance field declared on Word, private ones included. This is a shallow
        /// copy: reference-type fields are restored to the same objects, so changes made inside
        /// those objects are not undone.
        /// </summary>
        private static Dictionary<FieldInfo, object> SaveWordFields(model.Word w)
        {
            Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo f in typeof(model.Word).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                saved[f] = f.GetValue(w);
            return saved;
        }

        /// <summary>
        /// Writes each saved value back with reflection, overwriting whatever the failed edit
        /// assigned.
        /// </summary>
        private static void RestoreWordFields(model.Word w, Dictionary<FieldInfo, object> saved)
        {
            foreach (KeyValuePair<FieldInfo, object> p in saved)
                p.Key.SetValue(w, p.Value);
        }
    }


}
