/*
 * Shows a term database's properties and lets only its description be edited. Assigning DB fills
 * the name, description and language combos; in the network version it also fetches the creator
 * and creation date into the database object. On load, each language combo is refilled with a
 * single entry for that database's language, and the creator and date are shown. On OK, an edited
 * description is saved through the network engine or through the local TermEngine found by name.
 * It is copied into DB only when saved and reported through ModifyFinished.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.TermManager
{
	/// <summary>
	/// 库属性窗体
	/// </summary>
	public class frmModifyDatabase : System.Windows.Forms.Form
	{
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
		private System.Windows.Forms.Label lblCreateUser;
		private System.Windows.Forms.TextBox edtCreateUser;
		private System.Windows.Forms.TextBox edtCreateDate;
		private System.Windows.Forms.Label lblCreateDate;

		/// <summary>
		/// The DB setter routes through SetDB, so assigning DB also refreshes the controls.
		/// </summary>
		private model.Database _db = null;
		//说明是否被修改
		private bool IsDescChanged = false;
		public model.Language[] Languages = Global.Languages;

		public model.Database DB
		{
			get
			{
				return _db;
			}
			set
			{
				SetDB( value );
			}
		}

		//事件参数类
		public class ModifyEventArgs : EventArgs
		{
			private model.Database _db;
			public ModifyEventArgs(model.Database db)
			{
				_db = db;
			}

			public model.Database DB
			{
				get
				{
					return _db;
				}
			}
		}

		public delegate void ModifyHandle(object sender, ModifyEventArgs e);

		public event ModifyHandle ModifyFinished;

		/// <summary>
		/// 必需的设计器变量
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmModifyDatabase()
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

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if( DB != null )
			{
				// Only an edited description is saved; the combos and read-only fields are never
				// written back, and OK still closes with DialogResult.OK.
				if( IsDescChanged )
				{
					bool saved = false;
					string desc = edtDesc.Text.Trim();
					if( Global.IsDBmanagerNetVer )
					{
						//网络版保存说明
						saved = GlobalNetEngines.netDictEngine.SetTermDBInfoValue( DB.name, "Description", desc );
					}
					else
					{
						// Locally the save counts as done whenever GetEngineByName finds an engine
						// by the database's name.
						TermEngine.TermEngine engine = GlobalEngines.termEngines.GetEngineByName( DB.name );
						if( engine != null )
						{
							saved = true;
							engine.SetDescription( desc );
						}
					}
					if( saved )
					{
						DB.Description = desc;
					}

					//通知客户库被更改
					if( ModifyFinished != null )
					{
						// Raised whenever the description was edited, also when saved stayed false
						// and DB.Description kept its old value.
						ModifyFinished( this, new ModifyEventArgs( DB ) );
					}
				}
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void AddLanguagesToComboBox( model.Language[] lans, ComboBox cbx )
		{
			// Null or empty input returns without touching the combo, so its old items stay;
			// otherwise the items are replaced and shown by their name member.
			if( lans == null || cbx == null )
				return;
			if( lans.Length < 1 )
				return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange( lans );
		}

		private void SelectLanguageItemByLanId( ComboBox cbx, int lanId )
		{
			if( cbx.Items.Count > 0 )
			{
				model.Language lan = null;
				int i = 0;
				// Selects the first item whose id equals lanId and stops; if none matches, the
				// current selection is left unchanged.
				while( i < cbx.Items.Count )
				{
					try
					{
						lan = (model.Language)cbx.Items[i];
					}
					catch
					{
					}
					if( lan == null )
						return;
					if( lan.id == lanId )
					{
						cbx.SelectedIndex = i;
						break;
					}
					i++;
				}
			}
		}

		private int GetSelectLanId( ComboBox cbx )
		{
			// Returns -1 when the combo is empty, nothing is selected or the selected item is not
			// a model.Language.
			int lanId = -1;
			if( cbx.Items.Count > 0 )
			{
				model.Language lan = null;
				try
				{
					lan = (model.Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if( lan != null )
				{
					lanId = lan.id;
				}
			}
			return lanId;
		}

		public void SetDB( model.Database db )
		{
			_db = db;
			if( db != null )
			{
				edtName.Text = db.name;
				// Setting edtDesc.Text raises TextChanged, which sets IsDescChanged, so the flag
				// is cleared next to count only user edits.
				edtDesc.Text = db.Description;
				IsDescChanged = false;
				// If SetDB runs before Load, the combos may still be empty and these calls do
				// nothing; SetLanguages selects again after filling them.
				SelectLanguageItemByLanId( cbxSourceLan, db.SourceLanguage );
				SelectLanguageItemByLanId( cbxTargetLan, db.TargetLanguage );
				if( Global.IsDBmanagerNetVer )
				{
					//网络版读取创建者和创建日期
					try
					{
						// Errors reading the network info are ignored and the fields stay as they
						// were.
						db.createUser = GlobalNetEngines.netDBEngine.GetTermDBInfoValue( db.name, "createuser" );
						db.createDate = GlobalNetEngines.netDBEngine.GetTermDBInfoValue( db.name, "createdate" );
					}
					catch
					{
					}
				}
			}
		}

		public void SetLanguages( model.Language[] languages )
		{
			Languages = languages;
			if( DB != null )
			{
				//源语言
				model.Language srcLan = new model.Language();
				// An id below 1 is not looked up; SourceLanguage 0 gives an entry named 无限制 with
				// id 0.
				if( DB.SourceLanguage < 1 )
				{
					srcLan.name = "无限制";
				}
				else
				{
					srcLan.name = Global.GetLanguageNameById( DB.SourceLanguage );
				}
				srcLan.id = DB.SourceLanguage;
				model.Language[] srcLans = new model.Language[1];
				srcLans[0] = srcLan;

				//目标语言
				model.Language dstLan = new model.Language();
				if( DB.TargetLanguage < 1 )
				{
					dstLan.name = "无限制";
				}
				else
				{
					dstLan.name = Global.GetLanguageNameById( DB.TargetLanguage );
				}
				dstLan.id = DB.TargetLanguage;
				model.Language[] dstLans = new model.Language[1];
				dstLans[0] = dstLan;

				// Each combo receives only the database's own language, so the drop-down list
				// offers no other choice.
				AddLanguagesToComboBox( srcLans, cbxSourceLan );
				AddLanguagesToComboBox( dstLans, cbxTargetLan );
				SelectLanguageItemByLanId( cbxSourceLan, DB.SourceLanguage );
				SelectLanguageItemByLanId( cbxTargetLan, DB.TargetLanguage );
			}
		}

		private void frmModifyDatabase_Load(object sender, System.EventArgs e)
		{
			// DB must be assigned before loading for the languages and creator fields to be
			// filled; empty creator or date values show 未知.
			SetLanguages( Global.Languages );
			if( DB != null )
			{
				edtCreateUser.Text = DB.createUser;
				edtCreateDate.Text = DB.createDate;
			}
			if( edtCreateUser.Text.Length < 1 )
				edtCreateUser.Text = "未知";
			if( edtCreateDate.Text.Length < 1 )
				edtCreateDate.Text = "未知";
		}

		private void edtDesc_TextChanged(object sender, System.EventArgs e)
		{
			IsDescChanged = true;
		}
	}
}
