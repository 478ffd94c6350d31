/*
 * A dialog that edits an existing dictionary word in place. On load it copies the caller-supplied
 * Word into the controls, where the name is read-only and the languages are fixed. On OK it writes
 * the edited values back into that same Word object and saves it through a network or local
 * engine, chosen by a global flag. Before any change, the word's instance fields are snapshotted
 * by reflection, so a failed check or save puts the object back as it was. A successful save
 * raises ModifyFinished with the edited word, sets DialogResult to OK and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace WelraNor.DictManager
{
	public class frmModifyWordEx : System.Windows.Forms.Form
	{
		#region --- Controls ---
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

		#endregion

		#region ==== 事件与委托 ====

		/// <summary>
		/// Carries the edited Word to ModifyFinished subscribers; it is the same object the form
		/// was given, not a copy.
		/// </summary>
		public class ModifyEventArgs:EventArgs
		{
			private model.Word _word;

			public ModifyEventArgs(model.Word word)
			{
				_word = word;
			}

			public model.Word Word
			{
				get{return _word;}
			}
		}
		public delegate void ModifyHandle(object sender,ModifyEventArgs e);
		public event ModifyHandle ModifyFinished;

		#endregion

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// When this stays null, the language combo boxes get no selection on load and OK treats
		/// the save as failed.
		/// </summary>
		public model.Database DB = null;
		/// <summary>
		/// These default to the Global arrays when the form is constructed; a caller may replace
		/// them before the form loads.
		/// </summary>
		public model.Language[] Languages = Global.Languages;
		public model.Domain[] Domains = Global.Domains;
		public model.Word Word = null;

		public frmModifyWordEx()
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
			this.edtSubDomain.Location = new System.Drawing.Point(72, 180);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(248, 21);
			this.edtSubDomain.TabIndex = 24;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(25, 182);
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
			this.lblTargetLan.Location = new System.Drawing.Point(14, 121);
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
			this.edtRemark.Location = new System.Drawing.Point(72, 211);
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
			this.lblRemark.Location = new System.Drawing.Point(34, 214);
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
			this.lblDomain.Location = new System.Drawing.Point(38, 152);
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
			this.lblMeaning.Location = new System.Drawing.Point(38, 59);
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
			this.btnCancel.Location = new System.Drawing.Point(301, 296);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(200, 296);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// cbhxSaveAsAcronym
			// 
			this.cbhxSaveAsAcronym.Location = new System.Drawing.Point(57, 296);
			this.cbhxSaveAsAcronym.Name = "cbhxSaveAsAcronym";
			this.cbhxSaveAsAcronym.Size = new System.Drawing.Size(135, 24);
			this.cbhxSaveAsAcronym.TabIndex = 13;
			this.cbhxSaveAsAcronym.Text = "保存为缩略语";
			this.cbhxSaveAsAcronym.CheckedChanged += new System.EventHandler(this.cbhxSaveAsAcronym_CheckedChanged);
			// 
			// lblWholeName
			// 
			this.lblWholeName.AutoSize = true;
			this.lblWholeName.Location = new System.Drawing.Point(27, 232);
			this.lblWholeName.Name = "lblWholeName";
			this.lblWholeName.Size = new System.Drawing.Size(42, 17);
			this.lblWholeName.TabIndex = 25;
			this.lblWholeName.Text = "(全称)";
			this.lblWholeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblWholeName.Visible = false;
			// 
			// frmModifyWordEx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 327);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmModifyWordEx";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "编辑词条";
			this.Load += new System.EventHandler(this.frmModifyWordEx_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region ==== 事件处理 ====

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmModifyWordEx_Load(object sender, System.EventArgs e)
		{
			// Word must be assigned before the form is shown, because it is dereferenced here
			// without a null check.
			this.edtName.Text = this.Word.Name;
			this.edtMeaning.Text = this.Word.Meaning;
			this.AddLanguagesToComboBox(Languages,this.cbxSourceLan);
			this.AddLanguagesToComboBox(Languages,this.cbxTargetLan);

			if(this.DB != null)
			{
				this.SelectLanguageItemByLanId(cbxSourceLan,this.Word.SourceLanguage);
				this.SelectLanguageItemByLanId(cbxTargetLan,this.Word.TargetLanguage);
			}
			this.AddDomainsToCombox(this.Domains,this.cbxDomain);
			this.SelectDomainItemById(this.cbxDomain,this.Word.Domain);
			edtRemark.Text = this.Word.Remark;
			edtSubDomain.Text = this.Word.ExString;
			// Only an ExInt of exactly 1 checks the acronym box; any other value leaves it
			// unchecked.
			cbhxSaveAsAcronym.Checked = (this.Word.ExInt==1);
			lblWholeName.Visible = cbhxSaveAsAcronym.Checked;
		}

		public void AddDomainsToCombox(model.Domain[] domians, System.Windows.Forms.ComboBox cbx)
		{
			if(domians==null||cbx==null) return;
			int count = domians.Length;
			// A null or empty array returns before Clear, so the combo box keeps whatever items it
			// already had.
			if(count<1) return;
			// The combo box shows each item's "name" member; WinForms falls back to ToString if
			// that member cannot be resolved.
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
		}

		public void SelectDomainItemById(System.Windows.Forms.ComboBox cbx,int id)
		{
			if(cbx.Items.Count>0)
			{
				model.Domain dm = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					// A failed cast is swallowed, so dm keeps the previous item's value; if the
					// first item fails, the method returns with no selection. If no id matches,
					// the current selection is left unchanged.
					try
					{
						dm= (model.Domain)cbx.Items[i];
					}
					catch
					{
					}
					if(dm==null)return;

					if(dm.id==id)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}

		public int GetSelectDomainId(System.Windows.Forms.ComboBox cbx)
		{
			// Returns -1 when the list is empty, nothing is selected, or the selected item is not
			// a Domain.
			int id = -1;
			if(cbx.Items.Count>0)
			{
				model.Domain dm = null;
				try
				{
					dm = (model.Domain)cbx.SelectedItem;
				}
				catch
				{
				}
				if(dm!=null)
				{
					id = dm.id;
				}
			}
			return id;
		}
		public void AddLanguagesToComboBox(model.Language[] lans,System.Windows.Forms.ComboBox cbx)
		{
			if(lans==null||cbx==null) return;
			int count = lans.Length;
			if(count<1) return;
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}

		public void SelectLanguageItemByLanId(System.Windows.Forms.ComboBox cbx,int lanId)
		{
			if(cbx.Items.Count>0)
			{
				model.Language lan = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					// Same scan as SelectDomainItemById: a failed cast reuses the previous item,
					// and a failure on the first item returns early.
					try
					{
						lan= (model.Language)cbx.Items[i];
					}
					catch
					{
					}
					if(lan==null)return;

					if(lan.id==lanId)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}

		public int GetSelectLanId(System.Windows.Forms.ComboBox cbx)
		{
			// Returns -1 when the list is empty, nothing is selected, or the selected item is not
			// a Language.
			int id = -1;
			if(cbx.Items.Count>0)
			{
				model.Language lan = null;
				try
				{
					lan = (model.Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if(lan!=null)
				{
					id = lan.id;
				}
			}
			return id;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			bool hasRight;
			if (Global.IsDBmanagerNetVer)
			{
				hasRight=false;
				// In the network build, a user named admin (compared case-insensitively via
				// ToLower) skips the check; every other user needs right "2002".
				if(Global.UserName.ToLower()=="admin")
				{
					hasRight = true;
				}
				else
				{
					hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"2002");
				}
				if(!hasRight)
				{
					System.Windows.Forms.MessageBox.Show("没有权限！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
					return;
				}
			}
			if(Word!=null)
			{
				// Edits the caller's Word object in place, so its fields are saved first and put
				// back on an early return below or when the save fails.
				model.Word word = this.Word;
				// The snapshot must be taken before the first assignment below, or a restore would
				// bring back already-edited values.
				Dictionary<FieldInfo, object> savedFields = SaveWordFields(word);
				word.Meaning = edtMeaning.Text.Trim();
				// The meaning is trimmed first, so a whitespace-only meaning counts as empty.
				if(word.Meaning.Length<1)
				{
					MessageBox.Show("词解释不能为空，请填写！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					RestoreWordFields(word, savedFields);
					return;
				}
				// Each id is -1 if its combo box has no valid selection.
				word.SourceLanguage	= GetSelectLanId(cbxSourceLan);
				word.TargetLanguage	= GetSelectLanId(cbxTargetLan);
				word.Domain         = GetSelectDomainId(cbxDomain);
				word.Speech         = 0;
				word.Remark         = edtRemark.Text.Trim();
				word.ModifyUser		= Global.UserId;
				word.ExString = edtSubDomain.Text.Trim();

				// When the sub-domain check fails, the word is restored and the form stays open.
				if(!Share.CheckSubDomain(word.ExString, true))
				{
					RestoreWordFields(word, savedFields);
					return;
				}

				if (cbhxSaveAsAcronym.Checked)
				{
					word.ExInt = 1;
				}
				else
				{
					word.ExInt = 0;
				}

				// hasRight is reused here to hold the outcome of the save.
				hasRight = false;
				if (DB == null)
				{
					// Without a database there is nowhere to save, so this is reported as a
					// failed save.
					hasRight = false;
				}
				else if (Global.IsDBmanagerNetVer)
				{
					hasRight = GlobalNetEngines.netDictEngine.ModifyWord(word,DB.name);
				} 
				else 
				{
					hasRight = GlobalEngines.dictEngines.ModifyWordFromEngine(word,DB.name);
				}

				// The word is restored before the message appears, so the caller's object is
				// unchanged after a failed save.
				if(!hasRight)
				{
					RestoreWordFields(word, savedFields);
					MessageBox.Show("修改失败!");
				}
				else
				{
					if(this.ModifyFinished!=null)
					{
						// Subscribers run before the form closes and receive the already-updated
						// word.
						this.ModifyFinished(this,new ModifyEventArgs(word));
					}
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
		}

		/// <summary>
		/// The copy is shallow: reference-typed fields keep pointing to the same objects, and
		/// fields are keyed by FieldInfo. Private fields of base classes are not returned by
		/// GetFields.
		/// </summary>
		private static Dictionary<FieldInfo, object> SaveWordFields(model.Word w)
		{
			Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in typeof(model.Word).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				saved[f] = f.GetValue(w);
			return saved;
		}

		/// <summary>
		/// Writes each saved value back, which also undoes property changes as far as those
		/// properties are backed by these fields.
		/// </summary>
		private static void RestoreWordFields(model.Word w, Dictionary<FieldInfo, object> saved)
		{
			foreach (KeyValuePair<FieldInfo, object> p in saved)
				p.Key.SetValue(w, p.Value);
		}

		private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
		{
			// This keeps the label in step with the checkbox, matching the state set on load.
			lblWholeName.Visible = cbhxSaveAsAcronym.Checked;
		}
		#endregion
	}
}
