/*
 * A fixed dialog for adding a sentence entry, made of the source text, its meaning, the source and
 * target languages, a domain, a sub-domain and a remark, to the database in DB. On Load it fills
 * the language and domain combo boxes from Languages and Domains and preselects values from DB or
 * Global defaults. On OK it checks the user's right in the network variant and builds a
 * model.Sent. It then validates the sub-domain and passes the Sent to either the network sentence
 * engine or the local memory engine, raising AddFinished on success. Callers set DB before showing
 * the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WelraNor.Common;

namespace WelraNor.MemManager 
{
	/// <summary>
	/// Summary description for frmAddSentEx.
	/// </summary>
	public class frmAddSentEx : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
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
		
		/// <summary>
		/// Must be assigned before the form loads: while null, Load skips language preselection and
		/// OK returns without saving.
		/// </summary>
		public model.Database DB = null;
		/// <summary>
		/// Languages and Domains take the Global arrays when the form is constructed; assign other
		/// arrays before Load to change the choices offered.
		/// </summary>
		public model.Language[] Languages = Global.Languages;
		public model.Domain[]   Domains = Global.Domains;

		public frmAddSentEx()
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
			this.pnlMain.Size = new System.Drawing.Size(434, 317);
			this.pnlMain.TabIndex = 3;
			this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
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
			this.gbxMain.Location = new System.Drawing.Point(21, 8);
			this.gbxMain.Name = "gbxMain";
			this.gbxMain.Size = new System.Drawing.Size(393, 264);
			this.gbxMain.TabIndex = 0;
			this.gbxMain.TabStop = false;
			// 
			// edtSubDomain
			// 
			this.edtSubDomain.Location = new System.Drawing.Point(266, 170);
			this.edtSubDomain.MaxLength = 16;
									this.edtSubDomain.Name = "edtSubDomain";
									this.edtSubDomain.TabIndex = 24;
									this.edtSubDomain.Text = "";
									// 
									// lblSubDomain
									// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(212, 174);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 23;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxTargetLan
			// 
			this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTargetLan.Location = new System.Drawing.Point(266, 137);
			this.cbxTargetLan.Name = "cbxTargetLan";
			this.cbxTargetLan.Size = new System.Drawing.Size(102, 20);
			this.cbxTargetLan.TabIndex = 3;
			// 
			// lblTargetLan
			// 
			this.lblTargetLan.AutoSize = true;
			this.lblTargetLan.Location = new System.Drawing.Point(212, 140);
			this.lblTargetLan.Name = "lblTargetLan";
			this.lblTargetLan.Size = new System.Drawing.Size(54, 17);
			this.lblTargetLan.TabIndex = 20;
			this.lblTargetLan.Text = "解释语言";
			this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxSourceLan
			// 
			this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSourceLan.Location = new System.Drawing.Point(72, 137);
			this.cbxSourceLan.Name = "cbxSourceLan";
			this.cbxSourceLan.Size = new System.Drawing.Size(104, 20);
			this.cbxSourceLan.TabIndex = 2;
			// 
			// lblSourceLan
			// 
			this.lblSourceLan.AutoSize = true;
			this.lblSourceLan.Location = new System.Drawing.Point(27, 140);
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
			this.lblRemark.Location = new System.Drawing.Point(40, 204);
			this.lblRemark.Name = "lblRemark";
			this.lblRemark.Size = new System.Drawing.Size(29, 17);
			this.lblRemark.TabIndex = 16;
			this.lblRemark.Text = "备注";
			this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxDomain
			// 
			this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDomain.Location = new System.Drawing.Point(72, 171);
			this.cbxDomain.Name = "cbxDomain";
			this.cbxDomain.Size = new System.Drawing.Size(104, 20);
			this.cbxDomain.TabIndex = 4;
			// 
			// lblDomain
			// 
			this.lblDomain.AutoSize = true;
			this.lblDomain.Location = new System.Drawing.Point(39, 173);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(29, 17);
			this.lblDomain.TabIndex = 14;
			this.lblDomain.Text = "专业";
			this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtMeaning
			// 
			this.edtMeaning.Location = new System.Drawing.Point(72, 78);
			this.edtMeaning.MaxLength = 3000;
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
			this.edtName.MaxLength = 3000;
			this.edtName.Multiline = true;
			this.edtName.Name = "edtName";
			this.edtName.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.edtName.Size = new System.Drawing.Size(296, 45);
			this.edtName.TabIndex = 0;
			this.edtName.Text = "";
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(39, 26);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(29, 17);
			this.lblName.TabIndex = 10;
			this.lblName.Text = "源文";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(313, 282);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(209, 282);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(74, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// frmAddSentEx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 317);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddSentEx";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "增加句子";
			this.Load += new System.EventHandler(this.frmAddSentEx_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		public delegate void AddHandle(object sender, AddEventArgs e);
		public event AddHandle AddFinished;

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			//权限检查
			bool hasRight;
			// Only the network variant checks rights: a user named admin, in any letter case,
			// always passes, and any other user needs right "4001" from the user engine.
			if (Global.IsDBmanagerNetVer)
			{
				hasRight = false;
				if (Global.UserName.ToLower() == "admin")
				{
					hasRight = true;
				}
				else
				{
					hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "4001");
				}
				if (!hasRight)
				{
					MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			//数据库是否为空检查
			if (DB == null) return;


			model.Sent sent = new model.Sent();
			sent.Source = edtName.Text.Trim();
			sent.Meaning = edtMeaning.Text.Trim();
			// The Get helpers return -1 when nothing is selected, so the Sent can carry -1 for a
			// language or domain.
			sent.SourceLanguage = GetSelectLanId(cbxSourceLan);
			sent.TargetLanguage = GetSelectLanId(cbxTargetLan);
			sent.Domain = GetSelectDomainId(cbxDomain);
			sent.Remark = edtRemark.Text.Trim();
            
			sent.CreateDate = DateTime.Now.ToString(Global.DateTimeFormat);
			sent.UserId = Global.UserId;
			sent.ExString = edtSubDomain.Text.Trim();
			// If the sub-domain check fails, nothing is saved and no further message is shown
			// here.
			if (! Share.CheckSubDomain(sent.ExString, true)) return;

			int ret = -1;
			if (Global.IsDBmanagerNetVer)
			{
				ret = GlobalNetEngines.netSentEngine.AddSent(sent, DB.name);
			}
			else
			{
				ret = GlobalEngines.memEngines.AddSentToEngine(sent, DB.name);
			}
			
			// A negative engine result means failure; zero or above counts as success.
			if (ret < 0)
			{
				MessageBox.Show("增加失败!");
				return;
			}

			if (AddFinished != null)
			{
				// Subscribers receive the same Sent object that was just saved.
				AddFinished(this, new AddEventArgs(sent));
			}

			MessageBox.Show("增加成功！可继续增加。");
			// Only the meaning is cleared, so the source, languages, domain and remark stay filled
			// for the next entry.
			edtMeaning.Text = "";
		}

		#region Add To Combox
		public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
		{
			// A null or empty array leaves the combo box and its current items unchanged;
			// DisplayMember "name" shows each item's name member.
			if (domians == null || cbx == null) return;
			if (domians.Length < 1) return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
		}
		public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx)
		{
			if (lans == null || cbx == null) return;
			if (lans.Length < 1) return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}
		#endregion
		#region Select
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count > 0)
			{
				model.Domain domain = null;
				// Stops at the first matching id; with no match the current selection stays as it
				// is. A failed cast leaves domain holding the previous item, and returns when that
				// is the first item.
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try
					{
						domain = (model.Domain)cbx.Items[i];
					}
					catch {}
					if (domain == null) return;
					if (domain.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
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
					catch {}
					if (lan == null) return;
					if (lan.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		#region Get
		/// <summary>
		/// Returns the selected domain's id, or -1 when the list is empty, nothing is selected, or
		/// the selected item is not a Domain.
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			int ret = -1;
			if (cbx.Items.Count > 0)
			{
				model.Domain domain = null;
				try
				{
					domain = (model.Domain)cbx.SelectedItem;
				}
				catch {}
				if (domain != null)
				{
					ret = domain.id;
				}
			}
			return ret;
		}
		public int GetSelectLanId(ComboBox cbx)
		{
			int ret = -1;
			if (cbx.Items.Count > 0)
			{
				model.Language lan = null;
				try
				{
					lan = (model.Language)cbx.SelectedItem;
				}
				catch {}
				if (lan != null)
				{
					ret = lan.id;
				}
			}
			return ret;
		}
		#endregion


		#endregion

		private void frmAddSentEx_Load(object sender, EventArgs e)
		{
			AddLanguagesToComboBox(Languages, cbxSourceLan);
			AddLanguagesToComboBox(Languages, cbxTargetLan);
			if (DB != null)
			{
				// A DB language below 1 is treated as unset, so the Global default is preselected
				// instead.
				if (DB.SourceLanguage < 1)
				{
					SelectLanguageItemByLanId(cbxSourceLan, Global.SourceLan);
				}
				else
					SelectLanguageItemByLanId(cbxSourceLan, DB.SourceLanguage); 

				if (DB.TargetLanguage < 1)
				{
					SelectLanguageItemByLanId(cbxTargetLan, Global.TargetLan);
				}
				else
					SelectLanguageItemByLanId(cbxTargetLan, DB.TargetLanguage);
				
				// Each language box stays editable only when DB leaves that language unset;
				// otherwise it is locked to the DB's language.
				cbxSourceLan.Enabled = (DB.SourceLanguage < 1);
				cbxTargetLan.Enabled = (DB.TargetLanguage < 1);
			}




			AddDomainsToCombox(Domains, cbxDomain);
			SelectDomainItemById(cbxDomain, Global.Domain);		


			// The sub-domain box starts with the trimmed Global.SubDomain, which OK later
			// validates.
			edtSubDomain.Text = Global.SubDomain.Trim();			
		}

		private void pnlMain_Paint(object sender, PaintEventArgs e)
		{
		
		}

		// AddEventArgs类
		public class AddEventArgs : EventArgs
		{
			private model.Sent _sent;

			public AddEventArgs(model.Sent sent)
			{
				this._sent = sent;
			}

			public model.Sent Sent
			{
				get { return _sent; }
			}
		}
	}
}
