/*
 * Windows Forms dialog that reads a delimited text file into Word objects, previews the first 100
 * of them, and passes the whole set to a progress dialog that imports it into a Database. On load
 * and on each Preview click, GetWordsFromTextFile reads the file named by FileName line by line.
 * It splits each line into a name and a meaning with Get1String and Get2String, may peel off a
 * remark, and expands multi-meaning text through GetWordsFromMeaningString into one Word per
 * meaning. The result is kept in Words, which Start validates, tags through Share and hands on.
 * FileName, DB, SourceLan and TargetLan must be set before the form loads, and ImportFinished is
 * raised after the progress dialog finishes, is cancelled or reports an error.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using model;
using WelraNor;

namespace WelraNor.DictManager
{
	/// <summary>
	/// Summary description for frmBatchImportWordForText.
	/// </summary>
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
		private System.Windows.Forms.ColumnHeader colRemark;
		private System.Windows.Forms.Panel pnlRemarkSplitChar;
		private System.Windows.Forms.TextBox edtRemarkSplitChar;
		private System.Windows.Forms.Label lblRemarkSplitChar;
		private System.Windows.Forms.CheckBox chbxSaveAsAcronym;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Words from the most recent load or preview; Start imports this array, not the rows shown
		/// in lvWords.
		/// </summary>
		public Word[] Words = new Word[0];
		/// <summary>
		/// Must be set before the form loads, because InitLanguageAndDomain reads its
		/// SourceLanguage and TargetLanguage.
		/// </summary>
		public Database DB = null;
		/// <summary>
		/// Language ids set by the caller before load to choose the single language offered when DB
		/// fixes one; Start overwrites both with the combo selections.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// Starts at -1 and is replaced by the selected domain id in Start, which rejects any value
		/// below 1.
		/// </summary>
		public int Domain = -1;
		public string FileName = "";

		/// <summary>
		/// Shared signature for this form's ImportFinished event.
		/// </summary>
		public delegate void ImportHandle(object sender,System.EventArgs e);

		/// <summary>
		/// Backing multicast delegate for ImportFinished; DoImportFinishedHandle invokes it, and it
		/// stays null until a handler is added.
		/// </summary>
		private ImportHandle ai = null; 
		/// <summary>
		/// Explicit accessors combine and remove handlers on ai, so every subscriber runs when
		/// DoImportFinishedHandle fires.
		/// </summary>
		public event ImportHandle ImportFinished
		{
			add
			{
				ai = (ImportHandle)Delegate.Combine(ai, value); 
			}
			remove
			{
				ai = (ImportHandle)Delegate.Remove(ai, value);  
			}
		}

		public frmBatchImportWordForText()
		{
			// 该调用是 Windows 窗体设计器所必需的。
			InitializeComponent();
		}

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


		/// <summary>
		/// Designer layout. rbtnOther starts checked with "|" as the custom field separator, and
		/// edtRemarkSplitChar also starts at "|", the same remark separator that Load passes in
		/// directly.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblDoWithRecord = new System.Windows.Forms.Label();
			this.gbxExportAs = new System.Windows.Forms.GroupBox();
			this.chbxSaveAsAcronym = new System.Windows.Forms.CheckBox();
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
			this.colDomain = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.pmiClearPreviewData = new System.Windows.Forms.MenuItem();
			this.gbxFileOptions = new System.Windows.Forms.GroupBox();
			this.pnlRemarkSplitChar = new System.Windows.Forms.Panel();
			this.edtRemarkSplitChar = new System.Windows.Forms.TextBox();
			this.lblRemarkSplitChar = new System.Windows.Forms.Label();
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
			this.pnlMain.SuspendLayout();
			this.gbxExportAs.SuspendLayout();
			this.gbxDataView.SuspendLayout();
			this.gbxFileOptions.SuspendLayout();
			this.pnlRemarkSplitChar.SuspendLayout();
			this.panel1.SuspendLayout();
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
			// colRemark
			// 
			this.colRemark.Text = "备注(缩略语)";
			this.colRemark.Width = 150;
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
			this.pnlRemarkSplitChar.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Returns 0 when both SourceLan and TargetLan are 2 or less, and 1 otherwise; in
		/// cbxFileCode's item order, 0 is UTF-8 and 1 is Unicode.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if (SourceLan<=2 && TargetLan<=2)
			{
				return 0;
			}
			else
			{
				return 1;
			}

		}

		/// <summary>
		/// Maps the checked radio button to a separator. Tab is the fallback when no button is
		/// checked, or when the custom box does not hold exactly one character.
		/// </summary>
		private char GetSplitChar()
		{
			char sc = '\t';
			if (rbtnTab.Checked)
			{
				sc = '\t';
			}
			else if (rbtnSplit.Checked)
			{
				sc = ';';
			}
			else if (rbtnDot.Checked)
			{
				sc = ',';
			}
			else if (rbtnOther.Checked)
			{
				if (edtSplitChar.Text.Length==1)
				{
					sc = edtSplitChar.Text[0];
				}
			}
			return sc;
		}

		/// <summary>
		/// Returns '\0' unless the box holds exactly one character; GetWordsFromMeaningString
		/// treats '\0' as "do not split meanings".
		/// </summary>
		private char GetMultiSplitChar()
		{
			char sc = '\0';
			if (edtMultiMeaningSplitChar.Text.Length==1)
			{
				sc = edtMultiMeaningSplitChar.Text[0];
			}
			return sc;
		}

		/// <summary>
		/// Two-separator variant with no remark handling. Lines that are blank, lack splitChar, or
		/// have an empty name or meaning are skipped, so "apple|" with '|' adds nothing.
		/// </summary>
		private Word[] GetWordsFromTextFile(string fileName,int fileCodeIndex,char splitChar,char multiSplitChar)
		{     
			if (!IsFileExists(fileName))
				return new Word[0];
			ArrayList arrList = new ArrayList();

			// The index follows cbxFileCode's items: 0 UTF-8, 1 Unicode, 2 the system default ANSI
			// code page; any other index, such as -1 with nothing selected, keeps UTF-8.
			System.Text.Encoding encoding = System.Text.Encoding.UTF8;
			if (fileCodeIndex==0)
			{
				encoding = System.Text.Encoding.UTF8;
			}
			else if (fileCodeIndex==1)
			{
				encoding = System.Text.Encoding.Unicode;
			}
			else if (fileCodeIndex==2)
			{
				encoding = System.Text.Encoding.Default;
			}
				
			// The reader is opened outside the try, so an error while opening reaches the caller
			// instead of yielding an empty result.
			System.IO.StreamReader sr=new StreamReader(fileName,encoding); 

			string lineStr="";
			string word;
			string meaning;
			int strLen=0;
			Word[] wds = new Word[0];
			try
			{
				while((lineStr=sr.ReadLine())!=null)
				{
					lineStr = lineStr.Trim();
					strLen = lineStr.Length;
					if (strLen<=0)
					{
						continue;
					}
					// Only the first splitChar divides the line. With '|', "a|b|c" gives name "a"
					// and meaning "b|c".
					word = Get1String(lineStr, splitChar).Trim();
					meaning = Get2String(lineStr, splitChar).Trim();
					if (word.Length>0 && meaning.Length>0)
					{
						wds = GetWordsFromMeaningString(word,meaning,multiSplitChar);
						if (wds.Length>0)
						{
							arrList.AddRange(wds);
						}
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (sr!=null)
				{
					sr.Close();
				}
			}			
			Word[] lst = new Word[arrList.Count];
			for(int i=0;i<arrList.Count;i++)
			{
				lst[i]=(Word)arrList[i];
			}
			return lst;	
		}

		/// <summary>
		/// Turns one name and its meaning text into Words that share that name. With multiSplitChar
		/// ';', "red; crimson" yields two Words, and empty pieces are dropped.
		/// </summary>
		private Word[] GetWordsFromMeaningString(string name,string meaning,char multiSplitChar)
		{
			if (name==null || meaning==null)
				return new Word[0] ;
			name = name.Trim();
			meaning = meaning.Trim();
			if (name.Length<1 || meaning.Length<1)
				return new Word[0] ;
			ArrayList arrList = new ArrayList();
			Word wWord = null;

			if (multiSplitChar==0)
			{
				// A ']' after the first character drops everything up to and including the first
				// ']'. For example, "[n]apple" becomes "apple", while "]apple" keeps its text
				// because the ']' is at index 0.
				if (meaning.IndexOf(']')>0)
					meaning = Get2String(meaning,']');
				if (meaning.Length>0)
				{
					wWord = new Word();
					wWord.Name = name;
					wWord.Meaning = meaning;
					arrList.Add(wWord);
				}
			}
			else
			{
				string[] strArr = meaning.Split(multiSplitChar);
				string mean = "";
				if (strArr.Length>0)
				{
					for(int i=0;i<strArr.Length;i++)
					{
						mean = strArr[i].Trim();							
						if (mean.Length<1)
							continue;
						if (mean.IndexOf(']')>0)
							mean = Get2String(mean,']');
						if (mean.Length>0)
						{							
							wWord = new Word();
							wWord.Name = name;
							wWord.Meaning = mean;
							arrList.Add(wWord);
						}
					}
				}
			}
			
			Word[] lst = new Word[arrList.Count];
			for(int i=0;i<arrList.Count;i++)
			{
				lst[i]=(Word)arrList[i];
			}

			return lst;	
		}


		/// <summary>
		/// Remark-aware variant used by Load and Preview. For "apple,fruit red|note" with ',' and
		/// '|', the name is "apple", the meaning is "fruit red" and the remark is "note".
		/// </summary>
		private Word[] GetWordsFromTextFile(string fileName,int fileCodeIndex,char splitChar,char multiSplitChar,char remarkSplitChar)
		{     
			if (!IsFileExists(fileName))
				return new Word[0];
			ArrayList arrList = new ArrayList();

			System.Text.Encoding encoding = System.Text.Encoding.UTF8;
			if (fileCodeIndex==0)
			{
				encoding = System.Text.Encoding.UTF8;
			}
			else if (fileCodeIndex==1)
			{
				encoding = System.Text.Encoding.Unicode;
			}
			else if (fileCodeIndex==2)
			{
				encoding = System.Text.Encoding.Default;
			}
				
			System.IO.StreamReader sr=new StreamReader(fileName,encoding); 

			string lineStr="";
			string word;
			string meaning;
			string remark = "";
			string tmp = "";
			int strLen=0;
			Word[] wds = new Word[0];
			try
			{
				while((lineStr=sr.ReadLine())!=null)
				{
					lineStr = lineStr.Trim();
					strLen = lineStr.Length;
					if (strLen<=0)
					{
						continue;
					}
					word = Get1String(lineStr, splitChar).Trim();
					meaning = Get2String(lineStr, splitChar).Trim();
					if (word.Length>0 && meaning.Length>0)
					{
						// The remark is the text after the first remarkSplitChar inside the
						// meaning; it is empty when the separator is absent or ends the meaning.
						remark = Get2String(meaning,remarkSplitChar).Trim();
						if (remark.Length>0)
						{
							meaning = Get1String(meaning,remarkSplitChar).Trim();
							// A line whose meaning is empty before the remark separator, such as
							// "apple,|note", is dropped entirely.
							if (meaning.Length<1)
							{
								continue;
							}
							wds = GetWordsFromMeaningString(word,meaning,multiSplitChar,remark);
						}
						else
						{
							// With no remark, a trailing separator is trimmed ("fruit|" becomes
							// "fruit"). When the separator is absent, Get1String returns "", so
							// the full meaning is kept.
							tmp = Get1String(meaning,remarkSplitChar).Trim();
							if (tmp.Length>0)
								meaning = tmp;
							wds = GetWordsFromMeaningString(word,meaning,multiSplitChar);
						}
						if (wds.Length>0)
						{
							arrList.AddRange(wds);
						}
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (sr!=null)
				{
					sr.Close();
				}
			}			
			Word[] lst = new Word[arrList.Count];
			for(int i=0;i<arrList.Count;i++)
			{
				lst[i]=(Word)arrList[i];
			}
			return lst;	
		}

		/// <summary>
		/// Same splitting and ']' stripping as the three-argument overload, but every resulting
		/// Word also gets the trimmed remark; a null remark becomes "".
		/// </summary>
		private Word[] GetWordsFromMeaningString(string name,string meaning,char multiSplitChar,string remark)
		{
			if (name==null || meaning==null)
				return new Word[0] ;
			name = name.Trim();
			meaning = meaning.Trim();
			if (name.Length<1 || meaning.Length<1)
				return new Word[0] ;
			if (remark==null)
				remark = "";
			remark = remark.Trim();
			ArrayList arrList = new ArrayList();
			Word wWord = null;

			if (multiSplitChar==0)
			{
				if (meaning.IndexOf(']')>0)
					meaning = Get2String(meaning,']');
				if (meaning.Length>0)
				{
					wWord = new Word();
					wWord.Name = name;
					wWord.Meaning = meaning;
					arrList.Add(wWord);
				}
			}
			else
			{
				string[] strArr = meaning.Split(multiSplitChar);
				string mean = "";
				if (strArr.Length>0)
				{
					for(int i=0;i<strArr.Length;i++)
					{
						mean = strArr[i].Trim();							
						if (mean.Length<1)
							continue;
						if (mean.IndexOf(']')>0)
							mean = Get2String(mean,']');
						if (mean.Length>0)
						{							
							wWord = new Word();
							wWord.Name = name;
							wWord.Meaning = mean;
							arrList.Add(wWord);
						}
					}
				}
			}
			
			Word[] lst = new Word[arrList.Count];
			for(int i=0;i<arrList.Count;i++)
			{
				lst[i]=(Word)arrList[i];
				lst[i].Remark = remark;
			}

			return lst;	
		}


		/// <summary>
		/// Rebuilds lv from words, numbering rows from 1. With top 100 the loop breaks after i
		/// reaches 99, so at most 100 rows are shown while the array keeps every word.
		/// </summary>
		public void AddWordsToListView(Word[] words,System.Windows.Forms.ListView lv,int top)
		{
			// The list is cleared before the null check, so a null words array still empties the
			// view.
			lv.Items.Clear();
			if (words==null || lv==null)
				return;
			Word wd = null;
			ListViewItem lvItem = null;

			for(int i=0;i<words.Length;i++)
			{
				wd = words[i];
				lvItem = lv.Items.Add((i+1).ToString());
				lvItem.Tag = wd;
				lvItem.SubItems.Add(wd.Name);
				lvItem.SubItems.Add(wd.Meaning);
				// When Remark is null no remark cell is added, and the blank cell that follows
				// takes the remark column's place.
				if (wd.Remark!=null)
					lvItem.SubItems.Add(wd.Remark);
				lvItem.SubItems.Add("");
				if (i>=(top-1))
					break;
			}
				
		}

		private void SetRecordLabel(int count)
		{
			this.lblRecord.Text = "共有"+count.ToString()+"条记录";
			// The label is hidden for a count of 0, and shown from 1 upward.
			this.lblRecord.Visible = count>0;
		}

		/// <summary>
		/// Shows a modal frmBatchImportProgress fed from this form's Words, DB, SourceLan,
		/// TargetLan and Domain fields. The three event subscriptions must be in place before
		/// ShowDialog so they can relay the outcome, and the dialog is disposed after it closes.
		/// </summary>
		private void ImportWordsToDB(Word[] words,Database db,int domain)
		{
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetWords(this.Words);
			frm.SetDB(this.DB);
			frm.SourceLan = SourceLan;
			frm.TargetLan = TargetLan;
			frm.Domain = Domain;
			frm.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			frm.ShowDialog();
			frm.Dispose();
		}

		/// <summary>
		/// When DB's source or target language is below 1, every known language is offered;
		/// otherwise only the language whose id matches SourceLan or TargetLan is listed. All
		/// domains are always loaded, with no item preselected.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			Language[] lans = Global.Languages;
			Domain[] doms = Global.Domains;

			Language sourceLan = Global.GetLanguageById(SourceLan);
			Language targetLan = Global.GetLanguageById(TargetLan);
			Domain Dom = Global.GetDomainById(Domain);

			if (DB.SourceLanguage<1)
			{
				AddLanguagesToComboBox(lans,this.cbxSourceLan,true);
			}
			else
			{
				AddLanguageToComboBox(sourceLan,this.cbxSourceLan,true);
			}


			if (DB.TargetLanguage<1)
			{
				AddLanguagesToComboBox(lans,this.cbxTargetLan,true);
			}
			else
			{
				AddLanguageToComboBox(targetLan,this.cbxTargetLan,true);
			}


			AddDomainsToCombox(doms,this.cbxDomain,true);
		}

	

		/// <summary>
		/// Each of the three progress outcomes raises ImportFinished; only finish and error also
		/// show a message box.
		/// </summary>
		private void DoImportFinished(object sender,System.EventArgs e)
		{
			this.DoImportFinishedHandle();
			System.Windows.Forms.MessageBox.Show("导入完毕！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
		}

		private void DoImportErrorHandle(object sender,System.EventArgs e)
		{
			this.DoImportFinishedHandle();
			System.Windows.Forms.MessageBox.Show("导入过程中发生错误！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
		}

		private void DoImportCanceled(object sender,System.EventArgs e)
		{
			this.DoImportFinishedHandle();
		}

		private void DoImportFinishedHandle()
		{
			if (ai!=null)
			{
				ai(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Returns false for null, empty or missing paths, and also when File.Exists throws.
		/// </summary>
		public bool IsFileExists(string fileName)
		{
			bool ret =false;
			if (fileName == null )
				return false;
			if (fileName.Length<1)
				return false;
			try
			{
                ret = File.Exists(fileName);
			}
			catch
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// Clears only the ReadOnly attribute. Subtracting the flag is valid here because the bit
		/// is checked as set first. Any failure is ignored.
		/// </summary>
		public void SetFileCanWrite(string fileName)
		{
			if (!IsFileExists(fileName))
				return;
			try
			{
				FileInfo fi = new FileInfo(fileName);
				FileAttributes atts = fi.Attributes;
                if ((atts & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					atts -= (int)FileAttributes.ReadOnly;
                    File.SetAttributes(fileName, atts);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns 0 for a null, empty or missing path, or on any error, so those cases look the
		/// same as an empty file.
		/// </summary>
		public long GetFileSize(string fileName)
		{
			long ret =0;
			if (fileName == null )
				return 0;
			if (fileName.Length<1)
				return 0;
			try
			{   
				FileInfo fi = new FileInfo(fileName);
				if (!fi.Exists)
					return 0;
				ret = fi.Length;
			}
			catch
			{
				ret = 0;
			}
			return ret;
		}

		/// <summary>
		/// Text before the first split char; returns "" when the char is absent. For example,
		/// ("key=val", '=') gives "key", and ("keyval", '=') gives "".
		/// </summary>
		public string Get1String(string value,char split)
		{
			string ret = value;
			if (value == null )
				return "";
			if (value.Length<1)
				return "";
			int ind = value.IndexOf(split);
			if (ind<0)
				return "";
			ret = value.Substring(0,ind);
			return ret;
		}

		/// <summary>
		/// Text after the first split char; returns "" when the char is absent. For example,
		/// ("a=b=c", '=') gives "b=c".
		/// </summary>
		public string Get2String(string value, char split)
		{
			string ret = value;
			if (value == null )
				return "";
			if (value.Length<1)
				return "";
			int ind = value.IndexOf(split);
			if (ind<0)
				return "";
			ret = value.Substring(ind+1);
			return ret;
		}

		/// <summary>
		/// Does nothing for a null or empty array, so an existing list is not cleared in that case;
		/// DisplayMember "name" shows each Domain by that member.
		/// </summary>
		public void AddDomainsToCombox(Domain[] domians,ComboBox cbx,bool bClear)
		{
			if (domians == null || cbx == null )
				return;
			if (domians.Length<1)
				return;
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);
		}

		/// <summary>
		/// Selects the first item whose id matches. A failed cast leaves dom as it was, so when the
		/// first item is not a Domain, dom stays null and the search ends with nothing selected.
		/// </summary>
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count>0)
			{
				Domain dom = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						dom = (Domain)cbx.Items[i];
					}
					catch
					{
					}
					if (dom==null)
						return ;
					if (dom.id==id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 when the combo is empty, has no selection, or its selection is not a Domain.
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			int domId = -1;
			if (cbx.Items.Count>0)
			{
				Domain dom = null;
				try
				{
					dom = (Domain)cbx.SelectedItem;
				}
				catch
				{
				}
				if (dom!=null)
				{
					domId = dom.id;
				}
			}
			return domId;
		}

		public void AddLanguagesToComboBox(Language[] lans,ComboBox cbx,bool bClear)
		{
			if (lans == null || cbx == null )
				return;
			if (lans.Length<1)
				return;
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);
		}

	
		/// <summary>
		/// Adds just one language, which is how InitLanguageAndDomain limits a combo to the
		/// language fixed by DB.
		/// </summary>
		public void AddLanguageToComboBox(Language lan,ComboBox cbx,bool bClear)
		{
			if (lan == null || cbx == null )
				return;
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.Add(lan);
		}

		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if (cbx.Items.Count>0)
			{
				Language lan = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						lan = (Language)cbx.Items[i];
					}
					catch
					{
					}
					if (lan==null)
						return ;
					if (lan.id==lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 for an empty combo, no selection, or a selection that is not a Language;
		/// Start treats anything below 1 as invalid.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			int lanId = -1;
			if (cbx.Items.Count>0)
			{
				Language lan = null;
				try
				{
					lan = (Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if (lan!=null)
				{
					lanId = lan.id;
				}
			}
			return lanId;
		}

		#region ButtonCLick
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		/// <summary>
		/// Preview handler. It checks the separators before parsing: a custom field separator must
		/// be entered, a remark separator is required, and the multi-meaning and remark separators
		/// may not match case-insensitively. An empty multi-meaning box passes because it differs
		/// from the required remark separator.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (this.rbtnOther.Checked)
			{
				if (this.edtSplitChar.Text.Length<1)
				{
					System.Windows.Forms.MessageBox.Show ("必须输入分隔符！请检查。","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);				
					return;
				}
			}
			if (this.edtRemarkSplitChar.Text.Trim().Length<1)
			{
				System.Windows.Forms.MessageBox.Show ("必须输入备注分隔符！请检查。","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);				
				return;
			}
			// The remark box has MaxLength 1, so after Trim its first character is the whole
			// separator.
			char remarkSplitChar = this.edtRemarkSplitChar.Text.Trim()[0];
			if (this.edtMultiMeaningSplitChar.Text.Trim().ToLower()==
				this.edtRemarkSplitChar.Text.Trim().ToLower())
			{
				System.Windows.Forms.MessageBox.Show ("多义分隔符和备注分隔符不能相同！请检查。","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);				
				return;
			}


			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				// Replaces Words with the new parse, so Start imports only what the latest preview
				// read.
				this.Words = GetWordsFromTextFile(this.FileName,this.cbxFileCode.SelectedIndex,
					this.GetSplitChar(),this.GetMultiSplitChar(),remarkSplitChar);
				this.Refresh();
				this.AddWordsToListView(this.Words,this.lvWords,100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			SetRecordLabel(this.Words.Length);
			this.Refresh();
		}

		/// <summary>
		/// Start handler. Checks run in order: there must be data, both languages must be chosen
		/// with ids of at least 1, and a domain must be chosen. The optional sub-domain and the
		/// acronym flag are then applied to every word before the import.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (Words.Length<1)
			{
				System.Windows.Forms.MessageBox.Show ("没有数据可以导入！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			SourceLan = GetSelectLanId(cbxSourceLan);
			TargetLan = GetSelectLanId(cbxTargetLan);
			if (SourceLan<1 || TargetLan<1)
			{
				System.Windows.Forms.MessageBox.Show ("必须正确指定语言方向！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);			
				return;
			}
			Domain =GetSelectDomainId(cbxDomain);
			if (Domain<1)
			{
				System.Windows.Forms.MessageBox.Show ("必须指定一个专业！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}

			string subDom = edtSubDomain.Text.Trim();
			if (subDom.Length>0)
			{
				// When Share.CheckSubDomain returns false the import stops, and Words is left
				// unchanged.
				if (!Share.CheckSubDomain(subDom,true))
				{
					return;
				}
				Share.SetWordsSubDomain(this.Words,subDom);
			}

			if (this.chbxSaveAsAcronym.Checked)
			{
				Share.SetWordsExint(this.Words,1);
			}

			ImportWordsToDB(this.Words,this.DB,Domain);
	
		}
	
		/// <summary>
		/// cbxFileCode is set to UTF-8 first because parsing reads its SelectedIndex. The remark
		/// separator is passed as '|' directly instead of being read from its box. Languages and
		/// domains are filled only after parsing.
		/// </summary>
		private void frmBatchImportWordForText_Load(object sender, System.EventArgs e)
		{
			this.cbxFileCode.SelectedIndex=0;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				this.Refresh();
				this.Words = GetWordsFromTextFile(this.FileName,this.cbxFileCode.SelectedIndex,
					this.GetSplitChar(),this.GetMultiSplitChar(),'|');
				this.Refresh();
				this.AddWordsToListView(this.Words,this.lvWords,100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

			SetRecordLabel(this.Words.Length);
			InitLanguageAndDomain();
		}

		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbtnOther.Checked)
			{
				edtSplitChar.Focus();
			}
		}

		/// <summary>
		/// The clear item is enabled only when the preview has rows.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			this.pmiClearPreviewData.Enabled = this.lvWords.Items.Count>0;
		}

		/// <summary>
		/// Only the preview rows are removed; Words and the record label keep their values, so
		/// Start still imports the parsed words.
		/// </summary>
		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			this.lvWords.Items.Clear();
		}

		/// <summary>
		/// Typing a non-blank separator checks the custom radio button, which then moves focus to
		/// this box through rbtnOther_CheckedChanged.
		/// </summary>
		private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
		{
			if (edtSplitChar.Text.Trim()!="")
			{
				this.rbtnOther.Checked = true;
			}
		}
	}
}
