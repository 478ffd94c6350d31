using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
    /// <summary>
    /// 固定式翻译窗口：左边是原文（词汇框）和译文，右边是记忆库匹配、机器翻译、术语、非译元素和质量检查
    /// </summary>
    public partial class frmFixedTrans
    {
        private MainMenu mainMenu;
        private MenuItem mmiTrans, mmiConnectToWord, mmiConnectToExcel, mmiConnectToPowerPoint;
        private MenuItem mmiTransFormStyle, mmiFixedFormStyle, mmiFloatFormStyle, mmiPluginFormStyle, mmiProTaskInfo;
        private ContextMenu contextMenuSource, contextMenuTarget;
        private MenuItem pmiSourceSourceAndCutAndMeaning, pmiSourceSourceAndMeaning, menuItem145;
        private MenuItem pmiTargetMT, pmiTargetUndo, pmiTargetSwipToUpper, pmiTargetSwipToLower;
        private ContextMenuStrip contextMenuStripMT;
        private ToolStripMenuItem pmiMtAutoTrans, pmiMtAutoSelectMTResult;

        private SplitContainer splitMain, splitLeft;
        private Panel panel8;
        private ToolStrip toolStripSource, toolStripSource2, toolStripMeaning;
        private ToolStripButton tsbtnGetSent, tsbtnNextSent, tsbtn100Trans, tsbtnRestoreSource;
        private ToolStripDropDownButton tsbtnDBManager;
        private ToolStripMenuItem stpmiDictManager, stpmiTermManager, stpmiMemManager, stpmiDBSetup;
        private ToolStripButton tsbtnOnlySource, tsbtnSourceAndShortCut, tsbtnSourceAndShortCutAndMeaning, tsbtnSourceAndMeaning;
        private ToolStripButton tsbtnShowWordSelcet, tsbtnAddWord, tsbtnAddTerm;
        private ToolStripButton tsbtnIme, tsbtnFirstBig, tsbtnDeleteLeft, tsbtnDelete, tsbtnDeleteRight, tsbtnPaste;
        private ToolStripButton tsbtnCopySource, tsbtnGetBatchMeaning, tsbtnNormalWord, tsbtnSpecialChar, tsbtnMTTarget;
        private TextBox edtSource;
        private RichTextBox edtSourceContent, edtMeaningContent;

        private TabControl tabRight;
        private TabPage tpMem, tpMT, tpTerm, tpNotNeedTrans, tpQA;
        private ToolStrip toolStripSampleTop, toolStripMem, toolStripMem2, toolStripMT2, toolStripNotNeedTrans, toolStripQACheck;
        private ToolStripButton tsbtnMem, tsbtnTerm, tsbtnNotNeedTrans;
        private ToolStripButton tsbtnMemFirst, tsbtnMemPrev, tsbtnMemNext, tsbtnMemLast;
        private ToolStripLabel tslblMemInfo;
        private ToolStripButton tsbtnMemUseSample, tsbtnMemModifySample, tsbtnMemDeleteSample, tsbtnMTUse;
        private ToolStripButton tsbtnSelTerm, tsbtnSelNotNeedTrans, tsbtnQACheck;
        private Panel pnlSampleBody;
        private RichTextBox edtSampleSource, edtSampleTarget;
        private ComboBox cbxMTEngine;
        private Button btnMT;
        private CheckBox chbxMTAutoTrans;
        private RichTextBox edtSourceMT, edtResultMT;
        private ListView lvTermPage, lvNotNeedTrans;
        private CheckBox chbxQACheck, cbxCheckTerm;
        private CheckBox chbxQACheckTerm, chbxQACheckLong, chbxQACheckEmail, chbxQACheckNumber, chbxQACheckSymbol;
        private CheckBox chbxQACheckLeakage, chbxQACheckOther, chbxQACheckWeb, chbxQACheckUint;
        private TextBox edtQAResult;

        public frmFixedTrans()
        {
            InitializeComponent();
            this.wordBox = GlobalFace.wordBox;
            this.frmWordMeaningSelect = GlobalFace.frmWordMeaningSelect;
            this.mainFormHandle = GlobalFace.mainFormHandle;
            this.wordBox.Dock = DockStyle.Fill;
            this.wordBox.ContextMenu = contextMenuSource;
            this.panel8.Controls.Add(this.wordBox);
            this.wordBox.BringToFront();
            // 原文词汇框的标签事件交给 GlobalFace 的公共处理方法
            this.wordBox.WordClick += new EventHandler(GlobalFace.Word_Click);
            this.wordBox.WordMouseHover += new EventHandler(GlobalFace.WordMouseHover);
            this.wordBox.WordMouseLeave += new EventHandler(GlobalFace.WordMouseLeave);
            this.wordBox.WordMeaningClick += new EventHandler(GlobalFace.WordMeaning_Click);
            this.wordBox.WordMeaningMouseHover += new EventHandler(GlobalFace.WordMeaningMouseHover);
            this.wordBox.WordMeaningMouseLeave += new EventHandler(GlobalFace.WordMeaningMouseLeave);
            GlobalFace.edtMeaningContent = this.edtMeaningContent;
            GlobalFace.InitFontAndColor(edtSourceContent, edtMeaningContent, edtSampleSource, edtSampleTarget);
        }

        private static ToolStripButton NewButton(ToolStrip strip, string text)
        {
            ToolStripButton btn = new ToolStripButton(text);
            btn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            strip.Items.Add(btn);
            return btn;
        }

        private static ToolStrip NewStrip(Control parent, DockStyle dock)
        {
            ToolStrip strip = new ToolStrip();
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Font = new Font("宋体", 9F);
            strip.Dock = dock;
            parent.Controls.Add(strip);
            return strip;
        }

        private static MenuItem NewMenuItem(Menu parent, string text, EventHandler click)
        {
            MenuItem item = new MenuItem(text);
            if (click != null) item.Click += click;
            parent.MenuItems.Add(item);
            return item;
        }

        private static CheckBox NewCheck(Control parent, string text, int x, int y, EventHandler changed)
        {
            CheckBox chbx = new CheckBox();
            chbx.Text = text;
            chbx.AutoSize = true;
            chbx.Location = new Point(x, y);
            chbx.CheckedChanged += changed;
            parent.Controls.Add(chbx);
            return chbx;
        }

        private static RichTextBox NewRichBox(Control parent, bool readOnly)
        {
            RichTextBox box = new RichTextBox();
            box.Dock = DockStyle.Fill;
            box.ReadOnly = readOnly;
            box.BackColor = Color.White;
            parent.Controls.Add(box);
            box.BringToFront();
            return box;
        }

        private static ListView NewList(Control parent, string col1, string col2)
        {
            ListView lv = new ListView();
            lv.View = View.Details;
            lv.FullRowSelect = true;
            lv.HideSelection = false;
            lv.Dock = DockStyle.Fill;
            lv.Columns.Add("序号", 40);
            lv.Columns.Add(col1, 160);
            lv.Columns.Add(col2, 160);
            parent.Controls.Add(lv);
            lv.BringToFront();
            return lv;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Text = "翻译窗口";
            this.Font = new Font("宋体", 9F);
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(0, 0);
            this.Size = new Size(Math.Max(800, Screen.PrimaryScreen.WorkingArea.Width), 320);
            this.MouseEnter += new EventHandler(frmFixedTrans_MouseEnter);

            // 主菜单
            mainMenu = new MainMenu();
            mmiTrans = NewMenuItem(mainMenu, "翻译(&T)", null);
            mmiConnectToWord = NewMenuItem(mmiTrans, "连接到 Word", new EventHandler(mmiConnectToWord_Click));
            mmiConnectToExcel = NewMenuItem(mmiTrans, "连接到 Excel", new EventHandler(mmiConnectToExcel_Click));
            mmiConnectToPowerPoint = NewMenuItem(mmiTrans, "连接到 PowerPoint", new EventHandler(mmiConnectToPowerPoint_Click));
            mmiTransFormStyle = NewMenuItem(mmiTrans, "翻译界面", null);
            mmiTransFormStyle.Popup += new EventHandler(mmiTransFormStyle_Popup);
            mmiFixedFormStyle = NewMenuItem(mmiTransFormStyle, "固定式窗体界面", new EventHandler(mmiFixedFormStyle_Click));
            mmiFloatFormStyle = NewMenuItem(mmiTransFormStyle, "浮动式窗体界面", new EventHandler(mmiFloatFormStyle_Click));
            mmiPluginFormStyle = NewMenuItem(mmiTransFormStyle, "纯插件环境", new EventHandler(mmiPluginFormStyle_Click));
            mmiProTaskInfo = NewMenuItem(mmiTrans, "任务信息", new EventHandler(mmiProTaskInfo_Click));
            this.Menu = mainMenu;

            contextMenuSource = new ContextMenu();
            pmiSourceSourceAndCutAndMeaning = NewMenuItem(contextMenuSource, "显示原文、快捷键和词义", new EventHandler(pmiSourceSourceAndCutAndMeaning_Click));
            pmiSourceSourceAndMeaning = NewMenuItem(contextMenuSource, "显示原文和词义", new EventHandler(pmiSourceSourceAndMeaning_Click));
            menuItem145 = NewMenuItem(contextMenuSource, "词义选择", new EventHandler(menuItem145_Click));
            contextMenuTarget = new ContextMenu();
            pmiTargetMT = NewMenuItem(contextMenuTarget, "机器翻译", new EventHandler(pmiTargetMT_Click));
            pmiTargetUndo = NewMenuItem(contextMenuTarget, "撤消", new EventHandler(pmiTargetUndo_Click));
            pmiTargetSwipToUpper = NewMenuItem(contextMenuTarget, "转为大写", new EventHandler(pmiTargetSwipToUpper_Click));
            pmiTargetSwipToLower = NewMenuItem(contextMenuTarget, "转为小写", new EventHandler(pmiTargetSwipToLower_Click));
            contextMenuStripMT = new ContextMenuStrip();
            contextMenuStripMT.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStripMT_Opening);
            pmiMtAutoTrans = new ToolStripMenuItem("自动翻译", null, new EventHandler(pmiMtAutoTrans_Click));
            pmiMtAutoSelectMTResult = new ToolStripMenuItem("自动采用翻译结果", null, new EventHandler(pmiMtAutoSelectMTResult_Click));
            contextMenuStripMT.Items.AddRange(new ToolStripItem[] { pmiMtAutoTrans, pmiMtAutoSelectMTResult });

            splitMain = new SplitContainer();
            splitMain.Dock = DockStyle.Fill;

            // 左边：原文和译文
            splitLeft = new SplitContainer();
            splitLeft.Dock = DockStyle.Fill;
            splitLeft.Orientation = Orientation.Horizontal;
            splitMain.Panel1.Controls.Add(splitLeft);
            panel8 = new Panel();
            panel8.Dock = DockStyle.Fill;
            panel8.Click += new EventHandler(panel8_Click);
            splitLeft.Panel1.Controls.Add(panel8);
            edtSource = new TextBox();
            edtSource.Visible = false;
            panel8.Controls.Add(edtSource);
            edtSourceContent = new RichTextBox();
            edtSourceContent.Dock = DockStyle.Bottom;
            edtSourceContent.Height = 36;
            edtSourceContent.ReadOnly = true;
            splitLeft.Panel1.Controls.Add(edtSourceContent);
            toolStripSource2 = NewStrip(splitLeft.Panel1, DockStyle.Top);
            tsbtnOnlySource = NewButton(toolStripSource2, "原文");
            tsbtnSourceAndShortCut = NewButton(toolStripSource2, "原文+键");
            tsbtnSourceAndShortCutAndMeaning = NewButton(toolStripSource2, "原文+键+词义");
            tsbtnSourceAndMeaning = NewButton(toolStripSource2, "原文+词义");
            tsbtnShowWordSelcet = NewButton(toolStripSource2, "词义选择");
            tsbtnAddWord = NewButton(toolStripSource2, "加词");
            tsbtnAddTerm = NewButton(toolStripSource2, "定术语");
            toolStripSource2.ItemClicked += new ToolStripItemClickedEventHandler(toolStripSource2_ItemClicked);
            toolStripSource2.MouseHover += new EventHandler(toolStripSource2_MouseHover);
            toolStripSource2.MouseEnter += new EventHandler(toolStripSource2_MouseEnter);
            toolStripSource = NewStrip(splitLeft.Panel1, DockStyle.Top);
            tsbtnGetSent = NewButton(toolStripSource, "开始翻译");
            tsbtnNextSent = NewButton(toolStripSource, "下一句");
            tsbtn100Trans = NewButton(toolStripSource, "100%自动翻译");
            tsbtnRestoreSource = NewButton(toolStripSource, "恢复原文");
            tsbtnDBManager = new ToolStripDropDownButton("数据库");
            stpmiDictManager = new ToolStripMenuItem("词库管理", null, new EventHandler(stpmiDictManager_Click));
            stpmiTermManager = new ToolStripMenuItem("术语管理", null, new EventHandler(stpmiTermManager_Click));
            stpmiMemManager = new ToolStripMenuItem("记忆库管理", null, new EventHandler(stpmiMemManager_Click));
            stpmiDBSetup = new ToolStripMenuItem("数据库设置", null, new EventHandler(stpmiDBSetup_Click));
            tsbtnDBManager.DropDownItems.AddRange(new ToolStripItem[] { stpmiDictManager, stpmiTermManager, stpmiMemManager, stpmiDBSetup });
            tsbtnDBManager.DropDownOpened += new EventHandler(tsbtnDBManager_DropDownOpened);
            toolStripSource.Items.Add(tsbtnDBManager);
            tsbtnGetSent.Click += new EventHandler(tsbtnGetSent_Click);
            tsbtnNextSent.Click += new EventHandler(tsbtnNextSent_Click);
            tsbtn100Trans.Click += new EventHandler(tsbtn100Trans_Click);
            tsbtnRestoreSource.Click += new EventHandler(tsbtnRestoreSource_Click);
            tsbtnGetSent.MouseHover += new EventHandler(tsbtnGetSent_MouseHover);
            tsbtnNextSent.MouseHover += new EventHandler(tsbtnNextSent_MouseHover);
            tsbtn100Trans.MouseHover += new EventHandler(tsbtn100Trans_MouseHover);
            tsbtnRestoreSource.MouseHover += new EventHandler(tsbtnRestoreSource_MouseHover);
            toolStripSource.MouseEnter += new EventHandler(toolStripSource_MouseEnter);
            toolStripSource.MouseDown += new MouseEventHandler(toolStripSource_MouseDown);

            edtMeaningContent = NewRichBox(splitLeft.Panel2, false);
            edtMeaningContent.ContextMenu = contextMenuTarget;
            edtMeaningContent.KeyPress += new KeyPressEventHandler(edtMeaningContent_KeyPress);
            toolStripMeaning = NewStrip(splitLeft.Panel2, DockStyle.Top);
            tsbtnIme = NewButton(toolStripMeaning, "输入法");
            tsbtnFirstBig = NewButton(toolStripMeaning, "首字大写");
            tsbtnDeleteLeft = NewButton(toolStripMeaning, "←删");
            tsbtnDelete = NewButton(toolStripMeaning, "删除");
            tsbtnDeleteRight = NewButton(toolStripMeaning, "删→");
            tsbtnPaste = NewButton(toolStripMeaning, "粘贴");
            tsbtnCopySource = NewButton(toolStripMeaning, "复制原文");
            tsbtnGetBatchMeaning = NewButton(toolStripMeaning, "词义组合");
            tsbtnNormalWord = NewButton(toolStripMeaning, "常用字");
            tsbtnSpecialChar = NewButton(toolStripMeaning, "特殊字符");
            tsbtnMTTarget = NewButton(toolStripMeaning, "机器翻译");
            toolStripMeaning.ItemClicked += new ToolStripItemClickedEventHandler(toolStripMeaning_ItemClicked);
            toolStripMeaning.MouseHover += new EventHandler(toolStripMeaning_MouseHover);
            toolStripMeaning.MouseEnter += new EventHandler(toolStripMeaning_MouseEnter);

            // 右边：参考信息
            tabRight = new TabControl();
            tabRight.Dock = DockStyle.Fill;
            tabRight.Appearance = TabAppearance.FlatButtons;
            tabRight.ItemSize = new Size(0, 1);
            tabRight.SizeMode = TabSizeMode.Fixed;
            splitMain.Panel2.Controls.Add(tabRight);
            toolStripSampleTop = NewStrip(splitMain.Panel2, DockStyle.Top);
            tsbtnMem = NewButton(toolStripSampleTop, "记忆库(0)");
            ToolStripButton tsbtnMT = NewButton(toolStripSampleTop, "机器翻译");
            tsbtnTerm = NewButton(toolStripSampleTop, "术语(0)");
            tsbtnNotNeedTrans = NewButton(toolStripSampleTop, "非译元素(0)");
            ToolStripButton tsbtnQA = NewButton(toolStripSampleTop, "质量检查");
            toolStripSampleTop.ItemClicked += new ToolStripItemClickedEventHandler(toolStripSampleTop_ItemClicked);
            toolStripSampleTop.MouseEnter += new EventHandler(toolStripSampleTop_MouseEnter);
            tpMem = new TabPage();
            tpMT = new TabPage();
            tpTerm = new TabPage();
            tpNotNeedTrans = new TabPage();
            tpQA = new TabPage();
            tabRight.TabPages.AddRange(new TabPage[] { tpMem, tpMT, tpTerm, tpNotNeedTrans, tpQA });
            tsbtnMem.Tag = tpMem;
            tsbtnMT.Tag = tpMT;
            tsbtnTerm.Tag = tpTerm;
            tsbtnNotNeedTrans.Tag = tpNotNeedTrans;
            tsbtnQA.Tag = tpQA;

            // 记忆库匹配
            pnlSampleBody = new Panel();
            pnlSampleBody.Dock = DockStyle.Fill;
            pnlSampleBody.Resize += new EventHandler(pnlSampleBody_Resize);
            tpMem.Controls.Add(pnlSampleBody);
            edtSampleSource = new RichTextBox();
            edtSampleSource.ReadOnly = true;
            edtSampleTarget = new RichTextBox();
            edtSampleTarget.ReadOnly = true;
            pnlSampleBody.Controls.Add(edtSampleSource);
            pnlSampleBody.Controls.Add(edtSampleTarget);
            toolStripMem2 = NewStrip(tpMem, DockStyle.Bottom);
            tsbtnMemUseSample = NewButton(toolStripMem2, "采用");
            tsbtnMemModifySample = NewButton(toolStripMem2, "修改");
            tsbtnMemDeleteSample = NewButton(toolStripMem2, "删除");
            toolStripMem2.ItemClicked += new ToolStripItemClickedEventHandler(toolStripMem2_ItemClicked);
            toolStripMem2.MouseEnter += new EventHandler(toolStripMem2_MouseEnter);
            toolStripMem = NewStrip(tpMem, DockStyle.Top);
            tsbtnMemFirst = NewButton(toolStripMem, "|<");
            tsbtnMemPrev = NewButton(toolStripMem, "<");
            tsbtnMemNext = NewButton(toolStripMem, ">");
            tsbtnMemLast = NewButton(toolStripMem, ">|");
            tslblMemInfo = new ToolStripLabel("");
            toolStripMem.Items.Add(tslblMemInfo);
            toolStripMem.ItemClicked += new ToolStripItemClickedEventHandler(toolStripMem_ItemClicked);
            toolStripMem.MouseEnter += new EventHandler(toolStripMem_MouseEnter);

            // 机器翻译
            edtResultMT = NewRichBox(tpMT, true);
            edtResultMT.ContextMenuStrip = contextMenuStripMT;
            edtSourceMT = new RichTextBox();
            edtSourceMT.Dock = DockStyle.Top;
            edtSourceMT.Height = 50;
            tpMT.Controls.Add(edtSourceMT);
            Panel pnlMT = new Panel();
            pnlMT.Dock = DockStyle.Top;
            pnlMT.Height = 28;
            tpMT.Controls.Add(pnlMT);
            cbxMTEngine = new ComboBox();
            cbxMTEngine.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxMTEngine.Items.AddRange(new object[] { "Google", "Yahoo", "Microsoft" });
            cbxMTEngine.SelectedIndex = 0;
            cbxMTEngine.Location = new Point(2, 3);
            cbxMTEngine.Width = 100;
            cbxMTEngine.SelectedIndexChanged += new EventHandler(cbxMTEngine_SelectedIndexChanged);
            btnMT = new Button();
            btnMT.Text = "翻译";
            btnMT.Location = new Point(108, 2);
            btnMT.Click += new EventHandler(btnMT_Click);
            chbxMTAutoTrans = new CheckBox();
            chbxMTAutoTrans.Text = "自动翻译";
            chbxMTAutoTrans.AutoSize = true;
            chbxMTAutoTrans.Location = new Point(190, 6);
            pnlMT.Controls.AddRange(new Control[] { cbxMTEngine, btnMT, chbxMTAutoTrans });
            toolStripMT2 = NewStrip(tpMT, DockStyle.Bottom);
            tsbtnMTUse = NewButton(toolStripMT2, "采用译文");
            toolStripMT2.ItemClicked += new ToolStripItemClickedEventHandler(toolStripMT2_ItemClicked);
            toolStripMT2.MouseEnter += new EventHandler(toolStripMT2_MouseEnter);

            // 术语
            lvTermPage = NewList(tpTerm, "术语", "译文");
            lvTermPage.MouseDoubleClick += new MouseEventHandler(lvTermPage_MouseDoubleClick);
            ToolStrip toolStripTerm = NewStrip(tpTerm, DockStyle.Bottom);
            tsbtnSelTerm = NewButton(toolStripTerm, "采用");
            tsbtnSelTerm.Click += new EventHandler(tsbtnSelTerm_Click);

            // 非译元素
            lvNotNeedTrans = NewList(tpNotNeedTrans, "元素", "类型");
            lvNotNeedTrans.MouseDoubleClick += new MouseEventHandler(lvNotNeedTrans_MouseDoubleClick);
            lvNotNeedTrans.MouseUp += new MouseEventHandler(lvNotNeedTrans_MouseUp);
            toolStripNotNeedTrans = NewStrip(tpNotNeedTrans, DockStyle.Bottom);
            tsbtnSelNotNeedTrans = NewButton(toolStripNotNeedTrans, "采用");
            tsbtnSelNotNeedTrans.Click += new EventHandler(tsbtnSelNotNeedTrans_Click);
            toolStripNotNeedTrans.MouseEnter += new EventHandler(toolStripNotNeedTrans_MouseEnter);

            // 质量检查
            edtQAResult = new TextBox();
            edtQAResult.Multiline = true;
            edtQAResult.ReadOnly = true;
            edtQAResult.Dock = DockStyle.Fill;
            tpQA.Controls.Add(edtQAResult);
            Panel pnlQA = new Panel();
            pnlQA.Dock = DockStyle.Top;
            pnlQA.Height = 70;
            tpQA.Controls.Add(pnlQA);
            chbxQACheck = NewCheck(pnlQA, "检查术语", 4, 2, new EventHandler(chbxQACheck_CheckedChanged));
            cbxCheckTerm = NewCheck(pnlQA, "", 0, 0, new EventHandler(cbxCheckTerm_CheckedChanged));
            cbxCheckTerm.Visible = false;
            chbxQACheckTerm = NewCheck(pnlQA, "术语", 100, 2, new EventHandler(chbxQACheckTerm_CheckedChanged));
            chbxQACheckLong = NewCheck(pnlQA, "长度", 170, 2, new EventHandler(chbxQACheckLong_CheckedChanged));
            chbxQACheckEmail = NewCheck(pnlQA, "邮件", 240, 2, new EventHandler(chbxQACheckEmail_CheckedChanged));
            chbxQACheckNumber = NewCheck(pnlQA, "数字", 4, 24, new EventHandler(chbxQACheckNumber_CheckedChanged));
            chbxQACheckSymbol = NewCheck(pnlQA, "标点", 100, 24, new EventHandler(chbxQACheckSymbol_CheckedChanged));
            chbxQACheckLeakage = NewCheck(pnlQA, "漏译", 170, 24, new EventHandler(chbxQACheckLeakage_CheckedChanged));
            chbxQACheckOther = NewCheck(pnlQA, "其它", 240, 24, new EventHandler(chbxQACheckOther_CheckedChanged));
            chbxQACheckWeb = NewCheck(pnlQA, "网址", 4, 46, new EventHandler(chbxQACheckWeb_CheckedChanged));
            chbxQACheckUint = NewCheck(pnlQA, "单位", 100, 46, new EventHandler(chbxQACheckUint_CheckedChanged));
            toolStripQACheck = NewStrip(tpQA, DockStyle.Bottom);
            tsbtnQACheck = NewButton(toolStripQACheck, "检查");
            tsbtnQACheck.Click += new EventHandler(tsbtnQACheck_Click);
            toolStripQACheck.MouseEnter += new EventHandler(toolStripQACheck_MouseEnter);

            this.Controls.Add(splitMain);
            this.Load += new EventHandler(frmFixedTrans_Load);
            this.FormClosed += new FormClosedEventHandler(frmFixedTrans_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
