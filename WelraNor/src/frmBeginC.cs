/*
 * A fixed-size dialog that lets the user choose a source and a target language from
 * Global.Languages, preselecting the pair saved in the main config file. On load, InitLanguageWay
 * fills both combo boxes and selects the saved ids. When Global.IsTransWithProject is set, the
 * project's pair overrides the saved one, the boxes are locked and OK fires at once. btnOk_Click
 * writes the chosen ids to Global and the config file and resolves each language's info before
 * closing with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using model;
using CfgEngine;

namespace WelraNor
{
	/// <summary>
	/// Summary description for frmBegin.
	/// </summary>
	public class frmBeginC : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.GroupBox gbxLanWay;
		private System.Windows.Forms.ComboBox cbxSourceLan;
		private System.Windows.Forms.Label lblSourceLan;
		private System.Windows.Forms.ComboBox cbxTargetLan;
		private System.Windows.Forms.Label lblTargetLan;
		private MyXPButton.MyXPButton btnOk;
		private MyXPButton.MyXPButton btnCancel;
		private System.ComponentModel.Container components = null;

		public frmBeginC()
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
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlMain = new System.Windows.Forms.Panel();
            this.btnCancel = new MyXPButton.MyXPButton();
            this.btnOk = new MyXPButton.MyXPButton();
            this.gbxLanWay = new System.Windows.Forms.GroupBox();
            this.cbxTargetLan = new System.Windows.Forms.ComboBox();
            this.lblTargetLan = new System.Windows.Forms.Label();
            this.cbxSourceLan = new System.Windows.Forms.ComboBox();
            this.lblSourceLan = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.gbxLanWay.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.gbxLanWay);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(410, 157);
            this.pnlMain.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnCancel.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.btnCancel.BtnStyle = MyXPButton.emunType.XPStyle.Default;
            this.btnCancel.Location = new System.Drawing.Point(313, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnOk.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.btnOk.BtnStyle = MyXPButton.emunType.XPStyle.Default;
            this.btnOk.Location = new System.Drawing.Point(201, 110);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 25);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbxLanWay
            // 
            this.gbxLanWay.Controls.Add(this.cbxTargetLan);
            this.gbxLanWay.Controls.Add(this.lblTargetLan);
            this.gbxLanWay.Controls.Add(this.cbxSourceLan);
            this.gbxLanWay.Controls.Add(this.lblSourceLan);
            this.gbxLanWay.Location = new System.Drawing.Point(22, 21);
            this.gbxLanWay.Name = "gbxLanWay";
            this.gbxLanWay.Size = new System.Drawing.Size(362, 75);
            this.gbxLanWay.TabIndex = 2;
            this.gbxLanWay.TabStop = false;
            this.gbxLanWay.Text = "设置语言方向";
            // 
            // cbxTargetLan
            // 
            this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLan.Location = new System.Drawing.Point(243, 29);
            this.cbxTargetLan.Name = "cbxTargetLan";
            this.cbxTargetLan.Size = new System.Drawing.Size(98, 20);
            this.cbxTargetLan.TabIndex = 2;
            // 
            // lblTargetLan
            // 
            this.lblTargetLan.Location = new System.Drawing.Point(163, 21);
            this.lblTargetLan.Name = "lblTargetLan";
            this.lblTargetLan.Size = new System.Drawing.Size(71, 36);
            this.lblTargetLan.TabIndex = 22;
            this.lblTargetLan.Text = "目标语言";
            this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxSourceLan
            // 
            this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLan.Location = new System.Drawing.Point(64, 28);
            this.cbxSourceLan.Name = "cbxSourceLan";
            this.cbxSourceLan.Size = new System.Drawing.Size(96, 20);
            this.cbxSourceLan.TabIndex = 1;
            // 
            // lblSourceLan
            // 
            this.lblSourceLan.Location = new System.Drawing.Point(8, 19);
            this.lblSourceLan.Name = "lblSourceLan";
            this.lblSourceLan.Size = new System.Drawing.Size(53, 38);
            this.lblSourceLan.TabIndex = 20;
            this.lblSourceLan.Text = "源语言";
            this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmBeginC
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(410, 157);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBeginC";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "设置语言方向";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBegin_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmBegin_KeyUp);
            this.Load += new System.EventHandler(this.frmBegin_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxLanWay.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void InitLanguageWay()
		{
			string appStartFile = Global.CurrentAppPath + "/" + Global.AppMainConfigFile;
			Language[] lans = Global.Languages;

			AddLanguagesToComboBox(lans, cbxSourceLan);
			AddLanguagesToComboBox(lans, cbxTargetLan);

			// Defaults 1 and 2 apply when the config file has no SourceLan or TargetLan entry.
			int sourceLan = Global.cfgEngine.GetIntValue(appStartFile, "SourceLan", 1);
			int targetLan = Global.cfgEngine.GetIntValue(appStartFile, "TargetLan", 2);

			SelectLanguageItemByLanId(cbxSourceLan, sourceLan);
			SelectLanguageItemByLanId(cbxTargetLan, targetLan);

			// This runs after the saved selection so the project's pair wins; a project id not in
			// the list leaves the saved selection in place.
			if (Global.IsTransWithProject)
			{
				SelectLanguageItemByLanId(cbxSourceLan, Global.SourceLan);
				SelectLanguageItemByLanId(cbxTargetLan, Global.TargetLan);
			}

			cbxSourceLan.Enabled = !Global.IsTransWithProject;
			cbxTargetLan.Enabled = !Global.IsTransWithProject;
		}

		public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx)
		{
			if (lans == null || cbx == null)
				return;

			// An empty array leaves any existing items untouched.
			if (lans.Length < 1)
				return;

			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(lans);
		}

		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if (cbx.Items.Count > 0)
			{
				Language objLang = null;
				// If no item's id matches, the current selection is left unchanged.
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try
					{
						// A failed cast is swallowed, so objLang keeps the previous item's value;
						// only a failure on the first item leaves it null and ends the search.
						objLang = (Language)cbx.Items[i];
					}
					catch
					{
					}

					if (objLang == null)
						return;

					if (objLang.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		public int GetSelectLanId(ComboBox cbx)
		{
			// -1 is returned when the list is empty or nothing is selected.
			int result = -1;

			if (cbx.Items.Count > 0)
			{
				Language objLang = null;

				try
				{
					objLang = (Language)cbx.SelectedItem;
				}
				catch
				{
				}

				if (objLang != null)
				{
					result = objLang.id;
				}
			}

			return result;
		}

		private void frmBegin_Load(object sender, System.EventArgs e)
		{
			this.Refresh();

			this.Refresh();

			this.InitLanguageWay();
			this.Refresh();

			// In project mode the form is moved to Top 3000 and confirmed immediately with the
			// project's pair, so it closes without user input.
			if (Global.IsTransWithProject)
			{
				this.Top = 3000;
				btnOk_Click(null,EventArgs.Empty);
			}
		}

		private void frmBegin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// DialogResult is OK only after btnOk_Click, so Cancel or the close box reach the
			// prompt; answering No sets e.Cancel and keeps the form open, and Yes logs out of the
			// network engine.
			if (Global.isAppNetVer)
			{
				if (this.DialogResult != DialogResult.OK)
				{
					if (MessageBox.Show("此操作将退出翻译程序, 确实要退出吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						e.Cancel = true;
					}
					else
					{
						try
						{
							GlobalNetEngines.netEngine.Logout(0, "");
						}
						catch
						{
						}
					}
				}
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string appStartFile = Global.CurrentAppPath + "/" + Global.AppMainConfigFile;
			// A -1 from GetSelectLanId is stored in Global and the config file as is.
			int sourceLanId = this.GetSelectLanId(cbxSourceLan);
			int targetLanId = this.GetSelectLanId(cbxTargetLan);

			Global.SourceLan = sourceLanId;
			Global.TargetLan = targetLanId;
			Global.SourceLanguage = Global.GetLanguageById(sourceLanId);
			Global.TargetLanguage = Global.GetLanguageById(targetLanId);
			Global.cfgEngine.SetIntValue(appStartFile, "SourceLan", Global.SourceLan);
			Global.cfgEngine.SetIntValue(appStartFile, "TargetLan", Global.TargetLan);

			Global.SourceLanInfo = Global.appEngine.GetLanguageInfoById(sourceLanId);
			if (Global.SourceLanInfo == null)
			{
				Global.SourceLanInfo = new LanguageInfo();
				Global.SourceLanInfo.Id = sourceLanId;
				Global.SourceLanInfo.IsSpacedLanguage = true;
			}

			Global.TargetLanInfo = Global.appEngine.GetLanguageInfoById(targetLanId);
			if (Global.TargetLanInfo == null)
			{
				Global.TargetLanInfo = new LanguageInfo();
				Global.TargetLanInfo.Id = targetLanId;
				Global.TargetLanInfo.IsSpacedLanguage = false;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmBegin_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so Return pressed over any control confirms the dialog.
			if (e.KeyCode == Keys.Return)
			{
				btnOk_Click(null, EventArgs.Empty);
			}
		}

		private void lblWelcome_Click(object sender, System.EventArgs e)
		{
		}

		private void lblNote_Click(object sender, System.EventArgs e)
		{
		}
	}
}
