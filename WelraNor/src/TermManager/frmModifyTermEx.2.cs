/*
 * A dialog edits an existing term held in Word. On load it fills the controls from that object: a
 * read-only name, a meaning, disabled source and target language lists, a domain list, a remark, a
 * sub-domain and an acronym flag. On OK it may first check the user's right in the networked mode,
 * then snapshot Word's fields by reflection and copy the control values into Word. It then
 * validates the meaning and the sub-domain and saves through the net or local engine under
 * DB.name. A failed check or save restores the snapshot, while success raises ModifyFinished and
 * closes with DialogResult.OK, so callers must set Word and DB first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace WelraNor.TermManager
{
	public class frmModifyTermEx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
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
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.Label lblSubDomain;
		private System.Windows.Forms.CheckBox cbhxSaveAsAcronym;
		private System.Windows.Forms.Label lblWholeName;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only its name is read, as the database argument of the save call in btnOk_Click.
		/// </summary>
		public model.Database DB =null;
		public model.Language[] Languages = Global.Languages;
		public model.Domain[] Domains = Global.Domains;
		/// <summary>
		/// The term being edited; it is changed in place and the same object is handed to
		/// ModifyFinished.
		/// </summary>
		public model.Word Word = null;

		public frmModifyTermEx()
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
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
			this.cbhxSaveAsAcronym = new System.Windows.Forms.CheckBox();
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
			this.pnlMain.Size = new System.Drawing.Size(394, 327);
			this.pnlMain.TabIndex = 4;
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
			this.gbxMain.Size = new System.Drawing.Size(349, 281);
			this.gbxMain.TabIndex = 1;
			this.gbxMain.TabStop = false;
			// 
			// edtSubDomain
			// 
			this.edtSubDomain.Location = new System.Drawing.Point(72, 181);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(248, 21);
			this.edtSubDomain.TabIndex = 24;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(26, 183);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 23;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxTargetLan
			// 
			this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTargetLan.Enabled = false;
			this.cbxTargetLan.Location = new System.Drawing.Point(72, 118);
			this.cbxTargetLan.Name = "cbxTargetLan";
			this.cbxTargetLan.Size = new System.Drawing.Size(248, 20);
			this.cbxTargetLan.TabIndex = 3;
			// 
			// lblTargetLan
			// 
			this.lblTargetLan.AutoSize = true;
			this.lblTargetLan.Location = new System.Drawing.Point(14, 120);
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
			this.edtRemark.Location = new System.Drawing.Point(72, 214);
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
			this.lblRemark.Location = new System.Drawing.Point(35, 214);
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
			this.lblDomain.Location = new System.Drawing.Point(38, 150);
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
			this.lblMeaning.Location = new System.Drawing.Point(40, 58);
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
			this.edtName.ReadOnly = true;
			this.edtName.Size = new System.Drawing.Size(248, 21);
			this.edtName.TabIndex = 0;
			this.edtName.Text = "";
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(40, 28);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(29, 17);
			this.lblName.TabIndex = 10;
			this.lblName.Text = "术语";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(302, 295);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(198, 295);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// cbhxSaveAsAcronym
			// 
			this.cbhxSaveAsAcronym.Location = new System.Drawing.Point(58, 296);
			this.cbhxSaveAsAcronym.Name = "cbhxSaveAsAcronym";
			this.cbhxSaveAsAcronym.Size = new System.Drawing.Size(135, 24);
			this.cbhxSaveAsAcronym.TabIndex = 14;
			this.cbhxSaveAsAcronym.Text = "保存为缩略语";
			this.cbhxSaveAsAcronym.CheckedChanged += new System.EventHandler(this.cbhxSaveAsAcronym_CheckedChanged);
			// 
			// lblWholeName
			// 
			this.lblWholeName.AutoSize = true;
			this.lblWholeName.Location = new System.Drawing.Point(29, 232);
			this.lblWholeName.Name = "lblWholeName";
			this.lblWholeName.Size = new System.Drawing.Size(42, 17);
			this.lblWholeName.TabIndex = 26;
			this.lblWholeName.Text = "(全称)";
			this.lblWholeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblWholeName.Visible = false;
			// 
			// frmModifyTermEx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 327);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmModifyTermEx";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "编辑术语";
			this.Load += new System.EventHandler(this.frmModifyWordEx_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void frmModifyWordEx_Load(object sender, System.EventArgs e)
		{
			edtName.Text = this.Word.Name;
			edtMeaning.Text = this.Word.Meaning;
			AddLanguagesToComboBox(Languages,cbxSourceLan);
			AddLanguagesToComboBox(Languages,cbxTargetLan);
			// The language boxes are selected from the term whether or not DB is set yet.
			if( this.Word != null)
			{
				SelectLanguageItemByLanId(cbxSourceLan,this.Word.SourceLanguage);
				SelectLanguageItemByLanId(cbxTargetLan,this.Word.TargetLanguage);
			}
			AddDomainsToCombox(Domains,cbxDomain);
			SelectDomainItemById(cbxDomain,this.Word.Domain);
			edtRemark.Text = this.Word.Remark;
			
			edtSubDomain.Text = this.Word.ExString;
			// Only an ExInt of exactly 1 checks the box; any other value leaves it unchecked.
			cbhxSaveAsAcronym.Checked = this.Word.ExInt == 1;
			
			// Setting Checked to a value it already has raises no CheckedChanged, so the label is
			// synced here directly.
			lblWholeName.Visible = cbhxSaveAsAcronym.Checked;
		}
		
		/// <summary>
		/// Shows each Domain by its "name" member; a null or empty array leaves the combo's current
		/// items untouched.
		/// </summary>
		public void AddDomainsToCombox(model.Domain[] domians,ComboBox cbx)
		{
			if(domians==null||cbx==null)return;
			if(domians.Length<1)return;
			cbx.DisplayMember="name";
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
		}
		/// <summary>
		/// Linear search that selects the first item whose id matches; with no match the selection
		/// is left as it was.
		/// </summary>
		public void SelectDomainItemById(ComboBox cbx,int id)
		{
			if(cbx.Items.Count>0)
			{
				model.Domain item=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						item = (model.Domain)cbx.Items[i];
					}
					catch{}
					if(item == null)return;
					if(item.id == id )
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Returns -1 when the list is empty, nothing is selected, or the selected item is not a
		/// Domain (the cast throws and is swallowed, so item stays null).
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			int id = -1;
			if(cbx.Items.Count>0)
			{
				model.Domain item=null;
				try
				{
					item = (model.Domain)cbx.SelectedItem;
				}
				catch{}
				if(item != null )
				{
					id = item.id;
				}
			}
			return id;
		}
		/// <summary>
		/// Same filling rule as AddDomainsToCombox, applied to Language objects.
		/// </summary>
		public void AddLanguagesToComboBox(model.Language[] lans,ComboBox cbx)
		{
			if(lans==null||cbx==null)return;
			if(lans.Length<1)return;
			cbx.DisplayMember="name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}

		/// <summary>
		/// Selects the first Language whose id equals lanId; an unmatched id changes nothing.
		/// </summary>
		public void SelectLanguageItemByLanId(ComboBox cbx,int lanId)
		{
			if(cbx.Items.Count>0)
			{
				model.Language item=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						item = (model.Language)cbx.Items[i];
					}
					catch{}
					if(item == null)return;
					if(item.id == lanId )
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Yields the selected Language's id, or -1 for an empty list, no selection or a
		/// non-Language item.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			int id = -1;
			if(cbx.Items.Count>0)
			{
				model.Language item=null;
				try
				{
					item = (model.Language)cbx.SelectedItem;
				}
				catch{}
				if(item != null )
				{
					id = item.id;
				}
			}
			return id;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			bool result = false;

			if( Global.IsDBmanagerNetVer)
			{
				result = false;
				// The comparison ignores case, so "Admin" lowers to "admin" and skips the rights
				// lookup.
				if( Global.UserName.ToLower() == "admin")
				{
					result = true;
				}
				else
				{
					// Other users need the right identified by "3002" for Global.UserId; without
					// it the dialog shows a message and stays open.
					result = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"3002");
				}

				if( !result)
				{
					MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation );
					return ;
				}
			}

			// Without a term there is nothing to save, so it returns with no message.
			if(this.Word == null)return;
			// word is the same object as Word, so its fields are saved first and put back when a
			// later check or the save fails.
			model.Word word=this.Word;
			Dictionary<FieldInfo, object> savedFields = SaveWordFields(word);
			// Trimming means a meaning of only spaces becomes empty and is rejected below.
			word.Meaning=edtMeaning.Text.Trim();
			if(word.Meaning.Length<1)
			{
				MessageBox.Show("术语解释不能为空，请填写！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				RestoreWordFields(word, savedFields);
				return;
			}
			
			
			word.SourceLanguage=GetSelectLanId(cbxSourceLan);
			word.TargetLanguage=GetSelectLanId(cbxTargetLan);
			word.Domain=GetSelectDomainId(cbxDomain);
			// Speech is reset to 0 on every save, whatever the term held before.
			word.Speech = 0;
			word.Remark=edtRemark.Text.Trim();
			word.ModifyUser = Global.UserId;

			word.ExString = edtSubDomain.Text.Trim();
			// When this check returns false, the edits are rolled back and the dialog stays open
			// for correction.
			if( !Share.CheckSubDomain(word.ExString ,true))
			{
				RestoreWordFields(word, savedFields);
				return ;
			}

			if(this.cbhxSaveAsAcronym.Checked)
			{
				word.ExInt = 1;
			}else
			{
				word.ExInt = 0;
			}

			result = false;
			if( Global.IsDBmanagerNetVer )
			{
				// Both branches pass the same updated object and DB.name; only the engine differs
				// by mode.
				result = GlobalNetEngines.netDictEngine.ModifyTerm((model.Word)word,this.DB.name);
			}
			else
			{
				result = GlobalEngines.termEngines.ModifyWordFromEngine((model.Word)word,this.DB.name);
			}

			if(!result)
			{
				MessageBox.Show("修改失败!");
				RestoreWordFields(word, savedFields);
				return ;
			}
            // Handlers receive the already-updated Word, the same instance the caller passed in.
            if (ModifyFinished != null)
            {
                ModifyFinished(this, new ModifyEventArgs((model.Word)word));
            }
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		public delegate void ModifyHandle(object sender, ModifyEventArgs e);

		/// <summary>
		/// Carries the modified term to ModifyFinished handlers.
		/// </summary>
		public class ModifyEventArgs: System.EventArgs
		{
			model.Word  _word;

			public ModifyEventArgs(model.Word word) 
			{
				_word = word;
			}
			public model.Word Word
			{
				get 
				{
					return _word;
				}
			}
		}
		public event ModifyHandle ModifyFinished;

		/// <summary>
		/// Records each public and non-public instance field of model.Word; reference-typed fields
		/// keep the same references, so objects they point to are not copied.
		/// </summary>
		private static Dictionary<FieldInfo, object> SaveWordFields(model.Word w)
		{
			Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in typeof(model.Word).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				saved[f] = f.GetValue(w);
			return saved;
		}

		/// <summary>
		/// Writes each recorded value back onto the same object, undoing the field assignments made
		/// in btnOk_Click.
		/// </summary>
		private static void RestoreWordFields(model.Word w, Dictionary<FieldInfo, object> saved)
		{
			foreach (KeyValuePair<FieldInfo, object> p in saved)
				p.Key.SetValue(w, p.Value);
		}

		/// <summary>
		/// The full-name label is visible only while the acronym box is checked.
		/// </summary>
		private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
		{
			lblWholeName.Visible = cbhxSaveAsAcronym.Checked;
		}
	}
}
