/*
 * Imports term pairs from one worksheet of an Excel file into the term database through a modal
 * dialog. On load it takes the sheet names from ExcelObj and disposes it, previews the first 100
 * parsed rows using columns 1, 2 and 3, and fills the language and subject-field lists from the DB
 * settings. Preview and Start re-read the sheet through the static ExcelHelper calls. Each row
 * becomes one Word per meaning, split by the optional separator and with any leading text up to
 * the first ']' cut off. Start checks the language pair and subject field, applies the subfield
 * and acronym flag through Share, and hands Words to a progress dialog whose every outcome raises
 * ImportFinished. The caller must set FileName, ExcelObj and DB before showing the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using model;


namespace WelraNor.TermManager
{
	public class frmBatchImportForExcel : System.Windows.Forms.Form
	{
		#region 界面元素
		System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvWords;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDomain;
		private System.Windows.Forms.GroupBox gbxFileOptions;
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
		private System.Windows.Forms.Button btnPreView;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmiClearPreviewData;
		private System.Windows.Forms.Label lblDoWithRecord;
		private System.Windows.Forms.ComboBox cbxWorkSheet;
		private System.Windows.Forms.Label lblWorkSheet;
		private System.Windows.Forms.TextBox edtNameColIndex;
		private System.Windows.Forms.TextBox edtMeaningColIndex;
		private System.Windows.Forms.Label lblNameColIndex;
		private System.Windows.Forms.Label lblMeaningColIndex;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox edtMultiMeaningSplitChar;
		private System.Windows.Forms.Label lblMultiMeaningSplitChar;
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.Label lblSubDomain;
		private System.Windows.Forms.CheckBox chbxSaveAsAcronym;
		private System.Windows.Forms.ColumnHeader colremark;
		private System.Windows.Forms.Label lblRemarkColIndex2;
		private System.Windows.Forms.TextBox edtRemarkColIndex;
		private System.Windows.Forms.Label lblRemarkColIndex;
		#endregion

		#region 其它要素
		/// <summary>
		/// Designer container; Dispose releases it when it was created.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the last parsed words: the 100-row preview after load or Preview, then the full
		/// sheet once Start passes its column checks.
		/// </summary>
		public Word[] Words = new Word[0];	//待导入的词语
		/// <summary>
		/// Read by InitLanguageAndDomain during Load, so it must be set before the form is shown.
		/// </summary>
		public Database DB = null;			//目标数据库
		/// <summary>
		/// Used only during Load to list sheet names; Load disposes it and sets it to null.
		/// </summary>
		public ExcelHelper ExcelObj = null;
		/// <summary>
		/// Start overwrites any value set before showing the form with the id picked in the
		/// combo box.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// -1 means no subject field; Start refuses any id below 1.
		/// </summary>
		public int Domain = -1;				// 源语言、目标语言和专业
		/// <summary>
		/// Full path read by every GetWordsFromExcelFile call.
		/// </summary>
		public string FileName = "";
		#endregion
		#region event ImportFinished / 创建 / 释放
		public delegate void ImportHandle(object sender, System.EventArgs e);

		/// <summary>
		/// Raised after the progress dialog reports completion, an error or a cancel, so listeners
		/// cannot tell the three apart from the event alone.
		/// </summary>
		public event ImportHandle ImportFinished;
		public frmBatchImportForExcel()
		{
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

		#endregion
		#region 脚手架：InitializeComponent

		/// <summary>
		/// Wires Preview, Start, Cancel, the list's context menu and the Load and Closed events to
		/// the handlers below. The three column boxes default to 1, 2 and 3 and take one character
		/// each, so only columns 1 to 9 can be entered.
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
			this.edtMeaningColIndex = new System.Windows.Forms.TextBox();
			this.lblMeaningColIndex = new System.Windows.Forms.Label();
			this.edtNameColIndex = new System.Windows.Forms.TextBox();
			this.lblNameColIndex = new System.Windows.Forms.Label();
			this.cbxWorkSheet = new System.Windows.Forms.ComboBox();
			this.lblWorkSheet = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.chbxSaveAsAcronym = new System.Windows.Forms.CheckBox();
			this.colremark = new System.Windows.Forms.ColumnHeader();
			this.lblRemarkColIndex2 = new System.Windows.Forms.Label();
			this.edtRemarkColIndex = new System.Windows.Forms.TextBox();
			this.lblRemarkColIndex = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			this.gbxExportAs.SuspendLayout();
			this.gbxDataView.SuspendLayout();
			this.gbxFileOptions.SuspendLayout();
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
			this.pnlMain.Size = new System.Drawing.Size(538, 496);
			this.pnlMain.TabIndex = 4;
			// 
			// lblDoWithRecord
			// 
			this.lblDoWithRecord.AutoSize = true;
			this.lblDoWithRecord.Location = new System.Drawing.Point(142, 337);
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
			this.gbxExportAs.Location = new System.Drawing.Point(23, 369);
			this.gbxExportAs.Name = "gbxExportAs";
			this.gbxExportAs.Size = new System.Drawing.Size(493, 115);
			this.gbxExportAs.TabIndex = 25;
			this.gbxExportAs.TabStop = false;
			this.gbxExportAs.Text = "导成为";
			// 
			// edtSubDomain
			// 
			this.edtSubDomain.Location = new System.Drawing.Point(72, 85);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(152, 21);
			this.edtSubDomain.TabIndex = 26;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(25, 86);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 25;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(246, 60);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(234, 20);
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
			this.lblTargetLan.Location = new System.Drawing.Point(244, 28);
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
			this.btnPreView.Location = new System.Drawing.Point(232, 337);
			this.btnPreView.Name = "btnPreView";
			this.btnPreView.Size = new System.Drawing.Size(74, 23);
			this.btnPreView.TabIndex = 24;
			this.btnPreView.Text = "预览";
			this.btnPreView.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// lblRecord
			// 
			this.lblRecord.AutoSize = true;
			this.lblRecord.Location = new System.Drawing.Point(27, 337);
			this.lblRecord.Name = "lblRecord";
			this.lblRecord.Size = new System.Drawing.Size(72, 17);
			this.lblRecord.TabIndex = 23;
			this.lblRecord.Text = "共有0条记录";
			this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbxDataView
			// 
			this.gbxDataView.Controls.Add(this.lvWords);
			this.gbxDataView.Location = new System.Drawing.Point(20, 129);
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
																					   this.colremark,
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
			this.gbxFileOptions.Controls.Add(this.lblRemarkColIndex2);
			this.gbxFileOptions.Controls.Add(this.edtRemarkColIndex);
			this.gbxFileOptions.Controls.Add(this.lblRemarkColIndex);
			this.gbxFileOptions.Controls.Add(this.panel1);
			this.gbxFileOptions.Controls.Add(this.edtMeaningColIndex);
			this.gbxFileOptions.Controls.Add(this.lblMeaningColIndex);
			this.gbxFileOptions.Controls.Add(this.edtNameColIndex);
			this.gbxFileOptions.Controls.Add(this.lblNameColIndex);
			this.gbxFileOptions.Controls.Add(this.cbxWorkSheet);
			this.gbxFileOptions.Controls.Add(this.lblWorkSheet);
			this.gbxFileOptions.Location = new System.Drawing.Point(19, 9);
			this.gbxFileOptions.Name = "gbxFileOptions";
			this.gbxFileOptions.Size = new System.Drawing.Size(497, 111);
			this.gbxFileOptions.TabIndex = 0;
			this.gbxFileOptions.TabStop = false;
			this.gbxFileOptions.Text = "文件选项";
			this.gbxFileOptions.Enter += new System.EventHandler(this.gbxFileOptions_Enter);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.edtMultiMeaningSplitChar);
			this.panel1.Controls.Add(this.lblMultiMeaningSplitChar);
			this.panel1.Location = new System.Drawing.Point(330, 50);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(150, 24);
			this.panel1.TabIndex = 55;
			// 
			// edtMultiMeaningSplitChar
			// 
			this.edtMultiMeaningSplitChar.Location = new System.Drawing.Point(88, 2);
			this.edtMultiMeaningSplitChar.MaxLength = 1;
			this.edtMultiMeaningSplitChar.Name = "edtMultiMeaningSplitChar";
			this.edtMultiMeaningSplitChar.Size = new System.Drawing.Size(26, 21);
			this.edtMultiMeaningSplitChar.TabIndex = 55;
			this.edtMultiMeaningSplitChar.Text = "";
			// 
			// lblMultiMeaningSplitChar
			// 
			this.lblMultiMeaningSplitChar.AutoSize = true;
			this.lblMultiMeaningSplitChar.Location = new System.Drawing.Point(18, 6);
			this.lblMultiMeaningSplitChar.Name = "lblMultiMeaningSplitChar";
			this.lblMultiMeaningSplitChar.Size = new System.Drawing.Size(66, 17);
			this.lblMultiMeaningSplitChar.TabIndex = 54;
			this.lblMultiMeaningSplitChar.Text = "多义分隔符";
			this.lblMultiMeaningSplitChar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtMeaningColIndex
			// 
			this.edtMeaningColIndex.Location = new System.Drawing.Point(269, 51);
			this.edtMeaningColIndex.MaxLength = 1;
			this.edtMeaningColIndex.Name = "edtMeaningColIndex";
			this.edtMeaningColIndex.Size = new System.Drawing.Size(43, 21);
			this.edtMeaningColIndex.TabIndex = 54;
			this.edtMeaningColIndex.Text = "2";
			// 
			// lblMeaningColIndex
			// 
			this.lblMeaningColIndex.AutoSize = true;
			this.lblMeaningColIndex.Location = new System.Drawing.Point(186, 54);
			this.lblMeaningColIndex.Name = "lblMeaningColIndex";
			this.lblMeaningColIndex.Size = new System.Drawing.Size(79, 17);
			this.lblMeaningColIndex.TabIndex = 53;
			this.lblMeaningColIndex.Text = "单词解释列号";
			this.lblMeaningColIndex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtNameColIndex
			// 
			this.edtNameColIndex.Location = new System.Drawing.Point(111, 51);
			this.edtNameColIndex.MaxLength = 1;
			this.edtNameColIndex.Name = "edtNameColIndex";
			this.edtNameColIndex.Size = new System.Drawing.Size(47, 21);
			this.edtNameColIndex.TabIndex = 52;
			this.edtNameColIndex.Text = "1";
			// 
			// lblNameColIndex
			// 
			this.lblNameColIndex.AutoSize = true;
			this.lblNameColIndex.Location = new System.Drawing.Point(27, 55);
			this.lblNameColIndex.Name = "lblNameColIndex";
			this.lblNameColIndex.Size = new System.Drawing.Size(79, 17);
			this.lblNameColIndex.TabIndex = 51;
			this.lblNameColIndex.Text = "单词名称列号";
			this.lblNameColIndex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxWorkSheet
			// 
			this.cbxWorkSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxWorkSheet.Items.AddRange(new object[] {
															  "sheet1"});
			this.cbxWorkSheet.Location = new System.Drawing.Point(111, 23);
			this.cbxWorkSheet.Name = "cbxWorkSheet";
			this.cbxWorkSheet.Size = new System.Drawing.Size(201, 20);
			this.cbxWorkSheet.TabIndex = 50;
			// 
			// lblWorkSheet
			// 
			this.lblWorkSheet.AutoSize = true;
			this.lblWorkSheet.Location = new System.Drawing.Point(27, 26);
			this.lblWorkSheet.Name = "lblWorkSheet";
			this.lblWorkSheet.Size = new System.Drawing.Size(79, 17);
			this.lblWorkSheet.TabIndex = 22;
			this.lblWorkSheet.Text = "选择工作表单";
			this.lblWorkSheet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(438, 337);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(334, 337);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(74, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "开始";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// chbxSaveAsAcronym
			// 
			this.chbxSaveAsAcronym.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.chbxSaveAsAcronym.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbxSaveAsAcronym.Location = new System.Drawing.Point(249, 85);
			this.chbxSaveAsAcronym.Name = "chbxSaveAsAcronym";
			this.chbxSaveAsAcronym.Size = new System.Drawing.Size(211, 24);
			this.chbxSaveAsAcronym.TabIndex = 28;
			this.chbxSaveAsAcronym.Text = "导入为缩略语(定义为缩略语)";
			// 
			// colremark
			// 
			this.colremark.Text = "备注(缩略语)";
			this.colremark.Width = 150;
			// 
			// lblRemarkColIndex2
			// 
			this.lblRemarkColIndex2.AutoSize = true;
			this.lblRemarkColIndex2.Location = new System.Drawing.Point(165, 85);
			this.lblRemarkColIndex2.Name = "lblRemarkColIndex2";
			this.lblRemarkColIndex2.Size = new System.Drawing.Size(178, 17);
			this.lblRemarkColIndex2.TabIndex = 62;
			this.lblRemarkColIndex2.Text = "(如果是缩略语可为缩略语全称)";
			this.lblRemarkColIndex2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtRemarkColIndex
			// 
			this.edtRemarkColIndex.Location = new System.Drawing.Point(111, 81);
			this.edtRemarkColIndex.MaxLength = 1;
			this.edtRemarkColIndex.Name = "edtRemarkColIndex";
			this.edtRemarkColIndex.Size = new System.Drawing.Size(47, 21);
			this.edtRemarkColIndex.TabIndex = 61;
			this.edtRemarkColIndex.Text = "3";
			// 
			// lblRemarkColIndex
			// 
			this.lblRemarkColIndex.AutoSize = true;
			this.lblRemarkColIndex.Location = new System.Drawing.Point(28, 84);
			this.lblRemarkColIndex.Name = "lblRemarkColIndex";
			this.lblRemarkColIndex.Size = new System.Drawing.Size(79, 17);
			this.lblRemarkColIndex.TabIndex = 60;
			this.lblRemarkColIndex.Text = "备注所在列号";
			this.lblRemarkColIndex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmBatchImportForExcel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(538, 496);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportForExcel";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "从Excel文件导入";
			this.Load += new System.EventHandler(this.frmBatchImportWordForText_Load);
			this.Closed += new System.EventHandler(this.frmBatchImportWordForExcel_Closed);
			this.pnlMain.ResumeLayout(false);
			this.gbxExportAs.ResumeLayout(false);
			this.gbxDataView.ResumeLayout(false);
			this.gbxFileOptions.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region 从Excel文件获得词语
		/// <summary>
		/// 根据文件名和编码方式(UnixCode/GBCode)获得代码方式
		/// </summary>
		/// <returns>
		/// 0:Default
		/// 1:Unicode
		/// </returns>
		private int GetFileDefCodeIndex()
		{
			// Returns 0 only when both ids are at most 2; for example SourceLan 1 with TargetLan 3
			// gives 1.
			if(SourceLan<=2 && TargetLan<=2)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}
		
		/// <summary>
		/// 获得多义分隔符、若为空则返回空值
		/// </summary>
		/// <returns></returns>
		private char GetMultiSplitChar()
		{
			// '\0' is the "no separator" value that GetWordsFromMeaningString tests for; the box's
			// MaxLength of 1 means any entered text is exactly the separator.
			char c = '\0';
			if(this.edtMultiMeaningSplitChar.Text.Length==1)
			{
				c = this.edtMultiMeaningSplitChar.Text[0];
			}
			return c;
		}

		/// <summary>
		/// 从Excel文件中取得词汇
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="sheetName"></param>
		/// <param name="nameColIndex"></param>
		/// <param name="meaningColIndex"></param>
		/// <param name="multiSplitChar">多义分隔符</param>
		/// <param name="top">指定读取的行数、开始为0，若为-1则读取全部</param>
		/// <returns></returns>
		private Word[] GetWordsFromExcelFile(string fileName, string sheetName, int nameColIndex, int meaningColIndex, char multiSplitChar, int top)
		{
			// Returns an empty array, never null, when the file, the record count or the DataSet
			// is missing, so callers can test Length directly.
			if(!IsFileExists(fileName)) return new Word[0];

			int count = ExcelHelper.ReadExceRecordCount(fileName, sheetName);
			if(count<1) return new Word[0];
			DataSet ds = ExcelHelper.ReadExceToDataSet(fileName,sheetName, top);
			if(ds==null) return new Word[0];
			
			//读取所有的词语
			ArrayList al = new ArrayList();
			Word[] words = null;
			string n,m;
			for(int i=0;i<=count;i++)
			{
				// Column numbers are 1-based, hence the -1. Any failure reading a cell, such as a
				// column number past the row's cells, yields an empty string instead of an
				// exception.
				try
				{
					n = ds.Tables[0].Rows[i][nameColIndex-1].ToString();
				}
				catch
				{
					n = "";
				}
				try
				{
					m = ds.Tables[0].Rows[i][meaningColIndex-1].ToString();
				}
				catch
				{
					m = "";
				}
				// Rows with no name or no meaning add nothing, and one row can add several words
				// when its meaning splits.
				if(n.Length<1 || m.Length<1)continue;
				
				words = GetWordsFromMeaningString(n, m, multiSplitChar);
				if(words.Length>0)
				{
					al.AddRange(words);
				}
			}
			words = new Word[al.Count];
			for(int i=0;i<al.Count;i++)
			{
				words[i] = (Word)al[i];
			}
			return words;
		}

		/// <summary>
		/// 根据指定分隔符获得多义词
		/// </summary>
		/// <param name="name"></param>
		/// <param name="meaning"></param>
		/// <param name="multiSplitChar">多义分隔符</param>
		/// <returns></returns>
		private Word[] GetWordsFromMeaningString(string name, string meaning, char multiSplitChar)
		{
			// Always returns a new array, empty when nothing usable remains after trimming.
			if(name==null || meaning==null)return new Word[0];

			name = name.Trim();
			meaning = meaning.Trim();
			if(name.Length<1 || meaning.Length<1)return new Word[0];

			ArrayList al = new ArrayList();
			Word w = null;
			// Without a separator the whole meaning becomes one word. Text up to the first ']' is
			// dropped only when ']' is not the first character: "[n]apple" becomes "apple",
			// "]apple" is kept as it is.
			if(multiSplitChar=='\0')
			{
				if(meaning.IndexOf(']')>0) meaning = this.Get2String(meaning,']');
				if(meaning.Length>0)
				{
					w = new Word();
					w.Name=name;
					w.Meaning=meaning;
					al.Add(w);
				}
			}
			else
			{
				// With ';' as separator, "a; b;;[v]c" gives three words with meanings "a", "b" and
				// "c"; empty pieces are skipped.
				string [] strs = meaning.Split(multiSplitChar);
				string value = "";
				if(strs.Length>0)
				{
					for(int i=0;i<strs.Length;i++)
					{
						value = strs[i].Trim();
						if(value.Length<1)continue;
						if(value.IndexOf(']')>0) value = this.Get2String(value,']');
						if(value.Length>0)
						{
							w = new Word();
							w.Name=name;
							w.Meaning=value;
							al.Add(w);
						}
					}
				}
			}

			Word[] words = new Word[al.Count];
			for(int i=0;i<al.Count;i++)
			{
				words[i] = (Word)al[i];
			}
			return words;
		}

		/// <summary>
		/// 从Excel文件中取得词汇，包括备注
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="sheetName"></param>
		/// <param name="nameColIndex"></param>
		/// <param name="meaningColIndex"></param>
		/// <param name="remarkColIndex"></param>
		/// <param name="multiSplitChar">多义分隔符</param>
		/// <param name="top">指定读取的行数、开始为0，若为-1则读取全部</param>
		/// <returns></returns>
		private Word[] GetWordsFromExcelFile(string fileName, string sheetName, int nameColIndex, int meaningColIndex, int remarkColIndex, char multiSplitChar, int top)
		{
			// Same reading as the overload above, plus a remark column that is applied to every
			// word the row produces.
			if(!IsFileExists(fileName)) return new Word[0];

			int count = ExcelHelper.ReadExceRecordCount(fileName, sheetName);
			if(count<1) return new Word[0];
			DataSet ds = ExcelHelper.ReadExceToDataSet(fileName,sheetName, top);
			if(ds==null) return new Word[0];
			
			//读取所有的词语
			ArrayList al = new ArrayList();
			Word[] words = null;
			string n,m,r;
			for(int i=0;i<=count;i++)
			{
				try
				{
					n = ds.Tables[0].Rows[i][nameColIndex-1].ToString();
				}
				catch
				{
					n = "";
				}
				try
				{
					m = ds.Tables[0].Rows[i][meaningColIndex-1].ToString();
				}
				catch
				{
					m = "";
				}
				if(n.Length<1 || m.Length<1)continue;
				// The remark is read only for rows that already have a name and a meaning; a
				// missing remark cell becomes an empty string.
				try
				{
					r = ds.Tables[0].Rows[i][remarkColIndex-1].ToString();
				}
				catch
				{
					r = "";
				}
				
				words = GetWordsFromMeaningString(n, m, multiSplitChar, r);
				if(words.Length>0)
				{
					al.AddRange(words);
				}
			}
			words = new Word[al.Count];
			for(int i=0;i<al.Count;i++)
			{
				words[i] = (Word)al[i];
			}
			return words;
		}

		/// <summary>
		/// 根据指定分隔符获得多义词,包括备注
		/// </summary>
		/// <param name="name"></param>
		/// <param name="meaning"></param>
		/// <param name="multiSplitChar">多义分隔符</param>
		/// <param name="remark"></param>
		/// <returns></returns>
		private Word[] GetWordsFromMeaningString(string name, string meaning, char multiSplitChar, string remark)
		{
			if(name==null || meaning==null)return new Word[0];

			name = name.Trim();
			meaning = meaning.Trim();
			if(name.Length<1 || meaning.Length<1)return new Word[0];
			// Remark is never null on the returned words, which lets AddWordsToListView always
			// fill the remark column.
			if(remark==null)remark="";

			ArrayList al = new ArrayList();
			Word w = null;
			if(multiSplitChar=='\0')
			{
				if(meaning.IndexOf(']')>0) meaning = this.Get2String(meaning,']');
				if(meaning.Length>0)
				{
					w = new Word();
					w.Name=name;
					w.Meaning=meaning;
					al.Add(w);
				}
			}
			else
			{
				string [] strs = meaning.Split(multiSplitChar);
				string value = "";
				if(strs.Length>0)
				{
					for(int i=0;i<strs.Length;i++)
					{
						value = strs[i].Trim();
						if(value.Length<1)continue;
						if(value.IndexOf(']')>0) value = this.Get2String(value,']');
						if(value.Length>0)
						{
							w = new Word();
							w.Name=name;
							w.Meaning=value;
							al.Add(w);
						}
					}
				}
			}
			Word[] words = new Word[al.Count];
			for(int i=0;i<al.Count;i++)
			{
				words[i] = (Word)al[i];
				// Every meaning from one row shares that row's remark.
				words[i].Remark = remark;//添加备注信息
			}
			return words;
		}

		/// <summary>
		/// 将词语数组中从0始指定的数量显示到界面ListView中
		/// </summary>
		/// <param name="words"></param>
		/// <param name="lv"></param>
		/// <param name="top"></param>
		public void AddWordsToListView(Word[] words, System.Windows.Forms.ListView lv, int top)
		{
			// The list is cleared first, so calling with null words leaves it empty.
			lv.Items.Clear();
			if(words==null || lv==null)return;
			
			Word w = null;
			ListViewItem item = null;
			for(int i=0;i<words.Length;i++)
			{
				w=words[i];
				item = lv.Items.Add((i+1).ToString());
				item.Tag=w;
				item.SubItems.Add(w.Name);
				item.SubItems.Add(w.Meaning);
				// Without a remark the domain cell shifts into the remark column; the remark
				// overloads always give a non-null remark.
				if(w.Remark!=null)item.SubItems.Add(w.Remark);
				item.SubItems.Add(""); //domain
				// Stops once top rows are shown: with top 100 the loop breaks after i = 99, the
				// 100th row.
				if(i>=top-1)
				{
					break;
				}
			}
		
		}

		/// <summary>
		/// 设置记录数标签
		/// </summary>
		/// <param name="count"></param>
		private void SetRecordLabel(int count)
		{
			this.lblRecord.Text = "共有"+count.ToString()+"条记录";
			// The label is shown only for a count of 1 or more.
			this.lblRecord.Visible=count>0;
		}

		/// <summary>
		/// 将词语数据导入到数据库中
		/// </summary>
		/// <param name="words">词语数组</param>
		/// <param name="db">数据库</param>
		/// <param name="domain">专业id</param>
		private void ImportWordsToDB(Word[] words, Database db, int domain)
		{
			// The progress form receives this form's Words, DB, SourceLan, TargetLan and Domain
			// fields, so Start must set them before calling this.
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetWords(this.Words);
			frm.SetDB(this.DB);
			frm.SourceLan = this.SourceLan;
			frm.TargetLan = this.TargetLan;
			frm.Domain = this.Domain;
			// Handlers are attached before ShowDialog so no outcome is missed; ShowDialog blocks
			// until the progress form closes.
			frm.ImportFinished+=new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled+=new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle+=new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			frm.ShowDialog();
			frm.Dispose();
		}

		#endregion

		#region 初始化语言和专业
		/// <summary>
		/// 初始化语言和专业
		/// </summary>
		private void InitLanguageAndDomain()
		{
			// When the database has a language of its own (id 1 or more), that single language is
			// offered; otherwise every global language is. No item is preselected, so the user
			// must pick one before Start.
			Language[] allLan = Global.Languages;
			Domain[] allDomain = Global.Domains;
			Language sLan = Global.GetLanguageById(DB.SourceLanguage);
			Language tLan = Global.GetLanguageById(DB.TargetLanguage);
			Domain domain = Global.GetDomainById(this.Domain);

			if(DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox(allLan, this.cbxSourceLan,true);
			}
			else
			{
				//显示数据库预定义的语言
				AddLanguageToComboBox(sLan,this.cbxSourceLan,true);
			}
			
			if(DB.TargetLanguage < 1)
			{
				AddLanguagesToComboBox(allLan, this.cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox(tLan, this.cbxTargetLan,true);
			}

			// The subject-field list always shows every global domain.
			AddDomainsToCombox(allDomain, this.cbxDomain, true);

		}
		#endregion

		#region 导入过程相关
		/// <summary>
		/// 操作完成时激发此事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoImportFinished(object sender, EventArgs e)
		{
			// Completion and error both notify listeners first and then show a message; a cancel
			// only notifies.
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		private void DoImportErrorHandle(object sender, EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		private void DoImportCanceled(object sender, EventArgs e)
		{
			DoImportFinishedHandle();
		}
		/// <summary>
		/// 执行导入完成时的处理
		/// </summary>
		private void DoImportFinishedHandle()
		{
			// Copy-free null check; with no subscriber nothing happens.
			if(ImportFinished!=null)
			{
				ImportFinished(this,EventArgs.Empty);
			}
		}

		#endregion

		#region 辅助功能，文件操作和字符串处理
		/// <summary>
		/// 验证文件是否存在
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool IsFileExists(string fileName)
		{
			// Null, empty or unreadable paths all give false instead of throwing.
			bool b = false;
			if(fileName==null) return false;
			if(fileName.Length<1) return false;
			
			try
			{
				b = File.Exists(fileName);
			}
			catch
			{
				b = false;
			}
			return b;
		}

		/// <summary>
		/// 确保文件可写或可改，如果文件或者改的话执行此方法以去除只读属性
		/// </summary>
		/// <param name="fileName"></param>
		public void SetFileCanWrite(string fileName)
		{
			if(!IsFileExists(fileName)) return;
			
			try
			{
				FileInfo fi = new FileInfo(fileName);
				System.IO.FileAttributes fa = fi.Attributes;
				// Only the ReadOnly bit is cleared and the other attributes are kept:
				// ReadOnly|Archive becomes Archive. Any failure is ignored.
				if((fa & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
				{
					fa = fa & ~System.IO.FileAttributes.ReadOnly;
					File.SetAttributes(fileName, fa); 
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// 根据文件名获取文件大小
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public long GetFileSize(string fileName)
		{
			// Returns 0 for a null or empty name, a missing file or any error, as well as for an
			// empty file.
			long size=0;
			if(fileName==null) return 0;
			if(fileName.Length<1) return 0;

			try
			{
				FileInfo fi = new FileInfo(fileName);
				if(!fi.Exists) return 0;
				size = fi.Length;
			}
			catch
			{
				size = 0;
			}
			return size;
		}

		/// <summary>
		/// 根据分隔符获得第一个字符串
		/// </summary>
		/// <param name="value"></param>
		/// <param name="split">分隔符</param>
		/// <returns></returns>
		public string Get1String(string value,char split)
		{
			// Text before the first separator, or "" when it is absent: "abc]def" gives "abc".
			string rv = value;
			if(value==null) return "";
			if(value.Length<1) return "";
			int pos = value.IndexOf(split);
			if(pos<0) return "";

			rv = value.Substring(0,pos);
			return rv;
		}
		
		/// <summary>
		/// 根据分隔符获取第二个字符串
		/// </summary>
		/// <param name="value"></param>
		/// <param name="split"></param>
		/// <returns></returns>
		public string Get2String(string value,char split)
		{
			// Text after the first separator, or "" when it is absent: "a]b]c" gives "b]c".
			string rv = value;
			if(value==null) return "";
			if(value.Length<1) return "";
			int pos = value.IndexOf(split);
			if(pos<0) return "";

			rv = value.Substring(pos+1);
			return rv;
		}
		#endregion

		#region Domain
		/// <summary>
		/// 添加专业到对应的下拉列表框中
		/// </summary>
		/// <param name="domians"></param>
		/// <param name="cbx"></param>
		/// <param name="bClear">是否清除原来的选项</param>
		public void AddDomainsToCombox(Domain[] domians, ComboBox cbx, bool bClear)
		{
			// A null or empty array changes nothing, even when bClear is true.
			if(domians==null || cbx==null) return;
			if(domians.Length<1)return;
			
			// The Domain objects themselves are stored as items, so SelectedItem can be cast back
			// to Domain; DisplayMember picks the member shown.
			cbx.DisplayMember="name";
			if(bClear)
			{
				cbx.Items.Clear();
			}

			cbx.Items.AddRange(domians);
		}

		/// <summary>
		/// 根据id设置其选项
		/// </summary>
		/// <param name="cbx"></param>
		/// <param name="id"></param>
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			// Selects the first item whose id matches; with no match the selection stays as it
			// was.
			if(cbx.Items.Count<=0)return;

			Domain d = null;
			for(int i=0;i<cbx.Items.Count;i++)
			{
				try
				{
					d=(Domain)cbx.Items[i];
				}
				catch
				{
				}
				if(d==null)return;
				if(d.id==id)
				{
					cbx.SelectedIndex = i;
					break;
				}
			}
		}

		public int GetSelectDomainId(ComboBox cbx)
		{
			// Returns -1 for an empty list or no selection; Start treats any id below 1 as "not
			// chosen".
			int rv=-1;
			if(cbx.Items.Count<=0)return rv;

			Domain d = null;
			try
			{
				d=(Domain)cbx.SelectedItem;
			}
			catch
			{
			}
			if(d!=null)
			{
				rv = d.id;
			}

			return rv;
		}
		#endregion

		#region Language
		/// <summary>
		/// 添加语言到对应的下拉列表框中
		/// </summary>
		/// <param name="lans"></param>
		/// <param name="cbx"></param>
		/// <param name="bClear">是否清除原来的选项</param>
		public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx, bool bClear)
		{
			// Same behaviour as AddDomainsToCombox, for Language objects.
			if(lans==null || cbx==null) return;
			if(lans.Length<1)return;
			
			cbx.DisplayMember="name";
			if(bClear)
			{
				cbx.Items.Clear();
			}

			cbx.Items.AddRange(lans);
		}
		
		/// <summary>
		/// 添加一个语言到对应的下拉列表框中
		/// </summary>
		/// <param name="lan"></param>
		/// <param name="cbx"></param>
		/// <param name="bClear">是否清除原来的选项</param>
		public void AddLanguageToComboBox(Language lan, ComboBox cbx, bool bClear)
		{
			// A null language leaves the box untouched, even when bClear is true.
			if(lan==null || cbx==null) return;

			cbx.DisplayMember="name";
			if(bClear)
			{
				cbx.Items.Clear();
			}

			cbx.Items.Add(lan);
		}

		/// <summary>
		/// 根据id设置其选项
		/// </summary>
		/// <param name="cbx"></param>
		/// <param name="lanId"></param>
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			// Selects the first item whose id matches lanId; with no match the selection stays as
			// it was.
			if(cbx.Items.Count<=0)return;
			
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
				if(lan==null)return;
				if(lan.id==lanId)
				{
					cbx.SelectedIndex = i;
					break;
				}
			}
		}

		public int GetSelectLanId(ComboBox cbx)
		{
			// -1 means nothing usable is selected; Start rejects ids below 1.
			int rv=-1;
			if(cbx.Items.Count<=0)return rv;
			
			Language lan = null;
			try
			{
				lan=(Language)cbx.SelectedItem;
			}
			catch
			{
			}
			if(lan!=null)
			{
				rv = lan.id;
			}

			return rv;
		}
		#endregion
		#region event handler
		/// <summary>
		/// 取消执行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Closing runs the Closed handler, which disposes ExcelObj if it is still held.
			this.Close();
		}

		/// <summary>
		/// 读取数据执行预览
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			//Name Meaning col
			int nCol=1;
			int mCol=2;
			int rCol=3;
			// All three boxes must parse before any reading starts; one bad value aborts the
			// preview with a warning.
			try
			{
				nCol = int.Parse(this.edtNameColIndex.Text.Trim());
				mCol =  int.Parse(this.edtMeaningColIndex.Text.Trim());
				rCol = int.Parse(this.edtRemarkColIndex.Text.Trim());
			}
			catch
			{
				MessageBox.Show("列号必须是数字！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// Column numbers are 1-based because the reader subtracts 1.
			if(nCol<1 || mCol<1 || rCol<1)
			{
				MessageBox.Show("列号不能小于1！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				// Only the first 100 rows are read for display, which keeps the preview fast.
				this.Words = GetWordsFromExcelFile(this.FileName, this.cbxWorkSheet.SelectedItem.ToString(), nCol, mCol, rCol,
					GetMultiSplitChar() ,100 );
				this.Refresh();
				AddWordsToListView(Words,this.lvWords,100);
				
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			// The count comes from a full read of the sheet, so it counts words after meaning
			// splitting, not spreadsheet rows.
			int count = GetWordsFromExcelFile(this.FileName, this.cbxWorkSheet.SelectedItem.ToString(), 
				nCol, mCol, GetMultiSplitChar() ,-1 ).Length;
			SetRecordLabel(count);
			this.Refresh();
		}

		/// <summary>
		/// 执行导入操作(转到导入过程界面进行操作)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			//Name Meaning col
			int nCol=1;
			int mCol=2;
			int rCol=3;
			try
			{
				nCol = int.Parse(this.edtNameColIndex.Text.Trim());
				mCol =  int.Parse(this.edtMeaningColIndex.Text.Trim());
				rCol = int.Parse(this.edtRemarkColIndex.Text.Trim());
			}
			catch
			{
				MessageBox.Show("列号必须是数字！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(nCol<1 || mCol<1 || rCol<1)
			{
				MessageBox.Show("列号不能小于1！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			// The sheet is read again in full with the current options, so the import does not
			// depend on the preview.
			Words = GetWordsFromExcelFile(this.FileName, this.cbxWorkSheet.SelectedItem.ToString(), nCol, mCol, rCol ,GetMultiSplitChar() ,-1 );
			if(Words.Length<1)
			{
				MessageBox.Show("没有数据可以导入！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			// Both ids must be at least 1; -1 from an empty selection fails this check.
			SourceLan = this.GetSelectLanId(this.cbxSourceLan);
			TargetLan = this.GetSelectLanId(this.cbxTargetLan);
			if(SourceLan<1 || TargetLan<1)
			{
				MessageBox.Show("必须正确指定语言方向！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			
			// Checks run in this order: data present, language pair, subject field, subfield.
			Domain = GetSelectDomainId(cbxDomain);
			if(Domain<1)
			{
				MessageBox.Show("必须指定一个专业！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// The subfield is optional. When given, Start returns without importing if
			// Share.CheckSubDomain rejects it.
			string subDomain = edtSubDomain.Text.Trim();
			if(subDomain.Length>0)
			{
				if(!Share.CheckSubDomain(subDomain, true))
				{
					return;
				}
				Share.SetWordsSubDomain(Words, subDomain);
			}
			// The acronym flag is applied to every word with value 1.
			if(this.chbxSaveAsAcronym.Checked)
			{
				Share.SetWordsExint(Words, 1);//设置为缩略语
			}
			// Runs modally, so this handler returns only after the progress dialog closes.
			ImportWordsToDB(Words, DB, this.Domain);
		}
		
		/// <summary>
		/// 加载界面设置工作表和列名等，预览数据列
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmBatchImportWordForText_Load(object sender, System.EventArgs e)
		{
			//显示ExcelHelper中的工作表到相应的combobox中
			this.Refresh();
			// Only the sheet names are needed from ExcelObj; later reads go through the static
			// ExcelHelper methods.
			string[] sheetNames = ExcelObj.GetWorkSheetNames();
			this.Refresh();
			//关闭excel应用程序释放内存
			ExcelObj.Dispose();
			// Setting it to null keeps the Closed handler from disposing it a second time.
			ExcelObj=null;

			this.cbxWorkSheet.Items.Clear();
			this.cbxWorkSheet.Items.AddRange(sheetNames);
			// Requires at least one sheet name.
			this.cbxWorkSheet.SelectedIndex=0;
			
			//预览数据
			this.Refresh();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				this.Refresh();
				// The first preview uses columns 1, 2 and 3, the same values as the boxes'
				// defaults.
				Words = GetWordsFromExcelFile(this.FileName, this.cbxWorkSheet.SelectedItem.ToString(), 1, 2, 3, GetMultiSplitChar(), 100);
				this.Refresh();
				AddWordsToListView(Words,this.lvWords,100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			this.Refresh();
			// The label here shows the sheet's record count from ExcelHelper rather than the
			// number of parsed words.
			int count = ExcelHelper.ReadExceRecordCount(this.FileName,this.cbxWorkSheet.SelectedItem.ToString());
			SetRecordLabel(count);

			// Runs last and needs DB set; it also reads Domain as preset by the caller.
			InitLanguageAndDomain();
		}

		/// <summary>
		/// 控制弹出菜单的显示和可用性
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// The menu item is disabled while the list is empty.
			this.pmiClearPreviewData.Enabled = this.lvWords.Items.Count>0;
		}

		/// <summary>
		/// 清除预览数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Only the display is cleared; Words keeps its contents, and Start reads the sheet
			// again anyway.
			this.lvWords.Items.Clear();
		}

		private void gbxFileOptions_Enter(object sender, System.EventArgs e)
		{
		
		}
		
		private void frmBatchImportWordForExcel_Closed(object sender, System.EventArgs e)
		{
			// Disposes only when Load has not already released ExcelObj.
			if(ExcelObj!=null)
			{
				ExcelObj.Dispose();
			}
		}
		#endregion

	}
}
