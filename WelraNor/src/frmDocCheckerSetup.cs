/*
 * A modal options dialog that edits the shared checker settings held in Global.CheckerParam. On
 * Load it copies each flag from Global.CheckerParam into a checkbox and chooses a radio button
 * from Exint. OK writes the controls back into Global.CheckerParam and closes with
 * DialogResult.OK. Cancel closes without writing anything, so the shared settings stay unchanged.
 */
using System; 
using System.ComponentModel; 
using System.Drawing; 
using System.Windows.Forms;
namespace WelraNor
{
	public class frmDocCheckerSetup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Panel pnlQAItem;
		private System.Windows.Forms.CheckBox chbxQACheckNumber;
		private System.Windows.Forms.CheckBox chbxQACheckOther;
		private System.Windows.Forms.CheckBox chbxQACheckLeakage;
		private System.Windows.Forms.CheckBox chbxQACheckSymbol;
		private System.Windows.Forms.CheckBox chbxQACheckWeb;
		private System.Windows.Forms.CheckBox chbxQACheckUint;
		private System.Windows.Forms.CheckBox chbxQACheckEmail;
		private System.Windows.Forms.CheckBox chbxQACheckTerm;
		private System.Windows.Forms.CheckBox chbxQACheckLong;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rbtnOnlyPart;
		private System.Windows.Forms.RadioButton rbtnAll;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The designer sets every checkbox checked and rbtnOnlyPart selected, but the Load handler
		/// replaces these defaults with the current Global.CheckerParam values.
		/// </summary>
		public frmDocCheckerSetup()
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbtnOnlyPart = new System.Windows.Forms.RadioButton();
			this.rbtnAll = new System.Windows.Forms.RadioButton();
			this.gbxMain = new System.Windows.Forms.GroupBox();
			this.pnlQAItem = new System.Windows.Forms.Panel();
			this.chbxQACheckNumber = new System.Windows.Forms.CheckBox();
			this.chbxQACheckOther = new System.Windows.Forms.CheckBox();
			this.chbxQACheckLeakage = new System.Windows.Forms.CheckBox();
			this.chbxQACheckSymbol = new System.Windows.Forms.CheckBox();
			this.chbxQACheckWeb = new System.Windows.Forms.CheckBox();
			this.chbxQACheckUint = new System.Windows.Forms.CheckBox();
			this.chbxQACheckEmail = new System.Windows.Forms.CheckBox();
			this.chbxQACheckTerm = new System.Windows.Forms.CheckBox();
			this.chbxQACheckLong = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlMain.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbxMain.SuspendLayout();
			this.pnlQAItem.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.groupBox1);
			this.pnlMain.Controls.Add(this.gbxMain);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(343, 288);
			this.pnlMain.TabIndex = 4;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbtnOnlyPart);
			this.groupBox1.Controls.Add(this.rbtnAll);
			this.groupBox1.Location = new System.Drawing.Point(27, 193);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(292, 51);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "审核提示内容";
			// 
			// rbtnOnlyPart
			// 
			this.rbtnOnlyPart.AutoSize = true;
			this.rbtnOnlyPart.Checked = true;
			this.rbtnOnlyPart.Location = new System.Drawing.Point(45, 20);
			this.rbtnOnlyPart.Name = "rbtnOnlyPart";
			this.rbtnOnlyPart.Size = new System.Drawing.Size(107, 16);
			this.rbtnOnlyPart.TabIndex = 1;
			this.rbtnOnlyPart.TabStop = true;
			this.rbtnOnlyPart.Text = "仅有错误的部分";
			this.rbtnOnlyPart.UseVisualStyleBackColor = true;
			// 
			// rbtnAll
			// 
			this.rbtnAll.AutoSize = true;
			this.rbtnAll.Location = new System.Drawing.Point(174, 20);
			this.rbtnAll.Name = "rbtnAll";
			this.rbtnAll.Size = new System.Drawing.Size(71, 16);
			this.rbtnAll.TabIndex = 0;
			this.rbtnAll.Text = "全部内容";
			this.rbtnAll.UseVisualStyleBackColor = true;
			// 
			// gbxMain
			// 
			this.gbxMain.Controls.Add(this.pnlQAItem);
			this.gbxMain.Location = new System.Drawing.Point(26, 14);
			this.gbxMain.Name = "gbxMain";
			this.gbxMain.Size = new System.Drawing.Size(293, 170);
			this.gbxMain.TabIndex = 2;
			this.gbxMain.TabStop = false;
			this.gbxMain.Text = "选项设置";
			// 
			// pnlQAItem
			// 
			this.pnlQAItem.BackColor = System.Drawing.SystemColors.Control;
			this.pnlQAItem.Controls.Add(this.chbxQACheckNumber);
			this.pnlQAItem.Controls.Add(this.chbxQACheckOther);
			this.pnlQAItem.Controls.Add(this.chbxQACheckLeakage);
			this.pnlQAItem.Controls.Add(this.chbxQACheckSymbol);
			this.pnlQAItem.Controls.Add(this.chbxQACheckWeb);
			this.pnlQAItem.Controls.Add(this.chbxQACheckUint);
			this.pnlQAItem.Controls.Add(this.chbxQACheckEmail);
			this.pnlQAItem.Controls.Add(this.chbxQACheckTerm);
			this.pnlQAItem.Controls.Add(this.chbxQACheckLong);
			this.pnlQAItem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlQAItem.Location = new System.Drawing.Point(3, 17);
			this.pnlQAItem.Name = "pnlQAItem";
			this.pnlQAItem.Size = new System.Drawing.Size(287, 150);
			this.pnlQAItem.TabIndex = 5;
			// 
			// chbxQACheckNumber
			// 
			this.chbxQACheckNumber.AutoSize = true;
			this.chbxQACheckNumber.Checked = true;
			this.chbxQACheckNumber.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbxQACheckNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chbxQACheckNumber.Location = new System.Drawing.Point(162, 24);
			this.chbxQACheckNumber.Name = "chbxQACheckNumber";
			this.chbxQACheckNumber.Size = new System.Drawing.Size(78, 17);
			this.chbxQACheckNumber.TabIndex = 16;
			this.chbxQACheckNumber.Text = "数字检查";
			this.chbxQACheckNumber.UseVisualStyleBackColor = true;
			// 
			// chbxQACheckOther
			// 
			this.chbxQACheckOther.AutoSize = true;
			this.chbxQACheckOther.Checked = true;
			this.chbxQACheckOther.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbxQACheckOther.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chbxQACheckOther.Location = new System.Drawing.Point(248, 22);
			this.chbxQACheckOther.Name = "chbxQACheckOther";
			this.chbxQACheckOther.Size = new System.Drawing.Size(78, 17);
			this.chbxQACheckOther.TabIndex = 15;
			this.chbxQACheckOther.Text = "其他检查";
			this.chbxQACheckOther.UseVisualStyleBackColor = true;
			this.chbxQACheckOther.Visible = false;
			// 
			// chbxQACheckLeakage
			// 
			this.chbxQACheckLeakage.AutoSize = true;
			this.chbxQACheckLeakage.Checked = true;
			this.chbxQACheckLeakage.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbxQACheckLeakage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chbxQACheckLeakage.Location = new System.Drawing.Point(162, 117);
			this.chbxQACheckLeakage.Name = "chbxQACheckLeakage";
			this.chbxQACheckLeakage.Size = new System.Drawing.Size(78, 17);
			this.chbxQACheckLeakage.TabIndex = 14;
			this.chbxQACheckLeakage.Text = "漏译检查";
			this.chbxQACheckLeakage.UseVisualStyleBackColor = true;
			// 
			// chbxQACheckSymbol
			// 
			this.chbxQACheckSymbol.AutoSize = true;
			this.chbxQACheckSymbol.Checked = true;
			this.chbxQACheckSymbol.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbxQACheckSymbol.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chbxQACheckSymbol.Location = new System.Drawing.Point(162, 54);
			this.chbxQACheckSymbol.Name = "chbxQACheckSymbol";
			this.chbxQACheckSymbol.Size = new System.Drawing.Size(78, 17);
			this.chbxQACheckSymbol.TabIndex = 13;
			this.chbxQACheckSymbol.Text = "标点符号";
			this.chbxQACheckSymbol.UseVisualStyleBackColor = true;
			// 
			// chbxQACheckWeb
			// 
			this.chbxQACheckWeb.AutoSize = true;
			this.chbxQACheckWeb.Checked = true;
			this.chbxQACheckWeb.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbxQACheckWeb.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chbxQACheckWeb.Location = new System.Drawing.Point(44, 117);
			this.chbxQACheckWeb.Name = "chbxQACheckWeb";
			this.chbxQACheckWeb.Size = new System.Drawing.Size(78, 17);
			this.chbxQACheckWeb.TabIndex = 12;
			this.chbxQACheckWeb.Text = "网址检查";
			this.chbxQACheckWeb.UseVisualStyleBackColor = true;
			// 
			// chbxQACheckUint
			// 
			this.chbxQACheckUint.AutoSize = true;
			this.chbxQACheckUint.Checked = true;
			this.chbxQACheckUint.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbxQACheckUint.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chbxQACheckUint.Location = new System.Drawing.Point(162, 86);
			this.chbxQACheckUint.Name = "chbxQACheckUint";
			this.chbxQACheckUint.Size = new System.Drawing.Size(78, 17);
			this.chbxQACheckUint.TabIndex = 11;
			this.chbxQACheckUint.Text = "单位检查";
			this.chbxQACheckUint.UseVisualStyleBackColor = true;
			// 
			// chbxQACheckEmail
			// 
			this.chbxQACheckEmail.AutoSize = true;
			this.chbxQACheckEmail.Checked = true;
			this.chbxQACheckEmail.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbxQACheckEmail.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chbxQACheckEmail.Location = new System.Drawing.Point(44, 86);
			this.chbxQACheckEmail.Name = "chbxQACheckEmail";
			this.chbxQACheckEmail.Size = new System.Drawing.Size(84, 17);
			this.chbxQACheckEmail.TabIndex = 10;
			this.chbxQACheckEmail.Text = "Email检查";
			this.chbxQACheckEmail.UseVisualStyleBackColor = true;
			// 
			// chbxQACheckTerm
			// 
			this.chbxQACheckTerm.AutoSize = true;
			this.chbxQACheckTerm.Checked = true;
			this.chbxQACheckTerm.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbxQACheckTerm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chbxQACheckTerm.Location = new System.Drawing.Point(44, 23);
			this.chbxQACheckTerm.Name = "chbxQACheckTerm";
			this.chbxQACheckTerm.Size = new System.Drawing.Size(78, 17);
			this.chbxQACheckTerm.TabIndex = 9;
			this.chbxQACheckTerm.Text = "术语检查";
			this.chbxQACheckTerm.UseVisualStyleBackColor = true;
			// 
			// chbxQACheckLong
			// 
			this.chbxQACheckLong.AutoSize = true;
			this.chbxQACheckLong.Checked = true;
			this.chbxQACheckLong.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbxQACheckLong.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chbxQACheckLong.Location = new System.Drawing.Point(44, 54);
			this.chbxQACheckLong.Name = "chbxQACheckLong";
			this.chbxQACheckLong.Size = new System.Drawing.Size(78, 17);
			this.chbxQACheckLong.TabIndex = 8;
			this.chbxQACheckLong.Text = "长度检查";
			this.chbxQACheckLong.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(246, 253);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(131, 253);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// frmDocCheckerSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(343, 288);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDocCheckerSetup";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "选项";
			this.Load += new System.EventHandler(this.frmDocCheckerSetup_Load);
			this.pnlMain.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbxMain.ResumeLayout(false);
			this.pnlQAItem.ResumeLayout(false);
			this.pnlQAItem.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closes without setting DialogResult to OK and without touching Global.CheckerParam, so a
		/// ShowDialog caller can tell a cancel from a confirm.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Mirrors frmDocCheckerSetup_Load flag by flag, so any new option must be added in both
		/// methods to round-trip.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			
			Global.CheckerParam.IsCheckTerms = this.chbxQACheckTerm.Checked;
			Global.CheckerParam.IsCheckEmailAddress=this.chbxQACheckEmail.Checked;
			Global.CheckerParam.IsCheckLeakageTranalation = this.chbxQACheckLeakage.Checked;
			Global.CheckerParam.IsCheckLong = this.chbxQACheckLong.Checked;
			Global.CheckerParam.IsCheckNumber = this.chbxQACheckNumber.Checked;
			// chbxQACheckOther is hidden, yet it is still written here, so the value it received
			// on Load passes through unchanged.
			Global.CheckerParam.IsCheckOther = this.chbxQACheckOther.Checked;
			Global.CheckerParam.IsCheckPunctuations = this.chbxQACheckSymbol.Checked;
			Global.CheckerParam.IsCheckUnitSymbol = this.chbxQACheckUint.Checked;
			Global.CheckerParam.IsCheckWebAddress = this.chbxQACheckWeb.Checked;
			// Both radio buttons sit in groupBox1, so one is checked; rbtnAll maps to Exint 0 and
			// rbtnOnlyPart to 1.
			if(this.rbtnAll.Checked)
				Global.CheckerParam.Exint=0;
			else
				Global.CheckerParam.Exint=1;
			// Setting DialogResult before Close lets ShowDialog return OK to the caller.
			this.DialogResult=DialogResult.OK;
			this.Close();
		}

		private void frmDocCheckerSetup_Load(object sender, System.EventArgs e)
		{
			this.chbxQACheckTerm.Checked = Global.CheckerParam.IsCheckTerms;
			this.chbxQACheckEmail.Checked = Global.CheckerParam.IsCheckEmailAddress;
			this.chbxQACheckLeakage.Checked = Global.CheckerParam.IsCheckLeakageTranalation;
			this.chbxQACheckLong.Checked = Global.CheckerParam.IsCheckLong;
			this.chbxQACheckNumber.Checked = Global.CheckerParam.IsCheckNumber;
			this.chbxQACheckOther.Checked = Global.CheckerParam.IsCheckOther;
			this.chbxQACheckSymbol.Checked = Global.CheckerParam.IsCheckPunctuations;
			this.chbxQACheckUint.Checked = Global.CheckerParam.IsCheckUnitSymbol;
			this.chbxQACheckWeb.Checked = Global.CheckerParam.IsCheckWebAddress;
			// Any nonzero Exint selects rbtnOnlyPart, so a stored 2 loads as rbtnOnlyPart and is
			// saved back as 1 after OK.
			if(Global.CheckerParam.Exint==0) 
				this.rbtnAll.Checked=true;
			else
				this.rbtnOnlyPart.Checked=true;
		}

	}
}
