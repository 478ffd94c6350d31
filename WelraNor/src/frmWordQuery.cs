/*
 * Dictionary lookup window: a query typed in the combo box, picked from its history, chosen in the
 * index list or selected in the result text goes to DoSearch, which settles the language
 * direction, fills the rich text box with meanings and example sentences, and can rebuild the
 * index list. Meanings and index names are merged from system, user, term and network engines,
 * then filtered, deduplicated and sorted by the helper methods further down. DoSearch calls
 * Application.DoEvents between stages, so a new search can start inside a running one; the shared
 * searchSeq counter lets the older call notice and stop. Closing or minimizing only hides the
 * form, and the settings menu either opens modal dialogs or posts messages to the main window
 * handle.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Helper;
using model;
using com;

namespace WelraNor
{
    /// <summary>
    /// 英语词典查询
    /// </summary>
    public class frmWordQuery : ImeForm
    {
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.RichTextBox richWordDetails;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlDetailsBottom;
        private System.Windows.Forms.Panel pnlDetailsTop;
        private System.Windows.Forms.Panel lnlIndexBottom;
        private System.Windows.Forms.Panel pnlIndexTop;
        private System.Windows.Forms.Label lblInput;
        private System.Windows.Forms.ComboBox edtInput;
        private System.Windows.Forms.Label lblIndex;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.ListView lvIndex;
        private System.Windows.Forms.ColumnHeader colWordName;
        private System.Windows.Forms.MenuItem miNewSearch;
        private System.Windows.Forms.MenuItem miCopyToClip;
        private System.Windows.Forms.ContextMenu contextMenuResult;
        private System.Windows.Forms.MenuItem miSpliter1;
        private System.Windows.Forms.Button btnSearch;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlTopRight;
        private Button button1;
        private Button btnSearchNet;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItemSelectSysDict;
        private ToolStripMenuItem 选择用户词库ToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem 打开屏幕取词ToolStripMenuItem;
        private ToolStripMenuItem 关闭屏幕取词ToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem 专业筛选ToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem 系统综合设置ToolStripMenuItem;
        private Label lblNote;
        private Timer timer1;
        private MenuItem menuItem1;
        private MenuItem miViewSelectText;
        /// <summary>
        /// Used only to paint the background of the current selection when DoSearch highlights
        /// query hits in the example sentences.
        /// </summary>
        private TextBoxHelper helperTT = new TextBoxHelper();
        /// <summary>
        /// Bumped by every DoSearch call. Each call keeps its own number and compares it after
        /// every DoEvents pause. Example: search A takes 1; during a pause the user clicks an index
        /// item, so search B takes 2; when control returns to A, 1 != 2 and A returns without
        /// writing more output.
        /// </summary>
        private int searchSeq = 0;

        public frmWordQuery()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// Besides the base cleanup, disposes the components container, which owns the image list,
        /// the settings context menu strip and the timer created with it in InitializeComponent.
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWordQuery));
        	this.pnlMain = new System.Windows.Forms.Panel();
        	this.pnlBody = new System.Windows.Forms.Panel();
        	this.panel5 = new System.Windows.Forms.Panel();
        	this.richWordDetails = new System.Windows.Forms.RichTextBox();
        	this.contextMenuResult = new System.Windows.Forms.ContextMenu();
        	this.miNewSearch = new System.Windows.Forms.MenuItem();
        	this.miSpliter1 = new System.Windows.Forms.MenuItem();
        	this.miCopyToClip = new System.Windows.Forms.MenuItem();
        	this.menuItem1 = new System.Windows.Forms.MenuItem();
        	this.miViewSelectText = new System.Windows.Forms.MenuItem();
        	this.pnlDetailsBottom = new System.Windows.Forms.Panel();
        	this.lblNote = new System.Windows.Forms.Label();
        	this.pnlDetailsTop = new System.Windows.Forms.Panel();
        	this.lblResult = new System.Windows.Forms.Label();
        	this.splitter1 = new System.Windows.Forms.Splitter();
        	this.panel4 = new System.Windows.Forms.Panel();
        	this.lvIndex = new System.Windows.Forms.ListView();
        	this.colWordName = new System.Windows.Forms.ColumnHeader();
        	this.imageList = new System.Windows.Forms.ImageList(this.components);
        	this.lnlIndexBottom = new System.Windows.Forms.Panel();
        	this.pnlIndexTop = new System.Windows.Forms.Panel();
        	this.lblIndex = new System.Windows.Forms.Label();
        	this.pnlTop = new System.Windows.Forms.Panel();
        	this.btnSearchNet = new System.Windows.Forms.Button();
        	this.pnlTopRight = new System.Windows.Forms.Panel();
        	this.button1 = new System.Windows.Forms.Button();
        	this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        	this.toolStripMenuItemSelectSysDict = new System.Windows.Forms.ToolStripMenuItem();
        	this.选择用户词库ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
        	this.打开屏幕取词ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.关闭屏幕取词ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
        	this.专业筛选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
        	this.系统综合设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.btnSearch = new System.Windows.Forms.Button();
        	this.edtInput = new System.Windows.Forms.ComboBox();
        	this.lblInput = new System.Windows.Forms.Label();
        	this.timer1 = new System.Windows.Forms.Timer(this.components);
        	this.pnlMain.SuspendLayout();
        	this.pnlBody.SuspendLayout();
        	this.panel5.SuspendLayout();
        	this.pnlDetailsBottom.SuspendLayout();
        	this.pnlDetailsTop.SuspendLayout();
        	this.panel4.SuspendLayout();
        	this.pnlIndexTop.SuspendLayout();
        	this.pnlTop.SuspendLayout();
        	this.pnlTopRight.SuspendLayout();
        	this.contextMenuStrip1.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// pnlMain
        	// 
        	this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this.pnlMain.Controls.Add(this.pnlBody);
        	this.pnlMain.Controls.Add(this.pnlTop);
        	this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.pnlMain.Location = new System.Drawing.Point(0, 0);
        	this.pnlMain.Name = "pnlMain";
        	this.pnlMain.Size = new System.Drawing.Size(792, 598);
        	this.pnlMain.TabIndex = 0;
        	// 
        	// pnlBody
        	// 
        	this.pnlBody.Controls.Add(this.panel5);
        	this.pnlBody.Controls.Add(this.splitter1);
        	this.pnlBody.Controls.Add(this.panel4);
        	this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.pnlBody.Location = new System.Drawing.Point(0, 50);
        	this.pnlBody.Name = "pnlBody";
        	this.pnlBody.Size = new System.Drawing.Size(790, 546);
        	this.pnlBody.TabIndex = 1;
        	// 
        	// panel5
        	// 
        	this.panel5.Controls.Add(this.richWordDetails);
        	this.panel5.Controls.Add(this.pnlDetailsBottom);
        	this.panel5.Controls.Add(this.pnlDetailsTop);
        	this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.panel5.Location = new System.Drawing.Point(183, 0);
        	this.panel5.Name = "panel5";
        	this.panel5.Size = new System.Drawing.Size(607, 546);
        	this.panel5.TabIndex = 2;
        	// 
        	// richWordDetails
        	// 
        	this.richWordDetails.BackColor = System.Drawing.Color.White;
        	this.richWordDetails.ContextMenu = this.contextMenuResult;
        	this.richWordDetails.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.richWordDetails.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        	this.richWordDetails.Location = new System.Drawing.Point(0, 24);
        	this.richWordDetails.Name = "richWordDetails";
        	this.richWordDetails.ReadOnly = true;
        	this.richWordDetails.Size = new System.Drawing.Size(607, 494);
        	this.richWordDetails.TabIndex = 3;
        	this.richWordDetails.Text = "";
        	// 
        	// contextMenuResult
        	// 
        	this.contextMenuResult.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.miNewSearch,
									this.miSpliter1,
									this.miCopyToClip,
									this.menuItem1,
									this.miViewSelectText});
        	this.contextMenuResult.Popup += new System.EventHandler(this.contextMenuResult_Popup);
        	// 
        	// miNewSearch
        	// 
        	this.miNewSearch.Index = 0;
        	this.miNewSearch.Text = "执行新查询";
        	this.miNewSearch.Click += new System.EventHandler(this.miNewSearch_Click);
        	// 
        	// miSpliter1
        	// 
        	this.miSpliter1.Index = 1;
        	this.miSpliter1.Text = "-";
        	// 
        	// miCopyToClip
        	// 
        	this.miCopyToClip.Index = 2;
        	this.miCopyToClip.Text = "复制到剪切板";
        	this.miCopyToClip.Click += new System.EventHandler(this.miCopyToClip_Click);
        	// 
        	// menuItem1
        	// 
        	this.menuItem1.Index = 3;
        	this.menuItem1.Text = "-";
        	// 
        	// miViewSelectText
        	// 
        	this.miViewSelectText.Index = 4;
        	this.miViewSelectText.Text = "查看选择文字";
        	this.miViewSelectText.Click += new System.EventHandler(this.miViewSelectText_Click);
        	// 
        	// pnlDetailsBottom
        	// 
        	this.pnlDetailsBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(193)))), ((int)(((byte)(239)))));
        	this.pnlDetailsBottom.Controls.Add(this.lblNote);
        	this.pnlDetailsBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        	this.pnlDetailsBottom.Location = new System.Drawing.Point(0, 518);
        	this.pnlDetailsBottom.Name = "pnlDetailsBottom";
        	this.pnlDetailsBottom.Size = new System.Drawing.Size(607, 28);
        	this.pnlDetailsBottom.TabIndex = 2;
        	// 
        	// lblNote
        	// 
        	this.lblNote.AutoSize = true;
        	this.lblNote.ForeColor = System.Drawing.SystemColors.ActiveCaption;
        	this.lblNote.Location = new System.Drawing.Point(20, 8);
        	this.lblNote.Name = "lblNote";
        	this.lblNote.Size = new System.Drawing.Size(221, 12);
        	this.lblNote.TabIndex = 0;
        	this.lblNote.Text = "提示：屏幕取词还未打开，状态为已关闭";
        	// 
        	// pnlDetailsTop
        	// 
        	this.pnlDetailsTop.BackColor = System.Drawing.Color.CornflowerBlue;
        	this.pnlDetailsTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlDetailsTop.BackgroundImage")));
        	this.pnlDetailsTop.Controls.Add(this.lblResult);
        	this.pnlDetailsTop.Dock = System.Windows.Forms.DockStyle.Top;
        	this.pnlDetailsTop.Location = new System.Drawing.Point(0, 0);
        	this.pnlDetailsTop.Name = "pnlDetailsTop";
        	this.pnlDetailsTop.Size = new System.Drawing.Size(607, 24);
        	this.pnlDetailsTop.TabIndex = 1;
        	// 
        	// lblResult
        	// 
        	this.lblResult.AutoSize = true;
        	this.lblResult.BackColor = System.Drawing.Color.Transparent;
        	this.lblResult.Location = new System.Drawing.Point(10, 7);
        	this.lblResult.Name = "lblResult";
        	this.lblResult.Size = new System.Drawing.Size(29, 12);
        	this.lblResult.TabIndex = 2;
        	this.lblResult.Text = "结果";
        	// 
        	// splitter1
        	// 
        	this.splitter1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(193)))), ((int)(((byte)(239)))));
        	this.splitter1.Location = new System.Drawing.Point(180, 0);
        	this.splitter1.Name = "splitter1";
        	this.splitter1.Size = new System.Drawing.Size(3, 546);
        	this.splitter1.TabIndex = 1;
        	this.splitter1.TabStop = false;
        	// 
        	// panel4
        	// 
        	this.panel4.Controls.Add(this.lvIndex);
        	this.panel4.Controls.Add(this.lnlIndexBottom);
        	this.panel4.Controls.Add(this.pnlIndexTop);
        	this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
        	this.panel4.Location = new System.Drawing.Point(0, 0);
        	this.panel4.Name = "panel4";
        	this.panel4.Size = new System.Drawing.Size(180, 546);
        	this.panel4.TabIndex = 0;
        	// 
        	// lvIndex
        	// 
        	this.lvIndex.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.colWordName});
        	this.lvIndex.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.lvIndex.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
        	this.lvIndex.Location = new System.Drawing.Point(0, 24);
        	this.lvIndex.MultiSelect = false;
        	this.lvIndex.Name = "lvIndex";
        	this.lvIndex.Size = new System.Drawing.Size(180, 517);
        	this.lvIndex.StateImageList = this.imageList;
        	this.lvIndex.TabIndex = 3;
        	this.lvIndex.UseCompatibleStateImageBehavior = false;
        	this.lvIndex.View = System.Windows.Forms.View.Details;
        	this.lvIndex.SelectedIndexChanged += new System.EventHandler(this.lvIndex_SelectedIndexChanged);
        	// 
        	// colWordName
        	// 
        	this.colWordName.Text = "名称";
        	this.colWordName.Width = 250;
        	// 
        	// imageList
        	// 
        	this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
        	this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        	this.imageList.Images.SetKeyName(0, "");
        	this.imageList.Images.SetKeyName(1, "");
        	this.imageList.Images.SetKeyName(2, "");
        	// 
        	// lnlIndexBottom
        	// 
        	this.lnlIndexBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(193)))), ((int)(((byte)(239)))));
        	this.lnlIndexBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        	this.lnlIndexBottom.Location = new System.Drawing.Point(0, 541);
        	this.lnlIndexBottom.Name = "lnlIndexBottom";
        	this.lnlIndexBottom.Size = new System.Drawing.Size(180, 5);
        	this.lnlIndexBottom.TabIndex = 1;
        	// 
        	// pnlIndexTop
        	// 
        	this.pnlIndexTop.BackColor = System.Drawing.Color.CornflowerBlue;
        	this.pnlIndexTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlIndexTop.BackgroundImage")));
        	this.pnlIndexTop.Controls.Add(this.lblIndex);
        	this.pnlIndexTop.Dock = System.Windows.Forms.DockStyle.Top;
        	this.pnlIndexTop.Location = new System.Drawing.Point(0, 0);
        	this.pnlIndexTop.Name = "pnlIndexTop";
        	this.pnlIndexTop.Size = new System.Drawing.Size(180, 24);
        	this.pnlIndexTop.TabIndex = 0;
        	// 
        	// lblIndex
        	// 
        	this.lblIndex.AutoSize = true;
        	this.lblIndex.BackColor = System.Drawing.Color.Transparent;
        	this.lblIndex.Location = new System.Drawing.Point(10, 6);
        	this.lblIndex.Name = "lblIndex";
        	this.lblIndex.Size = new System.Drawing.Size(29, 12);
        	this.lblIndex.TabIndex = 0;
        	this.lblIndex.Text = "索引";
        	// 
        	// pnlTop
        	// 
        	this.pnlTop.Controls.Add(this.btnSearchNet);
        	this.pnlTop.Controls.Add(this.pnlTopRight);
        	this.pnlTop.Controls.Add(this.btnSearch);
        	this.pnlTop.Controls.Add(this.edtInput);
        	this.pnlTop.Controls.Add(this.lblInput);
        	this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
        	this.pnlTop.Location = new System.Drawing.Point(0, 0);
        	this.pnlTop.Name = "pnlTop";
        	this.pnlTop.Size = new System.Drawing.Size(790, 50);
        	this.pnlTop.TabIndex = 0;
        	this.pnlTop.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlTop_Paint);
        	// 
        	// btnSearchNet
        	// 
        	this.btnSearchNet.BackColor = System.Drawing.Color.DodgerBlue;
        	this.btnSearchNet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.btnSearchNet.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        	this.btnSearchNet.ForeColor = System.Drawing.Color.White;
        	this.btnSearchNet.Location = new System.Drawing.Point(580, 13);
        	this.btnSearchNet.Name = "btnSearchNet";
        	this.btnSearchNet.Size = new System.Drawing.Size(89, 25);
        	this.btnSearchNet.TabIndex = 4;
        	this.btnSearchNet.Text = "搜索互联网";
        	this.btnSearchNet.UseVisualStyleBackColor = false;
        	this.btnSearchNet.Click += new System.EventHandler(this.btnSearchNet_Click);
        	// 
        	// pnlTopRight
        	// 
        	this.pnlTopRight.Controls.Add(this.button1);
        	this.pnlTopRight.Dock = System.Windows.Forms.DockStyle.Right;
        	this.pnlTopRight.Location = new System.Drawing.Point(719, 0);
        	this.pnlTopRight.Name = "pnlTopRight";
        	this.pnlTopRight.Size = new System.Drawing.Size(71, 50);
        	this.pnlTopRight.TabIndex = 3;
        	// 
        	// button1
        	// 
        	this.button1.BackColor = System.Drawing.Color.DodgerBlue;
        	this.button1.ContextMenuStrip = this.contextMenuStrip1;
        	this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.button1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        	this.button1.ForeColor = System.Drawing.Color.White;
        	this.button1.Location = new System.Drawing.Point(5, 13);
        	this.button1.Name = "button1";
        	this.button1.Size = new System.Drawing.Size(50, 25);
        	this.button1.TabIndex = 3;
        	this.button1.Text = "设置";
        	this.button1.UseVisualStyleBackColor = false;
        	this.button1.Click += new System.EventHandler(this.button1_Click);
        	// 
        	// contextMenuStrip1
        	// 
        	this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.toolStripMenuItemSelectSysDict,
									this.选择用户词库ToolStripMenuItem,
									this.toolStripMenuItem1,
									this.打开屏幕取词ToolStripMenuItem,
									this.关闭屏幕取词ToolStripMenuItem,
									this.toolStripMenuItem2,
									this.专业筛选ToolStripMenuItem,
									this.toolStripMenuItem3,
									this.系统综合设置ToolStripMenuItem});
        	this.contextMenuStrip1.Name = "contextMenuStrip1";
        	this.contextMenuStrip1.Size = new System.Drawing.Size(149, 154);
        	this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
        	// 
        	// toolStripMenuItemSelectSysDict
        	// 
        	this.toolStripMenuItemSelectSysDict.Name = "toolStripMenuItemSelectSysDict";
        	this.toolStripMenuItemSelectSysDict.Size = new System.Drawing.Size(148, 22);
        	this.toolStripMenuItemSelectSysDict.Text = "选择系统词库";
        	this.toolStripMenuItemSelectSysDict.Click += new System.EventHandler(this.选择系统词库ToolStripMenuItem_Click);
        	// 
        	// 选择用户词库ToolStripMenuItem
        	// 
        	this.选择用户词库ToolStripMenuItem.Name = "选择用户词库ToolStripMenuItem";
        	this.选择用户词库ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
        	this.选择用户词库ToolStripMenuItem.Text = "选择用户词库";
        	this.选择用户词库ToolStripMenuItem.Click += new System.EventHandler(this.选择用户词库ToolStripMenuItem_Click);
        	// 
        	// toolStripMenuItem1
        	// 
        	this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        	this.toolStripMenuItem1.Size = new System.Drawing.Size(145, 6);
        	// 
        	// 打开屏幕取词ToolStripMenuItem
        	// 
        	this.打开屏幕取词ToolStripMenuItem.Name = "打开屏幕取词ToolStripMenuItem";
        	this.打开屏幕取词ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
        	this.打开屏幕取词ToolStripMenuItem.Text = "打开屏幕取词";
        	this.打开屏幕取词ToolStripMenuItem.Click += new System.EventHandler(this.打开屏幕取词ToolStripMenuItem_Click);
        	// 
        	// 关闭屏幕取词ToolStripMenuItem
        	// 
        	this.关闭屏幕取词ToolStripMenuItem.Name = "关闭屏幕取词ToolStripMenuItem";
        	this.关闭屏幕取词ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
        	this.关闭屏幕取词ToolStripMenuItem.Text = "关闭屏幕取词";
        	this.关闭屏幕取词ToolStripMenuItem.Click += new System.EventHandler(this.关闭屏幕取词ToolStripMenuItem_Click);
        	// 
        	// toolStripMenuItem2
        	// 
        	this.toolStripMenuItem2.Name = "toolStripMenuItem2";
        	this.toolStripMenuItem2.Size = new System.Drawing.Size(145, 6);
        	// 
        	// 专业筛选ToolStripMenuItem
        	// 
        	this.专业筛选ToolStripMenuItem.Name = "专业筛选ToolStripMenuItem";
        	this.专业筛选ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
        	this.专业筛选ToolStripMenuItem.Text = "专业筛选设置";
        	this.专业筛选ToolStripMenuItem.Click += new System.EventHandler(this.专业筛选ToolStripMenuItem_Click);
        	// 
        	// toolStripMenuItem3
        	// 
        	this.toolStripMenuItem3.Name = "toolStripMenuItem3";
        	this.toolStripMenuItem3.Size = new System.Drawing.Size(145, 6);
        	// 
        	// 系统综合设置ToolStripMenuItem
        	// 
        	this.系统综合设置ToolStripMenuItem.Name = "系统综合设置ToolStripMenuItem";
        	this.系统综合设置ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
        	this.系统综合设置ToolStripMenuItem.Text = "系统综合设置";
        	this.系统综合设置ToolStripMenuItem.Click += new System.EventHandler(this.系统综合设置ToolStripMenuItem_Click);
        	// 
        	// btnSearch
        	// 
        	this.btnSearch.BackColor = System.Drawing.Color.DodgerBlue;
        	this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        	this.btnSearch.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        	this.btnSearch.ForeColor = System.Drawing.Color.White;
        	this.btnSearch.Location = new System.Drawing.Point(457, 13);
        	this.btnSearch.Name = "btnSearch";
        	this.btnSearch.Size = new System.Drawing.Size(75, 25);
        	this.btnSearch.TabIndex = 2;
        	this.btnSearch.Text = "查询";
        	this.btnSearch.UseVisualStyleBackColor = false;
        	this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
        	// 
        	// edtInput
        	// 
        	this.edtInput.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        	this.edtInput.Location = new System.Drawing.Point(78, 15);
        	this.edtInput.MaxLength = 100;
        	this.edtInput.Name = "edtInput";
        	this.edtInput.Size = new System.Drawing.Size(355, 22);
        	this.edtInput.TabIndex = 1;
        	this.edtInput.SelectionChangeCommitted += new System.EventHandler(this.edtInput_SelectionChangeCommitted);
        	// 
        	// lblInput
        	// 
        	this.lblInput.AutoSize = true;
        	this.lblInput.BackColor = System.Drawing.Color.Transparent;
        	this.lblInput.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        	this.lblInput.Location = new System.Drawing.Point(24, 16);
        	this.lblInput.Name = "lblInput";
        	this.lblInput.Size = new System.Drawing.Size(48, 16);
        	this.lblInput.TabIndex = 0;
        	this.lblInput.Text = "输入:";
        	this.lblInput.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// timer1
        	// 
        	this.timer1.Enabled = true;
        	this.timer1.Interval = 300;
        	this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        	// 
        	// frmWordQuery
        	// 
        	this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
        	this.BackColor = System.Drawing.Color.Gainsboro;
        	this.ClientSize = new System.Drawing.Size(792, 598);
        	this.Controls.Add(this.pnlMain);
        	this.KeyPreview = true;
        	this.Name = "frmWordQuery";
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        	this.Text = "字典查询";
        	this.Load += new System.EventHandler(this.frmWordQuery_Load);
        	this.VisibleChanged += new System.EventHandler(this.frmWordQuery_VisibleChanged);
        	this.Closing += new System.ComponentModel.CancelEventHandler(this.frmWordQuery_Closing);
        	this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmWordQuery_KeyUp);
        	this.Resize += new System.EventHandler(this.frmWordQuery_Resize);
        	this.pnlMain.ResumeLayout(false);
        	this.pnlBody.ResumeLayout(false);
        	this.panel5.ResumeLayout(false);
        	this.pnlDetailsBottom.ResumeLayout(false);
        	this.pnlDetailsBottom.PerformLayout();
        	this.pnlDetailsTop.ResumeLayout(false);
        	this.pnlDetailsTop.PerformLayout();
        	this.panel4.ResumeLayout(false);
        	this.pnlIndexTop.ResumeLayout(false);
        	this.pnlIndexTop.PerformLayout();
        	this.pnlTop.ResumeLayout(false);
        	this.pnlTop.PerformLayout();
        	this.pnlTopRight.ResumeLayout(false);
        	this.contextMenuStrip1.ResumeLayout(false);
        	this.ResumeLayout(false);
            
        }

        
        #endregion

        #region Event Handler Function


        private void btnSearch_Click(object sender, System.EventArgs e)
        {
        	// Lowercased before both the history entry and the search, so history items from this
        	// path are always lowercase.
        	string wordName = edtInput.Text.Trim().ToLower();
            // The word moves to the front of the drop-down history before the lookup runs; blank
            // input is ignored there.
            AddWordNameToHistory(wordName);
            
        	DoSearch(wordName, true);
        }
        private void frmWordQuery_Load(object sender, System.EventArgs e)
        {
        	// When the version code is "FT", the second button is relabelled and shown.
        	// btnSearchNet_Click branches on this exact label text, so the two strings must stay
        	// identical.
        	if (Global.VerCode == "FT"){
        		btnSearchNet.Text = "例句浏览";
        		btnSearchNet.Visible = true;
        	}
        	// A blank search leaves the meanings and sentences empty, because those lookups return
        	// nothing for blank input. The index list still fills, because GetWordIndexNames
        	// treats blank input as a request for every name.
        	DoSearch("", true);
        }
        //获得词汇索引
        private string[] GetWordIndexNames(string wordName, int sourceLan, int targetLan)
        {
            string[] strs = new string[0];
            // isAll makes every engine list all index names, not only those matching the word.
            bool isAll = false;
            if (wordName == null) isAll = true;
            wordName = wordName.Trim();
            if (wordName.Length < 1) isAll = true;
            // Each DoEvents keeps the window responsive during engine calls. It also lets a newer
            // DoSearch run, which the caller detects through searchSeq once this method returns.
            Application.DoEvents();
            //系统词库索引
            string[] strs1;
            // The last argument is true when listing all names and false for a specific word.
            if (isAll)
            {
                wordName = "";
                strs1 = GlobalEngines.sysDictEngines.GetWordIndexNames("", sourceLan, targetLan, true);
            }
            else
            {
                strs1 = GlobalEngines.sysDictEngines.GetWordIndexNames(wordName, sourceLan, targetLan, false);
            }
            Application.DoEvents();
            //用户词典和术语库索引
            string[] strs2;
            string[] strs3;
            // When the system dictionary has no match, the user dictionary and term engines are
            // asked with the flag set to true instead of false, giving them a second route to
            // produce names.
            if (strs1.Length < 1)//如果系统词库里没找到 
            {
                strs2 = GlobalEngines.dictEngines.GetWordIndexNames(wordName, sourceLan, targetLan, true);
                strs3 = GlobalEngines.termEngines.GetWordIndexNames(wordName, sourceLan, targetLan, true);
            }
            else
            {
                strs2 = GlobalEngines.dictEngines.GetWordIndexNames(wordName, sourceLan, targetLan, false);
                strs3 = GlobalEngines.termEngines.GetWordIndexNames(wordName, sourceLan, targetLan, false);
            }
            Application.DoEvents();
            string[] strs4;
            if (isAll)
            {
                // The network engine is queried on every call with both flags true. Here the call
                // does not depend on Global.isAppNetVer, unlike in the meaning and sentence
                // lookups.
                strs4 = GlobalNetEngines.netDictEngine.GetWordIndexNames("", sourceLan, targetLan, true, true);
            }
            else
            {
                strs4 = GlobalNetEngines.netDictEngine.GetWordIndexNames(wordName, sourceLan, targetLan, true, true);
            }
            Application.DoEvents();
            // Merged in the order network, system, user, term. RemoveRepeatStrings keeps the first
            // of any case-insensitive duplicates, but SortStrings then re-orders by key, so the
            // list shown is sorted, not in source order.
            ArrayList arr = new ArrayList();
            arr.AddRange(strs4);
            arr.AddRange(strs1);
            arr.AddRange(strs2);
            arr.AddRange(strs3);
            Application.DoEvents();
            // Copies the ArrayList into a string array, because the dedupe and sort helpers take
            // the array by ref and replace it.
            int i = arr.Count;
            strs = new string[i];
            for (int j = 0; j < i; j++)
            {
                strs[j] = (string)arr[j];
            }
            Application.DoEvents();
            RemoveRepeatStrings(ref strs);
            Application.DoEvents();
            // Besides sorting, this drops names that do not start with the query prefix or that
            // start with -, ", # or <, so the list can shrink here.
            SortStrings(ref strs, wordName, sourceLan);
            Application.DoEvents();
       		return strs;
        }
        //根据输入，取得单词释义
        private Word[] GetWordMeanings(string wordName, int sourceLan, int targetLan)
        {
            // Null or blank input returns an empty array before any engine is called.
            if (wordName == null) return new Word[0];
            wordName = wordName.Trim();
            if (wordName.Length < 1) return new Word[0];
            Word[] w0 = new Word[0];
            // A SelectedDomains value of "-10000" skips the system and user dictionaries. "-1"
            // keeps their results unfiltered. Any other value filters them through
            // Share.GetFilterWordsBySelectedDomains with SelectedDomainArr.
            if (Global.SelectedDomains != "-10000")
            {
            	w0 = GlobalEngines.sysDictEngines.SearchWord(wordName, sourceLan, targetLan);
	            if(Global.SelectedDomains!="-1"){
					w0 = Share.GetFilterWordsBySelectedDomains(w0, Global.SelectedDomainArr);
				}            	
            }
            Word[] w1, w2;
            // If the query runs in the configured direction, the Selected* engine-name lists are
            // used. If DoSearch switched direction, the DeWay* lists are used. Term engine results
            // are never domain-filtered and are fetched even under "-10000".
            if (sourceLan == Global.SourceLan)
            {
            	w1=new Word[0];
            	if (Global.SelectedDomains != "-10000")
            	{
	                w1 = GlobalEngines.dictEngines.SearchWord(wordName, sourceLan, targetLan, Global.SelectedDictEngineNames);
		            if(Global.SelectedDomains!="-1"){
						w1 = Share.GetFilterWordsBySelectedDomains(w1, Global.SelectedDomainArr);
					}            	
	            }
                w2 = GlobalEngines.termEngines.SearchWord(wordName, sourceLan, targetLan, Global.SelectedTermEngineNames);
            }
            else
            {
            	w1=new Word[0];
            	if (Global.SelectedDomains != "-10000")
            	{
	                w1 = GlobalEngines.dictEngines.SearchWord(wordName, sourceLan, targetLan, Global.DeWaySelectedDictEngineNames);
		            if(Global.SelectedDomains!="-1"){
						w1 = Share.GetFilterWordsBySelectedDomains(w1, Global.SelectedDomainArr);
					}            	
	            }
                w2 = GlobalEngines.termEngines.SearchWord(wordName, sourceLan, targetLan, Global.DeWaySelectedTermEngineNames);
            }
            Word[] w3 = new Word[0] ;

            //专业筛选
            if (Global.isAppNetVer)
            {
            	if (sourceLan == Global.SourceLan)
            	{
            		if (Global.SelectedDomains != "-10000")
            		{
		                w3 = GlobalNetEngines.netDictEngine.SearchWord(wordName, sourceLan, targetLan, true, true, Global.NetSelectedDictEngineNames, Global.NetSelectedTermEngineNames);
			            if(Global.SelectedDomains!="-1"){
							w3 = Share.GetFilterWordsBySelectedDomains(w3, Global.SelectedDomainArr);
						}	            	
		            }
            		else
            		{
		                // Under "-10000" the network call passes false as the first flag and an
		                // empty dictionary-name list, keeps the term-engine names, and applies no
		                // domain filter.
		                w3 = GlobalNetEngines.netDictEngine.SearchWord(wordName, sourceLan, targetLan, false, true, "", Global.NetSelectedTermEngineNames);
            		}
            	}
            	else
            	{
            		if (Global.SelectedDomains != "-10000")
            		{
		                w3 = GlobalNetEngines.netDictEngine.SearchWord(wordName, sourceLan, targetLan, true, true, Global.DeWayNetSelectedDictEngineNames, Global.DeWayNetSelectedTermEngineNames);
			            if(Global.SelectedDomains!="-1"){
							w3 = Share.GetFilterWordsBySelectedDomains(w3, Global.SelectedDomainArr);
						}		            	
            		}
		            else
		            {
		                w3 = GlobalNetEngines.netDictEngine.SearchWord(wordName, sourceLan, targetLan, false, true, "", Global.DeWayNetSelectedTermEngineNames);
            		}
                }
            }
            // Order is network, term, user, system. RemoveRepeatWords1 keeps the first copy of a
            // duplicate, so an entry also found in an earlier source keeps that source's label,
            // and the listing follows this order.
            ArrayList arr = new ArrayList();
            arr.AddRange(w3);
            arr.AddRange(w2);
            arr.AddRange(w1);
            arr.AddRange(w0);
            int j = arr.Count;
            Word[] w4 = new Word[j];
            for (int i = 0; i < j; i++)
            {
                w4[i] = (Word)arr[i];
            }
            //去除一些错误的单词释义
            RemoveErrWords(ref w4);
            //去除重复单词释义
            RemoveRepeatWords1(ref w4);
            
            return w4;
        }
        /// <summary>
        /// Drops every word whose Meaning begins with one of the listed ASCII or full-width
        /// punctuation marks. For example, a meaning of "; adj." or "，名词" is removed. An empty
        /// array returns at once, and the caller's array is replaced through ref.
        /// </summary>
        public void RemoveErrWords(ref Word[] words){
        	if(!(words.Length > 0)) return;
        	ArrayList arr = new ArrayList();
        	Word w1;
            for (int i = 0; i < words.Length; i++)
            {
            	w1 = words[i];
  				if(w1.Meaning.StartsWith("."))continue;
  				if(w1.Meaning.StartsWith("．"))continue;
  				if(w1.Meaning.StartsWith("/"))continue;
  				if(w1.Meaning.StartsWith("&"))continue;
  				if(w1.Meaning.StartsWith("／"))continue;
  				if(w1.Meaning.StartsWith("＆"))continue;
  				if(w1.Meaning.StartsWith("]"))continue;
  				if(w1.Meaning.StartsWith(")"))continue;
  				
				if(w1.Meaning.StartsWith(","))continue;
				if(w1.Meaning.StartsWith(";"))continue;
				if(w1.Meaning.StartsWith("、"))continue;
				if(w1.Meaning.StartsWith("，"))continue;
				if(w1.Meaning.StartsWith("；"))continue;
				arr.Add(words[i]);
            }
            Word[] w2 = new Word[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
            	w2[i] = (Word)arr[i];
            }
            // Replaces the caller's reference with the filtered copy; the array passed in is not
            // changed.
            words = w2;
        }
        //获得样本句子
        private Sent[] GetWordSampleSents(string wordName, int sourceLan, int targetLan)
        {
            // Null or blank input returns no sentences.
            if (wordName == null) return new Sent[0];
            wordName = wordName.Trim();
            if (wordName.Length < 1) return new Sent[0];
            // Every sentence lookup in this method passes the same value, 20, as its fourth
            // argument.
            Sent[] sents = GlobalEngines.sysSentEngines.GetIncludeSents(wordName, sourceLan, targetLan, 20);

            Sent[] s2;
            // As with meanings, the memory-engine name list depends on whether the query runs in
            // the configured direction or the reversed one.
            if (Global.SourceLan == sourceLan)
                s2 = GlobalEngines.memEngines.GetIncludeSents(wordName, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
            else
                s2 = GlobalEngines.memEngines.GetIncludeSents(wordName, sourceLan, targetLan, 20, Global.DeWaySelectedMemEngineNames);
            Sent[] s0 = new Sent[0];
            if (Global.isAppNetVer)
            {
            	if (Global.SourceLan == sourceLan)
            	{
                	s0 = GlobalNetEngines.netSentEngine.GetIncludeSents(wordName, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
            	}
            	else
            	{
                	s0 = GlobalNetEngines.netSentEngine.GetIncludeSents(wordName, sourceLan, targetLan, 20, true, Global.DeWayNetSelectedMemEngineNames);
            		
            	}
            }
            // Base results are stacked network, memory, system. Sentences for inflected forms are
            // appended after them, and the array is returned in that order with no dedupe or sort.
            ArrayList arr = new ArrayList();
            arr.AddRange(s0);
            arr.AddRange(s2);
            arr.AddRange(sents);
                        
            //“-ed”,“-ing”,“-ies”,“-es” or verb
            //-ed(like pushed,turned),-ing(like missing,pouring),-s(turns),-ies(copies),-es(kisses),
            //rule1:(-e,-ed)
            //rule2:(-y,-ies) 不考虑*y-ed
            //rule3:else(verb,-ed)、(verb,-es)、(verb,-ing)、(-s)
            string newWord = "";
            // Inflected forms are tried only for a single English word of two or more characters,
            // when the configured source language is English too. So these lookups always run in
            // the configured direction, which is why they use the plain Selected* and NetSelected*
            // name lists.
            if (wordName.Length >= 2 & wordName.IndexOf(" ") < 0 & sourceLan == (int)Lans.En & Global.SourceLan==(int)Lans.En)
            {
            	Sent[] s1,s3,s5,s6,s7,s8;
                // Words ending in e get +d, +s and a form with the trailing e replaced by ing. For
                // "move" that means "moved", "moves" and "moving". TrimEnd removes every trailing
                // e, not just one.
                if (wordName.EndsWith("e"))
                {
                    newWord = wordName + "d";
                    s1 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
                    arr.AddRange(s1);
					if (Global.isAppNetVer)
					{
						s3 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s3);
					}
	                newWord = wordName + "s";
	                s5 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
	                arr.AddRange(s5);
					if (Global.isAppNetVer)
					{
						s6 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s6);
					}
                    newWord = wordName.TrimEnd('e') + "ing";
                    s7 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
                    arr.AddRange(s7);
					if (Global.isAppNetVer)
					{
						s8 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s8);
					}
                }
                else if (wordName.EndsWith("y"))
                {
                    newWord = wordName + "ed";
                    s1 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
                    arr.AddRange(s1);
					if (Global.isAppNetVer)
					{
						s3 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s3);
					}
                    newWord = wordName.TrimEnd('y') + "ies";
                    s5 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
                    arr.AddRange(s5);
					if (Global.isAppNetVer)
					{
						s6 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s6);
					}
                    newWord = wordName + "ing";
                    s7 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
                    arr.AddRange(s7);
					if (Global.isAppNetVer)
					{
						s8 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s8);
					}
                }
                else
                {
                    newWord = wordName + "ed";
                    s1 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
                    arr.AddRange(s1);
					if (Global.isAppNetVer)
					{
						s3 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s3);
					}

                    newWord = wordName + "s";
                    s5 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
                    arr.AddRange(s5);
					if (Global.isAppNetVer)
					{
						s6 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s6);
					}

                    newWord = wordName + "ing";
                    s7 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
                    arr.AddRange(s7);
					if (Global.isAppNetVer)
					{
						s8 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s8);
					}

                    newWord = wordName + "es";
                    s7 = GlobalEngines.memEngines.GetIncludeSents(newWord, sourceLan, targetLan, 20, Global.SelectedMemEngineNames);
                    arr.AddRange(s7);
					if (Global.isAppNetVer)
					{
						s8 = GlobalNetEngines.netSentEngine.GetIncludeSents(newWord, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
						arr.AddRange(s8);
					}
                }

            }
            // Copies the ArrayList into a typed array in the same order.
            int j = arr.Count;
            Sent[] sents4 = new Sent[j];
            for (int i = 0; i < j; i++)
            {
                sents4[i] = (Sent)arr[i];
            }


            return sents4;
        }
        //取得到的单词释义
        private string GetWordMeaningsText(Word[] words)
        {
            // An empty word array yields an empty string. DoSearch checks the length to decide
            // whether to print the meanings heading.
            StringBuilder sb = new StringBuilder();
            if (words.Length > 0)
            {
                string sa = "";
                for (int i = 0; i < words.Length; i++)
                {
                    // Default source tag, built from the domain name of Domain combined with
                    // ExString.
                    sa = " [" + Global.GetDomainNameById2(words[i].Domain, words[i].ExString) + "] ";
                    // For Types 0 entries, ExId 1 replaces the tag with the text Share.Get2String
                    // takes from ExString at '|', or "通用" when that text is blank. Otherwise the
                    // domain name is looked up with an empty ExString.
                    if (words[i].Types == 0)
                    {
                    	if(words[i].ExId==1){
    						string engineName = Share.Get2String(words[i].ExString, '|').Trim();
    						if(engineName.Length<1)
    							engineName = "通用";
                        	sa = string.Format(" [{0}] ", engineName);
                        }
                    	else
                            sa = " [" + Global.GetDomainNameById2(words[i].Domain, "") + "] ";
                    }
                    
                    // Suffix after the meaning. Non-zero Types get the file name taken from
                    // VarString. Types 0 gets " [System] " when IsDictQueryShowSystem is set,
                    // except when 装备 sits in ExString at an index above zero.
                    string toEngineName="";
                    if (words[i].Types != 0)
                    {
                        toEngineName = toEngineName + " [" + Share.GetFileNameFromWholeName(words[i].VarString) + "] ";
                    }
                    else
                    {
						//排除掉系统-m-s-装备词典
                        if (words[i].ExString.IndexOf("装备") > 0)
                        {
                        }                    	
                        else
						{						
	                        if (Global.IsDictQueryShowSystem)
	                        {
	                            toEngineName += " [System] ";
	                        }
	                    }
                    }
                    // A VarInt of 1000 on a non-zero Types entry marks a network result: "(Net)"
                    // is added, then the owner's user name and real name from UserId.
                    if (words[i].VarInt == 1000)
                    {
                        if (words[i].Types != 0)
                        {
                            toEngineName += "(Net)";
                        }
                    }
                    if (words[i].VarInt == 1000)
                    {
                        if (words[i].Types != 0)
                        {
                            string userName = "", trueName = "";
                            Global.GetUserNameAndTrueNameById(words[i].UserId, ref userName, ref trueName);
                            toEngineName += string.Format("[{0}|{1}]", userName, trueName);
                        }
                    }
                    // Only non-zero Types entries show their CreateDate.
                    if (words[i].Types != 0)
                    {
                        toEngineName = toEngineName + " " + words[i].CreateDate + " ";
                    }
                    // ExInt 1 marks an abbreviation, shown in braces with the Remark if it has
                    // one. Otherwise a non-blank Remark is shown in braces alone.
                    if (words[i].ExInt == 1)
                    {
                        if (words[i].Remark.Trim().Length > 0)
                        {
                            toEngineName = toEngineName + "{缩略语：" + words[i].Remark.Trim() + "}";
                        }
                        else
                        {
                            toEngineName += "{缩略语}";
                        }
                    }
                    else
                    {
                        if (words[i].Remark.Trim().Length > 0)
                        {
                            toEngineName = toEngineName + "{" + words[i].Remark.Trim() + "}";
                        }
                    }
                    
                    // Example: the first word with tag " [X] ", meaning "apple" and suffix "
                    // [System] " becomes "    1. [X] apple [System] " followed by CRLF.
                    sb.Append("    " + (i + 1) + "." + sa + words[i].Meaning + toEngineName + "\r\n");
                }
            }
            return sb.ToString();
        }
        //取得到的例句
        private string GetSampleSentsText(Sent[] sents)
        {
            // Each sentence takes three lines plus a blank one: a source line starting with "->",
            // then the numbered source text, then its meaning.
            StringBuilder sb = new StringBuilder();
            if (sents.Length > 0)
            {
                for (int i = 0; i < sents.Length; i++)
                {
                    string str1 = " ";
                    // The source label is the file name taken from VarString. Network sentences
                    // (VarInt 1000) also get "(Net)" and the owner's user and real names.
                    str1 = str1 + "[" + Share.GetFileNameFromWholeName(sents[i].VarString) + "]";
                    if (sents[i].VarInt == 1000) str1 += "(Net)";
                    if (sents[i].VarInt == 1000)
                    {
                        string userName = "", trueName = "";
                        Global.GetUserNameAndTrueNameById(sents[i].UserId, ref userName, ref trueName);
                        str1 += string.Format("[{0}|{1}]", userName, trueName);
                    }
                    sb.Append("     ->" + str1 + "\r\n");
                    sb.Append("    " + (i + 1) + ". " + sents[i].Source + "\r\n");
                    sb.Append("      " + sents[i].Meaning  + "\r\n\r\n");
                }
            }
            return sb.ToString();
        }
        //在索引里框中添加词汇索引
        private void AddWordIndexNamesToListView(string[] indexNames, ListView lv)
        {
            // The list is cleared even if indexNames is empty, so a search that finds nothing
            // leaves the index pane blank.
            if (lv == null) return;
            lv.Items.Clear();
            // A name is skipped when its first character is in this set.
            string chars=@"-1234567890!~@#$%^&*[],./?;:'{}\+①②③";
            string tmpStr = "";
            string tmpStr1 = "";
            for (int i = 0; i < indexNames.Length; i++)
            {
                tmpStr = indexNames[i];
                if (tmpStr == null)
                {
                    continue;
                }
                tmpStr = tmpStr.Trim();
                // Null and blank names are skipped before the first character is read, so
                // tmpStr[0] always has a character to read.
                if (tmpStr.Length < 1) continue;
                tmpStr1 = tmpStr[0].ToString();
                if (chars.IndexOf(tmpStr1) >= 0) continue;
                // Names containing !, ?, :, ; or an em dash are skipped anywhere in the text, not
                // only at the start.
                if (tmpStr.IndexOf("!") >= 0) continue;
                if (tmpStr.IndexOf("?") >= 0) continue;
                if (tmpStr.IndexOf(":") >= 0) continue;
                if (tmpStr.IndexOf(";") >= 0) continue;
                if (tmpStr.IndexOf("—") >= 0) continue;
                // Skips names that start with "( " or "(a)", or that end with -, a comma, ( or 〔.
                if (tmpStr.StartsWith("( ")) continue;
                if (tmpStr.StartsWith("(a)")) continue;
                if (tmpStr.EndsWith("-")) continue;
                if (tmpStr.EndsWith(",")) continue;
                if (tmpStr.EndsWith("(")) continue;
                if (tmpStr.EndsWith("〔")) continue;
                //如果只包含一对括号中的一个符号
                if ((tmpStr.IndexOf("(") >= 0 & tmpStr.IndexOf(")") < 0) | (tmpStr.IndexOf("（") >= 0 & tmpStr.IndexOf("）") < 0)) continue;
                // Rejects a name holding only one half of an ASCII or full-width bracket pair.
                // "apple (fruit" is dropped, while "apple (fruit)" is kept. Only presence is
                // checked, not counts.
                if ((tmpStr.IndexOf("(") < 0 & tmpStr.IndexOf(")") >= 0) | (tmpStr.IndexOf("（") < 0 & tmpStr.IndexOf("）") >= 0)) continue;
                lv.Items.Add(tmpStr);
                // State image 0 from imageList is set on each row just added.
                lv.Items[lv.Items.Count - 1].StateImageIndex = 0;
            }
        }
        //添加检索词汇到历史记录中
        private void AddWordNameToHistory(string wordName)
        {
            // Null or blank words are never stored.
            if (wordName == null) return;
            wordName = wordName.Trim();
            if (wordName.Length < 1) { return; }
            
            // Any failure while editing the history is swallowed, so the search that follows still
            // runs.
            try
            {
                if (edtInput.Items != null)
                {
                    try
                    {
                        // Removing first, then inserting at index 0, moves a repeated word to the
                        // top instead of listing it twice. The match is exact and case-sensitive.
                        edtInput.Items.Remove(wordName);
                    }
                    catch
                    {
                    }
                    edtInput.Items.Insert(0, wordName);
                }
                else
                {
                    edtInput.Items.Insert(0, wordName);
                }
            }
            catch
            {
            }
        }
        //清除历史记录
        private void ClearQueryHistory()
        {
            edtInput.Items.Clear();
        }

        //开始检索
        public void DoSearch(string wordName, bool isChangeWordIndex)
        {
            // A null query does nothing; an empty string is a valid query that lists the whole
            // index.
            if (wordName == null) return;
            // Claims this call's sequence number. Every later "seq != searchSeq" check returns
            // early once a newer call has started.
            int seq = ++searchSeq;
            // The edit box shows the query after TrimSpecialChar with its case kept, but all
            // lookups use the trimmed, lowercased form.
            wordName = Share.TrimSpecialChar(wordName);
            edtInput.Text = wordName;
            wordName = wordName.Trim().ToLower();
            int sourceLan =Global.SourceLanguage.id;
            int targetLan =Global.TargetLanguage.id;
            bool isSwitch = false;
            // Direction switching applies only to the English and simplified-Chinese pair. Other
            // language pairs always search in the configured direction.
            if (sourceLan == (int)Lans.En && targetLan == (int)Lans.CnSimple ||
                sourceLan == (int)Lans.CnSimple && targetLan == (int)Lans.En)
            {
                isSwitch = true;
            }
            try
            {
                if (isSwitch)
                {
                    // Example: with English to Chinese configured, "苹果" starts with a character
                    // that IsChineseChar accepts, so the search runs Chinese to English. "apple"
                    // runs English to Chinese.
                    if (wordName.Length > 0)
                    {
                        if (IsChineseText(wordName))
                        {
                            sourceLan = (int)Lans.CnSimple;
                            targetLan = (int)Lans.En;
                        }
                        else
                        {
                            sourceLan = (int)Lans.En;
                            targetLan = (int)Lans.CnSimple;
                        }
                    }
                }
                richWordDetails.Clear();
                Application.DoEvents();
                if (seq != searchSeq) return;
                //词语释义
                Word[] words = GetWordMeanings(wordName, sourceLan, targetLan);
                string ss2 = GetWordMeaningsText(words);
                // The meanings heading is printed only when some meaning text exists.
                if (ss2.Length > 1)
                {
                    richWordDetails.AppendText("\r\n");
                    richWordDetails.AppendText(" 单词词义:\r\n");
                    richWordDetails.AppendText(ss2);
                }
                Application.DoEvents();
                if (seq != searchSeq) return;
                //相关例句
                Sent[] sents = GetWordSampleSents(wordName, sourceLan, targetLan);
                string ss1 = GetSampleSentsText(sents);
                if (ss1.Length > 1)
                {
                    // pos marks the end of the meanings text, so only the example section is
                    // highlighted. The first Find starts at pos + 2, past the "\r\n" appended just
                    // below, and each later one just past the previous hit.
                    int pos = richWordDetails.Text.Length;
                    int next = pos + 2;
                    // Languages written with spaces use whole-word matching so a short query does
                    // not light up inside longer words. If the direction was switched, the query
                    // is in the configured target language, so that language's setting decides.
                    bool isSpaced = Global.SourceLanInfo.IsSpacedLanguage;
                    if (sourceLan != Global.SourceLanguage.id)
                    {
                        isSpaced = Global.TargetLanInfo.IsSpacedLanguage;
                    }
                    richWordDetails.AppendText("\r\n");
                    richWordDetails.AppendText(" 相关例句:\r\n");
                    richWordDetails.AppendText(ss1);
                    try
                    {
                        do
                        {
                            if (isSpaced)
                            {
                                // Find returns -1 when nothing more matches, which ends the loop.
                                // Each hit moves next past itself, so the scan always moves
                                // forward.
                                pos = richWordDetails.Find(wordName, next, richWordDetails.Text.Length - 1, RichTextBoxFinds.WholeWord);
                            }
                            else
                            {
                                pos = richWordDetails.Find(wordName, next, richWordDetails.Text.Length - 1, RichTextBoxFinds.None);
                            }
                            if (pos > 0)
                            {
                                next = pos + wordName.Length;
                                richWordDetails.Select(pos, wordName.Length);
                                // The selection is made first and then coloured, so each hit keeps
                                // its yellow background after the selection moves on.
                                helperTT.SetSelectioBackColor(richWordDetails, Color.Yellow);
                            }
                        }
                        while (pos > 0);
                    }
                    catch
                    {
                    }
                }
                Application.DoEvents();
                if (seq != searchSeq) return;
                // Index clicks pass false so the list the user is clicking in is not rebuilt under
                // the cursor.
                if (isChangeWordIndex)
                {
                    string[] indexNames = GetWordIndexNames(wordName, sourceLan, targetLan);
                    // Checked again because GetWordIndexNames pauses for events several times.
                    if (seq != searchSeq) return;
                    AddWordIndexNamesToListView(indexNames, lvIndex);
                    for (int i = 0; i < lvIndex.Items.Count; i++)
                    {
                        // Only the first exact case-insensitive match is coloured blue; the loop
                        // stops there.
                        if (wordName.ToLower() == lvIndex.Items[i].Text.ToLower())
                        {
                            lvIndex.Items[i].ForeColor = Color.Blue;
                            break;
                        }
                    }
                }
                Application.DoEvents();
                // Clears the last highlight selection and puts the caret at the start of the text.
                richWordDetails.Select(0, 0);
            }
            catch (Exception ex)
            {
                // Any exception from the engines or from formatting is shown to the user, and the
                // text written so far stays in place.
                MessageBox.Show(ex.Message);
            }
            finally
            {
            }
        }
        public bool IsChineseText(string text)
        {
            // Decided by the first non-space character only. "苹果 apple" counts as Chinese, "apple
            // 苹果" does not; null or blank gives false.
            if (text == null) return false;
            text = text.Trim();
            if (text.Length < 1) return false;
            return IsChineseChar(text[0]);
        }
        //判断一个字符是否是英文字符
        public bool IsEnglishChar(char AChar)
        {
        	// Matches only the 26 ASCII letters, in either case, by comparing the lowercased
        	// character with each entry.
        	string[] engList={"a","b","c","d","e",
        					"f","g","h","i","j",
        					"k","l","m","n","o",
        					"p","q","r","s","t",
        					"u","v","w","x","y","z"};
        	bool m;
            m= false;
            for (int i = 0; i < engList.Length; i++)
            {
                if (AChar.ToString().ToLower() == engList[i])
                {
                	m = true;
                    break;
                }
            }
            return m;
        }
        //判断一个字符是否是中文字符
        public bool IsChineseChar(char aChar)
        {
        		// Any character that is not an ASCII letter, digit, control, punctuation or
        		// separator counts. So symbols such as '+' and letters such as 'é' also return
        		// true.
        		bool b = 
	            (IsEnglishChar(aChar) == false) &&
	            (char.IsNumber(aChar) == false) &&
	            (char.IsControl(aChar) == false) &&
	            (char.IsPunctuation(aChar) == false) &&
	            (char.IsSeparator(aChar) == false);
	        	return b;
        }
        //取得一段文本开头以中文为主的前若干个字符的字符串，直到碰到英文字母为止
        public string GetPreChineseStringFromText(string AText, int AMaxNum)
        {
            // Lowercases the text, keeps at most AMaxNum - 1 characters, then cuts at the first
            // ASCII letter.
            AText = AText.Trim().ToLower();
            if (AText == "")
            {
                return AText;
            }
            // Example: "中文abc" with AMaxNum 10 keeps all 5 characters, finds 'a' at index 2 and
            // returns "中文". Text that starts with a letter returns "".
            AText = AText.Substring(0, Math.Min(AText.Length, AMaxNum - 1));
            int P = AText.Length;
            for (int i = 0; i < AText.Length; i++)
            {
                if (IsEnglishChar(AText[i]))
                {
                    P = i;
                    break;
                }
            }
            if (P > 0)
            {
                return AText.Substring(0, P);
            }
            else
            {
                return "";
            }
        }
        //实行去重复
        /// <summary>
        /// 除去相同的字符串
        /// </summary>
        /// <param name="strings">原字符串</param>
        public void RemoveRepeatStrings(ref string[] strings)
        {
            // Fewer than two entries need no work. Otherwise the first of each group equal after
            // trim and lowercase is kept, in original order. ["Apple", "apple ", "pear"] becomes
            // ["Apple", "pear"].
            if (strings.Length < 2) return;
            ArrayList arr = new ArrayList();
            string str, str1;
            arr.Add(strings[0]);
            bool flag;
            for (int i = 1; i < strings.Length; i++)
            {
                str = strings[i];
                flag = false;
                for (int j = 0; j < arr.Count; j++)
                {
                    str1 = (string)arr[j];
                    flag = (str.Trim().ToLower() == str1.Trim().ToLower());
                    if (flag) break;
                }
                if (flag) continue;
                arr.Add(strings[i]);
            }
            string[] strs = new string[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
                strs[i] = (string)arr[i];
            }
            strings = strs;
        }
        //实行排序
        /// <summary>
        /// 使字符串按排序排列
        /// </summary>
        /// <param name="strings">原字符串</param>
        public void SortStrings(ref string[] strings)
        {
            if (strings == null) return;
            if (strings.Length < 2) return;
            // SortedList orders its keys with the default comparer, so the result comes back
            // sorted.
            SortedList sl = new SortedList();
            int i = 0;
            while (i < strings.Length)
            {
                try
                {
                    // Adding an exact duplicate or a null key throws; the catch drops that entry.
                    sl.Add(strings[i], null);
                }
                catch
                {
                }
                i = i + 1;
            }
            // The original array is reused only when nothing was dropped; otherwise a shorter
            // array is made.
            string[] strs = strings;
            if (sl.Count != strings.Length)
            {
                strs = new string[sl.Count];
            }
            for (i = 0; i < sl.Count; i++)
            {
                strs[i] = (string)sl.GetKey(i);
            }
            strings = strs;
        }
        public void SortStrings(ref string[] strings, string name, int sourceLan)
        {
            if (strings == null) return;
            if (strings.Length < 2) return;
            // The prefix rule depends on the language the query is in; in the reversed direction
            // that is the configured target language.
            bool isSpaced = Global.SourceLanInfo.IsSpacedLanguage;
            if (sourceLan != Global.SourceLan) isSpaced = Global.TargetLanInfo.IsSpacedLanguage;
            string name1 = name;
            if (isSpaced)
            {
                // For spaced languages the prefix is what Share.Get1String returns for a space
                // separator, lowercased and trimmed. If that is empty, the whole name is used.
                name1 = Share.Get1String(name, ' ').ToLower().Trim();
                if (name1.Length < 1) name1 = name;
            }
            else
            {
                // For other languages the prefix is the first character. With name "苹果" the prefix
                // is "苹", so "苹果树" stays and "香蕉" is dropped. An empty name gives an empty prefix,
                // which every string matches.
                name1 = name.Length > 0 ? name.Substring(0, 1).ToLower() : "";
            }
            SortedList sl = new SortedList();
            int i = 0;
            while (i < strings.Length)
            {
                try
                {
                    // Strings starting with -, ", # or < are left out, as is any string whose
                    // lowercase form lacks the prefix. Null entries and duplicate keys throw
                    // inside the try and are dropped.
                    if (!(strings[i].StartsWith("-") | strings[i].StartsWith("\"") | strings[i].StartsWith("#") | strings[i].StartsWith("<")))
                    {
                        if (strings[i].ToLower().StartsWith(name1))
                        {
                            sl.Add(strings[i], null);
                        }
                    }
                }
                catch
                {
                }
                i = i + 1;
            }
            string[] strs = strings;
            // The output is a new array whenever any entry was dropped, so its length can be
            // smaller than the input.
            if (sl.Count != strings.Length)
            {
                strs = new string[sl.Count];
            }
            for (i = 0; i < sl.Count; i++)
            {
                strs[i] = (string)sl.GetKey(i);
            }
            strings = strs;
        }
        //除去相同的释义（词语、释义和来源都相同）
        public void RemoveRepeatWords1(ref Word[] words)
        {
            // Two words count as the same when Name matches after trimming (case-sensitive), and
            // Meaning and VarString match after trim and lowercase. The earliest copy is kept, and
            // with it its source.
            if (words.Length < 2) return;
            ArrayList arr = new ArrayList();
            Word w1 = new Word();
            Word w2 = new Word();
            arr.Add(words[0]);
            bool flag;
            for (int i = 1; i < words.Length; i++)
            {
                w1 = words[i];
                flag = false;
                for (int j = 0; j < arr.Count; j++)
                {
                    w2 = (Word)arr[j];
                    flag = (w1.Name.Trim() == w2.Name.Trim() && w1.Meaning.Trim().ToLower() == w2.Meaning.Trim().ToLower() && w1.VarString.Trim().ToLower() == w2.VarString.Trim().ToLower());
                    if (flag) break;
                }
                if (flag) continue;
                arr.Add(words[i]);
            }
            Word[] words1 = new Word[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
                words1[i] = (Word)arr[i];
            }
            words = words1;
        }
        
        /// <summary>
        /// Looser variant: only Types 0 words are checked, against Name and Meaning, and VarString
        /// is ignored. Words with non-zero Types are always kept.
        /// </summary>
        public void RemoveRepeatWords(ref Word[] words)
        {
            if (words.Length < 2) return;
            ArrayList arr = new ArrayList();
            Word w1 = new Word();
            Word w2 = new Word();
            arr.Add(words[0]);
            bool flag;
            for (int i = 1; i < words.Length; i++)
            {
                w1 = words[i];
                flag = false;
                if (w1.Types == 0)
                {
                    for (int j = 0; j < arr.Count; j++)
                    {
                        w2 = (Word)arr[j];
                        flag = (w1.Name.Trim() == w2.Name.Trim() && w1.Meaning.Trim().ToLower() == w2.Meaning.Trim().ToLower());
                        if (flag) break;
                    }
                }
                if (flag) continue;
                arr.Add(words[i]);
            }
            Word[] words1 = new Word[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
                words1[i] = (Word)arr[i];
            }
            words = words1;
        }
        //实行去重复
        public void RemoveRepeatSents(ref Sent[] sents)
        {
            // Sentences count as duplicates when both Source and Meaning match after trim and
            // lowercase; the first copy is kept.
            if (!(sents.Length>1)) return;
            ArrayList arr = new ArrayList();
            Sent w1 = new Sent();
        	Sent w2 = new Sent();
            arr.Add(sents[0]);
            bool flag;
            for (int i = 1; i < sents.Length; i++)
            {
                w1 = sents[i];
                flag = false;
                for (int j = 0; j < arr.Count; j++)
                {
                    w2 = (Sent)arr[j];
                    flag = (w1.Source.Trim().ToLower() == w2.Source.Trim().ToLower()
                    && w1.Meaning.Trim().ToLower() == w2.Meaning.Trim().ToLower());
                    if (flag) break;
                }
                if (flag) continue;
                arr.Add(sents[i]);
            }
            Sent[] sents1 = new Sent[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
                sents1[i] = (Sent)arr[i];
            }
            sents = sents1;
        }
        /// <summary>
        /// 句子排序
        /// </summary>
        /// <param name="sents"></param>
        public Sent[] SortSents(Sent[] sents)
        {
        	// Ordering is left entirely to Share.SortSents.
        	return Share.SortSents(sents);
        }
        //取得前几个句子
        public Sent[] GetTopSents(Sent[] sents, int top)
        {
            // When the array has no more than top items, the same array is returned. Otherwise a
            // new array holds the first top items.
            Sent[] sents1;
            if (sents.Length > top)
            {
                sents1 = new Sent[top];
                for (int i = 0; i < top; i++)
                {
                    sents1[i] = sents[i];
                }
            }
            else
            {
                sents1 = sents;
            }
            return sents1;
        }

        #endregion
 		private void pnlTop_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// New search, its separator and copy are enabled only when the selection holds non-space
        /// text. The view-selection item is always enabled.
        /// </summary>
        private void contextMenuResult_Popup(object sender, EventArgs e)
        {
        	string s = richWordDetails.SelectedText.Trim();
            if (s.Length < 1)
            {
                miNewSearch.Enabled = false;
                miSpliter1.Enabled = false;
                miCopyToClip.Enabled = false;
            }
            else
            {
                miNewSearch.Enabled = true;
                miSpliter1.Enabled = true;
                miCopyToClip.Enabled = true;
            }
        }

        private void miCopyToClip_Click(object sender, EventArgs e)
        {
            // Copies the current selection of the result box to the clipboard.
            richWordDetails.Copy();
        }

        private void miNewSearch_Click(object sender, EventArgs e)
        {
            // Unlike the search button, this path keeps the selected text's case in the history.
            // DoSearch still lowercases it for the lookup.
            string s = richWordDetails.SelectedText.Trim();            
            if (s.Length < 1) return;
            AddWordNameToHistory(s); 
            DoSearch(s, true);
        	
        }

        /// <summary>
        /// KeyPreview is on, so these keys reach the form even while the combo box or list has
        /// focus.
        /// </summary>
        private void frmWordQuery_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                // With more than one character typed, Escape clears the query and goes back to the
                // full index. With zero or one character it closes the form, which the Closing
                // handler turns into a hide.
                if (edtInput.Text.Length > 1)
                {
                    edtInput.Text = "";
                    DoSearch("", true);
                }
                else
                {
                    Close();
                }

            }
            else if (e.KeyData == Keys.Return)
            {
                // Enter runs exactly the same path as clicking the search button, including the
                // history update.
                btnSearch_Click(null, System.EventArgs.Empty);


            }
        }

        private void lvIndex_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared; then no item is
            // selected, the word stays empty and nothing is searched.
            if (lvIndex.Items.Count < 1) return;
            string wordName = "";
            try
            {
                if (lvIndex.SelectedItems.Count > 0)
                {
                    wordName = lvIndex.SelectedItems[0].Text;
                }
            }
            catch
            {
            }
            if (wordName.Length < 1) return;
            // Passes false so the index list keeps its contents and the user's place in it.
            DoSearch(wordName, false);
        }

        private void frmWordQuery_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        	// Closing is cancelled and the form only hidden, so the same instance with its history
        	// and results can be shown again.
        	this.Hide();
        	e.Cancel = true;
        }


        private void frmWordQuery_Resize(object sender, EventArgs e)
        {
            // Minimizing hides the window instead of leaving it on the taskbar.
            if (WindowState == FormWindowState.Minimized)
            {
                this.Hide();
            }
        }

        private void frmWordQuery_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }
            // Each time the form becomes visible it is made topmost again, after
            // btnSearchNet_Click may have cleared that.
            this.TopMost = true;
        }

        private void edtInput_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // A null SelectedItem throws here and the catch drops it. A chosen item is already
                // in the history, so it is not added again.
                string s = this.edtInput.SelectedItem.ToString();
                DoSearch(s, true);
            }
            catch
            {
            }
        }
        
        private void 选择系统词库ToolStripMenuItem_Click(object sender, EventArgs e)
        {
			frmSysDatabaseSelect frm = new frmSysDatabaseSelect();
			// Each settings dialog is made topmost because this form is topmost and would
			// otherwise cover it.
			frm.TopMost = true;
			frm.ShowDialog();
        }

        private void 选择用户词库ToolStripMenuItem_Click(object sender, EventArgs e)
        {
			frmDatabaseSelect frm = new frmDatabaseSelect();
			frm.TopMost = true;
			frm.ShowDialog();
        }

        private void 打开屏幕取词ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        	// Opening and closing both post the same SWITCHGRASP message, so the main window
        	// decides the new state. PostMessage returns before it is handled, and the note label
        	// follows on the next timer tick.
        	OsApi.PostMessage(Global.MainFormHandle,UserMessage.SWITCHGRASP,0,0);
        }

        private void 关闭屏幕取词ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        	OsApi.PostMessage(Global.MainFormHandle,UserMessage.SWITCHGRASP,0,0);
        }

        private void 专业筛选ToolStripMenuItem_Click(object sender, EventArgs e)
        {
			frmDictSetup frm = new frmDictSetup();
			frm.TopMost = true;
			frm.ShowDialog();
        }

        private void 系统综合设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        	// System-wide settings are posted to the main window instead of being opened here.
        	OsApi.PostMessage(Global.MainFormHandle,UserMessage.SYSSETUP,0,0);
 		}

        private void button1_Click(object sender, EventArgs e)
        {
        	// The settings menu opens 25 by 13 pixels from the button's top-left corner, in button
        	// coordinates.
        	Point p = new Point(25,13);
        	contextMenuStrip1.Show(button1, p);
        }

        private void btnSearchNet_Click(object sender, EventArgs e)
        {
        	// The label set in the Load handler picks the branch. The example browser opens
        	// modeless, with topmost cleared on this form so the new window is not kept behind it.
        	if(btnSearchNet.Text=="例句浏览"){
	        	this.TopMost=false;
				var frm = new MemManager.frmMemViewer();
				frm.Show();
        	}
        	else{
	            try
	            {
	                // The query is URL-escaped into a web search address; the form then hides. Any
	                // failure to open the browser is swallowed.
	                Share.OpenWeb(string.Format("http://www.baidu.com/s?wd={0}",Uri.EscapeDataString(edtInput.Text.Trim())));
	                this.Hide();
	            }
	            catch
	            {
	            }
        	}
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        	// Runs every 300 ms from the designer-enabled timer. It keeps the note in step with
        	// Global.IsTextGraspOn, which the menu toggles change only through the main window.
        	if(!Global.IsTextGraspOn){
        		lblNote.Text = "提示：屏幕取词还未打开，状态为已关闭（可通过“设置”打开）";
        	}
        	else{
        		lblNote.Text = "提示：屏幕取词已经打开，状态为已开启";
        	}
        }

        private void miViewSelectText_Click(object sender, EventArgs e)
        {
        	// Shows the raw selection, even when it is empty.
        	MessageBox.Show(richWordDetails.SelectedText);
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        	// The system-dictionary choice is shown only in the professional version; the check
        	// runs each time the menu opens.
        	toolStripMenuItemSelectSysDict.Visible=Global.IsProfessionalVer;
        }
    }
}
