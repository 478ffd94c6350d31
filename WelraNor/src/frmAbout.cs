/*
 * An About dialog that fills its title, company, version, note and web-link labels when it loads,
 * using the main config file and global build flags. Config values are decrypted and applied
 * first. Then a chain of edition checks overwrites the title and note in turn: network or
 * personal, free build, JX, SCHOOL and finally LW. The version, link and company-title labels are
 * set in a shared section just before the LW block. OK and the link close the dialog, while the
 * register button opens a modal registration form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// Summary description for frmAbout.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblVer;
		private System.Windows.Forms.Label lblWeb;
		private System.Windows.Forms.LinkLabel linkWebAddr;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label lblAppTitle;
		private System.Windows.Forms.Label lblAppVer;
		private System.Windows.Forms.Label lblCompanyName;
		/// <summary>
		/// Public, so code outside the form can set it before showing; Load keeps that text only
		/// when the config has no comtitle entry.
		/// </summary>
		public System.Windows.Forms.Label lblComTitile;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.Button btnReg;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAbout()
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
			// Owned components are released only on an explicit Dispose, not during finalization.
			if( disposing )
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
			this.btnOk = new System.Windows.Forms.Button();
			this.lblAppTitle = new System.Windows.Forms.Label();
			this.lblVer = new System.Windows.Forms.Label();
			this.lblComTitile = new System.Windows.Forms.Label();
			this.lblWeb = new System.Windows.Forms.Label();
			this.linkWebAddr = new System.Windows.Forms.LinkLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lblNote = new System.Windows.Forms.Label();
			this.lblAppVer = new System.Windows.Forms.Label();
			this.lblCompanyName = new System.Windows.Forms.Label();
			this.btnReg = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(284, 234);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// lblAppTitle
			// 
			this.lblAppTitle.AutoSize = true;
			this.lblAppTitle.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lblAppTitle.Location = new System.Drawing.Point(67, 23);
			this.lblAppTitle.Name = "lblAppTitle";
			this.lblAppTitle.Size = new System.Drawing.Size(192, 27);
			this.lblAppTitle.TabIndex = 1;
			this.lblAppTitle.Text = "《博文CAT》企业版";
			// 
			// lblVer
			// 
			this.lblVer.AutoSize = true;
			this.lblVer.Location = new System.Drawing.Point(96, 80);
			this.lblVer.Name = "lblVer";
			this.lblVer.Size = new System.Drawing.Size(54, 17);
			this.lblVer.TabIndex = 4;
			this.lblVer.Text = "版  本：";
			this.lblVer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblComTitile
			// 
			this.lblComTitile.AutoSize = true;
			this.lblComTitile.Location = new System.Drawing.Point(95, 112);
			this.lblComTitile.Name = "lblComTitile";
			this.lblComTitile.Size = new System.Drawing.Size(54, 17);
			this.lblComTitile.TabIndex = 5;
			this.lblComTitile.Text = "开发商：";
			this.lblComTitile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblWeb
			// 
			this.lblWeb.AutoSize = true;
			this.lblWeb.Location = new System.Drawing.Point(96, 144);
			this.lblWeb.Name = "lblWeb";
			this.lblWeb.Size = new System.Drawing.Size(54, 17);
			this.lblWeb.TabIndex = 7;
			this.lblWeb.Text = "网  址：";
			this.lblWeb.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// linkWebAddr
			// 
			this.linkWebAddr.AutoSize = true;
			this.linkWebAddr.Location = new System.Drawing.Point(156, 143);
			this.linkWebAddr.Name = "linkWebAddr";
			this.linkWebAddr.Size = new System.Drawing.Size(122, 17);
			this.linkWebAddr.TabIndex = 8;
			this.linkWebAddr.TabStop = true;
			this.linkWebAddr.Text = "http://www.bowensoft.example";
			this.linkWebAddr.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWebAddr_LinkClicked);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(6, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(378, 3);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(8, 220);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(376, 3);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lblNote.Location = new System.Drawing.Point(79, 187);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(229, 19);
			this.lblNote.TabIndex = 11;
			this.lblNote.Text = "  专业计算机辅助翻译系统（CAT）";
			this.lblNote.Click += new System.EventHandler(this.lblNote_Click);
			// 
			// lblAppVer
			// 
			this.lblAppVer.AutoSize = true;
			this.lblAppVer.Location = new System.Drawing.Point(155, 80);
			this.lblAppVer.Name = "lblAppVer";
			this.lblAppVer.Size = new System.Drawing.Size(29, 17);
			this.lblAppVer.TabIndex = 12;
			this.lblAppVer.Text = "V2.0";
			// 
			// lblCompanyName
			// 
			this.lblCompanyName.AutoSize = true;
			this.lblCompanyName.Location = new System.Drawing.Point(152, 113);
			this.lblCompanyName.Name = "lblCompanyName";
			this.lblCompanyName.Size = new System.Drawing.Size(177, 17);
			this.lblCompanyName.TabIndex = 13;
			this.lblCompanyName.Text = "示例博文软件技术有限公司";
			// 
			// btnReg
			// 
			this.btnReg.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnReg.Location = new System.Drawing.Point(98, 234);
			this.btnReg.Name = "btnReg";
			this.btnReg.TabIndex = 14;
			this.btnReg.Text = "注册";
			this.btnReg.Visible = false;
			this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
			// 
			// frmAbout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 271);
			this.Controls.Add(this.btnReg);
			this.Controls.Add(this.lblCompanyName);
			this.Controls.Add(this.lblAppVer);
			this.Controls.Add(this.linkWebAddr);
			this.Controls.Add(this.lblWeb);
			this.Controls.Add(this.lblComTitile);
			this.Controls.Add(this.lblVer);
			this.Controls.Add(this.lblAppTitle);
			this.Controls.Add(this.lblNote);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "关于本程序";
			this.Load += new System.EventHandler(this.frmAbout_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}

		/// <summary>
		/// Each later block overrides title and note text set by earlier ones, so block order
		/// decides which edition wins; the LW block runs last and overrides them all.
		/// </summary>
		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			#region 总配置文件参数处理
			// The config file is addressed by joining the application path and file name with a
			// forward slash.
			string path = Global.CurrentAppPath + "/"+ Global.AppMainConfigFile;

			string title = Global.cfgEngine.GetStrValue (path,"AppTitle","").Trim();
			string cmpy  = Global.cfgEngine.GetStrValue (path,"CompanyName","").Trim();

			// Values of zero or one character after trimming are ignored and the designer text
			// stays.
			if (title.Length > 1)
			{
				// The decrypted title is replaced by every path through the edition blocks below,
				// so of the two config values only the company name stays visible.
				this.lblAppTitle .Text = Encrypt.DecryptString (title,121);
				
			}

			if (cmpy.Length > 1)
			{
				this.lblCompanyName .Text = Encrypt.DecryptString (cmpy,121);
				
			}


			#endregion

			#region 网络版本

			// Either this branch or the else below sets the title, so the title read from the
			// config file is always replaced.
			if (Global.isAppNetVer)
			{
				title = " 博文软件－翻译工作台";
				// For example, a network build with translation disabled and IsUseAsTQ set ends
				// with the third title; with translation enabled, IsUseAsTQ does not change the
				// title but still changes the note below.
				if (!Global.IsEnableTrans)
				{
					title = " 博文软件－翻译助手";
					if (Global.IsUseAsTQ)
					{
						title = " 博文软件－翻译通讯";
					}
				}
				this.lblAppTitle .Text = title;
				this.lblNote .Text = "  专业计算机辅助翻译办公平台。";
				if (Global.IsUseAsTQ)
				{
					this.lblNote .Text = "  构建高效快捷省时的沟通方式。";
				}
			}
			#endregion

			#region  个人免费版名称
			else
			{
				title = "《博文CAT》个人版";
				this.lblAppTitle .Text = title;
			}

			#endregion

			#region 免费版名称
			// Runs after the edition branch and overrides its title for free builds with an empty
			// version code; only release builds show the register button.
			if (Global.IsFreeVer && Global.VerCode == "")
			{
				title = "《博文CAT》个人版(试用)";
				if(Global.IsReleaseVer)
				{
					title = "《博文CAT》个人版(未注册)";
					this.btnReg.Visible =true;
				}
				this.lblAppTitle .Text = title;
			}
			#endregion

			#region  JX定制版本
			// The note is changed only in the innermost branch; otherwise it keeps whatever an
			// earlier block set.
			if (Global.VerCode == "JX")
			{
				title = " 星河汇通－翻译工作台";
				if (!Global.IsEnableTrans)
				{
					title = " 星河汇通－翻译助手";
					if (Global.IsUseAsTQ)
					{
						title = " 星河汇通－翻译通讯";
						this.lblNote .Text = "  构建高效快捷省时的沟通方式。";
					}
				}
				this.lblAppTitle .Text = title;
			}
			#endregion

			#region  专业教学
			// This overrides both title and note, but the LW block can still override them later.
			if (Global.VerCode == "SCHOOL")
			{
				title = "CAT教学版－翻译工作台";
				this.lblAppTitle .Text = title;
				this.lblNote .Text = " 新一代计算机辅助翻译教学平台。";
			}
			#endregion

			#region  公共部分
			// This runs for every edition, after all title blocks except LW.
			this.lblAppVer .Text = Global.ClientAppVerCode;
			// Free builds show their own version code instead of the client one.
			if (Global.IsFreeVer )
			{
				this.lblAppVer .Text = Global.FreeVerAppVerCode;
			}

			this.linkWebAddr .Text =Global.CompanyWebAddress;
			// The designer text is the default when the config has no comtitle entry.
			this.lblComTitile .Text =Global.cfgEngine.GetStrValue (path,"comtitle",this.lblComTitile .Text);
			#endregion

			#region LW定制版本
			// This is the only place that changes the note's colour.
			if (Global.VerCode == "LW")
			{
				title = "Computer Aided Translation";
				this.lblAppTitle .Text = title;
				this.lblNote .Text = "  ----- Fairmont -----";
				this.lblNote .ForeColor =System.Drawing.Color.Firebrick; 
			}
			#endregion

		}

		private void linkWebAddr_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The dialog closes right after the page request, whether or not it succeeded.
			Share.OpenWeb("");
			Close();
		}

		private void lblNote_Click(object sender, System.EventArgs e)
		{
		
		}

		private void btnReg_Click(object sender, System.EventArgs e)
		{
			// Hidden while the modal registration dialog is open, then closed once it returns.
			this.Hide ();
			Form frmDlg = new frmRegister();
			frmDlg.ShowDialog();
			// The form closes after the registration dialog returns, whatever its result.
			Close();

		}
	}
}
