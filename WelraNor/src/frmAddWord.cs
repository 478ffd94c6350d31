/*
 * A dialog for adding one dictionary entry: it collects the word, meaning, domain, subdomain,
 * remark and acronym flag, checks them, and saves the entry to the local dictionary engine or the
 * network dictionary engine. On Load it fills the domain combo from Global.Domains, preselects
 * Global.Domain, and decides whether the save-to-local choice is shown. btnOk_Click checks fields
 * and rights in sequence and stops at the first failure. Once the save succeeds it raises
 * AddFinished with the new Word and closes. Closing is cancelled and the form hidden, so the same
 * instance keeps its field values and can be prefilled with SetWordName/SetWordMeaning and shown
 * again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// frmAddWord 的摘要说明。
	/// </summary>
	public class frmAddWord : System.Windows.Forms.Form
	{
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
		// 事件
		private AddHandle addFinished = null;
	

		#region event Args
		/// <summary>
		/// Carries the Word that was just saved to AddFinished subscribers.
		/// </summary>
		public class AddEventArgs:EventArgs
		{
			// word data
			private model.Word _word;

			public AddEventArgs( model.Word word)
			{
				_word = word;

			}

			// 词对象
			public model.Word Word
			{
				get { return _word; }
			}
		}

		// 增加词条的委托
		public delegate void AddHandle(object sender, AddEventArgs e);
		// 增加词条的事件
		public event AddHandle AddFinished
		{
			// Handlers are kept in addFinished, which btnOk_Click invokes directly.
			add { addFinished += value; }
			remove { addFinished -= value; }
		}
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
			this.chbxSaveToLocal.Visible = false;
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

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			
			// 判断专业
			string domain = cbxDomain.Text.Trim();

			// Text is trimmed first, so a whitespace-only entry counts as empty.
			if(domain.Length < 1)
			{
				System.Windows.Forms.MessageBox.Show("必须填写专业！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			// The combo accepts typed text, so a value matching no known domain can arrive here,
			// and GetDomainIdName returns -1 for it.
			int domainId = Global.GetDomainIdName(domain);
			if(domainId == -1)
			{
				System.Windows.Forms.MessageBox.Show("填写的专业不存在，请从列表中选择！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			model.Word word = new model.Word();
			word.Name = edtName.Text.Trim();

			word.Meaning = edtMeaning.Text.Trim();
			// Both fields are read before either is checked; if both are empty, only the name
			// error is shown.
			if(word.Name.Length < 1)
			{
				System.Windows.Forms.MessageBox.Show("词名称不能为空，请填写！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			if(word.Meaning.Length < 1)
			{
				System.Windows.Forms.MessageBox.Show("词解释不能为空，请填写！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			word.SourceLanguage = Global.SourceLan;
			word.TargetLanguage = Global.TargetLan;
			word.Domain = domainId;
			word.Speech = 0;
			word.Remark = edtRemark.Text.Trim();

			// 子专业
			word.ExString	= edtSubDomain.Text.Trim();
			// check subDomain
			if(!Share.CheckSubDomain(word.ExString, true))
			{
				// A failed subdomain check returns with nothing saved and the dialog still open.
				return;
			}
			// 缩略语
			if(cbhxSaveAsAcronym.Checked)
			{
				// ExInt is assigned only when the acronym box is checked; otherwise it keeps
				// whatever value a new Word starts with.
				word.ExInt = 1;
			}

			// 用户
			word.UserId = Global.UserId;
			// 项目ID
			if(Global.IsTransWithProject)
			{
				// Any exception while reading ProjectId is swallowed, and ExId is left unset.
				try
				{
					word.ExId = Global.ProjectId;
				}
				catch{}
			}
			// 增加到词库
			int result = -1;
			// Outside the network version, Load hides this box and forces it checked, so every
			// save goes to the local engine.
			if(chbxSaveToLocal.Checked)
			{

				// A local save needs right "1001" only in the network version while online;
				// offline, no right is checked.
				if(Global.isAppNetVer && Global.IsOnline) //网络客户端版同时存在在线模式时需要判断权限
				{
					if(!Share.IsHasRightIntime("1001"))
					{
						System.Windows.Forms.MessageBox.Show("没有保存到本地权限！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
				}
				result = GlobalEngines.dictEngines.AddWord(word);
			}
			else
			{
				// Saving to the server always requires right "2001".
				if(!Share.IsHasRightIntime("2001"))
				{
					System.Windows.Forms.MessageBox.Show("没有增加词条到服务器权限！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}	
				result = GlobalNetEngines.netDictEngine.AddWord(word);
			}
			
			// A negative result from either engine counts as failure; the form stays open so the
			// user can retry.
			if(result < 0)
			{
				System.Windows.Forms.MessageBox.Show("增加失败！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
				// 增加事件
				if(addFinished != null)
				{
					// Subscribers receive the same Word instance that was passed to the engine.
					addFinished(this, new AddEventArgs(word));
				}
	
				// Close raises Closing, which hides the form instead of disposing it.
				Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		// 加载专业
		private void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
		{
			// A null or empty array leaves the combo's existing items untouched.
			if(domians == null || cbx == null)
				return;
			if(domians.Length < 1)
				return;

			// -- declare display member
			cbx.DisplayMember = "name";
			// -- clear item
			cbx.Items.Clear();
			// -- add array items to list
			cbx.Items.AddRange(domians);
		}
		// 根据专业ID选择
		private void SelectDomainItemById(ComboBox cbx, int id)
		{
			// -- 判断专业项数
			if(cbx.Items.Count > 0)
			{
				// m is declared outside the loop: a failed cast on the first item leaves m null
				// and ends the search, while on a later item m keeps the previous non-matching
				// Domain and the loop moves on.
				model.Domain m = null;
				for(int i = 0; i < cbx.Items.Count; i++)
				{
					try
					{
						m = (model.Domain)cbx.Items[i];
					}
					catch{}

					if(m == null)
						return;

					// The first item with a matching id is selected; if none matches, the
					// selection stays as it was.
					if(m.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		private void frmAddWord_Load(object sender, System.EventArgs e)
		{
			// 增加专业
			AddDomainsToCombox(Global.Domains, cbxDomain);

			// 选择目前专业
			SelectDomainItemById(cbxDomain, Global.Domain);

			// 默认子专业
			edtSubDomain.Text = Global.SubDomain.Trim();

			// title
			this.Text = "增加词条" + Global.GetLanWayString();

			// 如果是网络版，增加 保存到本地 选项，否则不显示
			if(Global.isAppNetVer)
			{
				chbxSaveToLocal.Visible = true;
			}
			else
			{
				chbxSaveToLocal.Visible = false;
				chbxSaveToLocal.Checked = true;
			}

		}
		// 设置单词
		public void SetWordName(string name)
		{
			edtName.Text = name;
		}
		// 设置解释
		public void SetWordMeaning(string meaning)
		{
			edtMeaning.Text = meaning;
		}
		private void frmAddWord_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the close keeps every field's text, so the next Show displays the
			// previous values unless the caller overwrites them.
			Hide();
			e.Cancel = true;
		}

		private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
		{
			// The "(全称)" label sits beside the remark box and is shown only while the acronym box
			// is checked.
			lblWholeName.Visible = cbhxSaveAsAcronym.Checked;
		}
	}
}
