/*
 * Collects a new dictionary entry (word, meaning, domain, sub-domain, remark, acronym flag),
 * validates it, and saves it through either the local dictionary engine or the network engine. On
 * load it fills the domain list from Global.Domains, preselects Global.Domain and shows the
 * save-to-local option only in the network build; otherwise it forces local saving. After a
 * successful save it raises AddFinished with the word and closes. Closing only hides the form, so
 * one instance can be reused and prefilled through SetWordName and SetWordMeaning.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


#endregion

namespace WelraNor
{
	/// <summary>
	/// frmAddWord 的摘要说明。
	/// </summary>
	public class frmAddWord : System.Windows.Forms.Form
	{
		/// <summary>
		/// Carries the Word that was just saved to AddFinished subscribers.
		/// </summary>
		public class AddEventArgs : EventArgs
		{
			private model.Word _word;

			public AddEventArgs(model.Word word)
			{
				this._word=word;
			}
			public model.Word Word
			{
				get{return this._word;}
			}
		}
		//添加词条的事件
		public delegate void AddHandle(object sender,AddEventArgs e);
		/// <summary>
		/// Raised only after a save returns a non-negative result, never on a validation failure or
		/// on cancel.
		/// </summary>
		public event AddHandle AddFinished;

		#region 控件及变量定义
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
		private System.Windows.Forms.CheckBox chbxSaveToLocal;
		private System.Windows.Forms.Label lblSubDomain;
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.CheckBox cbhxSaveAsAcronym;
		private System.Windows.Forms.Label lblWholeName;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		public frmAddWord()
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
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
			this.pnlMain.Size = new System.Drawing.Size(346, 288);
			this.pnlMain.TabIndex = 2;
			// 
			// chbxSaveToLocal
			// 
			this.chbxSaveToLocal.Location = new System.Drawing.Point(32, 249);
			this.chbxSaveToLocal.Name = "chbxSaveToLocal";
			this.chbxSaveToLocal.Size = new System.Drawing.Size(123, 40);
			this.chbxSaveToLocal.TabIndex = 19;
			this.chbxSaveToLocal.Text = "保存到本地词库";
			this.chbxSaveToLocal.Visible=false;
			// 
			// gbxMain
			// 
			this.gbxMain.Controls.Add(this.lblWholeName);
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
			this.gbxMain.Controls.Add(this.cbhxSaveAsAcronym);
			this.gbxMain.Location = new System.Drawing.Point(17, 8);
			this.gbxMain.Name = "gbxMain";
			this.gbxMain.Size = new System.Drawing.Size(311, 240);
			this.gbxMain.TabIndex = 0;
			this.gbxMain.TabStop = false;
			this.gbxMain.Tag = "0";
			// 
			// edtSubDomain
			// 
			this.edtSubDomain.Location = new System.Drawing.Point(61, 119);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(226, 21);
			this.edtSubDomain.TabIndex = 19;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(15, 122);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 18;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtRemark
			// 
			this.edtRemark.Location = new System.Drawing.Point(62, 150);
			this.edtRemark.MaxLength = 500;
			this.edtRemark.Multiline = true;
			this.edtRemark.Name = "edtRemark";
			this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtRemark.Size = new System.Drawing.Size(226, 54);
			this.edtRemark.TabIndex = 17;
			this.edtRemark.Text = "";
			// 
			// lblRemark
			// 
			this.lblRemark.AutoSize = true;
			this.lblRemark.Location = new System.Drawing.Point(24, 150);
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
			this.cbxDomain.Size = new System.Drawing.Size(226, 20);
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
			this.edtMeaning.Size = new System.Drawing.Size(226, 21);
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
			this.edtName.Location = new System.Drawing.Point(62, 23);
			this.edtName.MaxLength = 100;
			this.edtName.Name = "edtName";
			this.edtName.Size = new System.Drawing.Size(226, 21);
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
			this.lblName.Text = "单词";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(256, 257);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(167, 257);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// cbhxSaveAsAcronym
			// 
			this.cbhxSaveAsAcronym.Location = new System.Drawing.Point(33, 212);
			this.cbhxSaveAsAcronym.Name = "cbhxSaveAsAcronym";
			this.cbhxSaveAsAcronym.Size = new System.Drawing.Size(128, 24);
			this.cbhxSaveAsAcronym.TabIndex = 22;
			this.cbhxSaveAsAcronym.Text = "保存为缩略语";
			this.cbhxSaveAsAcronym.CheckedChanged += new System.EventHandler(this.cbhxSaveAsAcronym_CheckedChanged);
			// 
			// lblWholeName
			// 
			this.lblWholeName.AutoSize = true;
			this.lblWholeName.Location = new System.Drawing.Point(18, 168);
			this.lblWholeName.Name = "lblWholeName";
			this.lblWholeName.Size = new System.Drawing.Size(42, 17);
			this.lblWholeName.TabIndex = 26;
			this.lblWholeName.Text = "(全称)";
			this.lblWholeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblWholeName.Visible = false;
			// 
			// frmAddWord
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 288);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddWord";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "增加词条";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAddWord_Closing);
			this.Load += new System.EventHandler(this.frmAddWord_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		#region 私有方法

		//增加词条
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Checks run in the order domain, name, meaning, sub-domain; the first failure shows a
			// warning and returns without saving. The domain can be typed freely, so it is looked
			// up by name, and -1 means the text matches no known domain.
			string domainName=cbxDomain.Text.Trim();
			if (domainName.Length<1)
			{
				MessageBox.Show("必须填写专业！","提示信息" , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			int domainId=Global.GetDomainIdName(domainName);
			if (domainId==-1)
			{
				MessageBox.Show("填写的专业不存在，请从列表中选择！","提示信息" , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			model.Word word=new WelraNor.model.Word();
			
			word.Name = edtName.Text.Trim();
			word.Meaning = edtMeaning.Text.Trim();
			if (word.Name.Length<1)
			{
				MessageBox.Show("词名称不能为空，请填写！","提示信息" , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			if (word.Meaning.Length<1)
			{
				MessageBox.Show("词解释不能为空，请填写！","提示信息" , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			word.SourceLanguage=Global.SourceLan;
			word.TargetLanguage=Global.TargetLan;

			word.Domain=domainId;

			// Speech is fixed at 0, and ExInt is set to 1 only when the acronym box is checked;
			// otherwise it keeps Word's default.
			word.Speech=0;
			word.Remark=edtRemark.Text.Trim();
			word.ExString=edtSubDomain.Text.Trim();
			// A false result stops the save silently here, so any message has to come from
			// CheckSubDomain itself.
			if (!Share.CheckSubDomain(word.ExString,true)) return;
			if (cbhxSaveAsAcronym.Checked)
			{
				word.ExInt=1;
			}
			word.UserId = Global.UserId;
			
				
			int rst=-1;
			// For local saves, permission "1001" is checked only in the network build while
			// online; the server path always requires "2001".
			if (chbxSaveToLocal.Checked)
			{
				if (Global.isAppNetVer && Global.IsOnline)
				{
					if(!Share.IsHasRightIntime("1001"))
					{
						MessageBox.Show("没有保存到本地权限！","提示信息" , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						return;
					}
				}
				rst= GlobalEngines.dictEngines.AddWord((model.Word)word);
			}
			else
			{
				if(!Share.IsHasRightIntime("2001"))
				{
					MessageBox.Show("没有增加词条到服务器权限！","提示信息" , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
				rst= GlobalNetEngines.netDictEngine.AddWord ((model.Word)word);
			}
			// A negative result from either engine counts as failure, and the form stays open with
			// the input intact.
			if (rst<0)
			{
				MessageBox.Show("增加失败！","提示信息" , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				return;
			}
			else
			{
				if (AddFinished!=null)
				{
					AddFinished(this,new AddEventArgs(word));
				}
				// Close triggers frmAddWord_Closing, which hides the form instead of disposing it.
				Close();
			}
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		private void AddDomainsToCombox(model.Domain[] domians,ComboBox cbx)
		{
			// A null or empty array leaves the combo's existing items untouched.
			if (domians==null || cbx==null) return;
			if (domians.Length<1) return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
		}
		private void SelectDomainItemById(ComboBox cbx,int id)
		{
			// Stops at the first item whose id equals the given id; with no match the current
			// selection is kept.
			if (cbx.Items.Count>0)
			{
				model.Domain domain=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{			
					try
					{
						domain=(model.Domain)cbx.Items[i];
					}
					catch
					{
					}
					if (domain==null)return;
					if (domain.id==id)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}
		private void frmAddWord_Load(object sender, System.EventArgs e)
		{
			AddDomainsToCombox(Global.Domains,cbxDomain);
			SelectDomainItemById(cbxDomain,Global.Domain);
			edtSubDomain.Text=Global.SubDomain.Trim();
			this.Text="增加词条"+Global.GetLanWayString();
			// Outside the network build the checkbox is hidden but checked, so btnOk_Click always
			// takes the local branch.
			if (Global.isAppNetVer)
			{
				chbxSaveToLocal.Visible=true;
			}
			else
			{
				chbxSaveToLocal.Visible=false;
				chbxSaveToLocal.Checked=true;
			}
			
		}

		#endregion

		#region 公有方法

		/// <summary>
		/// Lets the caller prefill the word before showing the dialog.
		/// </summary>
		public void SetWordName(string name)
		{
			edtName.Text=name;
		}
		public void SetWordMeaning(string meaning)
		{
			edtMeaning.Text=meaning;
		}
		#endregion

		/// <summary>
		/// Cancelling the close keeps the form alive for reuse. Because Load runs only on the first
		/// show, the domain list and sub-domain are not refreshed on later shows, and fields keep
		/// their earlier contents.
		/// </summary>
		private void frmAddWord_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Hide();
			e.Cancel=true;
		}

		/// <summary>
		/// The full-name label only follows the checkbox; no saved value depends on it.
		/// </summary>
		private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
		{
			lblWholeName.Visible=cbhxSaveAsAcronym.Checked;
		}

	}
}
