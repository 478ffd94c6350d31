/*
 * A dialog for editing one sentence record. On load it fills the fields from Sent and fills the
 * language and domain combo boxes from the Languages and Domains arrays, selecting items by id. On
 * OK it checks the user's right in the network build, writes the edited values into Sent, checks
 * the sub-domain, and saves through either the network or the local engine. The caller must set
 * Sent before the form loads, and DB before OK is pressed, because both are dereferenced without a
 * check. If the check or the save fails, the earlier values are put back into the same Sent
 * object.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using model;

namespace WelraNor.MemManager
{
	/// <summary>
	/// frmModifySentEx 的摘要说明。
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

		// 数据结构，放在调用类的onFormLoad函数中。
		public model.Database DB = null;
		/// <summary>
		/// These default to the global arrays as they stand when the form is constructed; a caller
		/// can replace them before Load.
		/// </summary>
		public model.Language[] Languages=Global.Languages;
		public model.Domain[] Domains = Global.Domains;
		public model.Sent Sent = null;

		public delegate void ModifyHandle(object sender, ModifyEventArgs e);
		/// <summary>
		/// Raised only after a successful save, and it carries the same Sent instance the dialog
		/// was given.
		/// </summary>
		public event ModifyHandle ModifyFinished;

		public class ModifyEventArgs : EventArgs
		{
			private model.Sent _sent;
			
			public ModifyEventArgs(Sent sent)
			{
				_sent = sent;
			}

			public Sent Sent
			{
				get { return _sent; }
			}

			
		}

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

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closing here leaves Sent untouched, because values are only copied into it by the OK
			// handler.
			this.Close();
		}

		private void frmModifySentEx_Load(object sender, System.EventArgs e)
		{
			this.edtName.Text= Sent.Source;
			this.edtMeaning.Text = Sent.Meaning;
			this.AddLanguagesToComboBox(this.Languages, this.cbxSourceLan);
			this.AddLanguagesToComboBox(this.Languages, this.cbxTargetLan);
			// Both language combos get a selection only when DB is set; otherwise they stay
			// unselected, and on OK GetSelectLanId returns -1 for each of them.
			if(this.DB!=null)
			{
				SelectLanguageItemByLanId(this.cbxSourceLan, Sent.SourceLanguage);
				SelectLanguageItemByLanId(this.cbxTargetLan, Sent.TargetLanguage);
			}
			this.AddDomainsToCombox(this.Domains, this.cbxDomain);
			this.SelectDomainItemById(this.cbxDomain, Sent.Domain);
			this.edtRemark.Text = Sent.Remark;
			this.edtSubDomain.Text = Sent.ExString;
		}
		public void AddDomainsToCombox(Domain[] domians, ComboBox cbx)
		{
			// A null or empty array returns early, so any items already in the combo are kept.
			if(domians==null || cbx==null) return;
			if(domians.Length<1) return;
			// Because DisplayMember is "name", the list shows each object's name member while the
			// item itself stays a Domain.
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
		}

		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			// Selects the first item whose id matches; if nothing matches, the current selection
			// is left as it is.
			if(cbx.Items.Count>0)
			{
				Domain d =null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						d = (Domain)cbx.Items[i];
					}
					catch
					{}
					// If the cast fails on the first item, d is still null and the method returns;
					// a failure on a later item leaves d holding the previous item, whose id
					// already failed to match.
					if(d==null) return;
					if(d.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		public int  GetSelectDomainId(ComboBox cbx)
		{
			// Returns -1 when the combo is empty or nothing is selected, since a null SelectedItem
			// casts to a null d.
			int retval=-1;
			if(cbx.Items.Count>0)
			{
				Domain d =null;
				try
				{
					d = (Domain)cbx.SelectedItem;
				}
				catch
				{}
				if(d!=null)
				{
					retval = d.id;
				}
			}
			return retval;
		}
		public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx)
		{
			if(lans==null || cbx==null) return;
			if(lans.Length<1) return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}

		/// <summary>
		/// Works the same way as SelectDomainItemById, but matches on the Language id.
		/// </summary>
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if(cbx.Items.Count>0)
			{
				Language lan = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						lan = (Language)cbx.Items[i];
					}
					catch
					{
					}
					if(lan == null) return;
					if(lan.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		public int  GetSelectLanId(ComboBox cbx)
		{
			// Returns -1 for an empty combo or no selection, so an unselected language is written
			// into Sent as -1.
			int retval=-1;
			if(cbx.Items.Count>0)
			{
				Language lan=null;
				try
				{
					lan = (Language)cbx.SelectedItem;
				}
				catch
				{}
				if(lan!=null)
				{
					retval = lan.id;
				}
			}
			return retval;
		}
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(Global.IsDBmanagerNetVer)
			{
				bool hasRight = false;
				// A user named admin, in any letter case, passes; any other user needs right
				// "4002" from the network user engine.
				if(Global.UserName.ToLower()=="admin")
				{
					hasRight = true;
				}
				else
				{
					hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"4002");
				}
				if(!hasRight)
				{
					MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return ;
				}
			}
			if(this.Sent!=null)
			{  
				// tmpSent is the same object as Sent, so the previous values are kept and put back
				// if the check or the save below fails.
				model.Sent tmpSent = Sent;
				string oldMeaning = tmpSent.Meaning;
				int oldSourceLanguage = tmpSent.SourceLanguage;
				int oldTargetLanguage = tmpSent.TargetLanguage;
				int oldDomain = tmpSent.Domain;
				string oldRemark = tmpSent.Remark;
				var oldModifyUser = tmpSent.ModifyUser;
				string oldExString = tmpSent.ExString;
				
				// Text values are trimmed before they are stored, so a field holding only spaces
				// is saved as an empty string.
				tmpSent.Meaning = this.edtMeaning.Text.Trim();
				tmpSent.SourceLanguage = this.GetSelectLanId(cbxSourceLan);
				tmpSent.TargetLanguage = this.GetSelectLanId(cbxTargetLan);
				tmpSent.Domain = this.GetSelectDomainId(cbxDomain);
				tmpSent.Remark = this.edtRemark.Text.Trim();
				tmpSent.ModifyUser = Global.UserId;
				tmpSent.ExString = this.edtSubDomain.Text.Trim();

				bool result = false;
				// The sub-domain check runs only after Sent has been changed; returning here
				// leaves the dialog open with the previous values put back.
				if(!Share.CheckSubDomain(tmpSent.ExString,true ))
				{
					tmpSent.Meaning = oldMeaning;
					tmpSent.SourceLanguage = oldSourceLanguage;
					tmpSent.TargetLanguage = oldTargetLanguage;
					tmpSent.Domain = oldDomain;
					tmpSent.Remark = oldRemark;
					tmpSent.ModifyUser = oldModifyUser;
					tmpSent.ExString = oldExString;
					return;
				}
				
				if(Global.IsDBmanagerNetVer)
				{
					// Both save paths pass DB.name, so DB must be non-null here.
					result = GlobalNetEngines.netSentEngine.ModifySent((model.Sent)tmpSent, DB.name);
				}
				else
				{
					result = GlobalEngines.memEngines.ModifySentFromEngine(tmpSent, DB.name);
				}
				// On failure every field is put back and the dialog stays open, so the user can
				// change the values and retry.
				if(!result)
				{
					tmpSent.Meaning = oldMeaning;
					tmpSent.SourceLanguage = oldSourceLanguage;
					tmpSent.TargetLanguage = oldTargetLanguage;
					tmpSent.Domain = oldDomain;
					tmpSent.Remark = oldRemark;
					tmpSent.ModifyUser = oldModifyUser;
					tmpSent.ExString = oldExString;
					MessageBox.Show("修改失败!");
					return;																
				}
				else
				{	
					if(this.ModifyFinished!=null)
					{
						ModifyFinished(this, new ModifyEventArgs(tmpSent));
					}
					// Setting DialogResult tells a modal caller that the save succeeded; Close
					// also ends a dialog shown modelessly.
					DialogResult = DialogResult.OK;
					this.Close();
				}
			}
		}
	}
}
