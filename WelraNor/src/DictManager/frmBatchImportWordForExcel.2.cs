/*
 * Imports dictionary words from an Excel worksheet into a database, with a preview before the
 * import starts. The host sets FileName, DB, ExcelObj and the language fields before showing the
 * form. On load, the form reads the sheet names through ExcelObj and previews the first sheet. The
 * user then picks column numbers, an optional split character, the languages and the domain.
 * Preview and the Start button both turn each usable row into one or more Word objects, and the
 * Start button hands the Words field to a progress dialog. That dialog's finished, error and
 * cancel callbacks all raise this form's ImportFinished event.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO; 
using System.Data;
using System.Data.SqlClient; 
using System.Windows.Forms;
using System.ComponentModel;
using model;

namespace WelraNor.DictManager
{
	public class frmBatchImportWordForExcel : System.Windows.Forms.Form
	{
        /// <summary>
        /// The add and remove accessors are synchronized and only change the private bm delegate,
        /// which DoImportFinishedHandle invokes.
        /// </summary>
        public event ImportHandle ImportFinished
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                bm += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                bm -= value;
            }
        }
        public delegate void ImportHandle(object sender,EventArgs e);

        /// <summary>
        /// Holds the most recent parse result: up to 100 words after Load or Preview, and every
        /// word after the Start button. ImportWordsToDB reads from it.
        /// </summary>
        public Word[] Words = new Word[0];

        /// <summary>
        /// Must be set before the form loads, because InitLanguageAndDomain reads DB.SourceLanguage
        /// and DB.TargetLanguage.
        /// </summary>
        public Database DB = null;

        /// <summary>
        /// Must be set before the form loads. The Load handler uses it once for the sheet names,
        /// disposes it and sets it to null, so the Closed handler only disposes it if Load never
        /// reached that point.
        /// </summary>
        public ExcelHelper  ExcelObj = null; 

        /// <summary>
        /// Before Load, these select the single language entry for a fixed database direction. The
        /// Start button overwrites all three with the combo box selections.
        /// </summary>
        public int SourceLan=0;
        public int TargetLan = 0;
        public int Domain = -1;


        /// <summary>
        /// Path of the workbook, which every read in this form reopens through ExcelHelper.
        /// </summary>
        public string FileName = "";

        /// <summary>
        /// Backing delegate for ImportFinished. Null until someone subscribes.
        /// </summary>
        private ImportHandle bm = null; 

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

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

		/// <summary>
		/// Only builds the controls; the data fields must be set afterwards by the caller.
		/// </summary>
		public frmBatchImportWordForExcel()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改。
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
            this.lblRemarkColIndex2 = new System.Windows.Forms.Label();
            this.edtRemarkColIndex = new System.Windows.Forms.TextBox();
            this.lblRemarkColIndex = new System.Windows.Forms.Label();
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
        /// Returns 0 when both SourceLan and TargetLan are 2 or below, and otherwise 1. For
        /// example, 1 and 2 give 0, while 1 and 3 give 1.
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
        /// Returns '\0' when the split-character box is empty. Its MaxLength of 1 means that
        /// otherwise the single typed character is used. The parsing methods treat '\0' as "do not
        /// split".
        /// </summary>
        private char GetMultiSplitChar()
        {
            char c = '\0';
            if (edtMultiMeaningSplitChar.Text.Length == 1)
            {
                c = edtMultiMeaningSplitChar.Text[0];
            }
            return c;
        }

        /// <summary>
        /// Builds words from the name and meaning columns without a remark. The Preview button uses
        /// this overload only to count all words. Column numbers are 1-based. For example,
        /// nameColIndex 1 reads DataTable column 0.
        /// </summary>
        private Word[] GetWordsFromExcelFile(string fileName, string sheetName, int nameColIndex, int meaningColIndex,char multiSplitChar, int top)
        {
            // A missing file, a zero record count from ExcelHelper or a null DataSet each give an
            // empty array rather than an exception.
            if (!IsFileExists(fileName)) return new Word[0];
            int count = ExcelHelper.ReadExceRecordCount(fileName, sheetName);
            if (count < 1) return new Word[0];
            // top is passed straight to ExcelHelper; the callers use 100 for a preview and -1 for
            // a full read.
            DataSet ds = ExcelHelper.ReadExceToDataSet(fileName, sheetName, top);
            if (ds == null) return new Word[0];

            ArrayList al = new ArrayList();
            Word[] tmpWords = null;
            string name, meaning;
            // The loop runs count + 1 times over the table rows. Any row index beyond the rows the
            // DataSet holds, such as when top limits them, throws inside the try blocks. That row
            // then gets empty strings and is skipped.
            for (int i = 0; i <= count; i++)
            {
                try
                {
                    name = ds.Tables[0].Rows[i][nameColIndex - 1].ToString();
                }
                catch
                {
                    name = "";
                }
                try
                {
                    meaning = ds.Tables[0].Rows[i][meaningColIndex - 1].ToString();
                }
                catch
                {
                    meaning = "";
                }
                // A row is kept only when both cells are non-empty; whitespace-only cells pass
                // here but are dropped after trimming in GetWordsFromMeaningString.
                if (name.Length < 1 || meaning.Length < 1)
                {
                }
                else
                {
                    // One row can yield several words when the meaning is split, so the words are
                    // gathered in an ArrayList and copied to a typed array at the end.
                    tmpWords = GetWordsFromMeaningString(name, meaning, multiSplitChar);
                    if (tmpWords.Length > 0)
                    {
                        al.AddRange(tmpWords);
                    }
                }
            }
            Word[] words = new Word[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                words[i] = (Word)al[i];
            }

            return words;
        }

        /// <summary>
        /// Turns one name and meaning cell pair into Word objects, all sharing the trimmed name.
        /// The result is empty when either value is null or blank after trimming.
        /// </summary>
        private Word[] GetWordsFromMeaningString(string name, string meaning,char multiSplitChar)
        {
            if (name == null || meaning == null) return new Word[0];
            name = name.Trim();
            meaning = meaning.Trim();
            if (name.Length < 1 || meaning.Length < 1) return new Word[0];
            ArrayList al = new ArrayList();
            Word word = null;
            if (multiSplitChar == '\0')
            {
                // A ']' after the first character cuts the meaning to the text after the first
                // ']'. For example, "n.]book" becomes "book". A ']' at index 0 is left in place.
                // The remainder is not trimmed again, so "n.] book" keeps its leading space.
                if (meaning.IndexOf(']') > 0) meaning = Get2String(meaning, ']');
                if (meaning.Length > 0)
                {
                    word = new Word();
                    word.Name = name;
                    word.Meaning = meaning;
                    al.Add(word);
                }
            }
            else
            {
                // With ';' as the split character, "a; ;b]c" splits into "a", " ", "b]c". The
                // blank piece is dropped and "b]c" becomes "c", giving two words.
                string[] tmpMeanings = meaning.Split(multiSplitChar);
                string tmpMeaning = "";
                if (tmpMeanings.Length > 0)
                {
                    for (int i = 0; i < tmpMeanings.Length; i++)
                    {
                        tmpMeaning = tmpMeanings[i].Trim();
                        if (tmpMeaning.Length < 1)
                        {
                        }
                        else
                        {
                            // A piece ending in ']' such as "abc]" becomes empty here and produces
                            // no word.
                            if (tmpMeaning.IndexOf(']') > 0) tmpMeaning = Get2String(tmpMeaning, ']');
                            if (tmpMeaning.Length > 0)
                            {
                                word = new Word();
                                word.Name = name;
                                word.Meaning = tmpMeaning;
                                al.Add(word);
                            }
                        }
                    }
                }
            }

            Word[] words = new Word[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                words[i] = (Word)al[i];
            }
            return words;
        }


        /// <summary>
        /// Same row walk as the overload above, but this one also reads a remark column for each
        /// kept row. Load, Preview and the Start button all use it to fill Words.
        /// </summary>
        private Word[] GetWordsFromExcelFile(string fileName, string sheetName, int nameColIndex, int meaningColIndex,int remarkColIndex ,char multiSplitChar, int top)
        {
            if (!IsFileExists(fileName)) return new Word[0];
            int count = ExcelHelper.ReadExceRecordCount(fileName, sheetName);
            if (count < 1) return new Word[0];
            DataSet ds = ExcelHelper.ReadExceToDataSet(fileName, sheetName, top);
            if (ds == null) return new Word[0];

            ArrayList al = new ArrayList();
            Word[] tmpWords = null;
            string name, meaning, remark;
            for (int i = 0; i <= count; i++)
            {
                try
                {
                    name = ds.Tables[0].Rows[i][nameColIndex - 1].ToString();
                }
                catch
                {
                    name = "";
                }
                try
                {
                    meaning = ds.Tables[0].Rows[i][meaningColIndex - 1].ToString();
                }
                catch
                {
                    meaning = "";
                }
                if (name.Length < 1 || meaning.Length < 1)
                {
                }
                else
                {
                    // The remark cell is read only for rows that already have a name and meaning.
                    // A missing remark column gives an empty remark, not a skipped row.
                    try
                    {
                        remark = ds.Tables[0].Rows[i][remarkColIndex - 1].ToString();
                    }
                    catch
                    {
                        remark = "";
                    }
                    tmpWords = GetWordsFromMeaningString(name, meaning, multiSplitChar,remark);
                    if (tmpWords.Length > 0)
                    {
                        al.AddRange(tmpWords);
                    }
                }
            }
            Word[] words = new Word[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                words[i] = (Word)al[i];
            }

            return words;
        }

        /// <summary>
        /// Same splitting rules as the overload without a remark. Every Word produced from one row
        /// then gets the same remark, with null turned into "".
        /// </summary>
        private Word[] GetWordsFromMeaningString(string name, string meaning, char multiSplitChar, string remark)
        {
            if (name == null || meaning == null) return new Word[0];
            name = name.Trim();
            meaning = meaning.Trim();
            if (name.Length < 1 || meaning.Length < 1) return new Word[0];
            if (remark == null) remark = "";

            ArrayList al = new ArrayList();
            Word word = null;
            if (multiSplitChar == '\0')
            {
                if (meaning.IndexOf(']') > 0) meaning = Get2String(meaning, ']');
                if (meaning.Length > 0)
                {
                    word = new Word();
                    word.Name = name;
                    word.Meaning = meaning;
                    al.Add(word);
                }
            }
            else
            {
                string[] tmpMeanings = meaning.Split(multiSplitChar);
                string tmpMeaning = "";
                if (tmpMeanings.Length > 0)
                {
                    for (int i = 0; i < tmpMeanings.Length; i++)
                    {
                        tmpMeaning = tmpMeanings[i].Trim();
                        if (tmpMeaning.Length < 1)
                        {
                        }
                        else
                        {
                            if (tmpMeaning.IndexOf(']') > 0) tmpMeaning = Get2String(tmpMeaning, ']');
                            if (tmpMeaning.Length > 0)
                            {
                                word = new Word();
                                word.Name = name;
                                word.Meaning = tmpMeaning;
                                al.Add(word);
                            }
                        }
                    }
                }
            }

            Word[] words = new Word[al.Count];
            for (int i = 0; i < al.Count; i++)
            {
                words[i] = (Word)al[i];
                words[i].Remark = remark;
            }
            return words;
        }

        /// <summary>
        /// Shows at most top words. The loop breaks after index top - 1, so top 100 gives rows 1 to
        /// 100. The Tag of each item keeps its Word.
        /// </summary>
        public void AddWordsToListView(Word[] words, ListView lv, int top)
        {
            lv.Items.Clear();
            if (words == null || lv == null) return;
            Word word = null;
            ListViewItem lvi = null;
            for (int i = 0; i < words.Length; i++)
            {
                word = words[i];

                lvi = lv.Items.Add((i + 1).ToString());
                lvi.Tag = word;
                lvi.SubItems.Add(word.Name);
                lvi.SubItems.Add(word.Meaning);
                // A null Remark adds no cell here, so the trailing empty cell then falls under the
                // remark column instead of the domain column.
                if(word.Remark!=null) lvi.SubItems.Add(word.Remark);
                lvi.SubItems.Add("");
                if (i >= top - 1) break;
            }
        }

        private void SetRecordLabel(int count)
        {
            // Preview passes the number of words, which can exceed the row count when meanings are
            // split. Load passes the raw record count from ExcelHelper.
            lblRecord.Text = "共有" + count.ToString() + "条记录";
            // The label is hidden for a count of 0 and shown from 1 upward.
            lblRecord.Visible = count > 0;
        }

        /// <summary>
        /// The parameters are not read. The progress dialog receives the form's Words, DB,
        /// SourceLan, TargetLan and Domain fields. The dialog runs modally, so this returns only
        /// after the dialog closes.
        /// </summary>
        private void ImportWordsToDB(Word[] words, Database db, int domain)
        {
            frmBatchImportProgress frm = new frmBatchImportProgress();
            frm.SetWords(Words);
            frm.SetDB(DB);
            frm.SourceLan = SourceLan;
            frm.TargetLan = TargetLan;
            frm.Domain = Domain;
            // All three progress-dialog callbacks end in DoImportFinishedHandle, so ImportFinished
            // subscribers are notified on success, error and cancel alike.
            frm.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
            frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
            frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
            frm.ShowDialog();

        }

        /// <summary>
        /// A database whose language id is below 1 gets every known language in the combo box.
        /// Otherwise the box holds only the language looked up from the SourceLan or TargetLan
        /// field. That box stays empty if the lookup returns null.
        /// </summary>
        private void InitLanguageAndDomain()
        {
            Language[] lans = Global.Languages;
            Domain[] doms = Global.Domains;
            Language sourceLan = Global.GetLanguageById(SourceLan);
            Language targetLan = Global.GetLanguageById(TargetLan);
            Domain dom = Global.GetDomainById(Domain);

            if (DB.SourceLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxSourceLan, true);
            }
            else
            {
                AddLanguageToComboBox(sourceLan, cbxSourceLan, true);
            }

            if (DB.TargetLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxTargetLan, true);
            }
            else
            {
                AddLanguageToComboBox(targetLan, cbxTargetLan, true);
            }


            // No item is selected in any of the three combo boxes, so the user must pick them
            // before the Start button passes its checks.
            AddDomainsToCombox(doms, cbxDomain, true);
        }

        private void DoImportFinished(object sender, EventArgs e)
        {
            DoImportFinishedHandle();
            MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void DoImportErrorHandle(object sender, EventArgs e)
        {
            DoImportFinishedHandle();
            MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        private void DoImportCanceled(object sender, EventArgs e)
        {
            DoImportFinishedHandle();
            return;
        }

        /// <summary>
        /// Raises ImportFinished with this form as the sender, and does nothing when there are no
        /// subscribers.
        /// </summary>
        private void DoImportFinishedHandle()
        {
            if (bm != null)
            {
                bm(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns false for null or empty names and when File.Exists throws.
        /// </summary>
        public bool  IsFileExists(string fileName)
        {
            bool b = false;
            if (fileName == null) return false;
            if (fileName.Length < 1) return false;
            try
            {
                b=System.IO.File.Exists(fileName);
            }
            catch
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// Clears only the ReadOnly attribute and keeps the other attributes. A missing file or any
        /// exception leaves the file untouched.
        /// </summary>
        public void SetFileCanWrite(string fileName)
        {
            if (!IsFileExists(fileName))
            {
                return;
            }
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
                System.IO.FileAttributes att = fi.Attributes;
                if ((att & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    att = att & ~FileAttributes.ReadOnly;
                    System.IO.File.SetAttributes(fileName, att);
                }
            }
            catch
            {
            }
            return;
        }

        /// <summary>
        /// Returns 0 for null or empty names, missing files or any exception, so 0 does not
        /// distinguish an empty file from a failure.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            long l = 0;
            if (fileName == null) return 0;
            if (fileName.Length < 1) return 0;
            try
            {
                System.IO.FileInfo fi  = new System.IO.FileInfo(fileName);
                if (!fi.Exists) return 0;
                l = fi.Length;
            }
            catch
            {
                l = 0;
            }
            return l;
        }

        /// <summary>
        /// Returns the text before the first split character. For example, "a]b" gives "a". Null,
        /// empty input or a missing separator gives "".
        /// </summary>
        public string Get1String(string value, char split)
        {
            string result = value;
            if (value == null) return "";
            if(value.Length<1) return "";
            int iPos = value.IndexOf(split);
            if (iPos < 0) return "";
            result = value.Substring(0,iPos);
            return result;
        }


        /// <summary>
        /// Returns the text after the first split character. For example, "a]b]c" gives "b]c".
        /// Null, empty input or a missing separator gives "".
        /// </summary>
        public string Get2String(string value, char split)
        {
            string result = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            int iPos = value.IndexOf(split);
            if (iPos < 0) return "";
            result = value.Substring(iPos+1);
            return result;
        }

        /// <summary>
        /// An empty or null array leaves the combo box unchanged even when bClear is true.
        /// DisplayMember "name" names the property the box displays.
        /// </summary>
        public void AddDomainsToCombox(Domain[] domians, ComboBox cbx, bool bClear)
        {
            if (domians == null || cbx == null) return;
            if (domians.Length < 1) return;
            cbx.DisplayMember = "name";
            if (bClear)
            {
                cbx.Items.Clear();
            }
            cbx.Items.AddRange(domians);
        }

        /// <summary>
        /// Scans the items in order and selects the first whose id matches. When nothing matches,
        /// the current selection stays. An item that yields null ends the scan without a selection.
        /// </summary>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            if (cbx.Items.Count > 0)
            {
                Domain tmp = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        tmp = (Domain)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    if (tmp == null) return;
                    if (tmp.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when the box is empty, nothing is selected or the selected item is not a
        /// Domain.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int i = -1;
            if (cbx.Items.Count > 0)
            {
                Domain tmp = null;
                try
                {
                    tmp = (Domain)cbx.SelectedItem;
                }
                catch
                {
                }
                if (tmp != null)
                {
                    i = tmp.id;
                }
            }
            return i;
        }

        /// <summary>
        /// Same rules as AddDomainsToCombox, for an array of Language items.
        /// </summary>
        public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx, bool bClear)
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

        /// <summary>
        /// Adds a single language. A null language returns before bClear is applied, so the old
        /// items remain.
        /// </summary>
        public void AddLanguageToComboBox(Language lan, ComboBox cbx, bool bClear)
        {
            if (lan == null || cbx == null) return;
            cbx.DisplayMember = "name";
            if (bClear)
            {
                cbx.Items.Clear();
            }
            cbx.Items.Add(lan);

        }

        /// <summary>
        /// Same search rules as SelectDomainItemById, matching on the language id.
        /// </summary>
        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                Language tmp = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        tmp = (Language)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    if (tmp == null) return;
                    if (tmp.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }

                }
            }



        }

        /// <summary>
        /// Returns -1 when the box is empty or has no Language selected. The Start button treats
        /// this as "no language chosen".
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {

            int i = -1;
            if (cbx.Items.Count > 0)
            {
                Language tmp = null;
                try
                {
                    tmp = (Language)cbx.SelectedItem;
                }
                catch
                {
                }
                if (tmp != null)
                {
                    i = tmp.id;
                }
            }
            return i;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Validates the three column boxes, then reads up to 100 words with remarks for the list
        /// view. A second full read without remarks then counts every word for the record label.
        /// </summary>
        private void btnPreview_Click(object sender, System.EventArgs e)
        {
            int nameColIndex = 1;
            int meaningColIndex = 2;
            int remarkColIndex = 3;
            try
            {
                // Any non-numeric box cancels the preview with a warning, and so does any number
                // below 1, before the file is read.
                nameColIndex = int.Parse(edtNameColIndex.Text.Trim());
                meaningColIndex = int.Parse(edtMeaningColIndex.Text.Trim());
                remarkColIndex = int.Parse(edtRemarkColIndex.Text.Trim());
            }
            catch
            {
                MessageBox.Show("列号必须是数字！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (nameColIndex < 1 || meaningColIndex < 1 || remarkColIndex<1)
            {
                MessageBox.Show("列号不能小于1！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The wait cursor covers only the preview read. The try/finally restores it even if
            // the read throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Words = GetWordsFromExcelFile(FileName, cbxWorkSheet.SelectedItem.ToString(), nameColIndex, meaningColIndex,
                                              remarkColIndex,GetMultiSplitChar(), 100);
                this.Refresh();
                AddWordsToListView(Words, lvWords, 100);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // This count reads the whole sheet again with top -1, so it reflects all words, not
            // just the 100 shown.
            int count = GetWordsFromExcelFile(FileName, cbxWorkSheet.SelectedItem.ToString(), nameColIndex, meaningColIndex,
                                              GetMultiSplitChar(),  -1).Length;
            SetRecordLabel(count);
            this.Refresh();

        }

        /// <summary>
        /// Checks run in this order: column numbers, at least one word, both languages, the domain,
        /// then the optional sub-domain. Any failure shows a message or returns before
        /// ImportWordsToDB runs.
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
                MessageBox.Show("列号必须是数字！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (nameColIndex < 1 || meaningColIndex < 1 || remarkColIndex<1)
            {
                MessageBox.Show("列号不能小于1！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A full read with top -1 replaces any preview words in the Words field.
            Words = GetWordsFromExcelFile(FileName, cbxWorkSheet.SelectedItem.ToString(), nameColIndex, meaningColIndex,
                                          remarkColIndex,GetMultiSplitChar(), -1);
            if (Words.Length < 1)
            {
                MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The combo box selections overwrite the SourceLan, TargetLan and Domain fields that
            // ImportWordsToDB later passes on.
            SourceLan = GetSelectLanId(cbxSourceLan);
            TargetLan = GetSelectLanId(cbxTargetLan);
            if (SourceLan < 1 || TargetLan < 1)
            {
                MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Domain = GetSelectDomainId(cbxDomain);
            if (Domain < 1)
            {
                MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A blank sub-domain is skipped. A non-blank one must pass Share.CheckSubDomain and is
            // then written to every word.
            string subDomain = edtSubDomain.Text.Trim();
            if (subDomain.Length > 0)
            {
                if (!Share.CheckSubDomain(subDomain, true))
                {
                    return;
                }
                Share.SetWordsSubDomain(Words, subDomain);
            }

            if (chbxSaveAsAcronym.Checked)
            {
                // Share.SetWordsExint is called with the value 1 on every word when the acronym
                // check box is ticked.
                Share.SetWordsExint(Words, 1);
            }
            
            ImportWordsToDB(Words, DB, Domain);


        }

        /// <summary>
        /// Needs ExcelObj to be set and to return at least one sheet name, because SelectedIndex 0
        /// is set straight after filling the sheet list.
        /// </summary>
        private void frmBatchImportWordForText_Load(object sender, System.EventArgs e)
        {
            this.Refresh();
            string[] sNames = ExcelObj.GetWorkSheetNames();
            this.Refresh();
            // ExcelObj is disposed and cleared here, so the Closed handler does not dispose it a
            // second time.
            ExcelObj.Dispose();
            ExcelObj = null;

            cbxWorkSheet.Items.Clear();
            cbxWorkSheet.Items.AddRange(sNames);
            cbxWorkSheet.SelectedIndex = 0;
            this.Refresh();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.Refresh();
                // The first preview uses columns 1, 2 and 3 directly, which match the boxes'
                // default texts.
                Words = GetWordsFromExcelFile(FileName, cbxWorkSheet.SelectedItem.ToString(), 1, 2, 3,GetMultiSplitChar(), 100);
                this.Refresh();
                AddWordsToListView(Words, lvWords, 100);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            this.Refresh();

            // Here the label shows ExcelHelper's record count for the sheet, whereas Preview shows
            // the number of parsed words.
            int fileSize = ExcelHelper.ReadExceRecordCount(FileName, cbxWorkSheet.SelectedItem.ToString());
            SetRecordLabel(fileSize);

            // Runs last and depends on DB, so a null DB fails only after the preview is filled.
            InitLanguageAndDomain();

        }

        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {
            // The clear item is enabled only while the list has rows.
            pmiClearPreviewData.Enabled = lvWords.Items.Count > 0;
        }

        private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
        {
            // Clears only the list view; the Words field still holds the parsed words.
            lvWords.Items.Clear();

        }

        private void gbxFileOptions_Enter(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Disposes ExcelObj only when Load did not already dispose and clear it.
        /// </summary>
        private void frmBatchImportWordForExcel_Closed(object sender, System.EventArgs e)
        {
            if (ExcelObj != null)
            {
                ExcelObj.Dispose();
            }
        }
	}
}
