/*
 * A dialog for entering one term: its name, meaning, domain, subdomain, remark and an acronym
 * flag. On OK, btnOk_Click validates the fields and builds a model.Word stamped with the global
 * languages, user and project. It then saves the word through the local term engine or the network
 * dictionary engine, chosen by the save-to-local checkbox, and raises AddFinished with that word
 * when the save succeeds. Load fills the domain list from Global and preselects the current
 * domain. Callers can prefill the name and meaning through SetWordName and SetWordMeaning.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor
{
	public class frmAddTerm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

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
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.Label lblSubDomain;
		private System.Windows.Forms.CheckBox cbhxSaveAsAcronym;
		private System.Windows.Forms.Label lblWholeName;
		/// <summary>
		/// Backing delegate for AddFinished; it stays null until a handler subscribes, which is why
		/// btnOk_Click checks it before invoking.
		/// </summary>
		private AddHandle addFinished = null;

		#region 构造与释放

		public frmAddTerm()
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
				if(components != null)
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

		#endregion

		#region 事件

		public event AddHandle AddFinished
		{
			// Both accessors lock the form instance while changing the handler chain in addFinished.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				addFinished += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				addFinished -= value;
			}
		}
		#endregion

		#region 事件参数

		/// <summary>
		/// Carries the exact model.Word that btnOk_Click just saved, including the resolved domain
		/// id, languages and user id, so subscribers need not re-read the form.
		/// </summary>
		public class AddEventArgs : EventArgs
		{
			private model.Word _word = null;
			/// <summary>
			/// 增加的术语信息对象model.Word
			/// </summary>
			public model.Word Word{ get{ return _word; } }
			public AddEventArgs(model.Word word)
			{
				_word = word;
			}
		}

		#endregion

		#region 事件处理代理

		public delegate void AddHandle(object sender, AddEventArgs e);

		#endregion

		#region 方法

		private void button2_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // Trimming makes a whitespace-only entry count as empty, and the cleaned text is what
            // gets looked up by name.
            string domain = cbxDomain.Text.Trim();
			if(domain.Length<1)
			{
				MessageBox.Show("必须填写专业！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			int dId = Global.GetDomainIdName(domain);
			// The domain box accepts free text, so -1 means the typed name matched no known
			// domain.
			if(dId==-1)
			{
				MessageBox.Show("填写的专业不存在，请从列表中选择！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}

			model.Word word = new model.Word();
			word.Name = edtName.Text.Trim();
			word.Meaning = edtMeaning.Text.Trim();
			// Domain errors are reported before name and meaning errors, because each check
			// returns at the first problem found.
			if(word.Name.Length<1)
			{
				MessageBox.Show("术语名称不能为空，请填写！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			if(word.Meaning.Length<1)
			{
				MessageBox.Show("术语解释不能为空，请填写！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}

			word.SourceLanguage = Global.SourceLan;
			word.TargetLanguage = Global.TargetLan;
			word.Domain = dId;
			word.Speech = 0;
			word.Remark = edtRemark.Text.Trim();
			word.ExString = edtSubDomain.Text.Trim();
			// Stops without saving when Share.CheckSubDomain rejects the subdomain; no message is
			// shown here.
			if(!Share.CheckSubDomain(word.ExString,true))return;

			if(cbhxSaveAsAcronym.Checked)
			{
                // ExInt is set only when the acronym box is checked; otherwise it keeps whatever
                // model.Word gives it.
                word.ExInt = 1;
			}
			word.UserId = Global.UserId;
			// The project id is copied only in project mode. The empty catch means an exception
			// while reading or assigning it leaves ExId as model.Word set it, and the save still
			// goes ahead.
			if(Global.IsTransWithProject)//是否带工程进行翻译
			{
				try
				{
					word.ExId = Global.ProjectId;
				}
				catch
				{
				}
			}

			// Starts as a failure value, so the result depends only on whichever engine call
			// actually runs.
			int success = -1;
			if(chbxSaveToLocal.Checked)
			{
				// Local saves check right "2001" only in the network version while online.
				// Otherwise they skip the rights check, while server saves always need "3001".
				if(Global.isAppNetVer && Global.IsOnline && !Share.IsHasRightIntime("2001"))
				{
					MessageBox.Show("没有保存到本地权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return;					
				}
				success = GlobalEngines.termEngines.AddWord(word);
			}
			else
			{
				if(!Share.IsHasRightIntime("3001"))
				{
					MessageBox.Show("没有增加术语到服务器权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return;
				}
				success = GlobalNetEngines.netDictEngine.AddTerm(word);//添加术语
			}
			// A negative result from either engine counts as failure. The dialog then stays open
			// for another try, and listeners are notified only after a successful save.
			if(success<0)
				MessageBox.Show("增加失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
			{
				// Handlers run synchronously before Close, so an exception thrown by a handler
				// would propagate here and skip the Close call.
				if( addFinished!=null )
					addFinished(this,new AddEventArgs(word));
				Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void frmAddItem_Load(object sender, System.EventArgs e)
		{
			// The order matters: the selection step searches the items that AddDomainsToCombox has
			// just put into the box. Load fires only on the first showing, so later showings keep
			// the earlier domain list, subdomain and title.
			AddDomainsToCombox(Global.Domains,cbxDomain);
			SelectDomainItemById(cbxDomain,Global.Domain);
            edtSubDomain.Text = Global.SubDomain.Trim();
			this.Text = "定义术语" + Global.GetLanWayString();
			if(Global.isAppNetVer)
			{
				// In the network version the checkbox is shown unchecked by default, so OK saves
				// to the server unless the user ticks it.
				chbxSaveToLocal.Visible = true;
			}
			else
			{
				chbxSaveToLocal.Visible = false;
				// Outside the network version the checkbox is hidden but checked, so OK always
				// saves to the local term base there.
				chbxSaveToLocal.Checked = true;
			}
		}

        private void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
        {
            if (domians == null || cbx == null) return;
            // A null or empty domain array leaves the box's existing items as they are.
            if (domians.Length < 1) return;
            // With DisplayMember "name", selecting an item sets cbxDomain.Text to that domain's
            // name, which btnOk_Click then resolves back to an id.
            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(domians);
        }

		/// <summary>
		/// When no item's id matches, the current selection is left unchanged.
		/// </summary>
		private void SelectDomainItemById(ComboBox cbx,int id)
		{
			// The search stops at the first item whose id matches. If the first item cannot be
			// cast to model.Domain, item stays null and the method returns without selecting
			// anything.
			if(cbx.Items.Count>0)
			{
				model.Domain item = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						item = (model.Domain)cbx.Items[i];
					}
					catch{}
					if(item==null)
						return;
					if(item.id==id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// 设置源术语值
		/// </summary>
		/// <param name="name">源术语值</param>
		public void SetWordName(string name)
		{
			// Load never writes edtName, so a name set before the form is first shown survives the
			// first showing.
			edtName.Text = name;
		}
		/// <summary>
		/// 设置目标术语值
		/// </summary>
		/// <param name="meaning">目标术语值</param>
		public void SetWordMeaning(string meaning)
		{
			// As with the name, Load leaves edtMeaning alone, so a prefilled meaning stays in
			// place when the dialog opens.
			edtMeaning.Text = meaning;
		}

		#endregion

		private void frmAddItem_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{					
			this.Hide();
			// Cancelling the close only hides the form, so every Close() in this class hides it
			// too. The instance and its typed values survive and the same dialog can be shown
			// again.
			e.Cancel = true;
		}

		private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
		{
			// The label follows the checkbox in both directions, appearing when it is checked and
			// hiding again when it is unchecked.
			lblWholeName.Visible = cbhxSaveAsAcronym.Checked;
		}
	}
}
