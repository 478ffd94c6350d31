/*
 * Collects batch-export choices and writes the chosen terms to a delimited text file, an Excel
 * sheet or a term-base file. The choices are which records (selected rows, the current page, or
 * everything matching a condition), the format, text encoding and separators, and whether to
 * overwrite or append. The owner fills the public fields (Words, SelectedItems, the three counts,
 * DB, Condition, SourceLan, TargetLan) before showing the form, because Load reads the counts.
 * btnOk_Click checks rights, validates the options, asks for a file name, gathers the words and
 * sends them to ExportWordsToText, ExportWordsToExcel or ExportWordsToDict. The form also carries
 * public file helpers that read name=value lines into a Hashtable, test existence, read size and
 * clear the read-only flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using model;
using System.IO;

namespace WelraNor.TermManager
{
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
        /// <summary>
        /// OverwritePrompt is off, so the save dialog never asks about an existing file; the
        /// 覆盖文件/追加记录 radio pair decides what happens to it.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog dlgFile;
        /// <summary>
        /// The selected index is passed straight through as fileCodeIndex: 0 = UTF-8, 1 = Unicode,
        /// 2 = ANSI, matching the order of the items added below.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxFileCode;
        private System.Windows.Forms.RadioButton rbtnOther;
        private System.Windows.Forms.RadioButton rbtnSplit;
        private System.Windows.Forms.RadioButton rbtnTab;
        private System.Windows.Forms.Label lblSplit;
        private System.Windows.Forms.Panel pnlOptions;
        private System.Windows.Forms.Label lblRecord;
        private System.Windows.Forms.RadioButton rbtnSelected;
        private System.Windows.Forms.RadioButton rbtnNowPage;
        private System.Windows.Forms.GroupBox gbxFileExists;
        private System.Windows.Forms.RadioButton rbtnAppend;
        private System.Windows.Forms.RadioButton rbtnOverWrite;
        /// <summary>
        /// MaxLength is 1, so the custom field separator is at most one character; btnOk_Click uses
        /// Text[0].
        /// </summary>
        private System.Windows.Forms.TextBox edtSplitChar;
        private System.Windows.Forms.Label lblDoWithRecord;
        private System.Windows.Forms.RadioButton rbtnBaseFile;
        private System.Windows.Forms.Panel pnlRemarkSplitChar;
        private System.Windows.Forms.TextBox edtRemarkSplitChar;
        private System.Windows.Forms.Label lblRemarkSplitChar;
        private System.Windows.Forms.Label lblCode;
        /// <summary>
        /// 必要的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// 存储当前页面的记录
        /// </summary>
        public model.Word[] Words = new Word[0];
        /// <summary>
        /// 导出的数据库对象
        /// </summary>
        public model.Database DB = null;
        /// <summary>
        /// 获取当前页面记录时的SQL条件
        /// </summary>
        public string Condition = "1=2";
        /// <summary>
        /// 源语言
        /// </summary>
        public int SourceLan = 0;
        /// <summary>
        /// 目标语言
        /// </summary>
        public int TargetLan = 0;
        /// <summary>
        /// 领域
        /// </summary>
        public int Domain = -1;
        /// <summary>
        /// 选择的记录条数
        /// </summary>
        public int SelectedRecordCount = 0;
        /// <summary>
        /// 本页面包含的记录条数
        /// </summary>
        public int NowPageRecordCount = 0;
        /// <summary>
        /// 所有的记录条数
        /// </summary>
        public int AllPageRecordCount = 0;
        /// <summary>
        /// 被选中的记录项
        /// </summary>
        public ListViewItem[] SelectedItems = new ListViewItem[0];
        /// <summary>
        /// Only builds the controls; the public fields are set by the caller afterwards, and must
        /// be set before the form is shown because Load reads the record counts.
        /// </summary>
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
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not on the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            pnlMain = new Panel();
            lblDoWithRecord = new Label();
            lblRecord = new Label();
            gbxFileExists = new GroupBox();
            rbtnOverWrite = new RadioButton();
            rbtnAppend = new RadioButton();
            gbxExportTo = new GroupBox();
            pnlOptions = new Panel();
            lblCode = new Label();
            cbxFileCode = new ComboBox();
            edtSplitChar = new TextBox();
            rbtnOther = new RadioButton();
            rbtnSplit = new RadioButton();
            rbtnTab = new RadioButton();
            lblSplit = new Label();
            rbtnBaseFile = new RadioButton();
            rbtnExcelFile = new RadioButton();
            rbtnTextFile = new RadioButton();
            gbxSelect = new GroupBox();
            rbtnSelected = new RadioButton();
            rbtnAllPage = new RadioButton();
            rbtnNowPage = new RadioButton();
            btnCancel = new Button();
            btnOk = new Button();
            dlgFile = new SaveFileDialog();
            pnlRemarkSplitChar = new Panel();
            edtRemarkSplitChar = new TextBox();
            lblRemarkSplitChar = new Label();
            pnlMain.SuspendLayout();
            gbxFileExists.SuspendLayout();
            gbxExportTo.SuspendLayout();
            pnlOptions.SuspendLayout();
            gbxSelect.SuspendLayout();
            pnlRemarkSplitChar.SuspendLayout();
            SuspendLayout();
            // 
            // pnlMain
            // 
            pnlMain.Controls.Add(lblDoWithRecord);
            pnlMain.Controls.Add(lblRecord);
            pnlMain.Controls.Add(gbxFileExists);
            pnlMain.Controls.Add(gbxExportTo);
            pnlMain.Controls.Add(gbxSelect);
            pnlMain.Controls.Add(btnCancel);
            pnlMain.Controls.Add(btnOk);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(458, 320);
            pnlMain.TabIndex = 2;
            // 
            // lblDoWithRecord
            // 
            lblDoWithRecord.AutoSize = true;
            lblDoWithRecord.Location = new Point(149, 289);
            lblDoWithRecord.Name = "lblDoWithRecord";
            lblDoWithRecord.Size = new Size(35, 17);
            lblDoWithRecord.TabIndex = 27;
            lblDoWithRecord.Text = "第0条";
            lblDoWithRecord.TextAlign = ContentAlignment.MiddleLeft;
            lblDoWithRecord.Visible = false;
            // 
            // lblRecord
            // 
            lblRecord.AutoSize = true;
            lblRecord.Location = new Point(26, 288);
            lblRecord.Name = "lblRecord";
            lblRecord.Size = new Size(72, 17);
            lblRecord.TabIndex = 26;
            lblRecord.Text = "共有0条记录";
            lblRecord.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // gbxFileExists
            // 
            gbxFileExists.Controls.Add(rbtnOverWrite);
            gbxFileExists.Controls.Add(rbtnAppend);
            gbxFileExists.Location = new Point(17, 224);
            gbxFileExists.Name = "gbxFileExists";
            gbxFileExists.Size = new Size(423, 50);
            gbxFileExists.TabIndex = 2;
            gbxFileExists.TabStop = false;
            gbxFileExists.Text = "文件存在时";
            // 
            // rbtnOverWrite
            // 
            rbtnOverWrite.Checked = true;
            rbtnOverWrite.Location = new Point(33, 19);
            rbtnOverWrite.Name = "rbtnOverWrite";
            rbtnOverWrite.Size = new Size(143, 21);
            rbtnOverWrite.TabIndex = 41;
            rbtnOverWrite.TabStop = true;
            rbtnOverWrite.Text = "覆盖文件";
            // 
            // rbtnAppend
            // 
            rbtnAppend.Location = new Point(195, 19);
            rbtnAppend.Name = "rbtnAppend";
            rbtnAppend.Size = new Size(153, 20);
            rbtnAppend.TabIndex = 40;
            rbtnAppend.Text = "追加记录";
            // 
            // gbxExportTo
            // 
            gbxExportTo.Controls.Add(pnlOptions);
            gbxExportTo.Controls.Add(rbtnBaseFile);
            gbxExportTo.Controls.Add(rbtnExcelFile);
            gbxExportTo.Controls.Add(rbtnTextFile);
            gbxExportTo.Location = new Point(17, 93);
            gbxExportTo.Name = "gbxExportTo";
            gbxExportTo.Size = new Size(423, 120);
            gbxExportTo.TabIndex = 1;
            gbxExportTo.TabStop = false;
            gbxExportTo.Text = "导出到";
            // 
            // pnlOptions
            // 
            pnlOptions.Controls.Add(pnlRemarkSplitChar);
            pnlOptions.Controls.Add(lblCode);
            pnlOptions.Controls.Add(cbxFileCode);
            pnlOptions.Controls.Add(edtSplitChar);
            pnlOptions.Controls.Add(rbtnOther);
            pnlOptions.Controls.Add(rbtnSplit);
            pnlOptions.Controls.Add(rbtnTab);
            pnlOptions.Controls.Add(lblSplit);
            pnlOptions.Location = new Point(7, 50);
            pnlOptions.Name = "pnlOptions";
            pnlOptions.Size = new Size(401, 62);
            pnlOptions.TabIndex = 52;
            // 
            // lblCode
            // 
            lblCode.AutoSize = true;
            lblCode.Location = new Point(17, 10);
            lblCode.Name = "lblCode";
            lblCode.Size = new Size(29, 17);
            lblCode.TabIndex = 59;
            lblCode.Text = "编码";
            lblCode.TextAlign = ContentAlignment.MiddleRight;
            // 
            // cbxFileCode
            // 
            cbxFileCode.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxFileCode.Items.AddRange(new object[] { "UTF-8", "Unicode", "ANSI" });
            cbxFileCode.Location = new Point(51, 7);
            cbxFileCode.Name = "cbxFileCode";
            cbxFileCode.Size = new Size(69, 20);
            cbxFileCode.TabIndex = 58;
            // 
            // edtSplitChar
            // 
            edtSplitChar.Location = new Point(372, 5);
            edtSplitChar.MaxLength = 1;
            edtSplitChar.Name = "edtSplitChar";
            edtSplitChar.Size = new Size(21, 21);
            edtSplitChar.TabIndex = 57;
            edtSplitChar.Text = "|";
            edtSplitChar.TextChanged += new EventHandler(edtSplitChar_TextChanged);
            // 
            // rbtnOther
            // 
            rbtnOther.Checked = true;
            rbtnOther.Location = new Point(306, 5);
            rbtnOther.Name = "rbtnOther";
            rbtnOther.Size = new Size(66, 24);
            rbtnOther.TabIndex = 56;
            rbtnOther.TabStop = true;
            rbtnOther.Text = "自定义";
            rbtnOther.CheckedChanged += new EventHandler(rbtnOther_CheckedChanged);
            // 
            // rbtnSplit
            // 
            rbtnSplit.Location = new Point(249, 5);
            rbtnSplit.Name = "rbtnSplit";
            rbtnSplit.Size = new Size(63, 24);
            rbtnSplit.TabIndex = 54;
            rbtnSplit.Text = "分号";
            // 
            // rbtnTab
            // 
            rbtnTab.Location = new Point(187, 5);
            rbtnTab.Name = "rbtnTab";
            rbtnTab.Size = new Size(61, 24);
            rbtnTab.TabIndex = 53;
            rbtnTab.Text = "Tab符";
            // 
            // lblSplit
            // 
            lblSplit.AutoSize = true;
            lblSplit.Location = new Point(136, 9);
            lblSplit.Name = "lblSplit";
            lblSplit.Size = new Size(42, 17);
            lblSplit.TabIndex = 52;
            lblSplit.Text = "分隔符";
            lblSplit.TextAlign = ContentAlignment.MiddleRight;
            // 
            // rbtnBaseFile
            // 
            rbtnBaseFile.Location = new Point(256, 19);
            rbtnBaseFile.Name = "rbtnBaseFile";
            rbtnBaseFile.Size = new Size(144, 24);
            rbtnBaseFile.TabIndex = 2;
            rbtnBaseFile.Text = "术语库文件";
            rbtnBaseFile.CheckedChanged += new EventHandler(rbtnDictFile_CheckedChanged);
            // 
            // rbtnExcelFile
            // 
            rbtnExcelFile.Location = new Point(146, 19);
            rbtnExcelFile.Name = "rbtnExcelFile";
            rbtnExcelFile.Size = new Size(110, 24);
            rbtnExcelFile.TabIndex = 1;
            rbtnExcelFile.Text = "Excel文件";
            rbtnExcelFile.CheckedChanged += new EventHandler(rbtnExcelFile_CheckedChanged);
            // 
            // rbtnTextFile
            // 
            rbtnTextFile.Checked = true;
            rbtnTextFile.Location = new Point(29, 20);
            rbtnTextFile.Name = "rbtnTextFile";
            rbtnTextFile.Size = new Size(115, 24);
            rbtnTextFile.TabIndex = 0;
            rbtnTextFile.TabStop = true;
            rbtnTextFile.Text = "文本文件";
            rbtnTextFile.CheckedChanged += new EventHandler(rbtnTextFile_CheckedChanged);
            // 
            // gbxSelect
            // 
            gbxSelect.Controls.Add(rbtnSelected);
            gbxSelect.Controls.Add(rbtnAllPage);
            gbxSelect.Controls.Add(rbtnNowPage);
            gbxSelect.Location = new Point(18, 13);
            gbxSelect.Name = "gbxSelect";
            gbxSelect.Size = new Size(422, 67);
            gbxSelect.TabIndex = 0;
            gbxSelect.TabStop = false;
            gbxSelect.Text = "选择";
            // 
            // rbtnSelected
            // 
            rbtnSelected.Location = new Point(28, 12);
            rbtnSelected.Name = "rbtnSelected";
            rbtnSelected.Size = new Size(116, 46);
            rbtnSelected.TabIndex = 2;
            rbtnSelected.Text = "当前选择内容";
            rbtnSelected.CheckedChanged += new EventHandler(rbtnSelected_CheckedChanged);
            // 
            // rbtnAllPage
            // 
            rbtnAllPage.Location = new Point(255, 13);
            rbtnAllPage.Name = "rbtnAllPage";
            rbtnAllPage.Size = new Size(161, 45);
            rbtnAllPage.TabIndex = 1;
            rbtnAllPage.Text = "所有符合当前条件内容";
            rbtnAllPage.CheckedChanged += new EventHandler(rbtnAllPage_CheckedChanged);
            // 
            // rbtnNowPage
            // 
            rbtnNowPage.Checked = true;
            rbtnNowPage.Location = new Point(144, 13);
            rbtnNowPage.Name = "rbtnNowPage";
            rbtnNowPage.Size = new Size(112, 45);
            rbtnNowPage.TabIndex = 0;
            rbtnNowPage.TabStop = true;
            rbtnNowPage.Text = "当前页面内容";
            rbtnNowPage.CheckedChanged += new EventHandler(rbtnNowPage_CheckedChanged);
            // 
            // btnCancel
            // 
            btnCancel.FlatStyle = FlatStyle.Popup;
            btnCancel.Location = new Point(364, 285);
            btnCancel.Name = "btnCancel";
            btnCancel.TabIndex = 4;
            btnCancel.Text = "取消";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnOk
            // 
            btnOk.FlatStyle = FlatStyle.Popup;
            btnOk.Location = new Point(260, 285);
            btnOk.Name = "btnOk";
            btnOk.TabIndex = 3;
            btnOk.Text = "开始";
            btnOk.Click += new EventHandler(btnOk_Click);
            // 
            // dlgFile
            // 
            dlgFile.OverwritePrompt = false;
            // 
            // pnlRemarkSplitChar
            // 
            pnlRemarkSplitChar.Controls.Add(edtRemarkSplitChar);
            pnlRemarkSplitChar.Controls.Add(lblRemarkSplitChar);
            pnlRemarkSplitChar.Location = new Point(4, 36);
            pnlRemarkSplitChar.Name = "pnlRemarkSplitChar";
            pnlRemarkSplitChar.Size = new Size(120, 24);
            pnlRemarkSplitChar.TabIndex = 61;
            // 
            // edtRemarkSplitChar
            // 
            edtRemarkSplitChar.Location = new Point(88, 2);
            edtRemarkSplitChar.MaxLength = 1;
            edtRemarkSplitChar.Name = "edtRemarkSplitChar";
            edtRemarkSplitChar.Size = new Size(26, 21);
            edtRemarkSplitChar.TabIndex = 55;
            edtRemarkSplitChar.Text = "|";
            // 
            // lblRemarkSplitChar
            // 
            lblRemarkSplitChar.AutoSize = true;
            lblRemarkSplitChar.Location = new Point(12, 5);
            lblRemarkSplitChar.Name = "lblRemarkSplitChar";
            lblRemarkSplitChar.Size = new Size(66, 17);
            lblRemarkSplitChar.TabIndex = 54;
            lblRemarkSplitChar.Text = "备注分隔符";
            lblRemarkSplitChar.TextAlign = ContentAlignment.MiddleRight;
            // 
            // frmBatchExportBegin
            // 
            AutoScaleBaseSize = new Size(6, 14);
            ClientSize = new Size(458, 320);
            Controls.Add(pnlMain);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBatchExportBegin";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "批量导出";
            Load += new EventHandler(frmBatchExportWordBegin_Load);
            pnlMain.ResumeLayout(false);
            gbxFileExists.ResumeLayout(false);
            gbxExportTo.ResumeLayout(false);
            pnlOptions.ResumeLayout(false);
            gbxSelect.ResumeLayout(false);
            pnlRemarkSplitChar.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 将当前页面的记录导出为文本文件
        /// </summary>
        /// <param name="words">词条对象数组</param>
        /// <param name="toFileName">导出到的文件</param>
        /// <param name="fileCodeIndex">文件的编码类型：0=UTF-8；1=Unicode；2＝ANSI</param>
        /// <param name="splitChar">分隔符</param>
        /// <param name="isAppend">是否追加记录</param>
        /// <returns></returns>
        private bool ExportWordsToText(Word[] words, string toFileName, int fileCodeIndex, char splitChar, char remarkSplitChar, bool isAppend)
        {
            bool result = false;
            // An empty array returns false before any file is touched, so an existing file is
            // neither deleted nor changed and the caller shows the error message.
            if (words.Length < 1) return false;
            try
            {
                //处理文件存在时的逻辑
                if (File.Exists(toFileName))
                {
                    // When appending, the existing file is kept and the StreamWriter below opens
                    // it in append mode.
                    if (!isAppend)
                    {
                        File.Delete(toFileName);
                    }
                }
                //保存
                string fileName = toFileName;
                // Any index other than 0, 1 or 2, such as -1 when nothing is selected in the combo
                // box, keeps UTF-8.
                System.Text.Encoding encoding = Encoding.UTF8;
                if (fileCodeIndex == 0)
                {
                    encoding = Encoding.UTF8;
                }
                else if (fileCodeIndex == 1)
                {
                    encoding = Encoding.Unicode;
                }
                else if (fileCodeIndex == 2)
                {
                    // Encoding.Default is the system's default code page, which the combo box
                    // labels ANSI.
                    encoding = Encoding.Default;
                }
                // The second argument is isAppend, so new lines continue after the existing
                // content when appending.
                StreamWriter sw = new StreamWriter(fileName, isAppend, encoding);
                try
                {
                    string line;
                    for (int i = 0; i < words.Length; i++)
                    {
                        // Each word becomes one line: Name, the field separator, then Meaning. For
                        // example, Name "apple", Meaning "苹果", tab separator and Remark " fruit "
                        // with remark separator '|' give "apple\t苹果|fruit".
                        line = words[i].Name + splitChar.ToString() + words[i].Meaning;
                        if (words[i].Remark != null)
                        {
                            // The trim is stored back into the Word object itself, so callers
                            // holding the same objects see the trimmed remark afterwards.
                            words[i].Remark = words[i].Remark.Trim();
                            // A null remark, or one that is only whitespace, adds nothing, so the
                            // line ends after Meaning.
                            if (words[i].Remark.Length > 0)
                            {
                                line += remarkSplitChar.ToString() + words[i].Remark;
                            }
                        }
                        sw.WriteLine(line);
                    }
                    result = true;
                }
                catch (Exception err)
                {
                    // A write error is swallowed and only reported as false; the caller shows a
                    // generic error message.
                    string estr = err.Message;
                    result = false;
                }
                finally
                {
                    // Runs on success and on failure, so buffered lines are flushed and the file
                    // handle is released.
                    if (sw != null)
                    {
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception err)
            {
                // The outer catch covers failures in File.Delete and in the StreamWriter
                // constructor, such as a locked file or a bad path.
                string estr = err.Message;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 将当前页面的记录导出为Excel文件
        /// </summary>
        /// <param name="words">词条对象数组</param>
        /// <param name="toFileName">导出到的文件</param>
        /// <param name="isAppend">是否追加记录</param>
        /// <returns></returns>
        private bool ExportWordsToExcel(Word[] words, string toFileName, bool isAppend)
        {
            bool result = false;
            if (words.Length < 1) return false;
            // The "第N条" progress label is shown for the whole loop and hidden at the end. That
            // also happens after a failure, because the catch below does not rethrow.
            lblDoWithRecord.Visible = true;
            ExcelHelper xls = null;
            try
            {
                //处理文件存在时的逻辑
                if (File.Exists(toFileName))
                {
                    if (!isAppend)
                    {
                        File.Delete(toFileName);
                    }
                }
                // Checked again after the possible delete, so this is true only when appending to
                // a file that already exists.
                bool fileExists = File.Exists(toFileName);
                int startLine = 0;
                xls = null;
                if (fileExists)
                {
                    // When appending, new rows start after the count read from "Sheet1", and the
                    // existing workbook is opened; otherwise a new workbook is created.
                    startLine = ExcelHelper.ReadExceRecordCount(toFileName, "Sheet1");
                    xls = new ExcelHelper(toFileName, false);
                }
                else
                {
                    xls = new ExcelHelper(false);
                }
                Word entry = null;
                // Row 1 is the header row. It is written on every export, so an appended export
                // also writes it over row 1 again.
                xls.SetCellValue(1, 1, "名称");
                xls.SetCellValue(1, 2, "解释");
                xls.SetCellValue(1, 3, "备注");
                for (int row = 0; row < words.Length; row++)
                {
                    // Refreshes the "第N条" label for each row so the user sees progress while the
                    // loop blocks the UI thread.
                    SetDoWithRecordLabel(row);
                    entry = (Word)words[row];
                    // Data rows start at startLine + 2, below the header. For a new file
                    // (startLine 0), word 0 goes to row 2; with startLine 5, word 0 goes to row 7
                    // and word 3 to row 10.
                    xls.SetCellValue((int)startLine + row + 2, 1, entry.Name);
                    xls.SetCellValue((int)startLine + row + 2, 2, entry.Meaning);
                    // A null remark leaves column 3 empty. Unlike the text export, the remark is
                    // written untrimmed.
                    if (entry.Remark != null) xls.SetCellValue((int)startLine + row + 2, 3, entry.Remark);
                }
                // An opened workbook is saved back in place; a new one is saved under the chosen
                // name.
                if (fileExists)
                {
                    xls.SaveFile();
                }
                else
                {
                    xls.SaveToFile(toFileName);
                }
                // Setting xls to null after disposal keeps the catch block from disposing it a
                // second time.
                xls.Dispose();
                xls = null;
                result = true;
            }
            catch
            {
                // Any failure leaves result false; a failure during cleanup is ignored as well.
                try
                {
                    if (xls != null) xls.Dispose();
                }
                catch
                {
                }
            }
            lblDoWithRecord.Visible = false;
            return result;
        }

        /// <summary>
        /// Writes the words into a term-base file, either a new one made from the application's
        /// template or an existing one. The actual writing is handed to the modal
        /// frmBatchImportProgress dialog. Returns true once that dialog closes; the success or
        /// error messages come from its events, not from this return value.
        /// </summary>
        private bool ExportWordsToDict(Word[] words, string toFileName, bool isAppend)
        {
            if (words.Length < 1) return false;
            // In the local version, writing into the same folder as the term engines' path is
            // refused. The comparison trims and ignores case.
            if (!Global.IsDBmanagerNetVer)
            {
                if (Share.GetPathFromWholeFileName(toFileName).Trim().ToLower() == GlobalEngines.termEngines.Path.ToLower())
                {
                    MessageBox.Show("不能将数据导出到该路径下！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return false;
                }
            }
            bool fileExists = File.Exists(toFileName);
            string templateFile;
            if (!fileExists)
            {
                // A new file is made by copying template\Template.tmd from the application folder;
                // then the languages are set on it.
                templateFile = Global.CurrentAppPath + "\\template\\Template.tmd";
                File.Copy(templateFile, toFileName, true);
            }
            TermEngine.TermEngine termEngine = new TermEngine.TermEngine(toFileName, false);
            if (!fileExists)
            {
                termEngine.SetSourceLanguage(this.SourceLan);
                termEngine.SetTargetLanguage(this.TargetLan);
            }
            // Checked before any overwrite, so an existing term base with another language pair is
            // rejected untouched. A language value below 1 fails the first test. Otherwise both
            // values must equal this form's: a file with source 1 and target 2 is rejected when
            // the form has source 1 and target 3.
            if ((termEngine.SourceLanguage < 1) || (termEngine.TargetLanguage < 1))
            {
                MessageBox.Show("只能将数据导出到单一语言方向词库中！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            else if ((termEngine.SourceLanguage != SourceLan) || (termEngine.TargetLanguage != TargetLan))
            {
                MessageBox.Show("语言方向不匹配！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            if (fileExists)
            {
                // Overwrite means replacing the existing file with a fresh template copy,
                // reopening it and setting the form's languages. When appending, the file is used
                // as it is.
                if (!isAppend)
                {
                    templateFile = Global.CurrentAppPath + "\\template\\Template.tmd";
                    File.Copy(templateFile, toFileName, true);
                    termEngine = new TermEngine.TermEngine(toFileName, false);
                    termEngine.SetSourceLanguage(this.SourceLan);
                    termEngine.SetTargetLanguage(this.TargetLan);
                }
            }
            // The progress dialog receives the words and a Database built from the engine's name
            // and languages; the domain is passed as -1.
            frmBatchImportProgress dlgProgress = new frmBatchImportProgress();
            dlgProgress.SetWords(words);
            Database db = new Database();
            db.name = termEngine.Name;
            db.SourceLanguage = termEngine.SourceLanguage;
            db.TargetLanguage = termEngine.TargetLanguage;
            dlgProgress.SetDB(db);
            dlgProgress.SourceLan = SourceLan;
            dlgProgress.TargetLan = TargetLan;
            dlgProgress.Domain = -1;

            // These handlers show the final success or error messages; cancelling shows nothing.
            dlgProgress.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
            dlgProgress.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
            dlgProgress.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
            // Blocks until the progress dialog closes.
            dlgProgress.ShowDialog();

            return true;
        }

        /// <summary>
        /// 设置状态条显示的记录数量值
        /// </summary>
        private void SetRecordLabel()
        {
            // Shows the count that matches the checked scope radio button, using the counts
            // supplied by the caller; if none is checked it shows 0.
            int recordNum = 0;
            if (rbtnSelected.Checked)
            {
                recordNum = SelectedRecordCount;
            }
            else if (rbtnNowPage.Checked)
            {
                recordNum = NowPageRecordCount;
            }
            else if (rbtnAllPage.Checked)
            {
                recordNum = AllPageRecordCount;
            }
            lblRecord.Text = "共有" + recordNum.ToString() + "条记录";
        }

        /// <summary>
        /// 设置“第几条“标签
        /// </summary>
        /// <param name="index"></param>
        private void SetDoWithRecordLabel(int index)
        {
            // The index is 0-based and shown 1-based: index 0 shows "第1条". Refresh repaints at
            // once because the export loop does not return to the message loop.
            lblDoWithRecord.Text = "第" + (index + 1).ToString() + "条";
            lblDoWithRecord.Refresh();
        }

        /// <summary>
        /// 设置文件编码label,code及comboBox是否可见
        /// </summary>
        private void SetFileOptionsVisible()
        {
            // The options panel (encoding, field separator, remark separator) applies only to text
            // export, so it is hidden for Excel and term-base exports.
            pnlOptions.Visible = rbtnTextFile.Checked;
        }

        /// <summary>
        /// 获取文件编码的默认索引
        /// </summary>
        /// <returns></returns>
        private int GetFileDefCodeIndex()
        {
            // Returns 0 (UTF-8) when both SourceLan and TargetLan are 2 or less, otherwise 1
            // (Unicode). For example, 1 and 2 give 0, while 1 and 3 give 1.
            if ((SourceLan <= 2) && (TargetLan <= 2))
            {
                return 0;
            }
            else
            {
                return 1;//unicode
            }
        }
        /// <summary>
        /// 获取词条数组
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private Word[] GetWordsFromItems(ListViewItem[] items)
        {
            // Each item's Tag must hold a Word, or the cast throws; a null Tag gives a null entry.
            // A null array gives an empty result.
            if (items == null) return new Word[0];
            Word[] rWords = new Word[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                rWords[i] = (Word)items[i].Tag;
            }
            return rWords;
        }

        /// <summary>
        /// Adds the three names in the same order as the designer list, so indices 0, 1 and 2 keep
        /// mapping to UTF-8, Unicode and ANSI in ExportWordsToText.
        /// </summary>
        private void AddFileEncodingNameToComboBox(ComboBox cbx)
        {
            cbx.Items.Clear();
            cbx.Items.Add("UTF-8");
            cbx.Items.Add("Unicode");
            cbx.Items.Add("ANSI");
        }

        private void DoImportFinished(object sender, EventArgs e)
        {
            // Raised by the progress dialog when a term-base export completes.
            System.Windows.Forms.MessageBox.Show("导入完毕！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        private void DoImportErrorHandle(object sender, EventArgs e)
        {
            // Raised by the progress dialog when a term-base export fails.
            System.Windows.Forms.MessageBox.Show("导入过程中发生错误！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        private void DoImportCanceled(object sender, EventArgs e)
        {
        }


        //****************控件事件****************
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            //当前用户是否具有导出权限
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
                    MessageBox.Show("没有权限！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
            }
            string toFileName = "";
            // Starts from the current page's words. Selected and all-matching records are only
            // resolved after the file name is chosen.
            Word[] wordsWillBeExported = this.Words;
            int recordCount = 0;
            if (rbtnSelected.Checked)
            {
                // The count used for the empty check comes from the scope: the number of selected
                // rows, the current page length, or the AllPageRecordCount supplied by the caller
                // rather than a fresh query.
                recordCount = SelectedItems.Length;
            }
            else if (rbtnNowPage.Checked)
            {
                wordsWillBeExported = this.Words;
                recordCount = wordsWillBeExported.Length;
            }
            else if (rbtnAllPage.Checked)
            {
                recordCount = AllPageRecordCount;
            }
            //判断有没有被选择的
            if (recordCount < 1)
            {
                MessageBox.Show("没有记录可以被导出！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return;
            }
            int fileCodeIndex = cbxFileCode.SelectedIndex;
            // The tab and "|" defaults are used only by the text export; Excel and term-base
            // exports ignore them.
            char splitChar = '\t';
            string remarkSplitChar = "|";
            if (rbtnTextFile.Checked)
            {
                if (rbtnTab.Checked)
                {
                    splitChar = '\t';
                }
                else if (rbtnSplit.Checked)
                {
                    splitChar = ';';
                }
                else if (rbtnOther.Checked)
                {
                    // The custom separator is not trimmed, so a single space is accepted. Only an
                    // empty box is rejected.
                    if (edtSplitChar.Text.Length < 1)
                    {
                        MessageBox.Show("必须输入分隔符号！请检查。", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }
                    splitChar = edtSplitChar.Text[0];
                }
                // The remark separator is trimmed, so a box holding only whitespace is rejected.
                // Only its first character is passed to ExportWordsToText.
                if (edtRemarkSplitChar.Text.Trim().Length < 1)
                {
                    MessageBox.Show("必须输入备注分隔符！请检查。", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }
                remarkSplitChar = edtRemarkSplitChar.Text.Trim();
            }
            // The file filter follows the chosen format; the file name itself is used as typed,
            // without changing its extension.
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
            // Cancelling the save dialog returns with nothing written.
            if (dlgFile.ShowDialog() != DialogResult.OK)
                return;

            toFileName = dlgFile.FileName;
            dlgFile.Dispose();
            // Read here and passed to every exporter, so the same overwrite-or-append choice
            // applies to all three formats.
            bool isAppend = rbtnAppend.Checked;
            bool result = false;//标识导出结果
            bool isDBFile = false;//标识是否是导出到数据库
            try
            {
                // The wait cursor covers fetching the words and the text or Excel export; the
                // finally block restores it even if an exception escapes.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.Refresh();
                // The selected words are taken from the selected rows' Tags. All-matching words
                // are fetched with Condition from the engine named by DB.name; in the local
                // version, if no engine has that name, the array from before is kept.
                if (rbtnSelected.Checked)//选择的记录
                {
                    wordsWillBeExported = GetWordsFromItems(this.SelectedItems);
                }
                else if (rbtnAllPage.Checked)//所有符合条件的记录
                {
                    if (Global.IsDBmanagerNetVer)
                    {
                        wordsWillBeExported = GlobalNetEngines.netDictEngine.GetTermsByCondition(Condition, DB.name);
                    }
                    else
                    {
                        TermEngine.TermEngine te = GlobalEngines.termEngines.GetEngineByName(DB.name);
                        if (te != null)
                        {
                            wordsWillBeExported = te.GetWordsByCondition(Condition);
                        }
                    }

                }
                this.Refresh();
                if (rbtnTextFile.Checked)
                {
                    //导出到文本文件
                    result = ExportWordsToText(wordsWillBeExported, toFileName, fileCodeIndex, splitChar, remarkSplitChar[0], isAppend);
                }
                else if (rbtnExcelFile.Checked)
                {
                    //导出到excel文件
                    result = ExportWordsToExcel(wordsWillBeExported, toFileName, isAppend);
                }
                else if (rbtnBaseFile.Checked)
                {
                    // The term-base export only sets a flag here and runs after the cursor is
                    // restored, because it opens its own modal progress dialog and reports through
                    // that dialog's events.
                    isDBFile = true;
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }

            // The generic done or error message applies only to text and Excel; a false result,
            // including the empty-array case, shows the error.
            if (!isDBFile)
            {
                if (result)
                {
                    MessageBox.Show("导出完毕！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("导出过程中发生了错误。", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            else
            {
                if (isDBFile)
                {
                    result = ExportWordsToDict(wordsWillBeExported, toFileName, isAppend);
                }
            }
        }

        private void btnGet_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the count for the default "current page" scope and selects UTF-8 as the default
        /// encoding.
        /// </summary>
        private void frmBatchExportWordBegin_Load(object sender, System.EventArgs e)
        {
            SetRecordLabel();
            cbxFileCode.SelectedIndex = 0;
        }

        /// <summary>
        /// Clears the table first, so a missing or empty file leaves it empty. Each non-blank line
        /// is trimmed and split at the first '='. The key is trimmed and lower-cased; the value is
        /// trimmed. "Mode = a=b" becomes key "mode" with value "a=b". A line with no '=', or with
        /// nothing before it, is stored whole as the key, not lower-cased, with an empty value. For
        /// a duplicate key the Add throws and is ignored, so the first value wins.
        /// </summary>
        public void LoadSettingsToHashTable(string fileName, ref System.Collections.Hashtable hashtable)
        {
            if (fileName == null) return;
            if (hashtable == null) return;
            hashtable.Clear();

            if (!IsFileExists(fileName))
            {
                return;
            }
            try
            {
                long size = GetFileSize(fileName);
                // A zero size also covers a missing file or a failed lookup, since GetFileSize
                // returns 0 in all those cases.
                if (size == 0) return;

                StreamReader sr = new StreamReader(fileName);
                try
                {
                    String line;
                    int lineLen;
                    string name;
                    string val;
                    while ((line = sr.ReadLine()) != null)
                    {
                        line = line.Trim();
                        lineLen = line.Length;
                        if (lineLen > 0)
                        {
                            name = Get1String(line, '=').Trim().ToLower();
                            val = Get2String(line, '=').Trim();
                            if (name.Length < 1)
                            {
                                name = line;
                                val = "";
                            }
                            try
                            {
                                hashtable.Add(name, val);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Close();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns false for a null or empty name and for any exception, instead of throwing.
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

        /// <summary>
        /// Clears only the ReadOnly flag and keeps the other attributes. The subtraction runs only
        /// when that bit is set, so it removes exactly that bit. Errors are ignored.
        /// </summary>
        public void SetFileCanWrite(string fileName)
        {
            if (!IsFileExists(fileName))
            {
                return;
            }
            try
            {
                FileInfo fileInfo = new FileInfo((string)fileName);
                FileAttributes oldAttrs = fileInfo.Attributes;
                if ((oldAttrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    oldAttrs -= FileAttributes.ReadOnly;
                    File.SetAttributes((string)fileName, oldAttrs);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns 0 for a null or empty name, a missing file or any error, so a 0 result does not
        /// tell an empty file from a missing one.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            long result = 0;
            if (fileName == null) return 0;
            if (fileName.Length < 1) return 0;
            try
            {
                FileInfo fileInfo = new FileInfo((string)fileName);
                if (!fileInfo.Exists) return 0;
                result = fileInfo.Length;
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Returns the text before the first split character: "a=b=c" gives "a". It returns "" when
        /// the character is absent or the input is null or empty.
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
        /// Returns the text after the first split character: "a=b=c" gives "b=c" and "a=" gives "".
        /// It returns "" when the character is absent or the input is null or empty.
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

        private void rbtnSelected_CheckedChanged(object sender, System.EventArgs e)
        {
            SetRecordLabel();
        }

        private void rbtnNowPage_CheckedChanged(object sender, System.EventArgs e)
        {
            SetRecordLabel();
        }

        private void rbtnAllPage_CheckedChanged(object sender, System.EventArgs e)
        {
            SetRecordLabel();
        }

        private void rbtnTextFile_CheckedChanged(object sender, System.EventArgs e)
        {
            SetFileOptionsVisible();
        }

        private void rbtnExcelFile_CheckedChanged(object sender, System.EventArgs e)
        {
            SetFileOptionsVisible();
        }

        private void rbtnDictFile_CheckedChanged(object sender, System.EventArgs e)
        {
            SetFileOptionsVisible();
        }

        private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
        {
            // Choosing the custom option moves focus into the separator box so the character can
            // be typed at once.
            if (rbtnOther.Checked)
            {
                edtSplitChar.Focus();
            }
        }

        private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
        {
            // Typing any non-blank character selects the custom option. Clearing the box does not
            // change which separator is selected.
            if (edtSplitChar.Text.Trim() != "")
            {
                rbtnOther.Checked = true;
            }
        }

    }
}
