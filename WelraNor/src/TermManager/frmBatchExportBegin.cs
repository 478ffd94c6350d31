/*
 * Collects export choices from the user and writes a set of term entries to a delimited text file,
 * an Excel workbook or a termbase file. The caller fills the public fields before showing the
 * form: current-page words, selected list items, record counts, database, filter condition and
 * language pair. The Load handler and the radio handlers then keep the record-count label and the
 * option panel in step with the choices. On Start, btnOk_Click checks permission on the network
 * edition, validates the selection and separators, asks for a target path, gathers the words and
 * passes them to one of three exporter methods. The text and Excel paths report completion here,
 * while the termbase path runs a modal progress form whose events report the outcome; the
 * key=value settings reader and file helpers at the end are not called by the export flow.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using model;

namespace WelraNor.TermManager
{
	/// <summary>
	/// frmBatchExportBegin 的摘要说明。
	/// </summary>
	public class frmBatchExportBegin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxSelect;
		private System.Windows.Forms.RadioButton rbtnAllPage;
		private System.Windows.Forms.GroupBox gbxExportTo;
		private System.Windows.Forms.RadioButton rbtnExcelFile;
		private System.Windows.Forms.RadioButton rbtnTextFile;
		private System.Windows.Forms.SaveFileDialog dlgFile;
		/// <summary>
		/// Items are ordered UTF-8, Unicode, ANSI, and ExportWordsToText maps the selected index in
		/// that same order (0, 1, 2), so reordering the items changes which encoding is written.
		/// </summary>
		private ComboBox cbxFileCode;
		private RadioButton rbtnOther;
		private RadioButton rbtnSplit;
		private RadioButton rbtnTab;
		private Label lblSplit;
		/// <summary>
		/// Holds the encoding, field-separator and remark-separator controls; it is shown only
		/// while the text-file target is chosen, because the Excel and termbase exporters take none
		/// of these settings.
		/// </summary>
		private Panel pnlOptions;
		private Label lblRecord;
		private RadioButton rbtnSelected;
		private RadioButton rbtnNowPage;
		private GroupBox gbxFileExists;
		private RadioButton rbtnAppend;
		private RadioButton rbtnOverWrite;
		/// <summary>
		/// Limited to one character; btnOk_Click uses its first character and, unlike the remark
		/// separator, does not trim it, so a single space is accepted as a field separator.
		/// </summary>
		private TextBox edtSplitChar;
		/// <summary>
		/// Hidden by default; ExportWordsToExcel shows it for the duration of the write and updates
		/// it per row through SetDoWithRecordLabel.
		/// </summary>
		private Label lblDoWithRecord;
		private RadioButton rbtnBaseFile;
		private Panel pnlRemarkSplitChar;
		private TextBox edtRemarkSplitChar;
		private Label lblRemarkSplitChar;
		private Label lblCode;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Words on the caller's current page; exported for the current-page choice and also the
        /// starting value of the word list in btnOk_Click, which is replaced for the other two
        /// choices.
        /// </summary>
        public Word[] Words = new Word[] { };
        /// <summary>
        /// Only its name is read here, to find the local term engine or query the network engine
        /// when all matching entries are exported, so it must be set before that choice is used.
        /// </summary>
        public Database DB = null;
        /// <summary>
        /// Filter text passed unchanged to GetTermsByCondition or GetWordsByCondition for the
        /// all-matching export.
        /// </summary>
        public string Condition = "1=2";
        /// <summary>
        /// Language pair of the exported data; ExportWordsToDict stamps it on a new termbase and
        /// refuses an existing one whose pair differs, and GetFileDefCodeIndex bases its choice on
        /// it.
        /// </summary>
        public int SourceLan = 0;
        public int TargetLan = 0;
        public int Domain = -1;

        /// <summary>
        /// These counts feed the record-count label; AllPageRecordCount is also what btnOk_Click
        /// checks to refuse an all-matching export below 1.
        /// </summary>
        public int SelectedRecordCount = 0;
        public int NowPageRecordCount = 0;
        public int AllPageRecordCount = 0;

        /// <summary>
        /// Each item's Tag must hold a Word, since GetWordsFromItems casts it directly.
        /// </summary>
        public ListViewItem[] SelectedItems = new ListViewItem[] { };
        public frmBatchExportBegin()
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
			// Managed components are released only on an explicit Dispose call, not on the
			// finalizer path.
			if( disposing )
			{
				if(components != null)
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
			this.lblRecord = new System.Windows.Forms.Label();
			this.gbxFileExists = new System.Windows.Forms.GroupBox();
			this.rbtnOverWrite = new System.Windows.Forms.RadioButton();
			this.rbtnAppend = new System.Windows.Forms.RadioButton();
			this.gbxExportTo = new System.Windows.Forms.GroupBox();
			this.pnlOptions = new System.Windows.Forms.Panel();
			this.lblCode = new System.Windows.Forms.Label();
			this.cbxFileCode = new System.Windows.Forms.ComboBox();
			this.edtSplitChar = new System.Windows.Forms.TextBox();
			this.rbtnOther = new System.Windows.Forms.RadioButton();
			this.rbtnSplit = new System.Windows.Forms.RadioButton();
			this.rbtnTab = new System.Windows.Forms.RadioButton();
			this.lblSplit = new System.Windows.Forms.Label();
			this.rbtnBaseFile = new System.Windows.Forms.RadioButton();
			this.rbtnExcelFile = new System.Windows.Forms.RadioButton();
			this.rbtnTextFile = new System.Windows.Forms.RadioButton();
			this.gbxSelect = new System.Windows.Forms.GroupBox();
			this.rbtnSelected = new System.Windows.Forms.RadioButton();
			this.rbtnAllPage = new System.Windows.Forms.RadioButton();
			this.rbtnNowPage = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.dlgFile = new System.Windows.Forms.SaveFileDialog();
			this.pnlRemarkSplitChar = new System.Windows.Forms.Panel();
			this.edtRemarkSplitChar = new System.Windows.Forms.TextBox();
			this.lblRemarkSplitChar = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			this.gbxFileExists.SuspendLayout();
			this.gbxExportTo.SuspendLayout();
			this.pnlOptions.SuspendLayout();
			this.gbxSelect.SuspendLayout();
			this.pnlRemarkSplitChar.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblDoWithRecord);
			this.pnlMain.Controls.Add(this.lblRecord);
			this.pnlMain.Controls.Add(this.gbxFileExists);
			this.pnlMain.Controls.Add(this.gbxExportTo);
			this.pnlMain.Controls.Add(this.gbxSelect);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(458, 320);
			this.pnlMain.TabIndex = 2;
			// 
			// lblDoWithRecord
			// 
			this.lblDoWithRecord.AutoSize = true;
			this.lblDoWithRecord.Location = new System.Drawing.Point(149, 289);
			this.lblDoWithRecord.Name = "lblDoWithRecord";
			this.lblDoWithRecord.Size = new System.Drawing.Size(35, 17);
			this.lblDoWithRecord.TabIndex = 27;
			this.lblDoWithRecord.Text = "第0条";
			this.lblDoWithRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblDoWithRecord.Visible = false;
			// 
			// lblRecord
			// 
			this.lblRecord.AutoSize = true;
			this.lblRecord.Location = new System.Drawing.Point(26, 288);
			this.lblRecord.Name = "lblRecord";
			this.lblRecord.Size = new System.Drawing.Size(72, 17);
			this.lblRecord.TabIndex = 26;
			this.lblRecord.Text = "共有0条记录";
			this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbxFileExists
			// 
			this.gbxFileExists.Controls.Add(this.rbtnOverWrite);
			this.gbxFileExists.Controls.Add(this.rbtnAppend);
			this.gbxFileExists.Location = new System.Drawing.Point(17, 224);
			this.gbxFileExists.Name = "gbxFileExists";
			this.gbxFileExists.Size = new System.Drawing.Size(423, 50);
			this.gbxFileExists.TabIndex = 2;
			this.gbxFileExists.TabStop = false;
			this.gbxFileExists.Text = "文件存在时";
			// 
			// rbtnOverWrite
			// 
			this.rbtnOverWrite.Checked = true;
			this.rbtnOverWrite.Location = new System.Drawing.Point(33, 19);
			this.rbtnOverWrite.Name = "rbtnOverWrite";
			this.rbtnOverWrite.Size = new System.Drawing.Size(143, 21);
			this.rbtnOverWrite.TabIndex = 41;
			this.rbtnOverWrite.TabStop = true;
			this.rbtnOverWrite.Text = "覆盖文件";
			// 
			// rbtnAppend
			// 
			this.rbtnAppend.Location = new System.Drawing.Point(195, 19);
			this.rbtnAppend.Name = "rbtnAppend";
			this.rbtnAppend.Size = new System.Drawing.Size(153, 20);
			this.rbtnAppend.TabIndex = 40;
			this.rbtnAppend.Text = "追加记录";
			// 
			// gbxExportTo
			// 
			this.gbxExportTo.Controls.Add(this.pnlOptions);
			this.gbxExportTo.Controls.Add(this.rbtnBaseFile);
			this.gbxExportTo.Controls.Add(this.rbtnExcelFile);
			this.gbxExportTo.Controls.Add(this.rbtnTextFile);
			this.gbxExportTo.Location = new System.Drawing.Point(17, 93);
			this.gbxExportTo.Name = "gbxExportTo";
			this.gbxExportTo.Size = new System.Drawing.Size(423, 120);
			this.gbxExportTo.TabIndex = 1;
			this.gbxExportTo.TabStop = false;
			this.gbxExportTo.Text = "导出到";
			// 
			// pnlOptions
			// 
			this.pnlOptions.Controls.Add(this.pnlRemarkSplitChar);
			this.pnlOptions.Controls.Add(this.lblCode);
			this.pnlOptions.Controls.Add(this.cbxFileCode);
			this.pnlOptions.Controls.Add(this.edtSplitChar);
			this.pnlOptions.Controls.Add(this.rbtnOther);
			this.pnlOptions.Controls.Add(this.rbtnSplit);
			this.pnlOptions.Controls.Add(this.rbtnTab);
			this.pnlOptions.Controls.Add(this.lblSplit);
			this.pnlOptions.Location = new System.Drawing.Point(7, 50);
			this.pnlOptions.Name = "pnlOptions";
			this.pnlOptions.Size = new System.Drawing.Size(401, 62);
			this.pnlOptions.TabIndex = 52;
			// 
			// lblCode
			// 
			this.lblCode.AutoSize = true;
			this.lblCode.Location = new System.Drawing.Point(17, 10);
			this.lblCode.Name = "lblCode";
			this.lblCode.Size = new System.Drawing.Size(29, 17);
			this.lblCode.TabIndex = 59;
			this.lblCode.Text = "编码";
			this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxFileCode
			// 
			this.cbxFileCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxFileCode.Items.AddRange(new object[] {
            "UTF-8",
            "Unicode",
            "ANSI"});
			this.cbxFileCode.Location = new System.Drawing.Point(51, 7);
			this.cbxFileCode.Name = "cbxFileCode";
			this.cbxFileCode.Size = new System.Drawing.Size(69, 20);
			this.cbxFileCode.TabIndex = 58;
			// 
			// edtSplitChar
			// 
			this.edtSplitChar.Location = new System.Drawing.Point(372, 5);
			this.edtSplitChar.MaxLength = 1;
			this.edtSplitChar.Name = "edtSplitChar";
			this.edtSplitChar.Size = new System.Drawing.Size(21, 21);
			this.edtSplitChar.TabIndex = 57;
			this.edtSplitChar.Text = "|";
			this.edtSplitChar.TextChanged += new System.EventHandler(this.edtSplitChar_TextChanged);
			// 
			// rbtnOther
			// 
			this.rbtnOther.Checked = true;
			this.rbtnOther.Location = new System.Drawing.Point(306, 5);
			this.rbtnOther.Name = "rbtnOther";
			this.rbtnOther.Size = new System.Drawing.Size(66, 24);
			this.rbtnOther.TabIndex = 56;
			this.rbtnOther.TabStop = true;
			this.rbtnOther.Text = "自定义";
			this.rbtnOther.CheckedChanged += new System.EventHandler(this.rbtnOther_CheckedChanged);
			// 
			// rbtnSplit
			// 
			this.rbtnSplit.Location = new System.Drawing.Point(249, 5);
			this.rbtnSplit.Name = "rbtnSplit";
			this.rbtnSplit.Size = new System.Drawing.Size(63, 24);
			this.rbtnSplit.TabIndex = 54;
			this.rbtnSplit.Text = "分号";
			// 
			// rbtnTab
			// 
			this.rbtnTab.Location = new System.Drawing.Point(187, 5);
			this.rbtnTab.Name = "rbtnTab";
			this.rbtnTab.Size = new System.Drawing.Size(61, 24);
			this.rbtnTab.TabIndex = 53;
			this.rbtnTab.Text = "Tab符";
			// 
			// lblSplit
			// 
			this.lblSplit.AutoSize = true;
			this.lblSplit.Location = new System.Drawing.Point(136, 9);
			this.lblSplit.Name = "lblSplit";
			this.lblSplit.Size = new System.Drawing.Size(42, 17);
			this.lblSplit.TabIndex = 52;
			this.lblSplit.Text = "分隔符";
			this.lblSplit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// rbtnBaseFile
			// 
			this.rbtnBaseFile.Location = new System.Drawing.Point(256, 19);
			this.rbtnBaseFile.Name = "rbtnBaseFile";
			this.rbtnBaseFile.Size = new System.Drawing.Size(144, 24);
			this.rbtnBaseFile.TabIndex = 2;
			this.rbtnBaseFile.Text = "术语库文件";
			this.rbtnBaseFile.CheckedChanged += new System.EventHandler(this.rbtnDictFile_CheckedChanged);
			// 
			// rbtnExcelFile
			// 
			this.rbtnExcelFile.Location = new System.Drawing.Point(146, 19);
			this.rbtnExcelFile.Name = "rbtnExcelFile";
			this.rbtnExcelFile.Size = new System.Drawing.Size(110, 24);
			this.rbtnExcelFile.TabIndex = 1;
			this.rbtnExcelFile.Text = "Excel文件";
			this.rbtnExcelFile.CheckedChanged += new System.EventHandler(this.rbtnExcelFile_CheckedChanged);
			// 
			// rbtnTextFile
			// 
			this.rbtnTextFile.Checked = true;
			this.rbtnTextFile.Location = new System.Drawing.Point(29, 20);
			this.rbtnTextFile.Name = "rbtnTextFile";
			this.rbtnTextFile.Size = new System.Drawing.Size(115, 24);
			this.rbtnTextFile.TabIndex = 0;
			this.rbtnTextFile.TabStop = true;
			this.rbtnTextFile.Text = "文本文件";
			this.rbtnTextFile.CheckedChanged += new System.EventHandler(this.rbtnTextFile_CheckedChanged);
			// 
			// gbxSelect
			// 
			this.gbxSelect.Controls.Add(this.rbtnSelected);
			this.gbxSelect.Controls.Add(this.rbtnAllPage);
			this.gbxSelect.Controls.Add(this.rbtnNowPage);
			this.gbxSelect.Location = new System.Drawing.Point(18, 13);
			this.gbxSelect.Name = "gbxSelect";
			this.gbxSelect.Size = new System.Drawing.Size(422, 67);
			this.gbxSelect.TabIndex = 0;
			this.gbxSelect.TabStop = false;
			this.gbxSelect.Text = "选择";
			// 
			// rbtnSelected
			// 
			this.rbtnSelected.Location = new System.Drawing.Point(28, 12);
			this.rbtnSelected.Name = "rbtnSelected";
			this.rbtnSelected.Size = new System.Drawing.Size(116, 46);
			this.rbtnSelected.TabIndex = 2;
			this.rbtnSelected.Text = "当前选择内容";
			this.rbtnSelected.CheckedChanged += new System.EventHandler(this.rbtnSelected_CheckedChanged);
			// 
			// rbtnAllPage
			// 
			this.rbtnAllPage.Location = new System.Drawing.Point(255, 13);
			this.rbtnAllPage.Name = "rbtnAllPage";
			this.rbtnAllPage.Size = new System.Drawing.Size(161, 45);
			this.rbtnAllPage.TabIndex = 1;
			this.rbtnAllPage.Text = "所有符合当前条件内容";
			this.rbtnAllPage.CheckedChanged += new System.EventHandler(this.rbtnAllPage_CheckedChanged);
			// 
			// rbtnNowPage
			// 
			this.rbtnNowPage.Checked = true;
			this.rbtnNowPage.Location = new System.Drawing.Point(144, 13);
			this.rbtnNowPage.Name = "rbtnNowPage";
			this.rbtnNowPage.Size = new System.Drawing.Size(112, 45);
			this.rbtnNowPage.TabIndex = 0;
			this.rbtnNowPage.TabStop = true;
			this.rbtnNowPage.Text = "当前页面内容";
			this.rbtnNowPage.CheckedChanged += new System.EventHandler(this.rbtnNowPage_CheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(364, 285);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(260, 285);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "开始";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// dlgFile
			// 
			this.dlgFile.OverwritePrompt = false;
			// 
			// pnlRemarkSplitChar
			// 
			this.pnlRemarkSplitChar.Controls.Add(this.edtRemarkSplitChar);
			this.pnlRemarkSplitChar.Controls.Add(this.lblRemarkSplitChar);
			this.pnlRemarkSplitChar.Location = new System.Drawing.Point(4, 36);
			this.pnlRemarkSplitChar.Name = "pnlRemarkSplitChar";
			this.pnlRemarkSplitChar.Size = new System.Drawing.Size(120, 24);
			this.pnlRemarkSplitChar.TabIndex = 61;
			// 
			// edtRemarkSplitChar
			// 
			this.edtRemarkSplitChar.Location = new System.Drawing.Point(88, 2);
			this.edtRemarkSplitChar.MaxLength = 1;
			this.edtRemarkSplitChar.Name = "edtRemarkSplitChar";
			this.edtRemarkSplitChar.Size = new System.Drawing.Size(26, 21);
			this.edtRemarkSplitChar.TabIndex = 55;
			this.edtRemarkSplitChar.Text = "|";
			// 
			// lblRemarkSplitChar
			// 
			this.lblRemarkSplitChar.AutoSize = true;
			this.lblRemarkSplitChar.Location = new System.Drawing.Point(12, 5);
			this.lblRemarkSplitChar.Name = "lblRemarkSplitChar";
			this.lblRemarkSplitChar.Size = new System.Drawing.Size(66, 17);
			this.lblRemarkSplitChar.TabIndex = 54;
			this.lblRemarkSplitChar.Text = "备注分隔符";
			this.lblRemarkSplitChar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmBatchExportBegin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(458, 320);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchExportBegin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "批量导出";
			this.Load += new System.EventHandler(this.frmBatchExportWordBegin_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxFileExists.ResumeLayout(false);
			this.gbxExportTo.ResumeLayout(false);
			this.pnlOptions.ResumeLayout(false);
			this.gbxSelect.ResumeLayout(false);
			this.pnlRemarkSplitChar.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Writes one line per word: Name, split character, Meaning, then the remark separator and
        /// remark when the trimmed remark is not empty. For example Name "cat", Meaning "animal",
        /// Remark " pet ", split ';' and remark '|' give "cat;animal|pet". Returns false at once
        /// for an empty array.
        /// </summary>
        private bool ExportWordsToText(Word[] words, string toFileName,
            int fileCodeIndex,
            char splitChar, char remarkSplitChar,
            bool isAppend)
        {
            bool isOk = false;
            if (words.Length < 1) return false;

            try
            {
                // With overwrite chosen an existing file is deleted first; with append it is kept
                // and the writer below opens it in append mode, creating it if absent.
                if (System.IO.File.Exists(toFileName))
                {
                    if (!isAppend)
                    {
                        System.IO.File.Delete(toFileName);
                    }
                }

                string aFileName = toFileName;
                System.Text.Encoding aEncoding = System.Text.Encoding.UTF8;
                // Index 0 is UTF-8, 1 is UTF-16 little-endian and 2 is the system ANSI code page;
                // any other index, such as -1 when nothing is selected, keeps the UTF-8 default.
                if (fileCodeIndex == 0)
                {
                    aEncoding = System.Text.Encoding.UTF8;
                }
                else if (fileCodeIndex == 1)
                {
                    aEncoding = System.Text.Encoding.Unicode;
                }
                else if (fileCodeIndex == 2)
                {
                    aEncoding = System.Text.Encoding.Default;
                }
                System.IO.StreamWriter aOut = new System.IO.StreamWriter(aFileName, isAppend, aEncoding);

                try
                {
                    string aRecord;
                    for (int i = 0; i < words.Length; i++)
                    {
                        aRecord = words[i].Name + splitChar.ToString() + words[i].Meaning;
                        if (words[i].Remark != null)
                        {
                            // The trimmed remark is written back into the array element, so the
                            // caller sees trimmed remarks after the export.
                            words[i].Remark = words[i].Remark.Trim();
                            if (words[i].Remark.Length > 0)
                            {
                                aRecord = aRecord + remarkSplitChar.ToString() + words[i].Remark;
                            }
                        }
                        aOut.WriteLine(aRecord);
                    }
                }
                catch (Exception e)
                {
                    string info = e.Message;
                    isOk = false;
                    throw;
                }
                finally
                {
                    // Flushing and closing in finally releases the file handle even when writing a
                    // record throws.
                    if (aOut != null)
                    {
                        aOut.Flush();
                        aOut.Close();
                        isOk = true;
                    }
                }
            }
            catch (Exception er)
            {
                string info = er.Message;
                isOk = false;
            }
            return isOk;
        }

        /// <summary>
        /// Writes a header row and one row per word; in append mode the rows continue after the
        /// record count read from Sheet1 of the existing workbook. Any exception is swallowed and
        /// yields false.
        /// </summary>
        private bool ExportWordsToExcel(Word[] words, 
            string toFileName, 
            bool isAppend)
        {
            bool isOk = false;
            if (words.Length < 1) return false;
            lblDoWithRecord.Visible = true;
            ExcelHelper aExcel = null;
            try
            {
                if (System.IO.File.Exists(toFileName))
                {
                    if (!isAppend)
                    {
                        System.IO.File.Delete(toFileName);
                    }
                }
                // Checked again after the possible delete, so it is true only when appending to an
                // existing file; it decides between opening that workbook and saving in place, or
                // creating a new one saved to the path.
                bool hasFile = System.IO.File.Exists(toFileName);
                int aReadRecordCount = 0;
                if (hasFile)
                {
                    aReadRecordCount = ExcelHelper.ReadExceRecordCount(toFileName, "Sheet1");
                    aExcel = new ExcelHelper(toFileName, false);
					
                }
                else
                {
                    aExcel = new ExcelHelper(false);
                }

                Word aWord = null;
                // The header goes to row 1 in both modes, so appending rewrites the header cells
                // of the existing sheet.
                aExcel.SetCellValue(1, 1, "名称");
                aExcel.SetCellValue(1, 2, "解释");
                aExcel.SetCellValue(1, 3, "备注");
                for (int i = 0; i < words.Length; i++)
                {
                    SetDoWithRecordLabel(i);
                    aWord = words[i];
                    // Data rows start at count + 2: with 5 existing records the first new word
                    // goes to row 7, and on a new file (count 0) to row 2 under the header.
                    aExcel.SetCellValue(aReadRecordCount + i + 2, 1, aWord.Name);
                    aExcel.SetCellValue(aReadRecordCount + i + 2, 2, aWord.Meaning);
                    // A null remark leaves column 3 of that row unwritten.
                    if (aWord.Remark != null)
                        aExcel.SetCellValue(aReadRecordCount + i + 2, 3, aWord.Remark);
                }
                if (hasFile)
                {
                    aExcel.SaveFile();
                }
                else
                {
                    aExcel.SaveToFile(toFileName);
                }
                aExcel.Dispose();
                aExcel = null;
                isOk = true;
            }catch
            {
                if (aExcel != null)
                {
                    try
                    {
                        aExcel.Dispose();
                    }
                    catch
                    {
                    }
                    aExcel = null;
                }
            }
            lblDoWithRecord.Visible = false;
            return isOk;
        }

        /// <summary>
        /// Exports to a termbase by preparing the target file and passing the words to the import
        /// progress form. Returns false when a check fails and true once the progress dialog
        /// closes; the result of the import itself is reported by the event handlers, not by the
        /// return value.
        /// </summary>
        private bool ExportWordsToDict(Word[] words, 
            string toFileName,
            bool isAppend)
        {
            if (words.Length < 1) return false;
            if (!Global.IsDBmanagerNetVer)
            {
                // On the stand-alone edition the target is refused when the trimmed, lowercased
                // result of Share.GetPathFromWholeFileName equals the lowercased Path of the
                // loaded term engines.
                if (Share.GetPathFromWholeFileName(toFileName).Trim().ToLower() == GlobalEngines.termEngines.Path.ToLower())
                {
                    System.Windows.Forms.MessageBox.Show("不能将数据导出到该路径下！", "提示信息",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return false;
                }
            }
            bool hasFile = System.IO.File.Exists(toFileName);
            if (!hasFile)
            {
                // A missing target is created by copying the template from the application's
                // template folder; it is then stamped with the language pair once opened.
                string aDictFile = Global.CurrentAppPath + "/template/template.tmd";
                System.IO.File.Copy(aDictFile, toFileName, true);
            }
            TermEngine.TermEngine aEngine = new TermEngine.TermEngine(toFileName,false);
            if (!hasFile)
            {
                aEngine.SetSourceLanguage(SourceLan);
                aEngine.SetTargetLanguage(TargetLan);
            }
            // The language check runs on the file as it is now, so in overwrite mode an existing
            // termbase with a different or unset pair is refused before it would be replaced. A
            // value below 1 on either side rejects the file.
            if (aEngine.SourceLanguage < 1 || aEngine.TargetLanguage < 1)
            {
                System.Windows.Forms.MessageBox.Show("只能将数据导出到单一语言方向词库中！", "提示信息",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            else if (aEngine.SourceLanguage != SourceLan || aEngine.TargetLanguage != TargetLan)
            {
                System.Windows.Forms.MessageBox.Show("语言方向不匹配！", "提示信息",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            else
            {
                if (hasFile)
                {
                    // Overwriting an existing termbase copies the template over it and reopens the
                    // engine, so the file restarts from the template with the current pair.
                    if (!isAppend)
                    {
                        string aDictFile = Global.CurrentAppPath + "/template/template.tmd";
                        System.IO.File.Copy(aDictFile, toFileName, true);
                        aEngine = new TermEngine.TermEngine(toFileName,false);
                        aEngine.SetSourceLanguage(SourceLan);
                        aEngine.SetTargetLanguage(TargetLan);
                    }
                }
                // The progress form gets a new Database whose name and languages come from the
                // engine opened on the chosen file, not from the DB field; Domain is fixed at -1.
                frmBatchImportProgress aProgress = new frmBatchImportProgress();
                aProgress.SetWords(words);
                Database newDB = new Database();
                newDB.name = aEngine.Name;
                newDB.SourceLanguage = aEngine.SourceLanguage;
                newDB.TargetLanguage = aEngine.TargetLanguage;
                aProgress.SetDB(newDB);
                aProgress.Engine = aEngine;
                aProgress.SourceLan = SourceLan;
                aProgress.TargetLan = TargetLan;
                aProgress.Domain = -1;
                // The handlers are attached before ShowDialog so they can report finish or error
                // while the modal form runs.
                aProgress.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
                aProgress.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
                aProgress.ErrorHandle += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
                aProgress.ShowDialog();
                aProgress.Dispose();
                return true;
            }
        }

        /// <summary>
        /// Picks the count field that matches the checked selection radio; if none is checked the
        /// label shows 0.
        /// </summary>
        private void SetRecordLabel()
        {
            int aCount = 0;
            if (rbtnSelected.Checked)
            {
                aCount = this.SelectedRecordCount;
            }
            else if (rbtnNowPage.Checked)
            {
                aCount = this.NowPageRecordCount;
            }
            else if (rbtnAllPage.Checked)
            {
                aCount = this.AllPageRecordCount;
            }
            lblRecord.Text = "共有" + aCount.ToString() + "条记录";
        }

        /// <summary>
        /// Shows the 1-based row number; Refresh repaints at once because the export loop runs
        /// inside the click handler without returning to the message loop.
        /// </summary>
        private void SetDoWithRecordLabel(int index)
        {
            lblDoWithRecord.Text = "第" + (index + 1).ToString() + "条";
            lblDoWithRecord.Refresh();
        }

        private void SetFileOptionsVisible()
        {
            pnlOptions.Visible = rbtnTextFile.Checked;
        }

        /// <summary>
        /// Returns 0 (UTF-8) when both language codes are 2 or less, otherwise 1 (Unicode),
        /// matching the encoding list order.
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
        /// A null array gives an empty result; each element is the item's Tag cast to Word, and a
        /// Tag of another type throws InvalidCastException.
        /// </summary>
        private Word[] GetWordsFromItems(ListViewItem[] items)
        {
            if (items == null) return new Word[] { };
            Word[] result = new Word[items.Length];
            for(int i=0;i<items.Length;i++)
            {
                result[i] = (Word)items[i].Tag;
            }
            return result;
        }

        /// <summary>
        /// Refills the list in the fixed order that ExportWordsToText maps by index: 0 UTF-8, 1
        /// Unicode, 2 ANSI.
        /// </summary>
        private void AddFileEncodingNameToComboBox(ComboBox cbx)
        {
            cbx.Items.Clear();
            cbx.Items.Add("UTF-8");
            cbx.Items.Add("Unicode");
            cbx.Items.Add("ANSI");
        }

        /// <summary>
        /// Raised through ImportFinished by the progress form that ExportWordsToDict shows.
        /// </summary>
        private void DoImportFinished(object sender,EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("导入完毕！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        private void DoImportErrorHandle(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("导入过程中发生错误！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>
        /// Nothing is shown when the user cancels the import.
        /// </summary>
        private void DoImportCanceled(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs the whole export: permission check, count check, separator validation, file choice,
        /// word gathering, then dispatch to the exporter for the chosen target.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // On the network edition a user named admin, in any letter case, always passes; other
            // users need the right that IsUserHasRight checks for code "9005".
            if (Global.IsDBmanagerNetVer)
            {
                bool hasRight = false;
                if (Global.UserName.ToLower() == "admin")
                {
                    hasRight = true;
                }
                else
                {
                    hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9005");
                }
                if (!hasRight)
                {
                    System.Windows.Forms.MessageBox.Show("没有权限！", "提示信息",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
            }

            string aFileName = "";
            Word[] aWords = this.Words;
            int aWordCount = 0;

            // For the all-matching choice the count is the caller's AllPageRecordCount, checked
            // before any query; the words themselves are fetched only after a file is chosen.
            if (rbtnSelected.Checked)
            {
                aWordCount = this.SelectedItems.Length;
            }
            else if (rbtnNowPage.Checked)
            {
                aWords = this.Words;
                aWordCount = aWords.Length;
            }
            else if (rbtnAllPage.Checked)
            {
                aWordCount = this.AllPageRecordCount;
            }
            if (aWordCount < 1)
            {
                System.Windows.Forms.MessageBox.Show("没有记录可以被导出！", "提示信息",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            int aFileCodeIndex = cbxFileCode.SelectedIndex;
            // Tab and "|" are the defaults and are not used by the Excel and termbase targets.
            char aSplitChar = '\t';
            string aRemarkSplitChar = "|";
            if (rbtnTextFile.Checked)
            {
                if (rbtnTab.Checked)
                {
                    aSplitChar = '\t';
                }
                else if (rbtnSplit.Checked)
                {
                    aSplitChar = ';';
                }
                else if (rbtnOther.Checked)
                {
                    if (edtSplitChar.Text.Length < 1)
                    {
                        System.Windows.Forms.MessageBox.Show("必须输入分隔符号！请检查。", "提示信息",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }
                    aSplitChar = edtSplitChar.Text[0];
                }
                // The remark separator is trimmed before the check, so a blank or space-only entry
                // is refused; its first trimmed character is what reaches ExportWordsToText.
                if (edtRemarkSplitChar.Text.Trim().Length < 1)
                {
                    System.Windows.Forms.MessageBox.Show("必须输入备注分隔符！请检查。", "提示信息",
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                aRemarkSplitChar = edtRemarkSplitChar.Text.Trim();
            }

            if (rbtnTextFile.Checked)
            {
                dlgFile.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
            }
            else if (rbtnExcelFile.Checked)
            {
                dlgFile.Filter = "Excel文档(*.xls,*.xlsx)|*.xls;*.xlsx|所有文件(*.*)|*.*";
            }
            else if (rbtnBaseFile.Checked)
            {
                dlgFile.Filter = "术语库文件(*.tmd)|*.tmd|所有文件(*.*)|*.*";
            }
            // The dialog does not ask about existing files (OverwritePrompt is false); the
            // overwrite/append radio decides instead. Cancelling returns without exporting.
            if (dlgFile.ShowDialog() != DialogResult.OK) return;
            aFileName = dlgFile.FileName;
            dlgFile.Dispose();
            bool isAppend = rbtnAppend.Checked;
            bool isOk = false;
            // Set for the termbase target so that export runs after the wait cursor is restored,
            // since it shows its own message boxes and a modal progress form.
            bool isBase = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Refresh();
                // The current-page choice keeps this.Words; the selected choice rebuilds words
                // from item Tags; the all-matching choice queries the network engine or the local
                // engine found by DB.name.
                if (rbtnSelected.Checked)
                {
                    aWords = GetWordsFromItems(this.SelectedItems);
                }
                else if (rbtnAllPage.Checked)
                {
                    if (Global.IsDBmanagerNetVer)
                    {
                        aWords = GlobalNetEngines.netDictEngine.GetTermsByCondition(Condition, DB.name);
                    }
                    else
                    {
                        TermEngine.TermEngine aEngine = GlobalEngines.termEngines.GetEngineByName(DB.name);
                        if (aEngine != null)
                        {
                            aWords = aEngine.GetWordsByCondition(Condition);
                        }
                    }
                }
                Refresh();
                if (rbtnTextFile.Checked)
                {
                    isOk = ExportWordsToText(aWords, aFileName,
                        aFileCodeIndex, aSplitChar, aRemarkSplitChar[0], isAppend);
                }
                else if (rbtnExcelFile.Checked)
                {
                    isOk = ExportWordsToExcel(aWords, aFileName, isAppend);
                }
                else if (rbtnBaseFile.Checked)
                {
                    isBase = true;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // Only the text and Excel exports get a finish or error message here; the termbase
            // path reports through its own dialogs.
            if (!isBase)
            {
                if (isOk)
                {
                    System.Windows.Forms.MessageBox.Show("导出完毕！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("导出过程中发生了错误。", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else if (isBase)
            {
                isOk = ExportWordsToDict(aWords, aFileName, isAppend);
            }
			
        }

        private void btnGet_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// The counts must already be set because the label is computed here; index 0 makes UTF-8
        /// the starting encoding.
        /// </summary>
        private void frmBatchExportWordBegin_Load(object sender, EventArgs e)
        {
            SetRecordLabel();
            cbxFileCode.SelectedIndex = 0;
        }

        //配置文件
        /// <summary>
        /// 读取配置文件到HashTable
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="hashtable"></param>
        public void LoadSettingsToHashTable(string fileName, ref Hashtable hashtable)
        {
            // Null arguments return with the table untouched; otherwise it is cleared first, so a
            // missing or empty file leaves it empty.
            if (fileName == null || hashtable == null) return;
            hashtable.Clear();
            if (!IsFileExists(fileName)) return;
            try
            {
                long aFileSize = GetFileSize(fileName);
                if (aFileSize == 0) return;

                System.IO.StreamReader aS = new System.IO.StreamReader(fileName);
                // A read error stops parsing but keeps the entries already added; the reader is
                // closed in finally.
                try
                {
                    string aValue, key, value;
                    int aLen;
                    // Each non-blank trimmed line is split at its first '=': "Mode = Fast" gives
                    // key "mode" and value "Fast", and "a=b=c" gives key "a" and value "b=c".
                    while ((aValue = aS.ReadLine()) != null)
                    {
                        aValue = aValue.Trim();
                        aLen = aValue.Length;
                        if (aLen > 0)
                        {
                            key = Get1String(aValue, '=').Trim().ToLower();
                            value = Get2String(aValue, '=').Trim();
                            // A line with no '=' or nothing before it is stored whole as the key
                            // with an empty value, so "=x" becomes key "=x"; such keys keep their
                            // letter case.
                            if (key.Length < 1)
                            {
                                key = aValue;
                                value = "";
                            }
                            // Hashtable.Add throws on a duplicate key, which is caught, so the
                            // first occurrence of a key wins.
                            try
                            {
                                hashtable.Add(key, value);
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                }
                catch
                {

                }
                finally
                {
                    aS.Close();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool IsFileExists(string fileName)
        {
            // Null or empty names return false, and any exception from File.Exists counts as not
            // existing.
            bool result = false;
            if (fileName == null) return false;
            if (fileName.Length < 1) return false;
            try
            {
                result = System.IO.File.Exists(fileName);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 去掉文件的只读属性
        /// </summary>
        /// <param name="fileName"></param>
        public void SetFileCanWrite(string fileName)
        {
            // Only the ReadOnly bit is cleared and other attributes are kept; a missing file or an
            // attribute error is ignored.
            if (!IsFileExists(fileName))
            {
                return;
            }
            try
            {
                System.IO.FileInfo f = new System.IO.FileInfo(fileName);
                System.IO.FileAttributes att = f.Attributes;
                if ((att & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    att = att & ~System.IO.FileAttributes.ReadOnly;
                    System.IO.File.SetAttributes(fileName, att);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 取文件大小
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public long GetFileSize(string fileName)
        {
            // Returns 0 for a null, empty or missing path and on any error, so a zero result does
            // not tell an empty file from an absent one.
            long result = 0;
            if (fileName == null) return 0;
            if (fileName.Length < 1) return 0;
            try
            {
                System.IO.FileInfo f = new System.IO.FileInfo(fileName);
                if (!f.Exists) return 0;
                result = f.Length;
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// 取左边部份
        /// </summary>
        /// <param name="value"></param>
        /// <param name="split"></param>
        /// <returns></returns>
        public string Get1String(string value, char split)
        {
            // Returns the text before the first occurrence of split, or "" when split is absent or
            // value is null or empty; "a=b" gives "a".
            string result = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            int index = value.IndexOf(split);
            if (index < 0) return "";
            result = value.Substring(0, index);
            return result;
        }

        /// <summary>
        /// 取右边部份
        /// </summary>
        /// <param name="value"></param>
        /// <param name="split"></param>
        /// <returns></returns>
        public string Get2String(string value, char split)
        {
            // Returns the text after the first occurrence of split, with the same "" cases as
            // Get1String; "a=b=c" gives "b=c".
            string result = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            int index = value.IndexOf(split);
            if (index < 0) return "";
            result = value.Substring(index + 1);
            return result;
        }

        /// <summary>
        /// Each selection radio refreshes the count label when its state changes.
        /// </summary>
        private void rbtnSelected_CheckedChanged(object sender, EventArgs e)
        {
            SetRecordLabel();
        }

        private void rbtnNowPage_CheckedChanged(object sender, EventArgs e)
        {
            SetRecordLabel();
        }

        private void rbtnAllPage_CheckedChanged(object sender, EventArgs e)
        {
            SetRecordLabel();
        }

        /// <summary>
        /// CheckedChanged fires on both the button being cleared and the one being set, so
        /// visibility is recomputed from rbtnTextFile each time.
        /// </summary>
        private void rbtnTextFile_CheckedChanged(object sender, EventArgs e)
        {
            SetFileOptionsVisible();
        }

        private void rbtnExcelFile_CheckedChanged(object sender, EventArgs e)
        {
            SetFileOptionsVisible();
        }

        private void rbtnDictFile_CheckedChanged(object sender, EventArgs e)
        {
            SetFileOptionsVisible();
        }

        /// <summary>
        /// Moves focus to the custom separator box when the custom option becomes checked.
        /// </summary>
        private void rbtnOther_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtnOther.Checked)
            {
                edtSplitChar.Focus();
            }
        }

        /// <summary>
        /// Typing a non-blank character selects the custom option; together with
        /// rbtnOther_CheckedChanged this keeps the radio and the box in agreement.
        /// </summary>
        private void edtSplitChar_TextChanged(object sender, EventArgs e)
        {
            if (edtSplitChar.Text.Trim() != "")
            {
                rbtnOther.Checked = true;
            }
        }
    }
}
