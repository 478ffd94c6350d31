/*
 * Loads term pairs from a delimited text file, previews them, and hands them to a progress dialog
 * that writes them to a database. When the form loads, it parses FileName with the default options
 * and a '|' remark separator, lists up to 100 rows, and fills the language and domain lists. The
 * preview button parses the file again with the options the user chose. The start button checks
 * the language, domain and sub-domain choices, can mark the words, and opens
 * frmBatchImportProgress. The Words field links the steps: each parse replaces it, and the import
 * reads it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using model;

namespace WelraNor.TermManager
{
	public class frmBatchImportForText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvWords;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.GroupBox gbxFileOptions;
		private System.Windows.Forms.ComboBox cbxFileCode;
		private System.Windows.Forms.Label lblFileCode;
		private System.Windows.Forms.RadioButton rbtnTab;
		private System.Windows.Forms.RadioButton rbtnSplit;
		private System.Windows.Forms.RadioButton rbtnDot;
		private System.Windows.Forms.RadioButton rbtnOther;
		private System.Windows.Forms.TextBox edtSplitChar;
		private System.Windows.Forms.GroupBox gbxDataView;
		private System.Windows.Forms.Label lblRecord;
		private System.Windows.Forms.GroupBox gbxExportAs;
		private System.Windows.Forms.ComboBox cbxTargetLan;
		private System.Windows.Forms.Label lblTargetLan;
		private System.Windows.Forms.ComboBox cbxSourceLan;
		private System.Windows.Forms.Label lblSourceLan;
		private System.Windows.Forms.ComboBox cbxDomain;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.Label lblSplitChar;
		private System.Windows.Forms.Button btnPreView;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmiClearPreviewData;
		private System.Windows.Forms.Label lblDoWithRecord;
        private Panel panel1;
        private TextBox edtMultiMeaningSplitChar;
        private Label lblMultiMeaningSplitChar;
        private TextBox edtSubDomain;
        private Label lblSubDomain;
		private Panel pnlRemarkSplitChar;
		private TextBox edtRemarkSplitChar;
		private Label lblRemarkSplitChar;
		private CheckBox chbxSaveAsAcronym;
		private ColumnHeader colRemark;
		private ColumnHeader colDomain;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The most recent parse result; each preview replaces it, and btnOk_Click, the Share calls
		/// and ImportWordsToDB all work on this same array.
		/// </summary>
		public Word[] Words = new Word[]{};
		public Database DB = null;
		/// <summary>
		/// Before load, these language ids choose the single language offered when DB fixes a
		/// direction; btnOk_Click then overwrites them with the combo selections.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// Starts at -1, which btnOk_Click would reject; it is replaced by the selected domain id.
		/// </summary>
		public int Domain = -1;
		/// <summary>
		/// The path parsed on load and on preview; a null, empty or missing path yields zero words
		/// rather than an error.
		/// </summary>
		public string FileName = "";

		/// <summary>
		/// The caller must set DB, FileName and the language fields after construction and before
		/// showing the form, because the Load handler reads them.
		/// </summary>
		public frmBatchImportForText()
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
			this.lblDoWithRecord = new System.Windows.Forms.Label();
			this.gbxExportAs = new System.Windows.Forms.GroupBox();
			this.edtSubDomain = new System.Windows.Forms.TextBox();
			this.lblSubDomain = new System.Windows.Forms.Label();
			this.lblNote = new System.Windows.Forms.Label();
			this.cbxTargetLan = new System.Windows.Forms.ComboBox();
			this.lblTargetLan = new System.Windows.Forms.Label();
			this.cbxSourceLan = new System.Windows.Forms.ComboBox();
			this.lblSourceLan = new System.Windows.Forms.Label();
			this.cbxDomain = new System.Windows.Forms.ComboBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.btnPreView = new System.Windows.Forms.Button();
			this.lblRecord = new System.Windows.Forms.Label();
			this.gbxDataView = new System.Windows.Forms.GroupBox();
			this.lvWords = new System.Windows.Forms.ListView();
			this.colIndex = new System.Windows.Forms.ColumnHeader();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colMeaning = new System.Windows.Forms.ColumnHeader();
			this.colRemark = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.pmiClearPreviewData = new System.Windows.Forms.MenuItem();
			this.gbxFileOptions = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.edtMultiMeaningSplitChar = new System.Windows.Forms.TextBox();
			this.lblMultiMeaningSplitChar = new System.Windows.Forms.Label();
			this.edtSplitChar = new System.Windows.Forms.TextBox();
			this.rbtnOther = new System.Windows.Forms.RadioButton();
			this.rbtnDot = new System.Windows.Forms.RadioButton();
			this.rbtnSplit = new System.Windows.Forms.RadioButton();
			this.rbtnTab = new System.Windows.Forms.RadioButton();
			this.lblSplitChar = new System.Windows.Forms.Label();
			this.cbxFileCode = new System.Windows.Forms.ComboBox();
			this.lblFileCode = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlRemarkSplitChar = new System.Windows.Forms.Panel();
			this.edtRemarkSplitChar = new System.Windows.Forms.TextBox();
			this.lblRemarkSplitChar = new System.Windows.Forms.Label();
			this.chbxSaveAsAcronym = new System.Windows.Forms.CheckBox();
			this.colDomain = new System.Windows.Forms.ColumnHeader();
			this.pnlMain.SuspendLayout();
			this.gbxExportAs.SuspendLayout();
			this.gbxDataView.SuspendLayout();
			this.gbxFileOptions.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlRemarkSplitChar.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblDoWithRecord);
			this.pnlMain.Controls.Add(this.gbxExportAs);
			this.pnlMain.Controls.Add(this.btnPreView);
			this.pnlMain.Controls.Add(this.lblRecord);
			this.pnlMain.Controls.Add(this.gbxDataView);
			this.pnlMain.Controls.Add(this.gbxFileOptions);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(538, 479);
			this.pnlMain.TabIndex = 4;
			// 
			// lblDoWithRecord
			// 
			this.lblDoWithRecord.AutoSize = true;
			this.lblDoWithRecord.Location = new System.Drawing.Point(142, 329);
			this.lblDoWithRecord.Name = "lblDoWithRecord";
			this.lblDoWithRecord.Size = new System.Drawing.Size(35, 17);
			this.lblDoWithRecord.TabIndex = 27;
			this.lblDoWithRecord.Text = "第0条";
			this.lblDoWithRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblDoWithRecord.Visible = false;
			// 
			// gbxExportAs
			// 
			this.gbxExportAs.Controls.Add(this.chbxSaveAsAcronym);
			this.gbxExportAs.Controls.Add(this.edtSubDomain);
			this.gbxExportAs.Controls.Add(this.lblSubDomain);
			this.gbxExportAs.Controls.Add(this.lblNote);
			this.gbxExportAs.Controls.Add(this.cbxTargetLan);
			this.gbxExportAs.Controls.Add(this.lblTargetLan);
			this.gbxExportAs.Controls.Add(this.cbxSourceLan);
			this.gbxExportAs.Controls.Add(this.lblSourceLan);
			this.gbxExportAs.Controls.Add(this.cbxDomain);
			this.gbxExportAs.Controls.Add(this.lblDomain);
			this.gbxExportAs.Location = new System.Drawing.Point(23, 352);
			this.gbxExportAs.Name = "gbxExportAs";
			this.gbxExportAs.Size = new System.Drawing.Size(493, 120);
			this.gbxExportAs.TabIndex = 25;
			this.gbxExportAs.TabStop = false;
			this.gbxExportAs.Text = "导成为";
			// 
			// edtSubDomain
			// 
			this.edtSubDomain.Location = new System.Drawing.Point(71, 87);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(152, 21);
			this.edtSubDomain.TabIndex = 26;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(26, 89);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 25;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(249, 61);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(234, 19);
			this.lblNote.TabIndex = 21;
			this.lblNote.Text = "注:导入的数据将被设置为此语言和专业";
			// 
			// cbxTargetLan
			// 
			this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxTargetLan.Location = new System.Drawing.Point(305, 24);
			this.cbxTargetLan.Name = "cbxTargetLan";
			this.cbxTargetLan.Size = new System.Drawing.Size(152, 20);
			this.cbxTargetLan.TabIndex = 3;
			// 
			// lblTargetLan
			// 
			this.lblTargetLan.AutoSize = true;
			this.lblTargetLan.Location = new System.Drawing.Point(249, 27);
			this.lblTargetLan.Name = "lblTargetLan";
			this.lblTargetLan.Size = new System.Drawing.Size(54, 17);
			this.lblTargetLan.TabIndex = 20;
			this.lblTargetLan.Text = "解释语言";
			this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxSourceLan
			// 
			this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSourceLan.Location = new System.Drawing.Point(73, 24);
			this.cbxSourceLan.Name = "cbxSourceLan";
			this.cbxSourceLan.Size = new System.Drawing.Size(152, 20);
			this.cbxSourceLan.TabIndex = 2;
			// 
			// lblSourceLan
			// 
			this.lblSourceLan.AutoSize = true;
			this.lblSourceLan.Location = new System.Drawing.Point(27, 27);
			this.lblSourceLan.Name = "lblSourceLan";
			this.lblSourceLan.Size = new System.Drawing.Size(42, 17);
			this.lblSourceLan.TabIndex = 18;
			this.lblSourceLan.Text = "源语言";
			this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxDomain
			// 
			this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDomain.ItemHeight = 12;
			this.cbxDomain.Location = new System.Drawing.Point(72, 55);
			this.cbxDomain.Name = "cbxDomain";
			this.cbxDomain.Size = new System.Drawing.Size(152, 20);
			this.cbxDomain.TabIndex = 4;
			// 
			// lblDomain
			// 
			this.lblDomain.AutoSize = true;
			this.lblDomain.Location = new System.Drawing.Point(38, 57);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(29, 17);
			this.lblDomain.TabIndex = 14;
			this.lblDomain.Text = "专业";
			this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnPreView
			// 
			this.btnPreView.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPreView.Location = new System.Drawing.Point(232, 326);
			this.btnPreView.Name = "btnPreView";
			this.btnPreView.Size = new System.Drawing.Size(74, 23);
			this.btnPreView.TabIndex = 24;
			this.btnPreView.Text = "预览";
			this.btnPreView.Click += new System.EventHandler(this.button1_Click);
			// 
			// lblRecord
			// 
			this.lblRecord.AutoSize = true;
			this.lblRecord.Location = new System.Drawing.Point(27, 329);
			this.lblRecord.Name = "lblRecord";
			this.lblRecord.Size = new System.Drawing.Size(72, 17);
			this.lblRecord.TabIndex = 23;
			this.lblRecord.Text = "共有0条记录";
			this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbxDataView
			// 
			this.gbxDataView.Controls.Add(this.lvWords);
			this.gbxDataView.Location = new System.Drawing.Point(20, 117);
			this.gbxDataView.Name = "gbxDataView";
			this.gbxDataView.Size = new System.Drawing.Size(497, 198);
			this.gbxDataView.TabIndex = 13;
			this.gbxDataView.TabStop = false;
			this.gbxDataView.Text = "数据预览(部分,若没有数据或数据不正确请调节文件参数选项再执行预览)";
			// 
			// lvWords
			// 
			this.lvWords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIndex,
            this.colName,
            this.colMeaning,
            this.colRemark,
            this.colDomain});
			this.lvWords.ContextMenu = this.contextMenu1;
			this.lvWords.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvWords.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lvWords.FullRowSelect = true;
			this.lvWords.GridLines = true;
			this.lvWords.Location = new System.Drawing.Point(3, 17);
			this.lvWords.Name = "lvWords";
			this.lvWords.Size = new System.Drawing.Size(491, 178);
			this.lvWords.TabIndex = 5;
			this.lvWords.View = System.Windows.Forms.View.Details;
			// 
			// colIndex
			// 
			this.colIndex.Text = "序号";
			this.colIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colIndex.Width = 40;
			// 
			// colName
			// 
			this.colName.Text = "单词";
			this.colName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colName.Width = 150;
			// 
			// colMeaning
			// 
			this.colMeaning.Text = "解释";
			this.colMeaning.Width = 150;
			// 
			// colRemark
			// 
			this.colRemark.Text = "备注(缩略语)";
			this.colRemark.Width = 150;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.pmiClearPreviewData});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// pmiClearPreviewData
			// 
			this.pmiClearPreviewData.Index = 0;
			this.pmiClearPreviewData.Text = "清空预览数据";
			this.pmiClearPreviewData.Click += new System.EventHandler(this.pmiClearPreviewData_Click);
			// 
			// gbxFileOptions
			// 
			this.gbxFileOptions.Controls.Add(this.pnlRemarkSplitChar);
			this.gbxFileOptions.Controls.Add(this.panel1);
			this.gbxFileOptions.Controls.Add(this.edtSplitChar);
			this.gbxFileOptions.Controls.Add(this.rbtnOther);
			this.gbxFileOptions.Controls.Add(this.rbtnDot);
			this.gbxFileOptions.Controls.Add(this.rbtnSplit);
			this.gbxFileOptions.Controls.Add(this.rbtnTab);
			this.gbxFileOptions.Controls.Add(this.lblSplitChar);
			this.gbxFileOptions.Controls.Add(this.cbxFileCode);
			this.gbxFileOptions.Controls.Add(this.lblFileCode);
			this.gbxFileOptions.Location = new System.Drawing.Point(19, 9);
			this.gbxFileOptions.Name = "gbxFileOptions";
			this.gbxFileOptions.Size = new System.Drawing.Size(497, 103);
			this.gbxFileOptions.TabIndex = 0;
			this.gbxFileOptions.TabStop = false;
			this.gbxFileOptions.Text = "文件选项";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.edtMultiMeaningSplitChar);
			this.panel1.Controls.Add(this.lblMultiMeaningSplitChar);
			this.panel1.Location = new System.Drawing.Point(13, 72);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(163, 24);
			this.panel1.TabIndex = 53;
			// 
			// edtMultiMeaningSplitChar
			// 
			this.edtMultiMeaningSplitChar.Location = new System.Drawing.Point(85, 2);
			this.edtMultiMeaningSplitChar.MaxLength = 1;
			this.edtMultiMeaningSplitChar.Name = "edtMultiMeaningSplitChar";
			this.edtMultiMeaningSplitChar.Size = new System.Drawing.Size(26, 21);
			this.edtMultiMeaningSplitChar.TabIndex = 55;
			this.edtMultiMeaningSplitChar.Text = "";
			// 
			// lblMultiMeaningSplitChar
			// 
			this.lblMultiMeaningSplitChar.AutoSize = true;
			this.lblMultiMeaningSplitChar.Location = new System.Drawing.Point(14, 6);
			this.lblMultiMeaningSplitChar.Name = "lblMultiMeaningSplitChar";
			this.lblMultiMeaningSplitChar.Size = new System.Drawing.Size(66, 17);
			this.lblMultiMeaningSplitChar.TabIndex = 54;
			this.lblMultiMeaningSplitChar.Text = "多义分隔符";
			this.lblMultiMeaningSplitChar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtSplitChar
			// 
			this.edtSplitChar.Location = new System.Drawing.Point(381, 48);
			this.edtSplitChar.MaxLength = 1;
			this.edtSplitChar.Name = "edtSplitChar";
			this.edtSplitChar.Size = new System.Drawing.Size(26, 21);
			this.edtSplitChar.TabIndex = 28;
			this.edtSplitChar.Text = "|";
			this.edtSplitChar.TextChanged += new System.EventHandler(this.edtSplitChar_TextChanged);
			// 
			// rbtnOther
			// 
			this.rbtnOther.Checked = true;
			this.rbtnOther.Location = new System.Drawing.Point(320, 48);
			this.rbtnOther.Name = "rbtnOther";
			this.rbtnOther.Size = new System.Drawing.Size(64, 24);
			this.rbtnOther.TabIndex = 27;
			this.rbtnOther.TabStop = true;
			this.rbtnOther.Text = "自定义";
			this.rbtnOther.CheckedChanged += new System.EventHandler(this.rbtnOther_CheckedChanged);
			// 
			// rbtnDot
			// 
			this.rbtnDot.Location = new System.Drawing.Point(252, 48);
			this.rbtnDot.Name = "rbtnDot";
			this.rbtnDot.Size = new System.Drawing.Size(68, 24);
			this.rbtnDot.TabIndex = 26;
			this.rbtnDot.Text = "逗号";
			// 
			// rbtnSplit
			// 
			this.rbtnSplit.Location = new System.Drawing.Point(173, 48);
			this.rbtnSplit.Name = "rbtnSplit";
			this.rbtnSplit.Size = new System.Drawing.Size(75, 24);
			this.rbtnSplit.TabIndex = 25;
			this.rbtnSplit.Text = "分号";
			// 
			// rbtnTab
			// 
			this.rbtnTab.Location = new System.Drawing.Point(99, 48);
			this.rbtnTab.Name = "rbtnTab";
			this.rbtnTab.Size = new System.Drawing.Size(77, 24);
			this.rbtnTab.TabIndex = 24;
			this.rbtnTab.Text = "Tab符";
			// 
			// lblSplitChar
			// 
			this.lblSplitChar.AutoSize = true;
			this.lblSplitChar.Location = new System.Drawing.Point(39, 51);
			this.lblSplitChar.Name = "lblSplitChar";
			this.lblSplitChar.Size = new System.Drawing.Size(54, 17);
			this.lblSplitChar.TabIndex = 23;
			this.lblSplitChar.Text = "分隔符号";
			this.lblSplitChar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxFileCode
			// 
			this.cbxFileCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFileCode.Items.AddRange(new object[] {
            "UTF-8",
            "Unicode",
            "ANSI"});
			this.cbxFileCode.Location = new System.Drawing.Point(99, 23);
			this.cbxFileCode.Name = "cbxFileCode";
			this.cbxFileCode.Size = new System.Drawing.Size(129, 20);
			this.cbxFileCode.TabIndex = 50;
			// 
			// lblFileCode
			// 
			this.lblFileCode.AutoSize = true;
			this.lblFileCode.Location = new System.Drawing.Point(39, 26);
			this.lblFileCode.Name = "lblFileCode";
			this.lblFileCode.Size = new System.Drawing.Size(54, 17);
			this.lblFileCode.TabIndex = 22;
			this.lblFileCode.Text = "文件编码";
			this.lblFileCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(438, 326);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(334, 326);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(74, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "开始";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// pnlRemarkSplitChar
			// 
			this.pnlRemarkSplitChar.Controls.Add(this.edtRemarkSplitChar);
			this.pnlRemarkSplitChar.Controls.Add(this.lblRemarkSplitChar);
			this.pnlRemarkSplitChar.Location = new System.Drawing.Point(142, 73);
			this.pnlRemarkSplitChar.Name = "pnlRemarkSplitChar";
			this.pnlRemarkSplitChar.Size = new System.Drawing.Size(207, 24);
			this.pnlRemarkSplitChar.TabIndex = 54;
			// 
			// edtRemarkSplitChar
			// 
			this.edtRemarkSplitChar.Location = new System.Drawing.Point(85, 2);
			this.edtRemarkSplitChar.MaxLength = 1;
			this.edtRemarkSplitChar.Name = "edtRemarkSplitChar";
			this.edtRemarkSplitChar.Size = new System.Drawing.Size(26, 21);
			this.edtRemarkSplitChar.TabIndex = 55;
			this.edtRemarkSplitChar.Text = "|";
			// 
			// lblRemarkSplitChar
			// 
			this.lblRemarkSplitChar.AutoSize = true;
			this.lblRemarkSplitChar.Location = new System.Drawing.Point(15, 6);
			this.lblRemarkSplitChar.Name = "lblRemarkSplitChar";
			this.lblRemarkSplitChar.Size = new System.Drawing.Size(66, 17);
			this.lblRemarkSplitChar.TabIndex = 54;
			this.lblRemarkSplitChar.Text = "备注分隔符";
			this.lblRemarkSplitChar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chbxSaveAsAcronym
			// 
			this.chbxSaveAsAcronym.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.chbxSaveAsAcronym.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbxSaveAsAcronym.Location = new System.Drawing.Point(252, 88);
			this.chbxSaveAsAcronym.Name = "chbxSaveAsAcronym";
			this.chbxSaveAsAcronym.Size = new System.Drawing.Size(211, 24);
			this.chbxSaveAsAcronym.TabIndex = 27;
			this.chbxSaveAsAcronym.Text = "导入为缩略语(定义为缩略语)";
			// 
			// colDomain
			// 
			this.colDomain.Text = "";
			// 
			// frmBatchImportForText
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(538, 479);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportForText";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "从文本文件导入";
			this.Load += new System.EventHandler(this.frmBatchImportWordForText_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxExportAs.ResumeLayout(false);
			this.gbxDataView.ResumeLayout(false);
			this.gbxFileOptions.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.pnlRemarkSplitChar.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Raised through DoImportFinishedHandle when the progress dialog reports that the import
		/// finished, was canceled or failed.
		/// </summary>
		public event ImportHandle ImportFinished = null;

		/// <summary>
		/// Returns 0 (the "UTF-8" entry in cbxFileCode) when both language ids are 2 or less, and
		/// otherwise 1 ("Unicode").
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if (SourceLan <= 2 && TargetLan <= 2)
			{
				return 0;
			}
			else
			{
				return 1;
			}			
		}

		/// <summary>
		/// Maps the separator radio buttons to a character. A custom entry that is not exactly one
		/// character falls back to tab; for example, an empty edtSplitChar gives '\t'.
		/// </summary>
		private char GetSplitChar()
		{
			//默认是TAB分隔符
			char ch = '\t';

			if (rbtnTab.Checked)
			{//TAB键分割符
				ch = '\t';
			}
			else if (rbtnSplit.Checked)
			{//分号
				ch = ';';
			}
			else if (rbtnDot.Checked)
			{//逗号
				ch = ',';
			}
			else if (rbtnOther.Checked)
			{//自定义分隔符
				if (edtSplitChar.Text.Length == 1)
				{//只取一个字符
					ch = this.edtSplitChar.Text[0];
				}
			}

			return ch;
		}

		/// <summary>
		/// '\0' is the marker that GetWordsFromMeaningString tests for to skip multi-meaning
		/// splitting entirely.
		/// </summary>
		private char GetMultiSplitChar()
		{
			//默认没有多义分隔符
			char ch = '\0';

			if (edtMultiMeaningSplitChar.Text.Length == 1)
			{
				ch = edtMultiMeaningSplitChar.Text[0];
			}

			return ch;
		}
		
		/// <summary>
		/// Each trimmed, non-empty line is cut at its first splitChar into a name and a meaning. A
		/// line with no separator, or with either side blank, is dropped. For example,
		/// "apple\tfruit;food" with tab and ';' gives two words.
		/// </summary>
		private Word[] GetWordsFromTextFile(string fileName, int fileCodeIndex, char splitChar, char multiSplitChar)
		{
			if (!IsFileExists(fileName)) return new Word[]{};

			ArrayList aL = new ArrayList();

            Encoding enc = Encoding.UTF8;
			// An index outside 0 to 2, such as -1 when nothing is selected, keeps UTF-8.
			if (fileCodeIndex == 0)
			{//UTF8
				enc = Encoding.UTF8;
			}
			else if (fileCodeIndex == 1)
			{//Unicode
				enc = Encoding.Unicode;
			}
			else if (fileCodeIndex == 2)
			{//ANSI
				enc = Encoding.Default;
			}

			// This reader is opened outside the try block, so an error while opening the file
			// reaches the caller instead of giving an empty result.
			StreamReader sr = new StreamReader(fileName, enc);
			
			string s = "";
			string s1 = "";
			string s2 = "";
			int count = 0;
			Word[] words = new Word[]{};

			try
			{
				//读取每一行出来分析，根据分隔符找出名称、含义
				while ((s = sr.ReadLine()) != null)
				{
					s = s.Trim();

					count = s.Length;
					if (count > 0)
					{
						s1 = this.Get1String(s, splitChar).Trim();
						s2 = this.Get2String(s, splitChar).Trim();

						if (s1.Length > 0 && s2.Length > 0)
						{
							words = GetWordsFromMeaningString(s1, s2, multiSplitChar);
							if (words.Length > 0)
							{
								aL.AddRange(words);
							}
						}
					}
				}				
			}
			catch 
			{
			}
			finally
			{
				if (sr != null) sr.Close();		
			}

			// Copies the untyped ArrayList into the Word[] that callers expect.
			Word[] tempWords = new Word[aL.Count];
			for (int i=0; i<aL.Count; i++)
			{
				tempWords[i] = (Word)aL[i];
			}
			
			return tempWords;
		}

		/// <summary>
		/// 解释中可能含有多义项，需要分解为多条记录
		/// </summary>
		/// <param name="name"></param>
		/// <param name="meaning"></param>
		/// <returns></returns>
		private Word[] GetWordsFromMeaningString(string name, string meaning, char multiSplitChar)
		{
			// Turns one name and meaning into zero or more words that all share the name; a blank
			// name or meaning gives an empty array.
			if (name == null || meaning == null) return new Word[]{};

			name = name.Trim();
			meaning = meaning.Trim();

			if (name.Length < 1 || meaning.Length < 1) return new Word[]{};

			ArrayList aL = new ArrayList();
			Word word = null;
			if (multiSplitChar == '\0')
			{//没有定义多义分隔符号
				// Keeps only the text after the first ']' when that bracket is not the first
				// character; for example, "x[n]foo" becomes "foo", and "abc]" becomes empty and
				// yields no word.
				if (meaning.IndexOf(']') > 0)   //解决"研究生院[jn]research student institute"问题
					meaning = Get2String(meaning, ']');
				if (meaning.Length > 0)
				{
					word = new Word();
					word.Name = name;
					word.Meaning = meaning;

					aL.Add(word);
				}
			}
			else
			{
				// With no separator in the text, Split returns one element. Blank pieces are
				// skipped, so "a;;b" gives two words.
				string [] ss = meaning.Split(multiSplitChar);

				string s = "";
				if (ss.Length > 0)
				{
					for (int i=0; i<ss.Length; i++)
					{
						s = ss[i].Trim();
						if (s.Length < 1) continue;

						if (s.IndexOf(']') > 0)   //解决"研究生院[jn]research student institute"问题
							s = Get2String(s, ']');
						if (s.Length > 0)
						{
							word = new Word();
							word.Name = name;
							word.Meaning = s;

							aL.Add(word);
						}
					}
				}			
			}

			Word[] words = new Word[aL.Count];
			for (int i=0; i<aL.Count; i++)
			{
				words[i] = (Word)aL[i];
			}
			
			return words;
		}

		/// <summary>
		/// 从文本文件中获取一组术语数据
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="fileCodeIndex"></param>
		/// <param name="splitChar"></param>
		/// <param name="multiSplitChar"></param>
		/// <param name="remarkSplitChar"></param>
		/// <returns></returns>
		private Word[] GetWordsFromTextFile(string fileName, int fileCodeIndex, char splitChar, char multiSplitChar, char remarkSplitChar)
		{
			// Works like the four-argument overload but also separates a remark. The meaning part
			// is cut at the first remarkSplitChar: text before it is the meaning and text after it
			// is the remark.
			if (!IsFileExists(fileName)) return new Word[]{};

			ArrayList aL = new ArrayList();

			Encoding enc = Encoding.UTF8;
			if (fileCodeIndex == 0)
			{//UTF8
				enc = Encoding.UTF8;
			}
			else if (fileCodeIndex == 1)
			{//Unicode
				enc = Encoding.Unicode;
			}
			else if (fileCodeIndex == 2)
			{//ANSI
				enc = Encoding.Default;
			}

			StreamReader sr = new StreamReader(fileName, enc);
			
			string s = "";
			string s1 = "";
			string s2 = "";
			string s3 = "";
			string s4 = "";
			int count = 0;
			Word[] words = new Word[]{};

			try
			{
				//读取每一行出来分析，根据分隔符找出名称、含义
				while ((s = sr.ReadLine()) != null)
				{
					s = s.Trim();

					count = s.Length;
					if (count > 0)
					{
						s1 = this.Get1String(s, splitChar).Trim();
						s2 = this.Get2String(s, splitChar).Trim();

						if (s1.Length > 0 && s2.Length > 0)
						{
							// For example, "NASA\tspace agency|acronym" with a '|' remark
							// separator gives the meaning "space agency" and the remark "acronym".
							s3 = Get2String(s2, remarkSplitChar).Trim();
							if (s3.Length > 0)
							{
								s2 = Get1String(s2, remarkSplitChar).Trim();
								if (s2.Length < 1)
								{
									// A meaning such as "|note", which has a remark but nothing
									// before the separator, drops the whole line.
									continue;//没有解释只有備註，不做處理
								}
								
								words = GetWordsFromMeaningString(s1, s2, multiSplitChar, s3);
							}
							else
							{
								// Here the remark is empty. A trailing separator, as in "foo|", is
								// stripped to "foo". When there is no separator, Get1String
								// returns "" and s2 stays unchanged.
								s4 = Get1String(s2, remarkSplitChar).Trim();
								if (s4.Length > 0) s2 = s4;

								words = GetWordsFromMeaningString(s1, s2, multiSplitChar);
							}

							if (words.Length > 0)
							{
								aL.AddRange(words);
							}
						}
					}
				}				
			}
			catch 
			{
			}
			finally
			{
				if (sr != null) sr.Close();		
			}

			Word[] tempWords = new Word[aL.Count];
			for (int i=0; i<aL.Count; i++)
			{
				tempWords[i] = (Word)aL[i];
			}
			
			return tempWords;
		}
		
		/// <summary>
		/// 解释中可能含有多义项，需要分解为多条记录
		/// </summary>
		/// <param name="name"></param>
		/// <param name="meaning"></param>
		/// <param name="multiSplitChar"></param>
		/// <param name="remark"></param>
		/// <returns></returns>
		private Word[] GetWordsFromMeaningString(string name, string meaning, char multiSplitChar, string remark)
		{
			// Same splitting as the three-argument overload. It then stamps the trimmed remark,
			// with null treated as "", onto every word it produces.
			if (name == null || meaning == null) return new Word[]{};

			name = name.Trim();
			meaning = meaning.Trim();

			if (name.Length < 1 || meaning.Length < 1) return new Word[]{};
			if (remark == null) remark = "";
			remark = remark.Trim();

			ArrayList aL = new ArrayList();
			Word word = null;
			if (multiSplitChar == '\0')
			{//没有定义多义分隔符号
				if (meaning.IndexOf(']') > 0)   //解决"研究生院[jn]research student institute"问题
					meaning = Get2String(meaning, ']');					
				if (meaning.Length > 0)
				{
					word = new Word();
					word.Name = name;
					word.Meaning = meaning;

					aL.Add(word);
				}
			}
			else
			{
				string [] ss = meaning.Split(multiSplitChar);

				string s = "";
				if (ss.Length > 0)
				{
					for (int i=0; i<ss.Length; i++)
					{
						s = ss[i].Trim();
						if (s.Length < 1) continue;

						if (s.IndexOf(']') > 0)   //解决"研究生院[jn]research student institute"问题
							s = Get2String(s, ']');
						if (s.Length > 0)
						{
							word = new Word();
							word.Name = name;
							word.Meaning = s;

							aL.Add(word);
						}
					}
				}			
			}

			Word[] words = new Word[aL.Count];
			for (int i=0; i<aL.Count; i++)
			{
				words[i] = (Word)aL[i];
				words[i].Remark = remark;
			}
			
			return words;
		}

		/// <summary>
		/// Always clears the list first. It then adds at most top rows, because the loop breaks
		/// once i reaches top - 1; for example, top = 100 shows entries 1 to 100.
		/// </summary>
		public void AddWordsToListView(Word[] words, ListView lv, int top)
		{
			lv.Items.Clear();

			if (words == null || lv == null) return;

			Word word = null;
			ListViewItem item = null;
			for (int i=0; i<words.Length; i++)
			{
				word = words[i];

				item = lv.Items.Add((i+1).ToString());
				item.Tag = word;
				item.SubItems.Add(word.Name);
				item.SubItems.Add(word.Meaning);
				// When Remark is null, this cell is not added, so the empty string below falls
				// into the remark column instead of the domain column.
				if (word.Remark != null) item.SubItems.Add(word.Remark);
				item.SubItems.Add("");
				if (i >= top - 1) break;
			}
		}

		private void SetRecordLabel(int count)
		{
			// Reports the full parsed count, even though the list view shows at most 100 rows.
			this.lblRecord.Text = "共有" + count.ToString() + "条记录";
			lblRecord.Visible = true;
		}

		/// <summary>
		/// The progress form is filled from the fields Words, DB, SourceLan, TargetLan and Domain,
		/// not from the method's parameters.
		/// </summary>
		private void ImportWordsToDB(Word[] words, Database db, int domain)
		{
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetWords(Words);
			frm.SetDB(DB);
			frm.SourceLan = SourceLan;
			frm.TargetLan = TargetLan;
			frm.Domain = Domain;

			frm.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
			frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
			frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);

			try
			{
				// The progress form is modal, so its event handlers run during this call; it is
				// disposed even when the dialog throws.
				frm.ShowDialog();
			}
			finally
			{
				frm.Dispose();
			}
		}

		/// <summary>
		/// Reads DB.SourceLanguage and DB.TargetLanguage, so DB must be non-null. A value below 1
		/// offers every known language; otherwise only the language whose id matches the field is
		/// offered. Nothing is preselected, so btnOk_Click sees -1 until the user picks an entry.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			Language[] lans = Global.Languages;
			Domain[] domains = Global.Domains;

			Language lan = Global.GetLanguageById(SourceLan);
			Language lan2 = Global.GetLanguageById(TargetLan);
			Domain domain = Global.GetDomainById(Domain);

			if (DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox(lans, cbxSourceLan, true);
			}
			else
			{
				AddLanguageToComboBox(lan, cbxSourceLan, true);
			}

			if (DB.TargetLanguage < 1)
			{
				AddLanguagesToComboBox(lans, cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox(lan2, cbxTargetLan, true);
			}

			AddDomainsToCombox(domains, cbxDomain, true);
		}

		/// <summary>
		/// Finished, error and canceled all raise ImportFinished. They differ only in the message
		/// shown: information here, a stop icon for errors, and none for cancel.
		/// </summary>
		private void DoImportFinished(object sender, EventArgs e)
		{
			DoImportFinishedHandle();

			MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information );	
		}

		private void DoImportErrorHandle(object sender, EventArgs e)
		{
			DoImportFinishedHandle();

			MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Stop );	
		}

		private void DoImportCanceled(object sender, EventArgs e)
		{
			DoImportFinishedHandle();
		}

		private void DoImportFinishedHandle()
		{
			if (this.ImportFinished != null)
			{
				this.ImportFinished(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns false for null or empty paths, and whenever File.Exists throws.
		/// </summary>
		public bool IsFileExists(string fileName)
		{
			bool result = false;

			if (fileName == null) return false;
			if (fileName.Length < 1) return false;

			try
			{
				result = File.Exists(fileName);
			}
			catch
			{
				result = false;
			}

			return result;
		}

		public void SetFileCanWrite(string fileName)
		{
			if (!IsFileExists(fileName))
			{
				return;
			}

			try 
			{
				FileInfo fi = new FileInfo(fileName);
				FileAttributes fileAttr = fi.Attributes;

				// The subtraction only removes the ReadOnly flag because this test has just
				// confirmed the bit is set; failures are ignored.
				if ((FileAttributes.ReadOnly == (fileAttr & FileAttributes.ReadOnly)))
				{
					fileAttr -= FileAttributes.ReadOnly;
					File.SetAttributes(fileName, fileAttr);
				}
			}
			catch 
			{
			}
		}

		/// <summary>
		/// Returns 0 for null, empty, missing or unreadable paths, so a 0 result cannot be told
		/// apart from an empty file.
		/// </summary>
		public long GetFileSize(string fileName)
		{
			long fileLen = 0; 

			if (fileName == null) return 0;
			if (fileName.Length < 1) return 0;

			try 
			{
				FileInfo fi = new FileInfo(fileName);
				if (fi.Exists == false) return 0;

				fileLen = fi.Length;
			}
			catch 
			{
				fileLen = 0;                
			}

			return fileLen;
		}

		/// <summary>
		/// Returns the text before the first split character, or "" when the character is absent;
		/// for example, "a\tb\tc" gives "a".
		/// </summary>
		public string Get1String(string value, char split)
		{ 
			string result = value;
			if (value == null) return "";
			if (value.Length < 1) return "";

			int pos = value.IndexOf(split);
			if (pos < 0) return "";

			result = value.Substring(0, pos);
			return result;
		}

		/// <summary>
		/// Returns the text after the first split character, so any later separators stay; for
		/// example, "a\tb\tc" gives "b\tc", and "a\t" gives "".
		/// </summary>
		public string Get2String(string value, char split)
		{ 
			string result = value;
			if (value == null) return "";
			if (value.Length < 1) return "";

			int pos = value.IndexOf(split);
			if (pos < 0) return "";

			result = value.Substring(pos + 1);
			return result;
		}
		
		public void AddDomainsToCombox(Domain[] domians, ComboBox cbx, bool bClear)
		{
			if (domians == null) return;
			if (cbx == null) return; 

			// An empty array returns before the clear step, so any earlier items stay in the
			// combo.
			if (domians.Length < 1) return;

			cbx.DisplayMember = "name";

			if (bClear)
			{
				cbx.Items.Clear();
			}

			cbx.Items.AddRange(domians);
		}

		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count > 0)
			{
				Domain domain = null;

				for (int i=0; i<cbx.Items.Count; i++)
				{
					try
					{
						// If the cast fails, domain keeps the previous item's value. A failure on
						// the first item leaves it null, which ends the search. With no match, the
						// current selection is left unchanged.
						domain = (Domain)cbx.Items[i];
					}
					catch
					{
					}

					if (domain == null) return;

					if (domain.id == id)
					{
						cbx.SelectedIndex = i;
						break ;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 when the list is empty, nothing is selected, or the selected item is not a
		/// Domain.
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			int id = -1;
			if (cbx.Items.Count > 0)
			{
				Domain domain = null;
				try
				{
					domain = (Domain)cbx.SelectedItem;
				}
				catch
				{
				}
				if (domain != null)
				{
					id = domain.id;
				}
			}

			return id;
		}
		
		public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx, bool bClear)
		{
			if (lans == null) return;
			if (cbx == null) return; 

			if (lans.Length < 1) return;

			cbx.DisplayMember = "name";

			if (bClear)
			{
				cbx.Items.Clear();
			}

			cbx.Items.AddRange(lans);
		}
		
		/// <summary>
		/// A null language returns before clearing, so the combo keeps whatever it held.
		/// </summary>
		public void AddLanguageToComboBox(Language lan, ComboBox cbx, bool bClear)
		{
			if (lan == null) return;
			if (cbx == null) return; 

			cbx.DisplayMember = "name";

			if (bClear)
			{
				cbx.Items.Clear();
			}
			
			cbx.Items.Add(lan);
		}
		
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if (cbx.Items.Count > 0)
			{
				Language lan = null;

				for (int i=0; i<cbx.Items.Count; i++)
				{
					try
					{
						// As in SelectDomainItemById, a failed cast reuses the previous item, and
						// a null on the first item stops the search.
						lan = (Language)cbx.Items[i];
					}
					catch
					{
					}

					if (lan == null) return;

					if (lan.id == lanId)
					{
						cbx.SelectedIndex = i;
						break ;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 for an empty list, no selection, or a non-Language item; btnOk_Click treats
		/// anything below 1 as invalid.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			int id = -1;
			if (cbx.Items.Count > 0)
			{
				Language lan = null;
				try
				{
					lan = (Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if (lan != null)
				{
					id = lan.id;
				}
			}

			return id;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Runs the preview parse again with the chosen options. The checks run in this order:
		/// custom separator present, remark separator present, and multi-meaning separator
		/// different from the remark separator.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (this.rbtnOther.Checked)
			{
				if (this.edtSplitChar.Text.Length < 1)
				{
					MessageBox.Show("必须输入分隔符！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
			}

			if (this.edtRemarkSplitChar.Text.Trim().Length < 1)
			{				
				MessageBox.Show("必须输入备注分隔符！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}			

			// Only the first character of the trimmed text is used.
			char remarkSplitChar = this.edtRemarkSplitChar.Text.Trim()[0];

			// The comparison ignores case and surrounding spaces, so an empty multi-meaning
			// separator passes whenever a remark separator is present.
			if (this.edtMultiMeaningSplitChar.Text.Trim().ToLower() == this.edtRemarkSplitChar.Text.Trim().ToLower())
			{
				MessageBox.Show("多义分隔符和备注分隔符不能相同！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}


			// The finally block restores the cursor even when opening the file throws.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				Words = GetWordsFromTextFile(FileName, this.cbxFileCode.SelectedIndex, this.GetSplitChar(), this.GetMultiSplitChar(), remarkSplitChar);

				this.Refresh();

				this.AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			SetRecordLabel(Words.Length);
		}

		/// <summary>
		/// Needs parsed words, two language ids of at least 1, and a domain id of at least 1; any
		/// failed check shows a message and stops.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (Words.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}

			SourceLan = this.GetSelectLanId(cbxSourceLan);
			TargetLan = this.GetSelectLanId(cbxTargetLan);
			if (SourceLan < 1 || TargetLan < 1)
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}

			Domain = this.GetSelectDomainId(this.cbxDomain);
			if (Domain < 1)
			{
				MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}

			string subDomain = this.edtSubDomain.Text.Trim();
			if (subDomain.Length > 0)
			{
				// A false result from the check ends the click with no further message here.
				if (!Share.CheckSubDomain(subDomain, true))
				{
					return;
				}

				// The sub-domain and the flag below change the Words array in place, so they
				// persist until a preview parses the file again.
				Share.SetWordsSubDomain(this.Words, subDomain);
			}

			if (this.chbxSaveAsAcronym.Checked)
			{//保存为缩略语
				// Applied only when the acronym box is ticked, with the value 1.
				Share.SetWordsExint(this.Words, 1);
			}

			this.ImportWordsToDB(Words, DB, Domain);
		}

		private void frmBatchImportWordForText_Load(object sender, System.EventArgs e)
		{
			//设置默认文件编码
			this.cbxFileCode.SelectedIndex = 0;
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				// Repaints the newly shown form before the file parse, which can be slow.
				this.Refresh();

				// The '|' remark separator matches the default text of edtRemarkSplitChar, so the
				// first listing agrees with a preview made without edits.
				Words = GetWordsFromTextFile(FileName, this.cbxFileCode.SelectedIndex, this.GetSplitChar(), this.GetMultiSplitChar(), '|');

				this.Refresh();

				this.AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			SetRecordLabel(Words.Length);

			// Filled only after parsing. Parsing does not depend on the language and domain
			// combos.
			InitLanguageAndDomain();
		}

		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.rbtnOther.Checked)
			{
				// Moves focus to the custom separator box, where the character is typed.
				this.edtSplitChar.Focus();
			}
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Enables "clear" only when rows are shown.
			pmiClearPreviewData.Enabled = this.lvWords.Items.Count > 0;
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Clears only the displayed rows. Words and the record label are unchanged, so Start
			// still imports the parsed data.
			this.lvWords.Items.Clear();
		}

		private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
		{
			// Typing any non-blank separator selects the custom option, which makes GetSplitChar
			// use it.
			if (this.edtSplitChar.Text.Trim() != "")
			{
				this.rbtnOther.Checked = true;
			}
		}

		/// <summary>
		/// Has the same parameter shape as EventHandler and is the type of the ImportFinished
		/// event.
		/// </summary>
		public delegate void ImportHandle(object sender, EventArgs e);
		
	}
}
