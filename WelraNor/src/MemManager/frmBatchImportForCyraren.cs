/*
 * Reads sentence pairs from the memory file named by the FileName field, shows up to the first 100
 * in a list view and, once the user picks languages and a domain, hands the whole set to a modal
 * progress dialog that writes it into DB. The caller must set DB and FileName before the form
 * loads, because the Load handler reads the file and reads DB's language settings to fill the
 * combo boxes. Preview and OK both read the file through GetSentsFromCyrarenBaseFile and store the
 * result in the shared Sents field. OK also overwrites SourceLan, TargetLan and Domain with the
 * user's choices before passing them on. Whether the progress dialog reports finishing, cancelling
 * or an error, subscribers to ImportFinished are raised.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace WelraNor.MemManager
{
	public class frmBatchImportForCyraren : System.Windows.Forms.Form
	{
        /// <summary>
        /// Signature of this form's ImportFinished event; the progress dialog exposes its own
        /// delegate of the same shape.
        /// </summary>
        public delegate void ImportHandle(object sender, System.EventArgs e);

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

		/// <summary>
		/// The designer code adds nothing to this container, so it stays null and Dispose checks
		/// for that.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Holds the pairs from the latest preview or OK; it starts as an empty array so Length
        /// checks never meet null.
        /// </summary>
        public model.Sent[] Sents = new model.Sent[0];
        /// <summary>
        /// Must be set before the form loads: the Load handler reads its SourceLanguage and
        /// TargetLanguage.
        /// </summary>
        public model.Database DB = null;
        /// <summary>
        /// On load, these ids choose the single language offered when DB fixes one; OK replaces
        /// them with the combo choices, or -1 when nothing is selected.
        /// </summary>
        public int SourceLan = 0;
        public int TargetLan = 0;
        /// <summary>
        /// -1 means no domain is chosen yet; OK rejects anything below 1.
        /// </summary>
        public int Domain = -1;
        /// <summary>
        /// Preview and OK read this path; editing the file-name text box does not change it.
        /// </summary>
        public string FileName = "";

        /// <summary>
        /// The explicit add/remove accessors keep this delegate private, so only
        /// DoImportFinishedHandle invokes it.
        /// </summary>
        private ImportHandle importFinishedHandler = null; //该事件仅用来触发完成该动作的执行
        public event ImportHandle ImportFinished //外部可以接收该事件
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

		public frmBatchImportForCyraren()
		{
			InitializeComponent();
		}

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
            this.edtSubDomain.Location = new System.Drawing.Point(71, 85);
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
            this.lblNote.Location = new System.Drawing.Point(249, 59);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(234, 46);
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
            this.lblTargetLan.Location = new System.Drawing.Point(250, 27);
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
            this.lblFileName.Location = new System.Drawing.Point(27, 31);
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
            this.Load += new System.EventHandler(this.frmBatchImportSentForCyraren_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxExportAs.ResumeLayout(false);
            this.gbxDataView.ResumeLayout(false);
            this.gbxFile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

	
        /// <summary>
        /// Gives 0 when both SourceLan and TargetLan are 2 or less, otherwise 1; for example,
        /// SourceLan 1 and TargetLan 3 gives 1. The defaults 0 and -1 also count as 2 or less.
        /// </summary>
        private int GetFileDefCodeIndex()
        {
            if (SourceLan <= 2 && TargetLan <= 2)
            {
                return 0;   //中英
            }
            else 
            {
                return 1;   //英中
            }
        }

        /// <summary>
        /// Never returns null: a blank name, a missing file, a record count below 1 or a null
        /// DataSet each give an empty array. top is passed straight to ReadToDataSet; preview
        /// passes 100 and OK passes -1.
        /// </summary>
        private model.Sent[] GetSentsFromCyrarenBaseFile(string fileName,int top)
        {
            if (!IsFileExists(fileName)) return new model.Sent[0];
            int n = CyrarenMemHelper.ReadRecordCount(fileName);
            if (n < 1) return new model.Sent[0];
            DataSet ds = CyrarenMemHelper.ReadToDataSet(fileName, top);
            if (ds == null) return new model.Sent[0];

            ArrayList a = new ArrayList();
            model.Sent S = null;
            string source, target;
            // The loop runs from 0 to n inclusive, driven by the file's record count rather than
            // the table's row count. A row index the table lacks throws, the catch turns it into
            // an empty string, and the pair is skipped. For example, with n = 500, if the table
            // holds 100 rows, indexes 100 to 500 all reach continue.
            for (int i = 0; i <= n; i++)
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
                // Pairs with an empty side are dropped, so the result can be shorter than n.
                if ( (source.Length < 1) || (target.Length < 1))
                {
                    continue;
                }
                S = new model.Sent();
                S.Source = source;
                S.Meaning = target;
                a.Add(S);
            }
            model.Sent[] ss = new model.Sent[a.Count];
            for (int i = 0; i < a.Count; i++)
            {
                ss[i] = (model.Sent)a[i];
            }
            return ss;
        }

        /// <summary>
        /// Clears the list, then adds one row per pair, numbered from 1, with the Sent in Tag and
        /// an empty fourth column. It stops once top rows are shown: with top = 100 and 250 pairs,
        /// rows 1 to 100 appear. The check comes after the add, so a top of 1 or less still shows
        /// the first row.
        /// </summary>
        public void AddSentsToListView(model.Sent[] sents, ListView lv, int top)
        {
            lv.Items.Clear();
            if (sents == null || lv == null) return;

            model.Sent S = null;
            ListViewItem lvItem = null;
            for (int i = 0; i < sents.Length; i++)
            {
                S = sents[i];
                lvItem = lv.Items.Add((i + 1).ToString());
                lvItem.Tag = S;

                lvItem.SubItems.Add(S.Source);
                lvItem.SubItems.Add(S.Meaning);
                lvItem.SubItems.Add("");
                if (i >= top - 1)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the file's full record count, not the number of pairs kept; the label is hidden
        /// for 0.
        /// </summary>
        private void SetRecordLabel(int count)
        {
            lblRecord.Text = "共有" + count.ToString() + "条记录";
            lblRecord.Visible = (count > 0);
        }

        /// <summary>
        /// Opens the progress dialog modally and gives it the form's Sents, DB, SourceLan,
        /// TargetLan and Domain fields, so those must already hold the OK choices. All three of its
        /// outcome events route to DoImportFinishedHandle, and ShowDialog blocks until that dialog
        /// closes.
        /// </summary>
        private void ImportSentsToDB(model.Sent[] sents, model.Database db, int domain)
        {
            frmBatchImportProgress frm = new frmBatchImportProgress();//该窗口有等待条，不用cursor.wait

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
        /// When DB has no language set (below 1), all global languages are offered. Otherwise only
        /// the language looked up from this form's SourceLan or TargetLan is offered. If that
        /// lookup gives null, the combo stays empty and OK reports no language direction. Nothing
        /// is preselected, so the user must pick each combo.
        /// </summary>
        private void InitLanguageAndDomain()
        {
            model.Language[] lans = Global.Languages;
            model.Domain[] domains = Global.Domains;
            model.Language lSource = Global.GetLanguageById(this.SourceLan);
            model.Language lTarget = Global.GetLanguageById(this.TargetLan);
            model.Domain D = Global.GetDomainById(this.Domain);

            if (DB.SourceLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxSourceLan, true);
            }
            else
            {
                AddLanguageToComboBox(lSource, cbxSourceLan, true);
            }

            if (DB.TargetLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxTargetLan, true);
            }
            else
            {
                AddLanguageToComboBox(lTarget, cbxTargetLan, true);
            }

            AddDomainsToCombox(domains, cbxDomain, true);
        }

        /// <summary>
        /// Raises ImportFinished first, so listeners run before the message box appears.
        /// </summary>
        private void DoImportFinished(object sender, System.EventArgs e)
        {    
            DoImportFinishedHandle();
            System.Windows.Forms.MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// An error also raises ImportFinished, so listeners cannot tell it from success through
        /// this event.
        /// </summary>
        private void DoImportErrorHandle(object sender, System.EventArgs e)
        {
            DoImportFinishedHandle();
            System.Windows.Forms.MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A cancel raises ImportFinished too, without showing a message.
        /// </summary>
        private void DoImportCanceled(object sender, System.EventArgs e)
        {
            DoImportFinishedHandle();
        }

        /// <summary>
        /// Passes this form as sender; the null check covers the case where nobody subscribed.
        /// </summary>
        private void DoImportFinishedHandle()
        {
            if (importFinishedHandler != null)
            {
                importFinishedHandler(this, System.EventArgs.Empty); 
            }
        }

        #region ====other

        /// <summary>
        /// Returns false for null, an empty string, a missing file, or any path that makes
        /// File.Exists throw.
        /// </summary>
        public bool IsFileExists(string fileName)
        {
            bool result = false;
            if (fileName == null) return false;
            if (fileName.Length < 1) return false;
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

        /// <summary>
        /// Clears only the ReadOnly flag and keeps the other attributes; a missing file or any
        /// failure is ignored silently.
        /// </summary>
        public void SetFileCanWrite(string fileName)
        {
            if (!IsFileExists(fileName)) return;
            try
            {
                FileInfo fi = new FileInfo(fileName);
                FileAttributes FA = fi.Attributes;
                if ((FA & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    FA = FA & ~FileAttributes.ReadOnly;
                    File.SetAttributes(fileName, FA);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the length in bytes, or 0 for null, empty, missing or failing paths, so 0 alone
        /// does not tell an empty file from a missing one.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            long result = 0;
            if (fileName == null) return 0;
            if (fileName.Length < 1) return 0;
            try
            {
                FileInfo fi = new FileInfo(fileName);
                if (!fi.Exists) return 0;
                result = fi.Length;
            }
            catch
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Returns the text before the first split character, or an empty string when value is
        /// null, empty or lacks it; for "a=b=c" with '=' the result is "a".
        /// </summary>
        public string Get1String(string value, char split)
        {
            string result = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            int i = value.IndexOf(split);
            if (i < 0) return "";
            result = value.Substring(0, i);
            return result;
        }

        /// <summary>
        /// Returns the text after the first split character, with the same empty cases; "a=b=c"
        /// gives "b=c", and "a=" gives an empty string.
        /// </summary>
        public string Get2String(string value, char split)
        {
            string result = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            int i = value.IndexOf(split);
            if (i < 0) return "";
            result = value.Substring(i + 1);
            return result;
        }


        /// <summary>
        /// A null or empty array returns before bClear is applied, so the old items stay in place.
        /// </summary>
        public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx, bool bClear)
        {
            if (domians == null || cbx == null) return;
            if (domians.Length < 1) return;
            cbx.DisplayMember = "name";
            if (bClear)
            {
                cbx.Items.Clear();
            }
            cbx.Items.AddRange(domians);
        }

        /// <summary>
        /// Selects the first item whose id matches; with no match, the selection stays as it was.
        /// If the first item is not a Domain, the method returns at once.
        /// </summary>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            if (cbx.Items.Count > 0)
            {
                model.Domain d = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try { d = (model.Domain)cbx.Items[i]; }
                    catch { }
                    if (d == null) return;
                    if (d.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when the combo is empty or has no selection.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int result = -1;
            if (cbx.Items.Count > 0)
            {
                model.Domain d = null;
                try { d = (model.Domain)cbx.SelectedItem; }
                catch { }
                if (d != null)
                {
                    result = d.id;
                }
            }
            return result;
        }


        /// <summary>
        /// Follows the same rules as AddDomainsToCombox: an empty array returns before clearing.
        /// </summary>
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

        /// <summary>
        /// A null lan returns before clearing, so bClear then has no effect.
        /// </summary>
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
        /// Works like SelectDomainItemById but for Language items, matching on id.
        /// </summary>
        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                model.Language L = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try { L = (model.Language)cbx.Items[i]; }
                    catch { }
                    if (L == null) return;
                    if (L.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 for an empty combo or no selection; btnOk treats anything below 1 as no
        /// language.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int result = -1;
            if (cbx.Items.Count > 0)
            {
                model.Language L = null;
                try { L = (model.Language)cbx.SelectedItem; }
                catch { }
                if (L != null)
                {
                    result = L.id;
                }
            }
            return result;
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Re-reads up to 100 pairs from FileName and replaces Sents, so a list cleared from the
        /// context menu is filled again. The record count is read from the file after the wait
        /// cursor is reset.
        /// </summary>
        private void btnPreview_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.Sents = GetSentsFromCyrarenBaseFile(this.FileName, 100);
                this.Refresh();
                AddSentsToListView(this.Sents, lvSents, 100);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            int n = CyrarenMemHelper.ReadRecordCount(this.FileName);
            SetRecordLabel(n);
        }

        /// <summary>
        /// Reads the whole file again rather than reusing the preview, then checks in order: data
        /// present, both languages at least 1, domain at least 1, then the optional subdomain. Each
        /// failed check shows a warning and returns, leaving the form open for another try.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            Sents = GetSentsFromCyrarenBaseFile(this.FileName, -1);
            if (Sents.Length < 1)
            {
                MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);			
                return;
            }
            // These fields are overwritten here because ImportSentsToDB passes them to the
            // progress dialog.
            this.SourceLan = GetSelectLanId(cbxSourceLan);
            this.TargetLan = GetSelectLanId(cbxTargetLan);

            if (this.SourceLan < 1 || this.TargetLan < 1)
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

            string sd = edtSubDomain.Text.Trim();
            if (sd.Length > 0)
            {
                // When CheckSubDomain returns false, the import stops here without a message from
                // this method.
                if (!Share.CheckSubDomain(sd, true))
                {
                    return;
                }
                // The subdomain is applied before import so every pair carries it; an empty box
                // leaves Sents unchanged.
                Share.SetSentsSubDomain(this.Sents, sd);
            }            

            ImportSentsToDB(this.Sents, this.DB, this.Domain);
        }
        #endregion ======
        
        /// <summary>
        /// Order matters here: the preview fills Sents, then the record label is set, then
        /// InitLanguageAndDomain reads DB, which throws if the caller left DB null. The Refresh
        /// calls repaint the form so it shows while the file is read under the wait cursor.
        /// </summary>
        private void frmBatchImportSentForCyraren_Load(object sender, System.EventArgs e)
        {
            edtFileName.Text = this.FileName;
            this.Refresh();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.Refresh();
                this.Sents = GetSentsFromCyrarenBaseFile(this.FileName, 100);
                this.Refresh();
                AddSentsToListView(this.Sents, lvSents, 100);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            this.Refresh();
            int n = CyrarenMemHelper.ReadRecordCount(this.FileName);
            SetRecordLabel(n);
            InitLanguageAndDomain();
        }

        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {
            // Clear is offered only when the list has rows.
            pmiClearPreviewData.Enabled = (lvSents.Items.Count > 0);
        }

        private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
        {
            // Clears only the displayed rows; Sents keeps its pairs, and OK re-reads the file in
            // any case.
            lvSents.Items.Clear();
        }

        private void gbxFileOptions_Enter(object sender, System.EventArgs e)
        {
        }




	}
}
