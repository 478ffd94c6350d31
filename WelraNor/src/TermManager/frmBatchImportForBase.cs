/*
 * Lets the user preview a term-base file and import its entries into a database. On load, the
 * language and domain lists are filled and the file is read. The file is filtered by the source
 * and target language chosen in the file section. The first 100 matches are shown in the list
 * view. The start button then checks that the chosen target pair equals the file-side pair before
 * the import runs. The import runs through a modal progress dialog, and its finished, canceled and
 * error events all raise this form's ImportFinished. The filter string, the open engine and the
 * loaded words are kept in fields and shared between the preview and import steps.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.TermManager
{
	/// <summary>
	/// Callers must set DB and FileName before the form loads. They may also preset
	/// SourceEngineSourceLan, SourceEngineTargetLan, SourceLan and TargetLan, which decide the
	/// initial selections.
	/// </summary>
	public class frmBatchImportForBase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvWords;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDomain;
		private System.Windows.Forms.GroupBox gbxFileOptions;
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
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds the result of the latest read of the file. The start button refuses to import
		/// while it is empty.
		/// </summary>
		public model.Word[] Words = new model.Word[0];		// 从引擎中取出的单词数组
		// 记录导入文件所在词库的语言方向，为防止用户选择的语言方向与实际导入的词库方向不一至，出现导入无结果或导入错误数据的问题
		public TermEngine.TermEngine SourceEngine = null;
		/// <summary>
		/// Both ids are overwritten from the file-side combo boxes on every read. The start button
		/// compares them with SourceLan and TargetLan.
		/// </summary>
		public int SourceEngineSourceLan = 0;
		public int SourceEngineTargetLan = 0;

		/// <summary>
		/// Filter passed to the engine. The default "1=2" is false in SQL-style conditions, so it
		/// matches nothing until a read replaces it.
		/// </summary>
		public string SourceCondition = "1=2";
		public model.Database DB = null;
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// -1 is the value GetSelectDomainId returns when no domain is selected.
		/// </summary>
		public int Domain = -1;
		public string FileName = "";

		public delegate void ImportHandle(object sender, System.EventArgs e);
		/// <summary>
		/// Raised after the progress dialog reports success, cancellation or error alike, so
		/// subscribers cannot tell these outcomes apart.
		/// </summary>
		public event ImportHandle ImportFinished = null;		// 导入完毕

		public frmBatchImportForBase()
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
            this.lblTargetLan.Location = new System.Drawing.Point(249, 28);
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
            this.btnPreview.Location = new System.Drawing.Point(232, 308);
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
            this.lvWords.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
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
            this.lblSourceEngineTargetLan.Location = new System.Drawing.Point(245, 56);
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
            this.lblSourceEngineSourceLan.Location = new System.Drawing.Point(30, 56);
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
            // frmBatchImportForBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(538, 409);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatchImportForBase";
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

		/// <summary>
		/// Returns 0 only when both language ids are at most 2. For example, 1 and 2 give 0, while
		/// 1 and 3 give 1.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if (this.SourceLan <= 2 && this.TargetLan <= 2) 
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

		/// <summary>
		/// 从文件中读出指定数量的单词
		/// </summary>
		/// <param name="fileName">文件</param>
		/// <param name="top">读出顶端top个，为0或小于0读出所有　</param>
		/// <param name="sourceCondition">是否启用原始条件</param>
		/// <returns></returns>
		private model.Word[] GetWordsFromDictFile(string fileName, int top, bool sourceCondition)
		{
			// A missing or unnamed file yields an empty array without touching the current engine.
			if (!IsFileExists(fileName)) return new model.Word[0];
			
			// Only one engine is kept open. The previous one is destroyed before a new one is
			// opened on the file.
			if (this.SourceEngine != null)		this.SourceEngine.Destroy();
			this.SourceEngine = new TermEngine.TermEngine(fileName, false);
			model.Word[] words = new model.Word[0];
            
			string condition = "1=1";
			// With sourceCondition false, the filter is rebuilt from the file-side combo boxes.
			// Ids 1 and 2 give "1=1 and sourcelanguage=1 and targetlanguage=2". The filter is
			// stored so the start button can fetch exactly the same set.
			if (!sourceCondition)
			{
				this.SourceEngineSourceLan = GetSelectLanId(this.cbxSourceEngineSourceLan);
				this.SourceEngineTargetLan = GetSelectLanId(this.cbxSourceEngineTargetLan);
				string tmp = "sourcelanguage={0} and targetlanguage={1}";
				tmp = string.Format(tmp, this.SourceEngineSourceLan, this.SourceEngineTargetLan);
				condition += " and " + tmp;

				this.SourceCondition = condition;
			}
			else
			{
				condition = this.SourceCondition;
			}

			// A top of zero or less fetches every match. A positive top limits the engine query.
			if (top > 0)
			{
				words = SourceEngine.GetTopWordsByCondition(condition, top);
			}
			else
			{
				words = SourceEngine.GetWordsByCondition(condition);
			}

			return words;
		}

		/// <summary>
		/// Row numbers start at 1, and each row's Tag keeps its Word. The domain column shows the
		/// name looked up from the word's domain id.
		/// </summary>
		public void AddWordsToListView(model.Word[] words, System.Windows.Forms.ListView lv, int top)
		{
			lv.Items.Clear();		

			if (words == null || lv == null) return;
			model.Word w = null;
			ListViewItem li = null;
			for (int i = 0; i < words.Length; i++)
			{
				w = words[i];
				li = lv.Items.Add((i + 1).ToString());
				li.Tag = w;
				li.SubItems.Add(w.Name);
				li.SubItems.Add(w.Meaning);
				li.SubItems.Add(WelraNor.Global.GetDomainNameById(w.Domain));

				// Stops once row number top has been added. With top 100, the loop breaks after i
				// = 99, so a 5000-word file shows 100 rows.
				if (i >= top - 1)
				{
					break;
				}
			}
		}

		/// <summary>
		/// The count is the full number of words read, not the rows shown. The label is visible
		/// only when the count is above one.
		/// </summary>
		private void SetRecordLabel(int count)
		{
			this.lblRecord.Text = "共有" + count.ToString() + "条记录";

			this.lblRecord.Visible = count > 0;
		}

		/// <summary>
		/// The progress dialog receives the loaded words, the database, the target language pair
		/// and the domain. The handlers are attached before ShowDialog so they fire while the
		/// dialog runs modally.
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
			frm.ShowDialog();
			frm.Dispose();
		}

		/// <summary>
		/// Requires DB to be set. The file-side combo boxes always list every language and
		/// preselect the stored ids.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			model.Language[] lans = WelraNor.Global.Languages;
			model.Domain[] doms = WelraNor.Global.Domains;

			model.Language sel = WelraNor.Global.GetLanguageById(this.SourceEngineSourceLan);
			model.Language selTarget = WelraNor.Global.GetLanguageById(this.SourceEngineTargetLan);
			model.Language selLan = WelraNor.Global.GetLanguageById(this.SourceLan);
			model.Language selTargetLan = WelraNor.Global.GetLanguageById(this.TargetLan);
			this.AddLanguagesToComboBox(lans, this.cbxSourceEngineSourceLan, true);
			this.AddLanguagesToComboBox(lans, this.cbxSourceEngineTargetLan, true);
			this.SelectLanguageItemByLanId(this.cbxSourceEngineSourceLan, this.SourceEngineSourceLan);
			this.SelectLanguageItemByLanId(this.cbxSourceEngineTargetLan, this.SourceEngineTargetLan);

			// A database whose source language id is below 1 lets the user pick any language.
			// Otherwise only that database's own language is offered.
			if (this.DB.SourceLanguage < 1)
			{
				this.AddLanguagesToComboBox(lans, this.cbxSourceLan, true);
			}
			else
			{
				this.AddLanguageToComboBox(selLan, this.cbxSourceLan, true);
			}

			// Same rule for the target language: any language when the database has none set,
			// otherwise only its own.
			if (this.DB.TargetLanguage < 1)
			{
				this.AddLanguagesToComboBox(lans, this.cbxTargetLan, true);
			}
			else
			{
				this.AddLanguageToComboBox(selTargetLan, this.cbxTargetLan, true);
			}

			this.SelectLanguageItemByLanId(this.cbxSourceLan, this.SourceLan);
			this.SelectLanguageItemByLanId(this.cbxTargetLan, this.TargetLan);

			this.AddDomainsToCombox(doms, this.cbxDomain, true);
		}

		/// <summary>
		/// Each of the three progress outcomes goes through DoImportFinishedHandle. Only success
		/// and error also show a message.
		/// </summary>
		private void DoImportFinished(object sender, System.EventArgs e)
		{
			this.DoImportFinishedHandle();
			MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void DoImportErrorHandle(object sender, System.EventArgs e)
		{
			this.DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void DoImportCanceled(object sender, System.EventArgs e)
		{
			this.DoImportFinishedHandle();
		}

		private void DoImportFinishedHandle()
		{
			if (this.ImportFinished != null)
			{
				ImportFinished(this, System.EventArgs.Empty);
			}
		}

		#region Funcitons

		/// <summary>
		/// 文件是否存在
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool IsFileExists(string fileName)
		{
			// Null or empty names return false before the file system is touched, and any
			// exception from the check also gives false.
			bool exists = false;
			if (fileName == null) return false;
			if (fileName.Length < 1) return false;
			try
			{
				exists = System.IO.File.Exists(fileName);
			}
			catch 
			{
				exists = false;
			}

			return exists;
		}

		/// <summary>
		/// 使文件可写
		/// </summary>
		/// <param name="fileName"></param>
		public void SetFileCanWrite(string fileName)
		{
			// Subtracting ReadOnly removes exactly that flag only because the line above confirmed
			// it is set. Any failure is swallowed, leaving the file unchanged.
			if (!this.IsFileExists(fileName)) return;

			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
				if (fi != null)
				{
					System.IO.FileAttributes attr = fi.Attributes;
					if ((attr & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
					{
						attr -= System.IO.FileAttributes.ReadOnly;
						System.IO.File.SetAttributes(fileName, attr);
					}
				}
			}
			catch 
			{
			}
		}

		/// <summary>
		/// 获取文件的长度
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public long GetFileSize(string fileName)
		{
			// Returns 0 for a null, empty or missing name and for any error. A 0 therefore cannot
			// tell an empty file from a failure.
			long lRet = 0;
			if (fileName == null) return 0;
			if (fileName.Length < 1) return 0;
			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
				if (!fi.Exists) return 0;

				//获取文件大小，以字节【Byte】为单位   
				lRet = fi.Length;   
			}
			catch 
			{
				lRet = 0;
			}

			return lRet;
		}

		/// <summary>
		/// 取得分隔符左边的字符串
		/// </summary>
		/// <param name="value">字符串</param>
		/// <param name="split">分隔符</param>
		/// <returns></returns>
		public string Get1String(string value, char split)
		{
			string ret = value;
			if (value == null) return "";
			if (value.Length < 1) return "";

			// For "en|zh" split on '|', index is 2 and the result is "en". Without the separator
			// the result is "", not the whole string.
			int index = value.IndexOf(split);

			if (index < 0)
			{
				return "";
			}

			ret = value.Substring(0, index);

			return ret;
		}

		/// <summary>
		/// 取得分隔符右边的字符串
		/// </summary>
		/// <param name="value">字符串</param>
		/// <param name="split">分隔符</param>
		/// <returns></returns>
		public string Get2String(string value, char split)
		{
			string ret = value;
			if (value == null) return "";
			if (value.Length < 1) return "";

			int index = value.IndexOf(split);

			if (index < 0)
			{
				return "";
			}

			// For "en|zh" split on '|', the result is "zh". A separator at the end gives "".
			ret = value.Substring(index + 1);

			return ret;
		}

		#region 专业
		public void AddDomainsToCombox(model.Domain[] domians, System.Windows.Forms.ComboBox cbx, bool bClear)
		{
			if (domians == null || cbx == null) return;
			// An empty array returns before clearing, so existing items stay even when bClear is
			// true.
			if (domians.Length < 1) return;
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();
			}

			cbx.Items.AddRange(domians);
		}

		/// <summary>
		/// 选中专业ID对应的项
		/// </summary>
		/// <param name="cbx"></param>
		/// <param name="id"></param>
		public void SelectDomainItemById(System.Windows.Forms.ComboBox cbx, int id)
		{
			if (cbx.Items.Count > 0)
			{
				model.Domain dom = null;
				for (int i = 0; i < cbx.Items.Count; i ++)
				{
					try
					{
						dom = (model.Domain)cbx.Items[i];
					}
					catch
					{
					}
					// Items are compared by id. When nothing matches, the current selection is
					// left as it was.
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
		/// 获取选中专业的ID
		/// </summary>
		/// <param name="cbx"></param>
		/// <returns></returns>
		public int GetSelectDomainId(System.Windows.Forms.ComboBox cbx)
		{
			// Returns -1 when the box is empty, nothing is selected, or the selected item is not a
			// Domain.
			int ret = -1;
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
					ret = dom.id;
				}
			}

			return ret;
		}
		#endregion

		#region 语言
		public void AddLanguagesToComboBox(model.Language[] lans, System.Windows.Forms.ComboBox cbx, bool bClear)
		{
			if (lans == null || cbx == null) return;
			// As with domains, an empty array leaves the box untouched even when bClear is true.
			if (lans.Length < 1) return;
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
				
			cbx.Items.AddRange(lans);
		}

		// 添加单个语言
		public void AddLanguageToComboBox(model.Language lan, System.Windows.Forms.ComboBox cbx, bool bClear)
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
		/// 选中语言ID对应的项
		/// </summary>
		/// <param name="cbx"></param>
		/// <param name="lanId"></param>
		public void SelectLanguageItemByLanId(System.Windows.Forms.ComboBox cbx, int lanId)
		{
			if (cbx.Items.Count > 0)
			{
				model.Language lan = null;
				for (int i = 0; i < cbx.Items.Count; i ++)
				{
					try
					{
						lan = (model.Language)cbx.Items[i];
					}
					catch
					{
					}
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
		/// 获取选中语言的ID
		/// </summary>
		/// <param name="cbx"></param>
		/// <returns></returns>
		public int GetSelectLanId(System.Windows.Forms.ComboBox cbx)
		{
			// Returns -1 when the box is empty, nothing is selected, or the item is not a
			// Language. The start button treats any id below 1 as no language chosen.
			int ret = -1;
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
					ret = lan.id;
				}
			}

			return ret;
		}
		#endregion

		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Re-reads the whole file with the current file-side languages. This updates
		/// SourceCondition and the file-side ids that the start button later compares against.
		/// </summary>
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try 
			{
				this.Words = this.GetWordsFromDictFile(this.FileName, -1, false);

				this.Refresh();

				this.AddWordsToListView(this.Words, this.lvWords, 100);
			}
			finally 
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

			this.SetRecordLabel(this.Words.Length);
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (this.Words.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The checks run in order: there must be data, both target languages must be chosen,
			// the pair must equal the file's pair, and the domain must be confirmed. Any failure
			// stops before the import.
			this.SourceLan = this.GetSelectLanId(this.cbxSourceLan);
			this.TargetLan = this.GetSelectLanId(this.cbxTargetLan);

			if (this.SourceLan < 1 || this.TargetLan < 1)
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (this.SourceEngineSourceLan != this.SourceLan || this.SourceEngineTargetLan != this.TargetLan)
			{
				MessageBox.Show("语言方向不匹配！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			this.Domain = this.GetSelectDomainId(this.cbxDomain);

			// Confirmation is asked only for a domain id above zero, since that domain will
			// replace the domain of every entry.
			if (this.Domain > 0)
			{
				if (MessageBox.Show("所有词条的专业都将被设置成指定专业！继续吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}
			}

			// Uses the condition stored by the last read, so the set matches what the preview
			// filtered.
			model.Word[] words = this.SourceEngine.GetWordsByCondition(this.SourceCondition);

			this.ImportWordsToDB(words, this.DB, this.Domain);
		
		}

		private void frmBatchImportWordForDict_Load(object sender, System.EventArgs e)
		{
			this.edtFileName.Text = this.FileName;
			// This must run before reading the file, because the read takes its language filter
			// from the combo boxes filled and preselected here.
			this.InitLanguageAndDomain();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try 
			{
				// Repaints the form before the read, which may take a while under the wait cursor.
				this.Refresh();
				this.Words = this.GetWordsFromDictFile(this.FileName, -1, false);

				this.Refresh();

				this.AddWordsToListView(this.Words, this.lvWords, 100);
			}
			finally 
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

			this.SetRecordLabel(this.Words.Length);
		}

		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Clearing is offered only when the list has rows.
			this.pmiClearPreviewData.Enabled = this.lvWords.Items.Count > 0;
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Only the displayed rows are removed. Words keeps its contents, so the start button
			// can still import them.
			this.lvWords.Items.Clear();
		}

	}
}
