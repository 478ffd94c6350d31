/*
 * Lets the user pick a memory-base file, preview its sentences for one source/target language
 * pair, and import them into the target database under a chosen language direction and domain. On
 * load and on each preview, GetSentsFromBaseFile opens a new MemEngine on the file and builds a
 * query condition from the two file-language combos. It stores that condition in SourceCondition
 * and the pair in SourceEngineSourceLan/SourceEngineTargetLan. At most 100 rows go into the list
 * view. btnOk_Click checks the chosen direction against the previewed pair, re-reads the file with
 * the stored condition, and runs a modal progress form. Every outcome of that form raises
 * ImportFinished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using model;
using MemEngine;

namespace WelraNor.MemManager
{
	/// <summary>
	/// frmBatchImportForBase 的摘要说明。
	/// </summary>
	public class frmBatchImportForBase : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel pnlMain;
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
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

        public delegate void ImportHandle(object sender, EventArgs e);
        /// <summary>
        /// Custom accessors store subscribers in the private bi delegate, which
        /// DoImportFinishedHandle invokes after the import finishes, fails or is canceled.
        /// </summary>
        public event ImportHandle ImportFinished
        {
            add
            {
                bi += value;
            }
            remove
            {
                bi -= value;
            }
        }
        /// <summary>
        /// Starts as an empty array, not null, so the Length checks in btnOk_Click and
        /// SetRecordLabel work before any file is read.
        /// </summary>
        public Sent[] Sents = new Sent[0];//用户预览的数据结果
        /// <summary>
        /// Owned by this form: GetSentsFromBaseFile destroys the previous engine before creating a
        /// new one, and Dispose destroys the last one.
        /// </summary>
        public MemEngine.MemEngine SourceEngine = null;//源记忆库引擎
        public int SourceEngineSourceLan = 0;//源引擎源语言
        public int SourceEngineTargetLan = 0;//源引擎目标语言
        /// <summary>
        /// In this form's own flow it is overwritten by GetSentsFromBaseFile on every successful
        /// read, and btnOk_Click queries with it again. The data imported therefore matches the
        /// language pair of the last preview, not the combos' current state.
        /// </summary>
        public string SourceCondition = "1=2";//源引擎查询条件
        public Database DB = null;//目标数据库
        public int SourceLan = 0;//实际生成的源语言方向
        public int TargetLan = 0;//实际生成的目标语言方向
        /// <summary>
        /// -1 matches what GetSelectDomainId returns when nothing is selected. btnOk_Click asks for
        /// confirmation only when the value is above 0.
        /// </summary>
        public int Domain = -1;//实际导成的专业
        public string FileName = "";
        private ImportHandle bi = null;

        /// <summary>
        /// Only builds the controls. DB, FileName and the language fields must be set before the
        /// form is shown, because the Load handler reads them, and InitLanguageAndDomain
        /// dereferences DB.
        /// </summary>
        public frmBatchImportForBase()
		{
			// Windows 窗体设计器支持所必需的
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
				if (SourceEngine != null)
				{
					// Destroy is called explicitly here because the engine is not one of the
					// designer components released above.
					SourceEngine.Destroy();
					SourceEngine = null;
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Also wires the Load event to frmBatchImportWordForDict_Load and hides lblDoWithRecord
        /// initially.
        /// </summary>
        private void InitializeComponent()
        {
            pnlMain = new System.Windows.Forms.Panel();
            lblDoWithRecord = new System.Windows.Forms.Label();
            gbxExportAs = new System.Windows.Forms.GroupBox();
            lblNote = new System.Windows.Forms.Label();
            cbxTargetLan = new System.Windows.Forms.ComboBox();
            lblTargetLan = new System.Windows.Forms.Label();
            cbxSourceLan = new System.Windows.Forms.ComboBox();
            lblSourceLan = new System.Windows.Forms.Label();
            cbxDomain = new System.Windows.Forms.ComboBox();
            lblDomain = new System.Windows.Forms.Label();
            btnPreview = new System.Windows.Forms.Button();
            lblRecord = new System.Windows.Forms.Label();
            gbxDataView = new System.Windows.Forms.GroupBox();
            lvSents = new System.Windows.Forms.ListView();
            colIndex = new System.Windows.Forms.ColumnHeader();
            colName = new System.Windows.Forms.ColumnHeader();
            colMeaning = new System.Windows.Forms.ColumnHeader();
            colDomain = new System.Windows.Forms.ColumnHeader();
            contextMenu1 = new System.Windows.Forms.ContextMenu();
            pmiClearPreviewData = new System.Windows.Forms.MenuItem();
            gbxFileOptions = new System.Windows.Forms.GroupBox();
            cbxSourceEngineTargetLan = new System.Windows.Forms.ComboBox();
            lblSourceEngineTargetLan = new System.Windows.Forms.Label();
            cbxSourceEngineSourceLan = new System.Windows.Forms.ComboBox();
            lblSourceEngineSourceLan = new System.Windows.Forms.Label();
            btnBrowser = new System.Windows.Forms.Button();
            edtFileName = new System.Windows.Forms.TextBox();
            btnCancel = new System.Windows.Forms.Button();
            btnOk = new System.Windows.Forms.Button();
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
            this.lvSents.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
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
        /// <summary>
        /// Returns 0 only when both ids are 2 or less. For example, SourceLan 1 and TargetLan 2
        /// give 0, while SourceLan 1 and TargetLan 3 give 1.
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
        /// top &gt; 0 limits the query to that many sentences, and both callers pass -1 to read all
        /// of them. sourceCondition true reuses the stored SourceCondition instead of rebuilding it
        /// from the combos.
        /// </summary>
        private Sent[] GetSentsFromBaseFile(string fileName, int top, bool sourceCondition)
        {
            // A missing file returns early, leaving the old engine, SourceCondition and the
            // SourceEngine language fields unchanged.
            if (!IsFileExists(fileName)) return new Sent[0];
            if (SourceEngine != null) SourceEngine.Destroy();
            SourceEngine = new MemEngine.MemEngine(Global.LanguageInfoList, fileName, false);
            Sent[] sents = new Sent[0];
            string condition = "1=1";
            if (!sourceCondition)
            {
                // An empty combo yields -1, which goes into the condition as is.
                SourceEngineSourceLan = GetSelectLanId(cbxSourceEngineSourceLan);
                SourceEngineTargetLan = GetSelectLanId(cbxSourceEngineTargetLan);
                // With ids 1 and 2 selected, the resulting condition is "1=1 and sourcelanguage=1
                // and targetlanguage=2". The leading "1=1" lets the clause be appended with " and
                // ".
                string strs = "sourcelanguage={0} and targetlanguage={1}";
                strs = string.Format(strs, SourceEngineSourceLan, SourceEngineTargetLan);
                condition = condition + " and " + strs;
                SourceCondition = condition;
            }
            else
            {
                condition = SourceCondition;
            }
            if (top > 0)
            {
                sents = SourceEngine.GetTopSentsByCondition(condition, top);
            }
            else
            {
                sents = SourceEngine.GetSentsByCondition(condition);
            }
            return sents;
        }
        /// <summary>
        /// Numbers rows from 1 and stores each Sent in the item's Tag. The break after index top-1
        /// caps the list. With 250 sentences and top 100, rows 1 to 100 are shown. A top of 0 or
        /// less still shows the first row, because 0 &gt;= top-1 holds at once.
        /// </summary>
        public void AddSentsToListView(Sent[] sents, ListView lv, int top)
        {
            lv.Items.Clear();
            if (sents == null || lv == null) return;
            Sent s = null;
            ListViewItem li = null;
            for (int i = 0; i < sents.Length; i++)
            {
                s = sents[i];
                li = lv.Items.Add((i + 1).ToString());
                li.Tag = s;
                li.SubItems.Add(s.Source);
                li.SubItems.Add(s.Meaning);
                li.SubItems.Add(Global.GetDomainNameById(s.Domain));
                if (i >= top - 1) break;
            }
        }
        private void SetRecordLabel(int count)
        {
            lblRecord.Text = "共有" + count.ToString() + "条记录";
            // The label shows only for one or more records. It is hidden for zero.
            lblRecord.Visible = (count) > 0;
        }
        /// <summary>
        /// The progress form receives the Sents, DB, SourceLan, TargetLan and Domain fields.
        /// ShowDialog blocks until that form closes.
        /// </summary>
        private void ImportSentsToDB(Sent[] sents, Database db, int domain)
        {
            frmBatchImportProgress f = new frmBatchImportProgress();
            f.SetSents(Sents);
            f.SetDB(DB);
            f.SourceLan = SourceLan;
            f.TargetLan = TargetLan;
            f.Domain = Domain;
            // All three outcomes end in DoImportFinishedHandle, so ImportFinished subscribers are
            // notified on cancel and error too.
            f.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
            f.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
            f.ErrorHandle += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
            f.ShowDialog();
        }
        /// <summary>
        /// Order matters on load: this fills and selects the file-language combos from the preset
        /// fields before GetSentsFromBaseFile reads them back.
        /// </summary>
        private void InitLanguageAndDomain()
        {
            Language[] lans = Global.Languages;
            Domain[] domains = Global.Domains;
            Language slan = Global.GetLanguageById(SourceEngineSourceLan);
            Language tlan = Global.GetLanguageById(SourceEngineTargetLan);
            Language wslan = Global.GetLanguageById(SourceLan);
            Language wtlan = Global.GetLanguageById(TargetLan);
            AddLanguagesToComboBox(lans, cbxSourceEngineSourceLan, true);
            AddLanguagesToComboBox(lans, cbxSourceEngineTargetLan, true);
            SelectLanguageItemByLanId(cbxSourceEngineSourceLan, SourceEngineSourceLan);
            SelectLanguageItemByLanId(cbxSourceEngineTargetLan, SourceEngineTargetLan);
            // A DB language of 0 or less offers every language. Otherwise only the single language
            // looked up from SourceLan is offered. If that lookup gives null,
            // AddLanguageToComboBox returns before clearing and adds nothing.
            if (DB.SourceLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxSourceLan, true);
            }
            else
            {
                AddLanguageToComboBox(wslan, cbxSourceLan, true);
            }
            if (DB.TargetLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxTargetLan, true);
            }
            else
            {
                AddLanguageToComboBox(wtlan, cbxTargetLan, true);
            }
            SelectLanguageItemByLanId(cbxSourceLan, SourceLan);
            SelectLanguageItemByLanId(cbxTargetLan, TargetLan);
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
        private void DoImportFinishedHandle()
        {
            if (bi != null)
            {
                bi(this, EventArgs.Empty);
            }
        }
        #region 一些常用功能
        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public bool IsFileExists(string fileName)
        {
            // Null or empty names and any exception from File.Exists all give false.
            bool bl = false;
            if (fileName == null) return false;
            if (fileName.Length < 1) return false;
            try
            {
                bl = File.Exists(fileName);
            }
            catch
            {
                bl = false;
            }
            return bl;
        }
        /// <summary>
        /// 设置文件将可写属性。
        /// 在文件已存在的时候，仅设置文件属性可写。
        /// </summary>
        /// <param name="fileName"></param>
        public void SetFileCanWrite(string fileName)
        {
            // Only the ReadOnly bit is cleared, and the other attributes are written back
            // unchanged. Failures are swallowed.
            if (!IsFileExists(fileName)) return;
            try
            {
                FileInfo fi = new FileInfo(fileName);
                FileAttributes fa = fi.Attributes;
                if ((fa & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fa = fa & ~FileAttributes.ReadOnly;
                    File.SetAttributes(fileName, fa);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public long GetFileSize(string fileName)
        {
            // Returns 0 for null, empty or missing names and on any error, which is
            // indistinguishable from a file that is really empty.
            long fileSize = 0;
            if (fileName == null) return 0;
            if (fileName.Length < 1) return 0;
            try
            {
                FileInfo fi = new FileInfo(fileName);
                if (!fi.Exists) return 0;
                fileSize = fi.Length;
            }
            catch
            {
                fileSize = 0;
            }
            return fileSize;
        }
        /// <summary>
        /// Returns the text before the first separator. "en|zh" with '|' gives "en". Input without
        /// the separator, null or empty gives "".
        /// </summary>
        public string Get1String(string value, char split)
        {
            string s = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            int pos = value.IndexOf(split);
            if (pos < 0) return "";
            s = value.Substring(0, pos);
            return s;
        }
        /// <summary>
        /// Returns everything after the first separator. "a|b|c" with '|' gives "b|c". Input
        /// without the separator gives "".
        /// </summary>
        public string Get2String(string value, char split)
        {
            string s = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            int pos = value.IndexOf(split);
            if (pos < 0) return "";
            s = value.Substring(pos + 1);
            return s;
        }
        #region 在界面控件上操作的一些常用功能
        public void AddDomainsToCombox(Domain[] domians, ComboBox cbx, bool bClear)
        {
            if (domians == null || cbx == null) return;
            // An empty array returns before clearing, so the combo keeps its old items.
            // DisplayMember "name" is the property shown for each item.
            if (domians.Length < 1) return;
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
                Domain domain = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        domain = (Domain)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    // A null item ends the search. If no id matches, the current selection is left
                    // as it was.
                    if (domain == null) return;
                    if (domain.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns -1 for an empty combo or when nothing is selected.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int id = -1;
            if (cbx.Items.Count > 0)
            {
                Domain domain = null;
                try
                {
                    domain = (Domain)cbx.SelectedItem;
                }
                catch
                {
                }
                if (domain != null)
                {
                    id = domain.id;
                }
            }
            return id;
        }

        public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx, bool bClear)
        {
            if (lans == null || cbx == null) return;
            // As with domains, an empty array leaves the existing items in place.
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
                Language lan = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        lan = (Language)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    // Same search rule as SelectDomainItemById: a null entry stops the loop, and a
                    // missing id keeps the previous selection.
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
        /// -1 signals no selection. btnOk_Click rejects it through its "&lt; 1" check, but
        /// GetSentsFromBaseFile puts it into the query.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int id = -1;
            if (cbx.Items.Count > 0)
            {
                Language lan = null;
                try
                {
                    lan = (Language)cbx.SelectedItem;
                }
                catch
                {
                }
                if (lan != null)
                {
                    id = lan.id;
                }
            }
            return id;
        }
        #endregion
        #endregion

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnBrowser_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    edtFileName.Text = dlg.FileName;
                }
            }
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            // The file name is taken from the text box each time. The previous engine is replaced
            // by GetSentsFromBaseFile, and the language pair is re-read from the file-language
            // combos.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                FileName = edtFileName.Text;
                Sents = GetSentsFromBaseFile(FileName, -1, false);
                // Repaints before filling the list so the form is not left half-drawn while the
                // list view is rebuilt.
                this.Refresh();
                AddSentsToListView(Sents, lvSents, 100);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // Runs outside the try, so if reading throws, the count label keeps its previous
            // value.
            SetRecordLabel(Sents.Length);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Checks the Sents field, not the list view, so clearing the preview rows from the
            // context menu does not block an import.
            if (Sents.Length < 1)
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
            // The export direction must equal the pair used by the last preview. Preview 1→2 and
            // export 2→1 is rejected, and changing the file-language combos has no effect until
            // Preview is pressed again.
            if (SourceEngineSourceLan != SourceLan || SourceEngineTargetLan != TargetLan)
            {
                MessageBox.Show("语言方向不匹配！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Domain = GetSelectDomainId(cbxDomain);
            if (Domain > 0)
            {
                DialogResult dlgRst = MessageBox.Show("所有词条的专业都将被设置成指定专业！继续吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgRst != DialogResult.Yes) return;
            }
            // Re-reads every matching sentence with the stored condition rather than reusing the
            // list view rows, which hold at most 100.
            Sent[] sents = SourceEngine.GetSentsByCondition(SourceCondition);
            ImportSentsToDB(sents, DB, Domain);
        }

        private void frmBatchImportWordForDict_Load(object sender, EventArgs e)
        {
            edtFileName.Text = FileName;
            InitLanguageAndDomain();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.Refresh();
                // Uses the FileName field set by the caller. An empty or missing name yields no
                // sentences and a hidden count label.
                Sents = GetSentsFromBaseFile(FileName, -1, false);
                this.Refresh();
                AddSentsToListView(Sents, lvSents, 100);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            SetRecordLabel(Sents.Length);
        }

        private void rbtnOther_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void contextMenu1_Popup(object sender, EventArgs e)
        {
            // The clear item is enabled only when the list view has rows.
            pmiClearPreviewData.Enabled = lvSents.Items.Count > 0;
        }

        private void pmiClearPreviewData_Click(object sender, EventArgs e)
        {
            // Removes only the displayed rows. The Sents field and the open engine are kept.
            lvSents.Items.Clear();
        }
	}
}
