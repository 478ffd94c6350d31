/*
 * Dialog for scoring one project member: it shows the project and member, loads that member's
 * saved score record for the project, and saves five 1–100 scores plus a remark. Callers set
 * ProjectId, ProjectName, UserName and ManagerType before showing the form, because the Load
 * handler reads them. The Load handler fills the boxes from Share.GetProMark, and OK validates
 * through CheckData and then fetches that record again. A record id of -10000 is treated as "not
 * yet stored", so OK adds the record; any other id modifies it. On success, OK raises AddFinished
 * with the saved record.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace WelraNor
{
	/// <summary>
	/// frmAddMark 的摘要说明。
	/// </summary>
	public class frmAddMark : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lnlRemark;
        private System.Windows.Forms.TextBox edtRemark;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox edtTermMark;
        private System.Windows.Forms.TextBox edtUserName;
        private System.Windows.Forms.TextBox edtProName;
        private System.Windows.Forms.TextBox edtSourceMark;
        private System.Windows.Forms.TextBox edtLanguageMark;
        private System.Windows.Forms.TextBox edtDptMark;
        private System.Windows.Forms.GroupBox gbxMain;
        private System.Windows.Forms.Label lblDpt;
        private System.Windows.Forms.Label lblTerm;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.Label lblWhole;
        /// <summary>
        /// Overall score box; its value is saved to the record's extMark field.
        /// </summary>
        private System.Windows.Forms.TextBox edtWholeMark;
        private System.Windows.Forms.Label lblUserName;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		//所属项目的ID
		public int ProjectId = -1;
		//项目名称
		public string ProjectName = "";
		//用户ID
		public int UserId = -1;
		//用户名
		public string UserName = "";
		//操作人类别:1生成人,2审核人,3查看人
		public int ManagerType = 1;

		/// <summary>
		/// Only builds the controls; the public fields are read later in the Load handler, so they
		/// can still be set after construction.
		/// </summary>
		public frmAddMark()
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
			this.gbxMain = new System.Windows.Forms.GroupBox();
			this.edtLanguageMark = new System.Windows.Forms.TextBox();
			this.edtSourceMark = new System.Windows.Forms.TextBox();
			this.lblDpt = new System.Windows.Forms.Label();
			this.edtDptMark = new System.Windows.Forms.TextBox();
			this.edtTermMark = new System.Windows.Forms.TextBox();
			this.lblTerm = new System.Windows.Forms.Label();
			this.lnlRemark = new System.Windows.Forms.Label();
			this.edtRemark = new System.Windows.Forms.TextBox();
			this.lblSource = new System.Windows.Forms.Label();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.edtUserName = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.edtProName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.edtWholeMark = new System.Windows.Forms.TextBox();
			this.lblWhole = new System.Windows.Forms.Label();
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
			this.pnlMain.Size = new System.Drawing.Size(426, 320);
			this.pnlMain.TabIndex = 0;
			// 
			// gbxMain
			// 
			this.gbxMain.Controls.Add(this.edtWholeMark);
			this.gbxMain.Controls.Add(this.lblWhole);
			this.gbxMain.Controls.Add(this.edtLanguageMark);
			this.gbxMain.Controls.Add(this.edtSourceMark);
			this.gbxMain.Controls.Add(this.lblDpt);
			this.gbxMain.Controls.Add(this.edtDptMark);
			this.gbxMain.Controls.Add(this.edtTermMark);
			this.gbxMain.Controls.Add(this.lblTerm);
			this.gbxMain.Controls.Add(this.lnlRemark);
			this.gbxMain.Controls.Add(this.edtRemark);
			this.gbxMain.Controls.Add(this.lblSource);
			this.gbxMain.Controls.Add(this.lblLanguage);
			this.gbxMain.Controls.Add(this.edtUserName);
			this.gbxMain.Controls.Add(this.lblUserName);
			this.gbxMain.Controls.Add(this.edtProName);
			this.gbxMain.Controls.Add(this.lblName);
			this.gbxMain.Location = new System.Drawing.Point(18, 13);
			this.gbxMain.Name = "gbxMain";
			this.gbxMain.Size = new System.Drawing.Size(390, 267);
			this.gbxMain.TabIndex = 3;
			this.gbxMain.TabStop = false;
			// 
			// edtLanguageMark
			// 
			this.edtLanguageMark.Location = new System.Drawing.Point(270, 134);
			this.edtLanguageMark.MaxLength = 3;
			this.edtLanguageMark.Name = "edtLanguageMark";
			this.edtLanguageMark.Size = new System.Drawing.Size(103, 21);
			this.edtLanguageMark.TabIndex = 2;
			this.edtLanguageMark.Text = "";
			// 
			// edtSourceMark
			// 
			this.edtSourceMark.Location = new System.Drawing.Point(77, 134);
			this.edtSourceMark.MaxLength = 3;
			this.edtSourceMark.Name = "edtSourceMark";
			this.edtSourceMark.Size = new System.Drawing.Size(103, 21);
			this.edtSourceMark.TabIndex = 1;
			this.edtSourceMark.Text = "";
			// 
			// lblDpt
			// 
			this.lblDpt.Location = new System.Drawing.Point(208, 171);
			this.lblDpt.Name = "lblDpt";
			this.lblDpt.Size = new System.Drawing.Size(55, 23);
			this.lblDpt.TabIndex = 31;
			this.lblDpt.Text = "译文排版";
			this.lblDpt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtDptMark
			// 
			this.edtDptMark.Location = new System.Drawing.Point(270, 171);
			this.edtDptMark.MaxLength = 3;
			this.edtDptMark.Name = "edtDptMark";
			this.edtDptMark.Size = new System.Drawing.Size(104, 21);
			this.edtDptMark.TabIndex = 4;
			this.edtDptMark.Text = "";
			// 
			// edtTermMark
			// 
			this.edtTermMark.Location = new System.Drawing.Point(76, 171);
			this.edtTermMark.MaxLength = 3;
			this.edtTermMark.Name = "edtTermMark";
			this.edtTermMark.Size = new System.Drawing.Size(103, 21);
			this.edtTermMark.TabIndex = 3;
			this.edtTermMark.Text = "";
			// 
			// lblTerm
			// 
			this.lblTerm.Location = new System.Drawing.Point(15, 171);
			this.lblTerm.Name = "lblTerm";
			this.lblTerm.Size = new System.Drawing.Size(55, 23);
			this.lblTerm.TabIndex = 28;
			this.lblTerm.Text = "专业词汇";
			this.lblTerm.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lnlRemark
			// 
			this.lnlRemark.Location = new System.Drawing.Point(14, 206);
			this.lnlRemark.Name = "lnlRemark";
			this.lnlRemark.Size = new System.Drawing.Size(56, 23);
			this.lnlRemark.TabIndex = 25;
			this.lnlRemark.Text = "工作简评";
			this.lnlRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtRemark
			// 
			this.edtRemark.Location = new System.Drawing.Point(76, 208);
			this.edtRemark.MaxLength = 500;
			this.edtRemark.Multiline = true;
			this.edtRemark.Name = "edtRemark";
			this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtRemark.Size = new System.Drawing.Size(300, 48);
			this.edtRemark.TabIndex = 5;
			this.edtRemark.Text = "";
			// 
			// lblSource
			// 
			this.lblSource.AutoSize = true;
			this.lblSource.Location = new System.Drawing.Point(5, 136);
			this.lblSource.Name = "lblSource";
			this.lblSource.Size = new System.Drawing.Size(66, 17);
			this.lblSource.TabIndex = 10;
			this.lblSource.Text = "源语言理解";
			this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblLanguage
			// 
			this.lblLanguage.Location = new System.Drawing.Point(200, 135);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(63, 24);
			this.lblLanguage.TabIndex = 8;
			this.lblLanguage.Text = "语言组织";
			this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtUserName
			// 
			this.edtUserName.BackColor = System.Drawing.Color.White;
			this.edtUserName.Location = new System.Drawing.Point(76, 61);
			this.edtUserName.MaxLength = 20;
			this.edtUserName.Name = "edtUserName";
			this.edtUserName.ReadOnly = true;
			this.edtUserName.Size = new System.Drawing.Size(296, 21);
			this.edtUserName.TabIndex = 11;
			this.edtUserName.Text = "";
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(14, 61);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(56, 23);
			this.lblUserName.TabIndex = 6;
			this.lblUserName.Text = "项目成员";
			this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtProName
			// 
			this.edtProName.BackColor = System.Drawing.Color.White;
			this.edtProName.Location = new System.Drawing.Point(76, 24);
			this.edtProName.MaxLength = 20;
			this.edtProName.Name = "edtProName";
			this.edtProName.ReadOnly = true;
			this.edtProName.Size = new System.Drawing.Size(296, 21);
			this.edtProName.TabIndex = 10;
			this.edtProName.Text = "";
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(15, 24);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(54, 23);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "项目名称";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(320, 289);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(214, 289);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// edtWholeMark
			// 
			this.edtWholeMark.BackColor = System.Drawing.Color.White;
			this.edtWholeMark.Location = new System.Drawing.Point(77, 95);
			this.edtWholeMark.MaxLength = 3;
			this.edtWholeMark.Name = "edtWholeMark";
			this.edtWholeMark.Size = new System.Drawing.Size(296, 21);
			this.edtWholeMark.TabIndex = 0;
			this.edtWholeMark.Text = "";
			// 
			// lblWhole
			// 
			this.lblWhole.Location = new System.Drawing.Point(14, 96);
			this.lblWhole.Name = "lblWhole";
			this.lblWhole.Size = new System.Drawing.Size(56, 23);
			this.lblWhole.TabIndex = 32;
			this.lblWhole.Text = "总体评分";
			this.lblWhole.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmAddMark
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(426, 320);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmAddMark";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "项目评分";
			this.Load += new System.EventHandler(this.frmAddMark_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// DialogResult is set before Close so a ShowDialog caller sees Cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string vMessage = "";
            if (!CheckData(ref vMessage))
            {
                MessageBox.Show(vMessage, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // The record is fetched again here rather than kept from the Load handler; its id
                // decides between add and modify, and its identity fields are overwritten with the
                // form's values.
                model.ProMark vProMark = Share.GetProMark(this.ProjectId, this.UserName);
                vProMark.projectId = this.ProjectId;
                vProMark.projectCode = this.ProjectName;
                vProMark.userId = this.UserId;
                vProMark.userName = this.UserName;
                // A blank box stays 0. CheckData has already rejected non-blank text that fails to
                // parse or falls outside 1–100, so 0 here only means the box was left empty.
                int vWholeMark = 0;
                int vSourceMark = 0;
                int vLanguageMark = 0;
                int vTermMark = 0;
                int vDptMark = 0;
                try 
                {
                    vWholeMark = int.Parse(this.edtWholeMark.Text.Trim());
                }
                catch{}
                try
                {
                    vSourceMark = int.Parse(this.edtSourceMark.Text.Trim());
                }
                catch { }
                try
                {
                    vLanguageMark = int.Parse(this.edtLanguageMark.Text.Trim());
                }
                catch { }
       
                try
                {
                    vTermMark = int.Parse(this.edtTermMark.Text.Trim());
                }
                catch { }
                try
                {
                    vDptMark = int.Parse(this.edtDptMark.Text.Trim());
                }
                catch { }
                vProMark.extMark = vWholeMark;
                vProMark.sourceMark = vSourceMark;
                vProMark.languageMark = vLanguageMark;
                vProMark.termMark = vTermMark;
                vProMark.dptMark = vDptMark;
                vProMark.remark = this.edtRemark.Text.Trim();
                // exString stores the logged-in user's name from Global, not the scored member's.
                // createDate uses a 24-hour year-month-day hour:minute:second format.
                vProMark.exString = Global.UserName;
                vProMark.createDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                bool vRet = false;
                
                // For a new record, the id is then set to the largest stored score id, so the
                // event below carries a usable id rather than -10000.
                if (vProMark.id == -10000)
                {
                    vRet = Global.netProEngine.AddProMark(vProMark);
                    vProMark.id = Global.netProEngine.GetMaxProMarkId();
                }
                else
                {
                    vRet = Global.netProEngine.ModifyProMark(vProMark);
                }
                // On failure the dialog stays open with the entered values, so the user can retry.
                if (!vRet)
                {
                    MessageBox.Show("评分失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // The event fires before the form hides and closes, so subscribers get the
                    // record while the dialog still exists.
                    if (AddFinished != null)
                    {
                        AddFinished(this, new AddEventArgs(vProMark));
                    }
                    this.Hide();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
			
			} 
        }

		private void frmAddMark_Load(object sender, System.EventArgs e)
		{
            this.edtProName.Text = this.ProjectName;
            // If the name resolves to a user, the box shows that user's trueName and UserId is
            // replaced by the user's id. Otherwise the raw name is shown and UserId keeps whatever
            // the caller set.
            model.User vUser = Global.GetUserByName(this.UserName);
            string vName = this.UserName;
            if (vUser != null)
            {
                vName = vUser.trueName;
                this.UserId = vUser.id;
            }
            this.edtUserName.Text = vName;
            model.ProMark vProMark = Share.GetProMark(this.ProjectId, this.UserName);
            // Blank boxes are saved as 0, so a stored 0 is shown as an empty box to keep a blank
            // score blank. For example, a termMark of 0 gives an empty term box, which saves back
            // as 0.
            if (vProMark.id != -10000)
            {
                this.edtWholeMark.Text = vProMark.extMark.ToString();
                this.edtSourceMark.Text = vProMark.sourceMark.ToString();
                this.edtLanguageMark.Text = vProMark.languageMark.ToString();
                this.edtTermMark.Text = vProMark.termMark.ToString();
                this.edtDptMark.Text = vProMark.dptMark.ToString();
                this.edtRemark.Text = vProMark.remark;
                if (this.edtWholeMark.Text == "0")this.edtWholeMark.Text = "";
                if (this.edtSourceMark.Text == "0")this.edtSourceMark.Text = "";
                if (this.edtLanguageMark.Text == "0")this.edtLanguageMark.Text = "";
                if (this.edtTermMark.Text == "0")this.edtTermMark.Text = "";
                if (this.edtDptMark.Text == "0")this.edtDptMark.Text = "";
                
            }
            else
            {
                this.edtWholeMark.Text = "";
                this.edtSourceMark.Text = "";
                this.edtLanguageMark.Text = "";
                this.edtTermMark.Text = "";
                this.edtDptMark.Text = "";
                this.edtRemark.Text = "";
            }

            // ManagerType 3 marks a viewer in the field comment above. Only the OK button is
            // hidden, so the boxes remain editable but cannot be saved.
            if (this.ManagerType == 3)
            {
                this.btnOk.Visible = false;
            }
 		}

		/// <summary>
		/// Returns true when the scores may be saved; otherwise it returns false and puts the
		/// warning text in rMessage for btnOk_Click to show.
		/// </summary>
		private bool CheckData(ref string rMessage)
		{
			bool vRet = false;
			rMessage = "";
            // The non-short-circuit & evaluates all five checks. The form is rejected only when
            // every score box is blank; the remark alone is not enough.
            if (this.edtWholeMark.Text.Trim().Length < 1 &
                this.edtSourceMark.Text.Trim().Length < 1 &
                this.edtLanguageMark.Text.Trim().Length < 1 &
                this.edtTermMark.Text.Trim().Length < 1 &
                this.edtDptMark.Text.Trim().Length < 1)
            {
                rMessage = "必须填写评分！请检查。";
                return false;
            }
            else
            {
                int vWholeValue = 0;
                int vSourceValue = 0;
                int vLanguageValue = 0;
                int vTermValue = 0;
                int vDptValue = 0;
                try
                {
                    vWholeValue = int.Parse(this.edtWholeMark.Text.Trim());
                }
                catch { }
                try
                {
                    vSourceValue = int.Parse(this.edtSourceMark.Text.Trim());
                }
                catch { }
                try
                {
                    vLanguageValue = int.Parse(this.edtLanguageMark.Text.Trim());
                }
                catch { }
                try
                {
                    vTermValue = int.Parse(this.edtTermMark.Text.Trim());
                }
                catch { }
                
                try
                {
                    vDptValue = int.Parse(this.edtDptMark.Text.Trim());
                }
                catch { }
                // A box fails only when it is non-blank and its value is outside 1–100. Text that
                // does not parse leaves the value at 0, so it fails as well. For example, "abc"
                // gives 0 and fails, "" is skipped, "100" passes, and "101" fails; MaxLength 3
                // caps entries at "999".
                if ((vWholeValue <= 0 || vWholeValue > 100) && this.edtWholeMark.Text.Trim().Length > 0
                    || (vSourceValue <= 0 || vSourceValue > 100) && this.edtSourceMark.Text.Trim().Length > 0
                    || (vLanguageValue <= 0 || vLanguageValue > 100) && this.edtLanguageMark.Text.Trim().Length > 0
                    || (vTermValue <= 0 || vTermValue > 100) && this.edtTermMark.Text.Trim().Length > 0
                     || (vDptValue <= 0 || vDptValue > 100) && this.edtDptMark.Text.Trim().Length > 0)
                {
                    rMessage = "评分值必须在1～100之间！请检查。";
                    return false;
                }
                else
                {
                    vRet = true;
                    return vRet;
                }
            }
		}
        /// <summary>
        /// Subscribers get the saved record after a successful add or modify, including the id
        /// assigned by a new add.
        /// </summary>
        public delegate void AddHandle(object sender, AddEventArgs e);
        public event AddHandle AddFinished;
        /// <summary>
        /// Carries the saved score record to AddFinished handlers through the read-only proMark
        /// property.
        /// </summary>
        public class AddEventArgs : EventArgs
        {
            private model.ProMark _proMark;
            public AddEventArgs(model.ProMark proMark)
            {
                this._proMark = proMark;
            }
            public model.ProMark proMark
            {
                get
                {
                    return this._proMark;
                }
            }
        }
	}
}
