/*
 * Shows a modal dialog that exports sentence pairs (Source and Meaning) to a delimited text file,
 * an Excel sheet, a TMX document or a memory-base file. Before showing the form, the caller fills
 * its public fields: the current page's sentences, the selected list items, the database, the
 * filter condition, the language IDs and the record counts. btnOk_Click checks rights in network
 * mode and validates the record scope. It then asks for a target path, gathers the sentences for
 * the chosen scope and dispatches to one Export* writer. Each writer deletes or appends to an
 * existing file according to the file-exists choice. The memory-base writer hands the sentences to
 * a separate progress form that performs the write, and the key=value settings helpers near the
 * end are not called by the export steps.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using AppEngine;
using CfgEngine;
using SentEngine;
using System.IO;
using DictEngine;
using System.Text;
using model;
using MemEngine;
using UserEngine;

namespace WelraNor.MemManager
{
	/// <summary>
	/// Summary description for frmBatchExport.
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
		/// Sentences of the page currently shown. They are the starting export set, kept for the
		/// current-page scope and left in place when the selected or all-pages fetch replaces
		/// nothing.
		/// </summary>
		public model.Sent[] Sents = new Sent[0];
		/// <summary>
		/// Its name locates the engine for the all-pages query, and its languages supply the TMX
		/// lang attributes. It is dereferenced without a null check, so it must be set before a TMX
		/// or all-pages export.
		/// </summary>
		public model.Database DB = null;
		/// <summary>
		/// Passed unchanged to GetSentsByCondition when the all-pages scope is exported.
		/// </summary>
		public string Condition = "1=2";
		/// <summary>
		/// Language IDs are compared against a memory-base file's direction, written into a new
		/// memory-base file and tested by GetFileDefCodeIndex.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;

		/// <summary>
		/// These counts only feed the record label. btnOk_Click checks SelectedItems.Length and
		/// Sents.Length for the selected and current-page scopes, and uses AllPageRecordCount only
		/// for all pages.
		/// </summary>
		public int SelectedRecordCount = 0;
		public int NowPageRecordCount = 0;
		public int AllPageRecordCount = 0;

		/// <summary>
		/// Each item's Tag must hold a Sent, because GetSentsFromItems casts it directly.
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

		#region 写数据到文件

		/// <summary>
		/// Writes one line per sentence as Source, separator, Meaning; for example, "hello", "hi"
		/// and '|' give "hello|hi". Index 0 selects UTF-8, 1 UTF-16 and 2 the system ANSI code
		/// page, and any other index, including -1, keeps UTF-8. An empty array or any exception
		/// returns false.
		/// </summary>
		private bool ExportSentsToText(Sent[] sents,string toFileName,
			int fileCodeIndex,char splitChar,bool isAppend)
		{
			bool result = false;
			if(sents.Length<1) return false;

			try
			{
				// Without append, an existing file is deleted, so the writer starts fresh; with
				// append, StreamWriter continues at the end of the existing content.
				if(File.Exists(toFileName))
				{
					if(!isAppend)
					{
						File.Delete(toFileName);
					}
				}

				string fileName = toFileName;

				Encoding enc = System.Text.Encoding.UTF8;

				if(fileCodeIndex == 0)
				{
					enc = System.Text.Encoding.UTF8;
				}
				else if(fileCodeIndex==1)
				{
					enc = System.Text.Encoding.Unicode;
				}
				else if(fileCodeIndex==2)
				{
					enc = System.Text.Encoding.Default;
				}
				StreamWriter sw = new StreamWriter(fileName,isAppend,enc);

				string s = "";
				try
				{
					for(int i=0;i<sents.Length;i++)
					{
						s = sents[i].Source + splitChar.ToString() 
							+ sents[i].Meaning;
						sw.WriteLine(s);
					}
				}
				catch(Exception e)
				{
					string str = e.Message; 
					result = false;
					// The rethrow passes through the finally block, which closes the writer, and
					// reaches the outer catch, which leaves result false.
					throw;
				}
				finally
				{
					if(sw!=null)
					{
						sw.Flush();
						sw.Close();
						result = true;	
					}
				}
			}
			catch(Exception e)
			{
				string str = e.Message; 
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Row 1 holds two header cells, and data starts at row 2, offset by the record count read
		/// from Sheet1 of an existing file. Appending three sentences when that count is 5 writes
		/// rows 7, 8 and 9. Any exception disposes the helper and returns false.
		/// </summary>
		private bool ExportSentsToExcel(Sent[] sents,string toFileName,bool isAppend)
		{
			bool result = false;
			ExcelHelper excelHelper = null;
			if(sents.Length<1) return false;

			lblDoWithRecord.Visible = true;
			try
			{
				if(File.Exists(toFileName))
				{
					if(!isAppend)
					{
						File.Delete(toFileName);
					}
				}

				// Checked after the possible delete, so it is true only when appending to an
				// existing file; that case opens and saves in place, while otherwise a new
				// workbook is saved to the path.
				bool isFile = System.IO.File.Exists(toFileName);

				int nowRowIndex = 0;
				
				excelHelper = null;
				if(isFile) 
				{
					nowRowIndex = ExcelHelper.ReadExceRecordCount(toFileName,"Sheet1");
					excelHelper = new ExcelHelper(toFileName,false);

				}
				else 
				{
					excelHelper = new ExcelHelper(false);
				}
		
				model.Sent sent = null;

				// The header is written on every run, including appends, so row 1 is always
				// replaced.
				excelHelper.SetCellValue(1,1,"名称");
				excelHelper.SetCellValue(1,2,"解释");

				for(int i=0;i<sents.Length;i++)
				{
					SetDoWithRecordLabel(i);
					sent = sents[i];
					excelHelper.SetCellValue(nowRowIndex + i + 2,1,sent.Source);
					excelHelper.SetCellValue(nowRowIndex + i + 2,2,sent.Meaning);
				}
				if(isFile) 
				{
					excelHelper.SaveFile();
				}
				else 
				{
					excelHelper.SaveToFile(toFileName);
				}
				excelHelper.Dispose();
				excelHelper = null;
				result = true;
			}
			catch
			{
				if(excelHelper!=null)
				{
					try
					{
						excelHelper.Dispose();
					}
					catch{}
					excelHelper = null;
				}
			}

			lblDoWithRecord.Visible = false;
			return result;
		}

		/// <summary>
		/// Rebuilds the whole document. When appending to an existing file, its units are read
		/// back, and the old units followed by the new ones are written into a fresh file. The file
		/// is always overwritten as UTF-16. Any exception leaves the result false.
		/// </summary>
		private bool ExportSentsToTMX(Sent[] sents,string toFileName,bool isAppend)
		{
			bool result = false;
			if(sents.Length<1) return false;

			lblDoWithRecord.Visible = true;
			try
			{
				if(File.Exists(toFileName))
				{
					if(!isAppend)
					{
						File.Delete(toFileName);
					}
				}

				bool isFile = System.IO.File.Exists(toFileName);

				int tuCount=0;
				model.Sent[] oldSents = new Sent[0];
				if(isFile) 
				{
					oldSents = Share.GetSentsFromTMXFile(toFileName,-1,out tuCount);
				}
				string sourceLan = GetLanStr(this.DB.SourceLanguage);

				string top = @"<?xml version=""1.0"" ?>
<tmx version=""1.1"">";
				string header = @"<header creationtool=""PowerTrans Editor"" segtype=""sentence"" srclang=""{0}"" creationid=""{1}"">
</header>";
				// The user name is escaped so quotes or ampersands cannot break the attribute.
				header = string.Format(header,sourceLan,System.Security.SecurityElement.Escape(Global.UserName));
				string bottom = @"</tmx>";

				StringBuilder stb = new StringBuilder("");
				stb.Append(top);
				stb.Append("\r\n");
				stb.Append(header);
				stb.Append("\r\n");
				stb.Append(@"<body>");
				stb.Append("\r\n");
				string xmlBody = GetSentsBodyXml(oldSents,sents);
				stb.Append(xmlBody);
				stb.Append("\r\n");
				stb.Append(@"</body>");
				stb.Append("\r\n");
				stb.Append(bottom);
				string s1 = stb.ToString();

				// Append is false here because the old units are already merged into s1.
				StreamWriter sw = new StreamWriter(toFileName,false,Encoding.Unicode);
				try
				{
					sw.WriteLine(s1);
				}
				catch
				{
					
					throw;
				}
				finally
				{
					if(sw!=null)
					{
						sw.Flush();
						sw.Close();
					}
				}

				result = true;
			}
			catch
			{
			}

			lblDoWithRecord.Visible = false;
			return result;
		}

		//将记录数据提取到StringBuilder中
		private string GetSentsBodyXml(Sent[] oldSents, Sent[] sents)
		{
			// Old units come first, so appended entries follow the existing ones. Every unit, old
			// or new, is tagged with the current database's language pair, not its original one.
			StringBuilder stb = new StringBuilder("");

			string sourceLan = GetLanStr(this.DB.SourceLanguage);
			string targetLan = GetLanStr(this.DB.TargetLanguage);

			model.Sent sent = null;
			string s1 = "";

			if(oldSents.Length>0)
			{
				for(int i=0;i<oldSents.Length;i++)
				{
					sent = oldSents[i];
					s1 = this.GetSentStr(sent,sourceLan,targetLan);
					stb.Append(s1);
				}
			}
			if(sents.Length>0)
			{
				for(int i=0;i<sents.Length;i++)
				{
					sent = sents[i];
					s1 = this.GetSentStr(sent,sourceLan,targetLan);
					stb.Append(s1);
				}
			}

			return stb.ToString();
		}
		
		//获取单个记录的字符串
		private string GetSentStr(Sent sent ,string sourceLan,string targetLan)
		{
			// A null entry contributes an empty string and is effectively skipped.
			if(sent==null) return "";
			StringBuilder stb = new StringBuilder("");

			// SecurityElement.Escape replaces &, <, >, quotes and apostrophes, so segment text and
			// the user name cannot break the markup.
			stb.Append(string.Format(@"<tu creationid=""{0}"">",System.Security.SecurityElement.Escape(Global.UserName)));
			stb.Append("\r\n");
			stb.Append(string.Format(@"<tuv lang=""{0}"">",sourceLan));
			stb.Append("\r\n");
			stb.Append(string.Format(@"<seg>{0}</seg>
</tuv>",System.Security.SecurityElement.Escape(sent.Source)));
			stb.Append("\r\n");
			stb.Append(string.Format(@"<tuv lang=""{0}"">",targetLan));
			stb.Append("\r\n");
			stb.Append(string.Format(@"<seg>{0}</seg>
</tuv>",System.Security.SecurityElement.Escape(sent.Meaning)));
			stb.Append("\r\n");
			stb.Append("</tu>");

			return stb.ToString();
		}

		//将语言ID转换成字符串
		private string GetLanStr(int lanId)
		{
			// Only IDs 1 and 2 have codes; any other ID is emitted as its number, so 5 gives "5".
			string s=lanId.ToString();
			if(lanId==1)
			{
				s="EN-US";
			}
			else if(lanId==2)
			{
				s="ZH-CN";
			}
			return s;
		}

		/// <summary>
		/// Writes into a .mem file through MemEngine and the progress form. It returns true once
		/// that dialog closes, whatever the outcome; results are reported by the event handlers,
		/// and its own refusals show a message and return false.
		/// </summary>
		private bool ExportSentsToBase(Sent[] sents,string toFileName,bool isAppend)
		{
			if(sents.Length<1) return false;

			// In local mode, exporting into the directory of the loaded memory engines is refused;
			// the comparison ignores case.
			if(!Global.IsDBmanagerNetVer)
			{
				if(Share.GetPathFromWholeFileName(toFileName).Trim().ToLower() == GlobalEngines.memEngines.Path.ToLower())
				{
					MessageBox.Show("不能将数据导出到该路径下！",
						"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}

			bool isFile = System.IO.File.Exists(toFileName);

			// A missing target is created from the template before it is opened.
			if(!isFile)
			{
				string sF = Global.CurrentAppPath + @"/template/template.mem";
				System.IO.File.Copy(sF, toFileName, true);
			}
			MemEngine.MemEngine me = new MemEngine.MemEngine(Global.LanguageInfoList,toFileName,false);
			// Only a freshly copied template gets the form's languages; an existing file keeps its
			// own, which the checks below test.
			if(!isFile)
			{
				me.SetSourceLanguage(this.SourceLan);
				me.SetTargetLanguage(this.TargetLan);
			}

			// Either language below 1 means the file has no single direction and is rejected.
			if(me.SourceLanguage<1 || me.TargetLanguage<1)
			{
				MessageBox.Show("只能将数据导出到单一语言方向词库中！",
					"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}

			if(me.SourceLanguage != SourceLan || 
				me.TargetLanguage != TargetLan)
			{
				MessageBox.Show("语言方向不匹配！",
					"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}


			// The direction check runs against the existing file before it is overwritten, so an
			// overwrite is refused when the old file's languages differ.
			if(isFile)
			{
				if(!isAppend)
				{
					string sF = Global.CurrentAppPath + @"/template/template.mem";
					System.IO.File.Copy(sF, toFileName, true);

					// Reopened because the template copy replaced the file the earlier engine was
					// opened on.
					me = new MemEngine.MemEngine(Global.LanguageInfoList,toFileName,false);
					me.SetSourceLanguage(this.SourceLan);
					me.SetTargetLanguage(this.TargetLan);
				}
			}

			// The progress form receives the sentences, a Database built from the engine's name
			// and languages, and the engine itself.
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetSents(sents);
			Database db = new Database();
			db.name = me.Name;
			db.SourceLanguage = me.SourceLanguage;
			db.TargetLanguage = me.TargetLanguage;
			frm.SetDB(db);
			frm.Engine = me;
			
			frm.SourceLan = this.SourceLan;
			frm.TargetLan = this.TargetLan;
			frm.Domain = -1;
			frm.ImportFinished += new WelraNor.MemManager.frmBatchImportProgress.ImportHandle(DoImportFinished);
			frm.ImportCanceled += new WelraNor.MemManager.frmBatchImportProgress.ImportHandle(DoImportCanceled);
			frm.ErrorHandle += new WelraNor.MemManager.frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
			frm.ShowDialog();
			frm.Dispose();
			return true;
		}

		#endregion 写数据到文件

		/// <summary>
		/// Picks the count that matches the checked scope; if none is checked, it shows 0.
		/// </summary>
		private void SetRecordLabel()
		{
			int i = 0;
			if(rbtnSelected.Checked)
			{
				i = this.SelectedRecordCount;
			}
			else if(rbtnNowPage.Checked)
			{
				i = this.NowPageRecordCount;
			}
			else if(rbtnAllPage.Checked)
			{
				i = this.AllPageRecordCount;
			}
			lblRecord.Text = "共有" + i.ToString() + "条记录";
		}
		private void SetDoWithRecordLabel(int index)
		{
			
				// Refresh repaints immediately, because the export loop runs on the UI thread and
				// would otherwise block painting.
				lblDoWithRecord.Text = "第" + (index + 1).ToString() + "条";
				lblDoWithRecord.Refresh();
			
		}

		private void SetFileOptionsVisible()
		{
			// Encoding and separator apply only to text export; this is called from the
			// CheckedChanged handlers of the text, Excel and memory-base buttons.
			pnlOptions.Visible = rbtnTextFile.Checked;
		}

		private int GetFileDefCodeIndex()
		{
			// Returns 0 (UTF-8) when both language IDs are at most 2, otherwise 1 (Unicode),
			// matching the combo box order.
			if(this.SourceLan<=2 && this.TargetLan <=2)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

		
		private Sent[] GetSentsFromItems(ListViewItem[] items)
		{
			// A null array yields an empty array; a Tag that is not a Sent makes the cast throw.
			if(items==null) return new Sent[0];
			
			Sent[] result = new Sent[items.Length];
			for(int i=0;i<items.Length;i++)
			{
				result[i] = (Sent)items[i].Tag;
			}
			return result;
		}

	
		private void AddFileEncodingNameToComboBox(ComboBox cbx)
		{
			// The order must stay UTF-8, Unicode, ANSI, because ExportSentsToText maps indexes 0,
			// 1 and 2 in that order.
			cbx.Items.Clear();
			cbx.Items.Add("UTF-8");
			cbx.Items.Add("Unicode");
			cbx.Items.Add("ANSI");
		}


		/// <summary>
		/// Raised by the progress form after a memory-base export completes.
		/// </summary>
		private void DoImportFinished(object sender,EventArgs e)
		{
			MessageBox.Show("导入完毕！","提示信息",
				MessageBoxButtons.OK,MessageBoxIcon.Information);		
		}


		private void DoImportErrorHandle(object sender,EventArgs e)
		{
			MessageBox.Show("导入过程中发生错误！","提示信息",
				MessageBoxButtons.OK,MessageBoxIcon.Error);	
		}

		private void DoImportCanceled(object sender,EventArgs e)
		{

		}


		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// In network mode, "admin" always passes; other users need the right checked by the
			// net user engine.
			if(Global.IsDBmanagerNetVer)
			{
				bool isRight = false;
				if(Global.UserName.ToLower()=="admin")
				{
					isRight = true;
				}
				else
				{
					isRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"9005");
				}
				if(!isRight)
				{
					MessageBox.Show("没有权限！","提示信息",
						MessageBoxButtons.OK,MessageBoxIcon.Warning);	
					return;
				}	
			}
			

			string toFileName = "";
			Sent[] itemSents = this.Sents;
			int allCount = 0;
			// Only the count is checked here; selected and all-pages sentences are fetched after a
			// file is chosen.
			if(rbtnSelected.Checked)
			{
				allCount = this.SelectedItems.Length;
			}
			else if(rbtnNowPage.Checked)
			{
				itemSents = this.Sents;
				allCount = itemSents.Length;
			}
			else if(rbtnAllPage.Checked)
			{
				// For all pages, the count comes from the caller's figure, not from the query that
				// runs later.
				allCount = this.AllPageRecordCount;
			}
			if(allCount<1)
			{
				MessageBox.Show("没有记录可以被导出！","提示信息",
					MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			
			// Load sets this to 0; an unselected box would give -1, which ExportSentsToText treats
			// as UTF-8.
			int fileCodeIndex = this.cbxFileCode.SelectedIndex;

			char splitChar = '\t';
			if(rbtnTextFile.Checked)
			{
				if(rbtnTab.Checked)
				{
					splitChar='\t';
				}
				else if(rbtnOther.Checked)
				{
					if(this.edtSplitChar.Text.Length<1 )
					{
						MessageBox.Show("必须输入分隔符号！请检查。","提示信息",
							MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
					else
					{
						// Only the first character is used; the box allows at most one anyway.
						splitChar = this.edtSplitChar.Text[0];
					}
				}
			}  
			if(rbtnTextFile.Checked)
			{
				dlgFile.Filter = "文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
			}
			else if(rbtnExcelFile.Checked)
			{
				dlgFile.Filter = "Excel文档(*.xls,*.xlsx)|*.xls;*.xlsx|所有文件(*.*)|*.*";
			}
			else if(rbtnTMXFile.Checked)
			{
				dlgFile.Filter = "TMX文件(*.tmx)|*.tmx|所有文件(*.*)|*.*";
			}
			else if(rbtnBaseFile.Checked)
			{
				dlgFile.Filter = "记忆库文件(*.mem)|*.mem|所有文件(*.*)|*.*";
			}
			// OverwritePrompt is off because the file-exists choice decides between overwriting
			// and appending.
			if(dlgFile.ShowDialog() != DialogResult.OK) return;
			
			toFileName = dlgFile.FileName;
			dlgFile.Dispose();

			bool isAppend = rbtnAppend.Checked;

			bool result = false;
			bool isBase = false;


			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this.Refresh();
				if(rbtnSelected.Checked)
				{
					itemSents = GetSentsFromItems(this.SelectedItems);
				}
				else if(rbtnAllPage.Checked)
				{
					// In network mode the sentences come from the net sentence engine; locally, if
					// no engine matches DB.name, itemSents keeps the current page.
					if(Global.IsDBmanagerNetVer)
					{
						itemSents = GlobalNetEngines.netSentEngine.GetSentsByCondition(this.Condition,DB.name);
					}
					else
					{
						MemEngine.MemEngine me = GlobalEngines.memEngines.GetEngineByName(this.DB.name);
						if(me !=null)
						{
							
							itemSents = me.GetSentsByCondition(this.Condition);
						}
					}
				}
				this.Refresh();

				if(rbtnTextFile.Checked)
				{
					result = ExportSentsToText(itemSents,toFileName,fileCodeIndex,splitChar,isAppend);
				}
				else if(rbtnExcelFile.Checked)
				{
					result = ExportSentsToExcel(itemSents,toFileName,isAppend);
				}
				else if(rbtnTMXFile.Checked)
				{
					result = ExportSentsToTMX(itemSents,toFileName,isAppend);
				}
				else if(rbtnBaseFile.Checked)
				{
					// The memory-base export is deferred until the wait cursor is reset, since it
					// shows its own dialogs.
					isBase = true;
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			if(!isBase)
			{
				if(result)
				{
					MessageBox.Show("导出完毕！","提示信息",
						MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show("导出过程中发生了错误。","提示信息",
						MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			else
			{
				if(isBase)
				{
					try
					{
						// Catches exceptions such as a failed template copy; refusals inside
						// ExportSentsToBase have already shown their own messages.
						result = ExportSentsToBase(itemSents,toFileName,isAppend);
					}
					catch
					{
						MessageBox.Show("导出过程中发生了错误。","提示信息",
							MessageBoxButtons.OK,MessageBoxIcon.Error);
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
			// Index 0 selects UTF-8 by default.
			cbxFileCode.SelectedIndex = 0;
		}

		#region 读写配置文件
		//加载配置文件设置记录
		public void LoadSettingsToHashTable(string fileName, ref Hashtable hashtable)
		{
			// Clears the table, then splits each trimmed, non-blank line at its first '='. The key
			// is trimmed and lower-cased, and the value is trimmed, so "Mode = a=b" stores "mode"
			// and "a=b". A line without '=' is stored whole with an empty value. On a duplicate
			// key, Add throws and the catch keeps the first value.
			if (fileName == null || hashtable == null)
				return;

			hashtable.Clear();

			//如果文件存在，再进行读取
			if (!IsFileExists(fileName))
			{
				return;
			}
			try
			{
				long fileLength = GetFileSize(fileName);
				// An empty or unreadable file leaves the table cleared.
				if(fileLength==0) return;
				
				StreamReader sr=new StreamReader(fileName);
				try
				{
					string line;
					string name, value;
					int len=0;
					while ((line=sr.ReadLine()) != null) 
					{
						line=line.Trim();
						len=line.Length;
						if (len>0)
						{
							name = Get1String(line, '=' ).Trim().ToLower();
							value = Get2String(line, '=' ).Trim() ;
							if(name.Length<1)
							{
								name=line;
								value="";
							}
							try
							{
								hashtable.Add(name, value);
							}
							catch{}
						}
					}
				}
				catch
				{
				}
				finally
				{
					if(sr!=null)
					{
                   
						sr.Close();
					}
				}
			}
			catch{}
		}


		/// <summary>
		/// 判断文件是否存在
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool IsFileExists(string fileName)
		{
			// Null, empty or inaccessible paths all report false instead of throwing.
			bool isexists = false;
			if (fileName == null)
				return false;
			if (fileName.Length < 1)
				return false;
			try
			{
				isexists = File.Exists(fileName);
			}
			catch 
			{
				isexists = false;
			}
			return isexists;
		}

		/// <summary>
		/// 将文件设置为可以写的
		/// </summary>
		/// <param name="fileName"></param>
		public void SetFileCanWrite(string fileName)
		{
			// Clears only the ReadOnly bit and keeps the other attributes; errors are ignored.
			if (!IsFileExists(fileName))
			{
				return;
			}
			try
			{
				FileInfo fileInfo = new FileInfo(fileName);
				FileAttributes attr = fileInfo.Attributes;
				if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
                    attr = attr & ~FileAttributes.ReadOnly;
                    File.SetAttributes(fileName, attr);
				}
			}
			catch{}
		}

		/// <summary>
		/// 获取文件大小
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public long GetFileSize(string fileName)
		{
			// Returns 0 for null, empty, missing or failing paths, so 0 does not distinguish an
			// empty file.
			long size = 0;
			if (fileName == null)
				return 0;
			if (fileName.Length < 1)
				return 0;
			try
			{
				FileInfo fileInfo = new FileInfo(fileName);
				if(!fileInfo.Exists) return 0;
				size = fileInfo.Length;
			}
			catch 
			{
				size = 0;
			}
			return size;
		}

		/// <summary>
		/// Returns the text before the first separator, so ("a=b=c", '=') gives "a"; it returns ""
		/// when the separator is absent.
		/// </summary>
		public string Get1String(string value, char split)
		{
			string rv = value;
			if (value == null)
				return "";
			if (value.Length < 1)
				return "";
			int i = value.IndexOf(split);
			if (i < 0)
				return "";
			rv = value.Substring(0, i);
			return rv;
		}

		/// <summary>
		/// Returns the text after the first separator, so ("a=b=c", '=') gives "b=c"; it returns ""
		/// when the separator is absent.
		/// </summary>
		public string Get2String(string value, char split)
		{
			string rv = value;
			if (value == null)
				return "";
			if (value.Length < 1)
				return "";
			int i = value.IndexOf(split);
			if (i < 0)
				return "";
			rv = value.Substring(i + 1);
			return rv;
		}

		#endregion 读写配置文件

		/// <summary>
		/// The three scope buttons each refresh the record count label.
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
			// Moves focus to the separator box so the custom character can be typed at once.
			if(rbtnOther.Checked)
			{
				edtSplitChar.Focus();
			}
		}

		private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a non-blank separator selects the custom option, so the typed character is
			// the one exported.
			if(this.edtSplitChar.Text.Trim()!="")
			{
				rbtnOther.Checked = true;
			}
		}

		

	}
}
