/*
 * Dialog that reads a caret-separated word-list text file into model.Word records, previews up to
 * 100 of them and hands all of them to a progress dialog for import into a database. The caller
 * sets FileName and DB before showing it. On Load the file is parsed into Words, the preview and
 * record count are filled, and the language and domain combo boxes are populated from Global.
 * Start validates the chosen languages, domain and optional sub-domain, stores them in SourceLan,
 * TargetLan and Domain, and opens frmBatchImportProgress. When that dialog reports finished,
 * canceled or error, this form raises its own ImportFinished event.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using model;

namespace WelraNor.DictManager
{
	public class frmBatchImportWordForCyraren25 : Form
	{
		private Panel pnlMain;
        private Button btnCancel;
		private Button btnOk;
		private ListView lvWords;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDomain;
		private GroupBox gbxDataView;
		private Label lblRecord;
		private GroupBox gbxExportAs;
		private ComboBox cbxTargetLan;
		private Label lblTargetLan;
		private ComboBox cbxSourceLan;
		private Label lblSourceLan;
		private ComboBox cbxDomain;
		private Label lblDomain;
		private Label lblNote;
		private Button btnPreView;
		private ContextMenu contextMenu1;
		private MenuItem pmiClearPreviewData;
		private Label lblDoWithRecord;
		private GroupBox gbxFile;
		private Button btnBrowser;
		private TextBox edtFileName;
		private Label lblFileName;
		private TextBox edtSubDomain;
		private Label lblSubDomain;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds every parsed word, not only the previewed rows. It starts empty so that the length
		/// check in btnOk_Click works before any file is read.
		/// </summary>
		public model.Word[] Words = new model.Word[0];
		public model.Database DB = null;
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// -1 means no domain chosen yet; btnOk_Click overwrites it from cbxDomain.
		/// </summary>
		public int Domain = -1;
		/// <summary>
		/// Must be set before the form is shown, because Load and Preview read the file named here,
		/// not the text in edtFileName.
		/// </summary>
		public string FileName = "";
		public frmBatchImportWordForCyraren25()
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
            this.gbxFile = new System.Windows.Forms.GroupBox();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.edtFileName = new System.Windows.Forms.TextBox();
            this.lblFileName = new System.Windows.Forms.Label();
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.gbxFile.SuspendLayout();
            this.gbxExportAs.SuspendLayout();
            this.gbxDataView.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.gbxFile);
            this.pnlMain.Controls.Add(this.lblDoWithRecord);
            this.pnlMain.Controls.Add(this.gbxExportAs);
            this.pnlMain.Controls.Add(this.btnPreView);
            this.pnlMain.Controls.Add(this.lblRecord);
            this.pnlMain.Controls.Add(this.gbxDataView);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(538, 463);
            this.pnlMain.TabIndex = 4;
            // 
            // gbxFile
            // 
            this.gbxFile.Controls.Add(this.btnBrowser);
            this.gbxFile.Controls.Add(this.edtFileName);
            this.gbxFile.Controls.Add(this.lblFileName);
            this.gbxFile.Location = new System.Drawing.Point(21, 13);
            this.gbxFile.Name = "gbxFile";
            this.gbxFile.Size = new System.Drawing.Size(497, 71);
            this.gbxFile.TabIndex = 29;
            this.gbxFile.TabStop = false;
            this.gbxFile.Text = "文件";
            // 
            // btnBrowser
            // 
            this.btnBrowser.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBrowser.Location = new System.Drawing.Point(428, 26);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(48, 23);
            this.btnBrowser.TabIndex = 56;
            this.btnBrowser.Text = "浏览";
            // 
            // edtFileName
            // 
            this.edtFileName.Location = new System.Drawing.Point(72, 27);
            this.edtFileName.Name = "edtFileName";
            this.edtFileName.Size = new System.Drawing.Size(344, 21);
            this.edtFileName.TabIndex = 55;
            this.edtFileName.Text = "";
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(27, 31);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(42, 17);
            this.lblFileName.TabIndex = 22;
            this.lblFileName.Text = "库文件";
            this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDoWithRecord
            // 
            this.lblDoWithRecord.AutoSize = true;
            this.lblDoWithRecord.Location = new System.Drawing.Point(142, 307);
            this.lblDoWithRecord.Name = "lblDoWithRecord";
            this.lblDoWithRecord.Size = new System.Drawing.Size(35, 17);
            this.lblDoWithRecord.TabIndex = 27;
            this.lblDoWithRecord.Text = "第0条";
            this.lblDoWithRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDoWithRecord.Visible = false;
            // 
            // gbxExportAs
            // 
            this.gbxExportAs.Controls.Add(this.edtSubDomain);
            this.gbxExportAs.Controls.Add(this.lblSubDomain);
            this.gbxExportAs.Controls.Add(this.lblNote);
            this.gbxExportAs.Controls.Add(this.cbxTargetLan);
            this.gbxExportAs.Controls.Add(this.lblTargetLan);
            this.gbxExportAs.Controls.Add(this.cbxSourceLan);
            this.gbxExportAs.Controls.Add(this.lblSourceLan);
            this.gbxExportAs.Controls.Add(this.cbxDomain);
            this.gbxExportAs.Controls.Add(this.lblDomain);
            this.gbxExportAs.Location = new System.Drawing.Point(23, 333);
            this.gbxExportAs.Name = "gbxExportAs";
            this.gbxExportAs.Size = new System.Drawing.Size(493, 115);
            this.gbxExportAs.TabIndex = 25;
            this.gbxExportAs.TabStop = false;
            this.gbxExportAs.Text = "导成为";
            // 
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(72, 84);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.Size = new System.Drawing.Size(152, 21);
            this.edtSubDomain.TabIndex = 26;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(28, 86);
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
            this.lblNote.Size = new System.Drawing.Size(234, 44);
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
            this.lblTargetLan.Location = new System.Drawing.Point(250, 28);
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
            this.lblSourceLan.Location = new System.Drawing.Point(30, 27);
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
            this.lblDomain.Location = new System.Drawing.Point(41, 57);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(29, 17);
            this.lblDomain.TabIndex = 14;
            this.lblDomain.Text = "专业";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnPreView
            // 
            this.btnPreView.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPreView.Location = new System.Drawing.Point(232, 305);
            this.btnPreView.Name = "btnPreView";
            this.btnPreView.Size = new System.Drawing.Size(74, 23);
            this.btnPreView.TabIndex = 24;
            this.btnPreView.Text = "预览";
            this.btnPreView.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblRecord
            // 
            this.lblRecord.AutoSize = true;
            this.lblRecord.Location = new System.Drawing.Point(27, 307);
            this.lblRecord.Name = "lblRecord";
            this.lblRecord.Size = new System.Drawing.Size(72, 17);
            this.lblRecord.TabIndex = 23;
            this.lblRecord.Text = "共有0条记录";
            this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbxDataView
            // 
            this.gbxDataView.Controls.Add(this.lvWords);
            this.gbxDataView.Location = new System.Drawing.Point(20, 98);
            this.gbxDataView.Name = "gbxDataView";
            this.gbxDataView.Size = new System.Drawing.Size(497, 198);
            this.gbxDataView.TabIndex = 13;
            this.gbxDataView.TabStop = false;
            this.gbxDataView.Text = "数据预览(部分)";
            // 
            // lvWords
            // 
            this.lvWords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIndex,
            this.colName,
            this.colMeaning,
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
            this.colName.Width = 180;
            // 
            // colMeaning
            // 
            this.colMeaning.Text = "解释";
            this.colMeaning.Width = 170;
            // 
            // colDomain
            // 
            this.colDomain.Text = "";
            this.colDomain.Width = 78;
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
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(438, 305);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(334, 305);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "开始";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmBatchImportWordForCyraren25
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(538, 463);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatchImportWordForCyraren25";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "从Yaxin2.5库文件导入";
            this.Load += new System.EventHandler(this.frmBatchImportWordForCyraren25_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxFile.ResumeLayout(false);
            this.gbxExportAs.ResumeLayout(false);
            this.gbxDataView.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns 0 when both SourceLan and TargetLan are 2 or less, otherwise 1. For example, 1
		/// and 3 gives 1.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if (SourceLan <= 2 && TargetLan <= 2) 
			{
				return 0;
			}
			return 1;
		}
        /// <summary>
        /// Returns the same '^' separator that GetWordsFromCyraren25File uses.
        /// </summary>
        private char GetSplitChar()
        {
            char result = '^';
            return result;
        }
		/// <summary>
		/// Each non-blank line needs the form "word ^ meanings ^ rest". The meanings are split on
		/// '|', and each one becomes its own Word with the same Name. For example, "apple ^
		/// [n]fruit|[v]x ^ z" yields ("apple","fruit") and ("apple","x"). A missing or empty file
		/// gives an empty array.
		/// </summary>
		private model.Word[] GetWordsFromCyraren25File(string fileName)
		{
			if (!IsFileExists(fileName)) return new model.Word[0];
			ArrayList arr = new ArrayList();
			model.Word w = null;
			System.IO.StreamReader aFile = new System.IO.StreamReader(fileName,Encoding.Default);
			char splitChar = '^'; 
			char kkChar = '|';
			string[] strParts = null;
			string s = "", w1 = "", s2 = "", s3 = "";
			int index = 0, index2 = 0;
			// A read error ends the loop silently; words collected before it are still returned.
			try
			{
				index = 0;
				while ( (s = aFile.ReadLine()) != null)
				{
					s = s.Trim();
					index = s.Length;
					if (index > 0) 
					{
						w1 = Get1String(s, splitChar).Trim();
						s2 = Get2String(s, splitChar).Trim();
						// Skips lines whose remainder has no second '^' at index 1 or later. For
						// example, "a ^ b" is dropped because the remainder "b" contains no '^'.
						if (s2.IndexOf(splitChar) < 1) 
						{
							continue;
						} 
						if (w1.Length > 0 && s2.Length > 0)
						{
							s3 = Get1String(s2, splitChar).Trim();
							if (s3.Length < 1) 
							{
								continue;
							}
							strParts = s3.Split(new char[] { kkChar });
							if (strParts.Length < 1)
							{
								continue;
							}
							for (index2 = 0; index2 < strParts.Length; index2++)
							{
								s2 = strParts[index2].Trim();
								// Drops a leading tag up to the first ']' when that bracket is
								// past index 1. "[n]fruit" becomes "fruit", while "[]x" is kept
								// unchanged because its ']' is at index 1.
								if (s2.IndexOf(']') > 1) s2 = Get2String(s2, ']');
								if (s2.Length > 0) 
								{
									w = new model.Word();
									w.Name = w1;
									w.Meaning = s2;
									arr.Add(w);
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			finally
			{
				if(aFile != null)
				{
					aFile.Close();
				}
			}
			model.Word[] ws = new model.Word[arr.Count];
			for (index2 = 0; index2 < arr.Count; index2++)
			{
				ws[index2] = (model.Word)arr[index2];
			}
			return ws;
		}
		/// <summary>
		/// Adds at most top rows, numbered from 1, each tagged with its Word. The list is cleared
		/// even when words is null.
		/// </summary>
		public void AddWordsToListView(model.Word[] words, ListView lv, int top) 
		{
			lv.Items.Clear();
			if (words == null || lv == null) return;
			model.Word wd = null;
			ListViewItem lvItem = null;
			for (int i = 0; i < words.Length; i++) 
			{
				wd = words[i];
				lvItem = lv.Items.Add((i+1).ToString());
				lvItem.Tag = wd;
				lvItem.SubItems.Add(wd.Name);
				lvItem.SubItems.Add(wd.Meaning);
				lvItem.SubItems.Add("");
				// Stops after the row where i reaches top-1, so top=100 shows rows 1 to 100. A top
				// of 1 or less still adds one row.
				if (i >= top-1) return;
			}
		}
		private void SetRecordLabel(int count) 
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// The count label is hidden when there are no records.
			lblRecord.Visible = count > 0;
		}
		/// <summary>
		/// The progress dialog is fed this form's Words, DB, SourceLan, TargetLan and Domain
		/// fields, so btnOk_Click must store the validated choices first.
		/// </summary>
		private void ImportWordsToDB(model.Word[] words, model.Database db, int domain)
		{
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetWords(this.Words);
			frm.SetDB(this.DB);
			frm.SourceLan = this.SourceLan;
			frm.TargetLan = this.TargetLan;
			frm.Domain = this.Domain;
			frm.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			// Modal, so control returns here only after the progress dialog closes; the three
			// handlers above may run before then.
			frm.ShowDialog();
		}
		/// <summary>
		/// Requires DB to be set, since its language fields are read. A language of 0 or below in
		/// DB offers all languages; otherwise only the language found for SourceLan or TargetLan is
		/// offered. No item is preselected, so the user must pick one before Start.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			model.Language[] lans = Global.Languages;
			model.Domain[] doms = Global.Domains;
			model.Language   lan1 = Global.GetLanguageById(SourceLan);
			model.Language   lan2 = Global.GetLanguageById(TargetLan);
			model.Domain dom = Global.GetDomainById(Domain);
			if (DB.SourceLanguage < 1) 
			{
				AddLanguagesToComboBox(lans, cbxSourceLan, true);
			}
			else
			{
				AddLanguageToComboBox(lan1, cbxSourceLan, true);
			}
			if (DB.TargetLanguage < 1) 
			{
				AddLanguagesToComboBox(lans, cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox(lan2, cbxTargetLan, true);
			}
			AddDomainsToCombox(doms, cbxDomain, true);
		}
		private void DoImportFinished(object sender, EventArgs e) 
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！", "提示信息", 
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		private void DoImportErrorHandle(object sender, EventArgs e) 
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！", "提示信息", 
				MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		private void DoImportCanceled(object sender, EventArgs e) 
		{
			// A cancel still raises ImportFinished, but no message is shown.
			DoImportFinishedHandle();
		}
		private void DoImportFinishedHandle() 
		{
			if (this.ImportFinished != null) 
			{
				ImportFinished(this, EventArgs.Empty);
			}
		}
		#region 委托处理部分
		public delegate void ImportHandle(object sender, EventArgs e);
		/// <summary>
		/// Raised after the progress dialog reports finished, canceled or error.
		/// </summary>
		public event ImportHandle ImportFinished = null;
		#endregion

		#region 工具函数部分
		/// <summary>
		/// 判断文件是否存在
		/// </summary>
		public bool IsFileExists(string fileName)
		{
			// Null, empty or unreadable paths all count as missing.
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
		/// 根据请求设置文件的可写状态
		/// </summary>
		public void  SetFileCanWrite(string fileName)
		{
			if (!IsFileExists(fileName)) return;
			try 
			{
				FileInfo f = new FileInfo(fileName);
				FileAttributes attr = f.Attributes;
				if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					// Subtracting is valid only because the ReadOnly bit is known to be set. For
					// example, ReadOnly|Archive (33) becomes Archive (32).
					attr = attr - (int)FileAttributes.ReadOnly;
					File.SetAttributes(fileName, attr);
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// 返回某个文件的大小
		/// </summary>
		public long GetFileSize(string fileName) 
		{
			// Returns 0 both for a missing file and for an empty one.
			long result = 0;
			if (fileName == null) return 0;
			if (fileName.Length < 1) return 0;
			try 
			{
				FileInfo f = new FileInfo(fileName);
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
		/// 获取分隔符之前的字符串
		/// </summary>
		/// <param name="value">要处理的字符串</param>
		/// <param name="split">分隔符</param>
		/// <returns>分隔符之前的字符串</returns>
		public string Get1String(string value, char split)
		{
			// Returns "" when the separator is absent, not the whole string. For example, "ab^cd"
			// gives "ab".
			string result = value;
			if (value == null) return "";
			if (value.Length < 1) return "";
			int idx = value.IndexOf(split);
			if (idx < 0) return "";
			result = value.Substring(0, idx);
			return result;
		}
		/// <summary>
		/// 获取分隔符之后的字符串
		/// </summary>
		/// <param name="value">要处理的字符串</param>
		/// <param name="split">分隔符</param>
		/// <returns>分隔符之后的字符串</returns>
		public string Get2String(string value, char split)
		{
			// "ab^cd" gives "cd"; a trailing separator or no separator gives "".
			string result = value;
			if (value == null) return "";
			if (value.Length < 1) return "";
			int idx = value.IndexOf(split);
			if (idx < 0) return "";
			result = value.Substring(idx + 1);
			return result;
		}
		/// <summary>
		/// 往组合框中加入一系列专业
		/// </summary>
		public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx, bool bClear)
		{
			if (domians == null || cbx == null) return;
			// An empty array leaves the combo untouched even when bClear is true.
			if (domians.Length < 1) return;
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);
		}
		/// <summary>
		/// 选中一个ComboBox中的当前子项
		/// </summary>
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count > 0) 
			{
				model.Domain dom = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try 
					{
						dom = (model.Domain)cbx.Items[i];
					}
					catch 
					{

					}
					// A null first item, or a first item that is not a Domain, ends the search. If
					// no id matches, the current selection is kept.
					if (dom == null) return;
					if (dom.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
		/// <summary>
		/// 返回当前下拉列表中的专业Id
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			// Stays -1 when the list is empty, nothing is selected, or the selection is not a
			// Domain.
			int result = -1;
			if (cbx.Items.Count > 0) 
			{
				model.Domain dom = null;
				try 
				{
					dom = (model.Domain)cbx.SelectedItem;
				}
				catch 
				{
	
				}
				if (dom != null) 
				{
					result = dom.id;
				}
			}
			return result;
		}
		/// <summary>
		/// 往一个ComboBox加入一系列语言
		/// </summary>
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
		/// <summary>
		/// 往一个ComboBox中加入一个语言
		/// </summary>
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
		/// <summary>
		/// 选中ComboBox中的当前子项
		/// </summary>
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if (cbx.Items.Count > 0) 
			{
				model.Language lan = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try 
					{
						lan = (model.Language)cbx.Items[i];
					}
					catch 
					{

					}
					// Same search rule as SelectDomainItemById, applied to languages.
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
		/// 返回当前下拉列表中的语言Id
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			// -1 here makes btnOk_Click reject the language choice.
			int result = -1;
			if (cbx.Items.Count > 0) 
			{
				model.Language lan = null;
				try 
				{
					lan = (model.Language)cbx.SelectedItem;
				}
				catch 
				{
	
				}
				if (lan != null) 
				{
					result = lan.id;
				}
			}
			return result;
		}
		#endregion
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Preview re-reads the whole file and reloads both Words and the first 100 rows.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try 
			{
				Words = GetWordsFromCyraren25File(FileName);
				this.Refresh();
				AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// The label shows the full word count, which may exceed the 100 previewed rows.
			SetRecordLabel(Words.Length);
			this.Refresh();
		}
		/// <summary>
		/// 导入数据
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (Words.Length < 1) 
			{
				MessageBox.Show("没有数据可以导入！", "提示信息", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// 检查导出语言方向
			SourceLan = GetSelectLanId(cbxSourceLan);
			TargetLan = GetSelectLanId(cbxTargetLan);
			// GetSelectLanId returns -1 when nothing is selected, so an empty choice fails here.
			if (SourceLan < 1 || TargetLan < 1) 
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// 检查专业
			Domain = GetSelectDomainId(cbxDomain);
			if (Domain < 1) 
			{
				MessageBox.Show("必须指定一个专业！", "提示信息", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
            // 检查子专业
			string subDomain = edtSubDomain.Text.Trim();
			if (subDomain.Length > 0) 
			{
				// If the check fails, the import stops. A valid sub-domain is applied to every
				// word before import.
				if (!Share.CheckSubDomain(subDomain, true)) 
				{
					return;
				}
				Share.SetWordsSubDomain(Words, subDomain);
			}
			// 开始导入
			ImportWordsToDB(Words, DB, Domain);
		}

		private void frmBatchImportWordForCyraren25_Load(object sender, System.EventArgs e)
		{
			edtFileName.Text = FileName;
			Cursor.Current = Cursors.WaitCursor;
			try 
			{
				this.Refresh();
				Words = GetWordsFromCyraren25File(FileName);
				this.Refresh();
				AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			SetRecordLabel(Words.Length);
			// Runs after parsing, so the combos are filled even when the file yields no words.
			InitLanguageAndDomain();
		}

		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Clear is offered only when the preview has rows.
			pmiClearPreviewData.Enabled = lvWords.Items.Count > 0;
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Clears only the preview; Words is kept, so Start still imports every parsed word.
			lvWords.Items.Clear();
		}
	}
}
