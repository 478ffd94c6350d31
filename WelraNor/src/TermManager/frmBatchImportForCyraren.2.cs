/*
 * Shows a dialog that previews and imports word entries from a dictionary file read through
 * CyrarenDictHelper. On load it reads up to 100 entries into Words for the list view, shows the
 * file's record count and fills the language and domain boxes from Global. Start rereads the file,
 * checks the chosen source and target language, domain and optional sub-domain, then hands the
 * words to frmBatchImportProgress. Whether that dialog finishes, fails or is canceled, this form
 * raises its own ImportFinished event. FileName and DB must be set before the form is shown,
 * because the Load handler reads both.
 */
#region references

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using model;

#endregion

namespace WelraNor.TermManager
{
	/// <summary>
	/// 从Yaxin库文件批量导入词条的窗体。
	/// </summary>
	public class frmBatchImportForCyraren : Form
	{
		#region fields

		private Panel pnlMain;
		private Button btnCancel;
		private Button btnOk;
		private ListView lvWords;
		private ColumnHeader colIndex;
		private ColumnHeader colName;
		private ColumnHeader colMeaning;
		private ColumnHeader colDomain;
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
		private Label lblFileName;
		private TextBox edtFileName;
		private Button btnBrowser;
        private TextBox edtSubDomain;
		private Label lblSubDomain;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private Container components = null;

		#endregion

		#region external field

		/// <summary>
		/// Holds the latest read of the file: Load and Preview replace it with at most 100 entries,
		/// and Start replaces it again before importing.
		/// </summary>
		public Word[] Words = new Word[0];
		/// <summary>
		/// Must be assigned before the form loads; its SourceLanguage and TargetLanguage decide
		/// whether each language box offers every language or one fixed language.
		/// </summary>
		public Database DB = null;
		/// <summary>
		/// Before load, SourceLan and TargetLan pick the single language shown when DB already
		/// fixes one; Start then overwrites them, and Domain, from the combo boxes.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;
		/// <summary>
		/// Load copies this into edtFileName for display, but every read of the file uses this
		/// field, not the text box.
		/// </summary>
		public string FileName = "";

		#endregion

		/// <summary>
		/// 定义 ImportFinished 事件。
		/// </summary>
		public event ImportHandle ImportFinished;

		public frmBatchImportForCyraren()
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
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblDoWithRecord = new System.Windows.Forms.Label();
			this.gbxExportAs = new System.Windows.Forms.GroupBox();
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
			this.gbxFile = new System.Windows.Forms.GroupBox();
			this.btnBrowser = new System.Windows.Forms.Button();
			this.edtFileName = new System.Windows.Forms.TextBox();
			this.lblFileName = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.edtSubDomain = new System.Windows.Forms.TextBox();
			this.lblSubDomain = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			this.gbxExportAs.SuspendLayout();
			this.gbxDataView.SuspendLayout();
			this.gbxFile.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblDoWithRecord);
			this.pnlMain.Controls.Add(this.gbxExportAs);
			this.pnlMain.Controls.Add(this.btnPreView);
			this.pnlMain.Controls.Add(this.lblRecord);
			this.pnlMain.Controls.Add(this.gbxDataView);
			this.pnlMain.Controls.Add(this.gbxFile);		
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(538, 463);
			this.pnlMain.TabIndex = 4;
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
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(248, 61);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(232, 45);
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
			this.lblTargetLan.Location = new System.Drawing.Point(246, 27);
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
			this.btnPreView.Location = new System.Drawing.Point(232, 305);
			this.btnPreView.Name = "btnPreView";
			this.btnPreView.Size = new System.Drawing.Size(74, 23);
			this.btnPreView.TabIndex = 24;
			this.btnPreView.Text = "预览";
			this.btnPreView.Click += new System.EventHandler(this.btnPreview_Click);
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
			this.gbxDataView.Location = new System.Drawing.Point(20, 93);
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
			// gbxFile
			// 
			this.gbxFile.Controls.Add(this.btnBrowser);
			this.gbxFile.Controls.Add(this.edtFileName);
			this.gbxFile.Controls.Add(this.lblFileName);
			this.gbxFile.Location = new System.Drawing.Point(19, 11);
			this.gbxFile.Name = "gbxFile";
			this.gbxFile.Size = new System.Drawing.Size(497, 71);
			this.gbxFile.TabIndex = 0;
			this.gbxFile.TabStop = false;
			this.gbxFile.Text = "文件";
			this.gbxFile.Enter += new System.EventHandler(this.gbxFileOptions_Enter);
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
			this.lblFileName.Location = new System.Drawing.Point(26, 30);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(42, 17);
			this.lblFileName.TabIndex = 22;
			this.lblFileName.Text = "库文件";
			this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
			// edtSubDomain
			// 
			this.edtSubDomain.Location = new System.Drawing.Point(72, 86);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(152, 21);
			this.edtSubDomain.TabIndex = 26;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(26, 87);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 25;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmBatchImportForCyraren
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(538, 463);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportForCyraren";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "从Yaxin库文件导入";
			this.Load += new System.EventHandler(this.frmBatchImportWordForCyraren_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxExportAs.ResumeLayout(false);
			this.gbxDataView.ResumeLayout(false);
			this.gbxFile.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region main methods

		/// <summary>
		/// Returns 0 when both language ids are 2 or lower and 1 otherwise; for example SourceLan 1
		/// with TargetLan 3 gives 1.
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
		/// Uses ReadRecordCount for the loop bound and ReadToDataSet for the rows, limited by top.
		/// A missing file, a count below 1 or a null DataSet gives an empty array rather than null,
		/// so callers can test Length.
		/// </summary>
		private Word[] GetWordsFromCyrarenDictFile(string fileName, int top)
		{
			if (!IsFileExists(fileName))
				return new Word[0];

			int iRecordCount = CyrarenDictHelper.ReadRecordCount(fileName);
			if (iRecordCount < 1)
				return new Word[0];

			DataSet ds = CyrarenDictHelper.ReadToDataSet(fileName, top);
			if (ds == null)
				return new Word[0];


			ArrayList arrAdd = new ArrayList();

			Word w = null;
			string name, meaning;
			// A row or column lookup that fails, such as an index past the rows the table holds
			// when top limits the set, throws and is caught, which leaves the name or meaning
			// empty so that row is dropped.
			for (int i = 0; i <= iRecordCount; i++)
			{
				try
				{
					name = ds.Tables[0].Rows[i]["source"].ToString();
				}
				catch
				{
					name = "";
				}

				try
				{
					meaning = ds.Tables[0].Rows[i]["target"].ToString();
				}
				catch
				{
					meaning = "";
				}

				// Both source and target text are required; a row missing either is skipped, so
				// the result can be shorter than the record count.
				if( name.Length < 1 || meaning.Length <1)
				{
					continue;
				}
				w = new Word();
				w.Name = name;
				w.Meaning = meaning;
				arrAdd.Add(w);
			}

			Word[] result = new Word[arrAdd.Count];
			for (int i = 0; i < arrAdd.Count; i++)
			{
				result[i] = (Word)arrAdd[i];
			}

			return result;
		}

		/// <summary>
		/// Numbers rows from 1 and stores each Word in its item's Tag; the fourth column stays
		/// empty. The break runs after row top is added, so top 100 shows rows 1 to 100, and a top
		/// of 1 or less still shows one row when words is not empty.
		/// </summary>
		public void AddWordsToListView(Word[] words, ListView lv, int top)
		{
			lv.Items.Clear();

			if (words == null || lv == null)
				return;


			Word w = null;
			ListViewItem lvi = null;
			for (int i = 0; i < words.Length; i++)
			{
				w = words[i];
				lvi = lv.Items.Add((i + 1).ToString());
				lvi.Tag = w;
				lvi.SubItems.Add(w.Name);
				lvi.SubItems.Add(w.Meaning);
				lvi.SubItems.Add("");

				if (i >= (top - 1))
				{
					break;
				}
			}
		}

		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// The label is shown for one or more records; an empty file hides the count.
			lblRecord.Visible = count > 0;
		}

		/// <summary>
		/// Opens the progress dialog modally, passing the form's Words, DB, SourceLan, TargetLan
		/// and Domain fields, so these must already hold the values Start checked; the dialog's
		/// three outcome events route back to the handlers below.
		/// </summary>
		private void ImportWordsToDB(Word[] words, Database db, int domain)
		{
			frmBatchImportProgress f = new frmBatchImportProgress();
			f.SetWords(Words);
			f.SetDB(DB);
			f.SourceLan = SourceLan;
			f.TargetLan = TargetLan;
			f.Domain = Domain;
			f.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
			f.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
			f.ErrorHandle += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
			f.ShowDialog();
		}

		/// <summary>
		/// When the database fixes a language (id 1 or more), the box offers only the language
		/// looked up by the matching field; otherwise it lists all of Global.Languages. All domains
		/// are listed. Nothing is selected here, so the user must choose before Start's checks
		/// pass.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			Language[] lans = Global.Languages;
			Domain[] doms = Global.Domains;
			Language ls = Global.GetLanguageById(SourceLan);
			Language lt = Global.GetLanguageById(TargetLan);
			Domain domain = Global.GetDomainById(Domain);
			if (DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox(lans, cbxSourceLan, true);
			}
			else
			{
				AddLanguageToComboBox(ls, cbxSourceLan, true);
			}

			if (DB.TargetLanguage < 1)
			{
				AddLanguagesToComboBox(lans, cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox(lt, cbxTargetLan, true);
			}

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
			MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		private void DoImportCanceled(object sender, EventArgs e)
		{
			DoImportFinishedHandle();
		}

		/// <summary>
		/// Finished, failed and canceled imports all raise ImportFinished, so a listener cannot
		/// tell them apart from this event alone; the null check skips raising it when nobody
		/// subscribed.
		/// </summary>
		private void DoImportFinishedHandle()
		{
			if (ImportFinished != null)
			{
				ImportFinished(this, EventArgs.Empty);
			}
		}

		#endregion

		#region little methods

		/// <summary>
		/// Returns false for a null or empty name, a missing file, or any exception from
		/// File.Exists.
		/// </summary>
		public bool IsFileExists(string fileName)
		{
			bool bResult = false;

			if (fileName == null)
				return false;
			if (fileName.Length < 1)
				return false;

			try
			{
				bResult = File.Exists(fileName);
			}
			catch
			{
				bResult = false;
			}

			return bResult;
		}

		/// <summary>
		/// Subtracting the ReadOnly value removes only that bit because the test just confirmed it
		/// is set; other attributes are kept. Any failure is ignored.
		/// </summary>
		public void SetFileCanWrite(string fileName)
		{
			if (!IsFileExists(fileName))
				return;


			try
			{
				FileInfo fi = new FileInfo(fileName);
				FileAttributes fa = fi.Attributes;
				if ((fa & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					fa = fa - (int)FileAttributes.ReadOnly;
					File.SetAttributes(fileName, fa);
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Returns the length in bytes, or 0 for a null or empty name, a missing file or any
		/// exception, so 0 does not tell an empty file from an absent one.
		/// </summary>
		public long GetFileSize(string fileName)
		{
			long result = 0;

			if (fileName == null)
				return 0;
			if (fileName.Length < 1)
				return 0;

			try
			{
				FileInfo f = new FileInfo(fileName);
				if (!f.Exists)
					return 0;
				result = f.Length;
			}
			catch
			{
				result = 0;
			}

			return result;
		}

		/// <summary>
		/// Returns the text before the first split character: "abc|def" with '|' gives "abc". A
		/// null or empty value, or one without the split character, gives an empty string.
		/// </summary>
		public string Get1String(string value, char split)
		{
			string result = value;
			if (value == null)
				return "";
			if (value.Length < 1)
				return "";

			int iIndex = value.IndexOf(split);
			if (iIndex < 0)
				return "";

			result = value.Substring(0, iIndex);

			return result;
		}

		/// <summary>
		/// Returns everything after the first split character: "a|b|c" with '|' gives "b|c". Same
		/// empty-string rule as Get1String.
		/// </summary>
		public string Get2String(string value, char split)
		{
			string result = value;
			if (value == null)
				return "";
			if (value.Length < 1)
				return "";

			int iIndex = value.IndexOf(split);
			if (iIndex < 0)
				return "";

			result = value.Substring(iIndex + 1);

			return result;
		}

		/// <summary>
		/// DisplayMember "name" makes the box show each item's name member. A null or empty array
		/// leaves the box unchanged even when bClear is true.
		/// </summary>
		public void AddDomainsToCombox(Domain[] domians, ComboBox cbx, bool bClear)
		{
			if (domians == null || cbx == null)
				return;

			if (domians.Length < 1)
				return;

			cbx.DisplayMember = "name";

			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);
		}

		/// <summary>
		/// Selects the first item whose id matches; no match leaves the selection as it was. A
		/// failed cast keeps the previous dom, and if that is still null the search stops.
		/// </summary>
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count > 0)
			{
				Domain dom = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try
					{
						dom = (Domain)cbx.Items[i];
					}
					catch
					{ }

					if (dom == null)
						return;

					if (dom.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Gives -1 when the box is empty or nothing is selected, which Start rejects because it
		/// requires an id of 1 or more.
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			int result = -1;

			if (cbx.Items.Count > 0)
			{
				Domain dom = null;
				try
				{
					dom = (Domain)cbx.SelectedItem;
				}
				catch
				{ }

				if (dom != null)
				{
					result = dom.id;
				}
			}

			return result;
		}

		/// <summary>
		/// Same rules as AddDomainsToCombox, applied to languages.
		/// </summary>
		public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx, bool bClear)
		{
			if (lans == null || cbx == null)
				return;

			if (lans.Length < 1)
				return;

			cbx.DisplayMember = "name";

			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);
		}

		/// <summary>
		/// A null language leaves the box untouched, without clearing it.
		/// </summary>
		public void AddLanguageToComboBox(Language lan, ComboBox cbx, bool bClear)
		{
			if (lan == null || cbx == null)
				return;

			cbx.DisplayMember = "name";

			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.Add(lan);
		}

		/// <summary>
		/// Same search and stop rules as SelectDomainItemById, for Language items.
		/// </summary>
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if (cbx.Items.Count > 0)
			{
				Language lan = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try
					{
						lan = (Language)cbx.Items[i];
					}
					catch
					{ }

					if (lan == null)
						return;

					if (lan.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Gives -1 when the box is empty or unselected, which Start's language check rejects.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			int result = -1;

			if (cbx.Items.Count > 0)
			{
				Language lan = null;
				try
				{
					lan = (Language)cbx.SelectedItem;
				}
				catch
				{ }

				if (lan != null)
				{
					result = lan.id;
				}
			}

			return result;
		}

		#endregion

		#region events handles

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The list shows at most 100 entries, while the label takes its count straight from the
		/// file, so the count can exceed the rows listed.
		/// </summary>
		private void btnPreview_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				Words = GetWordsFromCyrarenDictFile(FileName, 100);
				Refresh();
				AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			int iCount = CyrarenDictHelper.ReadRecordCount(FileName);
			SetRecordLabel(iCount);
		}

		/// <summary>
		/// Each check shows a message and returns, leaving the dialog open; SourceLan, TargetLan
		/// and Domain are written here before ImportWordsToDB reads those fields.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			// Passes -1 as top instead of the preview's 100.
			Words = GetWordsFromCyrarenDictFile(FileName, -1);

			if (Words.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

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

            string subDomain = this.edtSubDomain.Text.Trim();
            if (subDomain.Length > 0)
            {
                // A false result from CheckSubDomain stops the import; otherwise SetWordsSubDomain
                // applies the trimmed text to the words before they are imported.
                if (!Share.CheckSubDomain(subDomain, true))
                {
                    return;
                }

                Share.SetWordsSubDomain(Words, subDomain);
            }

			ImportWordsToDB(Words, DB, Domain);
		}

		/// <summary>
		/// Runs the same preview and count as the Preview button, then fills the language and
		/// domain boxes last.
		/// </summary>
		private void frmBatchImportWordForCyraren_Load(object sender, EventArgs e)
		{

			edtFileName.Text = FileName;
			Refresh();

			//预览部分数据
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				Refresh();
				Words = GetWordsFromCyrarenDictFile(FileName, 100);
				Refresh();
				AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			Refresh();

			//数据数量
			int iCount = CyrarenDictHelper.ReadRecordCount(FileName);
			SetRecordLabel(iCount);

			//init source and target language and domain
			InitLanguageAndDomain();
		}

		private void contextMenu1_Popup(object sender, EventArgs e)
		{
			// The clear item is enabled only while the list has rows.
			pmiClearPreviewData.Enabled = (lvWords.Items.Count > 0);
		}

		private void pmiClearPreviewData_Click(object sender, EventArgs e)
		{
			// Empties only the list; Words keeps the entries already read.
			lvWords.Items.Clear();
		}

		private void gbxFileOptions_Enter(object sender, EventArgs e)
		{

		}

		#endregion

		public delegate void ImportHandle(object sender, EventArgs e);
	}

}
