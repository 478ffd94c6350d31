/*
 * Reads a source text file and a target text file line by line, each with its own chosen encoding,
 * and pairs the lines by position into Sent objects. The pairs are shown in a list view. There the
 * user can edit a pair, shift a whole column up to realign it, insert or remove rows, and clear
 * cells. At import the pairs are rebuilt from the list view and the language and domain choices
 * are checked. They are then handed to a modal progress form, whose finish, cancel and error
 * events all raise this form's ImportFinished. DB must be set before the form loads, and NowIndex
 * ties the edit boxes and menu handlers to one list row.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text;
using System.IO;

using CfgTool;
using model;
using MyCustomControl;
using FormEx;
using Document;


namespace WelraNor.MemManager
{
    /// <summary>
    /// frmBatchImportForAlignFile 的摘要说明。
    /// </summary>
    public class frmBatchImportForAlignFile : System.Windows.Forms.Form
    {
        /// <summary>
        /// Language id. When DB fixes a source language, InitLanguageAndDomain looks up its single
        /// combo entry from this value. btnOk_Click overwrites it with the combo selection before
        /// passing it to the progress form.
        /// </summary>
        public int SourceLan = 0;
        /// <summary>
        /// Target counterpart of SourceLan. It is read at load to fill the target combo when DB
        /// fixes a target language, and overwritten from cbxTargetLan at import.
        /// </summary>
        public int TargetLan = 0;
        /// <summary>
        /// Domain id. It starts at -1 and is set from cbxDomain in btnOk_Click. A value below 1
        /// stops the import with a message.
        /// </summary>
        public int Domain = -1;
        /// <summary>
        /// Row index shown in the edit boxes. -1 when no row is loaded.
        /// </summary>
        public int NowIndex = -1;

        /// <summary>
        /// Fills the form and holds the top panel (file choice), the middle panel (preview list)
        /// and the bottom panel (edit boxes and import options).
        /// </summary>
        private System.Windows.Forms.Panel pnlMain;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The current pair set. Preview replaces it with every pair read from the two files, and
        /// btnOk_Click replaces it again with the pairs rebuilt from the list view. It starts as an
        /// empty array so Length can be read before any preview.
        /// </summary>
        public Sent[] Sents = new Sent[0];
        /// <summary>
        /// Path used only by button1_Click, which reads it as one tab-separated two-column file.
        /// </summary>
        public string FileName = "";
        /// <summary>
        /// Target database. It must be assigned before Load, because InitLanguageAndDomain reads
        /// its SourceLanguage and TargetLanguage. It is handed to the progress form at import.
        /// </summary>
        public Database DB = null;

        /// <summary>
        /// Attached to lvSents. Its items act either on the selected row or on the row in NowIndex.
        /// </summary>
        private ContextMenu contextMenu1;

        private System.Windows.Forms.Panel pnlBottom;

        /// <summary>
        /// Same shape as EventHandler. It types the ImportFinished event raised by
        /// DoImportFinishedHandle.
        /// </summary>
        public delegate void ImportHandle(object sender, System.EventArgs e);

        /// <summary>
        /// 导入结束时触发的事件
        /// </summary>
        public event ImportHandle ImportFinished;

        private GroupBox gbxExportAs;
        private System.Windows.Forms.TextBox edtSubDomain;
        private System.Windows.Forms.Label lblSubDomain;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.ComboBox cbxTargetLan;
        private System.Windows.Forms.Label lblTargetLan;
        private System.Windows.Forms.ComboBox cbxSourceLan;
        private System.Windows.Forms.Label lblSourceLan;
        private System.Windows.Forms.ComboBox cbxDomain;
        private System.Windows.Forms.Label lblDomain;
        private Panel pnlTop;
        private GroupBox gbxFileOptions;
        private Label lblFileCode;
        private Panel pnlMid;
        private GroupBox gbxDataView;
        private ListView lvSents;
        private ColumnHeader colIndex;
        private ColumnHeader colName;
        private ColumnHeader colMeaning;
        private ColumnHeader colDomain;
        private Label lblSourceFile;
        private Button btnBrowserSource;
        private TextBox edtSourceFileName;
        private Label lblTargetFile;
        private Button btnBrowserTarget;
        private TextBox edtTargetFileName;
        private Label lblFileCode2;
        private ComboBox cbxFileCodeTarget;
        private ComboBox cbxFileCodeSource;
        private OpenFileDialog dlgFileSource;
        private OpenFileDialog dlgFileTarget;
        private TextBox edtSource;

        /// <summary>
        /// Starts the import through btnOk_Click.
        /// </summary>
        private MyXPButton.MyXPButton btnOk;
        /// <summary>
        /// Reads both files and refills the preview through btnPreView_Click.
        /// </summary>
        private MyXPButton.MyXPButton btnPreView;
        /// <summary>
        /// Writes the two edit boxes back into the row in NowIndex.
        /// </summary>
        private MyXPButton.MyXPButton btnModify;
        private MenuItem menuItem1;
        private MenuItem menuItem5;
        private TextBox edtTarget;
        private Label lblModify;
        private MenuItem pmiClearAll;
        private MenuItem menuItem7;
        private MenuItem pmiInsertRecord;
        private MenuItem pmiDeleteRecordCell;
        private System.Windows.Forms.MenuItem pmiDeleteSourceCell;
        private System.Windows.Forms.MenuItem pmiDeleteTargetCell;
        private MenuItem menuItem2;
        private MenuItem pmiCopySource;
        private MenuItem pmiCopyTarget;
        private MenuItem menuItem6;
        private MenuItem pmiDeleteSource;
        private MenuItem pmiDeleteTarget;

        /// <summary>
        /// Builds the controls only. The language and domain lists are filled later, in the Load
        /// handler.
        /// </summary>
        public frmBatchImportForAlignFile()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // true when called through Dispose rather than from the finalizer. Only then are
            // managed components released.
            if( disposing )
            {
                if (components != null) 
                {
                    // Releases designer components held in the container. It may be null when none
                    // were registered.
                    components.Dispose();
                }
            }
            // The base form disposes its child controls and window handle.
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
            this.pnlMid = new System.Windows.Forms.Panel();
            this.gbxDataView = new System.Windows.Forms.GroupBox();
            this.lvSents = new System.Windows.Forms.ListView();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colMeaning = new System.Windows.Forms.ColumnHeader();
            this.colDomain = new System.Windows.Forms.ColumnHeader();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.pmiDeleteRecordCell = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.pmiDeleteSourceCell = new System.Windows.Forms.MenuItem();
            this.pmiDeleteTargetCell = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.pmiInsertRecord = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.pmiDeleteSource = new System.Windows.Forms.MenuItem();
            this.pmiDeleteTarget = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.pmiCopySource = new System.Windows.Forms.MenuItem();
            this.pmiCopyTarget = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.pmiClearAll = new System.Windows.Forms.MenuItem();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnPreView = new MyXPButton.MyXPButton();
            this.gbxFileOptions = new System.Windows.Forms.GroupBox();
            this.cbxFileCodeTarget = new System.Windows.Forms.ComboBox();
            this.lblFileCode2 = new System.Windows.Forms.Label();
            this.lblTargetFile = new System.Windows.Forms.Label();
            this.btnBrowserTarget = new System.Windows.Forms.Button();
            this.edtTargetFileName = new System.Windows.Forms.TextBox();
            this.lblSourceFile = new System.Windows.Forms.Label();
            this.btnBrowserSource = new System.Windows.Forms.Button();
            this.edtSourceFileName = new System.Windows.Forms.TextBox();
            this.cbxFileCodeSource = new System.Windows.Forms.ComboBox();
            this.lblFileCode = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblModify = new System.Windows.Forms.Label();
            this.btnModify = new MyXPButton.MyXPButton();
            this.btnOk = new MyXPButton.MyXPButton();
            this.edtTarget = new System.Windows.Forms.TextBox();
            this.edtSource = new System.Windows.Forms.TextBox();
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
            this.dlgFileSource = new System.Windows.Forms.OpenFileDialog();
            this.dlgFileTarget = new System.Windows.Forms.OpenFileDialog();
            this.pnlMain.SuspendLayout();
            this.pnlMid.SuspendLayout();
            this.gbxDataView.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.gbxFileOptions.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.gbxExportAs.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlMid);
            this.pnlMain.Controls.Add(this.pnlTop);
            this.pnlMain.Controls.Add(this.pnlBottom);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(736, 550);
            this.pnlMain.TabIndex = 4;
            // 
            // pnlMid
            // 
            this.pnlMid.Controls.Add(this.gbxDataView);
            this.pnlMid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMid.Location = new System.Drawing.Point(0, 96);
            this.pnlMid.Name = "pnlMid";
            this.pnlMid.Size = new System.Drawing.Size(736, 302);
            this.pnlMid.TabIndex = 30;
            // 
            // gbxDataView
            // 
            this.gbxDataView.Controls.Add(this.lvSents);
            this.gbxDataView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxDataView.Location = new System.Drawing.Point(0, 0);
            this.gbxDataView.Name = "gbxDataView";
            this.gbxDataView.Size = new System.Drawing.Size(736, 302);
            this.gbxDataView.TabIndex = 33;
            this.gbxDataView.TabStop = false;
            this.gbxDataView.Text = "数据预览(共有0条记录)";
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
            this.lvSents.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvSents.FullRowSelect = true;
            this.lvSents.GridLines = true;
            this.lvSents.HideSelection = false;
            this.lvSents.Location = new System.Drawing.Point(3, 17);
            this.lvSents.MultiSelect = false;
            this.lvSents.Name = "lvSents";
            this.lvSents.Size = new System.Drawing.Size(730, 282);
            this.lvSents.TabIndex = 1;
            this.lvSents.View = System.Windows.Forms.View.Details;
            this.lvSents.SelectedIndexChanged += new System.EventHandler(this.lvSents_SelectedIndexChanged);
            // 
            // colIndex
            // 
            this.colIndex.Text = "序号";
            this.colIndex.Width = 41;
            // 
            // colName
            // 
            this.colName.Text = "源文";
            this.colName.Width = 299;
            // 
            // colMeaning
            // 
            this.colMeaning.Text = "译文";
            this.colMeaning.Width = 313;
            // 
            // colDomain
            // 
            this.colDomain.Text = "所在行号";
            this.colDomain.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDomain.Width = 70;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.pmiDeleteRecordCell,
            this.menuItem1,
            this.pmiDeleteSourceCell,
            this.pmiDeleteTargetCell,
            this.menuItem5,
            this.pmiInsertRecord,
            this.menuItem7,
            this.pmiDeleteSource,
            this.pmiDeleteTarget,
            this.menuItem6,
            this.pmiCopySource,
            this.pmiCopyTarget,
            this.menuItem2,
            this.pmiClearAll});
            this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
            // 
            // pmiDeleteRecordCell
            // 
            this.pmiDeleteRecordCell.Index = 0;
            this.pmiDeleteRecordCell.Text = "删除当前记录";
            this.pmiDeleteRecordCell.Click += new System.EventHandler(this.pmiDeleteRecord_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // pmiDeleteSourceCell
            // 
            this.pmiDeleteSourceCell.Index = 2;
            this.pmiDeleteSourceCell.Text = "删除当前记录源文单元格";
            this.pmiDeleteSourceCell.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // pmiDeleteTargetCell
            // 
            this.pmiDeleteTargetCell.Index = 3;
            this.pmiDeleteTargetCell.Text = "删除当前记录译文单元格";
            this.pmiDeleteTargetCell.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 4;
            this.menuItem5.Text = "-";
            // 
            // pmiInsertRecord
            // 
            this.pmiInsertRecord.Index = 5;
            this.pmiInsertRecord.Text = "插入新空记录";
            this.pmiInsertRecord.Click += new System.EventHandler(this.pmiInsertRecord_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 6;
            this.menuItem7.Text = "-";
            // 
            // pmiDeleteSource
            // 
            this.pmiDeleteSource.Index = 7;
            this.pmiDeleteSource.Text = "删除当前源文";
            this.pmiDeleteSource.Click += new System.EventHandler(this.pmiDeleteSource_Click);
            // 
            // pmiDeleteTarget
            // 
            this.pmiDeleteTarget.Index = 8;
            this.pmiDeleteTarget.Text = "删除删除译文";
            this.pmiDeleteTarget.Click += new System.EventHandler(this.pmiDeleteTarget_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 9;
            this.menuItem6.Text = "-";
            // 
            // pmiCopySource
            // 
            this.pmiCopySource.Index = 10;
            this.pmiCopySource.Text = "复制当前源文";
            this.pmiCopySource.Click += new System.EventHandler(this.pmiCopySource_Click);
            // 
            // pmiCopyTarget
            // 
            this.pmiCopyTarget.Index = 11;
            this.pmiCopyTarget.Text = "复制当前译文";
            this.pmiCopyTarget.Click += new System.EventHandler(this.pmiCopyTarget_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 12;
            this.menuItem2.Text = "-";
            // 
            // pmiClearAll
            // 
            this.pmiClearAll.Index = 13;
            this.pmiClearAll.Text = "清空全部记录";
            this.pmiClearAll.Click += new System.EventHandler(this.menuItem6_Click);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnPreView);
            this.pnlTop.Controls.Add(this.gbxFileOptions);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(736, 96);
            this.pnlTop.TabIndex = 0;
            // 
            // btnPreView
            // 
            this.btnPreView.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnPreView.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.btnPreView.BtnStyle = MyXPButton.emunType.XPStyle.Default;
            this.btnPreView.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPreView.Location = new System.Drawing.Point(655, 27);
            this.btnPreView.Name = "btnPreView";
            this.btnPreView.Size = new System.Drawing.Size(69, 48);
            this.btnPreView.TabIndex = 42;
            this.btnPreView.Text = "预览数据";
            this.btnPreView.Click += new System.EventHandler(this.btnPreView_Click);
            // 
            // gbxFileOptions
            // 
            this.gbxFileOptions.Controls.Add(this.cbxFileCodeTarget);
            this.gbxFileOptions.Controls.Add(this.lblFileCode2);
            this.gbxFileOptions.Controls.Add(this.lblTargetFile);
            this.gbxFileOptions.Controls.Add(this.btnBrowserTarget);
            this.gbxFileOptions.Controls.Add(this.edtTargetFileName);
            this.gbxFileOptions.Controls.Add(this.lblSourceFile);
            this.gbxFileOptions.Controls.Add(this.btnBrowserSource);
            this.gbxFileOptions.Controls.Add(this.edtSourceFileName);
            this.gbxFileOptions.Controls.Add(this.cbxFileCodeSource);
            this.gbxFileOptions.Controls.Add(this.lblFileCode);
            this.gbxFileOptions.Location = new System.Drawing.Point(10, 6);
            this.gbxFileOptions.Name = "gbxFileOptions";
            this.gbxFileOptions.Size = new System.Drawing.Size(638, 84);
            this.gbxFileOptions.TabIndex = 0;
            this.gbxFileOptions.TabStop = false;
            this.gbxFileOptions.Text = "选择对齐文件";
            // 
            // cbxFileCodeTarget
            // 
            this.cbxFileCodeTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFileCodeTarget.Items.AddRange(new object[] {
            "UTF-8",
            "Unicode",
            "ANSI"});
            this.cbxFileCodeTarget.Location = new System.Drawing.Point(545, 50);
            this.cbxFileCodeTarget.Name = "cbxFileCodeTarget";
            this.cbxFileCodeTarget.Size = new System.Drawing.Size(76, 20);
            this.cbxFileCodeTarget.TabIndex = 5;
            // 
            // lblFileCode2
            // 
            this.lblFileCode2.AutoSize = true;
            this.lblFileCode2.Location = new System.Drawing.Point(512, 53);
            this.lblFileCode2.Name = "lblFileCode2";
            this.lblFileCode2.Size = new System.Drawing.Size(29, 17);
            this.lblFileCode2.TabIndex = 57;
            this.lblFileCode2.Text = "编码";
            this.lblFileCode2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTargetFile
            // 
            this.lblTargetFile.AutoSize = true;
            this.lblTargetFile.Location = new System.Drawing.Point(23, 52);
            this.lblTargetFile.Name = "lblTargetFile";
            this.lblTargetFile.Size = new System.Drawing.Size(42, 17);
            this.lblTargetFile.TabIndex = 56;
            this.lblTargetFile.Text = "译文件";
            this.lblTargetFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnBrowserTarget
            // 
            this.btnBrowserTarget.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBrowserTarget.Location = new System.Drawing.Point(443, 48);
            this.btnBrowserTarget.Name = "btnBrowserTarget";
            this.btnBrowserTarget.Size = new System.Drawing.Size(48, 23);
            this.btnBrowserTarget.TabIndex = 4;
            this.btnBrowserTarget.Text = "浏览";
            this.btnBrowserTarget.Click += new System.EventHandler(this.btnBrowserTarget_Click);
            // 
            // edtTargetFileName
            // 
            this.edtTargetFileName.BackColor = System.Drawing.Color.White;
            this.edtTargetFileName.Location = new System.Drawing.Point(74, 48);
            this.edtTargetFileName.Name = "edtTargetFileName";
            this.edtTargetFileName.ReadOnly = true;
            this.edtTargetFileName.Size = new System.Drawing.Size(360, 21);
            this.edtTargetFileName.TabIndex = 3;
            this.edtTargetFileName.Text = "";
            // 
            // lblSourceFile
            // 
            this.lblSourceFile.AutoSize = true;
            this.lblSourceFile.Location = new System.Drawing.Point(23, 22);
            this.lblSourceFile.Name = "lblSourceFile";
            this.lblSourceFile.Size = new System.Drawing.Size(42, 17);
            this.lblSourceFile.TabIndex = 53;
            this.lblSourceFile.Text = "源文件";
            this.lblSourceFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnBrowserSource
            // 
            this.btnBrowserSource.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBrowserSource.Location = new System.Drawing.Point(443, 18);
            this.btnBrowserSource.Name = "btnBrowserSource";
            this.btnBrowserSource.Size = new System.Drawing.Size(48, 23);
            this.btnBrowserSource.TabIndex = 1;
            this.btnBrowserSource.Text = "浏览";
            this.btnBrowserSource.Click += new System.EventHandler(this.btnBrowserSource_Click);
            // 
            // edtSourceFileName
            // 
            this.edtSourceFileName.BackColor = System.Drawing.Color.White;
            this.edtSourceFileName.Location = new System.Drawing.Point(74, 19);
            this.edtSourceFileName.Name = "edtSourceFileName";
            this.edtSourceFileName.ReadOnly = true;
            this.edtSourceFileName.Size = new System.Drawing.Size(360, 21);
            this.edtSourceFileName.TabIndex = 0;
            this.edtSourceFileName.Text = "";
            // 
            // cbxFileCodeSource
            // 
            this.cbxFileCodeSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFileCodeSource.Items.AddRange(new object[] {
            "UTF-8",
            "Unicode",
            "ANSI"});
            this.cbxFileCodeSource.Location = new System.Drawing.Point(545, 20);
            this.cbxFileCodeSource.Name = "cbxFileCodeSource";
            this.cbxFileCodeSource.Size = new System.Drawing.Size(76, 20);
            this.cbxFileCodeSource.TabIndex = 2;
            this.cbxFileCodeSource.SelectedIndexChanged += new System.EventHandler(this.cbxFileCode_SelectedIndexChanged);
            // 
            // lblFileCode
            // 
            this.lblFileCode.AutoSize = true;
            this.lblFileCode.Location = new System.Drawing.Point(512, 25);
            this.lblFileCode.Name = "lblFileCode";
            this.lblFileCode.Size = new System.Drawing.Size(29, 17);
            this.lblFileCode.TabIndex = 22;
            this.lblFileCode.Text = "编码";
            this.lblFileCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblFileCode.Click += new System.EventHandler(this.lblFileCode_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.lblModify);
            this.pnlBottom.Controls.Add(this.btnModify);
            this.pnlBottom.Controls.Add(this.btnOk);
            this.pnlBottom.Controls.Add(this.edtTarget);
            this.pnlBottom.Controls.Add(this.edtSource);
            this.pnlBottom.Controls.Add(this.gbxExportAs);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 398);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(736, 152);
            this.pnlBottom.TabIndex = 28;
            // 
            // lblModify
            // 
            this.lblModify.AutoSize = true;
            this.lblModify.Location = new System.Drawing.Point(13, 13);
            this.lblModify.Name = "lblModify";
            this.lblModify.Size = new System.Drawing.Size(29, 17);
            this.lblModify.TabIndex = 43;
            this.lblModify.Text = "修改";
            this.lblModify.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnModify
            // 
            this.btnModify.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnModify.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.btnModify.BtnStyle = MyXPButton.emunType.XPStyle.Default;
            this.btnModify.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnModify.Location = new System.Drawing.Point(686, 13);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(40, 48);
            this.btnModify.TabIndex = 42;
            this.btnModify.Text = "确认修改";
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnOk
            // 
            this.btnOk.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnOk.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.btnOk.BtnStyle = MyXPButton.emunType.XPStyle.Default;
            this.btnOk.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOk.Location = new System.Drawing.Point(687, 86);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(40, 48);
            this.btnOk.TabIndex = 41;
            this.btnOk.Text = "开始导入";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // edtTarget
            // 
            this.edtTarget.Location = new System.Drawing.Point(350, 8);
            this.edtTarget.MaxLength = 3000;
            this.edtTarget.Multiline = true;
            this.edtTarget.Name = "edtTarget";
            this.edtTarget.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtTarget.Size = new System.Drawing.Size(330, 56);
            this.edtTarget.TabIndex = 39;
            this.edtTarget.Text = "";
            // 
            // edtSource
            // 
            this.edtSource.Location = new System.Drawing.Point(46, 8);
            this.edtSource.MaxLength = 2000;
            this.edtSource.Multiline = true;
            this.edtSource.Name = "edtSource";
            this.edtSource.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtSource.Size = new System.Drawing.Size(302, 56);
            this.edtSource.TabIndex = 38;
            this.edtSource.Text = "";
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
            this.gbxExportAs.Location = new System.Drawing.Point(16, 67);
            this.gbxExportAs.Name = "gbxExportAs";
            this.gbxExportAs.Size = new System.Drawing.Size(664, 79);
            this.gbxExportAs.TabIndex = 26;
            this.gbxExportAs.TabStop = false;
            this.gbxExportAs.Text = "导成为";
            // 
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(335, 51);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.Size = new System.Drawing.Size(175, 21);
            this.edtSubDomain.TabIndex = 26;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(287, 54);
            this.lblSubDomain.Name = "lblSubDomain";
            this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
            this.lblSubDomain.TabIndex = 25;
            this.lblSubDomain.Text = "子专业";
            this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(532, 27);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(97, 48);
            this.lblNote.TabIndex = 21;
            this.lblNote.Text = "提示：导入前请仔细检查对齐是否正确！";
            // 
            // cbxTargetLan
            // 
            this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLan.Location = new System.Drawing.Point(335, 20);
            this.cbxTargetLan.Name = "cbxTargetLan";
            this.cbxTargetLan.Size = new System.Drawing.Size(175, 20);
            this.cbxTargetLan.TabIndex = 3;
            // 
            // lblTargetLan
            // 
            this.lblTargetLan.AutoSize = true;
            this.lblTargetLan.Location = new System.Drawing.Point(275, 24);
            this.lblTargetLan.Name = "lblTargetLan";
            this.lblTargetLan.Size = new System.Drawing.Size(54, 17);
            this.lblTargetLan.TabIndex = 20;
            this.lblTargetLan.Text = "解释语言";
            this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxSourceLan
            // 
            this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLan.Location = new System.Drawing.Point(84, 20);
            this.cbxSourceLan.Name = "cbxSourceLan";
            this.cbxSourceLan.Size = new System.Drawing.Size(164, 20);
            this.cbxSourceLan.TabIndex = 2;
            // 
            // lblSourceLan
            // 
            this.lblSourceLan.AutoSize = true;
            this.lblSourceLan.Location = new System.Drawing.Point(38, 23);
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
            this.cbxDomain.Location = new System.Drawing.Point(83, 50);
            this.cbxDomain.Name = "cbxDomain";
            this.cbxDomain.Size = new System.Drawing.Size(165, 20);
            this.cbxDomain.TabIndex = 4;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(50, 52);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(29, 17);
            this.lblDomain.TabIndex = 14;
            this.lblDomain.Text = "专业";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dlgFileSource
            // 
            this.dlgFileSource.Filter = "Text文件(*.txt)|*.txt";
            // 
            // dlgFileTarget
            // 
            this.dlgFileTarget.Filter = "Text文件(*.txt)|*.txt";
            // 
            // frmBatchImportForAlignFile
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(736, 550);
            this.Controls.Add(this.pnlMain);
            this.Name = "frmBatchImportForAlignFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "从对齐文件导入";
            this.Load += new System.EventHandler(this.frmBatchImportForText_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMid.ResumeLayout(false);
            this.gbxDataView.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.gbxFileOptions.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.gbxExportAs.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region 从文本文件导入

        /// <summary>
        /// 得到截取字符类别
        /// </summary>
        private char GetSplitChar()
        {
            // Tab separates the two columns of a single-file import.
            char split = '\t';
            // Passed by button1_Click to GetSentsFromTextFile, where Get1String and Get2String
            // split on its first occurrence.
            return split;
        }

        /// <summary>
        /// 得到导入文件的默认编码格式，源语言和目标语言编号都不大于2时用UTF8编码，否则用Unicode编码
        /// </summary>
        /// <returns>文件编码类别</returns>
        private int GetFileDefCodeIndex()
        {
            // The result is an index into the encoding list, where 0 is UTF-8 and 1 is Unicode.
            if (SourceLan <= 2 && TargetLan <= 2)
            {
                // Both ids are 2 or less, for example SourceLan 1 and TargetLan 2, so the UTF-8
                // entry is chosen.
                return 0;
            }
            else
            {
                // Either id is above 2, for example SourceLan 3 and TargetLan 1, so the Unicode
                // entry is chosen.
                return 1;
            }
            
        }

        /// <summary>
        /// 从文本文件得到例句组,要求是文本格式只有两列
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fileCodeIndex">文件编码格式</param>
        /// <returns>例句组对象</returns>
        private model.Sent[] GetSentsFromTextFile(string fileName, int fileCodeIndex, char splitChar)
        {
            // A missing file gives an empty array, not null, so callers can read Length without a
            // check.
            if (!IsFileExists(fileName)) return new model.Sent[0];

            // Holds accepted pairs in file order until they are copied into a typed array.
            ArrayList arr = new ArrayList();
            model.Sent sen = null;

            // The index follows the combo order: 0 is UTF-8, 1 is Unicode (UTF-16 little-endian),
            // 2 is the system default code page. Any other value, including -1 for no selection,
            // stays UTF-8.
            Encoding fileCode = System.Text.Encoding.UTF8;
            if (fileCodeIndex == 0)
            {
                fileCode = System.Text.Encoding.UTF8;
            }
            else if (fileCodeIndex == 1)
            {
                fileCode = System.Text.Encoding.Unicode;
            }
            else if (fileCodeIndex == 2)
            {
                fileCode = System.Text.Encoding.Default;
            }
            // With this constructor, StreamReader also looks for a byte order mark, and a mark at
            // the start of the file overrides the chosen encoding. The constructor sits outside
            // the try, so an open failure reaches the caller.
            StreamReader sr = new StreamReader(fileName, fileCode);
            try
            {
                // The loop ends when ReadLine returns null at end of file.
                string str = null;
                string s1 = "";
                string s2 = "";

                int len = 0;
                while ((str = sr.ReadLine()) != null)
                {
                    // Trim also strips tabs, so a line "\tb" becomes "b". It then has no separator
                    // and is dropped.
                    str = str.Trim();
                    len = str.Length;
                    if (len > 0)
                    {
                        // Each line is split at its first separator. Lines without one, or with
                        // either side empty after trimming, are dropped. "a\tb\tc" gives "a" and
                        // "b\tc".
                        s1 = Get1String(str, splitChar).Trim();
                        s2 = Get2String(str, splitChar).Trim();
                        // Both halves must have text, so "a\t" and "\tb" style lines give no pair.
                        if (s1.Length > 0 && s2.Length > 0)
                        {
                            // Source takes the part before the separator and Meaning the part
                            // after it.
                            sen = new model.Sent();
                            sen.Source = s1;
                            sen.Meaning = s2;
                            arr.Add(sen);
                        }
                    }
                }

            }
            catch
            {
            }
            finally
            {
                // Runs after a swallowed read error too, so the file handle is released and the
                // pairs read before the error are still returned.
                if (sr != null)
                {
                    sr.Close();
                }
            }

            // Copies the untyped list into the return array. With no accepted lines the array has
            // length 0.
            model.Sent[] tempSents = new model.Sent[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
                tempSents[i] = (model.Sent)arr[i];
            }
            return tempSents;
        }

        /// <summary>
        /// 从文本文件得到文本内容，一行一个字符串
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="fileCodeIndex">文件编码格式</param>
        /// <returns>字符串数组</returns>
        private ArrayList GetTextArrayFromTextFile(string fileName, int fileCodeIndex)
        {
            // Created before the existence check, so a missing file returns an empty list rather
            // than null.
            ArrayList arr = new ArrayList();
            if (!IsFileExists(fileName)) return arr;


            // Same index rule as in GetSentsFromTextFile: 0 is UTF-8, 1 is Unicode, 2 is the
            // system default, and anything else is UTF-8.
            Encoding fileCode = System.Text.Encoding.UTF8;
            if (fileCodeIndex == 0)
            {
                fileCode = System.Text.Encoding.UTF8;
            }
            else if (fileCodeIndex == 1)
            {
                fileCode = System.Text.Encoding.Unicode;
            }
            else if (fileCodeIndex == 2)
            {
                fileCode = System.Text.Encoding.Default;
            }
            // The byte order mark detection described for GetSentsFromTextFile applies here as
            // well, per file.
            StreamReader sr = new StreamReader(fileName, fileCode);
            try
            {
                string str = null;

                // Every physical line is read, so the list has one entry per line of the file.
                while ((str = sr.ReadLine()) != null)
                {
                    // Blank lines are kept as empty strings rather than skipped, because line
                    // positions must stay equal in both files for the pairing by index to hold.
                    str = str.Trim();

                    // Entry i always holds line i + 1 of the file, blank or not.
                    arr.Add(str);
                }

            }
            catch
            {
            }
            finally
            {
                // A read error mid-file is swallowed above, so the list ends at the last line
                // read. This can make the two lists differ in length.
                if (sr != null)
                {
                    sr.Close();
                }
            }

            // Returned even when partial. GetSentsFromAlignArray pads the shorter side with empty
            // strings.
            return arr;
        }


        #endregion

        #region 从对齐文件导入

        /// <summary>
        /// 从源文和译文两个对齐文件得到例句组，两个文件按行对应
        /// </summary>
        /// <param name="fileNameSource">源文件名</param>
        /// <param name="fileCodeIndexSource">源文件编码格式</param>
        /// <param name="fileNameTarget">译文件名</param>
        /// <param name="fileCodeIndexTarget">译文件编码格式</param>
        /// <returns>例句组对象</returns>
        private model.Sent[] GetSentsFromAlignFile(string fileNameSource, int fileCodeIndexSource, string fileNameTarget, int fileCodeIndexTarget)
        {
            // Either file missing yields no pairs at all rather than a one-sided set.
            if (!IsFileExists(fileNameSource)) return new model.Sent[0];

            if (!IsFileExists(fileNameTarget)) return new model.Sent[0];

            // Each file is read on its own with its own encoding index, so the two files may use
            // different encodings.
            ArrayList sourceTextArray = GetTextArrayFromTextFile(fileNameSource, fileCodeIndexSource);
            ArrayList targetTextArray = GetTextArrayFromTextFile(fileNameTarget, fileCodeIndexTarget);

            // Pairs entry i of one list with entry i of the other, so a dropped or extra line in
            // one file shifts every later pair.
            return GetSentsFromAlignArray(sourceTextArray, targetTextArray);
        }

        /// <summary>
        /// 从文本行数组得到例句组
        /// </summary>
        private model.Sent[] GetSentsFromAlignArray(ArrayList sourceTextArray, ArrayList targetTextArray)
        {
           
            // A null list gives an empty array rather than treating the other list as one-sided.
            if (sourceTextArray == null || targetTextArray == null) return new model.Sent[0];

            ArrayList arr = new ArrayList();
            // The result has as many pairs as the longer file. An index past the shorter list
            // throws inside the try and leaves that side empty. With 5 source lines and 3 target
            // lines there are 5 pairs, and the last two have an empty Meaning.
            int maxCount = Math.Max(sourceTextArray.Count, targetTextArray.Count);
            string s1 = "";
            string s2 = "";

            model.Sent sen = null;
            // i runs over the longer list. For the shorter list, indices past its end fall into
            // the catch below.
            for (int i = 0; i < maxCount; i++)
            {
                s1 = "";
                try
                {
                    // An index past the end throws ArgumentOutOfRangeException, which is
                    // swallowed, and s1 stays "".
                    s1 = (string)sourceTextArray[i];
                }
                catch
                {
                }
                s2 = "";
                try
                {
                    // Same padding for the target side: past the end, s2 stays "".
                    s2 = (string)targetTextArray[i];
                }
                catch
                {
                }

                // A pair is made for every index, even when both sides are empty. Such pairs are
                // skipped only when AddSentsToListView displays them.
                sen = new model.Sent();
                sen.Source = s1;
                sen.Meaning = s2;
                arr.Add(sen);
            }
            // Length equals maxCount, one pair per line position.
            model.Sent[] tempSents = new model.Sent[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
                tempSents[i] = (model.Sent)arr[i];
            }
            return tempSents;
      
        }
        #endregion

        /// <summary>
        /// 从已经有的listView中得到Sents
        /// </summary>
        /// <param name="lv"></param>
        /// <returns></returns>
        private model.Sent[] GetSentsFromListView(ListView lv)
        {
            // A null list view gives an empty array.
            if (lv == null) return new model.Sent[0];

            // A count of 0 returns early. btnOk_Click then shows its "no data" message.
            int count = lv.Items.Count;
            if (count < 1) return new model.Sent[0];
            ArrayList arr = new ArrayList();
            string s1 = "";
            string s2 = "";

            model.Sent sen = null;
            ListViewItem lvi = null;
            // Rows are read in display order, which is also the import order.
            for (int i = 0; i < count; i++)
            {
                // Column 1 is the source text and column 2 the target text. Column 0 (display
                // index) and column 3 (original line) are not imported.
                lvi = lv.Items[i];
                s1 = "";
                try
                {
                    // A missing subitem gives an empty string rather than an error.
                    s1 = lvi.SubItems[1].Text;
                }
                catch
                {

                }
                s2 = "";
                try
                {
                    // A row without a third subitem gives an empty Meaning instead of failing.
                    s2 = lvi.SubItems[2].Text;
                }
                catch
                {

                }

                // Each row becomes one pair, including rows whose cells are both empty.
                sen = new model.Sent();
                sen.Source = s1;
                sen.Meaning = s2;
                arr.Add(sen);
            }
            // Copies into a typed array, one element per list row.
            model.Sent[] tempSents = new model.Sent[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
                tempSents[i] = (model.Sent)arr[i];
            }
            return tempSents;
        }

        #region 操作显示数据行

        /// <summary>
        /// 將给出的Sent对象显示到指定的listView上
        /// </summary>
        /// <param name="sents">Sent数组</param>
        /// <param name="lv">listView控件</param>
        /// <param name="top">前N行</param>
        public void AddSentsToListView(model.Sent[] sents, ListView lv, int top)
        {
            // The list is emptied first, so a call with null sents still leaves an empty preview.
            lv.Items.Clear();
            if (sents == null || lv == null) return;

            model.Sent sen = null;
            ListViewItem li = null;
            for (int i = 0; i < sents.Length; i++)
            {
                // Elements are read directly, so a null element would throw here.
                sen = sents[i];

                // A pair is shown only when at least one side has text, so aligned blank lines on
                // both sides drop out of the preview.
                if (sen.Source != "" || sen.Meaning != "")
                {
                    // The first column starts as the file position i + 1 and is replaced below by
                    // the row's own position.
                    li = lv.Items.Add((i + 1).ToString());
                    li.SubItems.Add(sen.Source);
                    li.SubItems.Add(sen.Meaning);
                    // The fourth column keeps the file position. For example, if position 1 is
                    // blank on both sides and position 2 holds ("a","b"), the row shows index 1
                    // and line number 2.
                    li.SubItems.Add((i + 1).ToString());

                    // Index is assigned once the item is added, so skipped blank pairs leave no
                    // gaps in the display numbering.
                    li.Text = (li.Index + 1).ToString();
                }
                // The limit counts file positions, not displayed rows. With top 100, the loop
                // stops after position 100 even if some earlier pairs were skipped.
                if (i >= top - 1)
                {
                    return;
                }

            }
        }

        /// <summary>
        /// 设置统计标签的字符串
        /// </summary>
        private void SetRecordLabel()
        {
            // Counts the rows now in the list, which may differ from Sents.Length after edits.
            int count = lvSents.Items.Count;
            SetRecordLabel(count);

        }

        /// <summary>
        /// 设置统计标签的字符串
        /// </summary>
        private void SetRecordLabel(int count)
        {
            // Writes the count into the preview group box caption.
            gbxDataView.Text = string.Format("数据预览(共有{0}条记录)", count);
        }

        /// <summary>
        /// 重新更改显示的序号
        /// </summary>
        private void FreshIndex(int startIndex)
        {
            // Row count at the time of the call. Callers run it after inserting or removing a row.
            int count = lvSents.Items.Count;

            // A start at or past the end leaves nothing to renumber.
            if (startIndex >= count) return;
            if (startIndex < 0) startIndex = 0;

            try
            {
                // Only the display index in the first column is rewritten. The original line
                // number in the fourth column keeps its value.
                for (int i = startIndex; i < count; i++)
                {
                    // With five rows and a start of 2, rows 3 to 5 get the numbers 3, 4 and 5.
                    lvSents.Items[i].Text = (i + 1).ToString();
                }
            }
            catch
            { 
            
            }
        }

        /// <summary>
        /// 删除所指定的记录的源文，后面记录的依次往前移动一格
        /// </summary>
        private void DeleteSource(int index)
        {
            // The count is read once. The shift below never changes the number of rows.
            int count = lvSents.Items.Count;

            if (index >= count) return;
            // A negative index is clamped to the first row.
            if (index < 0) index = 0;

            try
            {
                // Only the source column moves up one row. The target column stays put, which
                // realigns the pairs. Rows (A,x),(B,y),(C,z) with index 0 become
                // (B,x),(C,y),("",z), and the row count is unchanged.
                for (int i = index; i < count - 1; i++)
                {
                    // Row i takes the source of row i + 1, which moves everything below the index
                    // up one place.
                    lvSents.Items[i].SubItems[1].Text = lvSents.Items[i + 1].SubItems[1].Text ;
                }
                // 最后一行清空
                lvSents.Items[count - 1].SubItems[1].Text = "";
            }
            catch
            {
 
            }
        
        }

        /// <summary>
        /// 删除所指定的记录的译文，后面记录的依次往前移动一格
        /// </summary>
        private void DeleteTarget(int index)
        {
            // Same bounds handling as DeleteSource.
            int count = lvSents.Items.Count;

            if (index >= count) return;
            if (index < 0) index = 0;

            try
            {
                // Mirror of DeleteSource for the target column. The source column stays put and
                // the last row's target is emptied.
                for (int i = index; i < count - 1; i++)
                {
                    // Row i takes the target of row i + 1.
                    lvSents.Items[i].SubItems[2].Text = lvSents.Items[i + 1].SubItems[2].Text;
                }
                // 最后一行清空
                lvSents.Items[count - 1].SubItems[2].Text = "";
            }
            catch
            {

            }

        }
        #endregion

        #region 操作Sent数据
        /// <summary>
        /// 将有效的记录导入到数据库中
        /// </summary>
        /// <param name="sents">例句数组</param>
        /// <param name="db">数据对象</param>
        /// <param name="domain">专业</param>
        private void ImportSentsToDB(model.Sent[] sents, model.Database db, int domain)
        {
            // The progress form does the database writing. This form only configures it and
            // listens for its outcome.
            frmBatchImportProgress fm = new frmBatchImportProgress();
            // The fields Sents, DB and Domain are passed rather than the parameters. btnOk_Click
            // sets those fields to the same values just before calling.
            fm.SetSents(Sents);

            fm.SetDB(DB);
             

            // Copies the language and domain ids validated in btnOk_Click.
            fm.SourceLan = SourceLan;
            fm.TargetLan = TargetLan;
            fm.Domain = Domain;

            // Each of the three outcomes of the progress form is routed to a handler that raises
            // ImportFinished.
            fm.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
            fm.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
            fm.ErrorHandle += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);
            

            // Modal. Finish, cancel and error all reach DoImportFinishedHandle, so this form's
            // ImportFinished is raised in every outcome.
            fm.ShowDialog();
            // Disposed after the modal dialog closes, together with the handlers attached above.
            fm.Dispose();
        }

        #endregion

        /// <summary>
        /// 初始化导出语言的下拉菜单
        /// </summary>
        private void InitLanguageAndDomain()
        {
            // The full language and domain lists, used when nothing narrows the choice.
            model.Language[] lans = Global.Languages;
            model.Domain[] domains = Global.Domains;

            // Single languages looked up by the current field values. They are used only when DB
            // fixes a language.
            model.Language lanSource = Global.GetLanguageById(SourceLan);
            model.Language lanTarget = Global.GetLanguageById(TargetLan);

            model.Domain domain = Global.GetDomainById(Domain);

            // DB must be set before Load, since its languages are read here. A language below 1
            // means none is fixed, and all languages are offered. Otherwise only one entry is
            // offered, looked up from the SourceLan field, so that field must be set beforehand.
            if (DB.SourceLanguage < 1)
            {
                // Offers every language and clears the box first.
                AddLanguagesToComboBox(lans, this.cbxSourceLan, true);
            }
            else
            {
                // AddLanguageToComboBox returns without adding anything when the looked-up
                // language is null, so the box then has no entry to pick.
                AddLanguageToComboBox(lanSource, this.cbxSourceLan, true);
            }

            if (DB.TargetLanguage < 1)
            {
                AddLanguagesToComboBox(lans, this.cbxTargetLan, true);
            }
            else
            {
                // One fixed target language. The user must still select it, because SelectedIndex
                // is not set.
                AddLanguageToComboBox(lanTarget, this.cbxTargetLan, true);

            }

            // No entry is preselected in any of the three boxes, so the user must choose before
            // importing.
            AddDomainsToCombox(domains, this.cbxDomain, true);

        }


        #region 处理导入完毕的事件
        /// <summary>
        /// 处理导入完毕的事件
        /// </summary>
        /// <param name="sender">对象实例</param>
        /// <param name="e">事件参数</param>
        private void DoImportFinished(object sender, System.EventArgs e)
        {
            // Listeners are notified first, then the message box blocks until closed.
            DoImportFinishedHandle();
            System.Windows.Forms.MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 处理导入出错的事件
        /// </summary>
        /// <param name="sender">对象实例</param>
        /// <param name="e">事件参数</param>
        private void DoImportErrorHandle(object sender, System.EventArgs e)
        {
            // Listeners hear of the end even on error, before the error message is shown.
            DoImportFinishedHandle();

            System.Windows.Forms.MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }



        /// <summary>
        /// 处理导入取消的事件
        /// </summary>
        /// <param name="sender">对象实例</param>
        /// <param name="e">事件参数</param>
        private void DoImportCanceled(object sender, System.EventArgs e)
        {
            // No message on cancel, but listeners are still told the import ended.
            DoImportFinishedHandle();
        }

        /// <summary>
        /// 处理导入完毕的事件
        /// </summary>
        private void DoImportFinishedHandle()
        {
            // The null check avoids invoking an event with no subscribers.
            if (ImportFinished != null)
            {
                ImportFinished(this, EventArgs.Empty);
            }
        }
        #endregion

        #region 文件相关
        /// <summary>
        /// 判断是否存在指定的文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>是否存在的布尔值</returns>
        public bool IsFileExists(string fileName)
        {
            // The default for every early exit and for a failed check.
            bool isexists = false;
            // Null, empty and any exception from File.Exists all count as not existing.
            if (fileName == null) return false;
            if (fileName.Length < 1) return false;
            try
            {
                // File.Exists is false for directories and for paths it cannot access.
                isexists = System.IO.File.Exists(fileName);
            }
            catch
            {
                isexists = false;
            }
            return isexists;
        }

        /// <summary>
        ///设置给出的文件为可写文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        public void SetFileCanWrite(string fileName)
        {
            // A missing or unreadable path is skipped without error.
            if (!IsFileExists(fileName)) return;
            try
            {
                FileInfo fileInfo = new FileInfo(fileName);
                // Current attributes are read so the other flags can be written back unchanged.
                FileAttributes currFileAttributes = fileInfo.Attributes;
                //若是“只读”的时候，我们修改属性 
                if ((currFileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Only the read-only bit is cleared. All other attributes are written back
                    // unchanged.
                    currFileAttributes = currFileAttributes & ~FileAttributes.ReadOnly;

                    //修改文件属性为：非只读（-a）
                    System.IO.File.SetAttributes(fileName, currFileAttributes);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 得到文件的大小
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>文件大小</returns>
        public long GetFileSize(string fileName)
        {
            // Stays 0 for a null or empty name.
            long size = 0;
            if (fileName == null) return 0;
            if (fileName.Length < 1) return 0;
            try
            {
                FileInfo fileInfo = new FileInfo(fileName);
                // 0 is returned for a missing file, an error and an empty file alike.
                if (!fileInfo.Exists) return 0;
                // Length in bytes of the file on disk.
                size = fileInfo.Length;
            }
            catch
            {
                size = 0;
            }
            return size;
        }

        #endregion

        /// <summary>
        /// 得到以第一个混合分割符作为分离点的第一部分
        /// </summary>
        /// <param name="value">要处理的字符串</param>
        /// <param name="split">混合分割字符</param>
        /// <returns>指定的第一部分字符串</returns>
        public string Get1String(string value, char split)
        {
            // The initial value is replaced on every path, by "" or by a substring.
            string returnValue = value;
            if (value == null) return "";
            if (value.Length < 1) return "";

            // Only the first separator counts. For "a\tb\tc", pos is 1.
            int pos = value.IndexOf(split);
            // With no separator the result is empty, not the whole value.
            if (pos < 0) return "";

            // For "a\tb", pos is 1, so the result is "a". For "\tb" it is "".
            returnValue = value.Substring(0, pos);
            return returnValue;
        }

        /// <summary>
        /// 得到以第一个混合分割符作为分离点的第二部分
        /// </summary>
        /// <param name="value">要处理的字符串</param>
        /// <param name="split">混合分割字符</param>
        /// <returns>指定的第二部分字符串</returns>
        public string Get2String(string value, char split)
        {
            string returnValue = value;
            if (value == null) return "";
            if (value.Length < 1) return "";

            // Same first-separator search as in Get1String.
            int pos = value.IndexOf(split);
            // Everything after the first separator is returned, including any further separators.
            if (pos < 0) return "";

            // For "a\tb", the result is "b". For "a\t", pos + 1 equals the length, so the result
            // is "".
            returnValue = value.Substring(pos + 1);
            return returnValue;
        }

        #region 添加域内容
        /// <summary>
        /// 将给出的领域数组对象加入到指定的组合框中
        /// </summary>
        /// <param name="domians">添加的领域交景数组对象</param>
        /// <param name="cbx">控件实例</param>
        /// <param name="bClear">是否清空现有的项目</param>
        public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx, bool bClear)
        {
            if (domians == null) return;
            if (cbx == null) return;
            // A null or empty array leaves the box untouched, even when bClear is set.
            if (domians.Length < 1) return;

            // The combo box shows each item's name member instead of its ToString text.
            cbx.DisplayMember = "name";

            if (bClear)
            {
                // Clearing happens only after the array passes the checks above, so an empty array
                // keeps the old items.
                cbx.Items.Clear();
            }
            // The Domain objects themselves are stored, which lets GetSelectDomainId cast
            // SelectedItem back.
            cbx.Items.AddRange(domians);
        }

        /// <summary>
        /// 选择等于指定专业ID的专业项
        /// </summary>
        /// <param name="cbx">组合框控件</param>
        /// <param name="id">专业号</param>
        public void SelectDomainItemById(ComboBox cbx, int id)
        {
            // An empty box leaves the selection as it is.
            if (cbx.Items.Count > 0)
            {
                model.Domain dmi = null;

                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        // A failed cast is swallowed and leaves dmi as it was.
                        dmi = (model.Domain)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    // Stops at the first item that is not a Domain. With no match, the current
                    // selection stays.
                    if (dmi == null) return;

                    // The first match wins, and the loop then stops.
                    if (dmi.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 得到指定的组合框的选择项目的id
        /// </summary>
        /// <param name="cbx">组合框控件</param>
        /// <returns>专业号</returns>
        public int GetSelectDomainId(ComboBox cbx)
        {
            // -1 means the box is empty, nothing is selected, or the selection is not a Domain.
            int id = -1;
            // Without items there is no selection, and -1 is returned.
            if (cbx.Items.Count > 0)
            {
                model.Domain domain = null;
                try
                {
                    // SelectedItem is null when nothing is chosen, which leaves domain null and id
                    // at -1.
                    domain = (model.Domain)cbx.SelectedItem;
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

        #endregion

        #region 添加语言内容
        /// <summary>
        /// 将给出的语言数组对象加入到指定的组合框中
        /// </summary>
        /// <param name="lans">添加的语言数组对象</param>
        /// <param name="cbx">控件实例</param>
        /// <param name="bClear">是否清空现有的项目</param>
        public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx, bool bClear)
        {
            // Same guards and clearing rule as AddDomainsToCombox.
            if (lans == null) return;
            if (cbx == null) return;
            if (lans.Length < 1) return;

            cbx.DisplayMember = "name";

            if (bClear)
            {
                cbx.Items.Clear();
            }
            // Language objects are stored directly, so GetSelectLanId can cast SelectedItem back.
            cbx.Items.AddRange(lans);
        }

        /// <summary>
        /// 将给出的语言对象加入到指定的组合框中
        /// </summary>
        /// <param name="lan">添加的语言对象</param>
        /// <param name="cbx">控件实例</param>
        /// <param name="bClear">是否清空现有的项目</param>
        public void AddLanguageToComboBox(model.Language lan, ComboBox cbx, bool bClear)
        {
            // A null language leaves the box unchanged, without clearing it.
            if (lan == null) return;
            if (cbx == null) return;

            cbx.DisplayMember = "name";

            if (bClear)
            {
                cbx.Items.Clear();
            }
            // Adds a single entry without selecting it.
            cbx.Items.Add(lan);
        }

        /// <summary>
        /// 选择等于指定语言ID的语言项
        /// </summary>
        /// <param name="cbx">组合框控件</param>
        /// <param name="lanId">语言ID</param>
        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                model.Language lan = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        // A failed cast is swallowed and leaves lan as it was.
                        lan = (model.Language)cbx.Items[i];
                    }
                    catch
                    {
                    }
                    // Stops at the first item that is not a Language. With no match, the current
                    // selection stays.
                    if (lan == null) return;

                    // The first matching id becomes the selection.
                    if (lan.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 得到指定的组合框的选择项目的语言id
        /// </summary>
        /// <param name="cbx">组合框控件</param>
        /// <returns>语言ID</returns>
        public int GetSelectLanId(ComboBox cbx)
        {
            // -1 means the box is empty, nothing is selected, or the selection is not a Language.
            int id = -1;
            if (cbx.Items.Count > 0)
            {
                model.Language lan = null;
                try
                {
                    // A null SelectedItem leaves lan null, and -1 is returned.
                    lan = (model.Language)cbx.SelectedItem;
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

        #region 事件

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Closes the form without importing.
            this.Close();
        }

        /// <summary>
        /// 刷新预览区数据功能
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            // The wait cursor stays on while the file is read and the list is filled.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Reads FileName as tab-separated columns, with the source encoding combo's index.
                Sents = GetSentsFromTextFile(FileName,this.cbxFileCodeSource.SelectedIndex,GetSplitChar()); ;
                // Repaints before the list is filled.
                this.Refresh();
                // The preview is limited to the first 100 lines, while the label reports every
                // pair read.
                AddSentsToListView(Sents, lvSents, 100);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            // Reports Sents.Length, which counts pairs read, not rows shown.
            SetRecordLabel(Sents.Length);

        }


        /// <summary>
        /// Runs the whole import: rebuild the pairs from the list, check the languages, domain and
        /// sub-domain, then open the progress form.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // The pairs are rebuilt from the list view, so every shift, clear, insert and edit
            // made in the preview is what gets imported. Rows inserted empty are included.
            this.Sents = GetSentsFromListView(lvSents);
            // An empty list, either never previewed or cleared, stops here.
            if (Sents.Length < 1)
            {
                System.Windows.Forms.MessageBox.Show("没有数据可以导入！请先预览数据。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Both ids are read from the combo selections rather than kept from Load.
            this.SourceLan = GetSelectLanId(cbxSourceLan);
            this.TargetLan = GetSelectLanId(cbxTargetLan);

            // GetSelectLanId returns -1 when nothing is selected, and ids below 1 are treated as
            // invalid, so the user must pick both languages.
            if (this.SourceLan < 1 || this.TargetLan < 1)
            {
                System.Windows.Forms.MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // -1 when nothing is chosen, which the next check rejects.
            this.Domain = GetSelectDomainId(cbxDomain);

            if (this.Domain < 1)
            {
                System.Windows.Forms.MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The box allows at most 16 characters, and surrounding spaces are trimmed.
            string subDomain = this.edtSubDomain.Text.Trim();
            if (subDomain.Length > 0)
            {
                // A false result ends the click without importing. The true argument is passed as
                // given.
                if (!Share.CheckSubDomain(subDomain, true))
                {
                    return;
                }
                // The sub-domain is applied to the pairs only after CheckSubDomain accepts it. A
                // rejected value stops the import with nothing changed.
                Share.SetSentsSubDomain(this.Sents, subDomain);
            }

            // By this point Sents, SourceLan, TargetLan and Domain hold the checked values that
            // ImportSentsToDB forwards.
            ImportSentsToDB(Sents, this.DB, this.Domain);
        }

        /// <summary>
        /// Runs once when the form loads. It sets the default encodings, resets the count label and
        /// fills the language and domain combos.
        /// </summary>
        private void frmBatchImportForText_Load(object sender, System.EventArgs e)
        {
            // Index 2 is the third combo entry, "ANSI", which reads with Encoding.Default, the
            // system code page.
            this.cbxFileCodeSource.SelectedIndex = 2;
            this.cbxFileCodeTarget.SelectedIndex = 2;
            
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            try
            {
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            // No rows exist yet, so the caption shows zero records.
            SetRecordLabel(0);

            // Reads DB, so DB must already be assigned before the form is shown.
            InitLanguageAndDomain();

        }

        /// <summary>
        /// 弹出菜单前的准备
        /// </summary>
        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// 删除行记录
        /// </summary>
        private void pmiDeleteRecord_Click(object sender, System.EventArgs e)
        {
            // Every step sits inside the try, so any failure stops the handler without a message.
            // The label update after the try still runs.
            try
            {
                // Only the selected row is removed. MultiSelect is off, so at most one row is
                // selected.
                if (lvSents.SelectedItems.Count < 1) return;
                int index = lvSents.SelectedItems[0].Index;
                lvSents.SelectedItems[0].Remove();
                // Rows from the removed position down are renumbered. Removing row 3 of 5 makes
                // the old rows 4 and 5 into 3 and 4.
                FreshIndex(index);

                // After removal, the row that moved into the same position is selected. If the
                // last row was removed, the new last row is selected. When the list becomes empty,
                // NowIndex ends at -1, the edit boxes are cleared through SetModifyArea's catch,
                // and the selection line throws into the outer catch.
                if (index < lvSents.Items.Count)
                {
                    NowIndex = index;
                    SetModifyArea(NowIndex);
                }
                else
                {
                    NowIndex = index - 1;
                    SetModifyArea(NowIndex);
                }
                lvSents.Items[NowIndex].Selected = true;
            }
            catch
            { 
            
            }

            // The caption shows the number of remaining rows.
            SetRecordLabel();
        }
        #endregion

        private void cbxFileCode_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void lblFileCode_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Validates the two paths, reads both files, and replaces the preview with every pair that
        /// has text on at least one side.
        /// </summary>
        private void btnPreView_Click(object sender, EventArgs e)
        {
            // The list is about to be replaced, so the edit boxes and NowIndex are reset before
            // any validation.
            InitModifyArea();
            // 获得源文和译文文件
            string sourceFile = this.edtSourceFileName.Text.Trim();
            string targetFile = this.edtTargetFileName.Text.Trim();
            // Both paths are required, and each is filled only through its browse button.
            if (sourceFile.Length < 1 || targetFile.Length < 1)
            {
                System.Windows.Forms.MessageBox.Show("必须选择源文件和译文件！请选择。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The comparison ignores case but compares the path text only.
            if (sourceFile.ToLower() == targetFile.ToLower())
            {
                System.Windows.Forms.MessageBox.Show("源文件和译文件不能相同！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Checked here, so a missing file gets its own message instead of an empty preview.
            bool bok = System.IO.File.Exists(sourceFile);
            if (!bok)
            {
                System.Windows.Forms.MessageBox.Show("源文件不存在！请重新选择。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            bok = System.IO.File.Exists(targetFile);
            if (!bok)
            {
                System.Windows.Forms.MessageBox.Show("译文件不存在！请重新选择。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The cursor is reset in the finally block below, whether reading succeeds or fails.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // Reset first, so a failed read leaves an empty set rather than the previous file's
            // pairs.
            Sents = new Sent[0];
            try
            {
                // Repaints the form before the files are read.
                this.Refresh();
                // Each combo index selects its file's encoding as described in
                // GetSentsFromTextFile.
                Sents = GetSentsFromAlignFile(sourceFile, this.cbxFileCodeSource.SelectedIndex, targetFile,
                    this.cbxFileCodeTarget.SelectedIndex); 
                this.Refresh();
                // All pairs are shown here. The label counts displayed rows, which can be fewer
                // than Sents.Length because pairs blank on both sides are skipped.
                AddSentsToListView(Sents, lvSents, Sents.Length);
                SetRecordLabel(this.lvSents.Items.Count);
            }
            catch
            {
                // On failure the list is emptied and the count reset, so an empty preview never
                // sits beside an old count.
                this.lvSents.Items.Clear();
                SetRecordLabel(0);
                System.Windows.Forms.MessageBox.Show("读取文件时发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        private void btnBrowserSource_Click(object sender, EventArgs e)
        {
            // A cancelled dialog leaves the current path unchanged.
            if (this.dlgFileSource.ShowDialog() == DialogResult.OK)
            {
                this.edtSourceFileName.Text = this.dlgFileSource.FileName;
            }
        }

        private void btnBrowserTarget_Click(object sender, EventArgs e)
        {
            // The same for the target file.
            if (this.dlgFileTarget.ShowDialog() == DialogResult.OK)
            {
                this.edtTargetFileName.Text = this.dlgFileTarget.FileName;
            }
        }

        /// <summary>
        /// Handler for the "clear all records" menu item. It empties the list, the count and the
        /// edit area.
        /// </summary>
        private void menuItem6_Click(object sender, EventArgs e)
        {
            // Only the list is cleared. The Sents field is rebuilt from the list at import.
            this.lvSents.Items.Clear();
            SetRecordLabel(0);
            // No row is loaded, so the copy, delete and modify handlers do nothing until a row is
            // selected.
            NowIndex = -1;
            InitModifyArea();
        }

        /// <summary>
        /// Click handler of pmiDeleteSourceCell. It shifts the source column up from the selected
        /// row.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvSents.SelectedItems.Count < 1) return;
                int index = lvSents.SelectedItems[0].Index;
                // Row count stays the same. Only the source texts move up and the last row's
                // source becomes empty.
                DeleteSource(index);
                // The selected row now holds the next row's source, so the edit boxes are
                // reloaded.
                SetModifyArea(index);
            }
            catch
            {

            }

        }

        /// <summary>
        /// Click handler of pmiDeleteTargetCell. It shifts the target column up from the selected
        /// row.
        /// </summary>
        private void menuItem4_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvSents.SelectedItems.Count < 1) return;
                int index = lvSents.SelectedItems[0].Index;

                // Target texts move up one place from the selected row, and the last row's target
                // becomes empty.
                DeleteTarget(index);
                // Reloads the edit boxes, since the selected row now holds the next row's target.
                SetModifyArea(index);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps the edit boxes and NowIndex in step with the selected row.
        /// </summary>
        private void lvSents_SelectedIndexChanged(object sender, EventArgs e)
        {

            int index = -1;
            try
            {
                // SelectedIndexChanged also fires when the selection is cleared. SelectedItems is
                // then empty, index stays -1, and the edit boxes are cleared.
                index = lvSents.SelectedItems[0].Index;
                
            }
            catch
            {
            }

            // A real row loads its two cells. No selection clears the boxes.
            if (index > -1)
            {
                SetModifyArea(index);
                
            }
            else
            {
                InitModifyArea();
            }
            // NowIndex is the row loaded into the edit boxes. -1 means none, and the edit, copy
            // and clear handlers check it.
            NowIndex = index;
        }

        /// <summary>
        /// Empties both edit boxes and unlinks them from any row.
        /// </summary>
        private void InitModifyArea()
        {
            edtSource.Text = "";
            edtTarget.Text = "";

            NowIndex = -1;
            
        }

        /// <summary>
        /// Loads column 1 into the source box and column 2 into the target box.
        /// </summary>
        private void SetModifyArea(int nowIndex)
        {
            

            try
            {
                // An out-of-range index, including -1, clears both boxes through the catch.
                this.edtSource.Text = lvSents.Items[nowIndex].SubItems[1].Text;
                this.edtTarget.Text = lvSents.Items[nowIndex].SubItems[2].Text;

                
            }
            catch
            {
                this.edtSource.Text = "";
                this.edtTarget.Text = "";

            }

        }

        /// <summary>
        /// Commits the edit boxes into the row the boxes were loaded from.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            // No row loaded, so nothing is written.
            if (this.NowIndex < 0) return;
            // Both texts are trimmed before they are stored.
            string s = edtSource.Text.Trim();
            string t = edtTarget.Text.Trim();

            try
            {
                // Trimmed text is written back to the list row only. It reaches Sents when
                // btnOk_Click rebuilds them from the list.
                this.lvSents.Items[NowIndex].SubItems[1].Text = s;
                this.lvSents.Items[NowIndex].SubItems[2].Text = t;
            }
            catch
            {
                
            }

        
        }

        /// <summary>
        /// Inserts an empty row above the selection, or at position 0 in an empty list, and loads
        /// it for editing.
        /// </summary>
        private void pmiInsertRecord_Click(object sender, EventArgs e)
        {
            try
            {
                int index = 0;
                // On an empty list the row goes in at position 0 without needing a selection.
                // Otherwise a selected row is required, and the new row goes above it.
                if (lvSents.Items.Count > 0)
                {

                    if (lvSents.SelectedItems.Count < 1)
                    {
                        return;
                    }
                    index = lvSents.SelectedItems[0].Index;
                }
                // The text is the new row's display index and 0 is its image index. The row is
                // placed at index, pushing the old row down.
                ListViewItem n = lvSents.Items.Insert(index, (index + 1).ToString(), 0);
                if (n != null)
                {
                    // Three empty subitems are added so that indices 1 to 3 exist for the source,
                    // target and line-number columns that other handlers read and write.
                    n.SubItems.Add("");
                    n.SubItems.Add("");
                    n.SubItems.Add("");
                }

                // The new row becomes the edit target, and its empty cells clear both edit boxes.
                NowIndex = index;
                SetModifyArea(NowIndex);
                lvSents.Items[NowIndex].Selected = true;

                // Rows below the insertion point shift down one, so the display index is
                // renumbered from there.
                FreshIndex(index);

            }
            catch
            {

            }

            // The caption count includes the new empty row.
            SetRecordLabel();
        }

        /// <summary>
        /// Copies the source cell of the loaded row to the clipboard as Unicode text.
        /// </summary>
        private void pmiCopySource_Click(object sender, EventArgs e)
        {
            // No row loaded, so nothing is copied.
            if (NowIndex < 0) return;

            try
            {
                string s = lvSents.Items[NowIndex].SubItems[1].Text;

                // Clipboard.SetText throws for an empty string. Copying an empty cell is swallowed
                // and leaves the clipboard unchanged.
                Clipboard.SetText(s, TextDataFormat.UnicodeText);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Copies the target cell of the loaded row. An empty cell is handled as in
        /// pmiCopySource_Click.
        /// </summary>
        private void pmiCopyTarget_Click(object sender, EventArgs e)
        {
            if (NowIndex < 0) return;

            try
            {
                // Column 2 holds the target text.
                string s = lvSents.Items[NowIndex].SubItems[2].Text;

                Clipboard.SetText(s, TextDataFormat.UnicodeText);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Empties the source cell of the loaded row. The edit boxes keep their text until the row
        /// is reloaded.
        /// </summary>
        private void pmiDeleteSource_Click(object sender, EventArgs e)
        {
            if (NowIndex < 0) return;

            try
            {
                // Clears this one cell with no shifting, unlike the cell-deletion items that move
                // the column up.
                lvSents.Items[NowIndex].SubItems[1].Text = "";
            }
            catch
            {

            }
        }

        /// <summary>
        /// Empties the target cell of the loaded row in place, without shifting.
        /// </summary>
        private void pmiDeleteTarget_Click(object sender, EventArgs e)
        {
            // Needs a loaded row, as the other cell handlers do.
            if (NowIndex < 0) return;

            try
            {
                lvSents.Items[NowIndex].SubItems[2].Text = "";
            }
            catch
            {

            }
        }
    }
}
