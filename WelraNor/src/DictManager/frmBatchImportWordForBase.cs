/*
 * A modal dialog loads a dictionary file into a DictEngine and previews the entries that match a
 * chosen source and target language pair. It then passes the matching words to
 * frmBatchImportProgress for import into the Database in DB. The caller sets FileName, DB and the
 * language id fields before showing it. On Load the combo boxes are filled from Global and preset
 * from those ids, and only then is the file queried, because the query reads the file-language
 * combos. Preview and Start share Words, SourceEngine, SourceCondition and the file-language ids,
 * and ImportFinished is raised whether the import ends, fails or is cancelled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using model;
using DictEngine;
namespace WelraNor.DictManager
{
	/// <summary>
	/// Summary description for frmBatchImportWordForBase.
	/// </summary>
	public class frmBatchImportWordForBase : System.Windows.Forms.Form
	{
		public delegate void ImportHandle(object sender,EventArgs e);
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvWords;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDomain;
		//=================
		public Word[] Words =new Word[0];
		/// <summary>
		/// Engine over the opened file, replaced on every query; Start reads from it again, so it
		/// must stay alive after the preview.
		/// </summary>
		public DictEngine.DictEngine SourceEngine = null;
		/// <summary>
		/// Language pair of the file as read from the upper combos at the last query; Start
		/// compares the chosen import direction with these values.
		/// </summary>
		public  int SourceEngineSourceLan = 0;
		public	int SourceEngineTargetLan = 0;
		/// <summary>
		/// Filter string last built by GetWordsFromDictFile and reused by Start to fetch the full
		/// set.
		/// </summary>
		public string SourceCondition = "1=2";
		public Database DB = null; //词库
		/// <summary>
		/// Import direction; the caller's values preset the lower combos, and Start overwrites them
		/// from the user's choice.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// Subject field for the import; -1 means none was picked and no confirmation is asked.
		/// </summary>
		public int Domain = -1;
		public string FileName = "";
		//========================
		private ImportHandle importFinishedHandler = null;
		private System.Windows.Forms.GroupBox gbxFileOptions;
		private System.Windows.Forms.GroupBox gbxDataView;
		private System.Windows.Forms.Label lblRecord;

		/// <summary>
		/// Subscribers are combined into importFinishedHandler by hand; DoImportFinishedHandle is the only place that
		/// invokes it.
		/// </summary>
		public event ImportHandle ImportFinished
		{
			add {this.importFinishedHandler = (ImportHandle)Delegate.Combine(importFinishedHandler, value);}
			remove {this.importFinishedHandler = (ImportHandle)Delegate.Remove(importFinishedHandler, value);}
		}
		//===========================
		private System.Windows.Forms.GroupBox gbxExportAs;
		private System.Windows.Forms.ComboBox cbxTargetLan;
		private System.Windows.Forms.Label lblTargetLan;
		private System.Windows.Forms.ComboBox cbxSourceLan;
		private System.Windows.Forms.Label lblSourceLan;
		private System.Windows.Forms.ComboBox cbxDomain;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmiClearPreviewData;
		private System.Windows.Forms.Label lblDoWithRecord;
		private System.Windows.Forms.TextBox edtFileName;
		private System.Windows.Forms.Button btnBrowser;
		private System.Windows.Forms.ComboBox cbxSourceEngineTargetLan;
		private System.Windows.Forms.Label lblSourceEngineTargetLan;
		private System.Windows.Forms.ComboBox cbxSourceEngineSourceLan;
		private System.Windows.Forms.Label lblSourceEngineSourceLan;
		private System.Windows.Forms.Button btnPreview;

		//=============
		public frmBatchImportWordForBase()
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
				if (components != null) 
				{
					components.Dispose();
				}
				if (this.SourceEngine != null)
				{
					this.SourceEngine.Destroy();
					this.SourceEngine = null;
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
			this.lblNote = new System.Windows.Forms.Label();
			this.cbxTargetLan = new System.Windows.Forms.ComboBox();
			this.lblTargetLan = new System.Windows.Forms.Label();
			this.cbxSourceLan = new System.Windows.Forms.ComboBox();
			this.lblSourceLan = new System.Windows.Forms.Label();
			this.cbxDomain = new System.Windows.Forms.ComboBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.btnPreview = new System.Windows.Forms.Button();
			this.lblRecord = new System.Windows.Forms.Label();
			this.gbxDataView = new System.Windows.Forms.GroupBox();
			this.lvWords = new System.Windows.Forms.ListView();
			this.colIndex = new System.Windows.Forms.ColumnHeader();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colMeaning = new System.Windows.Forms.ColumnHeader();
			this.colDomain = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.pmiClearPreviewData = new System.Windows.Forms.MenuItem();
			this.gbxFileOptions = new System.Windows.Forms.GroupBox();
			this.cbxSourceEngineTargetLan = new System.Windows.Forms.ComboBox();
			this.lblSourceEngineTargetLan = new System.Windows.Forms.Label();
			this.cbxSourceEngineSourceLan = new System.Windows.Forms.ComboBox();
			this.lblSourceEngineSourceLan = new System.Windows.Forms.Label();
			this.btnBrowser = new System.Windows.Forms.Button();
			this.edtFileName = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlMain.SuspendLayout();
			this.gbxExportAs.SuspendLayout();
			this.gbxDataView.SuspendLayout();
			this.gbxFileOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblDoWithRecord);
			this.pnlMain.Controls.Add(this.gbxExportAs);
			this.pnlMain.Controls.Add(this.btnPreview);
			this.pnlMain.Controls.Add(this.lblRecord);
			this.pnlMain.Controls.Add(this.gbxDataView);
			this.pnlMain.Controls.Add(this.gbxFileOptions);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(538, 409);
			this.pnlMain.TabIndex = 4;
			// 
			// lblDoWithRecord
			// 
			this.lblDoWithRecord.AutoSize = true;
			this.lblDoWithRecord.Location = new System.Drawing.Point(142, 310);
			this.lblDoWithRecord.Name = "lblDoWithRecord";
			this.lblDoWithRecord.Size = new System.Drawing.Size(35, 17);
			this.lblDoWithRecord.TabIndex = 27;
			this.lblDoWithRecord.Text = "第0条";
			this.lblDoWithRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblDoWithRecord.Visible = false;
			// 
			// gbxExportAs
			// 
			this.gbxExportAs.Controls.Add(this.lblNote);
			this.gbxExportAs.Controls.Add(this.cbxTargetLan);
			this.gbxExportAs.Controls.Add(this.lblTargetLan);
			this.gbxExportAs.Controls.Add(this.cbxSourceLan);
			this.gbxExportAs.Controls.Add(this.lblSourceLan);
			this.gbxExportAs.Controls.Add(this.cbxDomain);
			this.gbxExportAs.Controls.Add(this.lblDomain);
			this.gbxExportAs.Location = new System.Drawing.Point(23, 333);
			this.gbxExportAs.Name = "gbxExportAs";
			this.gbxExportAs.Size = new System.Drawing.Size(493, 59);
			this.gbxExportAs.TabIndex = 25;
			this.gbxExportAs.TabStop = false;
			this.gbxExportAs.Text = "导成为";
			// 
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(246, 67);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(221, 16);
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
			this.lblTargetLan.Location = new System.Drawing.Point(248, 27);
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
			this.lblSourceLan.Location = new System.Drawing.Point(28, 27);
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
			this.cbxDomain.Location = new System.Drawing.Point(72, 63);
			this.cbxDomain.Name = "cbxDomain";
			this.cbxDomain.Size = new System.Drawing.Size(152, 20);
			this.cbxDomain.TabIndex = 4;
			// 
			// lblDomain
			// 
			this.lblDomain.Location = new System.Drawing.Point(30, 65);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(32, 15);
			this.lblDomain.TabIndex = 14;
			this.lblDomain.Text = "专业";
			this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnPreview
			// 
			this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPreview.Location = new System.Drawing.Point(240, 308);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(74, 23);
			this.btnPreview.TabIndex = 24;
			this.btnPreview.Text = "预览";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// lblRecord
			// 
			this.lblRecord.AutoSize = true;
			this.lblRecord.Location = new System.Drawing.Point(27, 310);
			this.lblRecord.Name = "lblRecord";
			this.lblRecord.Size = new System.Drawing.Size(72, 17);
			this.lblRecord.TabIndex = 23;
			this.lblRecord.Text = "共有0条记录";
			this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbxDataView
			// 
			this.gbxDataView.Controls.Add(this.lvWords);
			this.gbxDataView.Location = new System.Drawing.Point(20, 102);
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
			this.colDomain.Text = "专业";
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
			// gbxFileOptions
			// 
			this.gbxFileOptions.Controls.Add(this.cbxSourceEngineTargetLan);
			this.gbxFileOptions.Controls.Add(this.lblSourceEngineTargetLan);
			this.gbxFileOptions.Controls.Add(this.cbxSourceEngineSourceLan);
			this.gbxFileOptions.Controls.Add(this.lblSourceEngineSourceLan);
			this.gbxFileOptions.Controls.Add(this.btnBrowser);
			this.gbxFileOptions.Controls.Add(this.edtFileName);
			this.gbxFileOptions.Location = new System.Drawing.Point(19, 9);
			this.gbxFileOptions.Name = "gbxFileOptions";
			this.gbxFileOptions.Size = new System.Drawing.Size(497, 87);
			this.gbxFileOptions.TabIndex = 0;
			this.gbxFileOptions.TabStop = false;
			this.gbxFileOptions.Text = "文件";
			// 
			// cbxSourceEngineTargetLan
			// 
			this.cbxSourceEngineTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSourceEngineTargetLan.Location = new System.Drawing.Point(302, 53);
			this.cbxSourceEngineTargetLan.Name = "cbxSourceEngineTargetLan";
			this.cbxSourceEngineTargetLan.Size = new System.Drawing.Size(122, 20);
			this.cbxSourceEngineTargetLan.TabIndex = 22;
			// 
			// lblSourceEngineTargetLan
			// 
			this.lblSourceEngineTargetLan.AutoSize = true;
			this.lblSourceEngineTargetLan.Location = new System.Drawing.Point(244, 56);
			this.lblSourceEngineTargetLan.Name = "lblSourceEngineTargetLan";
			this.lblSourceEngineTargetLan.Size = new System.Drawing.Size(54, 17);
			this.lblSourceEngineTargetLan.TabIndex = 24;
			this.lblSourceEngineTargetLan.Text = "解释语言";
			this.lblSourceEngineTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cbxSourceEngineSourceLan
			// 
			this.cbxSourceEngineSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxSourceEngineSourceLan.Location = new System.Drawing.Point(76, 53);
			this.cbxSourceEngineSourceLan.Name = "cbxSourceEngineSourceLan";
			this.cbxSourceEngineSourceLan.Size = new System.Drawing.Size(134, 20);
			this.cbxSourceEngineSourceLan.TabIndex = 21;
			// 
			// lblSourceEngineSourceLan
			// 
			this.lblSourceEngineSourceLan.AutoSize = true;
			this.lblSourceEngineSourceLan.Location = new System.Drawing.Point(32, 56);
			this.lblSourceEngineSourceLan.Name = "lblSourceEngineSourceLan";
			this.lblSourceEngineSourceLan.Size = new System.Drawing.Size(42, 17);
			this.lblSourceEngineSourceLan.TabIndex = 23;
			this.lblSourceEngineSourceLan.Text = "源语言";
			this.lblSourceEngineSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnBrowser
			// 
			this.btnBrowser.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnBrowser.Location = new System.Drawing.Point(435, 20);
			this.btnBrowser.Name = "btnBrowser";
			this.btnBrowser.Size = new System.Drawing.Size(48, 23);
			this.btnBrowser.TabIndex = 12;
			this.btnBrowser.Text = "浏览";
			this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
			// 
			// edtFileName
			// 
			this.edtFileName.Location = new System.Drawing.Point(31, 21);
			this.edtFileName.Name = "edtFileName";
			this.edtFileName.Size = new System.Drawing.Size(393, 21);
			this.edtFileName.TabIndex = 0;
			this.edtFileName.Text = "";
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(438, 308);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(334, 308);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(74, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "开始";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// frmBatchImportWordForBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(538, 409);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportWordForBase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "从词库文件导入";
			this.Load += new System.EventHandler(this.frmBatchImportWordForDict_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxExportAs.ResumeLayout(false);
			this.gbxDataView.ResumeLayout(false);
			this.gbxFileOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		private int GetFileDefCodeIndex()
		{
			// Returns 0 only when both SourceLan and TargetLan are 2 or less; any larger id on
			// either side gives 1.
			if( this.SourceLan<=2 && this.TargetLan<=2)
				return 0;
			else
				return 1;
		}

		private Word[] GetWordsFromDictFile(string fileName, int top , bool sourceCondition)
		{
			// A missing or empty file name returns an empty array before the engine is touched,
			// which keeps Words empty and so keeps Start from reaching SourceEngine.
			if(!IsFileExists(fileName)) 
				return new Word[0];
			//======================
			if(this.SourceEngine!=null)
				this.SourceEngine.Destroy();
			this.SourceEngine = new DictEngine.DictEngine(fileName ,false);

			Word[] result = new Word[0];		
			
			string condition = "1=1";
			// With false, the pair is read from the upper combos and the filter is rebuilt and
			// stored; for example, ids 1 and 3 give "1=1 and sourcelanguage=1 and
			// targetlanguage=3". With true, the stored SourceCondition is reused unchanged.
			if(!sourceCondition)
			{				
				this.SourceEngineSourceLan = this.GetSelectLanId(cbxSourceEngineSourceLan);
				this.SourceEngineTargetLan = this.GetSelectLanId(cbxSourceEngineTargetLan);
				const string cond = "sourcelanguage={0} and targetlanguage={1}";
				string condLan = string.Format(cond , this.SourceEngineSourceLan , this.SourceEngineTargetLan);
				condition = condition + " and " + condLan;
				this.SourceCondition = condition;
			}
			else
			{
				condition = this.SourceCondition;
			}
			// A top of zero or less fetches every match; a positive top asks the engine for at
			// most that many.
			if(top>0)
			{				
				result = this.SourceEngine.GetTopWordsByCondition(condition ,top);				
			}
			else
			{				
				result = this.SourceEngine.GetWordsByCondition(condition);
			}
			return result;
		}

		public void AddWordsToListView(Word[] words ,ListView lv , int top)
		{
			// The list is cleared before the null check, so a null words array leaves an empty
			// view.
			lv.Items.Clear();
			if(words == null || lv == null)
				return;
			Word w = null;
			ListViewItem lvi = null;
			
			for(int i=0;i<words.Length;i++)
			{
				w = words[i];
				lvi = lv.Items.Add((i+1).ToString());
				lvi.Tag = w;
				lvi.SubItems.Add(w.Name);
				lvi.SubItems.Add(w.Meaning);
				lvi.SubItems.Add(Global.GetDomainNameById(w.Domain));
				// The return after adding row i caps the view at top rows; with 100, rows 1 to 100
				// are shown, and any top below 2 shows only the first row.
				if(i >= top-1)
					return;
			}
			
		}

		private void SetRecordLabel(int count)
		{
			this.lblRecord.Text = "共有" + count.ToString() + "条记录";
			// The count label is hidden for zero records and shown from one upward.
			this.lblRecord.Visible = (count > 0);
		}

		private void ImportWordsToDB(Word[] words ,Database db , int domain)
		{
			// The progress dialog takes its words, database, direction and domain from the fields
			// and not from the parameters, so Start must set these fields first.
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetWords(this.Words);
			frm.SetDB(this.DB);
			frm.SourceLan = this.SourceLan;
			frm.TargetLan = this.TargetLan;
			frm.Domain = this.Domain;
			frm.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			// The dialog is shown modally, so this call returns only after the import has
			// finished, failed or been cancelled.
			frm.ShowDialog();
			frm.Dispose();
		}

		private void InitLanguageAndDomain()
		{
			Language[] lans = Global.Languages;
			Domain[] ds = Global.Domains;

			Language l1 = Global.GetLanguageById(this.SourceEngineSourceLan);
			Language l2 = Global.GetLanguageById(this.SourceEngineTargetLan);

			Language l3 = Global.GetLanguageById(this.SourceLan);
			Language l4 = Global.GetLanguageById(this.TargetLan);

			this.AddLanguagesToComboBox(lans ,cbxSourceEngineSourceLan , true);
			this.AddLanguagesToComboBox(lans ,cbxSourceEngineTargetLan , true);
			this.SelectLanguageItemByLanId(cbxSourceEngineSourceLan , this.SourceEngineSourceLan);
			this.SelectLanguageItemByLanId(cbxSourceEngineTargetLan , this.SourceEngineTargetLan);
			//=====================
			if(DB.SourceLanguage<1)
			{
				this.AddLanguagesToComboBox(lans ,cbxSourceLan , true);
			}
			else
			{
				this.AddLanguageToComboBox(l3 ,cbxSourceLan , true);
			}
			
			if(DB.TargetLanguage<1)
			{
				this.AddLanguagesToComboBox(lans ,cbxTargetLan , true);
			}
			else
			{
				this.AddLanguageToComboBox(l4 ,cbxTargetLan , true);
			}
			this.SelectLanguageItemByLanId(cbxSourceLan , this.SourceLan);
			this.SelectLanguageItemByLanId(cbxTargetLan , this.TargetLan);
			//========================
			this.AddDomainsToCombox(ds ,cbxDomain , true);
			this.SelectDomainItemById(cbxDomain , this.Domain);

		}

		private void DoImportFinished(object sender , EventArgs e)
		{
			this.DoImportFinishedHandle();
			MessageBox.Show("导入完毕！" , "提示信息" , MessageBoxButtons.OK , MessageBoxIcon.Information);
		}

		private void DoImportErrorHandle(object sender , EventArgs e)
		{
			this.DoImportFinishedHandle();
			System.Windows.Forms.MessageBox.Show("导入过程中发生错误！" , "提示信息" ,  System.Windows.Forms.MessageBoxButtons.OK ,  System.Windows.Forms.MessageBoxIcon.Error);
		}

		private void DoImportCanceled(object sender , EventArgs e)
		{
			this.DoImportFinishedHandle();
		}

		/// <summary>
		/// Finish, error and cancel all end here, so ImportFinished subscribers are told about
		/// every outcome alike.
		/// </summary>
		private void DoImportFinishedHandle()
		{
			if(this.importFinishedHandler!=null)
			{
				this.importFinishedHandler(this ,  EventArgs.Empty);
			}
		}

		//工具方法-------------------------
		public bool IsFileExists(string fileName)
		{
			bool result = false;
			if(fileName==null)
				return false;
			// Null or empty names count as missing, and any exception from File.Exists is also
			// treated as missing.
			if(fileName.Length<1)
				return false;
			try
			{
				result = System.IO.File.Exists(fileName);  
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public void SetFileCanWrite(string fileName)
		{
			if(!this.IsFileExists(fileName)) return;
			try
			{
				System.IO.FileInfo fInfo = new System.IO.FileInfo(fileName);				
				System.IO.FileAttributes fAttribute = fInfo.Attributes;
				// The read-only flag is cleared only when it is set, so subtracting it
				// removes just that bit and leaves the other attributes as they were.
				if((fAttribute & System.IO.FileAttributes.ReadOnly ) == System.IO.FileAttributes.ReadOnly)
				{
					fAttribute -= System.IO.FileAttributes.ReadOnly;
					System.IO.File.SetAttributes(fileName , fAttribute);
				}
			}
			catch
			{
			}
		}

		public long GetFileSize(string fileName)
		{
			long result = 0;
			if(fileName==null)
				return 0;
			if(fileName.Length<1)
				return 0;
			try
			{
				System.IO.FileInfo fInfo = new System.IO.FileInfo(fileName);
				// A missing file, an empty name or any exception all give 0, so 0 cannot tell an
				// empty file from an absent one.
				if(!fInfo.Exists)
					return 0;
				result = fInfo.Length;  
			}
			catch
			{
				result = 0;
			}
			return result;
		}

		public string Get1String(string value ,  char split)
		{
			string result = value;
			if(value==null) return "";
			if(value.Length<1) return "";	
			// Returns the text before the first separator, so "a|b|c" with '|' gives "a"; with no
			// separator the result is empty.
			int point = value.IndexOf(split);
			if(point<0) return "";
			result = value.Substring(0 , point);
			return result;
		}

		public string Get2String(string value, char split)
		{
			string result = value;
			if(value==null) return "";
			if(value.Length<1) return "";	
			int point = value.IndexOf(split);
			if(point<0) return "";
			// Returns everything after the first separator, so "a|b|c" with '|' gives "b|c".
			result = value.Substring(point+1);			
			return result;
		}
		
		public void AddDomainsToCombox(Domain[] domians , ComboBox cbx ,  bool bClear)
		{			
			if(domians==null || cbx == null) return;
			if(domians.Length<1) return;
			cbx.DisplayMember="name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);					
		}

		public void SelectDomainItemById(ComboBox cbx , int id)
		{
			if(cbx.Items.Count>0)
			{				
				Domain d = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						d = (Domain) cbx.Items[i];
					}
					catch
					{
					}
					// The scan stops at the first item that is not a Domain; if no id matches, the
					// current selection is kept.
					if(d==null) return;
					if(d.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		public int GetSelectDomainId(ComboBox cbx)
		{
			int result = -1;
			if(cbx.Items.Count>0)
			{
				Domain d = null;
				try
				{
					d = (Domain) cbx.SelectedItem;
				}
				catch
				{
				}
				if(d!=null)
				{
					result = d.id;
				}				
			}	
			return result;
		}

		public void AddLanguagesToComboBox(Language[] lans , ComboBox cbx ,  bool bClear)
		{			
			if(lans==null || cbx == null) 
				return;
			if(lans.Length<1) 
				return;
			cbx.DisplayMember="name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);					
		}
		public void AddLanguageToComboBox(Language lan , ComboBox cbx ,  bool bClear)
		{			
			if(lan==null || cbx == null) 
				return;
			cbx.DisplayMember="name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.Add(lan);					
		}

		public void SelectLanguageItemByLanId(ComboBox cbx , int lanId)
		{
			if(cbx.Items.Count>0)
			{				
				Language l = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						l = (Language) cbx.Items[i];
					}
					catch
					{
					}
					// As in the domain search, the scan stops at the first item that is not a
					// Language, and with no match the selection stays unchanged.
					if(l==null) return;
					if(l.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		public int GetSelectLanId(ComboBox cbx)
		{
			// Returns -1 for an empty combo or no selection; the checks in Start treat any id
			// below 1 as no choice.
			int result = -1;
			if(cbx.Items.Count>0)
			{
				Language l = null;
				try
				{
					l = (Language) cbx.SelectedItem;
				}
				catch
				{
				}
				if(l!=null)
				{
					result = l.id;
				}				
			}	
			return result;
		}


		#region 事件		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			//预览数据
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			
			try
			{
				// The preview reads the FileName field and not the text box, and it rebuilds
				// SourceCondition from the current file-language combos.
				this.Words = this.GetWordsFromDictFile(this.FileName , -1 , false);
				this.Refresh(); 
				// Words keeps every match, while the list shows only the first 100 rows.
				this.AddWordsToListView(this.Words , lvWords , 100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}		
			this.SetRecordLabel(this.Words.Length);
			this.Refresh();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(Words.Length<1)
			{
				MessageBox.Show("没有数据可以导入！" , "提示信息" , MessageBoxButtons.OK , MessageBoxIcon.Warning);
				return;
			}
			//===条件已经设置好================
			this.SourceLan = this.GetSelectLanId(this.cbxSourceLan);
			this.TargetLan = this.GetSelectLanId(this.cbxTargetLan);
			// Both import languages must be real ids, and they must equal the file pair read at
			// the last preview. If the upper combos were changed without a new preview, the
			// comparison still uses the old pair.
			if( this.SourceLan < 1 || this.TargetLan <1)
			{
				MessageBox.Show("必须正确指定语言方向！" , "提示信息" , MessageBoxButtons.OK , MessageBoxIcon.Warning);
				return;
			}
			if( (this.SourceEngineSourceLan != this.SourceLan) || (this.SourceEngineTargetLan != this.TargetLan))
			{
				MessageBox.Show("语言方向不匹配！请检查。" , "提示信息" , MessageBoxButtons.OK , MessageBoxIcon.Warning);
				return;
			}
			//==================
			this.Domain = this.GetSelectDomainId(this.cbxDomain);

			// Only a chosen domain (id above 0) triggers the overwrite prompt; declining cancels
			// the whole import.
			if(this.Domain>0)
			{
				DialogResult rst = MessageBox.Show("所有词条的专业都将被设置成指定专业！继续吗？"  , "提示信息" , MessageBoxButtons.YesNo  , MessageBoxIcon.Question);
				if(rst != DialogResult.Yes)
				{
					return;
				}
			}
			// The full set is fetched again from the open engine with the stored filter, so the
			// import uses the last previewed language pair.
			Word[] words = this.SourceEngine.GetWordsByCondition(this.SourceCondition);
			//导入
			this.ImportWordsToDB(words , this.DB , this.Domain);
		}

		private void frmBatchImportWordForDict_Load(object sender, System.EventArgs e)
		{
			this.edtFileName.Text = this.FileName;
			// The combos are filled and preset first, because GetWordsFromDictFile reads the file
			// language from them.
			this.InitLanguageAndDomain();
			//===词典方向确定后=====================
			//预览数据
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.Refresh();
				this.Words = this.GetWordsFromDictFile(this.FileName , -1 , false);
				this.Refresh();
				this.AddWordsToListView(this.Words , lvWords , 100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}	
			this.SetRecordLabel(Words.Length);
		}
		
		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
		}
		#endregion

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Clearing is offered only while the list has rows.
			this.pmiClearPreviewData.Enabled = (lvWords.Items.Count>0);
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Only the displayed rows are removed; Words is kept, so Start still imports the
			// previewed entries.
			this.lvWords.Items.Clear();
		}
		
		private void btnBrowser_Click(object sender, System.EventArgs e)
		{
		}


	}
}
