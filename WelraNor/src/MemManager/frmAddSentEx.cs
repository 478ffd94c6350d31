/*
 * A dialog that collects one sentence record (source text, meaning, source and target language,
 * domain, sub-domain and remark) and stores it in the database held in DB. On load it fills the
 * language and domain combo boxes from the global arrays and preselects defaults. When DB fixes a
 * language, that combo box is locked. OK builds a model.Sent from the fields, checks the user's
 * right in the network version, and validates the sub-domain. It then passes the record to the
 * network or local engine and, on success, raises AddFinished and keeps the dialog open for more
 * entries. Callers should set DB before showing the form, or OK saves nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace WelraNor.MemManager
{
	public class frmAddSentEx : System.Windows.Forms.Form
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
		private System.Windows.Forms.ComboBox cbxSourceLan;
		private System.Windows.Forms.Label lblSourceLan;
		private System.Windows.Forms.ComboBox cbxTargetLan;
		private System.Windows.Forms.Label lblTargetLan;
        private System.Windows.Forms.TextBox edtSubDomain;
        private System.Windows.Forms.Label lblSubDomain;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
	
		public frmAddSentEx()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		/// <summary>
		/// Target database: its name goes to the engines, and its SourceLanguage and TargetLanguage
		/// values drive the preselection in frmAddSentEx_Load.
		/// </summary>
		public model.Database DB = null;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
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
			this.Close();
		}


		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // Only the network version checks rights. The user name "admin" passes in any letter
            // case, and every other user needs right code "4001" for Global.UserId from the
            // network user engine.
            if (Global.IsDBmanagerNetVer) {
                bool IsHasRight = false;
                if (Global.UserName.ToLower() == "admin")
                {
                    IsHasRight = true;
                }
                else
                {
                    IsHasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "4001");
                }
                if (!IsHasRight)
                {
                    System.Windows.Forms.MessageBox.Show("没有权限！", "提示信息",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // With no database set, the click returns without saving and without a message.
            if (DB == null) return;
            model.Sent sent = new model.Sent();
            sent.Source = edtName.Text.Trim();
            sent.Meaning = edtMeaning.Text.Trim();
            sent.SourceLanguage = GetSelectLanId(cbxSourceLan);
            sent.TargetLanguage = GetSelectLanId(cbxTargetLan);
            sent.Domain = GetSelectDomainId(cbxDomain);
            sent.Remark = edtRemark.Text.Trim();
            // The creation time is stored as text in Global.DateTimeFormat, not as a DateTime.
            sent.CreateDate = DateTime.Now.ToString(Global.DateTimeFormat);
            sent.UserId = Global.UserId;
            sent.ExString = edtSubDomain.Text.Trim();
            //检查试子专业
            if (!Share.CheckSubDomain(sent.ExString, true)) {
                return;
            }
            int newId = -1;
            // The engine choice follows the same Global.IsDBmanagerNetVer switch as the rights
            // check; both engines receive the sent object and DB.name.
            if (Global.IsDBmanagerNetVer)
            {
                newId = GlobalNetEngines.netSentEngine.AddSent(sent, DB.name);
            }
            else {
                newId = GlobalEngines.memEngines.AddSentToEngine(sent, DB.name);
            }
			
			// A negative id from either engine means the add failed.
			if (newId < 0)
			{
				MessageBox.Show("增加失败!");
			}
			else
			{
				if(addFinishedHandler != null)
				{
					// Subscribers receive the same Sent instance that was just stored.
					addFinishedHandler(this,new AddEventArgs(sent));
				}

				MessageBox.Show("增加成功！可继续增加。");
                // Only the meaning is cleared, so the source text, languages, domain, remark and
                // sub-domain stay filled for the next entry.
                edtMeaning.Text = "";
			}

		}
		

		public delegate  void AddHandle(object sender,AddEventArgs e);
		private AddHandle addFinishedHandler = null;
		
		/// <summary>
		/// The custom accessors are marked Synchronized, so each subscribe or unsubscribe holds the
		/// form instance's lock while it changes addFinishedHandler.
		/// </summary>
		public event AddHandle AddFinished
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.addFinishedHandler += new AddHandle(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.addFinishedHandler -= new AddHandle(value);
			}
		}

		public class AddEventArgs: System.EventArgs
		{
			private model.Sent _sent;
			public AddEventArgs(model.Sent sent)
			{
				_sent = sent;
			}

			public model.Sent Sent
			{
				get
				{
					return _sent;
				}
			}
		}


		/// <summary>
		/// Captured from Global when the form is constructed; a caller can assign another array
		/// before the form loads.
		/// </summary>
		public model.Language[] Languages = Global.Languages;

		public void AddLanguagesToComboBox(model.Language [] lans, ComboBox cbx)
		{
			// A null or empty array leaves the combo box's existing items untouched.
			if (lans == null || cbx == null)
				return;
			if (lans.Length<1)
				return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}

		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if (cbx.Items.Count>0)
			{
				model.Language lan = null;
				// A cast failure is swallowed and lan keeps its last value; a null lan ends the
				// search with no selection. For example, with ids 1, 2, 3 and lanId 2, index 1 is
				// selected.
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						lan = (model.Language)cbx.Items[i];
					}
					catch
					{

					}

					if (lan == null)
						return;

					if(lan.id==lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}

				}
			}
		}

		/// <summary>
		/// Returns -1 when the box is empty, nothing is selected, or the selected item is not a
		/// model.Language; otherwise it returns that item's id.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			int result = -1;

			if (cbx.Items.Count>0)
			{
				model.Language lan = null;
				try
				{
					lan = (model.Language)cbx.SelectedItem;

				}
				catch
				{

				}


				if (lan!=null)
				{
					result = lan.id;
				}
			}

			return result;

		}


		public model.Domain[] Domains = Global.Domains;

		public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
		{
			if (domians == null || cbx == null)
				return;
			if (domians.Length<1)
				return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
		}

		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count>0)
			{
				model.Domain domain = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						domain = (model.Domain)cbx.Items[i];
					}
					catch
					{

					}

					if (domain == null)
						return;

					if(domain.id==id)
					{
						cbx.SelectedIndex = i;
						break;
					}

				}
			}
		}

		/// <summary>
		/// Same lookup as GetSelectLanId for model.Domain items: -1 unless a Domain is selected.
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			int result = -1;

			if (cbx.Items.Count>0)
			{
				model.Domain domain = null;
				try
				{
					domain = (model.Domain)cbx.SelectedItem;

				}
				catch
				{

				}


				if (domain!=null)
				{
					result = domain.id;
				}
			}

			return result;

		}





		private void frmAddSentEx_Load(object sender, System.EventArgs e)
		{
			AddLanguagesToComboBox(Languages,cbxSourceLan);
			AddLanguagesToComboBox(Languages,cbxTargetLan);
			if (DB != null )
			{
				// A language value below 1 means the database does not fix one, so the global
				// default is preselected instead.
				if (DB.SourceLanguage<1)
				{
					SelectLanguageItemByLanId(cbxSourceLan, Global.SourceLan);
				}
				else
				{
					SelectLanguageItemByLanId(cbxSourceLan, DB.SourceLanguage);
				}

				if (DB.TargetLanguage<1)
				{
					SelectLanguageItemByLanId(cbxTargetLan, Global.TargetLan);
				}
				else
				{
					SelectLanguageItemByLanId(cbxTargetLan,DB.TargetLanguage );
				}

				// A language fixed by the database locks its combo box. For example,
				// DB.SourceLanguage = 2 selects the item with id 2 and disables cbxSourceLan,
				// while a value of 0 keeps the box editable.
				cbxSourceLan.Enabled = DB.SourceLanguage<1;
				cbxTargetLan.Enabled = DB.TargetLanguage<1;

			}

			// Domains and the sub-domain always start from the global defaults, whatever DB holds.
			AddDomainsToCombox(Domains,cbxDomain);
			SelectDomainItemById(cbxDomain, Global.Domain);
            edtSubDomain.Text = Global.SubDomain.Trim();
		}


		private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}
    }
}
