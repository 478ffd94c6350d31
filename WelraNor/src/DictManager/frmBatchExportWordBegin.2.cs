/*
 * A dialog that exports dictionary words to a text file, an Excel file or a dictionary file. The
 * caller fills the public fields (words, database, language pair, query condition, record counts,
 * selected list items) before showing it; Load then shows the record count and preselects the
 * first encoding. btnOk_Click checks user rights in the network build and validates the
 * separators, then asks for a file name and gathers the words: the page array, the selected items,
 * or a fresh query by Condition. It hands them to ExportWordsToText or ExportWordsToExcel and
 * reports the result. For a dictionary file, ExportWordsToDict runs only after the wait cursor is
 * reset, and it reports through its own messages. The remaining public helpers read "name=value"
 * settings files and query file existence and size.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using model;

namespace WelraNor.DictManager
{
	/// <summary>
	/// frmBatchExportWordBegin 的摘要说明。
	/// </summary>
	public class frmBatchExportWordBegin : System.Windows.Forms.Form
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
		/// Only the first character is read by btnOk_Click, and typing any non-blank text here also
		/// checks rbtnOther through edtSplitChar_TextChanged.
		/// </summary>
		private System.Windows.Forms.TextBox edtSplitChar;
		private System.Windows.Forms.Label lblDoWithRecord;
		private System.Windows.Forms.RadioButton rbtnBaseFile;
		private System.Windows.Forms.Panel pnlRemarkSplitChar;
		/// <summary>
		/// Trimmed before use, and only its first character goes between meaning and remark in text
		/// export; a blank entry blocks text export.
		/// </summary>
		private System.Windows.Forms.TextBox edtRemarkSplitChar;
		private System.Windows.Forms.Label lblRemarkSplitChar;
		private System.Windows.Forms.Label lblCode;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// 当前页面单词记录集
		/// </summary>
		public Word[] Words = new Word[0];

		/// <summary>
		/// 导出数据库
		/// </summary>
		public Database DB = null;
		/// <summary>
		/// 源语言
		/// </summary>
		public int SourceLan = 0;
		/// <summary>
		/// 目标语言
		/// </summary>
		public int TargetLan = 0;
		/// <summary>
		/// 专业领域
		/// </summary>
		public int Domain = -1;
		/// <summary>
		/// 当前查询条件
		/// </summary>
		public string Condition = "1=2";
		/// <summary>
		/// 所选择的记录数
		/// </summary>
		public int SelectedRecordCount = 0;
		/// <summary>
		/// 当前页记录数
		/// </summary>
		public int NowPageRecordCount = 0;
		/// <summary>
		/// 当前页所有记录数
		/// </summary>
		public int AllPageRecordCount = 0;
		/// <summary>
		/// 所选择的列表项
		/// </summary>
		public System.Windows.Forms.ListViewItem[] SelectedItems = new ListViewItem[0];
		/// <summary>
		/// Only builds the controls; the public fields must be set before the form is shown,
		/// because the Load handler reads the record counts.
		/// </summary>
		public frmBatchExportWordBegin()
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
			// True when called through Dispose(), so owned components are released; on the
			// finalizer path only the base class runs.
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
			this.pnlMain.Size = new System.Drawing.Size(458, 312);
			this.pnlMain.TabIndex = 2;
			// 
			// lblDoWithRecord
			// 
			this.lblDoWithRecord.AutoSize = true;
			this.lblDoWithRecord.Location = new System.Drawing.Point(149, 279);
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
			this.lblRecord.Location = new System.Drawing.Point(26, 278);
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
			this.gbxFileExists.Location = new System.Drawing.Point(17, 214);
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
			this.rbtnOverWrite.Size = new System.Drawing.Size(135, 21);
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
			this.gbxExportTo.Size = new System.Drawing.Size(423, 112);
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
			this.pnlOptions.Location = new System.Drawing.Point(7, 46);
			this.pnlOptions.Name = "pnlOptions";
			this.pnlOptions.Size = new System.Drawing.Size(409, 64);
			this.pnlOptions.TabIndex = 52;
			// 
			// lblCode
			// 
			this.lblCode.AutoSize = true;
			this.lblCode.Location = new System.Drawing.Point(18, 10);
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
			this.cbxFileCode.Size = new System.Drawing.Size(65, 20);
			this.cbxFileCode.TabIndex = 58;
			// 
			// edtSplitChar
			// 
			this.edtSplitChar.Location = new System.Drawing.Point(376, 5);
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
			this.rbtnOther.Location = new System.Drawing.Point(310, 5);
			this.rbtnOther.Name = "rbtnOther";
			this.rbtnOther.Size = new System.Drawing.Size(64, 24);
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
			this.rbtnTab.Location = new System.Drawing.Point(181, 5);
			this.rbtnTab.Name = "rbtnTab";
			this.rbtnTab.Size = new System.Drawing.Size(67, 24);
			this.rbtnTab.TabIndex = 53;
			this.rbtnTab.Text = "Tab符";
			// 
			// lblSplit
			// 
			this.lblSplit.AutoSize = true;
			this.lblSplit.Location = new System.Drawing.Point(135, 9);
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
			this.rbtnBaseFile.Size = new System.Drawing.Size(136, 24);
			this.rbtnBaseFile.TabIndex = 2;
			this.rbtnBaseFile.Text = "词库文件";
			this.rbtnBaseFile.CheckedChanged += new System.EventHandler(this.rbtnDictFile_CheckedChanged);
			// 
			// rbtnExcelFile
			// 
			this.rbtnExcelFile.Location = new System.Drawing.Point(146, 19);
			this.rbtnExcelFile.Name = "rbtnExcelFile";
			this.rbtnExcelFile.Size = new System.Drawing.Size(102, 24);
			this.rbtnExcelFile.TabIndex = 1;
			this.rbtnExcelFile.Text = "Excel文件";
			this.rbtnExcelFile.CheckedChanged += new System.EventHandler(this.rbtnExcelFile_CheckedChanged);
			// 
			// rbtnTextFile
			// 
			this.rbtnTextFile.Checked = true;
			this.rbtnTextFile.Location = new System.Drawing.Point(29, 20);
			this.rbtnTextFile.Name = "rbtnTextFile";
			this.rbtnTextFile.Size = new System.Drawing.Size(107, 24);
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
			this.rbtnSelected.Location = new System.Drawing.Point(28, 16);
			this.rbtnSelected.Name = "rbtnSelected";
			this.rbtnSelected.Size = new System.Drawing.Size(116, 40);
			this.rbtnSelected.TabIndex = 2;
			this.rbtnSelected.Text = "当前选择内容";
			this.rbtnSelected.CheckedChanged += new System.EventHandler(this.rbtnSelected_CheckedChanged);
			// 
			// rbtnAllPage
			// 
			this.rbtnAllPage.Location = new System.Drawing.Point(257, 17);
			this.rbtnAllPage.Name = "rbtnAllPage";
			this.rbtnAllPage.Size = new System.Drawing.Size(159, 39);
			this.rbtnAllPage.TabIndex = 1;
			this.rbtnAllPage.Text = "所有符合当前条件内容";
			this.rbtnAllPage.CheckedChanged += new System.EventHandler(this.rbtnAllPage_CheckedChanged);
			// 
			// rbtnNowPage
			// 
			this.rbtnNowPage.Checked = true;
			this.rbtnNowPage.Location = new System.Drawing.Point(144, 17);
			this.rbtnNowPage.Name = "rbtnNowPage";
			this.rbtnNowPage.Size = new System.Drawing.Size(112, 39);
			this.rbtnNowPage.TabIndex = 0;
			this.rbtnNowPage.TabStop = true;
			this.rbtnNowPage.Text = "当前页面内容";
			this.rbtnNowPage.CheckedChanged += new System.EventHandler(this.rbtnNowPage_CheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(364, 275);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(260, 275);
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
			this.pnlRemarkSplitChar.Location = new System.Drawing.Point(2, 36);
			this.pnlRemarkSplitChar.Name = "pnlRemarkSplitChar";
			this.pnlRemarkSplitChar.Size = new System.Drawing.Size(118, 24);
			this.pnlRemarkSplitChar.TabIndex = 60;
			// 
			// edtRemarkSplitChar
			// 
			this.edtRemarkSplitChar.Location = new System.Drawing.Point(87, 2);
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
			// frmBatchExportWordBegin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(458, 312);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchExportWordBegin";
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

		#region 功能函数
		/// <summary>
		/// 将单词数组中的单词导出到文本文件
		/// </summary>
		/// <param name="words">单词数组</param>
		/// <param name="toFileName">目标文本全文件名称</param>
		/// <param name="fileCodeIndex">文件编码</param>
		/// <param name="splitChar">名词和解释之间的分隔符</param>
		/// <param name="remarkSplitChar">和备注之间的分隔符</param>
		/// <param name="isAppend">是否是添加</param>
		private bool ExportWordsToText(Word[] words,string toFileName,int fileCodeIndex,char splitChar,char remarkSplitChar,bool isAppend)
		{
			// Stays false unless the inner finally closes the writer and no exception reaches the
			// outer catch.
			bool rtn = false;
			// An empty array touches no file and returns false, which btnOk_Click shows as an
			// export error.
			if(words.Length<1) return false;
			try
			{
				// 1 是否已经存在目标文件
				if(File.Exists(toFileName))
				{
					// In overwrite mode the old file is removed first; in append mode it is kept
					// and the writer adds to its end.
					if(!isAppend)
					{
						File.Delete(toFileName);
					}
				}
				// 2 创建导出文件
				// 添加或生成单词文件
				string fileName = toFileName;
				// UTF-8 is also the result for any index outside 0..2, such as -1 when no combo
				// item is selected.
				System.Text.Encoding encoding = System.Text.Encoding.UTF8;
				if(fileCodeIndex ==0)
				{
					encoding = System.Text.Encoding.UTF8;
				}
				else if(fileCodeIndex ==1)
				{
					encoding = System.Text.Encoding.Unicode;
				}
				else if(fileCodeIndex ==2)
				{
					// Encoding.Default is the system's ANSI code page, matching the "ANSI" entry
					// at index 2.
					encoding = System.Text.Encoding.Default;
				}
				StreamWriter file = new StreamWriter(fileName,isAppend,encoding);
				try
				{
					string line = "";
					for(int i=0;i<words.Length;i++)
					{
						// Example: Name "apple", Meaning "苹果", splitChar '\t', Remark " fruit ",
						// remarkSplitChar '|' gives the line "apple\t苹果|fruit".
						line = words[i].Name + splitChar.ToString() +  words[i].Meaning;
						if(words[i].Remark!=null)
						{
							// The trimmed remark is written back onto the Word object, so the
							// caller's array also changes.
							words[i].Remark = words[i].Remark.Trim();
							if(words[i].Remark.Length>0)
							{
								line = line + remarkSplitChar.ToString()+words[i].Remark;
							}
						}
						file.WriteLine(line);
					}
				}
				catch (Exception ex)
				{
					string em = ex.Message;
					rtn = false;
					// Trace on a write error: this sets false and rethrows, the finally closes the
					// file and sets true, then the outer catch sets false again, so the method
					// returns false.
					throw;
				}
				finally
				{
					if(file!=null)
					{
						file.Flush();
						file.Close();
						rtn = true;
					}
				}
			}
			catch(Exception ex)
			{
				// Errors from File.Delete, from opening the writer, or rethrown write errors end
				// here, so the method returns false instead of throwing.
				string em = ex.Message;
				rtn = false;
			}
			return rtn;
		}

		/// <summary>
		/// 将单词数组中的单词导出到Excel文件
		/// </summary>
		/// <param name="words">单词数组</param>
		/// <param name="toFileName">目标Excel全文件名称</param>
		/// <param name="isAppend">是否是添加</param>
		private bool ExportWordsToExcel(Word[] words,string toFileName,bool isAppend)
		{
			bool rtn = false;
			if(words.Length<1) return false;
			// Shown while SetDoWithRecordLabel counts rows, and hidden again before returning.
			lblDoWithRecord.Visible = true;
			ExcelHelper excel = null;
			try
			{
				if(File.Exists(toFileName))
				{
					if(!isAppend)
					{
						File.Delete(toFileName);
					}
				}
				// 判断目标文件是否存在
				bool isFileExists = File.Exists(toFileName);
				// Number of rows already in Sheet1 when appending; stays 0 for a new workbook.
				int rowCount = 0;
				// 创建或载入EXCEL文件
				excel = null;
				if(isFileExists)
				{
					// 读入当前文件行数
					rowCount = ExcelHelper.ReadExceRecordCount(toFileName,"Sheet1");
					// 载入文件
					excel = new ExcelHelper(toFileName,false);
				}
				else
				{
					excel = new ExcelHelper(false);
				}
				Word word = null;
				// 将数据导入目标文件
				excel.SetCellValue(1,1,"名称");
				excel.SetCellValue(1,2,"解释");
				excel.SetCellValue(1,3,"备注");
				for(int i=0;i<words.Length;i++)
				{
					SetDoWithRecordLabel(i);
					word = words[i];
					// Example: appending to a file whose count reads 5 puts word 0 in row 7 and
					// word 1 in row 8; a new file puts word 0 in row 2.
					excel.SetCellValue(rowCount+i+2,1,word.Name);
					excel.SetCellValue(rowCount+i+2,2,word.Meaning);
					// A null remark leaves column 3 empty.
					if(word.Remark!=null)
						excel.SetCellValue(rowCount+i+2,3,word.Remark);
				}
				// A loaded workbook is saved in place; a new one is saved under the chosen name.
				if(isFileExists)
				{
					excel.SaveFile();
				}
				else
				{
					excel.SaveToFile(toFileName);
				}
				// Disposed and nulled here so the finally block does not dispose it a second time
				// after success.
				excel.Dispose();
				excel = null;
				rtn = true;
			}
			catch
			{
			}
			finally
			{
				// Any failure skips to here with rtn still false, and the workbook is still
				// released.
				if(excel!=null)
				{
					excel.Dispose();
				}
			}

			lblDoWithRecord.Visible = false;
			return rtn;
		}

		/// <summary>
		/// 将单词数组中的单词导出到指定词库文件
		/// </summary>
		/// <param name="words">单词数组</param>
		/// <param name="toFileName">目标词库文件名称</param>
		/// <param name="isAppend">是否是添加</param>
		private bool ExportWordsToDict(Word[] words,string toFileName,bool isAppend)
		{
			if(words.Length<1) return false;
			// In the local build, writing into the folder at GlobalEngines.dictEngines.Path is
			// refused; the comparison ignores case and trims the target folder.
			if(!Global.IsDBmanagerNetVer)
			{
				if(Share.GetPathFromWholeFileName(toFileName).Trim().ToLower() == GlobalEngines.dictEngines.Path.ToLower())
				{
					MessageBox.Show("不能将数据导出到该路径下！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}

			// 判断目标文件是否存在
			bool isFileExists = File.Exists(toFileName);
			string templetFileName;
			// A missing target is created by copying Template.did from the application's template
			// folder, then opened.
			if(!isFileExists)
			{
				templetFileName = Global.CurrentAppPath+"\\template\\Template.did";
				File.Copy(templetFileName,toFileName,true);
			}

			// 载入目标词库
			DictEngine.DictEngine engine = new DictEngine.DictEngine(toFileName,false);
			// 语言方向检查
			if(!isFileExists)
			{
				// A freshly copied file takes the language pair of this dialog.
				engine.SetSourceLanguage(this.SourceLan);
				engine.SetTargetLanguage(this.TargetLan);
			}
			// A language value below 1 in either direction rejects the file.
			if(engine.SourceLanguage<1 || engine.TargetLanguage <1)
			{
				MessageBox.Show("只能将数据导出到单一语言方向词库中！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			// An existing file must have exactly the same source and target language as the
			// exported words.
			if(engine.SourceLanguage != this.SourceLan || engine.TargetLanguage != this.TargetLan) 
			{
				MessageBox.Show("语言方向不匹配！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			// The language checks run against the old file first; only then is it replaced by the
			// template copy, reopened and given this dialog's languages.
			if(isFileExists)
			{
				if(!isAppend)
				{
					templetFileName = Global.CurrentAppPath+"\\template\\Template.did";
					File.Copy(templetFileName,toFileName,true);
					engine = new DictEngine.DictEngine(toFileName,false);
					engine.SetSourceLanguage(this.SourceLan);
					engine.SetTargetLanguage(this.TargetLan);
				}
			}

			// 导出词条
			frmBatchImportProgress frm = new frmBatchImportProgress();
			// The writing itself is done by frmBatchImportProgress; this method only builds a
			// Database from the engine's name and languages and shows that dialog modally.
			frm.SetWords(words);
			Database db = new Database();
			db.name = engine.Name;
			db.SourceLanguage = engine.SourceLanguage;
			db.TargetLanguage = engine.TargetLanguage;
			frm.SetDB(db);
			frm.SourceLan = this.SourceLan;
			frm.TargetLan = this.TargetLan;
			frm.Domain = -1;
			frm.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			frm.ShowDialog(); 
			// Returns true once the progress dialog closes, whatever happened there; the outcome
			// is reported by the attached handlers.
			return true;
		}
		#endregion

		#region 界面控制
		/// <summary>
		/// 显示记录数
		/// </summary>
		private void SetRecordLabel()
		{
			// Stays 0 if no selection radio is checked.
			int count = 0;
			if(this.rbtnSelected.Checked)
				count = this.SelectedRecordCount;
			else if(this.rbtnNowPage.Checked)
				count = this.NowPageRecordCount;
			else if(this.rbtnAllPage.Checked)
				count = this.AllPageRecordCount;
			this.lblRecord.Text = "共有"+count.ToString()+"条记录";
		}

		/// <summary>
		/// 显示正在处理第几条
		/// </summary>
		private void SetDoWithRecordLabel(int index)
		{
			// index is zero-based and the label is one-based: index 0 shows "第1条".
			this.lblDoWithRecord.Text = "第"+(index+1).ToString()+"条";
			// Refresh repaints at once, because the export loop runs on the UI thread without
			// pumping messages.
			this.lblDoWithRecord.Refresh();
		}

		private void SetFileOptionsVisible()
		{
			// The encoding and separator options apply only to text export, so they are hidden for
			// the other formats.
			pnlOptions.Visible = rbtnTextFile.Checked;
		}

		/// <summary>
		/// Both language codes at most 2 give index 0 (UTF-8); otherwise index 1 (Unicode), e.g.
		/// SourceLan 1 and TargetLan 3 give 1.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if(SourceLan<=2 && TargetLan <=2)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

		private Word[] GetWordsFromItems(ListViewItem[] items)
		{
			// A null array yields an empty one; each item's Tag must hold a Word, or the cast
			// throws.
			if(items==null) return new Word[0];
			Word[] word = new Word[items.Length];
			for(int i=0;i<items.Length;i++)
			{
				word[i] = (Word)items[i].Tag;
			}
			return word;
		}

		/// <summary>
		/// 添加可用文件编码格式
		/// </summary>
		private void AddFileEncodingNameToComboBox(ComboBox cbx)
		{
			// Refills with the same three entries in the designer's order, so indices 0..2 keep
			// matching the encodings in ExportWordsToText.
			cbx.Items.Clear();
			cbx.Items.Add("UTF-8");
			cbx.Items.Add("Unicode");
			cbx.Items.Add("ANSI");
		}
		#endregion

		#region 事件处理函数
		/// <summary>
		/// Attached to the progress dialog in ExportWordsToDict; finish and error show a message,
		/// cancel does nothing.
		/// </summary>
		private void DoImportFinished(object sender,EventArgs e)
		{
			MessageBox.Show("导入完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}
		private void DoImportErrorHandle(object sender,EventArgs e)
		{
			MessageBox.Show("导入过程中发生错误！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Stop);
		}
		private void DoImportCanceled(object sender,EventArgs e)
		{
		}
		#endregion

		#region 按钮处理
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// In the network build, a user named admin (any case) passes; anyone else needs right
			// "9005" from netUserEngine.
			if(Global.IsDBmanagerNetVer)
			{
				bool hasRight = false;
				if(Global.UserName.ToLower()=="admin")
				{
					hasRight = true;
				}
				else
				{
					hasRight =  GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"9005");
				}
				if(!hasRight)
				{
					MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}

			string fileName = "";
			// Starts as the page array; the selected and all-page cases replace it later inside
			// the try block.
			Word[] words = Words;
			int recordCount = 0;
			// This count only guards against an empty export: selected uses the item count and
			// all-page uses the caller's count, before any words are fetched.
			if(rbtnSelected.Checked)
			{
				recordCount = SelectedItems.Length;
			}
			else if(rbtnNowPage.Checked)
			{
				words = this.Words;
				recordCount = words.Length;
			}
			else if(rbtnAllPage.Checked)
			{
				recordCount = AllPageRecordCount;
			}
			if(recordCount<1)
			{
				MessageBox.Show("没有记录可以被导出！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			int fileCodeIndex = cbxFileCode.SelectedIndex;
			// These defaults stand for Excel and dictionary export, which ignore the separators.
			char splitChar = '\t';
			string remarkSplitChar = "|";
			if(rbtnTextFile.Checked)
			{
				if(rbtnTab.Checked)
				{
					splitChar = '\t';
				}
				else if(rbtnSplit.Checked)
				{
					splitChar = ';';
				}
				else if(rbtnOther.Checked)
				{
					if(edtSplitChar.Text.Length<1)
					{
						MessageBox.Show("必须输入分隔符号！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
					// MaxLength 1 makes the first character the whole entry; it is not trimmed, so
					// a space is accepted, unlike the remark separator.
					splitChar = edtSplitChar.Text[0];
				}

				// Example: a remark separator of " " trims to empty and is rejected.
				if(edtRemarkSplitChar.Text.Trim().Length<1)
				{
					MessageBox.Show("必须输入备注分隔符！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				remarkSplitChar = edtRemarkSplitChar.Text.Trim();
			}
			// OverwritePrompt is false, so an existing file is handled only by the overwrite or
			// append choice.
			if(rbtnTextFile.Checked)
			{
				dlgFile.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
			}
			else if(rbtnExcelFile.Checked)
			{
				dlgFile.Filter = "Excel文档(*.xls,*.xlsx)|*.xls;*.xlsx|所有文件(*.*)|*.*";
			}
			else if(rbtnBaseFile.Checked)
			{
				dlgFile.Filter = "词库文件(*.did)|*.did|所有文件(*.*)|*.*";
			}
			if(dlgFile.ShowDialog()!=DialogResult.OK) return;
			fileName = dlgFile.FileName;
			dlgFile.Dispose();
			bool isAppend = rbtnAppend.Checked;
			
			bool rtn = false;
			bool isOKExportToDict = false;
			try
			{
				// The wait cursor covers fetching and writing; the finally restores it even if the
				// query throws.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				this.Refresh();
				if(rbtnSelected.Checked)
				{
					words = GetWordsFromItems(SelectedItems);
				}
				else if(rbtnAllPage.Checked)
				{
					// All-page export queries by Condition and DB.name, through netDictEngine in
					// the network build or through the named local engine otherwise.
					if(Global.IsDBmanagerNetVer)
					{
						words = GlobalNetEngines.netDictEngine.GetWordsByCondition(Condition,DB.name);
					}
					else
					{
						DictEngine.DictEngine engine = GlobalEngines.dictEngines.GetEngineByName(DB.name);
						if(engine!=null)
						{
							words = engine.GetWordsByCondition(Condition);
						}
					}
				}
				this.Refresh();
				if(rbtnTextFile.Checked)
				{
					rtn = ExportWordsToText(words,fileName,fileCodeIndex,splitChar,remarkSplitChar[0],isAppend);
				}
				else if(rbtnExcelFile.Checked)
				{
					rtn = ExportWordsToExcel(words,fileName,isAppend);
				}
				else if(rbtnBaseFile.Checked)
				{
					// Dictionary export is only flagged here and runs after the cursor is
					// restored, because it opens its own dialogs.
					isOKExportToDict = true;
				}
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			// Text and Excel results are announced here; dictionary export reports through its own
			// message boxes and handlers.
			if(!isOKExportToDict)
			{
				if(rtn)
				{
					MessageBox.Show("导出完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show("导出过程中发生了错误。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			else
			{
				if(isOKExportToDict)
				{
					rtn = ExportWordsToDict(words,fileName,isAppend);
				}
			}
		}
		private void btnGet_Click(object sender, System.EventArgs e)
		{

		}
		#endregion

		private void frmBatchExportWordBegin_Load(object sender, System.EventArgs e)
		{
			// 设置选项
			SetRecordLabel();
			// Index 0 is UTF-8, matching the encoding ExportWordsToText picks for that index.
			cbxFileCode.SelectedIndex = 0;
		}

		#region 系统函数
		/// <summary>
		/// Each non-blank line becomes a key and value split at the first '=': "Width = 20" becomes
		/// "width" → "20". A line with no '=', or starting with '=', is stored whole as the key
		/// with an empty value.
		/// </summary>
		public void LoadSettingsToHashTable(string fileName,ref Hashtable hashtable)
		{
			if(fileName==null || hashtable==null) return;
			// Cleared first, so a missing or empty file leaves an empty table.
			hashtable.Clear();
			if(!this.IsFileExists(fileName))
			{
				return;
			}
			try
			{

				long handlefileSize = GetFileSize(fileName);
				if(handlefileSize==0) return;
				StreamReader file = new StreamReader(fileName);
				try
				{
					string line;
					string name;
					string value;
					int len=0;
					while((line=file.ReadLine()) != null)
					{
						line = line.Trim();
						len = line.Length;
						if(len>0)
						{
							name = this.Get1String(line,'=').Trim().ToLower();
							value = this.Get2String(line,'=').Trim();
							if(name.Length<1)
							{
								name = line;
								value = "";
							}
							try
							{
								// A duplicate key makes Add throw; the exception is swallowed, so
								// the first value wins.
								hashtable.Add(name,value);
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
					if(file!=null)
					{
						file.Close();
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// 判断文件是否存在
		/// </summary>
		public bool IsFileExists(string fileName)
		{
			bool rtn = false;
			if(fileName==null) return false;
			if(fileName.Length<1) return false;
			try
			{
				rtn = File.Exists(fileName);
			}
			catch
			{
				rtn = false;
			}
			return rtn;
		}
		/// <summary>
		/// 设置文件为可写
		/// </summary>
		public void SetFileCanWrite(string fileName)
		{
			if(!IsFileExists(fileName)) return;
			try
			{
				FileInfo fInfo = new FileInfo(fileName);
				FileAttributes attribute = fInfo.Attributes;
				// FileAttributes.ReadOnly has the value 1, so subtracting 1 clears just that flag
				// once it is known to be set.
				if((attribute & FileAttributes.ReadOnly)==FileAttributes.ReadOnly)
				{
					attribute -= 1;
					File.SetAttributes(fileName,attribute);
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// 获得文件大小
		/// </summary>
		public long GetFileSize(string fileName)
		{
			long rtn = 0;
			if(fileName==null) return 0;
			if(fileName.Length<1) return 0;
			try
			{
				FileInfo fileInfo = new FileInfo(fileName);
				// A missing file and an empty file both give 0.
				if(!fileInfo.Exists) return 0;
				rtn = fileInfo.Length;
			}
			catch
			{
				rtn = 0;
			}
			return rtn;
		}
		/// <summary>
		/// 取一个字符串从头部直至给定分割符合的字符串
		/// </summary>
		public string Get1String(string value,char split)
		{
			string rtn = value;
			if(value==null) return "";
			if(value.Length<1) return "";
			// Splits at the first occurrence: for "a=b=c", Get1String gives "a" and Get2String
			// gives "b=c".
			int pos = value.IndexOf(split);
			// Without the separator the result is empty, not the whole string; Get2String does the
			// same.
			if(pos<0) return "";
			rtn = value.Substring(0,pos);
			return rtn;
		}
        /// <summary>
        /// 取一个字符串从分割符后面到尾部的字符串
        /// </summary>
        public string Get2String(string value, char split)
		{
			string rtn = value;
			if(value==null) return "";
			if(value.Length<1) return "";
			int pos = value.IndexOf(split);
			if(pos<0) return "";
			rtn = value.Substring(pos+1);
			return rtn;
		}
		#endregion
		/// <summary>
		/// Checking one radio also unchecks another, and both raise this event; the label ends up
		/// reflecting the checked one.
		/// </summary>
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

		/// <summary>
		/// All three format radios call the same method, so the options panel follows whichever one
		/// ends up checked.
		/// </summary>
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
			// Moves focus to the custom separator box so it can be typed at once.
			if(this.rbtnOther.Checked)
			{
				edtSplitChar.Focus();
			}
		}

		private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
		{
			// Non-blank text selects the custom separator; clearing the box leaves the current
			// radio choice alone.
			if(edtSplitChar.Text.Trim()!="")
			{
				this.rbtnOther.Checked = true;
			}
		}
	}
}
