/*
 * Lets the user pick a worksheet and column numbers in an Excel file, previews the
 * word/meaning/remark entries parsed from it, and hands the full list to a progress dialog that
 * imports it into a database. The caller sets FileName, ExcelObj, DB and the language and domain
 * ids before the form loads. Load reads the sheet names from ExcelObj and then disposes it. It
 * also shows a 100-row preview and fills the language and domain combo boxes. Preview re-parses
 * the sheet with the typed column numbers. Start parses every row, checks the chosen languages and
 * domain, tags the words and opens frmBatchImportProgress, whose finished, error and cancel
 * outcomes all raise ImportFinished.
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
	/// <summary>
	/// frmBatchImportForExcel 的摘要说明。
	/// </summary>
	public class frmBatchImportForExcel : System.Windows.Forms.Form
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
		private ColumnHeader colremark;
		private Label lblRemarkColIndex2;
		private TextBox edtRemarkColIndex;
		private Label lblRemarkColIndex;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Parsed entries shared by Load, Preview and Start; Start replaces it with the full-sheet
		/// parse before it is handed to the import dialog.
		/// </summary>
		public Word[] Words = new Word[0];
		public Database DB = null;
		public ExcelHelper ExcelObj = null;
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// -1 means no domain chosen; Start overwrites it from cbxDomain and rejects values below
		/// 1.
		/// </summary>
		public int Domain = -1;
		public string FileName = "";
		public delegate void ImportHandle(object sender, EventArgs e);
		/// <summary>
		/// Backing delegate for ImportFinished, invoked by DoImportFinishedHandle after any import
		/// outcome.
		/// </summary>
		private ImportHandle bq = null;
		public event ImportHandle ImportFinished
		{
			// Synchronized accessors lock the form instance, so concurrent subscribe and
			// unsubscribe calls do not lose handlers when combining bq.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				bq += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				bq -= value;
			}
		}

		public frmBatchImportForExcel()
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
            this.lvWords.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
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
            this.chbxSaveAsAcronym.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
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

		#region 基本
		/// <summary>
		/// Returns 0 when both language ids are 2 or less and 1 otherwise; for example SourceLan 1
		/// and TargetLan 3 gives 1.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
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
		/// Returns char.MinValue ('\0') unless the box holds exactly one character;
		/// GetWordsFromMeaningString treats that value as "do not split meanings".
		/// </summary>
		private char GetMultiSplitChar()
		{
			char cSplitChar = new char();
			if(edtMultiMeaningSplitChar.Text.Length==1)
			{
				cSplitChar = edtMultiMeaningSplitChar.Text[0];
			}
			return cSplitChar;
		}

		/// <summary>
		/// Parses name and meaning columns, which are 1-based, without remarks; btnPreview_Click
		/// calls it with top -1 only to count the entries the whole sheet yields. Each row becomes
		/// zero or more Word objects via GetWordsFromMeaningString, and the results are
		/// concatenated in row order.
		/// </summary>
		private Word[] GetWordsFromExcelFile(string fileName,string sheetName,int nameColIndex,
			int meaningColIndex,char multiSplitChar,int top)
		{
			if(!IsFileExists(fileName))
				return (new Word[]{});

			int nTotalRecordCount = ExcelHelper.ReadExceRecordCount(fileName,sheetName);
			if(nTotalRecordCount<1)
				return (new Word[]{});

			DataSet dst = ExcelHelper.ReadExceToDataSet(fileName,sheetName,top);
			if(dst==null)
				return (new Word[]{});

			ArrayList al = new ArrayList();
			Word[] wordArray = null;
			string strName,strMeaning;
			// Any exception while reading a cell, such as a row or column index outside the table,
			// turns that value into "", and the row is then skipped by the empty check below.
			for(int i=0;i<=nTotalRecordCount;i++)
			{
				try
				{
					strName = dst.Tables[0].Rows[i][nameColIndex-1].ToString();
				}
				catch
				{
					strName = "";
				}

				try
				{
					strMeaning = dst.Tables[0].Rows[i][meaningColIndex-1].ToString();
				}
				catch
				{
					strMeaning = "";
				}

				if(strName.Length<1 || strMeaning.Length<1)
					continue;

				wordArray = GetWordsFromMeaningString(strName,strMeaning,multiSplitChar);
				if(wordArray.Length>0)
				{
					al.AddRange(wordArray);
				}
			}

			Word[] ret = new Word[al.Count];
			for(int k1=0;k1<al.Count;k1++)
			{
				ret[k1] = (Word)al[k1];
			}
			return ret;
		}

		/// <summary>
		/// Builds one Word per non-empty meaning. With no split char the whole trimmed meaning is
		/// used once. With ';' the meaning "a; b;;c" yields three Words, "a", "b" and "c", because
		/// empty pieces are skipped.
		/// </summary>
		private Word[] GetWordsFromMeaningString(string name,string meaning,char multiSplitChar)
		{
			if(name==null || meaning==null)
				return (new Word[]{});

			name = name.Trim();
			meaning = meaning.Trim();

			if(name.Length<1 || meaning.Length<1)
				return (new Word[]{});

			ArrayList al1 = new ArrayList();
			Word word1 = null;
			if(multiSplitChar==char.MinValue)
			{
				// A ']' after position 0 drops everything up to and including the first ']':
				// "[n]apple" becomes "apple". If nothing follows the ']', the meaning becomes ""
				// and no Word is added.
				if(meaning.IndexOf(']')>0)
					meaning = Get2String(meaning,']');

				if(meaning.Length>0)
				{
					word1 = new Word();
					word1.Name = name;
					word1.Meaning = meaning;
					al1.Add(word1);
				}
			}
			else
			{
				string[] strArray2 = meaning.Split(multiSplitChar);
				string strTemp = "";
				if(strArray2.Length>0)
				{
					for(int k2=0;k2<strArray2.Length;k2++)
					{
						strTemp = strArray2[k2].Trim();
						if(strTemp.Length<1)
							continue;

						if(strTemp.IndexOf(']')>0)
							strTemp = Get2String(strTemp,']');

						if(strTemp.Length>0)
						{
							word1 = new Word();
							word1.Name = name;
							word1.Meaning = strTemp;
							al1.Add(word1);
						}
					}
				}
			}

			Word[] ret = new Word[al1.Count];
			for(int k3=0;k3<al1.Count;k3++)
			{
				ret[k3] = (Word)al1[k3];
			}
			return ret;
		}


		/// <summary>
		/// Same row walk as the overload above, but also reads a remark column and copies that text
		/// onto every Word produced from the row. Preview, Start and Load use this overload.
		/// </summary>
		private Word[] GetWordsFromExcelFile(string fileName,string sheetName,int nameColIndex,
			int meaningColIndex,int remarkColIndex,char multiSplitChar,int top)
		{
			if(!IsFileExists(fileName))
				return (new Word[]{});

			int nTotalRecordCount = ExcelHelper.ReadExceRecordCount(fileName,sheetName);
			if(nTotalRecordCount<1)
				return (new Word[]{});

			DataSet dst = ExcelHelper.ReadExceToDataSet(fileName,sheetName,top);
			if(dst==null)
				return (new Word[]{});

			ArrayList al = new ArrayList();
			Word[] wordArray = null;
			string strName,strMeaning,strRemark;
			for(int i=0;i<=nTotalRecordCount;i++)
			{
				try
				{
					strName = dst.Tables[0].Rows[i][nameColIndex-1].ToString();
				}
				catch
				{
					strName = "";
				}

				try
				{
					strMeaning = dst.Tables[0].Rows[i][meaningColIndex-1].ToString();
				}
				catch
				{
					strMeaning = "";
				}

				if(strName.Length<1 || strMeaning.Length<1)
					continue;

				// The remark is read only after name and meaning pass. A missing or invalid remark
				// column gives "" rather than dropping the row.
				try
				{
					strRemark = dst.Tables[0].Rows[i][remarkColIndex-1].ToString();
				}
				catch
				{
					strRemark = "";
				}

				wordArray = GetWordsFromMeaningString(strName,strMeaning,multiSplitChar,strRemark);
				if(wordArray.Length>0)
				{
					al.AddRange(wordArray);
				}
			}

			Word[] ret = new Word[al.Count];
			for(int k1=0;k1<al.Count;k1++)
			{
				ret[k1] = (Word)al[k1];
			}
			return ret;
		}


		/// <summary>
		/// Same splitting and ']' stripping as the three-argument overload; the only difference is
		/// that each resulting Word gets Remark set, with null normalised to "".
		/// </summary>
		private Word[] GetWordsFromMeaningString(string name,string meaning,
			char multiSplitChar,string remark)
		{
			if(name==null || meaning==null)
				return (new Word[]{});

			name = name.Trim();
			meaning = meaning.Trim();

			if(name.Length<1 || meaning.Length<1)
				return (new Word[]{});

			if(remark==null)
				remark = "";
			
			ArrayList al1 = new ArrayList();
			Word word1 = null;
			if(multiSplitChar==char.MinValue)
			{
				if(meaning.IndexOf(']')>0)
					meaning = Get2String(meaning,']');

				if(meaning.Length>0)
				{
					word1 = new Word();
					word1.Name = name;
					word1.Meaning = meaning;
					al1.Add(word1);
				}
			}
			else
			{
				string[] strArray2 = meaning.Split(multiSplitChar);
				string strTemp = "";
				if(strArray2.Length>0)
				{
					for(int k2=0;k2<strArray2.Length;k2++)
					{
						strTemp = strArray2[k2].Trim();
						if(strTemp.Length<1)
							continue;

						if(strTemp.IndexOf(']')>0)
							strTemp = Get2String(strTemp,']');

						if(strTemp.Length>0)
						{
							word1 = new Word();
							word1.Name = name;
							word1.Meaning = strTemp;
							al1.Add(word1);
						}
					}
				}
			}

			Word[] ret = new Word[al1.Count];
			for(int k3=0;k3<al1.Count;k3++)
			{
				ret[k3] = (Word)al1[k3];
				ret[k3].Remark = remark;
			}
			return ret;
		}


		/// <summary>
		/// Fills the list with row numbers starting at 1. Each item's Tag holds its Word. The break
		/// after index top-1 caps the list at top rows when top is 1 or more; a top of 0 or less
		/// stops after the first row.
		/// </summary>
		public void AddWordsToListView(Word[] words,ListView lv,int top)
		{
			lv.Items.Clear();
			if(words==null || lv==null)
				return;

			Word w = null;
			ListViewItem lvi = null;
			for(int i=0;i<words.Length;i++)
			{
				w = words[i];
				lvi = lv.Items.Add((i+1).ToString());
				lvi.Tag = w;
				lvi.SubItems.Add(w.Name);
				lvi.SubItems.Add(w.Meaning);
				// When Remark is null the trailing "" lands in the remark column instead of the
				// domain column.
				if(w.Remark!=null)
					lvi.SubItems.Add(w.Remark);
				lvi.SubItems.Add("");
				if(i>=top-1)
				{
					break;
				}
			}
		}



		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// The label is hidden for a count of 0.
			lblRecord.Visible = count>0;
		}

		/// <summary>
		/// Passes the form's own Words, DB, SourceLan, TargetLan and Domain fields to the progress
		/// dialog. ShowDialog blocks until that dialog closes, and the three subscribed handlers
		/// report its outcome.
		/// </summary>
		private void ImportWordsToDB(Word[] words,Database db,int domain)
		{
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetWords(Words);
			frm.SetDB(DB);
			frm.SourceLan = SourceLan;
			frm.TargetLan = TargetLan;
			frm.Domain = Domain;
			frm.ImportFinished +=new frmBatchImportProgress.ImportHandle(DoImportFinished);
			frm.ImportCanceled +=new frmBatchImportProgress.ImportHandle(DoImportCanceled);
			frm.ErrorHandle+=new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
			frm.ShowDialog();
		}

		/// <summary>
		/// A DB language of 1 or more limits the combo to the single language looked up from the
		/// form's SourceLan or TargetLan field; otherwise every global language is offered. No item
		/// is preselected, so GetSelectLanId returns -1 until the user chooses.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			Language[] lans = Global.Languages;
			Domain[] domains = Global.Domains;
			Language lanInit1 = Global.GetLanguageById(SourceLan);
			Language lanInit2 = Global.GetLanguageById(TargetLan);
			Domain domainInit = Global.GetDomainById(Domain);

			if(DB.SourceLanguage<1)
			{
				AddLanguagesToComboBox(lans,cbxSourceLan,true);
			}
			else
			{
				AddLanguageToComboBox(lanInit1,cbxSourceLan,true);
			}

			if(DB.TargetLanguage<1)
			{
				AddLanguagesToComboBox(lans,cbxTargetLan,true);
			}
			else
			{
				AddLanguageToComboBox(lanInit2,cbxTargetLan,true);
			}
			AddDomainsToCombox(domains,cbxDomain,true);
		}
		
		/// <summary>
		/// Finished and error both raise ImportFinished before showing their message; cancel raises
		/// it without a message.
		/// </summary>
		private void DoImportFinished(object sender,EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		private void DoImportErrorHandle(object sender,EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		private void DoImportCanceled(object sender,EventArgs e)
		{
			DoImportFinishedHandle();
		}

		/// <summary>
		/// Raises ImportFinished with this form as sender, and only when at least one handler is
		/// subscribed.
		/// </summary>
		private void DoImportFinishedHandle()
		{
			if(bq!=null)
			{
				bq(this,EventArgs.Empty);
			}
		}

		#endregion 基本

		#region 文件或目录

		#region IsFileExists

		/// <summary>
		/// 指定的文件名是否存在
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool IsFileExists(string fileName)
		{
			// Null, empty and any exception from File.Exists all yield false.
			bool ret = false;
			if(fileName==null)
				return false;
			else if(fileName.Length<1)
				return false;
			else
			{
				try
				{
					ret = System.IO.File.Exists(fileName);
				}
				catch
				{
					ret = false;
				}
				return ret;
			}
		}
		#endregion


		#region SetFileCanWrite

		/// <summary>
		/// 设置文件位可写
		/// </summary>
		/// <param name="fileName"></param>
		public void SetFileCanWrite(string fileName)
		{
			// Clears only the ReadOnly bit and keeps the other attributes. Any failure, including
			// a missing file, is swallowed without feedback.
			if(!IsFileExists(fileName))
				return;

			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
				FileAttributes fa = fi.Attributes;
				if((fa & System.IO.FileAttributes.ReadOnly)==System.IO.FileAttributes.ReadOnly)
				{
					fa = fa & ~System.IO.FileAttributes.ReadOnly;
					System.IO.File.SetAttributes(fileName,fa);
				}
			}
			catch
			{
			}
		}
		#endregion


		#region GetFileSize

		/// <summary>
		/// 获取指定的文件大小(单位:字节B)
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public long GetFileSize(string fileName)
		{
			// Returns 0 for null, empty, missing or unreadable paths, so a result of 0 cannot be
			// told apart from a genuinely empty file.
			long nSize = 0;
			if(fileName==null)
				return 0;
			else if(fileName.Length<1)
				return 0;
			else
			{
				try
				{
					System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
					if(!fi.Exists)
						return 0;

					nSize = fi.Length;
				}
				catch
				{
					nSize = 0;
				}
				return nSize;
			}
		}
		#endregion


		#endregion 文件和目录


		#region 文本处理

		#region Get1String

		/// <summary>
		/// 获取分割字符前的字符，不包括分割符
		/// </summary>
		/// <param name="value"></param>
		/// <param name="split"></param>
		/// <returns></returns>
		public string Get1String(string value,char split)
		{
			// Returns the text before the first split char, or "" when the char is absent;
			// "abc]def" with ']' gives "abc".
			string ret = value;
			if(value==null)
				return "";
			else if(value.Length<1)
				return "";
			else
			{
				int nPos = value.IndexOf(split);
				if(nPos<0)
					return "";
				else
				{
					ret = value.Substring(0,nPos);
					return ret;
				}
			}
		}
		#endregion


		#region Get2String

		/// <summary>
		/// 获取分割字符后的字符，不包括分割符
		/// </summary>
		/// <param name="value"></param>
		/// <param name="split"></param>
		/// <returns></returns>
		public string Get2String(string value,char split)
		{
			// Returns the text after the first split char, or "" when the char is absent;
			// "abc]def" with ']' gives "def", and "abc]" gives "".
			string ret = value;
			if(value==null)
				return "";
			else if(value.Length<1)
				return "";
			else
			{
				int nPos = value.IndexOf(split);
				if(nPos<0)
					return "";
				else
				{
					ret = value.Substring(nPos+1);
					return ret;
				}
			}
		}
		#endregion

		#endregion 文本处理

		#region 控件操作

		#region AddDomainToCombox

		/// <summary>
		/// 批量加入专业到指定的combobox
		/// </summary>
		/// <param name="domians"></param>
		/// <param name="cbx"></param>
		public void AddDomainsToCombox(Domain[] domians,ComboBox cbx,bool bClear)
		{
			if(domians==null || cbx==null)
				return;

			// An empty array returns before the clear, so the existing items stay even when bClear
			// is true.
			if(domians.Length<1)
				return;

			// The items are domain objects shown through their "name" member, so GetSelectDomainId
			// can cast SelectedItem back to Domain.
			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);
		}
		#endregion


		#region SelectDomainItemById

		/// <summary>
		/// 根据指定的专业ID定位组合框选中项
		/// </summary>
		/// <param name="cbx"></param>
		/// <param name="id"></param>
		public void SelectDomainItemById(ComboBox cbx,int id)
		{
			if(cbx.Items.Count>0)
			{
				Domain lan = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						lan = (Domain)cbx.Items[i];
					}
					catch
					{
					}

					if(lan==null)
						return;

					if(lan.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
		#endregion


		#region GetSelectDomainId

		/// <summary>
		/// 获取组合框中被选中的专业ID
		/// </summary>
		/// <param name="cbx"></param>
		/// <returns></returns>
		public int GetSelectDomainId(ComboBox cbx)
		{
			// Returns -1 when the combo is empty, nothing is selected or the selected item is not
			// a Domain.
			int ret = -1;
			if(cbx.Items.Count>0)
			{
				Domain lan = null;
				try
				{
					lan = (Domain)cbx.SelectedItem;
				}
				catch
				{
				}

				if(lan!=null)
				{
					ret = lan.id;
				}
			}
			return ret;
		}
		#endregion


		#region AddLanguagesToComboBox

		/// <summary>
		/// 向指定组合框依次加入语言列表
		/// </summary>
		/// <param name="lans"></param>
		/// <param name="cbx"></param>
		public void AddLanguagesToComboBox(Language[] lans,ComboBox cbx,bool bClear)
		{
			if(lans==null || cbx==null)
				return;

			// As with domains, an empty array leaves the combo untouched regardless of bClear.
			if(lans.Length<1)
				return;

			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);
		}


		/// <summary>
		/// Adds a single language, used when the database fixes the language direction; a null
		/// language leaves the combo unchanged.
		/// </summary>
		public void AddLanguageToComboBox(Language lan,ComboBox cbx,bool bClear)
		{
			if(lan==null || cbx==null)
				return;

			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.Add(lan);
		}
		#endregion


		#region SelectLanguageItemByLanId

		/// <summary>
		/// 根据指定的语言ID定位组合框选中项
		/// </summary>
		/// <param name="cbx"></param>
		/// <param name="lanId"></param>
		public void SelectLanguageItemByLanId(ComboBox cbx,int lanId)
		{
			if(cbx.Items.Count>0)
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

					if(lan==null)
						return;

					if(lan.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
		#endregion


		#region GetSelectLanId

		/// <summary>
		/// 获取组合框中被选中的语言ID
		/// </summary>
		/// <param name="cbx"></param>
		/// <returns></returns>
		public int GetSelectLanId(ComboBox cbx)
		{
			// Returns -1 when the combo is empty, nothing is selected or the selected item is not
			// a Language; Start treats values below 1 as no choice.
			int ret = -1;
			if(cbx.Items.Count>0)
			{
				Language lan = null;
				try
				{
					lan = (Language)cbx.SelectedItem;
				}
				catch
				{
				}

				if(lan!=null)
				{
					ret = lan.id;
				}
			}
			return ret;
		}
		#endregion

		#endregion 控件操作

		#region 事件处理

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The column boxes accept one character each, so the UI allows columns 1 to 9; a
		/// non-numeric entry in any of the three boxes aborts before the file is read.
		/// </summary>
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			int nameColIndex = 1;
			int meaningColIndex = 2;
			int remarkColIndex = 3;
			try
			{
				nameColIndex = int.Parse(edtNameColIndex.Text.Trim());
				meaningColIndex = int.Parse(edtMeaningColIndex.Text.Trim());
				remarkColIndex = int.Parse(edtRemarkColIndex.Text.Trim());
			}
			catch
			{
				MessageBox.Show("列号必须是数字！请检查。","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(nameColIndex<1 || meaningColIndex<1 || remarkColIndex<1)
			{
				MessageBox.Show("列号不能小于1！请检查。","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The list shows at most 100 entries, but the record label is counted below from a
				// second, full-sheet parse without remarks.
				Words = GetWordsFromExcelFile(FileName,cbxWorkSheet.SelectedItem.ToString(),
					nameColIndex,meaningColIndex,remarkColIndex,GetMultiSplitChar(),100);
				// Refresh repaints before the list is filled, since the synchronous work above
				// blocks the message loop.
				this.Refresh();
				AddWordsToListView(Words,lvWords,100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			int nRecordCount = GetWordsFromExcelFile(FileName,cbxWorkSheet.SelectedItem.ToString(),
				nameColIndex,meaningColIndex,GetMultiSplitChar(),-1).Length;
			SetRecordLabel(nRecordCount);
			this.Refresh();
		}

		/// <summary>
		/// Checks run in order: column numbers, a non-empty full parse, both languages, the domain,
		/// then the optional sub-domain. Each failed check returns before anything is imported. The
		/// words are tagged with the sub-domain and acronym flag only after every check passes.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			int nameColIndex = 1;
			int meaningColIndex = 2;
			int remarkColIndex = 3;
			try
			{
				nameColIndex = int.Parse(edtNameColIndex.Text.Trim());
				meaningColIndex = int.Parse(edtMeaningColIndex.Text.Trim());
				remarkColIndex = int.Parse(edtRemarkColIndex.Text.Trim());
			}
			catch
			{
				MessageBox.Show("列号必须是数字！请检查。","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(nameColIndex<1 || meaningColIndex<1 || remarkColIndex<1)
			{
				MessageBox.Show("列号不能小于1！请检查。","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			// Parses the whole sheet with top -1, replacing the preview words in Words.
			Words = GetWordsFromExcelFile(FileName,cbxWorkSheet.SelectedItem.ToString(),
				nameColIndex,meaningColIndex,remarkColIndex,GetMultiSplitChar(),-1);
			if(Words.Length<1)
			{
				MessageBox.Show("没有数据可以导入！","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			this.SourceLan = this.GetSelectLanId(cbxSourceLan);
			this.TargetLan = this.GetSelectLanId(cbxTargetLan);
			if(SourceLan<1 || TargetLan<1)
			{
				MessageBox.Show("必须正确指定语言方向！","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			this.Domain = this.GetSelectDomainId(cbxDomain);
			if(Domain<1)
			{
				MessageBox.Show("必须指定一个专业！","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			string strSubDomain = edtSubDomain.Text.Trim();
			if(strSubDomain.Length>0)
			{
				// A false result from CheckSubDomain stops the import here without a message box
				// in this method.
				if(!Share.CheckSubDomain(strSubDomain,true))
				{
					return;
				}
				Share.SetWordsSubDomain(Words,strSubDomain);
			}

			// 是否导成为缩略语
			if(chbxSaveAsAcronym.Checked)
			{
				// Applies the value 1 through SetWordsExint to every word when the acronym box is
				// checked.
				Share.SetWordsExint(Words,1);
			}

			ImportWordsToDB(Words,DB,Domain);
		}

		/// <summary>
		/// Requires ExcelObj, FileName and DB to be set before the form is shown; ExcelObj is
		/// dereferenced at once and DB is read in InitLanguageAndDomain.
		/// </summary>
		private void frmBatchImportWordForText_Load(object sender, System.EventArgs e)
		{
			// 首先更新表单
			this.Refresh();

			// 得到EXCEL文件中含有的表单名
			string[] sheetNames = ExcelObj.GetWorkSheetNames();
			this.Refresh();
			// ExcelObj is disposed and nulled once the sheet names are read, so the Closed handler
			// skips it; later reads go through the static ExcelHelper methods by FileName.
			ExcelObj.Dispose();
			ExcelObj = null;
			
			// 将表单名填充到组合框中
			cbxWorkSheet.Items.Clear();
			cbxWorkSheet.Items.AddRange(sheetNames);
			// Selecting the first sheet makes cbxWorkSheet.SelectedItem non-null for the preview
			// below and for later Preview and Start clicks.
			cbxWorkSheet.SelectedIndex = 0;
			this.Refresh();

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.Refresh();

				// The initial preview uses the default columns 1, 2 and 3, matching the defaults
				// in the column text boxes.
				Words = GetWordsFromExcelFile(FileName,cbxWorkSheet.SelectedItem.ToString(),
					1,2,3,GetMultiSplitChar(),100);
				this.Refresh();
				AddWordsToListView(Words,lvWords,100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			this.Refresh();
			// Unlike Preview, the initial label shows the raw row count reported for the sheet,
			// not the number of parsed entries.
			int nRecordCount = ExcelHelper.ReadExceRecordCount(FileName,cbxWorkSheet.SelectedItem.ToString());
			SetRecordLabel(nRecordCount);

			InitLanguageAndDomain();
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Enables clearing only while the preview list has rows.
			this.pmiClearPreviewData.Enabled = lvWords.Items.Count>0;
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Clears only the displayed rows; Words and the record label keep their values.
			lvWords.Items.Clear();
		}

		private void gbxFileOptions_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void frmBatchImportWordForExcel_Closed(object sender, System.EventArgs e)
		{
			// Disposes ExcelObj only if Load did not already dispose and null it.
			if(ExcelObj!=null)
			{
				ExcelObj.Dispose();	
			}
		}
		#endregion
	}
}
