/*
 * Shows a dialog that reads word and meaning pairs from a Cyraren dictionary file through
 * CyrarenDictHelper, previews up to 100 of them in a list view, and hands the full set to a
 * progress dialog that imports them into a Database. Load and the Preview button fill the shared
 * Words array and the record label. Start rereads the whole file into Words, checks the chosen
 * languages, domain and optional sub-domain, then calls ImportWordsToDB. The progress dialog
 * reports back through three handlers, and each of them raises this form's ImportFinished event.
 * The remaining helpers fill and read combo boxes of Language and Domain objects and wrap simple
 * file checks.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AppEngine;
using ClickEngine;
using CfgEngine;
using ComLib;  
using model;

namespace WelraNor.DictManager
{
	/// <summary>
	/// Dialog that previews and imports entries from a Cyraren dictionary file. Set FileName and DB
	/// before showing it, because Load reads both.
	/// </summary>
	public class frmBatchImportWordForCyraren : System.Windows.Forms.Form
	{
		#region   //变量定义
        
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
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblDoWithRecord;
		private System.Windows.Forms.GroupBox gbxFile;
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.TextBox edtFileName;
		private System.Windows.Forms.Button btnBrowser;
		/// <summary>
		/// Add and remove lock the instance (MethodImplOptions.Synchronized) while they change bs,
		/// the delegate that DoImportFinishedHandle invokes after an import finishes, fails or is
		/// canceled.
		/// </summary>
		public event ImportHandle ImportFinished
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				bs += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				bs -= value;
			}
		}

        /// <summary>
        /// Holds the result of the latest read: Load and Preview fill it for display, and Start
        /// replaces it with a full read just before import.
        /// </summary>
        public Word[] Words = new Word[0];
		public Database DB = null;
		/// <summary>
		/// Load uses SourceLan and TargetLan to pick the single language shown when DB already
		/// fixes one. Start overwrites them and Domain from the combo boxes, which gives -1 when
		/// nothing is selected.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;
		public string FileName = "";
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.Label lblSubDomain;
		/// <summary>
		/// Backing delegate for ImportFinished; it stays null until a handler is added.
		/// </summary>
		private ImportHandle bs = null;
		#endregion

		public frmBatchImportWordForCyraren()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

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

		#region  //本窗口内部方法
        
		/// <summary>
		/// Returns 0 only when both language ids are 2 or less, otherwise 1; for example SourceLan
		/// 1 with TargetLan 3 gives 1.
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
			// A missing file, a record count below 1 or a null DataSet each yield an empty array
			// rather than null, so callers can simply test Length.
			if(!IsFileExists(fileName)) return new Word[0];
			int n = CyrarenDictHelper.ReadRecordCount(fileName);
			if(n < 1) return new Word[0];
			System.Data.DataSet ds2 = CyrarenDictHelper.ReadToDataSet(fileName, top);
			if(ds2 == null) return new Word[0];
			ArrayList list = new ArrayList();
			Word word = null;
			string word_name;
			string meaning;
			// The loop runs m from 0 through n inclusive. Any row or column the first table lacks
			// throws inside the try blocks and becomes an empty string, and such entries are
			// dropped by the check below.
			for(int m = 0; m <= n; m++)
			{
				try
				{
					word_name = ds2.Tables[0].Rows[m]["source"].ToString();
				}
				catch
				{
					word_name = "";
				}
				try
				{
					meaning = ds2.Tables[0].Rows[m]["target"].ToString();
				}
				catch
				{
					meaning = "";
				}
				// Only pairs with both a non-empty source and a non-empty target become Words. For
				// example, a row with source text but an empty target is dropped, so the result
				// can be shorter than the record count.
				if((word_name.Length < 1) || (meaning.Length < 1))
				{
					continue;
				}
				word = new Word();
				word.Name = word_name;
				word.Meaning = meaning;
				list.Add(word);
			}
			// Copies the untyped ArrayList into a typed Word array in the same order.
			Word[] words = new Word[list.Count];
			for(int i = 0; i < list.Count; i ++)
			{
				words[i] = (Word)list[i];
			}
			return words;
		}
		
		/// <summary>
		/// Numbers rows from 1, keeps each Word in the item's Tag and leaves the fourth column
		/// blank. The check after each row stops the fill: with top 100 it fires at i = 99, after
		/// the hundredth row, and a top of 0 or below stops after the first row.
		/// </summary>
		public void AddWordsToListView(Word[] words, ListView lv, int top)
		{
			lv.Items.Clear();
			if(words == null) return ;
			if(lv == null) return ;
			Word word = null;
			ListViewItem lvi = null;
			for(int i = 0; i < words.Length; i ++)
			{
				word = (Word)words[i];
				lvi = lv.Items.Add((i + 1).ToString());
				lvi.Tag = word;
				lvi.SubItems.Add(word.Name);
				lvi.SubItems.Add(word.Meaning);
				lvi.SubItems.Add("");
				if(i >= top - 1)
				{
					return ;
				}
			}
		}

		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// The label is hidden when there are no records.
			lblRecord.Visible = count > 0;
		}
		
		/// <summary>
		/// Ignores its arguments and passes the form's Words, DB, SourceLan, TargetLan and Domain
		/// fields to a modal frmBatchImportProgress. It subscribes the three result handlers before
		/// ShowDialog, which blocks until that dialog closes, and then disposes it.
		/// </summary>
		private void ImportWordsToDB(Word[] words, Database db, int domain)
		{
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetWords(this.Words);
			frm.SetDB(this.DB);
			frm.SourceLan = SourceLan;
			frm.TargetLan = TargetLan;
			frm.Domain = Domain;
			frm.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
			frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
			frm.ErrorHandle  += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
			frm.ShowDialog();
			frm.Dispose();
		}
		
		/// <summary>
		/// When DB.SourceLanguage is below 1, the source combo lists every entry of
		/// Global.Languages. Otherwise it holds only the language whose id is SourceLan, and it
		/// stays unchanged if that lookup returns null. The target combo follows the same rule, and
		/// all domains are listed. No item is selected here, so Start reports a missing language or
		/// domain until the user picks one.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			Language[] lans = Global.Languages;
			Domain[] domains = Global.Domains;
			Language lan1 = Global.GetLanguageById(SourceLan);
			Language lan2 = Global.GetLanguageById(TargetLan);
			Domain domain = Global.GetDomainById(Domain);
			if(DB.SourceLanguage < 1)
			{
				this.AddLanguagesToComboBox(lans, cbxSourceLan, true);
			}
			else
			{
				this.AddLanguageToComboBox(lan1, cbxSourceLan, true);
			}
			if(DB.TargetLanguage < 1)
			{
				this.AddLanguagesToComboBox(lans, cbxTargetLan, true);
			}
			else
			{
				this.AddLanguageToComboBox(lan2, cbxTargetLan, true);
			}
			this.AddDomainsToCombox(domains, cbxDomain, true);
		}
	
		 
		
		#endregion

		#region  //接口方法
		
		/// <summary>
		/// Each of the three outcomes raises ImportFinished. Finished and error also show a message
		/// box, while cancel stays silent.
		/// </summary>
		private void DoImportFinished(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！", "提示信息",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
		}

		private void DoImportErrorHandle(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！", "提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		private void DoImportCanceled(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
		}
		
		private void DoImportFinishedHandle()
		{
			if(bs != null)
			{
				bs(this, EventArgs.Empty);
			}
		}


		/// <summary>
		/// Returns false for a null or empty name, and also when File.Exists throws, because the
		/// exception is caught.
		/// </summary>
		public bool IsFileExists(string fileName)
		{
			bool code = false;
			if(fileName == null) return false;
			if(fileName.Length < 1) return false;
			try
			{
				code = System.IO.File.Exists(fileName);
			}
			catch
			{
				code = false;
			}
			return code;
		}
		
		/// <summary>
		/// Clears only the ReadOnly bit and keeps the other attributes. A missing file and any IO
		/// exception leave the file unchanged.
		/// </summary>
		public void SetFileCanWrite(string fileName)
		{
			if(!IsFileExists(fileName)) return ;
			try {
				System.IO.FileInfo ofi = new System.IO.FileInfo(fileName);
				System.IO.FileAttributes attr = ofi.Attributes;
				if((attr & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
				{
					attr = attr & ~System.IO.FileAttributes.ReadOnly;
					System.IO.File.SetAttributes(fileName, attr);
				}
			}
			catch
			{
			}
		}

		
		/// <summary>
		/// Returns 0 for a null, empty, missing or unreadable path, so a result of 0 does not tell
		/// an empty file from a missing one.
		/// </summary>
		public long GetFileSize(string fileName)
		{
			long code = 0;
			if(fileName == null) return 0;
			if(fileName.Length < 1) return 0;
			try
			{
				System.IO.FileInfo ofi = new System.IO.FileInfo(fileName);
				if(!ofi.Exists) return 0;
				code = ofi.Length;
			}
			catch
			{
				code = 0;
			}
			return code;
		}
		
		
		/// <summary>
		/// Splits at the first separator: "ab:cd:ef" with ':' gives "ab" here and "cd:ef" from
		/// Get2String. Both return "" when the separator is absent.
		/// </summary>
		public string Get1String(string value, char split)
		{
			string s = value;
			if(value == null) return "";
			if(value.Length < 1) return "";
			int pos = value.IndexOf(split);
			if(pos < 0) return "";
			s = value.Substring(0, pos);
			return s;
		}

		public string Get2String(string value, char split)
		{
			string s = value;
			if(value == null) return "";
			if(value.Length < 1) return "";
			int pos = value.IndexOf(split);
			if(pos < 0) return "";
			s = value.Substring(pos + 1);
			return s;
		}


		/// <summary>
		/// DisplayMember "name" makes the combo show each object's name member. A null or empty
		/// array leaves the combo untouched, even when bClear is true.
		/// </summary>
		public void AddDomainsToCombox(Domain[] domians, ComboBox cbx, bool bClear)
		{
			if(domians == null) return ;
			if(cbx == null) return ;
			if(domians.Length < 1) return ;
			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);
		}
		
		/// <summary>
		/// Selects the first item whose id matches and stops there. It returns without selecting if
		/// it meets a null item, and leaves the selection unchanged when no id matches.
		/// </summary>
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if(cbx.Items.Count > 0)
			{
				Domain domain = null;
				for(int i = 0; i < cbx.Items.Count; i ++)
				{
					try
					{
						domain = (Domain)cbx.Items[i];
					}
					catch
					{
					}
					if(domain == null) return;
					if(domain.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns -1 when the combo is empty, nothing is selected, or the selection is not a
		/// Domain; btnOk_Click treats any value below 1 as no choice.
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			int code = -1;
			if(cbx.Items.Count > 0)
			{
				Domain domain = null;
				try
				{
					domain = (Domain)cbx.SelectedItem;
				}
				catch
				{
				}
				if(domain != null)
				{
					code = domain.id;
				}
			}
			return code;
		}


		public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx, bool bClear)
		{
			if(lans == null) return ;
			if(cbx == null) return ;
			if(lans.Length < 1) return ;
			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);
		}

		/// <summary>
		/// A null lan returns before the clear, so the combo keeps whatever it held.
		/// </summary>
		public void AddLanguageToComboBox(Language lan, ComboBox cbx, bool bClear)
		{
			if(lan == null) return ;
			if(cbx == null) return ;
			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.Add(lan);
		}
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if(cbx.Items.Count > 0)
			{
				Language lan = null;
				for(int i = 0; i < cbx.Items.Count; i ++)
				{
					try
					{
						lan = (Language)cbx.Items[i];
					}
					catch
					{
					}
					if(lan == null) return;
					if(lan.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
        
		/// <summary>
		/// Mirrors GetSelectDomainId: it returns -1 for an empty combo, no selection or a
		/// non-Language item.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			int code = -1;
			if(cbx.Items.Count > 0)
			{
				Language lan = null;
				try
				{
					lan = (Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if(lan != null)
				{
					code = lan.id;
				}
			}
			return code;
		}	 
		#endregion

		#region //事件处理程序
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Rereads FileName on each click. The finally block restores the default cursor even if
		/// reading or filling throws.
		/// </summary>
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.Words = GetWordsFromCyrarenDictFile(FileName, 100);
				this.Refresh();
				AddWordsToListView(Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// The count comes from a separate ReadRecordCount call, so the label can report more
			// records than the 100 previewed.
			int len = CyrarenDictHelper.ReadRecordCount(FileName);
			SetRecordLabel(len);
			this.Refresh();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Reads the whole file again rather than reusing the preview. Checks run in order:
			// data present, both language ids at least 1, domain at least 1, then the sub-domain.
			// The first failure returns without importing.
			this.Words = GetWordsFromCyrarenDictFile(FileName, -1);
			if (Words.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			SourceLan = GetSelectLanId(cbxSourceLan);
			TargetLan = GetSelectLanId(cbxTargetLan);
			if(SourceLan < 1 || TargetLan < 1)
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}

			Domain = GetSelectDomainId(cbxDomain);
			if(Domain < 1)
			{
				MessageBox.Show("必须指定一个专业！", "提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			string subDomain = edtSubDomain.Text.Trim();
			// The sub-domain is optional. A non-empty value is passed to Share.CheckSubDomain and
			// aborts the import if rejected; otherwise it is applied to Words through
			// Share.SetWordsSubDomain.
			if(subDomain.Length > 0)
			{
				if(!Share.CheckSubDomain(subDomain, true))
				{
					return;
				}
				Share.SetWordsSubDomain(Words, subDomain);
			}
		
			ImportWordsToDB(this.Words, DB, Domain);
		}

		private void frmBatchImportWordForCyraren_Load(object sender, System.EventArgs e)
		{
			// The text box only displays FileName. Preview and import read the FileName field, so
			// edits made in the box are not used.
			this.edtFileName.Text = FileName;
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
			int len = CyrarenDictHelper.ReadRecordCount(FileName);
			SetRecordLabel(len);
			InitLanguageAndDomain();
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// The clear item is enabled only while the list shows rows.
			pmiClearPreviewData.Enabled = (lvWords.Items.Count > 0) ? true : false;
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Clears only the list view and leaves Words as it was; Start rereads the file in any
			// case.
			lvWords.Items.Clear();
		}

		private void gbxFileOptions_Enter(object sender, System.EventArgs e)
		{
		
		}
		#endregion

		/// <summary>
		/// Signature shared by ImportFinished and its backing field bs.
		/// </summary>
		public delegate void ImportHandle(object sender, System.EventArgs e);
	}
}
