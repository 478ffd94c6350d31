/*
 * Previews sentence pairs from the file named in FileName, then hands the whole file's pairs to a
 * progress dialog for import. On load it reads at most 100 pairs through Share into the list view,
 * sets the record label and fills the language and domain combo boxes. Start re-reads the whole
 * file, checks the chosen languages, domain and optional subdomain, and opens
 * frmBatchImportProgress modally. That dialog's finish, error and cancel events all come back
 * through DoImportFinishedHandle, which raises ImportFinished. FileName and DB must be set before
 * the form is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using model;

namespace WelraNor.MemManager
{
	public class frmBatchImportForTMX : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvSents;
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

		public delegate void ImportHandle(object sender, EventArgs e);

		/// <summary>
		/// Handlers are kept in the private importFinishedHandler delegate. The event fires on success, on error and
		/// on cancel alike, so subscribers cannot tell these outcomes apart.
		/// </summary>
		public event ImportHandle ImportFinished
		{
			add
			{
				importFinishedHandler += value;
			}
			remove
			{
				importFinishedHandler -= value;
			}
		}

        public frmBatchImportForTMX()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码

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

        #region 成员
        /// <summary>
        /// Replaced on every read: it holds at most 100 pairs after a preview and the full file
        /// after Start, which is what the progress dialog receives.
        /// </summary>
        public Sent[] Sents = new Sent[0];
        /// <summary>
        /// Must be set before the form loads, because InitLanguageAndDomain reads its
        /// SourceLanguage and TargetLanguage; a null here throws during Load.
        /// </summary>
        public Database DB = null;

        /// <summary>
        /// Overwritten on Start with the combo selection.
        /// </summary>
        public int SourceLan = 0;
        public int TargetLan = 0;
        public int Domain = -1;
        /// <summary>
        /// Every read uses this field; the file name text box is only filled from it and never read
        /// back.
        /// </summary>
        public string FileName = "";

        ImportHandle importFinishedHandler = null;
        #endregion

        #region 方法
        /// <summary>
        /// Returns 0 only when both language ids are at most 2; for example SourceLan 1 and
        /// TargetLan 3 gives 1.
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
		/// Rows are numbered from 1 and each row's Tag holds its Sent; the fourth column stays
		/// empty. The break after index top-1 caps the rows at top, so top 100 shows rows 1 to 100,
		/// while top 0 or less still shows one row.
		/// </summary>
		public void AddSentsToListView(Sent[] sents, ListView lv, int top)
		{
			lv.Items.Clear();
			if(sents == null || lv == null)return;
			
			Sent sent = null;
			ListViewItem item = null;
			for(int i = 0; i < sents.Length; i ++)
			{
				sent = sents[i];
				item = lv.Items.Add((i + 1).ToString());
				item.Tag = sent;
				item.SubItems.Add(sent.Source);
				item.SubItems.Add(sent.Meaning);
                item.SubItems.Add("");
				if(i >= top - 1)break;
			}
		}

		/// <summary>
		/// The label is visible only when the count is above zero, so a file with no record
		/// shows no count.
		/// </summary>
		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
            lblRecord.Visible = (count > 0);
		}

		/// <summary>
		/// Takes its data from the form's fields (Sents, DB, SourceLan, TargetLan, Domain) rather
		/// than from its parameters, so btnOk_Click sets those first. ShowDialog blocks until the
		/// progress dialog closes, and the callbacks below run as it reports.
		/// </summary>
		private void ImportSentsToDB(Sent[] sents, Database db, int domain)
		{
            frmBatchImportProgress frm = new frmBatchImportProgress();
            frm.SetSents(this.Sents);
            frm.SetDB(this.DB);
            frm.SourceLan = this.SourceLan;
            frm.TargetLan = this.TargetLan;
            frm.Domain = this.Domain;
            frm.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
            frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
            frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
            frm.ShowDialog();
            frm.Dispose();
        }

        /// <summary>
        /// When DB already has a language id of 1 or more, that combo holds only the language
        /// looked up from DB's SourceLanguage or TargetLanguage; otherwise it holds all languages.
        /// Nothing is selected afterwards, so the user must pick each entry before Start, or
        /// GetSelectLanId yields -1.
        /// </summary>
        private void InitLanguageAndDomain()
        {
            Language[] lans = Global.Languages;
            Domain[] doms = Global.Domains;

            Language sourceLan = Global.GetLanguageById(this.DB.SourceLanguage);
            Language targetLan = Global.GetLanguageById(this.DB.TargetLanguage);
            Domain dom = Global.GetDomainById(this.Domain);

            if (this.DB.SourceLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxSourceLan, true);
            }
            else
            {
                AddLanguageToComboBox(sourceLan, cbxSourceLan, true);
            }
          

            if (this.DB.TargetLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxTargetLan, true);
            }
            else
            {
                AddLanguageToComboBox(targetLan, cbxTargetLan, true);
            }

            AddDomainsToCombox(doms, cbxDomain, true);
        }

        /// <summary>
        /// Listeners are notified before the message box is shown.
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

        /// <summary>
        /// A cancel notifies listeners the same way but shows no message.
        /// </summary>
        private void DoImportCanceled(object sender, EventArgs e)
        {
            DoImportFinishedHandle();
        }

        private void DoImportFinishedHandle()
        {
            if (this.importFinishedHandler != null)
            {
                this.importFinishedHandler(this, EventArgs.Empty);
            }

            try
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// A null or empty name gives false, and any exception thrown by File.Exists is swallowed
        /// as false.
        /// </summary>
        public bool IsFileExists(string fileName)
        {
            bool blnRet = false;
            if (fileName == null)
                return false;
            if (fileName.Length < 1)
                return false;
            try
            {
                blnRet = File.Exists(fileName);
            }
            catch
            {
                blnRet = false;
            }
            return blnRet;
        }

        public void SetFileCanWrite(string fileName)
        {
            if (!this.IsFileExists(fileName))
                return;
            try
            {
                FileInfo file = new FileInfo(fileName);
                FileAttributes attributes = file.Attributes;
                if ((attributes & FileAttributes.ReadOnly) ==
                    FileAttributes.ReadOnly)//将只读属性去掉。
                {
                    // Subtracting ReadOnly clears just the read-only bit because the check above
                    // proved it set; for example ReadOnly|Archive (33) becomes Archive
                    // (32).
                    attributes -= FileAttributes.ReadOnly;
                    File.SetAttributes(fileName, attributes);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns 0 for a null, empty or missing name and on any error, so 0 does not tell those
        /// cases from an empty file.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            long longRet = 0;
            if (fileName == null)
                return 0;
            if (fileName.Length < 1)
                return 0;
            try
            {
                FileInfo file = new FileInfo(fileName);
                if (!file.Exists)
                    return 0;
                longRet = file.Length;
            }
            catch
            {
                longRet = 0;
            }
            return longRet;
        }

        /// <summary>
        /// Returns the text before the first separator, for example "en-US" with '-' gives "en";
        /// with no separator the result is "", not the whole value.
        /// </summary>
        public string Get1String(string value, char split)
        {
            string strRet = value;
            if (value == null)
                return "";
            if (value.Length < 1)
                return "";
            int index = value.IndexOf(split);
            if (index < 0)
                return "";
            strRet = value.Substring(0, index);
            return strRet;
        }

        /// <summary>
        /// Returns everything after the first separator, for example "a-b-c" with '-' gives "b-c";
        /// with no separator it returns "".
        /// </summary>
        public string Get2String(string value, char split)
        {
            string strRet = value;
            if (value == null)
                return "";
            if (value.Length < 1)
                return "";
            int index = value.IndexOf(split);
            if (index < 0)
                return "";
            strRet = value.Substring(index + 1);
            return strRet;
        }
        #endregion

        #region 事件
        /// <summary>
        /// An empty array returns early, so the existing items stay even when bClear is true.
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
        /// Selects the first Domain whose id matches; with no match the selection is left as it
        /// was.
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
                    {
                    }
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
        /// Gives -1 when the list is empty, nothing is selected or the selection is not a Domain;
        /// btnOk_Click treats anything below 1 as no domain.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int retId = -1;
            if (cbx.Items.Count > 0)
            {
                Domain dom = null;
                try
                {
                    dom = (Domain)cbx.SelectedItem;
                }
                catch
                {
                }
                if (dom != null)
                {
                    retId = dom.id;
                }
            }
            return retId;
        }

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
        /// Used when the database fixes a language, so the combo ends up offering exactly one
        /// choice; a null language leaves the combo untouched.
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
        /// Gives -1 when the list is empty or nothing is selected, which the Start check rejects.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int retId = -1;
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
                    retId = lan.id;
                }
            }
            return retId;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// theCount comes back from Share and drives the record label, while the list shows at most
		/// 100 rows. The finally restores the cursor if the read throws, but the label is then left
		/// unchanged.
		/// </summary>
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			int theCount = 0;
			try
			{
				Sents = Share.GetSentsFromTMXFile(FileName, 100, out theCount);
                this.Refresh();
				AddSentsToListView(Sents, lvSents, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			SetRecordLabel(theCount);
        }

		/// <summary>
		/// The whole file is read (limit -1 rather than the preview's 100) before any selection is
		/// checked, so a large file is read even when validation then fails.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			int theCount = 0;
			Sents = Share.GetSentsFromTMXFile(FileName, -1, out theCount);
			if(Sents.Length < 1)
			{
                MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
			}
            this.SourceLan = this.GetSelectLanId(this.cbxSourceLan);
            this.TargetLan = this.GetSelectLanId(this.cbxTargetLan);
            if ((this.SourceLan < 1) || (this.TargetLan < 1))
            {
                MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            this.Domain = this.GetSelectDomainId(this.cbxDomain);
            if (this.Domain < 1)
            {
                MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //子专业名过滤掉/\不合法字符
            string tempSubDomain = this.edtSubDomain.Text.Trim();
            // An empty subdomain leaves the pairs as read. If CheckSubDomain rejects the text,
            // Start stops here without showing anything of its own.
            if (tempSubDomain.Length > 0)
            {
                if (!Share.CheckSubDomain(tempSubDomain, true)) return;
                //重设Sents
                Share.SetSentsSubDomain(this.Sents, tempSubDomain);
            }
            // The dialog stays open after the import; only Cancel closes it.
            this.ImportSentsToDB(Sents, this.DB, this.Domain);
		}

		/// <summary>
		/// The Refresh calls repaint the dialog before the read, which may be slow. If the read
		/// throws, the exception leaves Load before InitLanguageAndDomain runs, so the combo boxes
		/// stay empty.
		/// </summary>
		private void frmBatchImportSentForCyraren_Load(object sender, System.EventArgs e)
		{
            this.edtFileName.Text = this.FileName;
            this.Refresh();

            Cursor.Current = Cursors.WaitCursor;
            int theCount = 0;
			try
			{
                this.Refresh();
				Sents = Share.GetSentsFromTMXFile(FileName, 100, out theCount);
                this.Refresh();
				AddSentsToListView(Sents, lvSents, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
            this.Refresh();
			SetRecordLabel(theCount);

            InitLanguageAndDomain();
        }
        #endregion
        
        /// <summary>
        /// The clear item is enabled only while the list has rows.
        /// </summary>
        private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			pmiClearPreviewData.Enabled = lvSents.Items.Count > 0;		
		}

		/// <summary>
		/// Clears only the visible rows; Sents and the record label are untouched, and Start still
		/// imports the whole file.
		/// </summary>
		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			lvSents.Items.Clear();
		}

        #region 事件
        private void gbxFileOptions_Enter(object sender, System.EventArgs e)
        {
        }

        #endregion
	}
}
