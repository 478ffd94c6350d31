/*
 * Loads sentence pairs from a translation-memory file into a preview list, lets the user choose
 * the import language direction and an optional domain, and hands the full set to a progress
 * dialog that writes them into the target database. On load and on Preview, the file is opened
 * through a fresh MemEngine and filtered by the language pair picked in the file's own combo
 * boxes; that filter is kept in SourceCondition. Start later re-runs the same filter so the import
 * covers every matching row, not only the 100 shown. The caller must set DB (and usually FileName
 * and the language fields) before the form loads. Whether the import finishes, fails or is
 * cancelled, one ImportFinished event is raised.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.MemManager
{
	public class frmBatchImportForBase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ListView lvSents;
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
		/// Starts as an empty array, so the Length checks in the Start handler and SetRecordLabel
		/// work before any file has been read.
		/// </summary>
		public model.Sent[] Sents = new model.Sent[0];
		/// <summary>
		/// Replaced on every load or preview; the previous instance is destroyed first, so only one
		/// engine holds the file at a time.
		/// </summary>
		public MemEngine.MemEngine SourceEngine = null;
		public int SourceEngineSourceLan = 0;
		public int SourceEngineTargetLan = 0;
		/// <summary>
		/// Overwritten by GetSentsFromBaseFile whenever it builds a filter from the combo boxes;
		/// the Start handler reuses whatever value is here.
		/// </summary>
		public string SourceCondition = "1=2";
		public model.Database DB = null;
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// -1 means no domain is chosen; only values above 0 make the Start handler ask before
		/// overriding every entry's domain.
		/// </summary>
		public int Domain = -1;
		public string FileName = "";
		public frmBatchImportForBase()
		{
			InitializeComponent();
		}
		// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(SourceEngine != null)
				{
					SourceEngine.Destroy();
					SourceEngine = null;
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
            this.gbxDataView = new System.Windows.Forms.GroupBox();
            this.lvSents = new System.Windows.Forms.ListView();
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
            this.gbxExportAs = new System.Windows.Forms.GroupBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.cbxTargetLan = new System.Windows.Forms.ComboBox();
            this.lblTargetLan = new System.Windows.Forms.Label();
            this.cbxSourceLan = new System.Windows.Forms.ComboBox();
            this.lblSourceLan = new System.Windows.Forms.Label();
            this.cbxDomain = new System.Windows.Forms.ComboBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.lblRecord = new System.Windows.Forms.Label();
            this.lblDoWithRecord = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.gbxDataView.SuspendLayout();
            this.gbxFileOptions.SuspendLayout();
            this.gbxExportAs.SuspendLayout();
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
            // gbxDataView
            // 
            this.gbxDataView.Controls.Add(this.lvSents);
            this.gbxDataView.Location = new System.Drawing.Point(20, 102);
            this.gbxDataView.Name = "gbxDataView";
            this.gbxDataView.Size = new System.Drawing.Size(497, 198);
            this.gbxDataView.TabIndex = 13;
            this.gbxDataView.TabStop = false;
            this.gbxDataView.Text = "数据预览(部分)";
            // 
            // lvSents
            // 
            this.lvSents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIndex,
            this.colName,
            this.colMeaning,
            this.colDomain});
            this.lvSents.ContextMenu = this.contextMenu1;
            this.lvSents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSents.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvSents.FullRowSelect = true;
            this.lvSents.GridLines = true;
            this.lvSents.Location = new System.Drawing.Point(3, 17);
            this.lvSents.Name = "lvSents";
            this.lvSents.Size = new System.Drawing.Size(491, 178);
            this.lvSents.TabIndex = 5;
            this.lvSents.View = System.Windows.Forms.View.Details;
            // 
            // colIndex
            // 
            this.colIndex.Text = "序号";
            this.colIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colIndex.Width = 40;
            // 
            // colName
            // 
            this.colName.Text = "源文";
            this.colName.Width = 180;
            // 
            // colMeaning
            // 
            this.colMeaning.Text = "译文";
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
            this.lblSourceEngineSourceLan.Location = new System.Drawing.Point(29, 56);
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
            this.lblTargetLan.Location = new System.Drawing.Point(248, 28);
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
            this.gbxDataView.ResumeLayout(false);
            this.gbxFileOptions.ResumeLayout(false);
            this.gbxExportAs.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private int GetFileDefCodeIndex()
		{
			// Example: SourceLan 1 and TargetLan 2 give 0; TargetLan 3 gives 1.
			if((SourceLan <= 2) && (TargetLan <= 2))
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

		private model.Sent[] GetSentsFromBaseFile(string fileName,int top,bool sourceCondition)
		{
			if(!IsFileExists(fileName)) return new model.Sent[0];
			// The old engine is destroyed before a new one opens the file, so repeated previews do
			// not leave several engines on it.
			if(SourceEngine != null) SourceEngine.Destroy();
			SourceEngine = new MemEngine.MemEngine(Global.LanguageInfoList,fileName,false);
			model.Sent[] ss = new model.Sent[0];
			string sqlStr = "1=1";
			// With sourceCondition false, the filter is built from the combo boxes and saved.
			// Example: picks 1 and 2 give "1=1 and sourcelanguage=1 and targetlanguage=2". An
			// empty combo gives -1 in the filter.
			if(!sourceCondition)
			{
				SourceEngineSourceLan = GetSelectLanId(cbxSourceEngineSourceLan);
				SourceEngineTargetLan = GetSelectLanId(cbxSourceEngineTargetLan);	
				string s = "sourcelanguage={0} and targetlanguage={1}";
				s = string.Format(s,SourceEngineSourceLan,SourceEngineTargetLan);
				sqlStr = sqlStr + " and " + s;
				SourceCondition = sqlStr;
			}
			else
			{
				sqlStr = SourceCondition;
			}
			// Both callers pass -1, so the whole matching set is read; the preview limit is
			// applied later by AddSentsToListView.
			if(top > 0)
			{
				ss = SourceEngine.GetTopSentsByCondition(sqlStr,top);
			}
			else
			{
				ss = SourceEngine.GetSentsByCondition(sqlStr);
			}
			return ss;
		}

		public void AddSentsToListView(model.Sent[] sents,System.Windows.Forms.ListView lv,int top)
		{			
			// The list is cleared before the null check, so a null array still leaves an empty
			// view.
			lv.Items.Clear();
			if((sents == null) || (lv == null)) return;
			model.Sent s = null;
			System.Windows.Forms.ListViewItem lvi = null;
			for(int i=0;i<sents.Length;i++)
			{
				s = sents[i];
				lvi = lv.Items.Add((i+1).ToString());
				lvi.Tag = s;
				lvi.SubItems.Add(s.Source);
				lvi.SubItems.Add(s.Meaning);
						
				lvi.SubItems.Add(Global.GetDomainNameById(s.Domain));
				// Stops once row number top has been added. Example: with top 100, the loop
				// returns after i = 99, so rows 1 to 100 are shown.
				if((i >= (top-1))) 
				{
					return;
				}
			}
		}

		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// A count of 0 hides the label; one or more show it with the full count, not the
			// number of preview rows.
			if(count < 1)
			{
				lblRecord.Visible = false;
			}
			else
			{
				lblRecord.Visible = true;
			}
		}

        public event ImportHandle ImportFinished;
        public delegate void ImportHandle(object sender, System.EventArgs e);

		private void ImportSentsToDB(model.Sent[] sents,model.Database db,int domain)
		{
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetSents(this.Sents);
			frm.SetDB(this.DB);
			frm.SourceLan = this.SourceLan;
			frm.TargetLan = this.TargetLan;
			frm.Domain = this.Domain;
			// All three outcomes lead to DoImportFinishedHandle, so listeners always get one
			// ImportFinished. ShowDialog blocks until the progress form closes.
			frm.ImportFinished += new WelraNor.MemManager.frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled += new WelraNor.MemManager.frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle += new WelraNor.MemManager.frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			frm.ShowDialog();		
			frm.Dispose();
		}

		private void InitLanguageAndDomain()
		{
			// DB must already be set, because its language fields are read below without a null
			// check.
			model.Language[] lans = Global.Languages;
			model.Domain[] doms = Global.Domains;					
			model.Language lanS = Global.GetLanguageById(SourceEngineSourceLan);
			model.Language lanT = Global.GetLanguageById(SourceEngineTargetLan);	
			
			model.Language lanS2 = Global.GetLanguageById(SourceLan);
			model.Language lanT2 = Global.GetLanguageById(TargetLan);	


			// The file-side combos list every language and preselect the stored ids;
			// GetSentsFromBaseFile reads them right after this in the Load handler.
			AddLanguagesToComboBox(lans,cbxSourceEngineSourceLan,true);
			AddLanguagesToComboBox(lans,cbxSourceEngineTargetLan,true);
			SelectLanguageItemByLanId(cbxSourceEngineSourceLan,SourceEngineSourceLan);
			SelectLanguageItemByLanId(cbxSourceEngineTargetLan,SourceEngineTargetLan);
			// If the database has no fixed language (below 1), any language can be picked.
			// Otherwise only the language looked up from the SourceLan field is offered. If that
			// lookup gives null, nothing is added and the combo stays empty.
			if(DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox(lans,cbxSourceLan,true);
			}
			else
			{
				AddLanguageToComboBox(lanS2,cbxSourceLan,true);
			}
			if(DB.TargetLanguage < 1)
			{				
				AddLanguagesToComboBox(lans,cbxTargetLan,true);
			}
			else
			{
				AddLanguageToComboBox(lanT2,cbxTargetLan,true);
			}
			SelectLanguageItemByLanId(cbxSourceLan,SourceLan);
			SelectLanguageItemByLanId(cbxTargetLan,TargetLan);
			AddDomainsToCombox(doms,cbxDomain,true);
		}
		private void DoImportFinished(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
			System.Windows.Forms.MessageBox.Show("导入完毕！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
		}
		private void DoImportErrorHandle(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
			System.Windows.Forms.MessageBox.Show("导入过程中发生错误！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
		}
		private void DoImportCanceled(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
		}
		/// <summary>
		/// Reached from finished, error and cancel alike, so subscribers cannot tell the outcomes
		/// apart from this event.
		/// </summary>
		private void DoImportFinishedHandle()
		{
			if(this.ImportFinished != null)
			{
				ImportFinished(this,EventArgs.Empty);
			}
		}
		public bool IsFileExists(string fileName)
		{
			bool result = false;

			// Null, empty names and any exception from File.Exists all give false, so callers need
			// no try block.
			if(fileName == null) return false;
			if(fileName.Length < 1) return false;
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
		public void SetFileCanWrite(string fileName)
		{
			if(!IsFileExists(fileName))
			{
				return;
			}
			try
			{
				FileInfo file = new FileInfo(fileName);				
				FileAttributes attributes = file.Attributes;
				// Only the ReadOnly bit is cleared; the other attributes are written back
				// unchanged. Failures are swallowed, so the file may stay read-only.
				if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) 
				{
					attributes = attributes & ~FileAttributes.ReadOnly;
					File.SetAttributes(fileName, attributes);
				}
			}
			catch
			{
			}
		}
		public long GetFileSize(string fileName)
		{
			long result = 0;
			if(fileName == null) return 0;
			if(fileName.Length < 1) return 0;
			try
			{
				FileInfo file = new FileInfo(fileName);				
				// A missing file, a bad name and an error all return 0, the same as an empty file.
				if(!file.Exists) return 0;
				result = file.Length;
			}
			catch
			{
				result = 0;
			}
			return result;
		}

		public string Get1String(string value,char split)
		{
			string result = value;
			if(value == null) return "";
			if(value.Length < 1) return "";

			// Splits at the first separator only. Example: "a|b|c" with '|' gives "a" here and
			// "b|c" from Get2String. With no separator, both return "".
			int p = value.IndexOf(split);
			if(p < 0) return "";
			result = value.Substring(0,p);
			return result;
		}
		public string Get2String(string value,char split)
		{
			string result = value;
			if(value == null) return "";
			if(value.Length < 1) return "";

			int p = value.IndexOf(split);
			if(p < 0) return "";
			result = value.Substring(p+1);
			return result;
		}

		public void AddDomainsToCombox(model.Domain[] domians,System.Windows.Forms.ComboBox cbx,bool bClear)
		{			
			if((domians == null) || (cbx == null)) return;
			// An empty array returns before the clear, so existing items stay even when bClear is
			// true.
			if(domians.Length < 1) return;
			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);
		}

		/// <summary>
		/// The first item whose id matches is selected; with no match, the current selection is
		/// left unchanged.
		/// </summary>
		public void SelectDomainItemById(System.Windows.Forms.ComboBox cbx,int id)
		{
			if(cbx.Items.Count > 0)
			{
				model.Domain domain = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						domain = (model.Domain)cbx.Items[i];
					}
					catch
					{}
					if(domain == null) return;
					if(domain.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		public int GetSelectDomainId(System.Windows.Forms.ComboBox cbx)
		{
			// Gives -1 when the combo is empty or nothing is selected, which the Start handler
			// treats as no domain.
			int result = -1;
			if(cbx.Items.Count > 0)
			{
				model.Domain domain = null;
				try
				{
					domain = (model.Domain)cbx.SelectedItem;
				}
				catch
				{}
				if(domain != null)
				{
					result = domain.id;
				}
			}
			return result;
		}

		//languages
		public void AddLanguagesToComboBox(model.Language[] lans,System.Windows.Forms.ComboBox cbx,bool bClear)
		{			
			if((lans == null) || (cbx == null)) return;
			if(lans.Length < 1) return;
			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);
		}
		public void AddLanguageToComboBox(model.Language lan,System.Windows.Forms.ComboBox cbx,bool bClear)
		{			
			// A null language returns before the clear, so the combo keeps its old items.
			if((lan == null) || (cbx == null)) return;
			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.Add(lan);
		}
		public void SelectLanguageItemByLanId(System.Windows.Forms.ComboBox cbx,int lanId)
		{
			if(cbx.Items.Count > 0)
			{
				model.Language lan = null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						lan = (model.Language)cbx.Items[i];
					}
					catch
					{}
					if(lan == null) return;
					if(lan.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		public int GetSelectLanId(System.Windows.Forms.ComboBox cbx)
		{
			// Gives -1 for an empty combo or no selection. Language ids below 1 are rejected by
			// the Start handler.
			int result = -1;
			if(cbx.Items.Count > 0)
			{
				model.Language lan = null;
				try
				{
					lan = (model.Language)cbx.SelectedItem;
				}
				catch
				{}
				if(lan != null)
				{
					result = lan.id;
				}
			}
			return result;
		}


		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			// The full set is read with the current file-side language pair. That pair becomes the
			// new SourceCondition, which Start will later use for the import.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				Sents = GetSentsFromBaseFile(FileName,-1,false);
                // Repaints the form after the possibly long read and before the list is filled.
                this.Refresh();
                AddSentsToListView(Sents, lvSents, 100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			
			//设置记录数
			SetRecordLabel(Sents.Length);
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Checks run in order: some data previewed, both target languages chosen, the pair
			// equals the file-side pair of the last read, then a confirmation if a domain override
			// is set.
			if(Sents.Length < 1)
			{
				System.Windows.Forms.MessageBox.Show("没有数据可以导入！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			
			SourceLan = GetSelectLanId(cbxSourceLan);
			TargetLan = GetSelectLanId(cbxTargetLan);	
			if((SourceLan < 1) || (TargetLan < 1))
			{
				System.Windows.Forms.MessageBox.Show("必须正确指定语言方向！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}
			
			// Example: file read as 1 to 2 but target chosen as 2 to 1; the check stops here, so
			// sentences are never stored under a reversed direction.
			if((SourceEngineSourceLan != SourceLan) || (SourceEngineTargetLan != TargetLan))
			{
				System.Windows.Forms.MessageBox.Show("语言方向不匹配！请检查。","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			Domain = GetSelectDomainId(cbxDomain);
			
			if(Domain > 0)
			{
				if(System.Windows.Forms.MessageBox.Show("所有词条的专业都将被设置成指定专业！继续吗？","提示信息",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
				{
					return;
				}
			}

			// The preview was cut to 100 rows, so the saved condition is run again to get every
			// matching sentence.
			model.Sent[] ss = SourceEngine.GetSentsByCondition(SourceCondition);
			ImportSentsToDB(ss,DB,Domain);		
		}

		private void frmBatchImportWordForDict_Load(object sender, System.EventArgs e)
		{
			// The language combos must be filled and preselected before the first read, because
			// GetSentsFromBaseFile reads its language pair from them.
			this.edtFileName.Text = FileName;
			//init language and domain
			InitLanguageAndDomain();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				Refresh();
                Sents = GetSentsFromBaseFile(FileName, -1, false);
                Refresh();
                AddSentsToListView(Sents, lvSents, 100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			
			//设置记录数
			SetRecordLabel(Sents.Length);
		}

		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// The clear item is enabled only when there are rows to clear.
			pmiClearPreviewData.Enabled = (lvSents.Items.Count > 0);
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Only the view is emptied; Sents and the record label keep their values, so Start
			// still sees the loaded data.
			lvSents.Items.Clear();
		}
	}
}
