/*
 * A dialog that collects one dictionary entry (word, meaning, source and target language, domain,
 * sub-domain, remark, acronym flag) and adds it to the database held in DB. On Load it fills the
 * language and domain combo boxes from the Languages and Domains arrays and preselects entries
 * from DB or from Global settings. Pressing OK checks rights in the networked build, validates the
 * input, and sends the word to either the network or the local dictionary engine. On success it
 * raises AddFinished and stays open, clearing only the meaning so more entries can follow.
 */
namespace WelraNor.DictManager
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data.SqlClient;

	public class frmAddWordEx : Form
	{
		private Panel pnlMain;
		private Button btnCancel;
		private Button btnOk;
		private GroupBox gbxMain;
		private TextBox edtRemark;
		private Label lblRemark;
		private ComboBox cbxDomain;
		private Label lblDomain;
		private TextBox edtMeaning;
		private Label lblMeaning;
		private TextBox edtName;
		private Label lblName;
		private ComboBox cbxSourceLan;
		private Label lblSourceLan;
		private ComboBox cbxTargetLan;
		private Label lblTargetLan;
		private TextBox edtSubDomain;
		private Label lblSubDomain;
		private CheckBox cbhxSaveAsAcronym;
		private Label lblWholeName;
		public delegate void AddHandle(object sender, AddEventArgs e);
		/// <summary>
		/// Synchronized accessors lock on the form instance while changing addFinishedHandler;
		/// btnOk_Click invokes the handlers only after an add returns a non-negative id.
		/// </summary>
		public event AddHandle AddFinished
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				addFinishedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				addFinishedHandler -= value;
			}
		}
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The caller sets this before showing the form: its name chooses the target store, and a
		/// SourceLanguage or TargetLanguage of 1 or more fixes and disables the matching language
		/// box.
		/// </summary>
		public model.Database DB = null;
		/// <summary>
		/// Language and domain lists are taken from Global when the form is constructed; a caller
		/// may replace them before Load fills the combo boxes.
		/// </summary>
		public model.Language[] Languages = Global.Languages;
		public model.Domain[] Domains = Global.Domains;
		AddHandle addFinishedHandler = null;

		public class AddEventArgs : System.EventArgs
		{
			public AddEventArgs(model.Word word)
			{
				_word = word;
			}
			private model.Word _word;
			public model.Word Word
			{
				get
				{
					return _word;
				}
			}
		}

		public frmAddWordEx()
		{
			InitializeComponent();

			
		}


		#region Dispose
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
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlMain = new System.Windows.Forms.Panel();
            this.cbhxSaveAsAcronym = new System.Windows.Forms.CheckBox();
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
            this.lblWholeName = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.gbxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.cbhxSaveAsAcronym);
            this.pnlMain.Controls.Add(this.gbxMain);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(394, 319);
            this.pnlMain.TabIndex = 3;
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
            // 
            // cbhxSaveAsAcronym
            // 
            this.cbhxSaveAsAcronym.Location = new System.Drawing.Point(58, 287);
            this.cbhxSaveAsAcronym.Name = "cbhxSaveAsAcronym";
            this.cbhxSaveAsAcronym.Size = new System.Drawing.Size(135, 24);
            this.cbhxSaveAsAcronym.TabIndex = 12;
            this.cbhxSaveAsAcronym.Text = "保存为缩略语";
            this.cbhxSaveAsAcronym.CheckedChanged += new System.EventHandler(this.cbhxSaveAsAcronym_CheckedChanged);
            // 
            // gbxMain
            // 
            this.gbxMain.Controls.Add(this.lblWholeName);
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
            this.gbxMain.Location = new System.Drawing.Point(23, 7);
            this.gbxMain.Name = "gbxMain";
            this.gbxMain.Size = new System.Drawing.Size(349, 273);
            this.gbxMain.TabIndex = 0;
            this.gbxMain.TabStop = false;
            // 
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(72, 176);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.Size = new System.Drawing.Size(248, 21);
            this.edtSubDomain.TabIndex = 22;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(25, 178);
            this.lblSubDomain.Name = "lblSubDomain";
            this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
            this.lblSubDomain.TabIndex = 21;
            this.lblSubDomain.Text = "子专业";
            this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxTargetLan
            // 
            this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLan.Location = new System.Drawing.Point(72, 118);
            this.cbxTargetLan.Name = "cbxTargetLan";
            this.cbxTargetLan.Size = new System.Drawing.Size(248, 20);
            this.cbxTargetLan.TabIndex = 3;
            // 
            // lblTargetLan
            // 
            this.lblTargetLan.AutoSize = true;
            this.lblTargetLan.Location = new System.Drawing.Point(14, 119);
            this.lblTargetLan.Name = "lblTargetLan";
            this.lblTargetLan.Size = new System.Drawing.Size(54, 17);
            this.lblTargetLan.TabIndex = 20;
            this.lblTargetLan.Text = "解释语言";
            this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxSourceLan
            // 
            this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLan.Location = new System.Drawing.Point(72, 87);
            this.cbxSourceLan.Name = "cbxSourceLan";
            this.cbxSourceLan.Size = new System.Drawing.Size(248, 20);
            this.cbxSourceLan.TabIndex = 2;
            // 
            // lblSourceLan
            // 
            this.lblSourceLan.AutoSize = true;
            this.lblSourceLan.Location = new System.Drawing.Point(26, 89);
            this.lblSourceLan.Name = "lblSourceLan";
            this.lblSourceLan.Size = new System.Drawing.Size(42, 17);
            this.lblSourceLan.TabIndex = 18;
            this.lblSourceLan.Text = "源语言";
            this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtRemark
            // 
            this.edtRemark.Location = new System.Drawing.Point(72, 206);
            this.edtRemark.MaxLength = 500;
            this.edtRemark.Multiline = true;
            this.edtRemark.Name = "edtRemark";
            this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtRemark.Size = new System.Drawing.Size(248, 56);
            this.edtRemark.TabIndex = 5;
            this.edtRemark.Text = "";
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.Location = new System.Drawing.Point(36, 205);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(29, 17);
            this.lblRemark.TabIndex = 16;
            this.lblRemark.Text = "备注";
            this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxDomain
            // 
            this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDomain.Location = new System.Drawing.Point(72, 149);
            this.cbxDomain.Name = "cbxDomain";
            this.cbxDomain.Size = new System.Drawing.Size(248, 20);
            this.cbxDomain.TabIndex = 4;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(39, 150);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(29, 17);
            this.lblDomain.TabIndex = 14;
            this.lblDomain.Text = "专业";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtMeaning
            // 
            this.edtMeaning.Location = new System.Drawing.Point(72, 55);
            this.edtMeaning.MaxLength = 100;
            this.edtMeaning.Name = "edtMeaning";
            this.edtMeaning.Size = new System.Drawing.Size(248, 21);
            this.edtMeaning.TabIndex = 1;
            this.edtMeaning.Text = "";
            // 
            // lblMeaning
            // 
            this.lblMeaning.AutoSize = true;
            this.lblMeaning.Location = new System.Drawing.Point(38, 57);
            this.lblMeaning.Name = "lblMeaning";
            this.lblMeaning.Size = new System.Drawing.Size(29, 17);
            this.lblMeaning.TabIndex = 12;
            this.lblMeaning.Text = "解释";
            this.lblMeaning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtName
            // 
            this.edtName.Location = new System.Drawing.Point(72, 23);
            this.edtName.MaxLength = 100;
            this.edtName.Name = "edtName";
            this.edtName.Size = new System.Drawing.Size(248, 21);
            this.edtName.TabIndex = 0;
            this.edtName.Text = "";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(38, 28);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 17);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "单词";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(295, 287);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(201, 287);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblWholeName
            // 
            this.lblWholeName.AutoSize = true;
            this.lblWholeName.Location = new System.Drawing.Point(30, 224);
            this.lblWholeName.Name = "lblWholeName";
            this.lblWholeName.Size = new System.Drawing.Size(42, 17);
            this.lblWholeName.TabIndex = 23;
            this.lblWholeName.Text = "(全称)";
            this.lblWholeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWholeName.Visible = false;
            // 
            // frmAddWordEx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(394, 319);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddWordEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "增加词条";
            this.Load += new System.EventHandler(this.frmAddWordEx_Load);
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
			// In the networked build a user name equal to "admin", ignoring case, skips the right
			// check; any other user needs right "2001" from the user engine.
			if(Global.IsDBmanagerNetVer)
			{
				bool hasRight=false;
				if(Global.UserName.ToLower()=="admin")
				{
					hasRight=true;
				}
				else
				{
					hasRight=GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"2001");
				}
				
				
				if(hasRight==false)
				{
					System.Windows.Forms.MessageBox.Show("没有权限！","提示信息",
						MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}



			// With no target database the click returns without any message.
			if(DB==null)
				return;

			model.Word word=new model.Word();
			word.Name=edtName.Text.Trim();
			word.Meaning=edtMeaning.Text.Trim();
			

			// Both fields were trimmed above, so input made only of spaces counts as empty.
			if(word.Name.Length<1)
			{
				System.Windows.Forms.MessageBox.Show("词名称不能为空，请填写！","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Warning);	
	
				return;
			}

			if(word.Meaning.Length<1)
			{
				System.Windows.Forms.MessageBox.Show("词解释不能为空，请填写！","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Warning);	
	
				return;
			}

			// An empty box or a missing selection yields -1 from the helpers, and that value is
			// stored in the word as it is.
			word.SourceLanguage=this.GetSelectLanId(cbxSourceLan);
			word.TargetLanguage=this.GetSelectLanId(this.cbxTargetLan);
			word.Domain=this.GetSelectDomainId(this.cbxDomain);
			word.Speech=0;
			word.Remark=edtRemark.Text.Trim();
			word.CreateDate=System.DateTime.Now.ToString(Global.DateTimeFormat);
			word.UserId=Global.UserId;
			word.ExString=edtSubDomain.Text.Trim();

			// When the sub-domain check returns false, nothing is saved.
			if(Share.CheckSubDomain(word.ExString,true)==false)
			{
				return ;
			}
			if(cbhxSaveAsAcronym.Checked==true)
			{
				word.ExInt=1;
			}
			

			int newId=-1;
			if(Global.IsDBmanagerNetVer)
			{
				newId=GlobalNetEngines.netDictEngine.AddWord(word,DB.name);
			}
			else
			{
				newId=GlobalEngines.dictEngines.AddWordToEngine(word,DB.name);
			}
			
			if(newId<0)
			{
                System.Windows.Forms.MessageBox.Show("增加失败！");
			}
			else
			{
				if(addFinishedHandler!=null)
				{
					addFinishedHandler(this,new AddEventArgs(word));
				}
				
				
				System.Windows.Forms.MessageBox.Show("增加成功！可继续增加。");
				// Name, languages, domain, sub-domain and remark are kept, so several meanings of
				// one word can be added in a row.
				edtMeaning.Text="";
			}
		}



		/// <summary>
		/// A null or empty array returns without touching the box, so any items already in it
		/// remain; each item is shown through its "name" member.
		/// </summary>
		public void AddDomainsToCombox(model.Domain[] domians,System.Windows.Forms.ComboBox cbx)
		{
			if(domians==null || cbx==null)
				return;

			if(domians.Length<1)
				return;

			cbx.DisplayMember="name";
			cbx.Items.Clear();			
			cbx.Items.AddRange(domians);
		}

		/// <summary>
		/// Selects the first item whose id matches; if nothing matches, the current selection is
		/// left as it is.
		/// </summary>
		public void SelectDomainItemById(System.Windows.Forms.ComboBox cbx,int id)
		{			
			if(cbx.Items.Count>0)
			{
				model.Domain domain=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						domain=(model.Domain)cbx.Items[i];
					}
					catch{}
					if(domain==null)
						return;

					if(domain.id==id)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 when the box is empty, nothing is selected, or the selected item cannot be
		/// cast to a Domain.
		/// </summary>
		public int GetSelectDomainId(System.Windows.Forms.ComboBox cbx)
		{
			int id=-1;
			if(cbx.Items.Count>0)
			{
				model.Domain domain=null;
				try
				{
					domain=(model.Domain)cbx.SelectedItem;
				}
				catch{}
				if(domain!=null)
				{
					id=domain.id;
				}
			}

			return id;
		}



		public void AddLanguagesToComboBox(model.Language[] lans,System.Windows.Forms.ComboBox cbx)
		{
			if(lans==null || cbx==null)
				return;

			if(lans.Length<1)
				return;

			cbx.DisplayMember="name";
			cbx.Items.Clear();			
			cbx.Items.AddRange(lans);
		}

		public void SelectLanguageItemByLanId(System.Windows.Forms.ComboBox cbx,int lanId)
		{			
			if(cbx.Items.Count>0)
			{
				model.Language lan=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						lan=(model.Language)cbx.Items[i];
					}
					catch{}
					if(lan==null)
						return;

					if(lan.id==lanId)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same rules as GetSelectDomainId, but for Language items.
		/// </summary>
		public int GetSelectLanId(System.Windows.Forms.ComboBox cbx)
		{
			int id=-1;
			if(cbx.Items.Count>0)
			{
				model.Language lan=null;
				try
				{
					lan=(model.Language)cbx.SelectedItem;
				}
				catch{}
				if(lan!=null)
				{
					id=lan.id;
				}
			}

			return id;
		}

		private void frmAddWordEx_Load(object sender, System.EventArgs e)
		{
			this.AddLanguagesToComboBox(Languages,cbxSourceLan);
			this.AddLanguagesToComboBox(Languages,cbxTargetLan);

			if(this.DB!=null)
			{				
				// Example: a SourceLanguage of 0 preselects Global.SourceLan and leaves the box
				// enabled; a SourceLanguage of 3 selects language 3 and disables the box.
				if(this.DB.SourceLanguage<1)
				{
					SelectLanguageItemByLanId(cbxSourceLan,Global.SourceLan);
				}
				else
				{
					SelectLanguageItemByLanId(cbxSourceLan,this.DB.SourceLanguage);
				}
				
				if(this.DB.TargetLanguage<1)
				{
					SelectLanguageItemByLanId(cbxTargetLan,Global.TargetLan);
				}
				else
				{
					SelectLanguageItemByLanId(cbxTargetLan,this.DB.TargetLanguage);
				}

				cbxSourceLan.Enabled=(this.DB.SourceLanguage<1);
				cbxTargetLan.Enabled=(this.DB.TargetLanguage<1);
			}


			this.AddDomainsToCombox(Domains,cbxDomain);
			this.SelectDomainItemById(cbxDomain,Global.Domain);
			
			edtSubDomain.Text=(Global.SubDomain).Trim();


		}

		private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}

		/// <summary>
		/// The full-name label is shown only while the acronym box is checked.
		/// </summary>
		private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
		{
			this.lblWholeName.Visible=cbhxSaveAsAcronym.Checked;
		}
	}
}
