/*
 * Turns spreadsheet rows into word records and hands them to a progress dialog that writes them to
 * a dictionary database. The caller sets FileName, ExcelObj and DB before showing the form. Load
 * reads the sheet names through ExcelObj, releases it, and fills the preview from columns 1, 2 and
 * 3. Preview and Start both reread the file from the column numbers typed by the user. Each row
 * goes through GetWordsFromExcelFile and then GetWordsFromMeaningString, which splits a meaning
 * cell into one Word per meaning. Start checks languages and domain, tags the words, and passes
 * Words and the language and domain fields to frmBatchImportProgress, whose finish, cancel or
 * error events are re-raised as ImportFinished.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Data;


namespace WelraNor.DictManager
{
	/// <summary>
	/// Summary description for frmBatchImportWordForExcel.
	/// </summary>
	public class frmBatchImportWordForExcel : System.Windows.Forms.Form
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
		private System.Windows.Forms.TextBox edtRemarkColIndex;
		private System.Windows.Forms.Label lblRemarkColIndex;
		private System.Windows.Forms.Label lblRemarkColIndex2;
		private System.Windows.Forms.ColumnHeader colRemark;
		private System.Windows.Forms.CheckBox chbxSaveAsAcronym;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Words holds the most recent read, so Preview, Start and Load each overwrite it, and
		/// ImportWordsToDB passes this field to the progress form. SourceLan, TargetLan and Domain
		/// are filled from the combo boxes by btnOk_Click just before the import. Their values at
		/// load time only choose the single language shown when the database already has a fixed
		/// language.
		/// </summary>
		public model.Word[] Words = new model.Word[0];
		public model.Database DB = null;
		public ExcelHelper ExcelObj = null;
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;
		/// <summary>
		/// Path of the spreadsheet; every read fails quietly and returns no words when IsFileExists
		/// rejects it.
		/// </summary>
		public string FileName = "";

		public delegate void ImportHandle(object sender, System.EventArgs e);
		/// <summary>
		/// Backing delegate for the hand-written ImportFinished accessors; DoImportFinishedHandle
		/// invokes it with this form as sender.
		/// </summary>
		private ImportHandle importFinishedHandler = null;
		public event ImportHandle ImportFinished
		{
			add
			{
				importFinishedHandler += value;
			}
			remove
			{
				importFinishedHandler -= value;
			}
		}

		public frmBatchImportWordForExcel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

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
			this.edtMeaningColIndex = new System.Windows.Forms.TextBox();
			this.lblMeaningColIndex = new System.Windows.Forms.Label();
			this.edtNameColIndex = new System.Windows.Forms.TextBox();
			this.lblNameColIndex = new System.Windows.Forms.Label();
			this.cbxWorkSheet = new System.Windows.Forms.ComboBox();
			this.lblWorkSheet = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.edtRemarkColIndex = new System.Windows.Forms.TextBox();
			this.lblRemarkColIndex = new System.Windows.Forms.Label();
			this.lblRemarkColIndex2 = new System.Windows.Forms.Label();
			this.colRemark = new System.Windows.Forms.ColumnHeader();
			this.chbxSaveAsAcronym = new System.Windows.Forms.CheckBox();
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
			this.lblDoWithRecord.Location = new System.Drawing.Point(142, 328);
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
			this.gbxExportAs.Location = new System.Drawing.Point(23, 360);
			this.gbxExportAs.Name = "gbxExportAs";
			this.gbxExportAs.Size = new System.Drawing.Size(493, 123);
			this.gbxExportAs.TabIndex = 25;
			this.gbxExportAs.TabStop = false;
			this.gbxExportAs.Text = "导成为";
			// 
			// edtSubDomain
			// 
			this.edtSubDomain.Location = new System.Drawing.Point(72, 87);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(152, 21);
			this.edtSubDomain.TabIndex = 26;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(25, 90);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 25;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(246, 61);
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
			this.lblSourceLan.Location = new System.Drawing.Point(29, 27);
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
			this.lblDomain.Location = new System.Drawing.Point(40, 58);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(29, 17);
			this.lblDomain.TabIndex = 14;
			this.lblDomain.Text = "专业";
			this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnPreView
			// 
			this.btnPreView.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPreView.Location = new System.Drawing.Point(232, 328);
			this.btnPreView.Name = "btnPreView";
			this.btnPreView.Size = new System.Drawing.Size(74, 23);
			this.btnPreView.TabIndex = 24;
			this.btnPreView.Text = "预览";
			this.btnPreView.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// lblRecord
			// 
			this.lblRecord.AutoSize = true;
			this.lblRecord.Location = new System.Drawing.Point(27, 328);
			this.lblRecord.Name = "lblRecord";
			this.lblRecord.Size = new System.Drawing.Size(72, 17);
			this.lblRecord.TabIndex = 23;
			this.lblRecord.Text = "共有0条记录";
			this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbxDataView
			// 
			this.gbxDataView.Controls.Add(this.lvWords);
			this.gbxDataView.Location = new System.Drawing.Point(20, 120);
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
			this.gbxFileOptions.Size = new System.Drawing.Size(497, 103);
			this.gbxFileOptions.TabIndex = 0;
			this.gbxFileOptions.TabStop = false;
			this.gbxFileOptions.Text = "文件选项";
			this.gbxFileOptions.Enter += new System.EventHandler(this.gbxFileOptions_Enter);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.edtMultiMeaningSplitChar);
			this.panel1.Controls.Add(this.lblMultiMeaningSplitChar);
			this.panel1.Location = new System.Drawing.Point(328, 50);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(150, 24);
			this.panel1.TabIndex = 56;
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
			this.lblMultiMeaningSplitChar.Location = new System.Drawing.Point(19, 6);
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
			this.lblMeaningColIndex.Location = new System.Drawing.Point(188, 55);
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
			this.lblNameColIndex.Location = new System.Drawing.Point(27, 54);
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
			this.lblWorkSheet.Location = new System.Drawing.Point(28, 27);
			this.lblWorkSheet.Name = "lblWorkSheet";
			this.lblWorkSheet.Size = new System.Drawing.Size(79, 17);
			this.lblWorkSheet.TabIndex = 22;
			this.lblWorkSheet.Text = "选择工作表单";
			this.lblWorkSheet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(438, 328);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(334, 328);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(74, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "开始";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// edtRemarkColIndex
			// 
			this.edtRemarkColIndex.Location = new System.Drawing.Point(112, 76);
			this.edtRemarkColIndex.MaxLength = 1;
			this.edtRemarkColIndex.Name = "edtRemarkColIndex";
			this.edtRemarkColIndex.Size = new System.Drawing.Size(47, 21);
			this.edtRemarkColIndex.TabIndex = 58;
			this.edtRemarkColIndex.Text = "3";
			// 
			// lblRemarkColIndex
			// 
			this.lblRemarkColIndex.AutoSize = true;
			this.lblRemarkColIndex.Location = new System.Drawing.Point(27, 79);
			this.lblRemarkColIndex.Name = "lblRemarkColIndex";
			this.lblRemarkColIndex.Size = new System.Drawing.Size(79, 17);
			this.lblRemarkColIndex.TabIndex = 57;
			this.lblRemarkColIndex.Text = "备注所在列号";
			this.lblRemarkColIndex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblRemarkColIndex2
			// 
			this.lblRemarkColIndex2.AutoSize = true;
			this.lblRemarkColIndex2.Location = new System.Drawing.Point(168, 81);
			this.lblRemarkColIndex2.Name = "lblRemarkColIndex2";
			this.lblRemarkColIndex2.Size = new System.Drawing.Size(178, 17);
			this.lblRemarkColIndex2.TabIndex = 59;
			this.lblRemarkColIndex2.Text = "(如果是缩略语可为缩略语全称)";
			this.lblRemarkColIndex2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// colRemark
			// 
			this.colRemark.Text = "备注(缩略语)";
			this.colRemark.Width = 150;
			// 
			// chbxSaveAsAcronym
			// 
			this.chbxSaveAsAcronym.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.chbxSaveAsAcronym.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chbxSaveAsAcronym.Location = new System.Drawing.Point(249, 89);
			this.chbxSaveAsAcronym.Name = "chbxSaveAsAcronym";
			this.chbxSaveAsAcronym.Size = new System.Drawing.Size(211, 24);
			this.chbxSaveAsAcronym.TabIndex = 27;
			this.chbxSaveAsAcronym.Text = "导入为缩略语(定义为缩略语)";
			// 
			// frmBatchImportWordForExcel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(538, 496);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportWordForExcel";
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


		/// <summary>
		/// Returns 0 only when both language ids are at most 2, otherwise 1; for example SourceLan
		/// 1 and TargetLan 3 gives 1.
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
		/// The textbox allows one character, so the text length is 0 or 1. An empty box gives char
		/// 0, which GetWordsFromMeaningString treats as no splitting.
		/// </summary>
		private char GetMultiSplitChar()
		{
			char ch = (char)0;
			if (this.edtMultiMeaningSplitChar.Text.Length == 1)
			{
				ch = this.edtMultiMeaningSplitChar.Text[0] ;
			}
			return ch;
		}

		/// <summary>
		/// Column numbers are 1-based and are turned into 0-based DataTable indexes. A row or
		/// column the table lacks makes the indexer throw, the catch turns that into an empty
		/// string, and such rows are skipped. This overload reads no remark column, and
		/// btnPreview_Click uses it only to count words.
		/// </summary>
		private model.Word[] GetWordsFromExcelFile(string fileName, string sheetName, int nameColIndex, int meaningColIndex, char multiSplitChar, int top)
		{
			if (!this.IsFileExists(fileName)) return new model.Word[0];

			//读取文件中记录数
			int iRecordCount = ExcelHelper.ReadExceRecordCount(fileName, sheetName);
			if (iRecordCount < 1) return new model.Word[0];
			
			//读取文件到DataSet
			DataSet ds = ExcelHelper.ReadExceToDataSet(fileName, sheetName, top);
			if (ds == null) return new model.Word[0];

			//开始读取文件
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			model.Word[] words = null;
			string strName, strMeaning;

			for (int i = 0; i <= iRecordCount; i++)
			{
				try
				{
					strName = ds.Tables[0].Rows[i][nameColIndex - 1].ToString();
				}
				catch
				{
					strName = "";
				}

				try
				{
					strMeaning = ds.Tables[0].Rows[i][meaningColIndex - 1].ToString();
				}
				catch
				{
					strMeaning = "";
				}

				// Rows with an empty name or meaning add nothing. A row with several meanings adds
				// several words, so the result can be longer than the row count.
				if (strName.Length < 1 || strMeaning.Length < 1) continue;
				words = this.GetWordsFromMeaningString(strName, strMeaning, multiSplitChar);
				if (words.Length < 1) continue;
				arrayList.AddRange(words);
			}

			//返回WORD
			model.Word[] result = new model.Word[arrayList.Count];
			for (int i = 0; i < arrayList.Count; i++)
			{
				result[i] = (model.Word)arrayList[i];
			}
			return result;
		}

		//从解释获得其中所有单词(如果有多义,则进行拆分)
		private model.Word[] GetWordsFromMeaningString(string name, string meaning, char multiSplitChar)
		{
			// Builds the words for one row: one word when no separator is given, otherwise one
			// word per non-empty piece of the meaning.
			if (name == null || meaning == null) return new model.Word[0];
			name = name.Trim();
			meaning = meaning.Trim();
			if (name.Length < 1 || meaning.Length < 1) return new model.Word[0];

			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			model.Word word = null;
			string[] ss;
			string meaning_temp;
			
			//初始化词库,赋值
			if (multiSplitChar == (char)0)
			{
				//不是多义词,直接增加进去
				if (meaning.IndexOf(']') > 0) meaning = this.Get2String(meaning, ']');
				if (meaning.Length > 0)
				{
					word = new model.Word();
					word.Name = name;
					word.Meaning = meaning;
					arrayList.Add(word);
				}
			}
			else
			{
				//是多义词,先进行拆分再增加进去
				ss = meaning.Split(multiSplitChar) ;
				meaning_temp = "";
				if (ss.Length > 0)
				{
					for (int j = 0; j < ss.Length; j++)
					{
						meaning_temp = ss[j].Trim() ;
						if (meaning_temp.Length < 1) continue;

						if (meaning_temp.IndexOf(']') > 0) meaning_temp = this.Get2String(meaning_temp, ']');
						if (meaning_temp.Length > 0)
						{
							word = new model.Word();
							word.Name = name;
							word.Meaning = meaning_temp;
							arrayList.Add(word);											
						}
					}
				}
			}

			//返回
			model.Word[] words = new model.Word[arrayList.Count];
			for (int i = 0; i < arrayList.Count; i++)
			{
				words[i] = (model.Word)arrayList[i];
			}
			return words;
		}

		/// <summary>
		/// Same walk as the overload above, but it also reads a remark column and passes it on. The
		/// remark is read only after name and meaning are known to be non-empty, and a missing
		/// remark column gives an empty remark instead of dropping the row.
		/// </summary>
		private model.Word[] GetWordsFromExcelFile(string fileName, string sheetName, int nameColIndex, int meaningColIndex, int remarkColIndex, char multiSplitChar, int top)
		{
			if (!this.IsFileExists(fileName)) return new model.Word[0];

			//读取文件中记录数
			int iRecordCount = ExcelHelper.ReadExceRecordCount(fileName, sheetName);
			if (iRecordCount < 1) return new model.Word[0];
			
			//读取文件到DataSet
			DataSet ds = ExcelHelper.ReadExceToDataSet(fileName, sheetName, top);
			if (ds == null) return new model.Word[0];

			//开始读取文件
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			model.Word[] words = null;
			string strName, strMeaning, strRemark;

			for (int i = 0; i <= iRecordCount; i++)
			{
				try
				{
					strName = ds.Tables[0].Rows[i][nameColIndex - 1].ToString();
				}
				catch
				{
					strName = "";
				}

				try
				{
					strMeaning = ds.Tables[0].Rows[i][meaningColIndex - 1].ToString();
				}
				catch
				{
					strMeaning = "";
				}

				if (strName.Length < 1 || strMeaning.Length < 1) continue;

				try
				{
					strRemark = ds.Tables[0].Rows[i][remarkColIndex - 1].ToString();
				}
				catch
				{
					strRemark = "";
				}

				words = this.GetWordsFromMeaningString(strName, strMeaning, multiSplitChar,strRemark);
				if (words.Length < 1) continue;
				arrayList.AddRange(words);
			}

			//返回WORD
			model.Word[] result = new model.Word[arrayList.Count];
			for (int i = 0; i < arrayList.Count; i++)
			{
				result[i] = (model.Word)arrayList[i];
			}
			return result;
		}

		//从解释获得其中所有单词(如果有多义,则进行拆分)
		private model.Word[] GetWordsFromMeaningString(string name, string meaning, char multiSplitChar, string remark)
		{
			if (name == null || meaning == null) return new model.Word[0];
			name = name.Trim();
			meaning = meaning.Trim();
			if (name.Length < 1 || meaning.Length < 1) return new model.Word[0];

			if (remark == null) remark = "";
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			model.Word word = null;
			string[] ss;
			string meaning_temp;
			
			//初始化词库,赋值
			if (multiSplitChar == (char)0)
			{
				//不是多义词,直接增加进去
				if (meaning.IndexOf(']') > 0) meaning = this.Get2String(meaning, ']');
				if (meaning.Length > 0)
				{
					word = new model.Word();
					word.Name = name;
					word.Meaning = meaning;
					arrayList.Add(word);
				}
			}
			else
			{
				//是多义词,先进行拆分再增加进去
				ss = meaning.Split(multiSplitChar) ;
				meaning_temp = "";
				if (ss.Length > 0)
				{
					for (int j = 0; j < ss.Length; j++)
					{
						meaning_temp = ss[j].Trim() ;
						if (meaning_temp.Length < 1) continue;

						if (meaning_temp.IndexOf(']') > 0) meaning_temp = this.Get2String(meaning_temp, ']');
						if (meaning_temp.Length > 0)
						{
							word = new model.Word();
							word.Name = name;
							word.Meaning = meaning_temp;
							arrayList.Add(word);											
						}
					}
				}
			}

			//返回
			model.Word[] words = new model.Word[arrayList.Count];
			for (int i = 0; i < arrayList.Count; i++)
			{
				words[i] = (model.Word)arrayList[i];
				words[i].Remark = remark;//支持备注
			}
			return words;
		}

		/// <summary>
		/// Numbers the rows from 1, shows name, meaning and remark, and keeps each Word in the
		/// item's Tag. It stops once index top-1 is reached, so top 100 shows at most 100 items; a
		/// top of 0 or less still shows the first word. When Remark is null, the trailing empty
		/// subitem falls under the remark column.
		/// </summary>
		public void AddWordsToListView(model.Word[] words, ListView lv, int top)
		{
			// The list is cleared before the null check, so a null word array leaves an empty
			// preview.
			lv.Items.Clear();
			if (words == null || lv == null) return;

			model.Word word = null;
			ListViewItem lvItem = null;
			for (int i = 0; i < words.Length; i++)
			{
				word = words[i];
				lvItem = lv.Items.Add((i + 1).ToString());
				lvItem.Tag = word;
				lvItem.SubItems.Add(word.Name); 
				lvItem.SubItems.Add(word.Meaning);
				if (word.Remark != null) lvItem.SubItems.Add(word.Remark);
				lvItem.SubItems.Add("");  
				if (i >= top -1) return;
			}
		}

		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// The label is visible only when the count is greater than 0, so a count of 0
			// hides it.
			lblRecord.Visible = (count > 0);
		}

		//导入数据库
		private void ImportWordsToDB(model.Word[] words, model.Database db, int domain)
		{
			// The progress dialog reads the form's fields Words, DB, SourceLan, TargetLan and
			// Domain, not the method's parameters. btnOk_Click must therefore update those fields
			// before calling this. ShowDialog blocks until the progress form closes.
			frmBatchImportProgress frmImportProgress = new frmBatchImportProgress();
			frmImportProgress.SetWords(this.Words);
			frmImportProgress.SetDB(this.DB);
			frmImportProgress.SourceLan = this.SourceLan;
			frmImportProgress.TargetLan = this.TargetLan;
			frmImportProgress.Domain = this.Domain;
			frmImportProgress.ImportFinished +=new frmBatchImportProgress.ImportHandle(this.DoImportFinished );
			frmImportProgress.ImportCanceled +=new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frmImportProgress.ErrorHandle +=new frmBatchImportProgress.ImportHandle (this.DoImportErrorHandle);
			frmImportProgress.ShowDialog();
			frmImportProgress.Dispose();
			return;
		}

		/// <summary>
		/// Fills the language and domain combo boxes without selecting anything. If nothing is
		/// chosen, GetSelectLanId and GetSelectDomainId return -1 and btnOk_Click refuses the
		/// import.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			//选择语言
			model.Language[] lans = Global.Languages;
			model.Domain[] domains = Global.Domains;
			model.Language lan1 = Global.GetLanguageById(this.SourceLan);
			model.Language lan2 = Global.GetLanguageById(this.TargetLan);
			model.Domain domain = Global.GetDomainById(this.Domain);

			// A database with no fixed source language offers every language. Otherwise only the
			// language whose id equals the SourceLan field is offered; if that lookup returns
			// null, AddLanguageToComboBox adds nothing. The target language follows the same rule.
			if (DB.SourceLanguage < 1)
			{
				this.AddLanguagesToComboBox(lans, this.cbxSourceLan, true);
			}
			else
			{
				this.AddLanguageToComboBox(lan1, this.cbxSourceLan, true);
			}

			if (DB.TargetLanguage < 1)
			{
				this.AddLanguagesToComboBox(lans, this.cbxTargetLan, true);
			}
			else
			{
				this.AddLanguageToComboBox(lan2, this.cbxTargetLan, true);
			}

			this.AddDomainsToCombox(domains, this.cbxDomain, true);
		}

		/// <summary>
		/// Finished, error and cancel all raise ImportFinished; only finished and error also show a
		/// message box.
		/// </summary>
		private void DoImportFinished(object sender, System.EventArgs e)
		{
			this.DoImportFinishedHandle();
			MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
		}

		private void DoImportErrorHandle(object sender, System.EventArgs e)
		{
			this.DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void DoImportCanceled(object sender, System.EventArgs e)
		{
			this.DoImportFinishedHandle();
			return;
		}

		private void DoImportFinishedHandle()
		{
			if (importFinishedHandler != null)
			{
				importFinishedHandler(this, System.EventArgs.Empty);
			}
		}

		#region 一些公共函数
		/// <summary>
		/// Returns false for null, empty or any path whose check throws, so callers need no
		/// try/catch.
		/// </summary>
		public bool IsFileExists(string fileName)
		{
			bool bFileExist = false;
			if (fileName == null) return false;
			if (fileName.Length < 1) return false;

			try
			{
				bFileExist = System.IO.File.Exists(fileName);
			}
			catch
			{
				bFileExist = false;
			}
			return bFileExist;
		}

		public void SetFileCanWrite(string fileName)
		{
			if (! IsFileExists(fileName)) return;
			try
			{
				FileInfo file = new FileInfo(fileName);
				FileAttributes attribute = file.Attributes;
				// XOR is applied only after confirming ReadOnly is set, so it clears that flag and
				// keeps the other attributes. Any failure is swallowed.
				if ((attribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					attribute = attribute ^ FileAttributes.ReadOnly;
					System.IO.File.SetAttributes(fileName, attribute);
				}
			}
			catch
			{
			}
			return;
		}

		/// <summary>
		/// Returns 0 for null, empty, missing or unreadable files, so 0 cannot tell an empty file
		/// from a missing one.
		/// </summary>
		public long GetFileSize(string fileName)
		{
			//取得文件大小
			long size = 0;
			if (fileName == null) return 0;
			if (fileName.Length < 1) return 0;

			try
			{
				System.IO.FileInfo fi = new FileInfo(fileName);
				if (! fi.Exists) return 0;
				size = fi.Length;
			}
			catch
			{
				size = 0;
			}
			return size;
		}

		/// <summary>
		/// Returns the text before the first separator, e.g. "ab]cd" with ']' gives "ab". It
		/// returns an empty string, not the input, when the separator is absent.
		/// </summary>
		public string Get1String(string value, char split)
		{
			string str = value;
			if (value == null) return "";
			if (value.Length < 1) return "";

			int iPos = value.IndexOf(split);
			if (iPos < 0) return "";

			str = value.Substring(0, iPos);
			return str;
		}


		/// <summary>
		/// Returns the text after the first separator, e.g. "ab]cd" with ']' gives "cd". A trailing
		/// separator or a missing one both give an empty string.
		/// </summary>
		public string Get2String(string value, char split)
		{
			string str = value;
			if (value == null) return "";
			if (value.Length < 1) return "";

			int iPos = value.IndexOf(split);
			if (iPos < 0) return "";

			str = value.Substring( iPos + 1);
			return str;
		}

		public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx, bool bClear)
		{			
			if (domians == null || cbx == null) return;
			if (domians.Length < 1) return;
			// DisplayMember "name" makes the combo show that member of each Domain object while
			// the item stays the object, which GetSelectDomainId casts back.
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();	
			}
			cbx.Items.AddRange(domians);			
		}

		/// <summary>
		/// Selects the first item whose id matches and stops walking at a null item. If no item
		/// matches, the current selection is left unchanged.
		/// </summary>
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count > 0)
			{
				model.Domain domain = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try
					{
						domain = (model.Domain)cbx.Items[i] ; //有可能会出错
					}
					catch
					{					
					}
					if (domain == null) return;

					if (domain.id == id)
					{
						cbx.SelectedIndex = i;
						break;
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
			int iId = -1;
			if (cbx.Items.Count > 0)
			{
				model.Domain domain = null;
				try
				{
					domain = (model.Domain)cbx.SelectedItem ; //有可能会出错
				}
				catch
				{					
				}
				if (domain != null)
				{
					iId = domain.id;
				}
			}
			return iId;
		}

		public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx, bool bClear)
		{
			if (lans == null || cbx == null) return;
			if (lans.Length < 1) return;

			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();	
			}
			cbx.Items.AddRange(lans);			
		}

		public void AddLanguageToComboBox(model.Language lan, ComboBox cbx, bool bClear)
		{
			if (lan == null || cbx == null) return;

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
				model.Language lan = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try
					{
						lan = (model.Language)cbx.Items[i]; //有可能会出错
					}
					catch
					{					
					}
					if (lan == null) return;

					if (lan.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 when the list is empty or nothing is selected, which btnOk_Click treats as no
		/// language chosen.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			int iLanId = -1;
			if (cbx.Items.Count > 0)
			{
				model.Language lan = null;
				try
				{
					lan = (model.Language)cbx.SelectedItem; //有可能会出错
				}
				catch
				{					
				}
				if (lan != null)
				{
					iLanId = lan.id;
				}
			}
			return iLanId;
		}

		#endregion

		#region 界面事件
		//取消
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		//预览
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			//检查参数

			int nameColIndex = 1;
			int meaningColIndex = 2;
			int remarkColIndex = 3;

			try
			{
				// The column boxes allow one character, so valid column numbers are 1 to 9. Any
				// non-digit fails the parse and ends the preview with a message.
				nameColIndex = int.Parse (this.edtNameColIndex.Text.Trim());
				meaningColIndex = int.Parse (this.edtMeaningColIndex.Text.Trim());
				remarkColIndex = int.Parse (this.edtRemarkColIndex.Text.Trim()) ;
			}
			catch
			{
				MessageBox.Show("列号必须是数字！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (nameColIndex < 1 || meaningColIndex < 1 || remarkColIndex < 1)
			{
				MessageBox.Show("列号不能小于1！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The preview reads with the remark column and a top of 100, and the list shows at
				// most 100 words.
				this.Words = this.GetWordsFromExcelFile (this.FileName, this.cbxWorkSheet.SelectedItem.ToString(), nameColIndex, meaningColIndex, remarkColIndex , this.GetMultiSplitChar() , 100);
				this.Refresh();
				this.AddWordsToListView(this.Words, this.lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
	
			// The total shown is the number of words, not rows, from a second read with top -1 and
			// no remark column. Multi-meaning rows therefore count once per meaning.
			int iCount = this.GetWordsFromExcelFile(this.FileName, this.cbxWorkSheet.SelectedItem.ToString(), nameColIndex, meaningColIndex, this.GetMultiSplitChar() , -1).Length;
			this.SetRecordLabel(iCount);
			this.Refresh();
		}

		//开始导入
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			//检查参数
			int nameColIndex = 1;
			int meaningColIndex = 2;
			int remarkColIndex = 3;

			try
			{
				nameColIndex = int.Parse (this.edtNameColIndex.Text.Trim());
				meaningColIndex = int.Parse (this.edtMeaningColIndex.Text.Trim());
				remarkColIndex = int.Parse (this.edtRemarkColIndex.Text.Trim()) ;
			}
			catch
			{
				MessageBox.Show("列号必须是数字！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (nameColIndex < 1 || meaningColIndex < 1 || remarkColIndex < 1)
			{
				MessageBox.Show("列号不能小于1！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			//检查词数据:将所有词取出来
			this.Words = this.GetWordsFromExcelFile(this.FileName, this.cbxWorkSheet.SelectedItem.ToString(), nameColIndex, meaningColIndex, remarkColIndex , this.GetMultiSplitChar() , -1);
			if (this.Words.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			//检查语言
			this.SourceLan = this.GetSelectLanId(this.cbxSourceLan);
			this.TargetLan = this.GetSelectLanId(this.cbxTargetLan);
			if (this.SourceLan < 1 || this.TargetLan < 1)
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			//检查专业
			this.Domain = this.GetSelectDomainId(this.cbxDomain);
			if (this.Domain < 1)
			{
				MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// 因升级支持词条子专业对词条进行管理,批量导入有子专业功能
			string strSubDomain = this.edtSubDomain.Text.Trim();
			if (strSubDomain.Length > 0)
			{
				// When Share.CheckSubDomain returns false the import stops. Otherwise every word
				// is tagged with the subdomain before the import.
				if ( ! Share.CheckSubDomain(strSubDomain,true ))
				{
					return;
				}
				Share.SetWordsSubDomain(this.Words,strSubDomain);
			}

			// 增加缩略语导入功能
			if (this.chbxSaveAsAcronym.Checked) 
			{
				// The acronym flag is stamped on Words before ImportWordsToDB, because the
				// progress form receives this same array.
				Share.SetWordsExint(this.Words,1);
			}


			//开始导入
			this.ImportWordsToDB(this.Words, this.DB, this.Domain);
		}

		//窗体初始化
		private void frmBatchImportWordForText_Load(object sender, System.EventArgs e)
		{
			//读取工作簿名称,添加到下拉框中
			this.Refresh();
			// ExcelObj must be set by the caller. It is used only to list sheet names, then
			// disposed and set to null, so the Closed handler has nothing left to dispose after a
			// normal load. Later reads go through ExcelHelper's static methods by file name.
			string[] names = this.ExcelObj.GetWorkSheetNames();
			this.Refresh();
			this.ExcelObj.Dispose();
			this.ExcelObj = null;

			this.cbxWorkSheet.Items.Clear();
			this.cbxWorkSheet.Items.AddRange(names);
			this.cbxWorkSheet.SelectedIndex = 0;
			this.Refresh();

			//按参数读文件
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.Refresh();
				// The first preview uses fixed columns 1, 2 and 3, matching the textboxes' default
				// text rather than reading them.
				this.Words = this.GetWordsFromExcelFile(this.FileName, this.cbxWorkSheet.SelectedItem.ToString(), 1, 2, 3, this.GetMultiSplitChar() , 100);
				this.Refresh();
				this.AddWordsToListView (this.Words, this.lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			this.Refresh();
			// Unlike btnPreview_Click, the initial label shows the sheet's raw record count, not
			// the number of words produced.
			int iCount = ExcelHelper.ReadExceRecordCount(this.FileName, this.cbxWorkSheet.SelectedItem.ToString());
			this.SetRecordLabel(iCount);

			//初始化语言和专业控件的值
			InitLanguageAndDomain();
		}

		//预览列表(栏位)菜单
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Clearing is offered only when the preview has rows; clearing empties the list but
			// leaves the Words field untouched.
			pmiClearPreviewData.Enabled = (lvWords.Items.Count > 0);
		}

		//清空预览数据
		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			lvWords.Items.Clear();
		}

		private void gbxFileOptions_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void frmBatchImportWordForExcel_Closed(object sender, System.EventArgs e)
		{
			// ExcelObj is still held only if Load did not reach its disposal, so it is released
			// here.
			if (this.ExcelObj != null)
			{
				this.ExcelObj.Dispose();
			}
		}
		#endregion

	}
}
