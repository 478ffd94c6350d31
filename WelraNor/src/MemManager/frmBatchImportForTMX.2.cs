/*
 * A modal Windows Forms dialog that imports translation sentence pairs from a TMX file into a
 * database. On load it reads up to 100 sentences with Share.GetSentsFromTMXFile for a preview,
 * lists them and shows the reported count. It then fills the language and domain combo boxes from
 * Global, limiting a language box to one entry when the database already fixes that language. The
 * caller must set FileName and DB before the form loads, because loading reads both. The start
 * button rereads the whole file, checks the chosen languages, domain and optional subdomain, and
 * passes everything to a progress dialog; whichever outcome that dialog reports, subscribers to
 * ImportFinished are then notified.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using model;


namespace WelraNor.MemManager
{
    //==========================================================
    // 说明：批量导入
    //==========================================================
    public class frmBatchImportForTMX : System.Windows.Forms.Form
    {
        private Panel pnlMain;
        private Button btnCancel;
        private Button btnOk;
        private ListView lvSents;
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
        private Container components = null;
        /// <summary>
        /// Holds the sentences read most recently: at most 100 after load or preview, the whole
        /// file after the start button. The import uses whatever this array holds at that point.
        /// </summary>
        public model.Sent[] Sents = new model.Sent[0];
        public model.Database DB = null;
        /// <summary>
        /// Read on load to pick the single language entry when the database fixes a language, and
        /// overwritten from the combo selections when the start button is clicked.
        /// </summary>
        public int SourceLan = 0;
        public int TargetLan = 0;
        public int Domain = -1;
        /// <summary>
        /// The path used by load, preview and start; edtFileName only displays it, and edits to
        /// that box are not read back.
        /// </summary>
        public string FileName = "";
        private GroupBox gbxFile;
        private Label lblFileName;
        private TextBox edtFileName;
        private Button btnBrowser;
        private TextBox edtSubDomain;
        private Label lblSubDomain;
		//
		// 事件声明.
		//
		public delegate void ImportHandle(object sender, EventArgs e);
        /// <summary>
        /// Backing delegate for ImportFinished; DoImportFinishedHandle invokes it.
        /// </summary>
        ImportHandle p = null;
        /// <summary>
        /// 导入完成事件.
        /// </summary>
        public event ImportHandle ImportFinished
        {
            add
            {
                // Locks on the form instance so that two threads subscribing at once cannot lose
                // one of the combined handlers.
                System.Threading.Monitor.Enter(this);

                p = p + value;

                System.Threading.Monitor.Exit(this);

            }
            remove
            {
                System.Threading.Monitor.Enter(this);

                p = p - value;

                System.Threading.Monitor.Exit(this);

            }
        }  
        public frmBatchImportForTMX()
        {
            //
            // Windows Form 设计器支持所必需的
            //
            InitializeComponent();

        }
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
        #region Windows Form 设计器生成的代码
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
            this.lvSents = new System.Windows.Forms.ListView();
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
            this.lblSubDomain.Location = new System.Drawing.Point(26, 86);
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
            this.lblNote.Size = new System.Drawing.Size(234, 48);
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
            this.lblTargetLan.Location = new System.Drawing.Point(249, 27);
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
            this.lblSourceLan.Location = new System.Drawing.Point(29, 27);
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
            this.lblDomain.Location = new System.Drawing.Point(40, 57);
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
            this.gbxDataView.Controls.Add(this.lvSents);
            this.gbxDataView.Location = new System.Drawing.Point(20, 93);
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
            this.btnBrowser.Visible = false;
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
            this.lblFileName.Location = new System.Drawing.Point(26, 31);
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
            // frmBatchImportForTMX
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(538, 463);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatchImportForTMX";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "从TMX文件导入";
            this.Load += new System.EventHandler(this.frmBatchImportSentForCyraren_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxExportAs.ResumeLayout(false);
            this.gbxDataView.ResumeLayout(false);
            this.gbxFile.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// Returns 0 when both language ids are at most 2, and 1 otherwise; for example SourceLan 1
        /// and TargetLan 3 give 1.
        /// </summary>
        private int GetFileDefCodeIndex()
        {
            if (SourceLan <= 2 && TargetLan <= 2 )
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// Clears the list first and then adds rows numbered from 1, each with source, meaning and
        /// an empty fourth column. It stops once `top` rows are added: with top 100 the loop breaks
        /// after i 99, giving 100 rows. With top 0 or less the break test already holds at i 0, so
        /// one row is still added.
        /// </summary>
        public void AddSentsToListView(model.Sent[] sents, ListView lv, int top)
        {
            lv.Items.Clear();

		    if (sents == null || lv == null) return ;

		    model.Sent xSent = null;
		    ListViewItem item = null;
		    for (int i = 0; i < sents.Length; i++)
		    {
			    xSent = sents[i];
			    item = lv.Items.Add((i + 1).ToString());
			    item.Tag = xSent;

			    item.SubItems.Add(xSent.Source);
			    item.SubItems.Add(xSent.Meaning);
                item.SubItems.Add("");

                if (i >= top - 1) break;
		    }
        }
        /// <summary>
        /// The count comes from the reader's out value, so it can be larger than the number of
        /// preview rows.
        /// </summary>
        private void SetRecordLabel(int count)
        {
            lblRecord.Text = "共有" + count.ToString() + "条记录";
            // The label is hidden for 0 records, though its text is still updated.
            lblRecord.Visible = count > 0;
        }
        /// <summary>
        /// Configures the progress dialog from the form's own fields and subscribes to its three
        /// outcome events. It blocks in ShowDialog until that dialog closes and then disposes it.
        /// </summary>
        private void ImportSentsToDB(model.Sent[] sents, model.Database db, int domain)
        {
            frmBatchImportProgress frm = new frmBatchImportProgress();

            frm.SetSents(this.Sents);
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
        /// A database language below 1 means no fixed language, so every language is offered.
        /// Otherwise only the entry looked up by the SourceLan or TargetLan field is added. If that
        /// lookup returns null, the box stays empty, GetSelectLanId gives -1, and the start button
        /// refuses. Nothing is preselected, so the user must pick each box.
        /// </summary>
        private void InitLanguageAndDomain()
        {
            model.Language[] lans = Global.Languages;
            model.Domain[] domains = Global.Domains;

            model.Language xLan1 = Global.GetLanguageById(SourceLan);
            model.Language xLan2 = Global.GetLanguageById(TargetLan);

            model.Domain xDomain = Global.GetDomainById(Domain);

            if (this.DB.SourceLanguage < 1)
            {
                AddLanguagesToComboBox(lans, this.cbxSourceLan, true);
            }
            else
            {
                AddLanguageToComboBox(xLan1, this.cbxSourceLan, true);
            }

            if (this.DB.TargetLanguage < 1)
            {
                AddLanguagesToComboBox(lans, this.cbxTargetLan, true);
            }
            else
            {
                AddLanguageToComboBox(xLan2, this.cbxTargetLan, true);
            }

            AddDomainsToCombox(domains, this.cbxDomain, true);
        }
        /// <summary>
        /// Each of the three outcome handlers goes through DoImportFinishedHandle, so subscribers
        /// hear about success, error and cancel alike. Only cancel shows no message box.
        /// </summary>
        private void DoImportFinished(object sender, EventArgs e)
        {
            DoImportFinishedHandle();
            MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
            if (p != null)
            {
                p(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gives false for null or empty names and for any exception from the file check.
        /// </summary>
        public bool IsFileExists(string fileName)
        {
            bool ret = false;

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
        /// <summary>
        /// The subtraction clears only the read-only bit, because the test above proves that bit is
        /// set. Errors are swallowed, so the file may stay read-only without any sign.
        /// </summary>
        public void SetFileCanWrite(string fileName)
        {
            if (!IsFileExists(fileName)) return;

            try
            {
                FileInfo xFileInfo = new FileInfo(fileName);

                FileAttributes xFileAttributes = xFileInfo.Attributes;
                if ((xFileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    xFileAttributes -= FileAttributes.ReadOnly;
                    File.SetAttributes(fileName, xFileAttributes);
                }
            }
            catch { }
        }
        /// <summary>
        /// Gives 0 for a null, empty or missing name and on any error, so 0 cannot be told apart
        /// from an empty file.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            long ret = 0;

            if (fileName == null) return 0;
            if (fileName.Length < 1) return 0;

            try
            {
                FileInfo info = new FileInfo(fileName);
                if (!info .Exists) return 0 ;
                ret = info.Length;
            }
            catch
            {
                ret = 0;
            }

            return ret;
        }
        /// <summary>
        /// Returns the text before the first separator, or "" when there is none: "en|zh" with '|'
        /// gives "en".
        /// </summary>
        public string Get1String(string value, char split)
        {
            string sResult = value;
		    if (value == null) return "";
		    if (value.Length < 1) return "";

		    int pos = value.IndexOf(split);
		    if ( pos < 0) return "";

		    sResult = value.Substring(0, pos);
		    return sResult;
        }
        /// <summary>
        /// Returns the text after the first separator only: "a|b|c" with '|' gives "b|c"; with no
        /// separator it gives "".
        /// </summary>
        public string Get2String(string value, char split)
        {
            string sResult = value;
		    if (value == null) return "";
		    if (value.Length < 1) return "";

		    int pos = value.IndexOf(split);
		    if ( pos < 0) return "";

		    sResult = value.Substring(pos + 1);

		    return sResult;
        }
        /// <summary>
        /// An empty array returns before clearing, so the old items stay even when bClear is true.
        /// Items display their name member.
        /// </summary>
        public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx, bool bClear)
        {
            if (domians == null ||  cbx == null) return;
            if (domians.Length < 1) return;

            cbx.DisplayMember = "name";

            if (bClear)
            {
                cbx.Items.Clear();
            }

            cbx.Items.AddRange(domians);
        }
        /// <summary>
        /// If the first item is not a Domain, the failed cast is swallowed and the method returns.
        /// A later non-Domain item keeps the previous item's value. When no id matches, the
        /// selection is left unchanged.
        /// </summary>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            if (cbx.Items.Count > 0)
            {
                model.Domain xDomain = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        xDomain = (model.Domain)cbx.Items[i];
                    }
                    catch { }
                    if (xDomain == null) return ;

                    if (xDomain.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Gives -1 for an empty box, for no selection, or for a selected item that is not a
        /// Domain.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int ret = -1;

            if (cbx.Items.Count > 0)
            {
                model.Domain xDomain = null;
                try
                {
                    xDomain = (model.Domain)cbx.SelectedItem;
                }
                catch { }

                if (xDomain != null)
                {
                    ret = xDomain.id;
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
        /// <summary>
        /// Works like SelectDomainItemById but matches Language ids.
        /// </summary>
        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                model.Language xLan = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        xLan = (model.Language)cbx.Items[i];
                    }
                    catch { }
                    if (xLan == null) return ;

                    if (xLan.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Gives -1 when the box is empty or nothing is selected, which is the state
        /// InitLanguageAndDomain leaves.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int ret = -1;

            if (cbx.Items.Count > 0)
            {
                model.Language xLan = null;
                try
                {
                    xLan = (model.Language)cbx.SelectedItem;
                }
                catch { }

                if (xLan != null)
                {
                    ret = xLan.id;
                }
            }

            return ret ;
        }
		/// <summary>
		/// Closes without raising ImportFinished.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
            Close();
		}
        /// <summary>
        /// The wait cursor is restored in finally even if reading throws; the record label is only
        /// updated when reading succeeds.
        /// </summary>
        private void btnPreview_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            int nSentCount = 0;
            try
            {
                this.Sents = Share.GetSentsFromTMXFile(this.FileName, 100, out nSentCount);

                this.Refresh();
                AddSentsToListView(this.Sents, this.lvSents, 100);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }

            SetRecordLabel(nSentCount);
        }
        /// <summary>
        /// Rereads the whole file with no limit (-1), then checks data, languages, domain and
        /// subdomain in that order. Each failed check returns and leaves the dialog open for
        /// another try.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            int count;
            this.Sents = Share.GetSentsFromTMXFile(this.FileName, -1, out count);

            if (this.Sents.Length < 1)
            {
                MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            this.SourceLan = GetSelectLanId(cbxSourceLan );
            this.TargetLan = GetSelectLanId(cbxTargetLan );

            // A box with no selection gives -1, so it fails here as well.
            if (this.SourceLan < 1 || this.TargetLan < 1)
            {
                MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            this.Domain = GetSelectDomainId(cbxDomain);
            if (this.Domain < 1)
            {
                MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string sSubDomain = this.edtSubDomain.Text.Trim();
            if (sSubDomain.Length > 0)
            {
                // When the subdomain check fails, this returns without a message box of its own.
                if (!Share.CheckSubDomain(sSubDomain, true)) return;
                // The subdomain is stamped onto the sentences before they are handed to the
                // progress dialog.
                Share.SetSentsSubDomain(this.Sents, sSubDomain);
            }

            ImportSentsToDB(this.Sents, this.DB, this.Domain);
        }
        private void frmBatchImportSentForCyraren_Load(object sender, EventArgs e)
        {
            this.edtFileName.Text = this.FileName;

            this.Refresh();

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            int count;
            try
            {
                this.Refresh();

                this.Sents = Share.GetSentsFromTMXFile(this.FileName, 100, out count);

                this.Refresh();

                this.AddSentsToListView(this.Sents, this.lvSents, 100);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }

            this.Refresh();

            // Reached only if reading did not throw, since count is then assigned.
            SetRecordLabel(count);
            
            // The combo boxes are filled only after the preview, so a read failure leaves them
            // empty.
            InitLanguageAndDomain();
        }
        private void contextMenu1_Popup(object sender, EventArgs e)
        {
            // Clearing is offered only while the list has rows.
            pmiClearPreviewData.Enabled = (this.lvSents.Items.Count > 0);
            
        }

        private void pmiClearPreviewData_Click(object sender, EventArgs e)
        {
            // Clears only the displayed rows; Sents and the record label keep their values, so the
            // start button still rereads and imports the file.
            this.lvSents.Items.Clear();
        }
        private void gbxFileOptions_Enter(object sender, EventArgs e)
        {
        }
    }
}
