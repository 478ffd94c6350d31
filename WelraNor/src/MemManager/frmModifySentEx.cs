/*
 * Edits one stored sentence in place. Sent must be set before the form loads, because the Load
 * handler reads it without a null check and copies it into the controls. On OK, the networked
 * edition first requires the user to be "admin" or to hold right "4002". The edited values are
 * then written back onto the Sent object, the sub-domain is checked with Share.CheckSubDomain, and
 * the sentence is saved through the network or local engine under DB.name. Only a successful save
 * raises ModifyFinished, sets DialogResult to OK and closes the dialog; a failed save shows a
 * message and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using model;
namespace WelraNor.MemManager
{
	/// <summary>
	/// frmModifySent 的摘要说明。
	/// </summary>
	public class frmModifySentEx : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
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
        private System.Windows.Forms.TextBox edtSubDomain;
        private System.Windows.Forms.Label lblSubDomain;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// When null, Load leaves both language boxes unselected. btnOk_Click reads DB.name, so
        /// saving needs this set.
        /// </summary>
        public model.Database DB = null;
        /// <summary>
        /// Taken from Global.Languages when the form is constructed; it can be replaced before Load
        /// runs.
        /// </summary>
        public model.Language[] Languages = Global.Languages;

        public model.Domain[] Domains = Global.Domains;

        /// <summary>
        /// The accessors are synchronized on the instance, so concurrent subscribe and unsubscribe
        /// calls cannot lose a handler from modifyFinishedHandler.
        /// </summary>
        public event ModifyHandle ModifyFinished
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                modifyFinishedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                modifyFinishedHandler -= value;
            }
        }
        public model.Sent Sent = null;

        /// <summary>
        /// Backing delegate for ModifyFinished. It is null while nobody listens, so it is checked
        /// before being invoked.
        /// </summary>
        private ModifyHandle modifyFinishedHandler = null;

        /// <summary>
        /// Carries the sentence that was just saved to ModifyFinished listeners.
        /// </summary>
        public class ModifyEventArgs : EventArgs
        {
            private model.Sent _sent;

            public ModifyEventArgs(model.Sent sent)
            {
                this._sent = sent;
            }

            public model.Sent Sent
            {
                get
                {
                    return _sent;
                }
            }
        };

        public delegate void ModifyHandle(object sender, ModifyEventArgs e);

        public frmModifySentEx()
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

		
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlMain = new System.Windows.Forms.Panel();
            this.gbxMain = new System.Windows.Forms.GroupBox();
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
            this.edtSubDomain = new System.Windows.Forms.TextBox();
            this.lblSubDomain = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.gbxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.gbxMain);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(434, 319);
            this.pnlMain.TabIndex = 4;
            // 
            // gbxMain
            // 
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
            this.gbxMain.Location = new System.Drawing.Point(20, 11);
            this.gbxMain.Name = "gbxMain";
            this.gbxMain.Size = new System.Drawing.Size(393, 264);
            this.gbxMain.TabIndex = 3;
            this.gbxMain.TabStop = false;
            // 
            // cbxTargetLan
            // 
            this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLan.Enabled = false;
            this.cbxTargetLan.Location = new System.Drawing.Point(267, 137);
            this.cbxTargetLan.Name = "cbxTargetLan";
            this.cbxTargetLan.Size = new System.Drawing.Size(101, 20);
            this.cbxTargetLan.TabIndex = 3;
            // 
            // lblTargetLan
            // 
            this.lblTargetLan.AutoSize = true;
            this.lblTargetLan.Location = new System.Drawing.Point(211, 140);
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
            this.cbxSourceLan.Location = new System.Drawing.Point(72, 137);
            this.cbxSourceLan.Name = "cbxSourceLan";
            this.cbxSourceLan.Size = new System.Drawing.Size(104, 20);
            this.cbxSourceLan.TabIndex = 2;
            // 
            // lblSourceLan
            // 
            this.lblSourceLan.AutoSize = true;
            this.lblSourceLan.Location = new System.Drawing.Point(27, 139);
            this.lblSourceLan.Name = "lblSourceLan";
            this.lblSourceLan.Size = new System.Drawing.Size(42, 17);
            this.lblSourceLan.TabIndex = 18;
            this.lblSourceLan.Text = "源语言";
            this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtRemark
            // 
            this.edtRemark.Location = new System.Drawing.Point(72, 203);
            this.edtRemark.MaxLength = 500;
            this.edtRemark.Multiline = true;
            this.edtRemark.Name = "edtRemark";
            this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtRemark.Size = new System.Drawing.Size(296, 45);
            this.edtRemark.TabIndex = 5;
            this.edtRemark.Text = "";
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.Location = new System.Drawing.Point(40, 205);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(29, 17);
            this.lblRemark.TabIndex = 16;
            this.lblRemark.Text = "备注";
            this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxDomain
            // 
            this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDomain.Location = new System.Drawing.Point(72, 170);
            this.cbxDomain.Name = "cbxDomain";
            this.cbxDomain.Size = new System.Drawing.Size(104, 20);
            this.cbxDomain.TabIndex = 4;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(39, 172);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(29, 17);
            this.lblDomain.TabIndex = 14;
            this.lblDomain.Text = "专业";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtMeaning
            // 
            this.edtMeaning.Location = new System.Drawing.Point(72, 78);
            this.edtMeaning.MaxLength = 500;
            this.edtMeaning.Multiline = true;
            this.edtMeaning.Name = "edtMeaning";
            this.edtMeaning.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.edtMeaning.Size = new System.Drawing.Size(296, 45);
            this.edtMeaning.TabIndex = 1;
            this.edtMeaning.Text = "";
            // 
            // lblMeaning
            // 
            this.lblMeaning.AutoSize = true;
            this.lblMeaning.Location = new System.Drawing.Point(39, 79);
            this.lblMeaning.Name = "lblMeaning";
            this.lblMeaning.Size = new System.Drawing.Size(29, 17);
            this.lblMeaning.TabIndex = 12;
            this.lblMeaning.Text = "解释";
            this.lblMeaning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtName
            // 
            this.edtName.Location = new System.Drawing.Point(72, 23);
            this.edtName.MaxLength = 500;
            this.edtName.Multiline = true;
            this.edtName.Name = "edtName";
            this.edtName.ReadOnly = true;
            this.edtName.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.edtName.Size = new System.Drawing.Size(296, 45);
            this.edtName.TabIndex = 0;
            this.edtName.Text = "";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(37, 26);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 17);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "源文";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(318, 284);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(214, 284);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(267, 170);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.TabIndex = 26;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(211, 174);
            this.lblSubDomain.Name = "lblSubDomain";
            this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
            this.lblSubDomain.TabIndex = 25;
            this.lblSubDomain.Text = "子专业";
            this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmModifySentEx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(434, 319);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmModifySentEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "编辑句子";
            this.Load += new System.EventHandler(this.frmModifySentEx_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The language boxes are disabled in the designer, so they only display the stored
        /// languages. Without DB they stay unselected, and GetSelectLanId then returns -1 for both
        /// when saving.
        /// </summary>
        private void frmModifySentEx_Load(object sender, EventArgs e)
        {
           
            edtName.Text = Sent.Source;
            edtMeaning.Text = Sent.Meaning;

            AddLanguagesToComboBox(Languages, cbxSourceLan);
            AddLanguagesToComboBox(Languages, cbxTargetLan);

            if (DB != null)
            {
                SelectLanguageItemByLanId(cbxSourceLan, Sent.SourceLanguage);
                SelectLanguageItemByLanId(cbxTargetLan, Sent.TargetLanguage);
            }

            AddDomainsToCombox(Domains, cbxDomain);
            SelectDomainItemById(cbxDomain, Sent.Domain);
            edtRemark.Text = Sent.Remark;
            edtSubDomain.Text = Sent.ExString;
        }

        /// <summary>
        /// A null or empty array returns early and leaves any existing items in place.
        /// DisplayMember "name" chooses which member of each domain is shown.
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
        /// Scans the items in order and selects the first whose id matches. With no match, the
        /// current selection stays as it was.
        /// </summary>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            if (cbx.Items.Count > 0)
            {
                model.Domain dm = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try { dm = (model.Domain)cbx.Items[i]; }
                    catch { }
                    // dm is declared outside the loop, so a failed cast keeps the previous item.
                    // Only a failed cast on item 0 leaves it null and ends the search. At later
                    // items the stale, already non-matching value simply lets the loop continue.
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
        /// Returns -1 when the box is empty, nothing is selected, or the selection is not a Domain.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int id = -1;
            if (cbx.Items.Count > 0)
            {
                model.Domain dm = null;
                try { dm = (model.Domain)cbx.SelectedItem; }
                catch { }
                if (dm != null)
                {
                    id = dm.id;
                }
            }
            return id;
        }

        public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx)
        {
            if (lans == null || cbx == null) return;
            if (lans.Length < 1) return;

            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(lans);
        }

        /// <summary>
        /// Works the same way as SelectDomainItemById, but matches Language.id.
        /// </summary>
        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                model.Language lan = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try { lan = (model.Language)cbx.Items[i]; }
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
        /// Returns -1 for an empty box, no selection, or a non-Language item. This happens for both
        /// languages whenever DB was null at load.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int id = -1;
            if (cbx.Items.Count > 0)
            {
                model.Language lan = null;
                try { lan = (model.Language)cbx.SelectedItem; }
                catch { }
                if (lan != null)
                {
                    id = lan.id;
                }
            }
            return id;
        }
        
		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // The right check runs before any field is touched, so a refused user leaves Sent
            // unchanged.
            if (Global.IsDBmanagerNetVer)
            {
                bool hasRight = false;
                // The comparison ignores case, so "Admin" also bypasses the rights lookup.
                if (Global.UserName.ToLower() == "admin")
                {
                    hasRight = true;
                }
                else
                {
                    hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "4002");
                }
                if (!(hasRight))
                {
                    MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            
            if (Sent != null)
            {
                // sent refers to the same object as Sent. The assignments below change it before
                // validation and saving, so the previous values are kept and put back if either
                // step fails.
                model.Sent sent = Sent;
                string oldMeaning = sent.Meaning;
                int oldSourceLanguage = sent.SourceLanguage;
                int oldTargetLanguage = sent.TargetLanguage;
                int oldDomain = sent.Domain;
                string oldRemark = sent.Remark;
                var oldModifyUser = sent.ModifyUser;
                string oldExString = sent.ExString;
                sent.Meaning = edtMeaning.Text.Trim();
                sent.SourceLanguage = GetSelectLanId(cbxSourceLan);
                sent.TargetLanguage = GetSelectLanId(cbxTargetLan);
                sent.Domain = GetSelectDomainId(cbxDomain);
                sent.Remark = edtRemark.Text.Trim();
                sent.ModifyUser = Global.UserId;
                sent.ExString = edtSubDomain.Text.Trim();
                // When the check rejects the sub-domain, the handler returns without saving or
                // closing, and the user can correct the text.
                if (!Share.CheckSubDomain(sent.ExString, true))               
                {
                    sent.Meaning = oldMeaning;
                    sent.SourceLanguage = oldSourceLanguage;
                    sent.TargetLanguage = oldTargetLanguage;
                    sent.Domain = oldDomain;
                    sent.Remark = oldRemark;
                    sent.ModifyUser = oldModifyUser;
                    sent.ExString = oldExString;
                    return;
                }

                bool res = false;
                if (Global.IsDBmanagerNetVer)
                {
                    // Both engines receive the edited sentence together with the database name.
                    res = GlobalNetEngines.netSentEngine.ModifySent(sent, DB.name);
                }
                else
                {
                    res = GlobalEngines.memEngines.ModifySentFromEngine(sent, DB.name);
                }
                if (!res)
                {
                    sent.Meaning = oldMeaning;
                    sent.SourceLanguage = oldSourceLanguage;
                    sent.TargetLanguage = oldTargetLanguage;
                    sent.Domain = oldDomain;
                    sent.Remark = oldRemark;
                    sent.ModifyUser = oldModifyUser;
                    sent.ExString = oldExString;
                    MessageBox.Show("修改失败!");
                }
                else
                {
                    // Listeners run before DialogResult is set and the form closes, so they see
                    // the dialog still open.
                    if (modifyFinishedHandler != null)
                    {
                        modifyFinishedHandler(this, new ModifyEventArgs(sent));
                    }
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }                     
		}
	}
}
