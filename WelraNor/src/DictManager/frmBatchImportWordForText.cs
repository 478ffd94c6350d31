/*
 * Reads a delimited text file of term entries, shows up to 100 of them as a preview, and passes
 * the whole parsed set to a modal progress window for import. The Load handler parses with the
 * default options, and each Preview click parses again with the current options. Both end up in
 * the public Words array. Parsing runs through this path: GetWordsFromTextFile splits each line
 * into name and meaning with Get1String/Get2String, takes off an optional remark, and
 * GetWordsFromMeaningString turns the meaning into one Word per sense. Start checks the language
 * and subject choices, tags the Words with Share, and hands them to frmBatchImportProgress, whose
 * finish, error and cancel callbacks all raise this form's ImportFinished.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using model;
using ComLib;

namespace WelraNor.DictManager
{
	public class frmBatchImportWordForText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvWords;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDomain;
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
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblMultiMeaningSplitChar;
		private System.Windows.Forms.TextBox edtMultiMeaningSplitChar;
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.Label lblSubDomain;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised through DoImportFinishedHandle whenever the progress window reports finished,
		/// canceled or error, so subscribers can't tell the three outcomes apart.
		/// </summary>
		public event ImportHandle ImportFinished;

		/// <summary>
		/// Starts as an empty array, not null, so the Length checks in btnOk_Click and
		/// SetRecordLabel are valid before any parse. Each parse replaces the whole array.
		/// </summary>
		public Word[] Words=new Word[0];
		/// <summary>
		/// Must be set before the form loads, because InitLanguageAndDomain reads DB.SourceLanguage
		/// and DB.TargetLanguage without a null check.
		/// </summary>
		public Database DB=null;
		/// <summary>
		/// SourceLan and TargetLan pick the single combo entry when the database fixes a language.
		/// btnOk_Click overwrites them with the user's selection.
		/// </summary>
		public int SourceLan=0;
		public int TargetLan=0;
		/// <summary>
		/// Set to -1 here and by GetSelectDomainId when nothing is selected. btnOk_Click rejects
		/// any value below 1.
		/// </summary>
		public int Domain=-1;
		/// <summary>
		/// Must be set before Load. An empty or missing path makes the parsers return an empty
		/// array.
		/// </summary>
		public string FileName="";

		private System.Windows.Forms.ColumnHeader colRemark;
		private System.Windows.Forms.Panel pnlRemarkSplitChar;
		private System.Windows.Forms.TextBox edtRemarkSplitChar;
		private System.Windows.Forms.Label lblRemarkSplitChar;
		private System.Windows.Forms.CheckBox chbxSaveAsAcronym;

		public frmBatchImportWordForText()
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
			this.colDomain = new System.Windows.Forms.ColumnHeader();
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
			this.colRemark = new System.Windows.Forms.ColumnHeader();
			this.pnlRemarkSplitChar = new System.Windows.Forms.Panel();
			this.edtRemarkSplitChar = new System.Windows.Forms.TextBox();
			this.lblRemarkSplitChar = new System.Windows.Forms.Label();
			this.chbxSaveAsAcronym = new System.Windows.Forms.CheckBox();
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
			this.pnlMain.Size = new System.Drawing.Size(538, 471);
			this.pnlMain.TabIndex = 4;
			// 
			// lblDoWithRecord
			// 
			this.lblDoWithRecord.AutoSize = true;
			this.lblDoWithRecord.Location = new System.Drawing.Point(142, 326);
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
			this.gbxExportAs.Location = new System.Drawing.Point(23, 350);
			this.gbxExportAs.Name = "gbxExportAs";
			this.gbxExportAs.Size = new System.Drawing.Size(493, 114);
			this.gbxExportAs.TabIndex = 25;
			this.gbxExportAs.TabStop = false;
			this.gbxExportAs.Text = "导成为";
			// 
			// edtSubDomain
			// 
			this.edtSubDomain.Location = new System.Drawing.Point(72, 83);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(152, 21);
			this.edtSubDomain.TabIndex = 24;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(25, 85);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 23;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(249, 60);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(236, 17);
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
			this.lblTargetLan.Location = new System.Drawing.Point(247, 27);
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
			this.lblDomain.Location = new System.Drawing.Point(39, 57);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(29, 17);
			this.lblDomain.TabIndex = 14;
			this.lblDomain.Text = "专业";
			this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnPreView
			// 
			this.btnPreView.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPreView.Location = new System.Drawing.Point(232, 322);
			this.btnPreView.Name = "btnPreView";
			this.btnPreView.Size = new System.Drawing.Size(74, 23);
			this.btnPreView.TabIndex = 24;
			this.btnPreView.Text = "预览";
			this.btnPreView.Click += new System.EventHandler(this.button1_Click);
			// 
			// lblRecord
			// 
			this.lblRecord.AutoSize = true;
			this.lblRecord.Location = new System.Drawing.Point(27, 326);
			this.lblRecord.Name = "lblRecord";
			this.lblRecord.Size = new System.Drawing.Size(72, 17);
			this.lblRecord.TabIndex = 23;
			this.lblRecord.Text = "共有0条记录";
			this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbxDataView
			// 
			this.gbxDataView.Controls.Add(this.lvWords);
			this.gbxDataView.Location = new System.Drawing.Point(20, 113);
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
			this.colName.Width = 159;
			// 
			// colMeaning
			// 
			this.colMeaning.Text = "解释";
			this.colMeaning.Width = 159;
			// 
			// colDomain
			// 
			this.colDomain.Text = "";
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
			this.gbxFileOptions.Location = new System.Drawing.Point(19, 7);
			this.gbxFileOptions.Name = "gbxFileOptions";
			this.gbxFileOptions.Size = new System.Drawing.Size(497, 97);
			this.gbxFileOptions.TabIndex = 0;
			this.gbxFileOptions.TabStop = false;
			this.gbxFileOptions.Text = "文件选项";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.edtMultiMeaningSplitChar);
			this.panel1.Controls.Add(this.lblMultiMeaningSplitChar);
			this.panel1.Location = new System.Drawing.Point(9, 68);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(159, 24);
			this.panel1.TabIndex = 52;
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
			this.lblMultiMeaningSplitChar.Location = new System.Drawing.Point(15, 6);
			this.lblMultiMeaningSplitChar.Name = "lblMultiMeaningSplitChar";
			this.lblMultiMeaningSplitChar.Size = new System.Drawing.Size(66, 17);
			this.lblMultiMeaningSplitChar.TabIndex = 54;
			this.lblMultiMeaningSplitChar.Text = "多义分隔符";
			this.lblMultiMeaningSplitChar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtSplitChar
			// 
			this.edtSplitChar.Location = new System.Drawing.Point(393, 44);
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
			this.rbtnOther.Location = new System.Drawing.Point(323, 44);
			this.rbtnOther.Name = "rbtnOther";
			this.rbtnOther.Size = new System.Drawing.Size(65, 24);
			this.rbtnOther.TabIndex = 27;
			this.rbtnOther.TabStop = true;
			this.rbtnOther.Text = "自定义";
			this.rbtnOther.CheckedChanged += new System.EventHandler(this.rbtnOther_CheckedChanged);
			// 
			// rbtnDot
			// 
			this.rbtnDot.Location = new System.Drawing.Point(259, 45);
			this.rbtnDot.Name = "rbtnDot";
			this.rbtnDot.Size = new System.Drawing.Size(69, 24);
			this.rbtnDot.TabIndex = 26;
			this.rbtnDot.Text = "逗号";
			// 
			// rbtnSplit
			// 
			this.rbtnSplit.Location = new System.Drawing.Point(180, 45);
			this.rbtnSplit.Name = "rbtnSplit";
			this.rbtnSplit.Size = new System.Drawing.Size(76, 24);
			this.rbtnSplit.TabIndex = 25;
			this.rbtnSplit.Text = "分号";
			// 
			// rbtnTab
			// 
			this.rbtnTab.Location = new System.Drawing.Point(94, 45);
			this.rbtnTab.Name = "rbtnTab";
			this.rbtnTab.Size = new System.Drawing.Size(82, 24);
			this.rbtnTab.TabIndex = 24;
			this.rbtnTab.Text = "Tab符";
			// 
			// lblSplitChar
			// 
			this.lblSplitChar.AutoSize = true;
			this.lblSplitChar.Location = new System.Drawing.Point(36, 50);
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
			this.cbxFileCode.Location = new System.Drawing.Point(94, 19);
			this.cbxFileCode.Name = "cbxFileCode";
			this.cbxFileCode.Size = new System.Drawing.Size(161, 20);
			this.cbxFileCode.TabIndex = 50;
			// 
			// lblFileCode
			// 
			this.lblFileCode.AutoSize = true;
			this.lblFileCode.Location = new System.Drawing.Point(36, 23);
			this.lblFileCode.Name = "lblFileCode";
			this.lblFileCode.Size = new System.Drawing.Size(54, 17);
			this.lblFileCode.TabIndex = 22;
			this.lblFileCode.Text = "文件编码";
			this.lblFileCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(438, 322);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(334, 322);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(74, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "开始";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// colRemark
			// 
			this.colRemark.Text = "备注(缩略语)";
			this.colRemark.Width = 150;
			// 
			// pnlRemarkSplitChar
			// 
			this.pnlRemarkSplitChar.Controls.Add(this.edtRemarkSplitChar);
			this.pnlRemarkSplitChar.Controls.Add(this.lblRemarkSplitChar);
			this.pnlRemarkSplitChar.Location = new System.Drawing.Point(169, 67);
			this.pnlRemarkSplitChar.Name = "pnlRemarkSplitChar";
			this.pnlRemarkSplitChar.Size = new System.Drawing.Size(207, 24);
			this.pnlRemarkSplitChar.TabIndex = 53;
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
			this.chbxSaveAsAcronym.Location = new System.Drawing.Point(252, 84);
			this.chbxSaveAsAcronym.Name = "chbxSaveAsAcronym";
			this.chbxSaveAsAcronym.Size = new System.Drawing.Size(211, 24);
			this.chbxSaveAsAcronym.TabIndex = 25;
			this.chbxSaveAsAcronym.Text = "导入为缩略语(定义为缩略语)";
			// 
			// frmBatchImportWordForText
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(538, 471);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportWordForText";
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
		/// Returns 0 (UTF-8 in cbxFileCode's item order) when both language ids are 2 or less, and
		/// 1 (Unicode) otherwise. For example, SourceLan 1 with TargetLan 3 gives 1.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if (SourceLan <=2 && TargetLan <=2) 
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

		//得到分隔符
		private char GetSplitChar()
		{
			// Tab is the fallback, so choosing "Other" with an empty or longer box also yields a
			// tab.
			char ch='\t';

			if (rbtnTab.Checked) 
			{ 
				ch='\t'; 
			}
			else if (rbtnSplit.Checked)
			{
				ch=';';
			}
			else if (rbtnDot.Checked) 
			{
				ch=','; 
			}
			else if (rbtnOther.Checked)
			{
				// edtSplitChar has MaxLength 1, so this holds whenever the box isn't empty.
				if (edtSplitChar.Text.Length==1)
				{
					ch=edtSplitChar.Text[0];
				}
			}

			return ch;
		}

		//得到多义分隔符
		private char GetMultiSplitChar()
		{
			// '\0' tells GetWordsFromMeaningString not to split senses, so an empty multi-meaning
			// box gives one Word per line.
			char ch='\0';

			if (edtMultiMeaningSplitChar.Text.Length==1)
			{
				ch=edtMultiMeaningSplitChar.Text[0];
			}

			return ch;
		}

		//从文本文件中得到单词
		private Word[] GetWordsFromTextFile(string fileName,int fileCodeIndex,char splitChar,char multiSplitChar)
		{
			// Parses without any remark handling: each non-blank line becomes name and meaning
			// around the first splitChar.
			if (!IsFileExists(fileName)) return new Word[0]; 
			
			ArrayList list=new ArrayList();
			// The index follows cbxFileCode's item order: 0 is UTF-8, 1 is Unicode (UTF-16), 2 is
			// the system ANSI code page. Any other index, such as -1 when nothing is selected,
			// keeps UTF-8.
			Encoding ec=Encoding.UTF8; //默认为UTF编码
			if (fileCodeIndex==0) 
			{
                ec = Encoding.UTF8; 
			}
			else if (fileCodeIndex==1)
			{
                ec = Encoding.Unicode; 
			}
			else if (fileCodeIndex==2)
			{
                ec = Encoding.Default; 
			}
			// The reader is opened before the try, so a failure to open the file reaches the
			// caller rather than the empty catch.
			StreamReader reader=new StreamReader(fileName,ec);
			string buf="",name="",meaning="";
			int l=0;
			Word[] words=new Word[0];
			try
			{
				while ((buf=reader.ReadLine())!=null)
				{
					buf=buf.Trim();
					l=buf.Length;
					if (l>0)
					{
						name=Get1String(buf,splitChar).Trim();
						meaning=Get2String(buf,splitChar).Trim();
						// A line with no separator gives an empty name and is skipped. For
						// example, "apple|苹果" with '|' gives name "apple" and meaning "苹果", while
						// "apple" alone is dropped.
						if (name.Length>0 && meaning.Length>0)
						{
							words=GetWordsFromMeaningString(name,meaning,multiSplitChar);
							if (words.Length>0) 
							{
								list.AddRange(words);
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
				// Any exception inside the loop ends reading early, and the words collected up to
				// then are still returned.
				if (reader!=null) reader.Close();
			}
			//返回
			words=new Word[list.Count];
			for(int i=0;i<list.Count;i++)
			{
				words[i]=(Word)list[i];
			}
			return words;
		}

		//通过名称和解释得到单词列表，主要处理解释中的多义解释的情况(即解释中含有]字符的情况)
		private Word[] GetWordsFromMeaningString(string name,string meaning,char multiSplitChar)
		{
			if (name==null || meaning==null) return new Word[0];
			name=name.Trim();
			meaning=meaning.Trim();
			if (name.Length<1 || meaning.Length<1) return new Word[0];
			
			ArrayList list=new ArrayList();
			Word word=null;
			string[] ss;
			string ch="";
			Word[] words;

			// Without a multi-meaning separator, the whole meaning becomes one Word.
			if (multiSplitChar=='\0')
			{
				// A ']' after the first character drops everything up to and including it.
				// "[n]apple" becomes "apple", "abc]" becomes "" and yields no word, and a ']' at
				// index 0 is kept.
				if (meaning.IndexOf(']')>0)  meaning=Get2String(meaning,']');
				if (meaning.Length>0)
				{
					word=new Word();
					word.Name=name;
					word.Meaning=meaning;
					list.Add(word);
				}
			}
			else
			{
				// Each non-blank piece becomes its own Word sharing the name. For example, "a;
				// b;;c" with ';' gives three Words: a, b and c.
				ss=meaning.Split(multiSplitChar);
				ch="";
				if (ss.Length>0)
				{
					for(int i=0;i<ss.Length;i++)
					{
						ch=ss[i].Trim();
						if (ch.Length<1) 
						{ 
							continue;
						}
		
						if (ch.IndexOf(']')>0) ch=Get2String(ch,']');
						if (ch.Length>0)
						{
							word=new Word();
							word.Name=name;
							word.Meaning=ch;
							list.Add(word);
						}
					}
				}
			}
			words=new Word[list.Count];
			for(int i=0;i<list.Count;i++)
			{
				words[i]=(Word)list[i];
			}
			return words;
		}

		//从文本文件中得到单词
		private Word[] GetWordsFromTextFile(string fileName,int fileCodeIndex,char splitChar,char multiSplitChar,char remarkSplitChar)
		{
			// Same line parsing as the four-argument overload, plus a remark taken from the
			// meaning at the first remarkSplitChar. Preview and Load both call this overload.
			if (!IsFileExists(fileName)) return new Word[0]; 

			ArrayList list=new ArrayList();
			Encoding ec=Encoding.UTF8; //默认为UTF编码
			if (fileCodeIndex==0) 
			{
                ec = Encoding.UTF8;
			}
			else if (fileCodeIndex==1)
			{
                ec = Encoding.Unicode; 
			}
			else if (fileCodeIndex==2)
			{
                ec = Encoding.Default;
			}
			StreamReader reader=new StreamReader(fileName,ec);
			string buf="",name="",meaning="",remark="",ch="";
			int l=0;
			Word[] words=new Word[0];
			try
			{
				while ((buf=reader.ReadLine())!=null)
				{
					buf=buf.Trim();
					l=buf.Length;
					if (l>0)
					{
						name=Get1String(buf,splitChar).Trim();
						meaning=Get2String(buf,splitChar).Trim();
						// Worked example with '|' as both field and remark separator: for the line
						// "abc|def|ghi", name is "abc", meaning starts as "def|ghi", remark
						// becomes "ghi" and meaning becomes "def".
						if (name.Length>0 && meaning.Length>0)
						{
							//处理备注
							remark=Get2String(meaning,remarkSplitChar).Trim();
							// A remark with nothing before it, such as meaning "|ghi", leaves an
							// empty meaning, so the line is skipped.
							if (remark.Length>0) 
							{
								meaning=Get1String(meaning,remarkSplitChar).Trim();
								if (meaning.Length<1) 
								{
									continue;
								}
								words=GetWordsFromMeaningString(name,meaning,multiSplitChar,remark);
							}
							else
							{
								// No remark, or a trailing separator as in "def|": the text before
								// the separator is used when it isn't empty, so "def|" becomes
								// "def".
								ch=Get1String(meaning,remarkSplitChar).Trim();
								if (ch.Length>0) meaning=ch;
								words=GetWordsFromMeaningString(name,meaning,multiSplitChar);
							}
							if (words.Length>0) 
							{
								list.AddRange(words);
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
				if (reader!=null) reader.Close();
			}
			//返回
			words=new Word[list.Count];
			for(int i=0;i<list.Count;i++)
			{
				words[i]=(Word)list[i];
			}
			return words;
		}

		//通过名称和解释得到单词列表，主要处理解释中的多义解释的情况(即解释中含有]字符的情况)
		private Word[] GetWordsFromMeaningString(string name,string meaning,char multiSplitChar,string remark)
		{
			// Same sense splitting and ']' rule as the three-argument overload. The difference is
			// that every Word produced gets the same trimmed remark, with null treated as "".
			if (name==null || meaning==null) return new Word[0];
			name=name.Trim();
			meaning=meaning.Trim();
			if (name.Length<1 || meaning.Length<1) return new Word[0];
			if (remark==null) remark="";
			remark=remark.Trim();
			
			ArrayList list=new ArrayList();
			Word word=null;
			string[] ss;
			string ch="";
			Word[] words;

			if (multiSplitChar=='\0')
			{
				if (meaning.IndexOf(']')>0)  meaning=Get2String(meaning,']');
				if (meaning.Length>0)
				{
					word=new Word();
					word.Name=name;
					word.Meaning=meaning;
					list.Add(word);
				}
			}
			else
			{
				ss=meaning.Split(multiSplitChar);
				ch="";
				if (ss.Length>0)
				{
					for(int i=0;i<ss.Length;i++)
					{
						ch=ss[i].Trim();
						if (ch.Length<1) 
						{ 
							continue;
						}
		
						if (ch.IndexOf(']')>0) ch=Get2String(ch,']');
						if (ch.Length>0)
						{
							word=new Word();
							word.Name=name;
							word.Meaning=ch;
							list.Add(word);
						}
					}
				}
			}
			words=new Word[list.Count];
			for(int i=0;i<list.Count;i++)
			{
				words[i]=(Word)list[i];
				// The remark is set while copying into the array, so every sense from one line
				// carries it.
				words[i].Remark=remark;
			}
			return words;
		}

		//添加单词到列表框
		public void AddWordsToListView(Word[] words,ListView lv,int top)
		{
			// Rows are cleared before the null check, so a null words array still empties the
			// view.
			lv.Items.Clear();
			if (words==null ||lv==null) return;
			Word word=null;
			ListViewItem lvItem=null;
			for(int i=0;i<words.Length;i++)
			{
				word=words[i];
				// The first column is the 1-based position. Tag keeps the Word object for each
				// row.
				lvItem=lv.Items.Add((i+1).ToString());
				lvItem.Tag=word;
				lvItem.SubItems.Add(word.Name);
				lvItem.SubItems.Add(word.Meaning);
				// When Remark is null, the remark cell is skipped, and the empty string added next
				// fills the remark column instead of the domain column.
				if (words[i].Remark!=null) lvItem.SubItems.Add(word.Remark);
				lvItem.SubItems.Add("");

				// Stops after `top` rows, so top=100 shows rows 1 to 100. With top 0 or less, one
				// row is still added before the break.
				if (i>=(top-1) ) 
				{
					break;
				}
			}
		}

		private void SetRecordLabel(int count)
		{
			lblRecord.Text="共有"+count.ToString()+"条记录";
			// The label is visible whenever at least one record was found.
			lblRecord.Visible=count>0;
		}

		//导入单词到数据详
		private void ImportWordsToDB(Word[] words,Database db,int domain)
		{
			//需要显示导入进度的提示窗口
			frmBatchImportProgress f=new frmBatchImportProgress();
			// Passes the Words field, DB and the fields set by btnOk_Click, not the method's
			// parameters. ShowDialog blocks until the progress window closes.
			f.SetWords(Words);
			f.SetDB(DB);
			f.SourceLan=SourceLan;
			f.TargetLan=TargetLan;
			f.Domain=Domain;
			//注册事件回调
			f.ImportFinished+=new frmBatchImportProgress.ImportHandle(DoImportFinished);
			f.ImportCanceled+=new frmBatchImportProgress.ImportHandle(DoImportCanceled);
			f.ErrorHandle+=new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
			f.ShowDialog();
			f.Dispose();
		}

		private void InitLanguageAndDomain()
		{
			//数据源提供的可选择的语言选择列表和专业选择列表
			Language[] lans=Global.Languages;
			// When the database defines a language, the combo holds only the entry for the
			// SourceLan or TargetLan field. Otherwise it lists every language. The entries
			// matching SourceLan, TargetLan and Domain are preselected when present.
			Domain[] doms=Global.Domains;
			//初始化选择本身具有的列表
			Language sourceLan = Global.GetLanguageById(SourceLan);
			Language targetLan = Global.GetLanguageById(TargetLan);
			Domain dom=Global.GetDomainById(Domain);
			//设置语言
			if (DB.SourceLanguage<1)
			{
				AddLanguagesToComboBox(lans,cbxSourceLan,true);
			}
			else
			{
				AddLanguageToComboBox(sourceLan,cbxSourceLan,true);
			}
			if (DB.TargetLanguage<1)
			{
				AddLanguagesToComboBox(lans,cbxTargetLan,true);
			}
			else
			{
				AddLanguageToComboBox(targetLan,cbxTargetLan,true);
			}
			//设置专业
			AddDomainsToCombox(doms,cbxDomain,true);
			SelectLanguageItemByLanId(cbxSourceLan,SourceLan);
			SelectLanguageItemByLanId(cbxTargetLan,TargetLan);
			SelectDomainItemById(cbxDomain,Domain);
		}

		//回调函数
		private void DoImportFinished(object sender,EventArgs e)
		{
			// The event is raised before the message box, so subscribers react before the user
			// dismisses it.
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		//回调函数
		private void DoImportErrorHandle(object sender,EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}


		//回调函数
		private void DoImportCanceled(object sender,EventArgs e)
		{
			// Canceling raises ImportFinished like the other outcomes, but shows no message.
			DoImportFinishedHandle();
		}

		private void DoImportFinishedHandle()
		{
			if (ImportFinished!=null)
			{
				ImportFinished(this,EventArgs.Empty);
			}
		}

		//文件是否存在
		public bool IsFileExists(string fileName)
		{
			bool ret=false;
			// Null, empty and exception-raising paths all count as not existing.
			if (fileName==null) return false;
			if (fileName.Length<1) return false;
			try
			{
				ret=File.Exists(fileName);
			}
			catch
			{
				ret=false;
			}
			return ret;
		}

		//文件是否是可写的，去除只读属性--设置可写
		public void SetFileCanWrite(string fileName)
		{
			if (!IsFileExists(fileName)) return;

			try
			{
				FileInfo fileInfo=new FileInfo(fileName);
				FileAttributes attr=fileInfo.Attributes;
				if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					// The ReadOnly bit is known to be set at this point, so XOR clears only that
					// bit. Any failure is ignored.
					attr = attr^FileAttributes.ReadOnly;
					File.SetAttributes(fileName,attr);
				}
			}
			catch
			{
			}
		}

		//获得文件大小
		public Int64 GetFileSize(string fileName)
		{
			// Returns 0 for null, empty, missing or unreadable paths, so 0 can't be told apart
			// from an empty file.
			Int64 ret=0;
			if (fileName==null) return 0;
			if (fileName.Length<1) return 0;
			try
			{
				FileInfo fileInfo=new FileInfo(fileName);
				if (!fileInfo.Exists) 
					return 0;
				ret=fileInfo.Length;
			}
			catch
			{
				ret=0;
			}
			return ret;
		}

		/// <summary>
		/// Returns the text before the first split char, or "" when the value is empty or has no
		/// split char. Note that it does not return the whole value in that case.
		/// </summary>
		public string Get1String(string value,char split)
		{
			string ret=value;
			if (value==null) return "";
			if (value.Length<1) return "";
			int n=value.IndexOf(split);
			if (n<0) return "";
			ret=value.Substring(0,n);
			return ret;
		}

		/// <summary>
		/// Returns the text after the first split char, or "" when it is absent. "a|b|c" gives
		/// "b|c".
		/// </summary>
		public string Get2String(string value,char split)
		{
			string ret=value;
			if (value==null) return "";
			if (value.Length<1) return "";
			int n=value.IndexOf(split);
			if (n<0) return "";
			ret=value.Substring(n+1);
			return ret;
		}

		public void AddDomainsToCombox(Domain[] domians,ComboBox cbx,bool bClear)
		{
			if (domians==null || cbx==null) return;
			if (domians.Length<1) return;

			// Display uses the items' "name" member. An empty or null array leaves the combo
			// untouched, even when bClear is true.
			cbx.DisplayMember = "name";
			if (bClear) 
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);
		}

		public void SelectDomainItemById(ComboBox cbx,int id)
		{
			if (cbx.Items.Count>0)
			{
				Domain dom=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						dom=(Domain)cbx.Items[i];
					}
					catch
					{
					}
					// Selects the first item whose id matches. The method returns without
					// selecting if no Domain has been read yet.
					if (dom==null) return;
					if (dom.id==id)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}

		public int GetSelectDomainId(ComboBox cbx)
		{
			// -1 covers both an empty list and no selection.
			int id=-1;
			if (cbx.Items.Count>0)
			{
				Domain dom=null;
				try
				{
					dom=(Domain)cbx.SelectedItem;
				}
				catch
				{
				}
				if (dom!=null)
				{
					id=dom.id;
				}
			}
			return id;
		}

		public void AddLanguagesToComboBox(Language[] lans,ComboBox cbx,bool bClear)
		{
			if (lans==null || cbx==null) return;
			if (lans.Length<1) return;

			cbx.DisplayMember = "name";
			if (bClear) 
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);
		}

		public void AddLanguageToComboBox(Language lan,ComboBox cbx,bool bClear)
		{
			if (lan==null || cbx==null) return;
			cbx.DisplayMember = "name";
			if (bClear) 
			{
				cbx.Items.Clear();
			}
			cbx.Items.Add(lan);
		}

		public void SelectLanguageItemByLanId(ComboBox cbx,int lanId)
		{
			if (cbx.Items.Count>0)
			{
				Language lan=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						lan=(Language)cbx.Items[i];
					}
					catch
					{
					}
					// Same matching as SelectDomainItemById, compared on Language.id.
					if (lan==null) return;
					if (lan.id==lanId)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}

		public int GetSelectLanId(ComboBox cbx)
		{
			int id=-1;
			if (cbx.Items.Count>0)
			{
				Language lan=null;
				try
				{
					lan=(Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if (lan!=null)
				{
					id=lan.id;
				}
			}
			return id;
		}

		//取消
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		//预览再查看
		private void button1_Click(object sender, System.EventArgs e)
		{
			// Checked before parsing because GetSplitChar would otherwise quietly fall back to
			// tab.
			if (rbtnOther.Checked)
			{
				if (edtSplitChar.Text.Length<1)
				{
					MessageBox.Show("必须输入分隔符！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;				
				}
			}
			if (edtRemarkSplitChar.Text.Trim().Length<1)
			{
				MessageBox.Show ("必须输入备注分隔符！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// Only the first trimmed character is used, and the box's MaxLength is 1. Blank or
			// space-only input is rejected just above.
			char remarkSplitChar=edtRemarkSplitChar.Text.Trim()[0];
			// Compared as trimmed lower-case strings. An empty multi-meaning box differs from any
			// remark separator, so no splitting of senses passes this check.
			if (edtMultiMeaningSplitChar.Text.Trim().ToLower()==edtRemarkSplitChar.Text.Trim().ToLower())
			{
				MessageBox.Show ("多义分隔符和备注分隔符不能相同！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			Cursor.Current=Cursors.WaitCursor;
			try
			{	
                // The preview always reparses the whole file with the current options and replaces
                // Words, even if the previous parse was already loaded.
                Words = GetWordsFromTextFile(FileName, cbxFileCode.SelectedIndex, GetSplitChar(), GetMultiSplitChar(), remarkSplitChar);
				this.Refresh();
				AddWordsToListView(Words,this.lvWords,100);
			}
			finally
			{
				Cursor.Current=Cursors.Default;
			}		
			SetRecordLabel(Words.Length);
			this.Refresh();
		}


		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The checks run in order (data, languages, subject, sub-field) and stop at the first
			// failure, before anything is tagged or imported.
			if (Words.Length<1)
			{
				MessageBox.Show("没有数据可以导入！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			//语言
			SourceLan=GetSelectLanId(cbxSourceLan);
			TargetLan=GetSelectLanId(cbxTargetLan);
			if (SourceLan<1 || TargetLan<1)
			{
				MessageBox.Show("必须正确指定语言方向！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			//专业
			Domain=GetSelectDomainId(cbxDomain);
			if (Domain<1)
			{
				MessageBox.Show("必须指定一个专业！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			//子专业
			string SubDomain=edtSubDomain.Text.Trim();
			if (SubDomain.Length>0)
			{
				// Share.CheckSubDomain is called with true, and a false result aborts with no
				// further message from this method.
				if (!Share.CheckSubDomain(SubDomain,true))
				{
					return;
				}
				// The sub-field and acronym tagging are both called on the same Words array the
				// progress window receives, and both run again on every Start click.
				Share.SetWordsSubDomain(Words,SubDomain);
			}
			//导入为缩略语
			if (chbxSaveAsAcronym.Checked)
			{
				Share.SetWordsExint(Words,1);
			}
			//需要显示导入进度的提示窗口
			ImportWordsToDB(Words,DB,Domain);

		}

		//窗口加载事件
		private void frmBatchImportWordForText_Load(object sender, System.EventArgs e)
		{
			// Setting index 0 first means the initial parse always uses UTF-8.
			cbxFileCode.SelectedIndex=0;
			Cursor.Current=Cursors.WaitCursor;
			try
			{
                this.Refresh();
                // The first parse uses '|' directly as the remark separator, matching
                // edtRemarkSplitChar's default text, and the custom field separator "|" that
                // rbtnOther starts with.
                Words = GetWordsFromTextFile(FileName, cbxFileCode.SelectedIndex, GetSplitChar(), GetMultiSplitChar(), '|');
				this.Refresh();
				AddWordsToListView(Words,this.lvWords,100);
			}
			finally
			{
				Cursor.Current=Cursors.Default;
			}		
			SetRecordLabel(Words.Length);
			// Runs after parsing, so an exception while setting up the language lists happens
			// after the preview is already filled.
			InitLanguageAndDomain();
		}

		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbtnOther.Checked)
			{
				edtSplitChar.Focus();
			}
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Enabled only when the preview has rows.
			pmiClearPreviewData.Enabled=lvWords.Items.Count>0;
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Clears only the displayed rows. Words keeps the parsed entries, so Start still
			// imports them.
			lvWords.Items.Clear();
		}

		private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a non-blank character selects the custom separator option automatically.
			if (edtSplitChar.Text.Trim()!="") rbtnOther.Checked=true;
		}

		/// <summary>
		/// Shared shape for ImportFinished. The progress window declares its own ImportHandle for
		/// its callbacks.
		/// </summary>
		public delegate void ImportHandle(object sender,EventArgs e);
	}
}
