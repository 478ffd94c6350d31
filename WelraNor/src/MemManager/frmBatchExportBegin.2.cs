/*
 * A modal dialog that exports translation-memory records (Sent objects with a Source and a
 * Meaning) to a delimited text file, an Excel sheet, a TMX XML file or a .mem memory base. The
 * opener fills the public fields (Sents, SelectedItems, the record counts, DB, Condition and the
 * language ids) before showing it, and the radio buttons then pick the scope of records, the
 * format and whether an existing file is overwritten or extended. btnOk_Click checks rights and
 * inputs, asks for a target file, builds the sentence array for the chosen scope and dispatches to
 * one ExportSentsTo* method. Text, Excel and TMX exports return a bool that btnOk_Click reports,
 * while the memory-base export hands the records to a progress form whose events report the
 * outcome. The settings-loading, file and string helpers near the end use none of the form's
 * fields.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data.OleDb;

using System.Text;
using System.IO;

using MemEngine;
using ClickEngine;
using NetEngine;
using model;
namespace WelraNor.MemManager
{
	/// <summary>
	/// Summary description for frmBatchExportBegin.
	/// </summary>
	public class frmBatchExportBegin : System.Windows.Forms.Form
	{
		/// <summary>
		/// Designer-created controls; the three group boxes each hold mutually exclusive radio
		/// choices that are read only when the Start button is clicked.
		/// </summary>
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
		private System.Windows.Forms.RadioButton rbtnTab;
		private System.Windows.Forms.Label lblSplit;
		private System.Windows.Forms.Panel pnlOptions;
		private System.Windows.Forms.Label lblRecord;
		private System.Windows.Forms.RadioButton rbtnSelected;
		private System.Windows.Forms.RadioButton rbtnNowPage;
		private System.Windows.Forms.GroupBox gbxFileExists;
		private System.Windows.Forms.RadioButton rbtnAppend;
		private System.Windows.Forms.RadioButton rbtnOverWrite;
		private System.Windows.Forms.TextBox edtSplitChar;
		private System.Windows.Forms.Label lblDoWithRecord;
		private System.Windows.Forms.RadioButton rbtnBaseFile;
		private System.Windows.Forms.RadioButton rbtnTMXFile;
		private System.Windows.Forms.Label lblCode;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Records of the current page; they are the default export set and give the current-page
		/// count checked in btnOk_Click. It starts as an empty array so Length checks work before
		/// the opener assigns it.
		/// </summary>
		public Sent[] Sents = new Sent[0];
		/// <summary>
		/// Its name selects the local engine for the all-pages export, and its language ids fill
		/// the TMX srclang and tuv lang attributes; the TMX and all-pages paths dereference it.
		/// </summary>
		public Database DB = null;
		/// <summary>
		/// Passed unchanged to GetSentsByCondition for the all-pages scope.
		/// </summary>
		public string Condition = "1=2";
		/// <summary>
		/// Language ids that ExportSentsToBase compares with the target memory base and writes into
		/// a newly created one; GetFileDefCodeIndex also reads them.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;
		/// <summary>
		/// Counts shown by SetRecordLabel for each scope; only AllPageRecordCount also gates the
		/// export in btnOk_Click, while the other scopes count their arrays directly.
		/// </summary>
		public int SelectedRecordCount = 0;
		public int NowPageRecordCount = 0;
		public int AllPageRecordCount = 0;
		/// <summary>
		/// List items whose Tag holds a Sent; GetSentsFromItems converts them when the selection
		/// scope is chosen.
		/// </summary>
		public ListViewItem[] SelectedItems = new ListViewItem[0];
		

		public frmBatchExportBegin()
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
			// Designer components are released only on an explicit dispose; the base class runs in
			// both cases.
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
			this.lblRecord = new System.Windows.Forms.Label();
			this.gbxFileExists = new System.Windows.Forms.GroupBox();
			this.rbtnOverWrite = new System.Windows.Forms.RadioButton();
			this.rbtnAppend = new System.Windows.Forms.RadioButton();
			this.gbxExportTo = new System.Windows.Forms.GroupBox();
			this.rbtnTMXFile = new System.Windows.Forms.RadioButton();
			this.pnlOptions = new System.Windows.Forms.Panel();
			this.lblCode = new System.Windows.Forms.Label();
			this.cbxFileCode = new System.Windows.Forms.ComboBox();
			this.edtSplitChar = new System.Windows.Forms.TextBox();
			this.rbtnOther = new System.Windows.Forms.RadioButton();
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
			this.pnlMain.SuspendLayout();
			this.gbxFileExists.SuspendLayout();
			this.gbxExportTo.SuspendLayout();
			this.pnlOptions.SuspendLayout();
			this.gbxSelect.SuspendLayout();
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
			this.pnlMain.Size = new System.Drawing.Size(458, 295);
			this.pnlMain.TabIndex = 2;
			// 
			// lblDoWithRecord
			// 
			this.lblDoWithRecord.AutoSize = true;
			this.lblDoWithRecord.Location = new System.Drawing.Point(149, 265);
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
			this.lblRecord.Location = new System.Drawing.Point(26, 264);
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
			this.gbxFileExists.Location = new System.Drawing.Point(17, 200);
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
			this.gbxExportTo.Controls.Add(this.rbtnTMXFile);
			this.gbxExportTo.Controls.Add(this.pnlOptions);
			this.gbxExportTo.Controls.Add(this.rbtnBaseFile);
			this.gbxExportTo.Controls.Add(this.rbtnExcelFile);
			this.gbxExportTo.Controls.Add(this.rbtnTextFile);
			this.gbxExportTo.Location = new System.Drawing.Point(17, 96);
			this.gbxExportTo.Name = "gbxExportTo";
			this.gbxExportTo.Size = new System.Drawing.Size(423, 96);
			this.gbxExportTo.TabIndex = 1;
			this.gbxExportTo.TabStop = false;
			this.gbxExportTo.Text = "导出到";
			// 
			// rbtnTMXFile
			// 
			this.rbtnTMXFile.Location = new System.Drawing.Point(218, 19);
			this.rbtnTMXFile.Name = "rbtnTMXFile";
			this.rbtnTMXFile.Size = new System.Drawing.Size(88, 24);
			this.rbtnTMXFile.TabIndex = 53;
			this.rbtnTMXFile.Text = "TMX文件";
			// 
			// pnlOptions
			// 
			this.pnlOptions.Controls.Add(this.lblCode);
			this.pnlOptions.Controls.Add(this.cbxFileCode);
			this.pnlOptions.Controls.Add(this.edtSplitChar);
			this.pnlOptions.Controls.Add(this.rbtnOther);
			this.pnlOptions.Controls.Add(this.rbtnTab);
			this.pnlOptions.Controls.Add(this.lblSplit);
			this.pnlOptions.Location = new System.Drawing.Point(7, 50);
			this.pnlOptions.Name = "pnlOptions";
			this.pnlOptions.Size = new System.Drawing.Size(401, 32);
			this.pnlOptions.TabIndex = 52;
			// 
			// lblCode
			// 
			this.lblCode.AutoSize = true;
			this.lblCode.Location = new System.Drawing.Point(20, 9);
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
			this.cbxFileCode.Location = new System.Drawing.Point(51, 6);
			this.cbxFileCode.Name = "cbxFileCode";
			this.cbxFileCode.Size = new System.Drawing.Size(77, 20);
			this.cbxFileCode.TabIndex = 58;
			// 
			// edtSplitChar
			// 
			this.edtSplitChar.Location = new System.Drawing.Point(333, 5);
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
			this.rbtnOther.Location = new System.Drawing.Point(269, 5);
			this.rbtnOther.Name = "rbtnOther";
			this.rbtnOther.Size = new System.Drawing.Size(67, 24);
			this.rbtnOther.TabIndex = 56;
			this.rbtnOther.TabStop = true;
			this.rbtnOther.Text = "自定义";
			this.rbtnOther.CheckedChanged += new System.EventHandler(this.rbtnOther_CheckedChanged);
			// 
			// rbtnTab
			// 
			this.rbtnTab.Location = new System.Drawing.Point(195, 5);
			this.rbtnTab.Name = "rbtnTab";
			this.rbtnTab.Size = new System.Drawing.Size(77, 24);
			this.rbtnTab.TabIndex = 53;
			this.rbtnTab.Text = "Tab符";
			// 
			// lblSplit
			// 
			this.lblSplit.AutoSize = true;
			this.lblSplit.Location = new System.Drawing.Point(147, 9);
			this.lblSplit.Name = "lblSplit";
			this.lblSplit.Size = new System.Drawing.Size(42, 17);
			this.lblSplit.TabIndex = 52;
			this.lblSplit.Text = "分隔符";
			this.lblSplit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// rbtnBaseFile
			// 
			this.rbtnBaseFile.Location = new System.Drawing.Point(310, 20);
			this.rbtnBaseFile.Name = "rbtnBaseFile";
			this.rbtnBaseFile.Size = new System.Drawing.Size(106, 24);
			this.rbtnBaseFile.TabIndex = 2;
			this.rbtnBaseFile.Text = "记忆库文件";
			this.rbtnBaseFile.CheckedChanged += new System.EventHandler(this.rbtnDictFile_CheckedChanged);
			// 
			// rbtnExcelFile
			// 
			this.rbtnExcelFile.Location = new System.Drawing.Point(119, 19);
			this.rbtnExcelFile.Name = "rbtnExcelFile";
			this.rbtnExcelFile.Size = new System.Drawing.Size(97, 24);
			this.rbtnExcelFile.TabIndex = 1;
			this.rbtnExcelFile.Text = "Excel文件";
			this.rbtnExcelFile.CheckedChanged += new System.EventHandler(this.rbtnExcelFile_CheckedChanged);
			// 
			// rbtnTextFile
			// 
			this.rbtnTextFile.Checked = true;
			this.rbtnTextFile.Location = new System.Drawing.Point(26, 20);
			this.rbtnTextFile.Name = "rbtnTextFile";
			this.rbtnTextFile.Size = new System.Drawing.Size(91, 24);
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
			this.rbtnSelected.Location = new System.Drawing.Point(26, 17);
			this.rbtnSelected.Name = "rbtnSelected";
			this.rbtnSelected.Size = new System.Drawing.Size(118, 43);
			this.rbtnSelected.TabIndex = 2;
			this.rbtnSelected.Text = "当前选择内容";
			this.rbtnSelected.CheckedChanged += new System.EventHandler(this.rbtnSelected_CheckedChanged);
			// 
			// rbtnAllPage
			// 
			this.rbtnAllPage.Location = new System.Drawing.Point(255, 18);
			this.rbtnAllPage.Name = "rbtnAllPage";
			this.rbtnAllPage.Size = new System.Drawing.Size(161, 42);
			this.rbtnAllPage.TabIndex = 1;
			this.rbtnAllPage.Text = "所有符合当前条件内容";
			this.rbtnAllPage.CheckedChanged += new System.EventHandler(this.rbtnAllPage_CheckedChanged);
			// 
			// rbtnNowPage
			// 
			this.rbtnNowPage.Checked = true;
			this.rbtnNowPage.Location = new System.Drawing.Point(144, 18);
			this.rbtnNowPage.Name = "rbtnNowPage";
			this.rbtnNowPage.Size = new System.Drawing.Size(112, 42);
			this.rbtnNowPage.TabIndex = 0;
			this.rbtnNowPage.TabStop = true;
			this.rbtnNowPage.Text = "当前页面内容";
			this.rbtnNowPage.CheckedChanged += new System.EventHandler(this.rbtnNowPage_CheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(353, 261);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(249, 261);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "开始";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// dlgFile
			// 
			this.dlgFile.OverwritePrompt = false;
			// 
			// frmBatchExportBegin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(458, 295);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchExportBegin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "批量导出";
			this.Load += new System.EventHandler(this.frmBatchExportBegin_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxFileExists.ResumeLayout(false);
			this.gbxExportTo.ResumeLayout(false);
			this.pnlOptions.ResumeLayout(false);
			this.gbxSelect.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region file
		//文件存在时，追加。否则创建新文件。
		//Sent[] sents 
		//string toFileName 
		//int fileCodeIndex 0-"UTF-8";1-"Unicode";2-"ANSI"
		//char splitChar 
		//bool isAppend
		private bool ExportSentsToText(Sent[] sents,string toFileName,int fileCodeIndex,char splitChar,bool isAppend)
		{
			// Stays false unless the writer closes without an error reaching the outer catch.
			bool result = false;
			//编辑器中没有数据。
			if ( sents.Length<1)
				return false;
			try
			{
				// With overwrite chosen, an existing file is deleted first so the writer starts a
				// fresh file; with append it is kept and extended.
				if ( File.Exists(toFileName) )
				{
					if ( !isAppend )
					{
						File.Delete(toFileName);
					}
				}

				string txtFile = toFileName;
				// Maps the combo index to an encoding: 0 UTF-8, 1 UTF-16 (Encoding.Unicode), 2 the
				// system ANSI code page; any other index, such as -1 with nothing selected, keeps
				// UTF-8.
				Encoding encodType = Encoding.UTF8;

				//0-"UTF-8";1-"Unicode";2-"ANSI"
				if ( fileCodeIndex == 0 )
				{
					encodType = Encoding.UTF8;
				}
				else if ( fileCodeIndex == 1 )
				{
					encodType = Encoding.Unicode;
				}
				else if ( fileCodeIndex == 2 )
				{
					encodType = Encoding.Default;
				}

				StreamWriter sw = new StreamWriter(txtFile,isAppend,encodType);
				try
				{
					for (int i = 0; i < sents.Length; i++)
					{
						Sent sent = sents[i];
						// One line per record, formed as Source, separator, Meaning; with '|' the
						// record "cat"/"chat" becomes "cat|chat".
						string hz = sent.Source + splitChar.ToString() + sent.Meaning;
						sw.WriteLine(hz);
					}
				}
				catch(Exception ex)
				{
					// The rethrow still lets the finally close the writer and set result to true,
					// but the outer catch then resets it to false, so a failed write returns
					// false.
					string mess = ex.Message;
					result = false;
					throw;
				}
				finally
				{
					if ( sw != null )
					{
						sw.Flush();
						sw.Close();
						result = true;
					}
				}
			}
			catch(Exception ex)
			{
				string mess = ex.Message;
				result = false;
			}
			return result;
		}

		private bool ExportSentsToExcel(Sent[] sents,string toFileName,bool isAppend)
		{
			bool result = false;

			//编辑器中没有数据。
			if ( sents.Length<1)
				return false;

			lblDoWithRecord.Visible = true;
			
			try
			{
				if ( File.Exists(toFileName) )
				{
					if ( !isAppend )
					{
						File.Delete(toFileName);
					}
				}
				
				// Checked again after the optional delete, so it is true only when appending to an
				// existing workbook.
				bool isExists = File.Exists(toFileName);
				int recordCount = 0;
				ExcelHelper excHelp = null;
				if ( isExists )
				{
					// In append mode new rows start after the count read from Sheet1; with
					// recordCount 3, the first record goes to row 3+0+2 = 5. A new workbook starts
					// at row 2, under the title row.
					recordCount = ExcelHelper.ReadExceRecordCount(toFileName,"Sheet1");
					excHelp = new ExcelHelper(toFileName,false);
				}
				else
					excHelp = new ExcelHelper(false);
				Sent sent = null;
				//写入列标题：
				excHelp.SetCellValue(1,1,"名称");
				excHelp.SetCellValue(1,2,"解释");

				for (int i = 0; i < sents.Length; i++)
				{
					// Shows a 1-based counter (index 0 displays record 1); SetDoWithRecordLabel
					// calls Refresh because this loop runs on the UI thread and would otherwise
					// block repaints.
					SetDoWithRecordLabel(i);
					sent = sents[i];
					excHelp.SetCellValue(recordCount+i+2,1,sent.Source);
					excHelp.SetCellValue(recordCount+i+2,2,sent.Meaning);
				}
				// An opened workbook is saved in place; a new one is saved under the chosen name.
				if ( isExists )
				{
					excHelp.SaveFile();
				}
				else
				{
					excHelp.SaveToFile(toFileName);
				}
				excHelp.Dispose();
				excHelp = null;
				result = true;
			}
			catch 
			{
			}
			// Any exception in the try leaves result false; the progress label is hidden in both
			// cases.
			lblDoWithRecord.Visible = false;
			return result;	
		}
		
		//文件存在时，追加。否则创建新文件。
		//string toFileName 目标文件全名（包括路径）
		//bool isAppend 是否是追加格式
		private bool ExportSentsToTMX(Sent[] sents,string toFileName,bool isAppend)
		{
			bool result = false;

			//编辑器中没有数据。
			if ( sents.Length<1)
				return false;

			lblDoWithRecord.Visible = true;

			try
			{
				if ( File.Exists(toFileName) )
				{
					if ( !isAppend )
					{
						File.Delete(toFileName);
					}
				}
				// In append mode the file's existing units are read back into sentsOfFile, because
				// the file is always rewritten whole below; the old units come first, then the new
				// ones.
				int count = 0;
				bool isExists = File.Exists(toFileName);
				Sent[] sentsOfFile = new Sent[0];
				if ( isExists )
				{
					sentsOfFile = Share.GetSentsFromTMXFile(toFileName,-1,out count);
				}

				string srclang = GetLanStr(DB.SourceLanguage);

				string s;

				// The document is built as declaration, tmx root, header, body and closing tag,
				// joined with CRLF.
				s = "<?xml version=\"1.0\" ?>" + "\r\n" +
					"<tmx version=\"1.1\">";

				string h;
				
				// SecurityElement.Escape turns <, >, &, " and ' into entities, so the user name
				// cannot break the attribute quoting.
				h =	"<header creationtool=\"PowerTrans Editor\" " +
							"segtype=\"sentence\" " +
							"srclang=\"" + srclang + "\" " +		//"ZH-CN"
							"creationid=\"" + System.Security.SecurityElement.Escape(Global.UserName) + "\">\r\n" +
							"</header>";
				
				string e;
				
				e = "</tmx>";

				StringBuilder sb = new StringBuilder("");

				sb.Append(s);
				sb.Append("\r\n");
				sb.Append(h);
				sb.Append("\r\n");
				sb.Append("<body>");
				sb.Append("\r\n");

				string body = GetSentsBodyXml(sentsOfFile,sents);

				sb.Append(body);
				sb.Append("\r\n");
				sb.Append("</body>");
				sb.Append("\r\n");
				
				sb.Append(e);

				string data = sb.ToString();
				// Always written as UTF-16 whatever the encoding combo says; false replaces the
				// old content, which the merge above has already carried over.
				StreamWriter sw = new StreamWriter(toFileName,false,Encoding.Unicode);
				try
				{
					sw.WriteLine(data);
				}
				catch(Exception ex)
				{
					string mess = ex.Message;
					throw;
				}
				finally
				{
					if ( sw != null )
					{
						sw.Flush();
						sw.Close();
					}
				}
				// Reached only after a successful write; any exception, including the rethrow,
				// lands in the empty catch and returns false.
				result = true;
			}
			catch 
			{
			}
			lblDoWithRecord.Visible = false;
			return result;
		}

		//合并导出的语句数组，返回xml语法字符串。
		//Sent[] oldSents 旧的记录
		//Sent[] sents 当前需要导出的记录
		private string GetSentsBodyXml(Sent[] oldSents, Sent[] sents)
		{
			StringBuilder sb = new StringBuilder("");

			// Both codes come from DB, not from SourceLan/TargetLan, and are applied to old and
			// new units alike.
			string sl = GetLanStr(DB.SourceLanguage);
			string tl = GetLanStr(DB.TargetLanguage);

			Sent sent = null;
			string s = "";

			// Old units are emitted before new ones, so an appended file keeps its original order.
			if ( oldSents.Length > 0 )
			{
				for (int i = 0; i < oldSents.Length; i++)
				{
					sent = oldSents[i];
					s = GetSentStr(sent,sl,tl);
					sb.Append(s);
				}
			}

			if ( sents.Length > 0 )
			{
				for (int i = 0; i < sents.Length; i++)
				{
					sent = sents[i];
					s = GetSentStr(sent,sl,tl);
					sb.Append(s);
				}
			}
			return sb.ToString();
		}

		//获取一个Sent的XML语法字符串。
		//Sent sent 记录
		//string sourceLan 源语言编号
		//string targetLan 目标语言编号
		private string GetSentStr(Sent sent,string sourceLan,string targetLan)
		{
			// A null entry adds nothing to the body.
			if ( sent == null )
				return "";

			StringBuilder sb = new StringBuilder("");

			// Each record becomes one tu holding a source tuv and a target tuv; Source and Meaning
			// are XML-escaped, while the language codes are inserted as given.
			sb.Append	(	string.Format("<tu creationid=\"{0}\">",
				System.Security.SecurityElement.Escape(Global.UserName)		//用户账户
				)
				);
			sb.Append(	"\r\n"
				);
			sb.Append  (	string.Format("<tuv lang=\"{0}\">",
				sourceLan													//“EN-US”源语言
				)
				);
			sb.Append(	"\r\n"
				);
			sb.Append(	string.Format("<seg>{0}</seg>\r\n" +
				"</tuv>",
				System.Security.SecurityElement.Escape(sent.Source)			//“source”
				)
				);
			sb.Append(	"\r\n"
				);
			sb.Append(	string.Format("<tuv lang=\"{0}\">",								//“ZH-CN”目标语言
				targetLan
				)
				);
			sb.Append(	"\r\n"
				);
			sb.Append(	string.Format("<seg>{0}</seg>\r\n" +
				"</tuv>",
				System.Security.SecurityElement.Escape(sent.Meaning)		//“meaning”
				)
				);
			sb.Append(	"\r\n"
				);
			sb.Append(	"</tu>");

			return sb.ToString();
		}

		//语言编码：1、EN-US ，2、ZH-CN，其它返回编号本身。
		private string GetLanStr(int lanId)
		{
			// The id itself is the fallback: 1 gives "EN-US", 2 gives "ZH-CN", 5 gives "5".
			string s = lanId.ToString();
			if ( lanId == 1 )
			{
				s = "EN-US";
			}
			else if ( lanId == 2 )
			{
				s = "ZH-CN";
			}

			return s;
		}

		//文件存在时，追加或覆盖。否则创建新文件。
		//string toFileName 目标文件全名（包括路径）
		//bool isAppend 是否是追加格式
		private bool ExportSentsToBase(Sent[] sents,string toFileName,bool isAppend)
		{
			//编辑器中没有数据。
			if ( sents.Length<1)
				return false;

			//增加安全检查，不能将库导出到当前记忆库路径下 S
			if (!Global.IsDBmanagerNetVer)
			{
				// Local version only: the target's directory, trimmed and lowercased, is compared
				// with the lowercased memory-base path, and a match is refused before any file is
				// touched.
				if (Share.GetPathFromWholeFileName(toFileName).Trim().ToLower() 
					== GlobalEngines.memEngines.Path.ToLower())
				{
					MessageBox.Show("不能将数据导出到该路径下！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return false;
				}
			}
			//增加安全检查，不能将库导出到当前记忆库路径下 E

			// S 判断文件是否存在，如果不存在，生成文件。
			bool bl = File.Exists(toFileName);
			// A missing target is created by copying the template, so the engine below always
			// opens an existing file; bl still records whether it existed before.
			if ( !bl )
			{
				string templatePath = Global.CurrentAppPath + "\\template\\Template.mem";
				File.Copy(templatePath ,toFileName ,true);
			}

			MemEngine.MemEngine engine = new MemEngine.MemEngine(Global.LanguageInfoList,toFileName,false);
			
			// S 文件新建时，设单一语言方向。
			if ( !bl )
			{
				// Only a freshly created file gets the form's language pair; an existing file
				// keeps its own pair, which is checked next.
				engine.SetSourceLanguage(SourceLan);
				engine.SetTargetLanguage(TargetLan);
			}
			// E 文件新建时，设单一语言方向。


			// S 判断目标记忆库语言方向是否唯一，且与当前源、目标语言方向一致。
			if ( engine.SourceLanguage < 1 || engine.TargetLanguage < 1 )
			{
				// A base whose source or target id is below 1 is refused as lacking a single
				// language direction.
				MessageBox.Show("只能将数据导出到单一语言方向词库中！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}

			// Both ids must equal the form's pair; a base set to 2→1 is refused when the form
			// exports 1→2.
			if ( engine.SourceLanguage != SourceLan 
				|| engine.TargetLanguage != TargetLan
				)
			{
				MessageBox.Show("语言方向不匹配！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}
			// E 判断目标记忆库语言方向是否唯一，且与当前源、目标语言方向一致。

			// 如果目标文件已经存在且不追加，用模板重建文件。 S
			if ( bl )
			{
				// Overwrite happens only after the checks pass: the template is copied over the
				// file, and a new engine opened on it gets the form's language pair.
				if ( !isAppend )
				{
					string templatePath = Global.CurrentAppPath + "\\template\\Template.mem";
					File.Copy(templatePath ,toFileName ,true);
					engine = new MemEngine.MemEngine(Global.LanguageInfoList,toFileName,false);
					engine.SetSourceLanguage(SourceLan);
					engine.SetTargetLanguage(TargetLan);
				}
			}
			// 如果目标文件已经存在且不追加，用模板重建文件。 E

			frmBatchImportProgress fom = new frmBatchImportProgress();
			// The import runs inside the progress form, which gets a Database built from the
			// engine's name and languages; the three handlers report finish, cancel and error.
			fom.SetSents(sents);
			Database db = new Database();
			db.name = engine.Name;
			db.SourceLanguage = engine.SourceLanguage;
			db.TargetLanguage = engine.TargetLanguage;
			fom.SetDB(db);
			fom.SourceLan = SourceLan;
			fom.TargetLan = TargetLan;
			fom.Domain = -1;
			fom.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
			fom.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
			fom.ErrorHandle    += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
			
			// Modal, so this returns only after the progress form closes; it returns true whether
			// the import finished, failed or was canceled.
			fom.ShowDialog();
			
			return true;
		}
		#endregion


		#region method
		private void SetRecordLabel()
		{
			int count = 0;
			// Picks the count for the checked scope; with no scope checked the label shows 0.
			if ( rbtnSelected.Checked )
			{
				count = SelectedRecordCount;
			}
			else if ( rbtnNowPage.Checked )
			{
				count = NowPageRecordCount;
			}
			else if ( rbtnAllPage.Checked )
			{
				count = AllPageRecordCount;
			}
			lblRecord.Text = "共有" + count.ToString() + "条记录";
		}

		private void SetDoWithRecordLabel(int index)
		{
            lblDoWithRecord.Text = "第" + (index+1).ToString() + "条";
			lblDoWithRecord.Refresh();
		}

		private void SetFileOptionsVisible()
		{
			// Encoding and separator apply only to text export, so the panel is visible only while
			// the text radio is checked.
			pnlOptions.Visible = rbtnTextFile.Checked;
		}

		private int GetFileDefCodeIndex()
		{
			//中英文文件一般用UTF-8
			if ( SourceLan <= 2 && TargetLan <= 2 )
			{
				return 0;
			}
			//含有其它语言文件一般用Unicode
			else
			{
				return 1;
			}
		}

		private Sent[] GetSentsFromItems(ListViewItem[] items)
		{
			// A null array gives an empty one; each Tag is cast to Sent, so a Tag of another type
			// throws and a null Tag gives a null entry.
			if ( items == null )
				return new Sent[0];
			Sent[] sents = new Sent[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				sents[i] = (Sent)items[i].Tag;
			}
			return sents;
		}

		private void AddFileEncodingNameToComboBox(ComboBox cbx)
		{
			// The order must match the index mapping in ExportSentsToText: 0 UTF-8, 1 Unicode, 2
			// ANSI.
			cbx.Items.Clear();
			cbx.Items.Add("UTF-8");
			cbx.Items.Add("Unicode");
			cbx.Items.Add("ANSI");
		}

		/// <summary>
		/// Raised by the progress form, since btnOk_Click shows no result message for memory-base
		/// exports itself.
		/// </summary>
		private void DoImportFinished(
			object sender, 
			EventArgs e
			)
		{
			System.Windows.Forms.MessageBox.Show("导入完毕！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		private void DoImportErrorHandle(
			object sender, 
			EventArgs e
			)
		{
			System.Windows.Forms.MessageBox.Show("导入过程中发生错误！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
		}

		/// <summary>
		/// A canceled import shows nothing.
		/// </summary>
		private void DoImportCanceled(
			object sender, 
			EventArgs e
			)
		{
		}

		#endregion method


		#region event
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Networked version only: the user "admin", matched case-insensitively, always passes;
			// other users need right "9005" from the user engine.
			if ( Global.IsDBmanagerNetVer )
			{
				bool haveRight = false;
				if ( Global.UserName.ToLower() == "admin" )
				{
					haveRight = true;
				}
				else
				{
					haveRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"9005");
				}
				if ( !haveRight )
				{
					MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return;
				}
			}


			string toFileName = "";
			Sent[] sents = this.Sents;
			int count = 0;
			// These counts only refuse an empty export. The all-pages scope relies on the opener's
			// AllPageRecordCount because its records are fetched only after a file is chosen.
			if ( rbtnSelected.Checked )
			{
				count = SelectedItems.Length;
			}
			else if ( rbtnNowPage.Checked )
			{
				sents = this.Sents;
				count = sents.Length;
			}
			else if ( rbtnAllPage.Checked )
			{
				count = AllPageRecordCount;
			}

			if ( count < 1 )
			{
				System.Windows.Forms.MessageBox.Show("没有记录可以被导出！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}


			//指定目标文件编码
			//0-"UTF-8";1-"Unicode";2-"ANSI"
			int fileCodeIndex = cbxFileCode.SelectedIndex;	

			//指定目标文件分隔默认为制表符
			char splitChar = '\t';
			// The separator matters only for text export; tab is the default, and the custom
			// option needs a character, of which only the first is used.
			if ( rbtnTextFile.Checked )
			{
				if ( rbtnTab.Checked )
				{
					splitChar = '\t';
				}
				else if ( rbtnOther.Checked )
				{
					if ( edtSplitChar.Text.Length < 1 )
					{
						System.Windows.Forms.MessageBox.Show("必须输入分隔符号！请检查。","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
					splitChar = edtSplitChar.Text[0];
				}
			}

			//指定选择对话框的类型
			if ( rbtnTextFile.Checked )
			{
				dlgFile.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
			}
			else if ( rbtnExcelFile.Checked )
			{
				dlgFile.Filter = "Excel文档(*.xls,*.xlsx)|*.xls;*.xlsx|所有文件(*.*)|*.*";
			}
			else if ( rbtnTMXFile.Checked )
			{
				dlgFile.Filter = "TMX文件(*.tmx)|*.tmx|所有文件(*.*)|*.*";
			}
			else if ( rbtnBaseFile.Checked )
			{
				dlgFile.Filter = "记忆库文件(*.mem)|*.mem|所有文件(*.*)|*.*";
			}

			// OverwritePrompt is false, so the dialog gives no warning about an existing file; the
			// overwrite/append radio decides what happens.
			if (dlgFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				toFileName = dlgFile.FileName;
				dlgFile.Dispose();

				//文件已经存在，覆盖或追加
				bool isAppend = rbtnAppend.Checked;

				//词条导出文件类型
				bool isOk = false;
				bool isBaseFile = false;

				try
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					this.Refresh();

					//获取当前用户选定的词条记录
					if ( rbtnSelected.Checked )
					{
						// The selection and all-pages scopes replace the default current-page
						// array; all-pages reads from the net sentence engine or from the local
						// engine named by DB.name, and keeps the current page when no such engine
						// is found.
						sents = GetSentsFromItems(SelectedItems);
					}
					else if ( rbtnAllPage.Checked )
					{
						if ( Global.IsDBmanagerNetVer )
						{
							sents = GlobalNetEngines.netSentEngine.GetSentsByCondition(this.Condition,DB.name);
						}
						else
						{
							MemEngine.MemEngine engine = GlobalEngines.memEngines.GetEngineByName(DB.name);
							if ( engine != null )
							{
								sents = engine.GetSentsByCondition(this.Condition);
							}
						}
					}
					this.Refresh();
							
					if ( rbtnTextFile.Checked )
					{
						isOk = ExportSentsToText(sents,toFileName,fileCodeIndex,splitChar,isAppend);
					}
					else if ( rbtnExcelFile.Checked )
					{
						isOk = ExportSentsToExcel(sents,toFileName,isAppend);
					}
					else if ( rbtnTMXFile.Checked )
					{
						isOk = ExportSentsToTMX(sents,toFileName,isAppend);
					}
					else if ( rbtnBaseFile.Checked )
					{
						// The memory-base export is deferred until the cursor is restored, because
						// it opens its own modal progress form.
						isBaseFile = true;
					}
				}
				finally
				{
					// Restored in finally, so an exception while loading or exporting still resets
					// the cursor.
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
				//导出到词条文件
				if ( !isBaseFile )
				{
					if ( isOk )
					{
						System.Windows.Forms.MessageBox.Show("导出完毕！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("导出过程中发生了错误。","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					}
				}
				//导出到记忆库文件
				else if ( isBaseFile )
				{
					try
					{
						// Exceptions from the template copy or the engine are caught here;
						// refusals inside the method show their own messages.
						isOk = ExportSentsToBase(sents,toFileName,isAppend);
					}
					catch
					{
						System.Windows.Forms.MessageBox.Show("导出过程中发生了错误。","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
					}
				}
			}
		}

		private void btnGet_Click(object sender, System.EventArgs e)
		{
		}

		private void frmBatchExportBegin_Load(object sender, System.EventArgs e)
		{
			SetRecordLabel();
			// Defaults the encoding to UTF-8, the index 0 entry.
			cbxFileCode.SelectedIndex = 0;
		}


		// 需要访问的设置文件将设置的键值装载到散列
		public void LoadSettingsToHashTable
			(
				string fileName,
				ref Hashtable hashtable
			)
		{
			// Both arguments are required; the table is cleared before reading, so a missing or
			// empty file leaves it empty.
			if (fileName == null || hashtable == null)
				return;

			// 删除散列中存在的键值
			hashtable.Clear();

			// 如果文件无法找到则退出
			if (!IsFileExists(fileName))
				return;

			try
			{
				// 获取文件大小，如果为0则没有设置
				long i = GetFileSize(fileName);
				if (i == 0)
					return;

				// 打开设置文件读取类型
				StreamReader sr = new StreamReader(fileName);
				try
				{
					// 已经打开则读取内容并写入散列
					string s;
					int j = 0;
					while((s = sr.ReadLine()) != null)
					{
						s = s.Trim();
						j = s.Length;
						if (j > 0)
						{
							// = 左侧的字符串是散列的键
							string serialNumber = Get1String(s,'=').Trim().ToLower();

							// = 右侧的字符串是散列的键值
							string serialValue = Get2String(s, '=').Trim();

							// A line with no '=', or one starting with it, has an empty key, so
							// the whole trimmed line becomes the key with an empty value: "=x"
							// gives key "=x".
							if (serialNumber.Length < 1)
							{
								serialNumber = s;
								serialValue = "";
							}
							try
							{
								// Hashtable.Add throws on a duplicate key and the exception is
								// swallowed, so the first occurrence of a key wins.
								hashtable.Add(serialNumber, serialValue);
							}
							catch
							{}
						}
					}
				}
				catch
				{
				}
				finally
				{
				// 关闭打开的设置文件
				if (sr != null)
					sr.Close();
				}
			}
			catch
			{
			}
		}

		//-------------------------------------------------------
		// 文件操作
		//
		// IsFileExists("c:\1.txt");
		// SetFileCanWrite("c:\1.txt");
		// GetFileSize("c:\1.txt");
		//-------------------------------------------------------
		public bool IsFileExists
			(
				string fileName		// 文件名
			)
		{
			bool bl = false;
			if (fileName == null)
				return false;
			if (fileName.Length < 1)
				return false;
			try
			{
				// Any exception from the check, such as one from an invalid path, is treated as
				// the file not existing.
				bl = File.Exists(fileName);
			}
			catch
			{
				bl = false;
			}
			return bl;
		}

		// 设置特定的文件为可写模式
		public void SetFileCanWrite
			(
				string fileName
			)
		{
			// 如果文件不存在则退出
			if (!IsFileExists(fileName))
				return;

			try
			{
				// 取得文件的当前设置
				System.IO.FileInfo fi = new FileInfo(fileName);
				FileAttributes fa = fi.Attributes;

				// 如果文件现在是只读则解除只读属性
				if ((fa & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					// ReadOnly has the value 1, so once that bit is known to be set, subtracting 1
					// clears only it; ReadOnly|Archive (33) becomes Archive (32).
					fa = fa - 1;
					File.SetAttributes(fileName, fa);
				}
			}
			catch
			{
			}
		}

		// 取得特定的文件的大小
		public long GetFileSize
			(
				string fileName
			)
		{
			long l = 0;
			if (fileName == null)
				return 0;
			if (fileName.Length < 1)
				return 0;
			try
			{
				FileInfo fi = new FileInfo(fileName);
				// Missing files and invalid names both report 0, the same as an empty file.
				if (fi.Exists == false)
					return 0;
				l = fi.Length;
			}
			catch
			{
				l = 0;
			}
			return l;
		}
		//-------------------------------------------------------
		// 字符串操作
		//-------------------------------------------------------
		// 将字符串以特定的字符为界取得左侧的字符串
		// 如果没有该字符则结果为空
		public string Get1String
			(
				string value,
				char split
			)
		{
			string s = value;
			if (value == null)
				return "";
			if (value.Length < 1)
				return "";
			// Splits at the first occurrence; "a=b=c" gives "a" here and "b=c" from Get2String,
			// and a missing separator gives "" from both.
			int i = value.IndexOf(split);
			if (i < 0)
				return "";
			s = value.Substring(0, i);
			return s;
		}


		// 将字符串以特定的字符为界取得右侧的字符串
		public string Get2String
			(
				string value,
				char split
			)
		{
			string s = value;
			if (value == null)
				return "";
			if (value.Length < 1)
				return "";
			int i = value.IndexOf(split);
			if (i < 0)
				return "";
			// Everything after the first separator; "a=" gives "".
			s = value.Substring(i + 1);
			return s;
		}
		#endregion event

		/// <summary>
		/// Each scope radio refreshes the record-count label.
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
		/// The TMX radio has no handler, but checking it unchecks the previous radio, whose handler
		/// updates the panel's visibility.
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
			// Choosing the custom separator moves focus to its box.
			if ( rbtnOther.Checked )
			{
				edtSplitChar.Focus();
			}
		}

		private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a non-blank character selects the custom separator; a blank leaves the
			// current choice.
			if ( edtSplitChar.Text.Trim() != "" )
			{
				rbtnOther.Checked = true;
			}
		}

	}
}
