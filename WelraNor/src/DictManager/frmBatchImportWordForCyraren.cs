/*
 * Loads word pairs from the dictionary file named by FileName and shows up to the first 100 in a
 * list view, along with the file's record count. On confirmation it rereads the whole file and
 * hands the pairs to a progress dialog that writes them into DB. The caller must set FileName, DB
 * and the SourceLan, TargetLan and Domain ids before the form loads, because loading reads them to
 * fill the preview and the combo boxes. The OK handler replaces those ids with the user's choices
 * and can stamp a sub-area on every word. Finish, cancel and error from the progress dialog are
 * all relayed through the ImportFinished event.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using model;

namespace WelraNor.DictManager
{
	/// <summary>
	/// Summary description for frmBatchImportWordForCyraren.
	/// </summary>
	public class frmBatchImportWordForCyraren : System.Windows.Forms.Form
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
		/// Holds the last pairs read from the file: the preview fills it with at most 100 parsed
		/// rows, and the OK handler overwrites it with the whole file before importing.
		/// </summary>
		public Word[] Words = new Word[0];
		/// <summary>
		/// Must be set before the form loads, because InitLanguageAndDomain reads its
		/// SourceLanguage and TargetLanguage directly.
		/// </summary>
		public Database DB = null;
		/// <summary>
		/// On load these ids decide which single language or area the combo boxes offer; the OK
		/// handler then overwrites them with the user's selections and passes them to the progress
		/// dialog.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;
		/// <summary>
		/// Preview, load and OK all read from this path; the file name box only displays it, so
		/// typing in the box does not change what is read.
		/// </summary>
		public string FileName = "";

		public frmBatchImportWordForCyraren()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
            this.pnlMain.Size = new System.Drawing.Size(538, 471);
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
            this.gbxExportAs.Size = new System.Drawing.Size(493, 123);
            this.gbxExportAs.TabIndex = 25;
            this.gbxExportAs.TabStop = false;
            this.gbxExportAs.Text = "导成为";
            // 
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(72, 88);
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
            this.lblNote.Size = new System.Drawing.Size(234, 47);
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
            this.lblDomain.Location = new System.Drawing.Point(39, 57);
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
            this.lblFileName.Location = new System.Drawing.Point(29, 30);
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
            // frmBatchImportWordForCyraren
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(538, 471);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatchImportWordForCyraren";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "从Yaxin3.5库文件导入";
            this.Load += new System.EventHandler(this.frmBatchImportWordForCyraren_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxExportAs.ResumeLayout(false);
            this.gbxDataView.ResumeLayout(false);
            this.gbxFile.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Returns 0 when both language ids are 2 or less and 1 otherwise; for example SourceLan 1
		/// with TargetLan 3 gives 1.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if(SourceLan <= 2 && TargetLan <= 2)
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

        private Word[] GetWordsFromCyrarenDictFile(string fileName, int top)
        {
            // A missing file, a record count below one or a null data set all yield an empty array
            // rather than an exception, and the OK handler reports that as nothing to import.
            if (!IsFileExists(fileName)) return new Word[0];
            int total = CyrarenDictHelper.ReadRecordCount(fileName);
            if (total < 1) return new Word[0];
            System.Data.DataSet ds = CyrarenDictHelper.ReadToDataSet(fileName, top);
            if (ds == null) return new Word[0];

            ArrayList list = new ArrayList();
            Word word = null;
            string name, meaning;
            // The loop runs from 0 to total inclusive, bounded by the file's record count rather
            // than the table's row count; an index with no row throws inside the try blocks,
            // becomes an empty string and is skipped.
            for (int i = 0; ; i++)
            {
                if (i > total) break;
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
                // Pairs missing either the source or the target text are dropped, so the result
                // can be shorter than the count shown in the record label.
                if (name.Length < 1 || meaning.Length < 1) continue;
                word = new Word();
                word.Name = name;
                word.Meaning = meaning;
                list.Add(word);
            }

            // Copies the untyped list into a Word array, keeping file order.
            Word[] array = new Word[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                array[i] = (Word)list[i];
            }
            return array;
        }

        /// <summary>
        /// Clears the list, then adds one row per word, numbered from 1, with the word as Tag and
        /// an empty fourth column. The break comes after the add, so at most top rows appear; top
        /// 100 stops after index 99.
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
                lvi.SubItems.Add("");
                if (i >= top - 1) break;
            }
        }

		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// The label is hidden when the count is 0 or less.
			lblRecord.Visible = count > 0;
		}

		/// <summary>
		/// Builds a modal progress dialog from the form's Words, DB, language and Domain fields and
		/// subscribes to all three of its outcomes before ShowDialog, which blocks until the dialog
		/// closes.
		/// </summary>
		private void ImportWordsToDB(Word[] words, Database db, int domain)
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
			frm.ShowDialog();
			frm.Dispose();
		}

		private void InitLanguageAndDomain()
		{
			Language[] languages = Global.Languages;
			Domain[] domains = Global.Domains;
			Language lanSource = Global.GetLanguageById(this.SourceLan);
			Language lanTarget = Global.GetLanguageById(this.TargetLan);
			Domain domain = Global.GetDomainById(this.Domain);
			
			// A database with no fixed source language offers every language. Otherwise only the
			// language looked up by the SourceLan field is listed, and if that lookup yields null
			// the box stays empty, so OK is refused.
			if(DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox(languages, cbxSourceLan, true);
			}
			else
			{
				AddLanguageToComboBox(lanSource, cbxSourceLan, true);
			}
			if(DB.TargetLanguage < 1)
			{
				AddLanguagesToComboBox(languages, cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox(lanTarget, cbxTargetLan, true);
			}

			// No item is preselected in any combo box here, so GetSelectLanId and
			// GetSelectDomainId return -1 until the user chooses.
			AddDomainsToCombox(domains, cbxDomain, true);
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
		}

		/// <summary>
		/// The finished, canceled and error paths all end here, so subscribers to ImportFinished
		/// cannot tell the outcome apart; only finish and error also show a message.
		/// </summary>
		private void DoImportFinishedHandle()
		{
			if(this.ImportFinished != null)
			{
				ImportFinished(this, EventArgs.Empty);
			}
		}

        #region "辅助函数"
        /// <summary>
        /// Returns false for null or empty paths and when File.Exists throws, so callers can pass
        /// unchecked text.
        /// </summary>
        public bool IsFileExists(string fileName)
        {
            bool bExist = false;
            if (fileName == null) return false;
            if (fileName.Length < 1) return false;
            try
            {
                bExist = System.IO.File.Exists(fileName);
            }
            catch
            {
                bExist = false;
            }
            return bExist;
        }

        public void SetFileCanWrite(string fileName)
        {
            if (!IsFileExists(fileName)) return;
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
                System.IO.FileAttributes att = fi.Attributes;

                if ((att & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    // The ReadOnly bit is known to be set at this point, so subtracting it clears
                    // exactly that bit and leaves the other attributes as they were.
                    att -= System.IO.FileAttributes.ReadOnly;
                    System.IO.File.SetAttributes(fileName, att);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns 0 for null, empty, missing or unreadable paths, so a zero result does not
        /// distinguish an empty file from an absent one.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            long size = 0;
            if (fileName == null) return 0;
            if (fileName.Length < 1) return 0;
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
                if (!fi.Exists) return 0;
                size = fi.Length;
            }
            catch
            {
                size = 0;
            }
            return size;
        }

        /// <summary>
        /// 获取两个字符分割的的前一个字符串
        /// </summary>
        /// <param name="value"></param>
        /// <param name="split"></param>
        /// <returns></returns>
        public string Get1String(string value, char split)
        {
            string result = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            // Splits at the first separator: "a|b|c" with '|' gives "a"; a value without the
            // separator gives an empty string, not the value itself.
            int pos = value.IndexOf(split);
            if (pos < 0) return "";
            result = value.Substring(0, pos);
            return result;
        }

        /// <summary>
        /// 获取两个字符分割的的后一个字符串
        /// </summary>
        /// <param name="value"></param>
        /// <param name="split"></param>
        /// <returns></returns>
        public string Get2String(string value, char split)
        {
            string result = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            int pos = value.IndexOf(split);
            if (pos < 0) return "";
            // Takes everything after the first separator: "a|b|c" with '|' gives "b|c".
            result = value.Substring(pos + 1);
            return result;
        }

        /// <summary>
        /// 把专业列表添加到指定的下拉框
        /// </summary>
        /// <param name="domians"></param>
        /// <param name="cbx"></param>
        public void AddDomainsToCombox(Domain[] domians, ComboBox cbx, bool bClear)
        {
            if (domians == null || cbx == null) return;
            if (domians.Length < 1) return;
            // The items are the Domain objects themselves, so SelectedItem can later be cast back
            // to Domain; DisplayMember picks the member shown as text.
            cbx.DisplayMember = "name";
            if (bClear)
            {
                cbx.Items.Clear();
            }
            cbx.Items.AddRange(domians);
        }

        /// <summary>
        /// 选择专业
        /// </summary>
        /// <param name="cbx"></param>
        /// <param name="id"></param>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            // Selects the first item whose id matches; when none matches, the current selection is
            // left unchanged.
            if (cbx.Items.Count > 0)
            {
                Domain currItem = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        currItem = (Domain)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    if (currItem == null) return;
                    if (currItem.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }//for
            }
        }

        public int GetSelectDomainId(ComboBox cbx)
        {
            // -1 means the box is empty, nothing is selected or the selection is not a Domain; the
            // OK handler treats anything below 1 as no area chosen.
            int result = -1;
            if (cbx.Items.Count > 0)
            {
                Domain currItem = null;
                try
                {
                    currItem = (Domain)cbx.SelectedItem;
                }
                catch
                {
                }
                if (currItem != null)
                {
                    result = currItem.id;
                }
            }
            return result;
        }

        /// <summary>
        /// 添加语言到组合框
        /// </summary>
        /// <param name="lans"></param>
        /// <param name="cbx"></param>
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

        public void AddLanguageToComboBox(Language lan, ComboBox cbx, bool bClear)
        {
            // A null language returns before the clear, so the box keeps whatever it already held.
            if (lan == null || cbx == null) return;
            cbx.DisplayMember = "name";
            if (bClear)
            {
                cbx.Items.Clear();
            }
            cbx.Items.Add(lan);
        }

        /// <summary>
        /// 选择语言项
        /// </summary>
        /// <param name="cbx"></param>
        /// <param name="lanId"></param>
        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                Language currItem = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        currItem = (Language)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    if (currItem == null) return;
                    if (currItem.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }//for
            }
        }

        public int GetSelectLanId(ComboBox cbx)
        {
            int result = -1;
            if (cbx.Items.Count > 0)
            {
                Language currItem = null;
                try
                {
                    currItem = (Language)cbx.SelectedItem;
                }
                catch
                {
                }
                if (currItem != null)
                {
                    result = currItem.id;
                }
            }
            return result;
        }

        #endregion

        #region "事件处理"
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				// Reads from the FileName field, not the text box, and parses at most 100 rows for
				// the preview.
				Words = GetWordsFromCyrarenDictFile(this.FileName, 100);
				this.Refresh();
				AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			// The count comes from a separate read of the file, so the label can show thousands of
			// records while the list holds at most 100 parsed pairs.
			int count = CyrarenDictHelper.ReadRecordCount(this.FileName);
			SetRecordLabel(count);
			this.Refresh();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Passing -1 as top asks for the whole file and replaces the preview subset held in
			// Words.
			Words = GetWordsFromCyrarenDictFile(this.FileName, -1);
			if (Words.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Checks run in order: data present, both languages, area, then sub-area; each failure
			// returns before anything is imported.
			this.SourceLan = GetSelectLanId(cbxSourceLan);
			this.TargetLan = GetSelectLanId(cbxTargetLan);
			if (SourceLan < 1 || TargetLan < 1)
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			this.Domain = GetSelectDomainId(cbxDomain);
			if (Domain < 1)
			{
				MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
            //加子专业处理，并批量设置单词子专业
            string subDomain = this.edtSubDomain.Text.Trim();
            // An empty sub-area is skipped. A non-empty one must pass Share.CheckSubDomain, and a
            // false result cancels the import; otherwise the sub-area is applied to every word in
            // Words.
            if (subDomain.Length > 0)
            {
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
            // The box only mirrors FileName; the preview below reads the field itself.
            edtFileName.Text = this.FileName;
            this.Refresh();

            Cursor.Current = Cursors.WaitCursor;
			try
			{
                this.Refresh();
                Words = GetWordsFromCyrarenDictFile(this.FileName, 100);
                this.Refresh();
                AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
                Cursor.Current = Cursors.Default;
			}
            this.Refresh();
			int count = CyrarenDictHelper.ReadRecordCount(this.FileName);
			SetRecordLabel(count);
			// DB is first used here, after the preview has already been filled.
			InitLanguageAndDomain();
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// The clear item is enabled only while the list has rows; clearing affects only the
			// display, and Words keeps the parsed pairs.
			pmiClearPreviewData.Enabled = lvWords.Items.Count > 0;
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			lvWords.Items.Clear();
		}

		private void gbxFileOptions_Enter(object sender, System.EventArgs e)
		{
		
		}
        #endregion

        #region "操作提示回调函数"
        public delegate void ImportHandle(object sender, EventArgs e);

        /// <summary>
        /// 一个外部调用的事件，导入成功或导入失败都会产生此事件
        /// </summary>
        public event ImportHandle ImportFinished;
        #endregion
    }//class
}//namespace
