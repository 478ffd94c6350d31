/*
 * Defines a term for the current language direction and saves it either to the local term engine
 * or to the server. On Load, the domain list is filled from Global.Domains, the current domain and
 * sub-domain are preselected, and the title gets the direction string. The local-save box is shown
 * only in the net app version; otherwise it stays hidden and checked, so saves go local. The OK
 * handler validates domain, name, meaning and sub-domain, fills a model.Word, checks the relevant
 * right, saves, raises AddFinished and closes. Closing is cancelled and the form is hidden
 * instead, so the instance and its field values persist between uses.
 */
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// frmAddTerm 的摘要说明。
	/// </summary>
	public class frmAddTerm : System.Windows.Forms.Form
	{
        private Panel pnlMain;
        private Button btnCancel;
        private Button btnOk;
        private GroupBox gbxMain;
        private TextBox edtRemark;
        private Label lblRemark;
        private System.Windows.Forms.ComboBox cbxDomain;
        private Label lblDomain;
        private TextBox edtMeaning;
        private Label lblMeaning;
        private TextBox edtName;
        private Label lblName;
        private CheckBox chbxSaveToLocal;
        private TextBox edtSubDomain;
        private Label lblSubDomain;
        private CheckBox cbhxSaveAsAcronym;
        private Label lblWholeName;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// 构造函数
		/// </summary>
		public frmAddTerm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlMain = new System.Windows.Forms.Panel();
            this.chbxSaveToLocal = new System.Windows.Forms.CheckBox();
            this.gbxMain = new System.Windows.Forms.GroupBox();
            this.edtSubDomain = new System.Windows.Forms.TextBox();
            this.lblSubDomain = new System.Windows.Forms.Label();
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
            this.pnlMain.Controls.Add(this.chbxSaveToLocal);
            this.pnlMain.Controls.Add(this.gbxMain);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(354, 296);
            this.pnlMain.TabIndex = 3;
            // 
            // chbxSaveToLocal
            // 
            this.chbxSaveToLocal.Location = new System.Drawing.Point(35, 258);
            this.chbxSaveToLocal.Name = "chbxSaveToLocal";
            this.chbxSaveToLocal.Size = new System.Drawing.Size(125, 37);
            this.chbxSaveToLocal.TabIndex = 20;
            this.chbxSaveToLocal.Text = "保存到本地术语库";
            this.chbxSaveToLocal.Visible = false;
            // 
            // gbxMain
            // 
            this.gbxMain.Controls.Add(this.lblWholeName);
            this.gbxMain.Controls.Add(this.cbhxSaveAsAcronym);
            this.gbxMain.Controls.Add(this.edtSubDomain);
            this.gbxMain.Controls.Add(this.lblSubDomain);
            this.gbxMain.Controls.Add(this.edtRemark);
            this.gbxMain.Controls.Add(this.lblRemark);
            this.gbxMain.Controls.Add(this.cbxDomain);
            this.gbxMain.Controls.Add(this.lblDomain);
            this.gbxMain.Controls.Add(this.edtMeaning);
            this.gbxMain.Controls.Add(this.lblMeaning);
            this.gbxMain.Controls.Add(this.edtName);
            this.gbxMain.Controls.Add(this.lblName);
            this.gbxMain.Location = new System.Drawing.Point(19, 9);
            this.gbxMain.Name = "gbxMain";
            this.gbxMain.Size = new System.Drawing.Size(317, 247);
            this.gbxMain.TabIndex = 0;
            this.gbxMain.TabStop = false;
            this.gbxMain.Tag = "0";
            // 
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(63, 120);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.Size = new System.Drawing.Size(233, 21);
            this.edtSubDomain.TabIndex = 21;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(17, 122);
            this.lblSubDomain.Name = "lblSubDomain";
            this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
            this.lblSubDomain.TabIndex = 20;
            this.lblSubDomain.Text = "子专业";
            this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtRemark
            // 
            this.edtRemark.Location = new System.Drawing.Point(62, 154);
            this.edtRemark.MaxLength = 500;
            this.edtRemark.Multiline = true;
            this.edtRemark.Name = "edtRemark";
            this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtRemark.Size = new System.Drawing.Size(234, 56);
            this.edtRemark.TabIndex = 17;
            this.edtRemark.Text = "";
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.Location = new System.Drawing.Point(25, 155);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(29, 17);
            this.lblRemark.TabIndex = 16;
            this.lblRemark.Text = "备注";
            this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxDomain
            // 
            this.cbxDomain.Location = new System.Drawing.Point(62, 88);
            this.cbxDomain.Name = "cbxDomain";
            this.cbxDomain.Size = new System.Drawing.Size(234, 20);
            this.cbxDomain.TabIndex = 15;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(28, 91);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(29, 17);
            this.lblDomain.TabIndex = 14;
            this.lblDomain.Text = "专业";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtMeaning
            // 
            this.edtMeaning.Location = new System.Drawing.Point(62, 56);
            this.edtMeaning.MaxLength = 100;
            this.edtMeaning.Name = "edtMeaning";
            this.edtMeaning.Size = new System.Drawing.Size(234, 21);
            this.edtMeaning.TabIndex = 13;
            this.edtMeaning.Text = "";
            // 
            // lblMeaning
            // 
            this.lblMeaning.AutoSize = true;
            this.lblMeaning.Location = new System.Drawing.Point(28, 60);
            this.lblMeaning.Name = "lblMeaning";
            this.lblMeaning.Size = new System.Drawing.Size(29, 17);
            this.lblMeaning.TabIndex = 12;
            this.lblMeaning.Text = "解释";
            this.lblMeaning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtName
            // 
            this.edtName.Location = new System.Drawing.Point(62, 25);
            this.edtName.MaxLength = 100;
            this.edtName.Name = "edtName";
            this.edtName.Size = new System.Drawing.Size(234, 21);
            this.edtName.TabIndex = 11;
            this.edtName.Text = "";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(28, 29);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 17);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "术语";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(264, 264);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(171, 264);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cbhxSaveAsAcronym
            // 
            this.cbhxSaveAsAcronym.Location = new System.Drawing.Point(30, 218);
            this.cbhxSaveAsAcronym.Name = "cbhxSaveAsAcronym";
            this.cbhxSaveAsAcronym.Size = new System.Drawing.Size(128, 24);
            this.cbhxSaveAsAcronym.TabIndex = 23;
            this.cbhxSaveAsAcronym.Text = "保存为缩略语";
            this.cbhxSaveAsAcronym.CheckedChanged += new System.EventHandler(this.cbhxSaveAsAcronym_CheckedChanged);
            // 
            // lblWholeName
            // 
            this.lblWholeName.AutoSize = true;
            this.lblWholeName.Location = new System.Drawing.Point(19, 172);
            this.lblWholeName.Name = "lblWholeName";
            this.lblWholeName.Size = new System.Drawing.Size(42, 17);
            this.lblWholeName.TabIndex = 27;
            this.lblWholeName.Text = "(全称)";
            this.lblWholeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWholeName.Visible = false;
            // 
            // frmAddTerm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(354, 296);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddTerm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "术语定义";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAddItem_Closing);
            this.Load += new System.EventHandler(this.frmAddItem_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // The domain box is not a DropDownList, so typed text is accepted, but only if
            // Global.GetDomainIdName resolves it to an id other than -1.
            string domain = this.cbxDomain.Text.Trim();
            if (domain.Length < 1)
            {
                MessageBox.Show("必须填写专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int domainId = Global.GetDomainIdName(domain);
            if (domainId == -1)
            {
                MessageBox.Show("填写的专业不存在，请从列表中选择！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            model.Word upWord = new model.Word();
            upWord.Name = this.edtName.Text.Trim();
            upWord.Meaning = this.edtMeaning.Text.Trim();
            // The domain is validated first, then name, then meaning, each trimmed and required to
            // be non-empty.
            if (upWord.Name.Length < 1)
            {
                MessageBox.Show("术语名称不能为空，请填写！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (upWord.Meaning.Length < 1)
            {
                MessageBox.Show("术语解释不能为空，请填写！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Direction comes from the global current languages, and Speech is fixed at 0.
            upWord.SourceLanguage = Global.SourceLan;
            upWord.TargetLanguage = Global.TargetLan;
            upWord.Domain = domainId;
            upWord.Speech = 0;
            upWord.Remark = this.edtRemark.Text.Trim();
            upWord.ExString = this.edtSubDomain.Text.Trim();
            // ExString carries the sub-domain. When CheckSubDomain returns false, this handler
            // returns without showing a message of its own.
            if (!Share.CheckSubDomain(upWord.ExString, true))
            {
                return;
            }
            // ExInt is set to 1 only for acronyms; otherwise it keeps the model.Word default.
            if (this.cbhxSaveAsAcronym.Checked)
            {
                upWord.ExInt = 1;
            }
            upWord.UserId = Global.UserId;
            int r = -1;
            // A local save checks right "2001" only in the net app version while online; in any
            // other case it proceeds with no right check.
            if (this.chbxSaveToLocal.Checked)
            {
                if (Global.isAppNetVer && Global.IsOnline)
                {
                    if (!Share.IsHasRightIntime("2001"))
                    {
                        MessageBox.Show("没有保存到本地权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                r = GlobalEngines.termEngines.AddWord(upWord);
            }
            else
            {
                // A server save always requires right "3001".
                if (!Share.IsHasRightIntime("3001"))
                {
                    MessageBox.Show("没有增加术语到服务器权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                r = GlobalNetEngines.netDictEngine.AddTerm(upWord);
            }
            // A negative result from either engine means failure, and the form stays open.
            if (r < 0)
            {
                MessageBox.Show("增加失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (this.AddFinished != null)
            {
                this.AddFinished(this, new frmAddTerm.AddEventArgs(upWord));
            }

            // Close is intercepted by frmAddItem_Closing, so the form is only hidden.
            this.Close();
		}

		/// <summary>
		/// Prefills the term name; call it before showing the form, because Load does not clear the
		/// field.
		/// </summary>
		public void SetWordName(string name)
		{
			this.edtName.Text = name;
		}

		public void SetWordMeaning(string meaning)
		{
			this.edtMeaning.Text = meaning;
		}

		public class AddEventArgs : System.EventArgs
		{
			private model.Word _word;
			public AddEventArgs(model.Word word)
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
		public delegate void AddHandle(object sender, frmAddTerm.AddEventArgs e);

		public event frmAddTerm.AddHandle AddFinished = null;

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmAddItem_Load(object sender, System.EventArgs e)
		{
            AddDomainsToCombox(Global.Domains, cbxDomain);
            SelectDomainItemById(cbxDomain, Global.Domain);
            this.edtSubDomain.Text = Global.SubDomain.Trim();
            // Appends the direction string to the title each time Load runs.
            this.Text = "定义术语" + Global.GetLanWayString();

            if (Global.isAppNetVer)
            {
                this.chbxSaveToLocal.Visible = true;
            }
            else
            {
                this.chbxSaveToLocal.Visible = false;
                this.chbxSaveToLocal.Checked = true;
            }
		}


        /// <summary>
        /// Mirrors the language-list helper: it does nothing for null or empty input and displays
        /// the "name" member.
        /// </summary>
        private void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
        {
            if (domians == null || cbx == null) return;
            if (domians.Length < 1) return;
            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(domians);
        }

        /// <summary>
        /// Selects the first domain whose id matches; a failed cast keeps the previous item, so
        /// only the first element can end the scan early.
        /// </summary>
        private void SelectDomainItemById(ComboBox cbx, int id)
        {
            if (cbx.Items.Count > 0)
            {
                model.Domain item = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        item = (model.Domain)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    if (item == null) return;
                    if (item.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Every close request, whether from a button or the window frame, is cancelled and the
        /// form is hidden, so the instance is not disposed by these paths.
        /// </summary>
        private void frmAddItem_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// The full-name label is shown only while the acronym box is checked.
        /// </summary>
        private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
        {
            this.lblWholeName.Visible = this.cbhxSaveAsAcronym.Checked;
        }
    }
}
