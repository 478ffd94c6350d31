/*
 * Shows the documents stored at one position, built by joining ProPath and SubPath, in a list,
 * using the shared document engine. From this list the user can search, open, download, add, edit
 * notes, manage attachments, delete, and export to an Excel file. The first load is deferred: Load
 * enables a timer, and its first tick resets the search controls and fills the list. LoadDoc lists
 * every document at the position. LoadDoc2 sends the author filter with the query and applies the
 * name, date and uploader filters in memory. Each row's Tag carries its model.Document, and every
 * action reads it back from the one selected row before handing the work to a dialog form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WelraNor;
using Excel = Microsoft.Office.Interop.Excel;

namespace DocumentBusiness
{
	/// <summary>
	/// This form lists the documents stored at ProPath\SubPath. It opens, downloads, adds, deletes
	/// and exports them, and manages notes and attachments.
	/// </summary>
	public class frmFileBoxTankDoc : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The field initializer takes the engine from WelraNor.GlobalNetEngines when the form is
		/// built. Every document query and deletion in this form goes through this reference.
		/// </summary>
		private NetDocumentEngine.NetDocumentEngine netDocEngine = WelraNor.GlobalNetEngines.netDocEngine;
		public int ProjectId = -1;
		/// <summary>
		/// Passed on to the add dialog in btnAdd_Click. Permission and visibility checks read
		/// WelraNor.Global.UserName and Global.User instead of this field.
		/// </summary>
		public string UserName = "";
		private System.Windows.Forms.GroupBox gbxUser;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ImageList imglistlvUser;
		/// <summary>
		/// With its 10 ms interval, this timer fires the deferred first load shortly after the form
		/// has shown.
		/// </summary>
		private System.Windows.Forms.Timer timerLoad;
		/// <summary>
		/// The list is single-select, so SelectedItems[0] is the only selected row whenever any row
		/// is selected.
		/// </summary>
		private System.Windows.Forms.ListView lvList;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmiDown;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem pmiDelete;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem pmiAdd;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem pmiToOther;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem pmiRefresh;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel pnlFilter;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ColumnHeader colNo;
        private System.Windows.Forms.ColumnHeader colDocName;
        private System.Windows.Forms.ColumnHeader colAddDate;
        private System.Windows.Forms.ColumnHeader coladdUser;
        private System.Windows.Forms.ColumnHeader colDocSize;
        private System.Windows.Forms.ColumnHeader colRemark;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.GroupBox groupBoxFilter;
        private System.Windows.Forms.TextBox edtFileName;
        private System.Windows.Forms.Button btnCancelSearch;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Label lblFileName;
        /// <summary>
        /// The date range pickers affect a search only while this box is checked.
        /// </summary>
        private System.Windows.Forms.CheckBox chbxDateTime;
        private System.Windows.Forms.Label lblDateTimeTo;
        private System.Windows.Forms.DateTimePicker datetimeTo;
        private System.Windows.Forms.DateTimePicker datetimeFrom;
        private System.Windows.Forms.Panel pnlUser;
        /// <summary>
        /// The uploader filter holds model.User objects, with a blank entry of id -1 first.
        /// LoadDoc2 compares the chosen user's login name with docAddUser.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxUser;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnOpenB;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnAddB;
        private System.Windows.Forms.Button btnToExcel;
        /// <summary>
        /// OverwritePrompt is off, so choosing an existing .xls file gives no warning before the
        /// export saves over it.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog dlgFile;
        private System.Windows.Forms.MenuItem pmiModify;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem pmiAttachFile;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel7;
        /// <summary>
        /// The author filter is free text, and LoadDoc2 adds it to the engine query as a partial
        /// match. Load fills its drop-down with the known author names.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxUserName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnAddAttach;
        private System.Windows.Forms.Button btnModify;

		/// <summary>
		/// When true, users whose types is 0 see only the files they added. When false, as set
		/// here, every file is listed.
		/// </summary>
		private bool IsUserCanOnlySeeSelfFile = false;
		/// <summary>
		/// Only builds the controls. Nothing is queried until Load runs and the timer ticks.
		/// </summary>
		public frmFileBoxTankDoc()
		{
			InitializeComponent();
		}

		/// <summary>
		/// components owns the two image lists and the timer, so disposing it releases them with
		/// the form.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Connects both add buttons to btnAdd_Click. Connects the bottom download button through
		/// miDown_Click to pmiDown_Click. Connects the context menu items to the same actions as
		/// the top buttons.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFileBoxTankDoc));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.panel8 = new System.Windows.Forms.Panel();
			this.lblNote = new System.Windows.Forms.Label();
			this.panel9 = new System.Windows.Forms.Panel();
            this.btnAddB = new System.Windows.Forms.Button();
            this.btnOpenB = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbxUser = new System.Windows.Forms.GroupBox();
			this.lvList = new System.Windows.Forms.ListView();
			this.colNo = new System.Windows.Forms.ColumnHeader();
			this.colDocName = new System.Windows.Forms.ColumnHeader();
			this.colAddDate = new System.Windows.Forms.ColumnHeader();
			this.coladdUser = new System.Windows.Forms.ColumnHeader();
			this.colDocSize = new System.Windows.Forms.ColumnHeader();
			this.colRemark = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.pmiAdd = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.pmiModify = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.pmiAttachFile = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.pmiDown = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.pmiToOther = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.pmiDelete = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.pmiRefresh = new System.Windows.Forms.MenuItem();
			this.imglistlvUser = new System.Windows.Forms.ImageList(this.components);
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlFilter = new System.Windows.Forms.Panel();
			this.groupBoxFilter = new System.Windows.Forms.GroupBox();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnAddAttach = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.cbxUserName = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnToExcel = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.pnlUser = new System.Windows.Forms.Panel();
            this.cbxUser = new System.Windows.Forms.ComboBox();
            this.chbxDateTime = new System.Windows.Forms.CheckBox();
            this.lblDateTimeTo = new System.Windows.Forms.Label();
            this.datetimeTo = new System.Windows.Forms.DateTimePicker();
            this.datetimeFrom = new System.Windows.Forms.DateTimePicker();
            this.lblFileName = new System.Windows.Forms.Label();
            this.edtFileName = new System.Windows.Forms.TextBox();
            this.btnCancelSearch = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timerLoad = new System.Windows.Forms.Timer(this.components);
            this.dlgFile = new System.Windows.Forms.SaveFileDialog();
            this.pnlMain.SuspendLayout();
            this.gbxUser.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel9.SuspendLayout();
            this.pnlFilter.SuspendLayout();
            this.groupBoxFilter.SuspendLayout();
            this.panel7.SuspendLayout();
            this.pnlUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.gbxUser);
            this.pnlMain.Controls.Add(this.panel8);
            this.pnlMain.Controls.Add(this.pnlFilter);
            this.pnlMain.Controls.Add(this.panel6);
            this.pnlMain.Controls.Add(this.panel5);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(980, 683);
            this.pnlMain.TabIndex = 0;
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.lblNote);
            this.panel8.Controls.Add(this.panel9);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel8.Location = new System.Drawing.Point(16, 635);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(948, 48);
            this.panel8.TabIndex = 20;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(16, 17);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(161, 12);
            this.lblNote.TabIndex = 1;
            this.lblNote.Text = "所有用户都可以看到这些文件";
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.btnAddB);
            this.panel9.Controls.Add(this.btnOpenB);
            this.panel9.Controls.Add(this.btnDown);
            this.panel9.Controls.Add(this.btnDelete);
            this.panel9.Controls.Add(this.btnCancel);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel9.Location = new System.Drawing.Point(425, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(523, 48);
            this.panel9.TabIndex = 0;
            // 
            // btnAddB
            // 
            this.btnAddB.Location = new System.Drawing.Point(9, 12);
            this.btnAddB.Name = "btnAddB";
            this.btnAddB.Size = new System.Drawing.Size(80, 23);
            this.btnAddB.TabIndex = 24;
            this.btnAddB.Text = "增加";
            this.btnAddB.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnOpenB
            // 
            this.btnOpenB.Location = new System.Drawing.Point(114, 12);
            this.btnOpenB.Name = "btnOpenB";
            this.btnOpenB.Size = new System.Drawing.Size(77, 23);
            this.btnOpenB.TabIndex = 23;
            this.btnOpenB.Text = "打开";
            this.btnOpenB.Click += new System.EventHandler(this.btnOpenB_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(219, 12);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(77, 23);
            this.btnDown.TabIndex = 20;
            this.btnDown.Text = "下载";
            this.btnDown.Click += new System.EventHandler(this.miDown_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(322, 12);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(77, 23);
            this.btnDelete.TabIndex = 22;
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(428, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "关闭";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbxUser
            // 
            this.gbxUser.Controls.Add(this.lvList);
            this.gbxUser.Controls.Add(this.panel4);
            this.gbxUser.Controls.Add(this.panel3);
            this.gbxUser.Controls.Add(this.panel2);
            this.gbxUser.Controls.Add(this.panel1);
            this.gbxUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxUser.Location = new System.Drawing.Point(16, 90);
            this.gbxUser.Name = "gbxUser";
            this.gbxUser.Size = new System.Drawing.Size(948, 545);
            this.gbxUser.TabIndex = 21;
            this.gbxUser.TabStop = false;
            this.gbxUser.Text = "文件列表";
            // 
            // lvList
            // 
            this.lvList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNo,
            this.colDocName,
            this.colAddDate,
            this.coladdUser,
            this.colDocSize,
            this.colRemark,
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader2});
            this.lvList.ContextMenu = this.contextMenu1;
            this.lvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvList.FullRowSelect = true;
            this.lvList.GridLines = true;
            this.lvList.Location = new System.Drawing.Point(16, 25);
            this.lvList.MultiSelect = false;
            this.lvList.Name = "lvList";
            this.lvList.Size = new System.Drawing.Size(916, 509);
            this.lvList.SmallImageList = this.imglistlvUser;
            this.lvList.TabIndex = 12;
            this.lvList.UseCompatibleStateImageBehavior = false;
            this.lvList.View = System.Windows.Forms.View.Details;
            this.lvList.DoubleClick += new System.EventHandler(this.lvList_DoubleClick);
            this.lvList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvList_ColumnClick);
            // 
            // colNo
            // 
            this.colNo.Text = "序号";
            this.colNo.Width = 44;
            // 
            // colDocName
            // 
            this.colDocName.Text = "文件名";
            this.colDocName.Width = 157;
            // 
            // colAddDate
            // 
            this.colAddDate.Text = "日期";
            this.colAddDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colAddDate.Width = 147;
            // 
            // coladdUser
            // 
            this.coladdUser.Text = "增加者";
            this.coladdUser.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.coladdUser.Width = 75;
            // 
            // colDocSize
            // 
            this.colDocSize.Text = "文件大小";
            this.colDocSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colDocSize.Width = 70;
            // 
            // colRemark
            // 
            this.colRemark.Text = "说明";
            this.colRemark.Width = 133;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "作者";
            this.columnHeader1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "附件";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "备注";
            this.columnHeader2.Width = 120;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.pmiAdd,
            this.menuItem4,
            this.pmiModify,
            this.menuItem5,
            this.pmiAttachFile,
            this.menuItem7,
            this.pmiDown,
            this.menuItem2,
            this.pmiToOther,
            this.menuItem1,
            this.pmiDelete,
            this.menuItem3,
            this.pmiRefresh});
            // 
            // pmiAdd
            // 
            this.pmiAdd.Index = 0;
            this.pmiAdd.Text = "增加文件";
            this.pmiAdd.Click += new System.EventHandler(this.pmiAdd_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 1;
            this.menuItem4.Text = "-";
            // 
            // pmiModify
            // 
            this.pmiModify.Index = 2;
            this.pmiModify.Text = "修改备注";
            this.pmiModify.Click += new System.EventHandler(this.pmiModify_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 3;
            this.menuItem5.Text = "-";
            // 
            // pmiAttachFile
            // 
            this.pmiAttachFile.Index = 4;
            this.pmiAttachFile.Text = "稿件附件";
            this.pmiAttachFile.Click += new System.EventHandler(this.pmiAttachFile_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 5;
            this.menuItem7.Text = "-";
            // 
            // pmiDown
            // 
            this.pmiDown.Index = 6;
            this.pmiDown.Text = "下载文件";
            this.pmiDown.Click += new System.EventHandler(this.pmiDown_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 7;
            this.menuItem2.Text = "-";
            this.menuItem2.Visible = false;
            // 
            // pmiToOther
            // 
            this.pmiToOther.Index = 8;
            this.pmiToOther.Text = "转发文件";
            this.pmiToOther.Visible = false;
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 9;
            this.menuItem1.Text = "-";
            // 
            // pmiDelete
            // 
            this.pmiDelete.Index = 10;
            this.pmiDelete.Text = "删除文件";
            this.pmiDelete.Click += new System.EventHandler(this.pmiDelete_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 11;
            this.menuItem3.Text = "-";
            // 
            // pmiRefresh
            // 
            this.pmiRefresh.Index = 12;
            this.pmiRefresh.Text = "刷新";
            this.pmiRefresh.Click += new System.EventHandler(this.pmiRefresh_Click);
            // 
            // imglistlvUser
            // 
            this.imglistlvUser.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistlvUser.ImageStream")));
            this.imglistlvUser.TransparentColor = System.Drawing.Color.Transparent;
            this.imglistlvUser.Images.SetKeyName(0, "");
            this.imglistlvUser.Images.SetKeyName(1, "");
            this.imglistlvUser.Images.SetKeyName(2, "");
            this.imglistlvUser.Images.SetKeyName(3, "");
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(16, 534);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(916, 8);
            this.panel4.TabIndex = 11;
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(16, 17);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(916, 8);
            this.panel3.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(932, 17);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(13, 525);
            this.panel2.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(13, 525);
            this.panel1.TabIndex = 8;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.groupBoxFilter);
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Location = new System.Drawing.Point(16, 0);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(948, 90);
            this.pnlFilter.TabIndex = 19;
            // 
            // groupBoxFilter
            // 
            this.groupBoxFilter.Controls.Add(this.btnModify);
            this.groupBoxFilter.Controls.Add(this.btnAddAttach);
            this.groupBoxFilter.Controls.Add(this.label2);
            this.groupBoxFilter.Controls.Add(this.panel7);
            this.groupBoxFilter.Controls.Add(this.label1);
            this.groupBoxFilter.Controls.Add(this.btnToExcel);
            this.groupBoxFilter.Controls.Add(this.btnOpen);
            this.groupBoxFilter.Controls.Add(this.btnAdd);
            this.groupBoxFilter.Controls.Add(this.pnlUser);
            this.groupBoxFilter.Controls.Add(this.chbxDateTime);
            this.groupBoxFilter.Controls.Add(this.lblDateTimeTo);
            this.groupBoxFilter.Controls.Add(this.datetimeTo);
            this.groupBoxFilter.Controls.Add(this.datetimeFrom);
            this.groupBoxFilter.Controls.Add(this.lblFileName);
            this.groupBoxFilter.Controls.Add(this.edtFileName);
            this.groupBoxFilter.Controls.Add(this.btnCancelSearch);
            this.groupBoxFilter.Controls.Add(this.btnSearch);
            this.groupBoxFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxFilter.Location = new System.Drawing.Point(0, 0);
            this.groupBoxFilter.Name = "groupBoxFilter";
            this.groupBoxFilter.Size = new System.Drawing.Size(948, 90);
            this.groupBoxFilter.TabIndex = 0;
            this.groupBoxFilter.TabStop = false;
            this.groupBoxFilter.Text = "搜索";
            // 
            // btnModify
            // 
            this.btnModify.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnModify.Location = new System.Drawing.Point(731, 51);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(93, 28);
            this.btnModify.TabIndex = 35;
            this.btnModify.Text = "修改备注";
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnAddAttach
            // 
            this.btnAddAttach.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAddAttach.Location = new System.Drawing.Point(731, 17);
            this.btnAddAttach.Name = "btnAddAttach";
            this.btnAddAttach.Size = new System.Drawing.Size(93, 28);
            this.btnAddAttach.TabIndex = 34;
            this.btnAddAttach.Text = "稿件附件";
            this.btnAddAttach.Click += new System.EventHandler(this.btnAddAttach_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(356, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 12);
            this.label2.TabIndex = 33;
            this.label2.Text = "作 者";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.cbxUserName);
            this.panel7.Location = new System.Drawing.Point(400, 49);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(122, 30);
            this.panel7.TabIndex = 32;
            // 
            // cbxUserName
            // 
            this.cbxUserName.Items.AddRange(new object[] {
            ""});
            this.cbxUserName.Location = new System.Drawing.Point(4, 5);
            this.cbxUserName.Name = "cbxUserName";
            this.cbxUserName.Size = new System.Drawing.Size(110, 20);
            this.cbxUserName.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(353, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 31;
            this.label1.Text = "增加人";
            // 
            // btnToExcel
            // 
            this.btnToExcel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnToExcel.Location = new System.Drawing.Point(836, 17);
            this.btnToExcel.Name = "btnToExcel";
            this.btnToExcel.Size = new System.Drawing.Size(97, 62);
            this.btnToExcel.TabIndex = 30;
            this.btnToExcel.Text = "Excel导出";
            this.btnToExcel.Click += new System.EventHandler(this.btnToExcel_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOpen.Location = new System.Drawing.Point(628, 52);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(93, 27);
            this.btnOpen.TabIndex = 29;
            this.btnOpen.Text = "打开稿件";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnAdd.Location = new System.Drawing.Point(628, 16);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(93, 29);
            this.btnAdd.TabIndex = 28;
            this.btnAdd.Text = "增加稿件";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // pnlUser
            // 
            this.pnlUser.Controls.Add(this.cbxUser);
            this.pnlUser.Location = new System.Drawing.Point(400, 16);
            this.pnlUser.Name = "pnlUser";
            this.pnlUser.Size = new System.Drawing.Size(122, 30);
            this.pnlUser.TabIndex = 27;
            // 
            // cbxUser
            // 
            this.cbxUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxUser.Items.AddRange(new object[] {
            ""});
            this.cbxUser.Location = new System.Drawing.Point(4, 5);
            this.cbxUser.Name = "cbxUser";
            this.cbxUser.Size = new System.Drawing.Size(110, 20);
            this.cbxUser.TabIndex = 5;
            // 
            // chbxDateTime
            // 
            this.chbxDateTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chbxDateTime.Location = new System.Drawing.Point(16, 48);
            this.chbxDateTime.Name = "chbxDateTime";
            this.chbxDateTime.Size = new System.Drawing.Size(74, 24);
            this.chbxDateTime.TabIndex = 2;
            this.chbxDateTime.Text = "增加日期";
            // 
            // lblDateTimeTo
            // 
            this.lblDateTimeTo.AutoSize = true;
            this.lblDateTimeTo.Location = new System.Drawing.Point(213, 55);
            this.lblDateTimeTo.Name = "lblDateTimeTo";
            this.lblDateTimeTo.Size = new System.Drawing.Size(17, 12);
            this.lblDateTimeTo.TabIndex = 19;
            this.lblDateTimeTo.Text = "至";
            // 
            // datetimeTo
            // 
            this.datetimeTo.Location = new System.Drawing.Point(233, 51);
            this.datetimeTo.Name = "datetimeTo";
            this.datetimeTo.Size = new System.Drawing.Size(111, 21);
            this.datetimeTo.TabIndex = 4;
            // 
            // datetimeFrom
            // 
            this.datetimeFrom.Location = new System.Drawing.Point(94, 51);
            this.datetimeFrom.Name = "datetimeFrom";
            this.datetimeFrom.Size = new System.Drawing.Size(113, 21);
            this.datetimeFrom.TabIndex = 3;
            this.datetimeFrom.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(21, 25);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(65, 12);
            this.lblFileName.TabIndex = 3;
            this.lblFileName.Text = "文件名包含";
            // 
            // edtFileName
            // 
            this.edtFileName.Location = new System.Drawing.Point(93, 21);
            this.edtFileName.Name = "edtFileName";
            this.edtFileName.Size = new System.Drawing.Size(251, 21);
            this.edtFileName.TabIndex = 1;
            // 
            // btnCancelSearch
            // 
            this.btnCancelSearch.Location = new System.Drawing.Point(528, 55);
            this.btnCancelSearch.Name = "btnCancelSearch";
            this.btnCancelSearch.Size = new System.Drawing.Size(75, 22);
            this.btnCancelSearch.TabIndex = 10;
            this.btnCancelSearch.Text = "取消搜索";
            this.btnCancelSearch.UseVisualStyleBackColor = true;
            this.btnCancelSearch.Click += new System.EventHandler(this.btnCancelSearch_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(528, 19);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 22);
            this.btnSearch.TabIndex = 9;
            this.btnSearch.Text = "搜索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(964, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(16, 683);
            this.panel6.TabIndex = 18;
            // 
            // panel5
            // 
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(16, 683);
            this.panel5.TabIndex = 17;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            // 
            // timerLoad
            // 
            this.timerLoad.Interval = 10;
            this.timerLoad.Tick += new System.EventHandler(this.timerLoad_Tick);
            // 
            // dlgFile
            // 
            this.dlgFile.FileName = "【国外坦克】稿件";
            this.dlgFile.OverwritePrompt = false;
            // 
            // frmFileBoxTankDoc
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(980, 683);
            this.Controls.Add(this.pnlMain);
            this.Name = "frmFileBoxTankDoc";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "【国外坦克】稿件";
            this.Load += new System.EventHandler(this.frmOnlineUser_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxUser.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.pnlFilter.ResumeLayout(false);
            this.groupBoxFilter.ResumeLayout(false);
            this.groupBoxFilter.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.pnlUser.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region 窗口配置显示，数据加载
        /// <summary>
        /// ProPath and SubPath are joined into the document position. With the defaults this gives
        /// files\project\ with a trailing backslash.
        /// </summary>
        public string ProPath = "files\\project";
		
        /// <summary>
        /// Read each time the list is loaded, searched or added to, so it must be set before the
        /// form loads for the first load to use it.
        /// </summary>
        public string SubPath = "";
		
		/// <summary>
		/// Closes the form with a Cancel result, the same as btnCancel_Click.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			this.Close();
		}

		private void frmOnlineUser_Load(object sender, System.EventArgs e)
		{
			// The sorter is installed before any rows exist, so column clicks can reorder the list
			// once it is filled.
			lvList.ListViewItemSorter = new Sorter.ListViewColumnSorter();
            // Loading is deferred to the timer so it runs after Load returns. Act_Load switches
            // the timer off first, so the load runs only once.
            timerLoad.Enabled = true;
            // The window is maximized during Load, before the deferred list fill runs.
            this.WindowState = FormWindowState.Maximized;

            //初始化作者列表
            try
            {
                // These are the distinct author names for the author box. If the query fails, the
                // box keeps only its blank entry.
                string[] users = WelraNor.Global.netEngine.FindForStrings("Select distinct username from Document where docType=1", "Document");
                cbxUserName.Items.AddRange(users);
            }
            catch { }
		}

        /// <summary>
        /// Resets the filter controls, then fills the list without filters.
        /// </summary>
        private void Act_Load()
        {
            timerLoad.Enabled = false;
            InitFaceAndCondition();
            LoadDoc(); 
        }

        //初始化搜索条件
        private void InitFaceAndCondition()
        {
            // Clears the name filter and turns the date filter off, so the first list is
            // unfiltered.
            edtFileName.Text = "";
            chbxDateTime.Checked = false;
            // The end date is set to 23:59:59 today so that files added today still fall inside
            // the inclusive range.
            this.datetimeFrom.Value = DateTime.Parse("2000-01-01 00:00:00");
            this.datetimeTo.Value = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd 23:59:59"));
            // Rebuilds the uploader box from the global user list.
            LoadUserToCombox();
            // Selecting id -1 picks the blank first entry, which GetSelectName turns into "",
            // meaning any uploader.
            SelectItemById(cbxUser, -1);
        }

        //重置搜索条件
        private void InitFaceAndCondition2()
        {
            // Unlike InitFaceAndCondition, this leaves the date pickers and the user list
            // untouched and also clears the author text. A later search reuses the old date range
            // when the box is checked again.
            edtFileName.Text = "";
            chbxDateTime.Checked = false;
            SelectItemById(cbxUser, -1);
            cbxUserName.Text = "";
        }

        //加载稿件
        private void LoadDoc()
        {
            // Clear runs inside try, so a failure here does not stop the reload.
            try
            {
                this.lvList.Items.Clear();
            }
            catch { }
            string pos=string.Format("{0}\\{1}",ProPath,SubPath);
            // Single quotes are doubled so the position stays one quoted literal. For example, a
            // SubPath of a'b gives docposition='files\project\a''b'.
            string cmd = string.Format("docposition='{0}'", pos.Replace("'", "''"));
            // The engine returns every document whose docposition equals the joined path exactly.
            model.Document[] docs = netDocEngine.GetDocumentByCondition(cmd);
            try
            {
                model.Document doc = null;
                // Each document sits in its own try block. A record that throws, for example one
                // with a null docAddUser while the own-files rule is on, is skipped and the rest
                // still load.
                for (int i = 0; i < docs.Length; i++)
                {
                    try
                    {
                    doc = docs[i];
                    if (doc == null) continue;
                    if (doc != null)
                    {
                        // Visibility rule: when the flag is on and the user's types is 0,
                        // documents added by someone else are skipped. Names are compared without
                        // regard to case.
                        if (IsUserCanOnlySeeSelfFile && Global.User.types == 0 && doc.docAddUser.ToLower() != WelraNor.Global.UserName.ToLower()) continue;

                        System.Windows.Forms.ListViewItem li = new ListViewItem();
                        // The number comes from the rows already added, so it runs 1..n over the
                        // shown rows even when some documents are skipped.
                        li.Text = (lvList.Items.Count + 1).ToString();
                        // Tag holds the Document. Open, download, delete, modify and attach all
                        // read it back from the selected row.
                        li.Tag = doc;
                        // The order of SubItems must match the column order. ExportToExcel reads
                        // SubItems[1] to [6] by index, so inserting or moving a column shifts what
                        // gets exported.
                        li.SubItems.Add(doc.docName);
                        li.SubItems.Add(doc.docAddDate);
                        // The uploader column shows the true name looked up from the login name. A
                        // null login name is passed as "".
                        li.SubItems.Add(Global.GetUserTrueNameByName(doc.docAddUser ?? ""));
                        // The raw docSize is turned into a readable size string by the shared
                        // helper.
                        string size = WelraNor.Share.GetFileSizeWithString(doc.docSize);
                        li.SubItems.Add(size);
                        li.SubItems.Add(doc.remark);

                        // This column holds the document's userName, the author that the author
                        // filter matches against.
                        li.SubItems.Add(doc.userName);
                        // A space is added after each semicolon so the list reads well. For
                        // example, a;b becomes a; b.
                        li.SubItems.Add((doc.exInfo ?? "").Replace(";", "; "));
                        // exString fills the last column, headed 备注.
                        li.SubItems.Add(doc.exString);

                        lvList.Items.Add(li);
                    }
                    }
                    catch { }
                }
            }
            catch { }
            // The label is replaced with the count of rows actually shown, so skipped documents
            // are not counted.
            lblNote.Text = string.Format("共有{0}个文件",lvList.Items.Count);
        }

        //搜索文件
        private void LoadDoc2()
        {
            try
            {
                this.lvList.Items.Clear();
            }
            catch { }
            string path = string.Format("{0}\\{1}", ProPath, SubPath);
            string cmd = string.Format("docposition='{0}'", path.Replace("'", "''"));
            // The author text is trimmed. When it is blank, no author condition is added and every
            // author matches.
            string userName = cbxUserName.Text.Trim();
            if (userName.Length>0) 
            {
                // Only the author filter goes to the engine, as a quote-doubled like '%name%'
                // match on username. The name, date and uploader filters below are applied in
                // memory to what comes back.
                cmd += string.Format("and username like '%{0}%'", userName.Replace("'", "''"));
            }
            // The engine applies the position and author conditions. Everything after this narrows
            // the returned set in memory.
            model.Document[] docs = netDocEngine.GetDocumentByCondition(cmd);
            try
            {
                model.Document doc = null;
                // The name filter is trimmed. An empty filter lets every name pass.
                string docName = edtFileName.Text.Trim();
                // Example: with the default range 2000-01-01 00:00:00 to today 23:59:59, a file
                // added today at 14:30 passes, and one added in 1999 is skipped.
                DateTime dtFrom = this.datetimeFrom.Value;
                DateTime dtTo = this.datetimeTo.Value;
                DateTime docAddDate;
                // Read once before the loop, so every document is compared against the same
                // uploader.
                string selId = GetSelectName(cbxUser);
                for (int i = 0; i < docs.Length; i++)
                {
                    try
                    {
                    doc = docs[i];
                    if (doc == null) continue;
                    if (doc != null)
                    {
                        // Matches any part of the file name, ignoring case.
                        if (docName.Length > 0 && doc.docName.ToLower().IndexOf(docName.ToLower()) < 0) continue;
                        if (chbxDateTime.Checked)
                        {
                            try
                            {
                                // docAddDate is a string and is parsed with the current culture.
                                // When the date filter is on, a value that fails to parse excludes
                                // the file instead of aborting the search.
                                docAddDate = DateTime.Parse(doc.docAddDate);
                                // Both ends of the range are inclusive.
                                if (!(dtFrom <= docAddDate && docAddDate <= dtTo)) continue;                               
                            }
                            catch { continue;}
                        }

                        // selId is the login name of the chosen uploader. The blank first entry
                        // gives "" and means any uploader. The match ignores case and surrounding
                        // spaces.
                        if (selId.Length > 0 && doc.docAddUser.ToLower().Trim() != selId.Trim().ToLower()) continue;
                        // The same own-files visibility rule as in LoadDoc, applied after the
                        // search filters.
                        if (IsUserCanOnlySeeSelfFile && Global.User.types == 0 && doc.docAddUser.ToLower() != WelraNor.Global.UserName.ToLower()) continue;

                        System.Windows.Forms.ListViewItem li = new ListViewItem();
                        // Numbering counts only rows that passed every filter. For example, if 3
                        // of 5 documents match, they are numbered 1 to 3.
                        li.Text = (lvList.Items.Count + 1).ToString();
                        li.Tag = doc;
                        li.SubItems.Add(doc.docName);
                        li.SubItems.Add(doc.docAddDate);
                        li.SubItems.Add(Global.GetUserTrueNameByName(doc.docAddUser ?? ""));
                        string size = WelraNor.Share.GetFileSizeWithString(doc.docSize);
                        li.SubItems.Add(size);
                        li.SubItems.Add(doc.remark);

                        li.SubItems.Add(doc.userName);
                        li.SubItems.Add((doc.exInfo ?? "").Replace(";", "; "));
                        li.SubItems.Add(doc.exString);

                        lvList.Items.Add(li);
                    }
                    }
                    catch { }
                }
            }
            catch { }
            // Shows how many documents matched the search.
            lblNote.Text = string.Format("共有{0}个文件", lvList.Items.Count);
        }
		private void btnOK_Click(object sender, System.EventArgs e)
		{
          
		}

		/// <summary>
		/// Closes the form with a Cancel result.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			this.Close();
		}

		private void timerLoad_Tick(object sender, System.EventArgs e)
		{
			// The first tick does all the loading. Act_Load turns the timer off before any query
			// runs.
			Act_Load();
        }		
		
		private void gbxUser_Enter(object sender, System.EventArgs e)
		{

		}

		private void lvUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
		#endregion

        #region 删除操作
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
            // An empty list returns silently. Unlike open and download, it shows no message.
            if (this.lvList.Items.Count < 1) return;
            // With no row selected, execution falls through to the "please select a file" message
            // at the end.
            if (lvList.SelectedItems.Count > 0)
            {                
			    // The Tag holds the Document that LoadDoc or LoadDoc2 stored for this row.
			    model.Document doc = (model.Document)lvList.SelectedItems[0].Tag;
                // Deleting is allowed only for users whose types is 1, or for the uploader. The
                // uploader comparison ignores case.
                if (WelraNor.Global.User.types != 1 && doc.docAddUser.ToLower() != WelraNor.Global.UserName.ToLower())
                {
                    MessageBox.Show("只有管理员才可以删除，自己只能删除自己增加文件！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Asks for confirmation only after the permission check has passed.
                if (MessageBox.Show("确实要删除吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) { return; }

                // The row is removed only after the engine reports success. Its attachments are
                // deleted afterwards, and a failure there is ignored, so the main file can be gone
                // while attachments remain. Remaining rows keep their old numbers.
                if (this.netDocEngine.DeleteDocument(doc))
                {
                    // MultiSelect is off, so this removes exactly the row whose document was
                    // deleted.
                    lvList.SelectedItems[0].Remove();
                    // Removes the attachments by the deleted document's id.
                    DeleteDocAttach(doc.id);
                    return;
                }
                else
                {
                    MessageBox.Show("删除失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            // Reached only when the list has rows but none is selected.
            MessageBox.Show("请选择一个文件！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
        //删除附件
        private void DeleteDocAttach(int docId)
        {
            // Failures in the lookup or in any single delete are swallowed, and the method returns
            // nothing, so callers cannot tell whether attachments were removed.
            try
            {
                string temp;
                // Attachments of a document live under a position keyed by its id. For example,
                // docId 42 gives files\filebox\tank\附件\42. No quote escaping is done here because
                // docId is an int.
                temp = string.Format("files\\filebox\\tank\\附件\\{0}", docId);
                // The attachment position is a fixed path and does not depend on ProPath or
                // SubPath.
                string cmd = string.Format("docPosition ='{0}'", temp);
                model.Document[] docs = netDocEngine.GetDocumentByCondition(cmd);
                for (int i = 0; i < docs.Length; i++)
                {
                    try
                    {
                        // Each attachment is deleted on its own. One failure does not stop the
                        // remaining deletions.
                        netDocEngine.DeleteDocument(docs[i]);
                    }
                    catch { }
                }
            }
            catch { }
        }
        #endregion

        #region 文件增加和修改
        private void btnAdd_Click(object sender, System.EventArgs e)
		{
            // The new file is given the same position the list is loaded from, so it appears after
            // the reload if the add succeeded.
            string pos = string.Format("{0}\\{1}", this.ProPath, SubPath);
            frmFileBoxAddFileForTank frm = new frmFileBoxAddFileForTank();
            // Carries this form's public UserName into the add dialog.
            frm.UserName = UserName;
            frm.FilePosition = pos;
            // The dialog is modal, so the reload below runs only after it closes.
            frm.ShowDialog();
            // The search is reset and the full list reloaded whatever the dialog returned.
            InitFaceAndCondition2();
            LoadDoc();
		}

        //修改稿件属性
        private void Act_Modify()
        {
            // An empty list returns without a message, while a list with no selection shows one.
            if (this.lvList.Items.Count < 1) return;
            if (lvList.SelectedItems.Count > 0)
            {
                model.Document doc = (model.Document)lvList.SelectedItems[0].Tag;
                string filePos = doc.docPosition;
                // The dialog receives the document's stored position and its id, not the row
                // number.
                frmFileBoxModifyFileForTank frm = new frmFileBoxModifyFileForTank();
                frm.FilePosition = filePos;
                frm.DocId = doc.id;
                // The list is reloaded only on OK. LoadDoc2 is used so the current search filters
                // stay applied.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    LoadDoc2();
                }
            }
            else
            {
                MessageBox.Show("请选择一个文件！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //附件管理
        private void Act_AttachFile()
        {
            if (this.lvList.Items.Count < 1) return;
            if (lvList.SelectedItems.Count > 0)
            {
                model.Document doc = (model.Document)lvList.SelectedItems[0].Tag;
                // The attachment dialog is keyed by the document id and shows the document's name.
                frmFileBoxAddAttachDoc frm = new frmFileBoxAddAttachDoc();
                frm.DocId = doc.id;
                frm.DocName = doc.docName;
                // Reloads only on OK, through LoadDoc2, so the current search stays applied.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    LoadDoc2();
                }
            }
            else
            {
                MessageBox.Show("请选择一个文件！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        
        private void pmiAdd_Click(object sender, System.EventArgs e)
		{
            this.btnAdd_Click(null, EventArgs.Empty);
		}

        private void pmiDown_Click(object sender, System.EventArgs e)
		{
            // An empty list gets its own message. A list with rows but no selection gets the
            // selection message below.
            if (this.lvList.Items.Count < 1) { MessageBox.Show("没有文件可以被下载。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
            if (lvList.SelectedItems.Count > 0)
            {
                model.Document doc = (model.Document)lvList.SelectedItems[0].Tag;
                string filePos = doc.docPosition;
                // Download passes the stored position and the name of the selected document.
                frmGetFile frm = new frmGetFile();                
                frm.FilePosition = filePos;
                // The transfer request carries only the file name. The folder comes from
                // FilePosition.
                model.TransFile f = new model.TransFile();
                f.name = doc.docName;
                frm.SetGetFile(f);
                frm.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择一个文件！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
		}

        private void pmiDelete_Click(object sender, System.EventArgs e)
		{
            this.btnDelete_Click(null, EventArgs.Empty);
		}
		
		/// <summary>
		/// The bottom download button shares the context-menu download action.
		/// </summary>
		private void miDown_Click(object sender, System.EventArgs e)
		{
            // Passes null as sender, which pmiDown_Click does not read.
            this.pmiDown_Click(null, EventArgs.Empty);
		}
        #endregion


        private void pmiRefresh_Click(object sender, System.EventArgs e)
		{
            // Shows the full unfiltered list but leaves the search controls as they are, so they
            // may no longer match what is shown.
            LoadDoc();
		}

        #region 排序处理
        private void lvList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Sorting is delegated to the sorter's static Sort, given the list and the clicked
            // column index.
            Sorter.ListViewColumnSorter.Sort(sender, e.Column);
        }

        //加载用户名
        private void LoadUserToCombox()
        {
            // The combo shows each user's TrueName. Filtering reads the login name through
            // GetSelectName.
            cbxUser.DisplayMember = "TrueName";
            // Clearing first lets this run on every reset without adding the users twice.
            cbxUser.Items.Clear();
            model.User u = new model.User();
            u.id = -1;
            u.name = "";
            u.trueName = "";
            // A blank user with id -1 is placed first so that the first entry stands for no
            // uploader filter.
            cbxUser.Items.Add(u);
           // The global user list is loaded only when it is empty.
           if (WelraNor.Global.Users.Length < 1) WelraNor.Global.LoadAllUsers(true);
            // The blank entry stays at index 0, ahead of all loaded users.
            cbxUser.Items.AddRange(WelraNor.Global.Users);
        }

        #region 处理用户控件化部分
        /// <summary>
        /// This selects the first item whose id matches. If none matches, the selection is left as
        /// it was.
        /// </summary>
        public void SelectItemById(System.Windows.Forms.ComboBox cbx, int id)
        {
            // An empty combo leaves the selection unchanged.
            if (cbx.Items.Count > 0)
            {
                model.User u = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        u = (model.User)cbx.Items[i];
                    }
                    catch { }
                    // A null here ends the search without selecting anything.
                    if (u == null) return;
                    // Example: id -1 matches the blank entry at index 0, so index 0 is selected
                    // and the search stops there.
                    if (u.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when nothing is selected or the selected item is not a User.
        /// </summary>
        public int GetSelectId(System.Windows.Forms.ComboBox cbx)
        {
            // -1 is also the id of the blank entry, so a blank selection and no selection give the
            // same result.
            int v = -1;
            if (cbx.Items.Count > 0)
            {
                model.User u = null;
                try
                {
                    u = (model.User)cbx.SelectedItem;
                }
                catch { }
                if (u != null)
                {
                    v = u.id;
                }
            }
            return v;
        }

        /// <summary>
        /// Returns "" when nothing is selected. It also returns "" for the blank first entry, which
        /// callers treat as no filter.
        /// </summary>
        public string GetSelectName(System.Windows.Forms.ComboBox cbx)
        {
            // This returns the login name, not the display name, because LoadDoc2 compares it with
            // docAddUser.
            string v = "";
            if (cbx.Items.Count > 0)
            {
                model.User u = null;
                try
                {
                    u = (model.User)cbx.SelectedItem;
                }
                catch { }
                if (u != null)
                {
                    v = u.name;
                }
            }
            return v;
        }

        #endregion
        #endregion

        #region 搜索动作
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            // Applies the name, date, uploader and author filters from their current control
            // values.
            LoadDoc2();
        }

        private void btnCancelSearch_Click(object sender, System.EventArgs e)
        {
            // Clears the name, uploader and author filters and turns the date filter off, then
            // shows the full list.
            InitFaceAndCondition2();
            LoadDoc();
        }
        #endregion

        #region 稿件打开，导出稿件
        private void btnOpen_Click(object sender, System.EventArgs e)
        {
            // The top open button and the bottom one share the same action.
            Act_OpenFile();
        }
       
        private void btnToExcel_Click(object sender, System.EventArgs e)
        {
            Act_ExportToExcel();
        }

        private void btnToExcelB_Click(object sender, System.EventArgs e)
        {
            Act_ExportToExcel();
        }
		
		private void btnOpenB_Click(object sender, System.EventArgs e)
		{
            Act_OpenFile();
		}

        /// <summary>
        /// Works like download but uses the open dialog. Both receive the stored position and the
        /// file name.
        /// </summary>
        public void Act_OpenFile()
        {
            if (this.lvList.Items.Count < 1) { MessageBox.Show("没有文件可以被打开。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); return; }
            if (lvList.SelectedItems.Count > 0)
            {
                model.Document doc = (model.Document)lvList.SelectedItems[0].Tag;
                string filePos = doc.docPosition;
                // The open dialog receives the same position and name details as the download
                // dialog.
                frmOpenFile frm = new frmOpenFile();
                frm.FilePosition = filePos;
                model.TransFile f = new model.TransFile();
                f.name = doc.docName;
                frm.SetGetFile(f);
                frm.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择一个文件！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// A double-click opens the selected document, the same as the open buttons.
        /// </summary>
        private void lvList_DoubleClick(object sender, System.EventArgs e)
        {
            Act_OpenFile();
        }

        private void Act_ExportToExcel()
        {
            // An empty list shows a warning and does not open the save dialog.
            if (this.lvList.Items.Count < 1) { MessageBox.Show("没有记录可以被导出！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }

            // 没有可以显示工作表的 Excel 窗口：先选择文件，导出后保存到该文件
            dlgFile.Filter = "Excel文件(*.xls)|*.xls";
            // Cancelling the save dialog stops the export before Excel is used.
            if (dlgFile.ShowDialog() != DialogResult.OK) return;
            // The chosen path is passed with isAppend false, so rows are written starting just
            // under the header.
            bool v = this.ExportToExcel(this.lvList, dlgFile.FileName,false);
            
            // Puts the cursor back to the default once the export has returned.
            Cursor.Current = Cursors.Default;
        }

        private bool ExportToExcel(System.Windows.Forms.ListView lv, string toFileName,bool isAppend)
        {
            bool v = false;
            // With no rows, this returns false without creating an Excel instance.
            if (lv.Items.Count < 1) return false;
            try
            {
                try
                {
                    // The header is on row 2, and item i goes to row i + 3. For example, the first
                    // item lands on row 3 and the tenth on row 12.
                    int toRow = 0;
                    WelraNor.ExcelHelper excel = null;
                    excel = new WelraNor.ExcelHelper(true);
                    // Header cells go on row 2, leaving row 1 empty. The leading and trailing
                    // spaces in the titles widen the auto-fitted columns.
                    excel.SetCellValue(2, 1, " 序号");
                    excel.SetCellValue(2, 2, "  文件名 ");
                    // The file name header cell is centered. Each row's file name and uploader
                    // cells are centered in the loop below.
                    excel.SetCellAlign(1, 2, 2, Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignCenter);
                    excel.SetCellValue(2, 3, "     增加日期 ");
                    excel.SetCellValue(2, 4, "  增加人  ");
                    excel.SetCellValue(2, 5, " 文件大小 ");
                    excel.SetCellValue(2, 6, "  说明 ");
                    excel.SetCellValue(2, 7, "  作者 ");
                    // This colours columns 1 to 10 of the header row, although only 7 header cells
                    // are written.
                    for (int i = 1; i < 11; i++)
                    {
                        excel.SetCellBackColor(1, 2, i, 38);
                    }

                    // Only the first 7 list columns are exported. The attachment and note columns
                    // are not written.
                    for (int i = 0; i < lv.Items.Count; i++)
                    {
                        // The number column copies the row text, so sorted lists export their
                        // current display order and numbers.
                        excel.SetCellValue(toRow + i + 3, 1, lv.Items[i].Text);
                        // Each value comes from the visible row text, not from the Document in
                        // Tag.
                        excel.SetCellValue(toRow + i + 3, 2, lv.Items[i].SubItems[1].Text);
                        excel.SetCellAlign(1, toRow + i + 3, 2, Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignCenter);
                        excel.SetCellValue(toRow + i + 3, 3, lv.Items[i].SubItems[2].Text);
                        excel.SetCellValue(toRow + i + 3, 4, lv.Items[i].SubItems[3].Text);
                        excel.SetCellAlign(1, toRow + i + 3, 4, Excel.XlHAlign.xlHAlignCenter, Excel.XlVAlign.xlVAlignCenter);
                        excel.SetCellValue(toRow + i + 3, 5, lv.Items[i].SubItems[4].Text);
                        excel.SetCellValue(toRow + i + 3, 6, lv.Items[i].SubItems[5].Text);
                        excel.SetCellValue(toRow + i + 3, 7, lv.Items[i].SubItems[6].Text);
                    }
                    // Fits the column widths to their contents after every cell is written.
                    excel.SetWorkSheetAutoFit(1);
                    // With an empty file name the workbook is filled but not saved.
                    if (toFileName.Length > 0) excel.SaveToFile(toFileName);
                    // Set only after every cell was written and the save returned without
                    // throwing.
                    v = true;
                }
                catch { }
            }
            finally
            {
                // The cursor is reset even when the export throws. Errors are swallowed, so the
                // caller only sees false.
                Cursor.Current = Cursors.Default;
            }
            return v;
        }

        private void pmiModify_Click(object sender, System.EventArgs e)
        {
            // The context menu entry and btnModify share this action.
            Act_Modify();
        }

        private void pmiAttachFile_Click(object sender, System.EventArgs e)
        {
            // The context menu entry and btnAddAttach share this action.
            Act_AttachFile();
        }
        #endregion

        private void btnAddAttach_Click(object sender, System.EventArgs e)
        {
            // Opens the attachment dialog for the selected row.
            Act_AttachFile();
        }

        private void btnModify_Click(object sender, System.EventArgs e)
        {
            // Opens the note editor for the selected row.
            Act_Modify();
        }
    }
}
