/*
 * Startup options dialog that shows saved choices and saves new ones. frmBegin_Load reads the
 * layout style, document program, language pair and dictionary-only flag from the main config
 * file, then lets Global's version and permission flags override them. btnOk_Click copies the
 * final choices into Global fields and writes them back under the same keys, so the next Load
 * restores them. The style radio handlers keep the "other program" choice visible and selectable
 * only in plugin mode. In the network edition, frmBegin_Closing asks for confirmation and logs out
 * whenever the form closes without DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// Startup options dialog that reads its initial choices from the main settings file and writes
	/// them back on OK.
	/// </summary>
	public class frmBeginB : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each group box is its own container, so Fixed/Float/Plugin and
		/// Word/Excel/PowerPoint/Other are two independent sets of radio buttons. Every control
		/// sits on pnlMain, which fills the client area.
		/// </summary>
		private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.RadioButton rbtnOther;
        private System.Windows.Forms.RadioButton rbtnExcel;
        private System.Windows.Forms.RadioButton rbtnPowerPoint;
        private System.Windows.Forms.RadioButton rbtnWord;
        private System.Windows.Forms.RadioButton rbtnFloat;
        private System.Windows.Forms.RadioButton rbtnPlugin;
        private System.Windows.Forms.RadioButton rbtnFixed;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.GroupBox gbxSelEnv;
        private System.Windows.Forms.GroupBox gbxSelApp;
        private System.Windows.Forms.GroupBox gbxLanWay;
        private System.Windows.Forms.ComboBox cbxSourceLan;
        private System.Windows.Forms.Label lblSourceLan;
        private System.Windows.Forms.ComboBox cbxTargetLan;
        private System.Windows.Forms.Label lblTargetLan;
        private MyXPButton.MyXPButton btnOk;
        private MyXPButton.MyXPButton btnCancel;
        private System.Windows.Forms.CheckBox chbxOnlyAsDict;
        private System.Windows.Forms.Label lblWelcome;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null; Dispose checks for null
        /// before disposing it.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls; saved settings and Global flags are applied later, in
		/// frmBegin_Load.
		/// </summary>
		public frmBeginB()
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

        /// <summary>
        /// rbtnFixed and rbtnWord start checked here, and frmBegin_Load then overrides them from
        /// the config file. Their CheckedChanged handlers are attached after Checked is set, so
        /// this initial state raises no events.
        /// </summary>
        private void InitializeComponent()
		{
            this.pnlMain = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblWelcome = new System.Windows.Forms.Label();
            this.chbxOnlyAsDict = new System.Windows.Forms.CheckBox();
            this.btnCancel = new MyXPButton.MyXPButton();
            this.btnOk = new MyXPButton.MyXPButton();
            this.gbxLanWay = new System.Windows.Forms.GroupBox();
            this.cbxTargetLan = new System.Windows.Forms.ComboBox();
            this.lblTargetLan = new System.Windows.Forms.Label();
            this.cbxSourceLan = new System.Windows.Forms.ComboBox();
            this.lblSourceLan = new System.Windows.Forms.Label();
            this.lblNote = new System.Windows.Forms.Label();
            this.gbxSelEnv = new System.Windows.Forms.GroupBox();
            this.rbtnFloat = new System.Windows.Forms.RadioButton();
            this.rbtnPlugin = new System.Windows.Forms.RadioButton();
            this.rbtnFixed = new System.Windows.Forms.RadioButton();
            this.gbxSelApp = new System.Windows.Forms.GroupBox();
            this.rbtnOther = new System.Windows.Forms.RadioButton();
            this.rbtnExcel = new System.Windows.Forms.RadioButton();
            this.rbtnPowerPoint = new System.Windows.Forms.RadioButton();
            this.rbtnWord = new System.Windows.Forms.RadioButton();
            this.pnlMain.SuspendLayout();
            this.gbxLanWay.SuspendLayout();
            this.gbxSelEnv.SuspendLayout();
            this.gbxSelApp.SuspendLayout();
            this.SuspendLayout();
			// 
			// pnlMain
			// 
            this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMain.Controls.Add(this.label1);
            this.pnlMain.Controls.Add(this.lblWelcome);
            this.pnlMain.Controls.Add(this.chbxOnlyAsDict);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.gbxLanWay);
            this.pnlMain.Controls.Add(this.lblNote);
            this.pnlMain.Controls.Add(this.gbxSelEnv);
            this.pnlMain.Controls.Add(this.gbxSelApp);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(442, 288);
            this.pnlMain.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 301);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 23);
            this.label1.TabIndex = 17;
            // 
            // lblWelcome
            // 
            this.lblWelcome.AutoSize = true;
            this.lblWelcome.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblWelcome.ForeColor = System.Drawing.Color.Firebrick;
            this.lblWelcome.Location = new System.Drawing.Point(14, 288);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(399, 14);
            this.lblWelcome.TabIndex = 16;
            this.lblWelcome.Text = "..------  Computer Aided Translation System  ----";
            this.lblWelcome.Click += new System.EventHandler(this.lblWelcome_Click);
            // 
            // chbxOnlyAsDict
            // 
            this.chbxOnlyAsDict.BackColor = System.Drawing.Color.Transparent;
            this.chbxOnlyAsDict.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chbxOnlyAsDict.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.chbxOnlyAsDict.Location = new System.Drawing.Point(46, 230);
            this.chbxOnlyAsDict.Name = "chbxOnlyAsDict";
            this.chbxOnlyAsDict.Size = new System.Drawing.Size(261, 20);
            this.chbxOnlyAsDict.TabIndex = 12;
            this.chbxOnlyAsDict.Text = "不使用翻译功能(不启动翻译环境)";
            this.chbxOnlyAsDict.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnCancel.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.btnCancel.BtnStyle = MyXPButton.emunType.XPStyle.Normal;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnCancel.Location = new System.Drawing.Point(347, 250);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnOk.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
            this.btnOk.BtnStyle = MyXPButton.emunType.XPStyle.Normal;
            this.btnOk.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnOk.Location = new System.Drawing.Point(255, 250);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 25);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbxLanWay
            // 
            this.gbxLanWay.BackColor = System.Drawing.Color.Transparent;
            this.gbxLanWay.Controls.Add(this.cbxTargetLan);
            this.gbxLanWay.Controls.Add(this.lblTargetLan);
            this.gbxLanWay.Controls.Add(this.cbxSourceLan);
            this.gbxLanWay.Controls.Add(this.lblSourceLan);
            this.gbxLanWay.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.gbxLanWay.Location = new System.Drawing.Point(22, 171);
            this.gbxLanWay.Name = "gbxLanWay";
            this.gbxLanWay.Size = new System.Drawing.Size(398, 56);
            this.gbxLanWay.TabIndex = 2;
            this.gbxLanWay.TabStop = false;
            this.gbxLanWay.Text = "语言方向";
            // 
            // cbxTargetLan
            // 
            this.cbxTargetLan.BackColor = System.Drawing.Color.White;
            this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLan.ForeColor = System.Drawing.Color.Black;
            this.cbxTargetLan.Location = new System.Drawing.Point(262, 24);
            this.cbxTargetLan.Name = "cbxTargetLan";
            this.cbxTargetLan.Size = new System.Drawing.Size(117, 20);
            this.cbxTargetLan.TabIndex = 2;
            // 
            // lblTargetLan
            // 
            this.lblTargetLan.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTargetLan.Location = new System.Drawing.Point(186, 16);
            this.lblTargetLan.Name = "lblTargetLan";
            this.lblTargetLan.Size = new System.Drawing.Size(71, 36);
            this.lblTargetLan.TabIndex = 22;
            this.lblTargetLan.Text = "目标语言";
            this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxSourceLan
            // 
            this.cbxSourceLan.BackColor = System.Drawing.Color.White;
            this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLan.ForeColor = System.Drawing.Color.Black;
            this.cbxSourceLan.Location = new System.Drawing.Point(64, 23);
            this.cbxSourceLan.Name = "cbxSourceLan";
            this.cbxSourceLan.Size = new System.Drawing.Size(117, 20);
            this.cbxSourceLan.TabIndex = 1;
            // 
            // lblSourceLan
            // 
            this.lblSourceLan.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblSourceLan.Location = new System.Drawing.Point(8, 14);
            this.lblSourceLan.Name = "lblSourceLan";
            this.lblSourceLan.Size = new System.Drawing.Size(53, 38);
            this.lblSourceLan.TabIndex = 20;
            this.lblSourceLan.Text = "源语言";
            this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblNote
            // 
            this.lblNote.BackColor = System.Drawing.Color.Transparent;
            this.lblNote.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblNote.Location = new System.Drawing.Point(18, 256);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(238, 17);
            this.lblNote.TabIndex = 9;
            this.lblNote.Text = "提示:翻译其它文档请使用纯插件翻译环境";
            // 
            // gbxSelEnv
            // 
            this.gbxSelEnv.BackColor = System.Drawing.Color.Transparent;
            this.gbxSelEnv.Controls.Add(this.rbtnFloat);
            this.gbxSelEnv.Controls.Add(this.rbtnPlugin);
            this.gbxSelEnv.Controls.Add(this.rbtnFixed);
            this.gbxSelEnv.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.gbxSelEnv.Location = new System.Drawing.Point(22, 16);
            this.gbxSelEnv.Name = "gbxSelEnv";
            this.gbxSelEnv.Size = new System.Drawing.Size(398, 56);
            this.gbxSelEnv.TabIndex = 0;
            this.gbxSelEnv.TabStop = false;
            this.gbxSelEnv.Text = "选择翻译界面环境";
            // 
            // rbtnFloat
            // 
            this.rbtnFloat.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.rbtnFloat.Location = new System.Drawing.Point(150, 14);
            this.rbtnFloat.Name = "rbtnFloat";
            this.rbtnFloat.Size = new System.Drawing.Size(129, 38);
            this.rbtnFloat.TabIndex = 1;
            this.rbtnFloat.TabStop = true;
            this.rbtnFloat.Text = "浮动式窗体界面";
            this.rbtnFloat.CheckedChanged += new System.EventHandler(this.rbtnFloat_CheckedChanged);
            // 
            // rbtnPlugin
            // 
            this.rbtnPlugin.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.rbtnPlugin.Location = new System.Drawing.Point(280, 14);
            this.rbtnPlugin.Name = "rbtnPlugin";
            this.rbtnPlugin.Size = new System.Drawing.Size(112, 38);
            this.rbtnPlugin.TabIndex = 2;
            this.rbtnPlugin.Text = "纯插件环境 ";
            this.rbtnPlugin.CheckedChanged += new System.EventHandler(this.rbtnPlugin_CheckedChanged);
            // 
            // rbtnFixed
            // 
            this.rbtnFixed.Checked = true;
            this.rbtnFixed.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.rbtnFixed.Location = new System.Drawing.Point(25, 13);
            this.rbtnFixed.Name = "rbtnFixed";
            this.rbtnFixed.Size = new System.Drawing.Size(126, 38);
            this.rbtnFixed.TabIndex = 0;
            this.rbtnFixed.TabStop = true;
            this.rbtnFixed.Text = "固定式窗体界面";
            this.rbtnFixed.CheckedChanged += new System.EventHandler(this.rbtnFixed_CheckedChanged);
            // 
            // gbxSelApp
            // 
            this.gbxSelApp.BackColor = System.Drawing.Color.Transparent;
            this.gbxSelApp.Controls.Add(this.rbtnOther);
            this.gbxSelApp.Controls.Add(this.rbtnExcel);
            this.gbxSelApp.Controls.Add(this.rbtnPowerPoint);
            this.gbxSelApp.Controls.Add(this.rbtnWord);
            this.gbxSelApp.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.gbxSelApp.Location = new System.Drawing.Point(22, 80);
            this.gbxSelApp.Name = "gbxSelApp";
            this.gbxSelApp.Size = new System.Drawing.Size(398, 80);
            this.gbxSelApp.TabIndex = 1;
            this.gbxSelApp.TabStop = false;
            this.gbxSelApp.Text = "打开文档程序";
            // 
            // rbtnOther
            // 
            this.rbtnOther.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.rbtnOther.Location = new System.Drawing.Point(197, 49);
            this.rbtnOther.Name = "rbtnOther";
            this.rbtnOther.Size = new System.Drawing.Size(171, 23);
            this.rbtnOther.TabIndex = 3;
            this.rbtnOther.Text = "其它程序";
            // 
            // rbtnExcel
            // 
            this.rbtnExcel.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.rbtnExcel.Location = new System.Drawing.Point(197, 21);
            this.rbtnExcel.Name = "rbtnExcel";
            this.rbtnExcel.Size = new System.Drawing.Size(171, 24);
            this.rbtnExcel.TabIndex = 1;
            this.rbtnExcel.Text = "Microsoft Excel";
            // 
            // rbtnPowerPoint
            // 
            this.rbtnPowerPoint.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.rbtnPowerPoint.Location = new System.Drawing.Point(24, 49);
            this.rbtnPowerPoint.Name = "rbtnPowerPoint";
            this.rbtnPowerPoint.Size = new System.Drawing.Size(160, 24);
            this.rbtnPowerPoint.TabIndex = 2;
            this.rbtnPowerPoint.Text = "Microsoft PowerPoint ";
            // 
            // rbtnWord
            // 
            this.rbtnWord.Checked = true;
            this.rbtnWord.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.rbtnWord.Location = new System.Drawing.Point(24, 20);
            this.rbtnWord.Name = "rbtnWord";
            this.rbtnWord.Size = new System.Drawing.Size(160, 24);
            this.rbtnWord.TabIndex = 0;
            this.rbtnWord.TabStop = true;
            this.rbtnWord.Text = "Microsoft Word ";
            // 
            // frmBeginB
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(442, 288);
            this.Controls.Add(this.pnlMain);
            this.ForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBeginB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选项";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBegin_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmBegin_KeyUp);
            this.Load += new System.EventHandler(this.frmBegin_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.gbxLanWay.ResumeLayout(false);
            this.gbxSelEnv.ResumeLayout(false);
            this.gbxSelApp.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		
		//初始化语言方向

        private void InitLanguageWay()
        {
            // Same path that frmBegin_Load and btnOk_Click build, so the languages are read from
            // the file that OK writes.
            string strConFile = Global.CurrentAppPath + "/" + Global.AppMainConfigFile;

            model.Language[] lans = Global.Languages;
            
            // Both boxes hold the same Language objects; SelectLanguageItemByLanId and
            // GetSelectLanId cast the items back to Language.
            AddLanguagesToComboBox(lans,cbxSourceLan);
            AddLanguagesToComboBox(lans,cbxTargetLan);

            // Defaults are 1 and 2 when the keys are absent. A project-bound session then replaces
            // them with the project languages and locks both combo boxes.
            int sourceLanId  = Global.cfgEngine.GetIntValue(strConFile,"SourceLan",1); ;
            int targetLanId = Global.cfgEngine.GetIntValue(strConFile, "TargetLan", 2);

            // On a fresh list nothing is selected until an id matches; e.g. a stored SourceLan of
            // 7 with no language 7 leaves the box empty, and GetSelectLanId then returns -1 on OK.
            SelectLanguageItemByLanId(cbxSourceLan, sourceLanId);
            SelectLanguageItemByLanId(cbxTargetLan, targetLanId);
            
            if (Global.IsTransWithProject)
            {
                SelectLanguageItemByLanId(cbxSourceLan, Global.SourceLan);
                SelectLanguageItemByLanId(cbxTargetLan, Global.TargetLan);               
            }

            cbxSourceLan.Enabled = !Global.IsTransWithProject;
            cbxTargetLan.Enabled = !Global.IsTransWithProject;
        }

        public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx)
        {
            // A null or empty list returns before Clear, so the combo box keeps its earlier items.
            if (lans == null || cbx == null) return;
            if (lans.Length < 1) return;

            // DisplayMember is set before the items are added, so each entry shows the Language's
            // name member rather than its ToString text.
            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(lans);
        }

        public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
        {
            if (cbx.Items.Count > 0)
            {
                model.Language l = null;
                // Linear scan in list order; if several items share an id, the first one is
                // selected.
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        l = (model.Language)cbx.Items[i];
                    }
                    catch { }

                    // The search stops at the first item that is not a Language. If no id matches,
                    // the current selection is left as it is.
                    if (l == null) return;

                    // Compares Language.id, the same value GetSelectLanId returns and btnOk_Click
                    // saves, so a saved id reselects the same entry on the next Load.
                    if (l.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }

                }
            }

        }

        /// <summary>
        /// Returns -1 when the list is empty or nothing is selected. btnOk_Click passes that value
        /// on and saves it as the language id.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int id = -1;            
            if (cbx.Items.Count > 0)
            {
                model.Language l = null;

                try
                {
                    // SelectedItem is null when nothing is selected, which leaves id at -1. A
                    // failed cast is caught and has the same result.
                    l = (model.Language)cbx.SelectedItem;
                }
                catch { }

                if (l != null)
                {
                    id = l.id;
                }
            }

            return id;
        }

		private void frmBegin_Load(object sender, System.EventArgs e)
		{
            // VerCode changes only the caption and the welcome line here; JY changes the title,
            // and LW also changes the height.
            if (Global.VerCode == "JY")
            {
                this.Text = "金舆CAT 登录选项";
            }
			if (Global.VerCode == "LW")
			{
                // The taller form leaves room to show lblWelcome, which sits at y=288, below the
                // 288-pixel client area.
                this.Height = 344;
				lblWelcome.Visible = true;
				lblWelcome.Text = "               ------ Evberix ------" ;
			}
			else
			{
                // Every code other than LW hides lblWelcome and restores its default text.
                this.Height = 320;
				lblWelcome.Visible = false;
				lblWelcome.Text = "..------  Computer Aided Translation System  ----" ;
			}

            this.Refresh();

            //读取程序启动设置
            string cfgMainFileName = Global.CurrentAppPath + "/" + Global.AppMainConfigFile;

            // These key names must match the ones btnOk_Click writes. When no style is stored, the
            // default 1 selects the fixed layout.
            string strTFS = "TransFormStyle";
            string strTDT = "TransDocType";
            //read the transform style
            int style = Global.cfgEngine.GetIntValue(cfgMainFileName, strTFS, 1);

            // The stored style maps 0 to float and 1 to fixed. Any other value means plugin, which
            // covers the -1 that btnOk_Click writes.
            if (style == 0)
            {
                rbtnFloat.Checked = true;
            }
            else if (style == 1)
            {
                rbtnFixed.Checked = true;
            }
            else
            {
                rbtnPlugin.Checked = true;
            }

            // Doc type is read after the style radio buttons are set. Checking rbtnPlugin above
            // fires its handler, which checks rbtnOther, and the stored doc type then overrides
            // that default.
            int docType = Global.cfgEngine.GetIntValue(cfgMainFileName, strTDT, 1);
            // Doc type maps 1 to Word, 2 to Excel, 3 to PowerPoint and 0 to other. Unknown values
            // fall back to Word.
            if (docType == 1)
            {
                rbtnWord.Checked = true;
            }
            else if (docType == 2)
            {
                rbtnExcel.Checked = true;
            }
            else if (docType == 3)
            {
                rbtnPowerPoint.Checked = true;
            }
            else if (docType == 0)
            {
                rbtnOther.Checked = true;
            }
            else
            {
                rbtnWord.Checked = true;
            }

            // Visibility is set again here because the style handlers run only when a style
            // actually changes. E.g. a stored style of 1 re-checks rbtnFixed, which is already
            // checked, so no CheckedChanged fires and only this step hides rbtnOther.
            if (rbtnPlugin.Checked)
            {
                rbtnOther.Visible = true;
            }
            else
            {
                rbtnOther.Visible = false;
            }


            this.Refresh();

            //初始化语言
            InitLanguageWay();
            this.Refresh();

            // Hidden by default; only the network edition with IsNetVerCanAsDict shows it.
            chbxOnlyAsDict.Visible = false;

            //是否使用网络辅助词典
            if (Global.isAppNetVer)
            {
                if (!Global.IsNetVerCanAsDict)
                {                    
                    chbxOnlyAsDict.Visible = false;
                }
                else
                {
                    chbxOnlyAsDict.Visible = true;                    
                }  
            }
            
            // The checkbox settings below are applied in order, and each later one overrides the
            // earlier. The stored value is used only when the box is visible. With translation
            // control off, the box is hidden and mirrors !IsEnableTrans. With translation
            // disabled, it is forced on and locked.
            if (chbxOnlyAsDict.Visible)
            { 
                chbxOnlyAsDict.Checked = Global.cfgEngine.GetBoolValue(cfgMainFileName, "IsOnlyAsDict", false);               
            }
            else
            {
                chbxOnlyAsDict.Checked = false;               
            }

            //如果管理程序禁止翻译的情况

            if (!Global.IsEnableControlTrans)
            {
                chbxOnlyAsDict.Visible = false;
                chbxOnlyAsDict.Checked = !Global.IsEnableTrans;

            }

            if (!Global.IsEnableTrans)
            {
                chbxOnlyAsDict.Checked = true;
                chbxOnlyAsDict.Enabled = false;

                // Disabling the group boxes leaves their loaded selections in place, so OK still
                // saves them unchanged.
                gbxSelEnv.Enabled = false;
                gbxSelApp.Enabled = false;
                lblNote.Visible = false;

                //屏蔽直接翻译
                if (Global.IsTransWithProject)
                {
                    // With translation disabled and a project already fixing the languages, the
                    // dialog moves off screen and accepts itself during Load. The OK path sets
                    // DialogResult.OK, so the closing handler does not ask to log out.
                    this.Top = 3000;
                    btnOk_Click(null, System.EventArgs.Empty);
                }

            }
		}

		//检测关闭窗体事件 如果是网络版时，关闭窗体时，关闭网络连接
		private void frmBegin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(Global.isAppNetVer)
			{
				// Only a close without OK asks for confirmation in the network edition. Answering
				// No cancels the close and keeps the dialog open.
				if(this.DialogResult != DialogResult.OK)
				{
					if (MessageBox.Show("此操作将退出翻译程序, 确实要退出吗？", "提示信息", 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) 
					{
						e.Cancel = true;
					}
					else
					{
						// Logout errors are swallowed so the dialog still closes once the user has
						// confirmed.
						try
						{
							GlobalNetEngines.netEngine.Logout(0, "");
						}
						catch
						{
						}
					}
				}
			}
        }


        // ---------------- Events in This Form begin ------------
        private void rbtnFixed_CheckedChanged(object sender, EventArgs e)
        {
            //窗体界面改变，界面也改变

            if (rbtnFixed.Checked)
            {
                // CheckedChanged fires both for the button losing the check and for the one
                // gaining it; only the gaining side acts. Moving the check from Other to Word
                // keeps the document choice on a visible button.
                rbtnOther.Visible = false;
                if (rbtnOther.Checked)
                {
                    rbtnWord.Checked = true;
                }                
            }
        }

        /// <summary>
        /// Same rule as the fixed handler, so float and fixed treat the document choice
        /// identically.
        /// </summary>
        private void rbtnFloat_CheckedChanged(object sender, EventArgs e)
        {
            //窗体界面改变，界面也改变

            if (rbtnFloat.Checked)
            {
                rbtnOther.Visible = false;
                if (rbtnOther.Checked)
                {
                    rbtnWord.Checked = true;
                }                
            }
        }

        private void rbtnPlugin_CheckedChanged(object sender, EventArgs e)
        {
            //窗体界面改变，界面也改变
            if (rbtnPlugin.Checked)
            {                
                // Switching to plugin always replaces the current document choice. E.g. Word
                // checked under fixed becomes other, and only a later click, or the stored doc
                // type read in frmBegin_Load, changes it back.
                rbtnOther.Visible = true;
                // Plugin mode selects "other program" by default. Fixed and float modes hide that
                // option and fall back to Word if it was selected.
                rbtnOther.Checked = true;

            }
                               
        }

        /// <summary>
        /// Runs from the OK button, from the Return key and from frmBegin_Load; the last two pass a
        /// null sender, which this method never reads. It reverses frmBegin_Load's mappings: fixed
        /// 1, float 0, plugin -1.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            //把所有二选一按纽的选择状态都存在全局变量中

            if (rbtnFixed.Checked)
            {
                // If no style button is checked, transFormStyle keeps its previous value, and that
                // value is what gets saved.
                Global.transFormStyle = 1;
            }
            else if (rbtnFloat.Checked)
            {
                Global.transFormStyle = 0;
            }
            else if (rbtnPlugin.Checked)
            {
                Global.transFormStyle = -1;
            }

            // Only one radio button in the group can be checked. If none is, transDocType keeps
            // its previous value.
            if (rbtnWord.Checked)
            {
                Global.transDocType = 1;
            }

            if (rbtnExcel.Checked)
            {
                Global.transDocType = 2;
            }

            if (rbtnPowerPoint.Checked)
            {
                Global.transDocType = 3;
            }

            if (rbtnOther.Checked)
            {
                Global.transDocType = 0;
            }

            //把程序启动参数写入文件
            string cfgMainFileName = Global.CurrentAppPath + "/" + Global.AppMainConfigFile;

            string strTFS = "TransFormStyle";
            string strTDT = "TransDocType";

            // Saved under the keys that frmBegin_Load reads, before the language step runs.
            Global.cfgEngine.SetIntValue(cfgMainFileName, strTFS, Global.transFormStyle);
            Global.cfgEngine.SetIntValue(cfgMainFileName, strTDT, Global.transDocType);

            //选择语言方向

            int sourceLanId = GetSelectLanId(cbxSourceLan);
            int targetLanId = GetSelectLanId(cbxTargetLan);

            // The ids are stored as they are, including -1 for an empty selection, and the same
            // ids feed both lookups below.
            Global.SourceLan = sourceLanId;
            Global.TargetLan = targetLanId;

            Global.SourceLanguage = Global.GetLanguageById(sourceLanId);
            Global.TargetLanguage = Global.GetLanguageById(targetLanId);

            Global.cfgEngine.SetIntValue(cfgMainFileName, "SourceLan", Global.SourceLan);
            Global.cfgEngine.SetIntValue(cfgMainFileName, "TargetLan", Global.TargetLan);

            Global.SourceLanInfo = Global.appEngine.GetLanguageInfoById(sourceLanId);
            // When no info is found, a default is built. The source is treated as a spaced
            // language and the target as not spaced.
            if (Global.SourceLanInfo == null)
            {
                Global.SourceLanInfo = new model.LanguageInfo();
                Global.SourceLanInfo.Id = sourceLanId;
                Global.SourceLanInfo.IsSpacedLanguage = true;
            }

            Global.TargetLanInfo = Global.appEngine.GetLanguageInfoById(targetLanId);
            if (Global.TargetLanInfo == null)
            {
                Global.TargetLanInfo = new model.LanguageInfo();
                Global.TargetLanInfo.Id = targetLanId;
                Global.TargetLanInfo.IsSpacedLanguage = false;
            }

            // The flag comes from the checkbox even when it is hidden, so the values frmBegin_Load
            // forces (false, or !IsEnableTrans) are what get saved.
            Global.IsOnlyAsDict = chbxOnlyAsDict.Checked;
            Global.cfgEngine.SetBoolValue(cfgMainFileName, "IsOnlyAsDict", Global.IsOnlyAsDict);

            // Dictionary-only use turns translation off for the rest of the session.
            Global.IsEnableTrans = !Global.IsOnlyAsDict;

            //返回OK

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel is not OK, so in the network edition this path goes through the exit prompt
            // in frmBegin_Closing. Answering No there keeps the dialog open.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        private void frmBegin_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set, so Return pressed anywhere in the form runs the OK path on key
            // release.
            if (e.KeyCode == Keys.Return)
            {
                this.btnOk_Click(null, System.EventArgs.Empty);               
            }
        }
        // ---------------- Events in This Form end ------------

      
        private void lblWelcome_Click(object sender, EventArgs e)
        {

        }
    }
}
