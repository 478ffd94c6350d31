/*
 * Reads a line-based text file into an array of Sent records and shows the first 100 in a list
 * view. The user then picks a source language, a target language, a domain and an optional
 * subdomain, and the records go to frmBatchImportProgress to be written to the database. The
 * caller must set DB, FileName, SourceLan and TargetLan before the form loads, because Load parses
 * FileName and fills the language boxes from those values. The Sents field is shared by preview,
 * OK and import: each preview replaces it, and OK validates and imports whatever it holds.
 * Finished, canceled and error callbacks from the progress form are all passed on through this
 * form's own ImportFinished event.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.OleDb;
using sdictengine;
using System.IO;

using model;
using mtengine;
using sentsengine;
using ndict;
using TransData;
using ndbengine;

namespace WelraNor.MemManager
{
    /// <summary>
    /// frmBatchImportForCyraren25 的摘要说明。
    /// </summary>
    public class frmBatchImportForCyraren25 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Parsed records from the most recent read of the file. Starts empty, so OK warns until a
        /// read finds at least one valid line.
        /// </summary>
        public Sent[] Sents = new Sent[0];
        /// <summary>
        /// Target database, set by the caller. InitLanguageAndDomain reads its SourceLanguage and
        /// TargetLanguage, so it must not be null when the form loads.
        /// </summary>
        public Database DB = null;
        public int SourceLan = 0;
        public int TargetLan = 0;
        /// <summary>
        /// Selected domain id. -1 means none; btnOk_Click rejects any id below 1.
        /// </summary>
        public int Domain = -1;      //专业
        public string FileName = ""; //cyraren2.5文件，其实是一个文本文件，不是数据库

        /// <summary>
        /// Raised after the progress dialog reports success, error or cancel, so subscribers cannot
        /// tell the outcome from this event alone.
        /// </summary>
        public event ImportHandle ImportFinished;

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ListView lvSents;
        private System.Windows.Forms.ColumnHeader colIndex;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colMeaning;
        private System.Windows.Forms.ColumnHeader colDomain;
        private GroupBox gbxDataView;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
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
        private ContextMenu contextMenu1;
        private MenuItem pmiClearPreviewData;
        private Label lblDoWithRecord;

        private GroupBox gbxFile;
        private Button btnBrowser;
        private TextBox edtFileName;
        private Label lblFileName;
        private TextBox edtSubDomain;
        private Label lblSubDomain;
        public frmBatchImportForCyraren25()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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
        #region 设计器写的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.gbxFile = new System.Windows.Forms.GroupBox();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.edtFileName = new System.Windows.Forms.TextBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblDoWithRecord = new System.Windows.Forms.Label();
            this.gbxExportAs = new System.Windows.Forms.GroupBox();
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.edtSubDomain = new System.Windows.Forms.TextBox();
            this.lblSubDomain = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.gbxFile.SuspendLayout();
            this.gbxExportAs.SuspendLayout();
            this.gbxDataView.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.gbxFile);
            this.pnlMain.Controls.Add(this.lblDoWithRecord);
            this.pnlMain.Controls.Add(this.gbxExportAs);
            this.pnlMain.Controls.Add(this.btnPreView);
            this.pnlMain.Controls.Add(this.lblRecord);
            this.pnlMain.Controls.Add(this.gbxDataView);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(538, 463);
            this.pnlMain.TabIndex = 4;
            // 
            // gbxFile
            // 
            this.gbxFile.Controls.Add(this.btnBrowser);
            this.gbxFile.Controls.Add(this.edtFileName);
            this.gbxFile.Controls.Add(this.lblFileName);
            this.gbxFile.Location = new System.Drawing.Point(21, 14);
            this.gbxFile.Name = "gbxFile";
            this.gbxFile.Size = new System.Drawing.Size(497, 71);
            this.gbxFile.TabIndex = 28;
            this.gbxFile.TabStop = false;
            this.gbxFile.Text = "文件";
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
            this.lblFileName.Location = new System.Drawing.Point(27, 30);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(42, 17);
            this.lblFileName.TabIndex = 22;
            this.lblFileName.Text = "库文件";
            this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(246, 61);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(234, 39);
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
            this.btnPreView.Click += new System.EventHandler(this.button1_Click);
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
            this.gbxDataView.Location = new System.Drawing.Point(20, 98);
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
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(72, 85);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.Size = new System.Drawing.Size(152, 21);
            this.edtSubDomain.TabIndex = 26;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(27, 86);
            this.lblSubDomain.Name = "lblSubDomain";
            this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
            this.lblSubDomain.TabIndex = 25;
            this.lblSubDomain.Text = "子专业";
            this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // frmBatchImportForCyraren25
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(538, 463);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatchImportForCyraren25";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "从Yaxin2.5文件导入";
            this.Load += new System.EventHandler(this.frmBatchImportForText_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxFile.ResumeLayout(false);
            this.gbxExportAs.ResumeLayout(false);
            this.gbxDataView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        //================================================
        
        #region Methods

      private int GetFileDefCodeIndex()
      {
        // Language ids of 2 or less on both sides give 0; anything else gives 1. Example:
        // SourceLan 2 and TargetLan 3 give 1.
        if(SourceLan <=2 && TargetLan <=2 )
        {
            return 0; //ansi
        }
        else
        {
          return 1; //unicode
        }
      }

      /// <summary>
      /// Separator between the source part and the translation part of each file line.
      /// </summary>
      private char GetSplitChar()
      {
        char ch='^';
        return ch;
      }

      /// <summary>
      /// Builds one Sent per usable line. A missing file gives an empty array, and an exception
      /// while reading ends the loop but keeps the records collected so far.
      /// </summary>
      private Sent[] GetSentsFromCyraren25File(string fileName)
      {
        Sent[] GetSentss = new Sent[0];
        if (!IsFileExists(fileName)) return GetSentss;
        System.Collections.ArrayList aList = new System.Collections.ArrayList();
        Sent sent = null;
        
        // The file is always opened with Encoding.Default, whatever the language pair is.
        System.Text.Encoding FileCode=System.Text.Encoding.Default;
        StreamReader myReader=null;
        char split = GetSplitChar();
        string line;
        try
        {
          myReader=new StreamReader(fileName,FileCode);
          int nLen=0; //当前行有数据就是非空行
          string enStr,cnStr;

          while ((line = myReader.ReadLine()) != null)
          {
            line = line.Trim();
            nLen = line.Length;
            if(nLen > 0 )
            {
                // The source text is the part before the first '^', with everything up to and
                // including its first space dropped. Example: "12 hello world^你好" gives source
                // "hello world" and meaning "你好". A line with no '^', or with no space before it,
                // gives an empty source and is skipped.
                enStr = Get1String(line, split).Trim();
                enStr = Get2String(enStr, ' ');
                    
                // The meaning is everything after the first '^', so any later '^' characters stay
                // in the translation.
                cnStr = Get2String(line, split).Trim();

                if (nLen > 0 && enStr.Length > 0 && cnStr.Length > 0)
                {
                    sent = new Sent();
                    sent.Source = enStr;
                    sent.Meaning = cnStr;
                    aList.Add(sent);
                } 
            } //>0
             
          } //while
        }
        catch
        {
        }
        finally
        {
          if (myReader != null)
          {
            myReader.Close();
          }
        }

        // Copies the untyped ArrayList into a typed array in file order.
        Sent[] rvSents = new Sent[aList.Count];
        for (int i = 0; i < aList.Count; i++)
        {
          rvSents[i] = (Sent)aList[i];
        }

        return rvSents;
      }


      /// <summary>
      /// Always clears the list first, then adds numbered rows tagged with their Sent. The break
      /// runs after the add, so at most top rows are shown: with top 100, rows for i 0 to 99. A top
      /// of 0 or less still shows the first row.
      /// </summary>
      public void AddSentsToListView(Sent[] sents, ListView lv, int top)
        {
            lv.Items.Clear();
            if (sents == null || lv == null) return;
      
            Sent sent = null;
            ListViewItem lvi = null;
            for (int i = 0; i < sents.Length; i++)
            {
                sent = sents[i];
                lvi = lv.Items.Add((i + 1).ToString());
                lvi.Tag = sent;
                lvi.SubItems.Add(sent.Source);
                lvi.SubItems.Add(sent.Meaning);
                lvi.SubItems.Add("");
                if (i >= top - 1) break;
            }
        }

        //=================================================
        private void SetRecordLabel(int count)
        {
            lblRecord.Text = "共有" + count.ToString() + "条记录";
            // The count label is hidden when the count is 0.
            lblRecord.Visible = (count > 0);
        }

        /// <summary>
        /// Reads the form's fields Sents, DB, SourceLan, TargetLan and Domain, not its parameters.
        /// ShowDialog blocks until the progress form closes, and the progress form's events call
        /// back into this form during that time; the form is disposed afterwards.
        /// </summary>
        private void ImportSentsToDB(Sent[] sents, Database  db, int domain)
        {
          frmBatchImportProgress frm = new frmBatchImportProgress();
          frm.SetSents(Sents);
          frm.SetDB(DB);
          frm.SourceLan = SourceLan;
          frm.TargetLan = TargetLan;
          frm.Domain = Domain;
          frm.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
          frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
          frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);

          frm.ShowDialog();
          frm.Dispose();
        }

        private void InitLanguageAndDomain()
        {
            Language[] lans = Global.Languages;
            Domain[] domains = Global.Domains;
            Language curLa = Global.GetLanguageById(SourceLan);
            Language curLb = Global.GetLanguageById(TargetLan);
            Domain curDomain = Global.GetDomainById(Domain);

            // When the database has no fixed source language, every language is offered. Otherwise
            // only the language whose id is the form's SourceLan is offered. If that id is
            // unknown, the lookup result makes AddLanguageToComboBox return early, and the box
            // stays empty.
            if (DB.SourceLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxSourceLan, true);
            }
            else
            {
                AddLanguageToComboBox(curLa, cbxSourceLan, true);
            }

            if (DB.TargetLanguage < 1)
            {
                AddLanguagesToComboBox(lans, cbxTargetLan, true);
            }
            else
            {
                AddLanguageToComboBox(curLb, cbxTargetLan, true);
            }

            // Nothing is preselected in any of the three boxes, so the Get*Id helpers return -1
            // until the user picks an item, even when a box holds just one entry.
            AddDomainsToCombox(domains, cbxDomain, true);

        }

        private void DoImportFinished(object sender, System.EventArgs e)
        {
          DoImportFinishedHandle();
          MessageBox.Show("导入完毕！", "提示信息",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void DoImportErrorHandle(object sender, System.EventArgs e)
        {
          DoImportFinishedHandle();
          MessageBox.Show("导入过程中发生错误！", "提示信息",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void DoImportCanceled(object sender, System.EventArgs e)
        {
          DoImportFinishedHandle();
        }

        /// <summary>
        /// Shared tail of all three progress callbacks. It does nothing when no one has subscribed.
        /// </summary>
        private void DoImportFinishedHandle()
        {
          if (ImportFinished != null)
          {
            ImportFinished(this, System.EventArgs.Empty);
          }
        }

        #endregion

        #region import comm methods
        /// <summary>
        /// Returns false for null, for an empty string, and when File.Exists throws.
        /// </summary>
        public bool IsFileExists(string fileName)
        {
            bool rv = false;
            if (fileName == null) return false;
            if (fileName.Length < 1) return false;
            try
            {
                rv = File.Exists(fileName);
            }
            catch
            {
                rv = false;
            }
            return rv;
        }

        public void SetFileCanWrite(string fileName)
        {
            if (!IsFileExists(fileName)) return;
            try
            {
                FileInfo fi = new FileInfo(fileName);
                FileAttributes defattr = fi.Attributes;
                // The ReadOnly flag is subtracted only after checking that it is set, so the
                // subtraction clears just that bit. Example: ReadOnly|Archive (1+32=33) becomes
                // Archive (32). Any failure is ignored.
                if ((defattr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    defattr -= (int)FileAttributes.ReadOnly;
                    File.SetAttributes(fileName, defattr);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns 0 for null, an empty name, a missing file or any exception, so these cases look
        /// the same as an empty file.
        /// </summary>
        public long GetFileSize(string fileName)
        {
            long rv = 0;
            if (fileName == null) return 0;
            if (fileName.Length < 1) return 0;
            try
            {
                FileInfo file = new FileInfo(fileName);
                if (!file.Exists) return 0;
                rv = file.Length;
            }
            catch
            {
                rv = 0;
            }
            return rv;
        }


        /// <summary>
        /// Text before the first separator. Example: "a^b^c" gives "a". With no separator, the
        /// result is "", not the whole value.
        /// </summary>
        public string Get1String(string value, char split)
        {
            string rv = value;

            if (value == null) return "";
            if (value.Length < 1) return "";
            int i = value.IndexOf(split);
            if (i < 0) return ""; //找不到分割符,没有第一个串
            rv = value.Substring(0, i);
            return rv;
        }

        /// <summary>
        /// Text after the first separator. Example: "a^b^c" gives "b^c". With no separator, the
        /// result is "".
        /// </summary>
        public string Get2String(string value, char split)
        {
            string rv = value;
            if (value == null) return "";
            if (value.Length < 1) return "";
            int i = value.IndexOf(split);
            if (i < 0) return ""; //找不到分割符,没有第二个串
            rv = value.Substring(i + 1);
            return rv;
        }


        /// <summary>
        /// Shows each item's name member. An empty array returns before the Clear call, so existing
        /// items stay even when bClear is true.
        /// </summary>
        public void AddDomainsToCombox(Domain[] domians, ComboBox cbx, bool bClear)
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
        /// Selects the first Domain whose id matches. If no id matches, the selection is left
        /// unchanged. The method returns early when it reaches a null item, or when the first item
        /// is not a Domain.
        /// </summary>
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
        /// Returns -1 for an empty box, for no selection, or when the selected item is not a
        /// Domain.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int rv = -1;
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
                    rv = domain.id;
                }
            }
            return rv;
        }

        /// <summary>
        /// Same rules as AddDomainsToCombox: nothing changes for a null or empty array.
        /// </summary>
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

        /// <summary>
        /// A null language returns before clearing, so the box keeps its previous items.
        /// </summary>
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

        /// <summary>
        /// Language version of SelectDomainItemById, with the same early return on a null or
        /// non-Language item.
        /// </summary>
        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                Language language = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        language = (Language)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    if (language == null) return;
                    if (language.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns -1 when nothing usable is selected, which btnOk_Click treats as an invalid
        /// language.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int rv = -1;
            if (cbx.Items.Count > 0)
            {
                Language language = null;
                try
                {
                    language = (Language)cbx.SelectedItem;
                }
                catch
                {
                }
                if (language != null)
                {
                    rv = language.id;
                }
            }
            return rv;
        }
        #endregion
        //================================================
        #region 事件

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
          // Wait cursor while the file is read; finally restores the cursor even if filling the
          // list throws.
          Cursor.Current = Cursors.WaitCursor;
          try
          {
            // Re-reads from the path currently in edtFileName.
            FileName = edtFileName.Text;
            Sents = GetSentsFromCyraren25File(FileName);
            // Repaints before the list is refilled, so the form is not left half-drawn during a
            // long load.
            this.Refresh();
            AddSentsToListView(Sents, lvSents, 100);
          }
          finally
          {
            Cursor.Current = Cursors.Default;
          }
            // The label shows the full record count, even though the list shows at most 100 rows.
            SetRecordLabel(Sents.Length);
        }

        /// <summary>
        /// Checks run in this order: records present, both language ids at least 1, domain id at
        /// least 1, then an optional subdomain. Each failure warns and returns without importing.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (Sents.Length < 1)
            {
                MessageBox.Show("没有数据可以导入！", "提示信息",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
          SourceLan = GetSelectLanId(cbxSourceLan);
          TargetLan = GetSelectLanId(cbxTargetLan);
          if (SourceLan < 1 || TargetLan < 1)
          {
            MessageBox.Show("必须正确指定语言方向！", "提示信息",
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }

          Domain = GetSelectDomainId(cbxDomain);
          if (Domain < 1) 
          {
            MessageBox.Show("必须指定一个专业！", "提示信息",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }

          string subDomain = this.edtSubDomain.Text.Trim();
          if(subDomain.Length >0)
          {
            // If the subdomain check fails, the import is abandoned silently here. When it passes,
            // every record in Sents is tagged with the subdomain before import.
            bool bRes = Share.CheckSubDomain(subDomain, true);
            if(!bRes) return;
            Share.SetSentsSubDomain(Sents, subDomain);
          }


            ImportSentsToDB(Sents, DB, Domain);
        }

        private void frmBatchImportForText_Load(object sender, System.EventArgs e)
        {

            // Shows the caller-supplied path, so the user can edit it and preview again with the
            // preview button.
            edtFileName.Text = FileName;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.Refresh();
                Sents = GetSentsFromCyraren25File(FileName);
                this.Refresh();
                AddSentsToListView(Sents, lvSents, 100);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            SetRecordLabel(Sents.Length);

            // Runs after parsing, so the file is read even if filling the combo boxes later fails
            // because DB was not set.
            InitLanguageAndDomain();
        }

        private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {
            // The clear item is enabled only when the list has rows.
            pmiClearPreviewData.Enabled = (lvSents.Items.Count > 0);
        }

        private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
        {
            // Clears only the displayed rows. Sents and the record label stay as they are, so OK
            // still imports every parsed record.
            lvSents.Items.Clear();
        }

        #endregion

        /// <summary>
        /// Same shape as EventHandler. It is the type of ImportFinished, for callers that need to
        /// be told when an import ends.
        /// </summary>
        public delegate void ImportHandle(object sender, System.EventArgs e);
        
    }
}
