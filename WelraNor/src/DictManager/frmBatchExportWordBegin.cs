/*
 * Collects export options from the dialog, works out which glossary entries to export, and writes
 * them to a delimited text file, a spreadsheet or a dictionary file. The caller fills the public
 * fields before showing the form: current page words, selected list items, record counts,
 * database, filter condition and languages. On Start, btnOk_Click checks the networked-edition
 * right and validates the separators. It then asks for a file name, loads entries for the chosen
 * scope and hands them to one of the three Export methods. The radio button handlers keep the
 * record count label and the text-only options panel in step with the choices.
 */
namespace WelraNor.DictManager
{
	using WelraNor.DictManager;
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Text;
	using model;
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
		private System.Windows.Forms.TextBox edtSplitChar;
		private System.Windows.Forms.Label lblDoWithRecord;
		private System.Windows.Forms.RadioButton rbtnBaseFile;
		private System.Windows.Forms.Panel pnlRemarkSplitChar;
		private System.Windows.Forms.TextBox edtRemarkSplitChar;
		private System.Windows.Forms.Label lblRemarkSplitChar;
		private System.Windows.Forms.Label lblCode;
		private System.ComponentModel.Container components = null; //必需的设计器变量。
		/// <summary>
		/// Entries of the current page; they are exported unchanged for the current-page scope and
		/// are the starting value of needExportWords, and the empty default keeps Length checks off
		/// null.
		/// </summary>
		public Word[] Words=new Word[]{};
		public Database DB = null;
		/// <summary>
		/// Filter passed unchanged to GetWordsByCondition, together with DB.name, when exporting
		/// all matching entries.
		/// </summary>
		public string Condition = "1=2";
		/// <summary>
		/// SourceLan and TargetLan are stamped on a new dictionary file, compared with an existing
		/// one's language pair, and read by GetFileDefCodeIndex.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;
		/// <summary>
		/// These three counts only drive the record label, except AllPageRecordCount, which also
		/// decides whether the all-entries export may start.
		/// </summary>
		public int SelectedRecordCount = 0; //已选择记录数
		public int NowPageRecordCount = 0; //当前页记录数；
		public int AllPageRecordCount = 0; //所有记录数；
		/// <summary>
		/// Each item's Tag must hold a Word; the items are converted by GetWordsFromItems only
		/// after a file name has been chosen.
		/// </summary>
		public System.Windows.Forms.ListViewItem[] SelectedItems = new ListViewItem[]{};
		#region 方法定义区域
		#region 初始化构造与释放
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

		#endregion
		#region Methods
		/// <summary>
		/// Writes one line per entry: Name, splitChar, Meaning, then remarkSplitChar and the
		/// trimmed remark only when it is non-empty. With '\t' and '|', name "cat", meaning "猫" and
		/// remark " pet " give "cat\t猫|pet"; a null or blank remark gives "cat\t猫".
		/// </summary>
		private bool ExportWordsToText(Word[] words,string toFileName,int fileCodeIndex,char splitChar,char remarkSplitChar,bool isAppend)
		{
			bool result = false;
			// An empty array returns before the file is touched, so an existing file is not
			// deleted.
			if(words.Length<1) return false;
			try
			{
				// Overwrite mode deletes the old file first; append mode keeps it, and the writer
				// below opens it with append set.
				if(File.Exists(toFileName))
				{
					if(!isAppend)
					{
						File.Delete(toFileName);
					}
				}
				string fileName=toFileName;
				// fileCodeIndex follows the combo box order UTF-8, Unicode, ANSI; any other index,
				// including -1 when nothing is selected, stays UTF-8. In .NET Framework,
				// Encoding.Default is the system ANSI code page.
				Encoding fileEncode=Encoding.UTF8;
				if(fileCodeIndex == 0)
				{
					fileEncode=Encoding.UTF8;
				}
					//Unicode(UTF-16
				else if(fileCodeIndex == 1)
				{
					fileEncode=Encoding.Unicode;
				}
					//ANSI
				else if(fileCodeIndex == 2)
				{
					fileEncode=Encoding.Default;
				}

				// StreamWriter writes the byte-order mark only at the start of a stream, so
				// appending to a non-empty file adds none.
				StreamWriter sw = new StreamWriter(fileName,isAppend,fileEncode);//文件合并        

				try
				{
					string v;
					for(int i=0;i<words.Length;i++)
					{
						v=words[i].Name + splitChar.ToString()+ words[i].Meaning;
						if(words[i].Remark!=null)
						{
							// The trimmed remark is written back into the Word object, so the
							// caller's entry changes too.
							words[i].Remark = words[i].Remark.Trim();
							if(words[i].Remark.Length>0)
							{
								v = v + remarkSplitChar.ToString()+words[i].Remark;
							}
							
						}
						sw.WriteLine(v);
					}
				}
				catch(Exception e)
				{
					string s=e.Message;
					result =false;    
					throw;
				}
				finally
				{
					if (sw != null)
					{
						sw.Flush();
						sw.Close();
						result=true;	
					}
				}
			}
			catch(Exception e)
			{
				string s=e.Message;
				result =false;    
			}

			return result;
		}
		/// <summary>
		/// Writes a header row and then one row per entry into columns 1 to 3, starting at row 2,
		/// offset by the existing record count when appending. Appending three entries to a sheet
		/// whose Sheet1 count is 5 writes rows 7, 8 and 9 (5+0+2 to 5+2+2). Any exception is caught
		/// and the method returns false.
		/// </summary>
		private bool ExportWordsToExcel(Word[] words,string toFileName,bool isAppend)
		{
			bool result =false;
			if(words.Length<1) return false;
			// The progress label is shown for the loop and hidden again after it, also after a
			// caught exception.
			lblDoWithRecord.Visible=true;
			ExcelHelper eh = null;
			try
			{
				if(File.Exists(toFileName))
				{
					if(!isAppend)
					{
						File.Delete(toFileName);
					}
				}
				// Checked again after the possible delete, so in overwrite mode fileExists is
				// false and a fresh workbook is created.
				bool fileExists =File.Exists(toFileName);
				int oldRecCount = 0;
				if(fileExists)	//已经存在文件
				{
					oldRecCount =ExcelHelper.ReadExceRecordCount(toFileName,"Sheet1");
					eh=new ExcelHelper(toFileName,false);
				}
				else	//不存在文件
				{
					eh =new ExcelHelper(false);
				}
				Word w = null;
				// The header is written to row 1 in append mode as well.
				eh.SetCellValue(1,1,"名称");
				eh.SetCellValue(1,2,"解释");
				eh.SetCellValue(1,3,"备注");
				for(int i=0;i<words.Length;i++)
				{
					// SetDoWithRecordLabel refreshes synchronously, so the count updates even
					// though the loop holds the UI thread.
					SetDoWithRecordLabel(i);
					w = words[i];
					eh.SetCellValue(oldRecCount+i+2,1,w.Name);
					eh.SetCellValue(oldRecCount+i+2,2,w.Meaning);
					if(w.Remark!=null) eh.SetCellValue(oldRecCount+i+2,3,w.Remark);
				}
				// An opened workbook is saved in place; a new one needs SaveToFile with the target
				// name.
				if(fileExists)
				{
					eh.SaveFile();
				}
				else
				{
					eh.SaveToFile(toFileName);
				}
				eh.Dispose();
				eh=null;
				result =true;
			}
			catch
			{
				if(eh!=null)
				{
					try
					{
						eh.Dispose();
					}
					catch
					{
					}
				}
			}
			lblDoWithRecord.Visible=false;
			return result;
		}
		/// <summary>
		/// Creates or reuses a dictionary file whose language pair must equal SourceLan and
		/// TargetLan, then opens frmBatchImportProgress modally to import the entries into it. It
		/// returns true once that dialog closes, and the outcome is reported by the three handlers.
		/// It returns false after a message for a forbidden folder or a language mismatch, and
		/// silently for empty input.
		/// </summary>
		private bool ExportWordsToDict(Word[] words,string toFileName,bool isAppend)
		{
			if(words.Length<1) return false;
			if(!Global.IsDBmanagerNetVer)
			{
				// In the standalone edition the target may not sit in the folder given by
				// dictEngines.Path; the comparison is case-insensitive and trims only the
				// extracted folder.
				if(Share.GetPathFromWholeFileName(toFileName).Trim().ToLower()==GlobalEngines.dictEngines.Path.ToLower())
				{
					System.Windows.Forms.MessageBox.Show("不能将数据导出到该路径下！","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return false;
				}
			}
			bool fileExists = File.Exists(toFileName);
			string s;
			// A new file starts as a copy of template.did from the application folder and then
			// gets the language pair stamped on it.
			if(!fileExists)
			{
				s=Global.CurrentAppPath+"/template/template.did";
				File.Copy(s,toFileName,true);
			}
			DictEngine.DictEngine de = new DictEngine.DictEngine(toFileName,false);
			if(!fileExists)
			{
				de.SetSourceLanguage(SourceLan);
				de.SetTargetLanguage(TargetLan);
			}
			// A language below 1 on either side is rejected, and so is an existing file with
			// another pair. Both checks run before any overwrite, so a rejected existing file is
			// left as it was.
			if(de.SourceLanguage<1 || de.TargetLanguage<1)
			{
				System.Windows.Forms.MessageBox.Show("只能将数据导出到单一语言方向词库中！","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}
			else if(de.SourceLanguage!=SourceLan || de.TargetLanguage!=TargetLan)
			{
				System.Windows.Forms.MessageBox.Show("语言方向不匹配！","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}
			else
			{
				//如果目标文件存在，并且选择了覆盖方式时，要重新建一个新词库文件
				if(fileExists)
				{
					// The template is copied over the existing file only after the checks passed;
					// a new engine is then created on the replaced file and stamped like a new
					// file.
					if(!isAppend)
					{
						s=Global.CurrentAppPath+"/template/template.did";
						File.Copy(s,toFileName,true);
						de = new DictEngine.DictEngine(toFileName,false);
						de.SetSourceLanguage(SourceLan);
						de.SetTargetLanguage(TargetLan);

					}
				}
				frmBatchImportProgress f = new frmBatchImportProgress();
				f.SetWords(words);
				// The progress dialog gets a Database built from the target engine's name and
				// languages, not DB.
				Database db = new Database();
				db.name = de.Name;
				db.SourceLanguage = de.SourceLanguage;
				db.TargetLanguage = de.TargetLanguage;
				f.SetDB(db);
				f.Engine = de;
				f.SourceLan = SourceLan;
				f.TargetLan = TargetLan;
				f.Domain = -1;	//不导入领域
				f.ImportFinished+=new frmBatchImportProgress.ImportHandle(DoImportFinished);
				f.ImportCanceled+=new frmBatchImportProgress.ImportHandle(DoImportCanceled);
				f.ErrorHandle+=new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
				f.ShowDialog();
				f.Dispose();
				return true;
			}
		}
		#endregion
		#region 辅助过程
		/// <summary>
		/// Picks the count for the checked scope; with no scope checked the label shows 0.
		/// </summary>
		private void SetRecordLabel()
		{
			int recordCount=0;
			if(rbtnSelected.Checked)
			{
				recordCount = SelectedRecordCount;
			}
			else if(rbtnNowPage.Checked)
			{
				recordCount = NowPageRecordCount;
			}
			else if(rbtnAllPage.Checked)
			{
				recordCount = AllPageRecordCount;
			}
			lblRecord.Text="共有"+ recordCount.ToString() + "条记录";
		}
		private void SetDoWithRecordLabel(int index)
		{
			lblDoWithRecord.Text="第"+(index+1).ToString()+"条";
			lblDoWithRecord.Refresh();
		}
		private void SetFileOptionsVisible()
		{
			pnlOptions.Visible =rbtnTextFile.Checked;
		}
		/// <summary>
		/// Returns index 0 (UTF-8) when SourceLan and TargetLan are both 2 or less, otherwise 1
		/// (Unicode); SourceLan 1 with TargetLan 3 gives 1.
		/// </summary>
		private int GetFileDefCodeIndex()	//根据语言不同设置默认的编码方式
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
		/// 根据选择的ListView的Items转换为Word数组
		/// </summary>
		private Word[] GetWordsFromItems(ListViewItem[] items)
		{
			// A null array gives an empty one; each Tag is cast to Word, so a Tag of another type
			// throws InvalidCastException and a null Tag gives a null element.
			if(items==null) return new Word[]{};
			Word[] words = new Word[items.Length];
			for(int i=0;i<items.Length;i++)
			{
				words[i] = (Word)(items[i].Tag);
			}
			return words;
		}
		private void AddFileEncodingNameToComboBox(System.Windows.Forms.ComboBox cbx)
		{
			// Item order must stay UTF-8, Unicode, ANSI because ExportWordsToText maps encodings
			// by index.
			cbx.Items.Clear();
			//UTF-8
			cbx.Items.Add("UTF-8");
			//UTF-16(Unicode)
			cbx.Items.Add("Unicode");
			//ANSI
			cbx.Items.Add("ANSI");
		}
		#endregion
		#region 事件过程
		/// <summary>
		/// This handler and the two below are subscribed to the progress dialog's events in
		/// ExportWordsToDict; a cancel shows nothing.
		/// </summary>
		private void DoImportFinished(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show("导入完毕！","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
		}
		private void DoImportErrorHandle(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show("导入过程中发生错误！","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
		}
		private void DoImportCanceled(object sender, System.EventArgs e)
		{
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Steps run in this order: right check, record count check, separator validation, file
		/// filter, save dialog, then loading the entries and exporting. Entries for the selected
		/// and all-entries scopes are loaded only after a file is chosen, so cancelling the dialog
		/// runs no query.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(Global.IsDBmanagerNetVer)
			{
				bool hasRight =false;
				// In the networked edition a user named admin, in any letter case, is always
				// allowed; anyone else needs right "9005" from netUserEngine.
				if(Global.UserName.ToLower()=="admin")	hasRight = true;
				else
				{
					hasRight =GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"9005");
				}
				if(!hasRight)
				{
					System.Windows.Forms.MessageBox.Show("没有权限！","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
			}
			string fileName="";
			Word[] needExportWords = Words;
			int totalRecord=0;
			// totalRecord only decides whether to go on: the item count for a selection, the page
			// length for the current page, and the caller-supplied AllPageRecordCount for all
			// entries.
			if(rbtnSelected.Checked)
			{
				totalRecord = SelectedItems.Length;
			}
			else if(rbtnNowPage.Checked)
			{
				needExportWords = Words;
				totalRecord = needExportWords.Length;
			}
			else if(rbtnAllPage.Checked)
			{
				totalRecord = AllPageRecordCount;
			}
			if(totalRecord<1)
			{
				System.Windows.Forms.MessageBox.Show("没有记录可以被导出！","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			int fileCodeIndex = cbxFileCode.SelectedIndex;
			// Separators are validated and used only for text export; otherwise they stay at tab
			// and "|".
			char splitChar='\t';
			string remarkSplitChar="|";
			if(rbtnTextFile.Checked)
			{
				if(rbtnTab.Checked)
				{
					splitChar ='\t';
				}
				else if(rbtnSplit.Checked)
				{
					splitChar =';';
				}
				else if(rbtnOther.Checked)
				{
					// MaxLength limits the custom box to one character, which is used as is, even
					// a space, while the remark separator is trimmed and must not be blank.
					if(edtSplitChar.Text.Length<1)
					{
						System.Windows.Forms.MessageBox.Show("必须输入分隔符号！请检查。","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
						return;
					}
					splitChar =edtSplitChar.Text[0];
				}
				if(edtRemarkSplitChar.Text.Trim().Length<1)
				{
					System.Windows.Forms.MessageBox.Show("必须输入备注分隔符！请检查。","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					return;
				}
				remarkSplitChar = edtRemarkSplitChar.Text.Trim();
			}
			if(rbtnTextFile.Checked)
			{
				dlgFile.Filter ="文本文件(*.txt)|*.txt|所有文件(*.*)|*.*";
			}
			else if(rbtnExcelFile.Checked)
			{
				dlgFile.Filter ="Excel文档(*.xls,*.xlsx)|*.xls;*.xlsx|所有文件(*.*)|*.*";
			}
			else if(rbtnBaseFile.Checked)
			{
				dlgFile.Filter ="词库文件(*.did)|*.did|所有文件(*.*)|*.*";
			}
			// OverwritePrompt is off, so the overwrite or append choice decides what happens to an
			// existing file.
			if(dlgFile.ShowDialog()!=DialogResult.OK) return;
			fileName=dlgFile.FileName;
			dlgFile.Dispose();
			bool isAppend =rbtnAppend.Checked;
			bool succ =false;
			bool batchImportSucc = false;
			try
			{
				Cursor.Current =Cursors.WaitCursor;
				this.Refresh();
				if(rbtnSelected.Checked)
				{
					needExportWords = GetWordsFromItems(SelectedItems);
				}
				else if(rbtnAllPage.Checked)
				{
					// The networked edition queries the server by condition and database name; the
					// standalone edition asks the local engine registered under DB.name.
					if(Global.IsDBmanagerNetVer)
					{
						needExportWords =GlobalNetEngines.netDictEngine.GetWordsByCondition(Condition,DB.name);
					}
					else
					{
						DictEngine.DictEngine de =GlobalEngines.dictEngines.GetEngineByName(DB.name);
						if(de!=null)
						{
							needExportWords = de.GetWordsByCondition(Condition);
						}
					}
				}
				this.Refresh();
				if(rbtnTextFile.Checked)
				{
					// remarkSplitChar holds at least one character here because the text branch
					// above checked it.
					succ =ExportWordsToText(needExportWords,fileName,fileCodeIndex,splitChar,remarkSplitChar[0],isAppend);
				}
				else if(rbtnExcelFile.Checked)
				{
					succ =ExportWordsToExcel(needExportWords,fileName,isAppend);
				}
				else if(rbtnBaseFile.Checked)
				{
					// The dictionary export runs after the finally block, so the wait cursor is
					// reset before its message boxes and modal progress dialog appear.
					batchImportSucc =true;
				}

			}
			finally
			{
				Cursor.Current =Cursors.Default;
			}
			// Text and spreadsheet results are reported here; the dictionary path reports through
			// its own messages and the import handlers.
			if(!batchImportSucc)
			{
				if(succ)
				{
					System.Windows.Forms.MessageBox.Show("导出完毕！","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("导出过程中发生了错误。","提示信息",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
			}
			else if(batchImportSucc)
			{
				succ =ExportWordsToDict(needExportWords,fileName,isAppend);
			}
		}

		private void btnGet_Click(object sender, System.EventArgs e)
		{
		}

		private void frmBatchExportWordBegin_Load(object sender, System.EventArgs e)
		{
			SetRecordLabel();
			// Index 0 selects UTF-8 as the starting encoding.
			cbxFileCode.SelectedIndex =0;
		}
		#endregion
		#region 功能函数
		/// <summary>
		/// Reads key=value lines into the table after clearing it: the key is trimmed and
		/// lowercased, the value trimmed, and the split is at the first '='. "Font = Arial" gives
		/// key "font" and value "Arial". A line with no '=' or an empty key, such as "=x", is
		/// stored whole with value "". Duplicate keys keep the first value, and read errors end the
		/// load silently.
		/// </summary>
		public void LoadSettingsToHashTable(string fileName,ref System.Collections.Hashtable hashtable)
		{
			if(fileName==null || hashtable==null) return;
			hashtable.Clear();
			if(!IsFileExists(fileName)) return; 
			try
			{
				long len =GetFileSize(fileName);
				if(len == 0)  return;
				StreamReader sr = new StreamReader(fileName);
				try
				{
					string s;
					int sLen=0;
					while((s=sr.ReadLine())!=null)
					{
						s=s.Trim();
						sLen=s.Length;
						if(sLen>0)
						{
							string s1 = Get1String(s,'=').Trim().ToLower();
							string s2 = Get2String(s,'=').Trim();
							if(s1.Length<1) {s1 = s;s2 ="";}
							try
							{
								hashtable.Add(s1,s2);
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
					if(sr != null)
					{
						sr.Close();
					}
				}
			}
			catch
			{
			}
		}
		public bool IsFileExists(string fileName)
		{
			bool rtn = false;
			if(fileName == null) return false;
			if(fileName.Length<1) return false;
			try
			{
				rtn  = File.Exists(fileName);
			}
			catch
			{
				rtn = false;
			}
			return rtn;
		}
		///设置文件为可写
		public void SetFileCanWrite(string fileName)
		{
			if(!IsFileExists(fileName)) return;
			try
			{
				FileInfo fileDetail = new FileInfo(fileName);
				FileAttributes attr = fileDetail.Attributes;
				// Only the ReadOnly flag is removed; other attributes are kept, and errors are
				// ignored.
				if((attr &  FileAttributes.ReadOnly) ==  FileAttributes.ReadOnly) 
				{
					attr-= FileAttributes.ReadOnly;
					File.SetAttributes(fileName, attr); 
				}
			}
			catch
			{
			}
		}
		//获取文件大小
		public long GetFileSize(string fileName)
		{
			// Null, empty, missing or unreadable names all give 0, the same as an empty file.
			long len =0;
			if(fileName == null) return 0;
			if(fileName.Length<1) return 0;
			try
			{
				FileInfo fi = new FileInfo(fileName);
				if(!fi.Exists) return 0;
				len =fi.Length;
			}
			catch
			{
				len = 0;
			}
			return len;
		}
		//把字符串分割取得前一部分
		public string Get1String(string value,char split)
		{
			string rtn = value;
			if(value == null) return "";
			if(value.Length<1) return "";
			// Splits at the first separator only: "a=b=c" gives "a" here and "b=c" from
			// Get2String; with no separator both return "".
			int n = value.IndexOf(split);
			if(n<0) return "";
			rtn =	value.Substring(0,n);
			return rtn;
		}
		//把字符串分割取得后一部分
		public string Get2String(string value,char split)
		{
			string rtn = value;
			if(value == null) return "";
			if(value.Length<1) return "";
			int n = value.IndexOf(split);
			if(n<0) return "";
			rtn =	value.Substring(n+1);
			return rtn;
		}
		#endregion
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
			// Choosing the custom option moves focus to its one-character box.
			if(rbtnOther.Checked)
			{
				edtSplitChar.Focus();
			}
		}

		private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a non-blank character selects the custom option.
			if(edtSplitChar.Text.Trim() !="")
			{
				rbtnOther.Checked = true;
			}
		}
	}
}
