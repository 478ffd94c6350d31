/*
 * Loads term pairs from a dictionary file into a preview list and imports the full set into a
 * terminology database through a modal progress dialog. The caller sets FileName, DB and the
 * language and domain ids before showing the form, because Load reads the file at once and fills
 * the combo boxes from DB. The start button reads every pair, checks the chosen languages, domain
 * and optional subfield, and then hands everything to the progress dialog. That dialog's finished,
 * error and cancel events all raise this form's ImportFinished event.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.TermManager
{
	
	//从Yaxin导入单词
	public class frmBatchImportForCyraren : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvWords;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDomain;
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
		private System.Windows.Forms.GroupBox gbxFile;
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.TextBox edtFileName;
		private System.Windows.Forms.Button btnBrowser;
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.Label lblSubDomain;
		
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the pairs from the last read: Load and preview read with a limit of 100, and the
		/// start button reads with -1 before importing.
		/// </summary>
		public model.Word[] Words = new model.Word[0];
		public model.Database DB = null;

		/// <summary>
		/// When the database fixes a language, InitLanguageAndDomain looks up these caller-supplied
		/// ids, so they must be set before Load. The start button overwrites them with the combo
		/// selections.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;
		public string FileName = "";
		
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

		#region Windows Form Designer generated code
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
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
			this.gbxFile = new System.Windows.Forms.GroupBox();
			this.btnBrowser = new System.Windows.Forms.Button();
			this.edtFileName = new System.Windows.Forms.TextBox();
			this.lblFileName = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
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
		#endregion


		/// <summary>
		/// Returns 0 only when both language ids are 2 or less, so SourceLan 1 and TargetLan 2 give
		/// 0, while TargetLan 3 gives 1.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if (SourceLan <= 2 && TargetLan <= 2)
			{
				return 0;    //Default Ansi
			}
			else
			{
				return 1;    //Default Unicode
			}
		}
		
		//返回源Yaxin文件中的所有数据
		private model.Word[] GetWordsFromCyrarenDictFile(string fileName, int top)
		{
			// A missing file, a record count below 1 or a null DataSet all yield an empty array
			// rather than null, so callers can test Length directly.
			if (!IsFileExists(fileName)) return new model.Word[0];

			int count = CyrarenDictHelper.ReadRecordCount(fileName);
			if (count < 1) return new model.Word[0];

			DataSet ds = CyrarenDictHelper.ReadToDataSet(fileName, top);
			if (ds == null) return new model.Word[0];

			ArrayList al = new ArrayList();
			model.Word word = null;

			string source = "";
			string target = "";

			//导入所有数据
			for (int i=0; i<=count; i++)
			{
				try
				{
					source = ds.Tables[0].Rows[i]["source"].ToString();
				}
				catch
				{
					source = "";
				}

				try
				{
					target = ds.Tables[0].Rows[i]["target"].ToString();
				}
				catch
				{
					target = "";
				}

				// Pairs with an empty source or an empty target are dropped, so the result can be
				// shorter than the record count.
				if (source.Length < 1 || target.Length < 1) continue;

				word = new model.Word();

				word.Name = source;
				word.Meaning = target;

				al.Add(word);
			}

			model.Word[] result = new model.Word[al.Count];
			for (int i=0; i<al.Count; i++)
			{
				result[i] = (model.Word)(al[i]);
			}

			return result;
		}

		//在listview上显示所有数据
		public void AddWordsToListView(model.Word[] words, ListView lv, int top)
		{
			// The list is cleared before the null check, so passing null words still empties the
			// view.
			lv.Items.Clear();
			if (words == null || lv == null) return;

			model.Word word = null;
			ListViewItem lvi = null;
			
			for (int i=0; i<words.Length; i++)
			{
				word = words[i];
				lvi = lv.Items.Add((i+1).ToString());
				lvi.Tag = word;

				lvi.SubItems.Add(word.Name);
				lvi.SubItems.Add(word.Meaning);
				lvi.SubItems.Add("");

				// Stops after `top` rows: with top 100 the rows at indexes 0 to 99 are shown. If
				// top is 0 or less, the check is already true at i = 0, so only one row is added.
				if (i >= top-1) break;
			}
		}

		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// The label is hidden only when there are no records.
			lblRecord.Visible = (count > 0);
		}

		//把数据导入到DB数据库中，语言和专业都指定了
		private void ImportWordsToDB(model.Word[] words, model.Database db, int domain)
		{
			// Hands the progress form this form's Words, DB, SourceLan, TargetLan and Domain
			// fields. ShowDialog blocks until the import ends, and the three handlers run while
			// the dialog is open.
			frmBatchImportProgress fm = new frmBatchImportProgress();

			fm.SetWords(this.Words);
			fm.SetDB(DB);
			fm.SourceLan = this.SourceLan;
			fm.TargetLan = this.TargetLan;
			fm.Domain = this.Domain;

			fm.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
			fm.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
			fm.ErrorHandle += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
			try
			{
				fm.ShowDialog();
			}
			finally
			{
				fm.Dispose();
			}
		}

		private void InitLanguageAndDomain()
		{
			model.Language[] langs = Global.Languages;
			model.Domain[] domains = Global.Domains;

			model.Language sourceLan = Global.GetLanguageById(SourceLan);
			model.Language targetLan = Global.GetLanguageById(TargetLan);
			model.Domain domain = Global.GetDomainById(Domain);


			// A database language below 1 means no fixed language, so every language is offered.
			// Otherwise only the language matching the caller's id is listed. DB must be non-null
			// here.
			if (DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox(langs, this.cbxSourceLan, true);
			}
			else
			{
				AddLanguageToComboBox(sourceLan, this.cbxSourceLan, true);
			}

			if (DB.TargetLanguage < 1)
			{
				AddLanguagesToComboBox(langs, this.cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox(targetLan, this.cbxTargetLan, true);
			}

			AddDomainsToCombox(domains, this.cbxDomain, true);
			
		}

		/// <summary>
		/// Both finishing and failing raise ImportFinished first and only then show their message,
		/// so listeners run before the user dismisses the box.
		/// </summary>
		private void DoImportFinished(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();

			MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void DoImportErrorHandle(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();

			MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// A cancel raises the same event as a finish, but shows no message.
		/// </summary>
		private void DoImportCanceled(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
		}

		private void DoImportFinishedHandle()
		{
			if (ImportFinished != null)
			{
				ImportFinished(this, System.EventArgs.Empty);
			}
		}

		public bool IsFileExists(string fileName)
		{
			bool ret = false;
			// Null or empty names, and any exception from File.Exists, all count as "does not
			// exist".
			if (fileName == null) return false;
			if (fileName.Length < 1) return false;

			try
			{
				ret = File.Exists(fileName);
			}
			catch
			{
				ret = false;
			}

			return ret;
		}

		
		public void SetFileCanWrite(string fileName)
		{
			if (!IsFileExists(fileName))
			{
				return;
			}
	
			try
			{
				FileInfo info = new FileInfo(fileName);
				FileAttributes att = info.Attributes;
		
				// Clears only the ReadOnly bit and keeps every other attribute. Any failure is
				// swallowed, so the file may still be read-only afterwards.
				if ((att & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					att = att & ~FileAttributes.ReadOnly;
					File.SetAttributes(fileName, att);
				}
			}
			catch
			{

			}
		}
	

		/// <summary>
		/// Returns 0 for null, empty, missing or unreadable paths, so a 0 result cannot tell an
		/// empty file from a missing one.
		/// </summary>
		public long GetFileSize(string fileName)
		{
			long ret = 0;
			if (fileName == null) return 0;
			if (fileName.Length < 1) return 0;

			try
			{
				FileInfo info = new FileInfo(fileName);
				if (!info.Exists) return 0;

				ret = info.Length;
			}
			catch
			{
				ret = 0;
			}

			return ret;
		}

		/// <summary>
		/// Splits at the first separator: "a=b=c" with '=' gives "a". Without the separator the
		/// result is "", not the whole value.
		/// </summary>
		public string Get1String(string value, char split)
		{
			string ret = value;
			if (value == null) return "";
			if (value.Length < 1) return "";

			int index = value.IndexOf(split);
			if (index < 0) return "";

			ret = value.Substring(0, index);

			return ret;
		}

		/// <summary>
		/// The counterpart of Get1String: "a=b=c" with '=' gives "b=c", and a value without the
		/// separator also gives "".
		/// </summary>
		public string Get2String(string value, char split)
		{
			string ret = value;
			if (value == null) return "";
			if (value.Length < 1) return "";

			int index = value.IndexOf(split);
			if (index < 0) return "";

			ret = value.Substring(index+1);

			return ret;
		}


		public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx, bool bClear)
		{
			if (domians == null || cbx == null) return;
			if (domians.Length < 1) return;

			// The box shows each item's "name" property. A null or empty array returns before
			// this, leaving the box unchanged even when bClear is true.
			cbx.DisplayMember = "name";

			if (bClear)
			{
				cbx.Items.Clear();
			}
				
			cbx.Items.AddRange(domians);

		}
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count > 0)
			{
				model.Domain item = null; 
				for (int i=0; i<cbx.Items.Count; i++)
				{
					try
					{
						item = (model.Domain)(cbx.Items[i]);
					}
					catch
					{
					
					}

					// If the first item cannot be cast, item is still null and the search stops. A
					// later failed cast keeps the previous item in place. When no id matches, the
					// current selection is left as it is.
					if (item == null) return;

					if (item.id == id)
					{
						cbx.SelectedIndex = i;
						break;					
					}
				}
			}

		}

		/// <summary>
		/// Returns -1 when the box is empty, nothing is selected, or the selection is not a Domain.
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			int ret = -1;

			if (cbx.Items.Count > 0)
			{
				model.Domain item = null;
			
				try
				{
					item = (model.Domain)cbx.SelectedItem;
				}
				catch
				{
					
				}

				if (item != null)
				{
					ret = item.id;
				}
			}

			return ret;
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
				model.Language item = null; 
				for (int i=0; i<cbx.Items.Count; i++)
				{
					try
					{
						item = (model.Language)(cbx.Items[i]);
					}
					catch
					{
					
					}

					if (item == null) return;

					if (item.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;					
					}
				}
			}
		}

		/// <summary>
		/// Same rule as GetSelectDomainId: -1 means no usable language selection, which the start
		/// button rejects because it is below 1.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			int ret = -1;
			if (cbx.Items.Count > 0)
			{
				model.Language item = null;
			
				try
				{
					item = (model.Language)cbx.SelectedItem;
				}
				catch
				{
					
				}

				if (item != null)
				{
					ret = item.id;
				}
			}

			return ret;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				Words = GetWordsFromCyrarenDictFile(FileName, 100);
				this.Refresh();
				AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			// The label shows the file's full record count, not the number of preview rows, which
			// is capped at 100.
			int count = CyrarenDictHelper.ReadRecordCount(FileName);
			SetRecordLabel(count);
		}
			
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Rereads the file with no limit, because Words may hold only the 100 preview pairs at
			// this point.
			Words = GetWordsFromCyrarenDictFile(FileName, -1);
			if (Words.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			SourceLan = GetSelectLanId(cbxSourceLan);
			TargetLan = GetSelectLanId(cbxTargetLan);
			// The checks run in order: data, then both languages, then domain, then subfield. The
			// first failure shows its message and stops before anything is imported.
			if (SourceLan < 1 || TargetLan < 1)
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			this.Domain = GetSelectDomainId(cbxDomain);
			if (this.Domain < 1)
			{
				MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			
			string subDomain = edtSubDomain.Text.Trim();
			if (subDomain.Length > 0)
			{
				// The subfield is applied to every word only after it passes the check. An empty
				// box leaves the words without a subfield.
				if (!Share.CheckSubDomain(subDomain, true))
				{
					return;
				}

				Share.SetWordsSubDomain(Words, subDomain);
			}

			ImportWordsToDB(Words, DB, Domain);
		}

		private void frmBatchImportWordForCyraren_Load(object sender, System.EventArgs e)
		{
			// The file is read here, on Load, so FileName must already be set by the caller.
			// InitLanguageAndDomain comes last and needs DB.
			edtFileName.Text = FileName;

			this.Refresh();
			Cursor.Current = Cursors.WaitCursor;			
			try
			{
				this.Refresh();
				this.Words = GetWordsFromCyrarenDictFile(FileName, 100);
				this.Refresh();
				AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			this.Refresh();

			int count = CyrarenDictHelper.ReadRecordCount(FileName);
			SetRecordLabel(count);
			
			InitLanguageAndDomain();
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// The menu item is disabled when the list is empty. Clearing empties the view only;
			// Words keeps its pairs.
			pmiClearPreviewData.Enabled = lvWords.Items.Count > 0;
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			lvWords.Items.Clear();
		}

		private void gbxFileOptions_Enter(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Raised once per import when the progress dialog reports that it finished, failed or was
		/// canceled.
		/// </summary>
		public event ImportHandle ImportFinished;
		public delegate void ImportHandle(object sender, System.EventArgs e);

	}	
}
