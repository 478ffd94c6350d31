/*
 * Shows a database's properties; only the description can be edited. Assigning DB fills the name,
 * the description and the language selections, and in the network version it also reads the
 * creator and creation date from the server into the Database object. On Load, SetLanguages gives
 * each language combo a single entry built from DB's own language, and the creator and date fields
 * fall back to "未知" when empty. OK writes the description only if its text changed after DB was
 * assigned, copies it into DB when the write succeeds, and raises ModifyFinished. The dialog then
 * closes with DialogResult.OK whether or not anything was written. Derived classes can override
 * ReadNetCreateInfo and SetDescription to read or write elsewhere.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using model;

namespace WelraNor.TermManager
{
	/// <summary>
	/// 修改库属性的窗体类
	/// </summary>
	public class frmModifyDatabase : System.Windows.Forms.Form
	{
		#region private

		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.Label lnlName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.ComboBox cbxSourceLan;
		private System.Windows.Forms.ComboBox cbxTargetLan;
		private System.Windows.Forms.TextBox edtDesc;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblCreateUser;
		private System.Windows.Forms.TextBox edtCreateUser;
		private System.Windows.Forms.TextBox edtCreateDate;
		private System.Windows.Forms.Label lblCreateDate;

		private model.Database _db = null;
		/// <summary>
		/// Set by edtDesc's TextChanged handler and reset by SetDB, so it records edits made after
		/// DB was assigned.
		/// </summary>
		private bool IsDescChanged = false;
		#endregion

		#region ctor

		public frmModifyDatabase()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		#endregion

		#region Override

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
		#endregion

		#region Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.gbxMain = new System.Windows.Forms.GroupBox();
			this.edtCreateUser = new System.Windows.Forms.TextBox();
			this.lblCreateUser = new System.Windows.Forms.Label();
			this.edtCreateDate = new System.Windows.Forms.TextBox();
			this.lblCreateDate = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.edtDesc = new System.Windows.Forms.TextBox();
			this.cbxTargetLan = new System.Windows.Forms.ComboBox();
			this.cbxSourceLan = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.edtName = new System.Windows.Forms.TextBox();
			this.lnlName = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			this.gbxMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Controls.Add(this.gbxMain);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(386, 311);
			this.pnlMain.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(271, 277);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(167, 277);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// gbxMain
			// 
			this.gbxMain.Controls.Add(this.edtCreateUser);
			this.gbxMain.Controls.Add(this.lblCreateUser);
			this.gbxMain.Controls.Add(this.edtCreateDate);
			this.gbxMain.Controls.Add(this.lblCreateDate);
			this.gbxMain.Controls.Add(this.label3);
			this.gbxMain.Controls.Add(this.edtDesc);
			this.gbxMain.Controls.Add(this.cbxTargetLan);
			this.gbxMain.Controls.Add(this.cbxSourceLan);
			this.gbxMain.Controls.Add(this.label2);
			this.gbxMain.Controls.Add(this.label1);
			this.gbxMain.Controls.Add(this.edtName);
			this.gbxMain.Controls.Add(this.lnlName);
			this.gbxMain.Location = new System.Drawing.Point(21, 9);
			this.gbxMain.Name = "gbxMain";
			this.gbxMain.Size = new System.Drawing.Size(339, 256);
			this.gbxMain.TabIndex = 1;
			this.gbxMain.TabStop = false;
			// 
			// edtCreateUser
			// 
			this.edtCreateUser.Location = new System.Drawing.Point(82, 194);
			this.edtCreateUser.MaxLength = 100;
			this.edtCreateUser.Name = "edtCreateUser";
			this.edtCreateUser.ReadOnly = true;
			this.edtCreateUser.Size = new System.Drawing.Size(232, 21);
			this.edtCreateUser.TabIndex = 13;
			this.edtCreateUser.Text = "";
			// 
			// lblCreateUser
			// 
			this.lblCreateUser.AutoSize = true;
			this.lblCreateUser.Location = new System.Drawing.Point(35, 197);
			this.lblCreateUser.Name = "lblCreateUser";
			this.lblCreateUser.Size = new System.Drawing.Size(42, 17);
			this.lblCreateUser.TabIndex = 12;
			this.lblCreateUser.Text = "创建者";
			this.lblCreateUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtCreateDate
			// 
			this.edtCreateDate.Location = new System.Drawing.Point(82, 222);
			this.edtCreateDate.MaxLength = 100;
			this.edtCreateDate.Name = "edtCreateDate";
			this.edtCreateDate.ReadOnly = true;
			this.edtCreateDate.Size = new System.Drawing.Size(232, 21);
			this.edtCreateDate.TabIndex = 11;
			this.edtCreateDate.Text = "";
			// 
			// lblCreateDate
			// 
			this.lblCreateDate.AutoSize = true;
			this.lblCreateDate.Location = new System.Drawing.Point(22, 225);
			this.lblCreateDate.Name = "lblCreateDate";
			this.lblCreateDate.Size = new System.Drawing.Size(54, 17);
			this.lblCreateDate.TabIndex = 10;
			this.lblCreateDate.Text = "创建日期";
			this.lblCreateDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(46, 129);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 17);
			this.label3.TabIndex = 9;
			this.label3.Text = "说明";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtDesc
			// 
			this.edtDesc.Location = new System.Drawing.Point(82, 128);
			this.edtDesc.MaxLength = 255;
			this.edtDesc.Multiline = true;
			this.edtDesc.Name = "edtDesc";
			this.edtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtDesc.Size = new System.Drawing.Size(232, 56);
			this.edtDesc.TabIndex = 0;
			this.edtDesc.Text = "";
			this.edtDesc.TextChanged += new System.EventHandler(this.edtDesc_TextChanged);
			// 
			// cbxTargetLan
			// 
			this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTargetLan.Location = new System.Drawing.Point(83, 91);
			this.cbxTargetLan.Name = "cbxTargetLan";
			this.cbxTargetLan.Size = new System.Drawing.Size(231, 20);
			this.cbxTargetLan.TabIndex = 7;
			// 
			// cbxSourceLan
			// 
			this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSourceLan.Location = new System.Drawing.Point(82, 57);
			this.cbxSourceLan.Name = "cbxSourceLan";
			this.cbxSourceLan.Size = new System.Drawing.Size(232, 20);
			this.cbxSourceLan.TabIndex = 6;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(24, 94);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 17);
			this.label2.TabIndex = 5;
			this.label2.Text = "目标语言";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(34, 59);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 17);
			this.label1.TabIndex = 4;
			this.label1.Text = "源语言";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtName
			// 
			this.edtName.Location = new System.Drawing.Point(82, 23);
			this.edtName.MaxLength = 100;
			this.edtName.Name = "edtName";
			this.edtName.ReadOnly = true;
			this.edtName.Size = new System.Drawing.Size(232, 21);
			this.edtName.TabIndex = 3;
			this.edtName.Text = "";
			// 
			// lnlName
			// 
			this.lnlName.AutoSize = true;
			this.lnlName.Location = new System.Drawing.Point(34, 28);
			this.lnlName.Name = "lnlName";
			this.lnlName.Size = new System.Drawing.Size(42, 17);
			this.lnlName.TabIndex = 2;
			this.lnlName.Text = "库名称";
			this.lnlName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmModifyDatabase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(386, 311);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmModifyDatabase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "库属性";
			this.Load += new System.EventHandler(this.frmModifyDatabase_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion		

		#region Event
		#region Ok
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (this.DB!=null)
			{
				// ModifyFinished is raised whenever the description changed, even when
				// SetDescription returned false and DB.Description kept its old value.
				if (IsDescChanged) //只有在说明改变的时候才对其进行应用设置
				{
					bool r =false;
					string val = edtDesc.Text.Trim();
					r = this.SetDescription(val);
					if (r)
					{
						this.DB.Description = val;
					}

					if(ModifyFinished != null)
					{
						this.ModifyFinished(this, new ModifyEventArgs(this.DB));
					}
				}
			}
			this.DialogResult=DialogResult.OK;
			this.Close();
		}
		#endregion

		#region Cancel
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion	
		#endregion

		#region Method
		#region 向Combobox中添加语言
		/// <summary>
		/// A null combo, or a null or empty array, leaves the combo untouched. DisplayMember "name"
		/// makes each item show its Language.name.
		/// </summary>
		private void AddLanguagesToComboBox(Language[] lans,ComboBox cbx)
		{
			if (lans==null || cbx == null) return ;
			if (lans.Length < 1) return ;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}
		#endregion

		#region 根据指定的语言Id选项绑定时下拉框的项
		/// <summary>
		/// Selects the first item whose id equals lanId; if nothing matches, the current selection
		/// is left as it is. An empty combo is skipped, which happens when SetDB runs before
		/// SetLanguages has filled the combos.
		/// </summary>
		private void SelectLanguageItemByLanId(ComboBox cbx,int lanId)
		{
			if (cbx.Items.Count > 0)
			{
				Language Tmp = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try
					{
						Tmp = (Language)cbx.Items[i];
					}
					catch{}
					if (Tmp == null)
						return ;
					if (Tmp.id == lanId)
					{
						cbx.SelectedIndex = i;
						break ;
					}
				}
			}
		
		}
		#endregion

		#region 获取当前所选的语言

		/// <summary>
		/// Returns -1 when the combo is empty or its selected item is not a Language.
		/// </summary>
		private int GetSelectLanId(ComboBox cbx)
		{
			int result = -1;
			if (cbx.Items.Count > 0)
			{
				Language lan = null;
				try
				{
					lan = (Language)cbx.SelectedItem;
				}
				catch{}
				if (lan != null)
				{
					result = lan.id ;
				}
			}
			return result ;

		}
		#endregion

		#region 设置Database 
		public void SetDB(model.Database db)
		{
			_db = db;
			if (db!=null)
			{
				this.edtName.Text = db.name ;
				this.edtDesc.Text = db.Description;
				// Assigning edtDesc.Text above fires TextChanged, which sets the flag to true.
				// Resetting it after that assignment keeps the loaded text from counting as an
				// edit.
				IsDescChanged = false;
				SelectLanguageItemByLanId(this.cbxSourceLan,db.SourceLanguage);
				SelectLanguageItemByLanId(this.cbxTargetLan,db.TargetLanguage);

				if (Global.IsDBmanagerNetVer )
				{
					this.ReadNetCreateInfo(db);
				}
			}
		}

		/// <summary>
		/// 从服务器读取库的创建者和创建日期（术语库）
		/// </summary>
		protected virtual void ReadNetCreateInfo(model.Database db)
		{
			try
			{
				// Both values are written into the passed Database object. On any exception they
				// keep their previous values, and the Load handler later shows "未知" for empty
				// ones.
				db.createUser = GlobalNetEngines.netDBEngine.GetTermDBInfoValue(db.name,"createuser");
				db.createDate = GlobalNetEngines.netDBEngine.GetTermDBInfoValue(db.name,"createdate");				
			}
			catch
			{}
		}

		/// <summary>
		/// 写入库的说明，成功返回 true（术语库）
		/// </summary>
		protected virtual bool SetDescription(string val)
		{
			bool r = false;
			if (Global.IsDBmanagerNetVer)
			{
				r= GlobalNetEngines.netDictEngine.SetTermDBInfoValue(this.DB.name,"Description",val);						
			}
			else
			{
				// Locally, a true result only means an engine with this name is loaded; the result
				// of the engine's own SetDescription is not checked.
				TermEngine.TermEngine engine=GlobalEngines.termEngines.GetEngineByName(this.DB.name);
				if (engine!=null)
				{
					r = true;
					engine.SetDescription(val);
				}
			}
			return r;
		}
		#endregion

		#region 设置语言对
		/// <summary>
		/// Although the full list is stored in Languages, each combo receives only one entry built
		/// from DB. As a result the languages are shown but cannot be changed. For example, a
		/// SourceLanguage of 0 yields a single "无限制" entry with id 0, and that entry is then
		/// selected.
		/// </summary>
		public  void SetLanguages(Language[] languages)
		{
			this.Languages = languages;
			if (this.DB!=null)
			{
				Language lan1 = new Language();
				if (this.DB.SourceLanguage < 1)
				{
					lan1.name = "无限制" ;	
				}else
				{
					lan1.name = Global.GetLanguageNameById(this.DB.SourceLanguage);
				}

				lan1.id = this.DB.SourceLanguage ;
				Language[] lans1 = new Language[1];
				lans1[0] = lan1 ;
                
				Language lan2 = new Language();
				if (this.DB.TargetLanguage < 1)
				{
					lan2.name = "无限制" ;	
				}
				else
				{
					lan2.name = Global.GetLanguageNameById(this.DB.TargetLanguage);
				}
				lan2.id= this.DB.TargetLanguage ;
				Language[] lans2 = new Language[1];
				lans2[0] = lan2 ;
				this.AddLanguagesToComboBox(lans1,this.cbxSourceLan);
				this.AddLanguagesToComboBox(lans2,this.cbxTargetLan);
				SelectLanguageItemByLanId(this.cbxSourceLan,this.DB.SourceLanguage);
				SelectLanguageItemByLanId(this.cbxTargetLan,this.DB.TargetLanguage);
			}
		}
		#endregion

		#endregion

		#region Event
		private void frmModifyDatabase_Load(object sender, System.EventArgs e)
		{

			// Called from Load rather than from SetDB, so DB must be assigned before the form is
			// shown for the combos to be filled.
			SetLanguages(Global.Languages);
			if (this.DB != null)
			{
				this.edtCreateUser.Text=DB.createUser;
				this.edtCreateDate.Text=DB.createDate;

			}
			if ( this.edtCreateUser.Text.Length < 1 )
				this.edtCreateUser.Text="未知" ;
			if ( this.edtCreateDate.Text.Length < 1 )
				this.edtCreateDate.Text="未知" ;


		}

		private void edtDesc_TextChanged(object sender, System.EventArgs e)
		{
			IsDescChanged = true ;
		}
		#endregion

		#region Property

		public Database DB
		{
			// Assigning DB goes through SetDB, so the controls are filled at the moment of
			// assignment.
			set
			{
				this.SetDB(value);
			}
			get
			{
				return this._db ;
			}
		}	
		/// <summary>
		/// Replaced by the argument of each SetLanguages call, including the one made on Load.
		/// </summary>
		public Language[] Languages = Global.Languages;
		#endregion

		#region Event handle declaration
		//OK Event
		public delegate void ModifyHandle(object sender,ModifyEventArgs e);
		public event ModifyHandle ModifyFinished;//修改完毕后触发

		public class ModifyEventArgs :System.EventArgs
		{
			private model.Database _DB;
			public ModifyEventArgs(model.Database db):base()
			{
				_DB = db;
			}

			public model.Database DB
			{
				get
				{
					return this._DB ;
				}
			}
		}

		#endregion

	
	

	
		
	


	}
}
