/*
 * A dialog for choosing a source and target language, which then applies that pair to shared
 * global state. On load, InitLanguageWay fills both drop-down lists from Global.Languages,
 * preselects the current ids, and locks the lists when Global.IsTransWithProject is set.
 * Confirming, by button or by the Enter key, writes the chosen ids, language objects and language
 * info into Global. It then sets word-split patterns, rebuilds the data engines and engine name
 * lists, and retitles the other forms with the new direction. The "<=>" label swaps the two
 * selections.
 */
namespace WelraNor
{
	using System;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.Office.Interop;

	public class frmLanguageSetup : System.Windows.Forms.Form
	{

    private System.Windows.Forms.Panel pnlMain;
		private System.ComponentModel.Container components = null;
    private System.Windows.Forms.GroupBox gbxLanWay;
    private System.Windows.Forms.ComboBox cbxSourceLan;
    private System.Windows.Forms.Label lblSourceLan;
    private System.Windows.Forms.ComboBox cbxTargetLan;
    private System.Windows.Forms.Label lblTargetLan;
    private MyXPButton.MyXPButton btnOk;
    private MyXPButton.MyXPButton btnCancel;
    /// <summary>
    /// A clickable label rather than an image; its click handler swaps the source and target
    /// selections.
    /// </summary>
    private System.Windows.Forms.Label imgChangeLanWay;

		public frmLanguageSetup()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// InitializeComponent never assigns components, so it stays null and this check
				// skips the dispose.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.pnlMain = new System.Windows.Forms.Panel();
      this.btnCancel = new MyXPButton.MyXPButton();
      this.btnOk = new MyXPButton.MyXPButton();
      this.gbxLanWay = new System.Windows.Forms.GroupBox();
      this.cbxTargetLan = new System.Windows.Forms.ComboBox();
      this.lblTargetLan = new System.Windows.Forms.Label();
      this.cbxSourceLan = new System.Windows.Forms.ComboBox();
      this.lblSourceLan = new System.Windows.Forms.Label();
      this.imgChangeLanWay = new System.Windows.Forms.Label();
      this.pnlMain.SuspendLayout();
      this.gbxLanWay.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlMain
      // 
      this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
      this.pnlMain.Controls.Add(this.btnCancel);
      this.pnlMain.Controls.Add(this.btnOk);
      this.pnlMain.Controls.Add(this.gbxLanWay);
      this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlMain.Location = new System.Drawing.Point(0, 0);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Size = new System.Drawing.Size(416, 157);
      this.pnlMain.TabIndex = 0;
      // 
      // btnCancel
      // 
      this.btnCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
      this.btnCancel.BtnShape = (MyXPButton.emunType.BtnShape) (0);
      this.btnCancel.BtnStyle = (MyXPButton.emunType.XPStyle) (0);
      this.btnCancel.Location = new System.Drawing.Point(316, 114);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(72, 25);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "取消";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOk
      // 
      this.btnOk.AdjustImageLocation = new System.Drawing.Point(0, 0);
      this.btnOk.BtnShape = (MyXPButton.emunType.BtnShape) (0);
      this.btnOk.BtnStyle = (MyXPButton.emunType.XPStyle) (0);
      this.btnOk.Location = new System.Drawing.Point(204, 114);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(72, 25);
      this.btnOk.TabIndex = 0;
      this.btnOk.Text = "确定";
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // gbxLanWay
      // 
      this.gbxLanWay.Controls.Add(this.imgChangeLanWay);
      this.gbxLanWay.Controls.Add(this.cbxTargetLan);
      this.gbxLanWay.Controls.Add(this.lblTargetLan);
      this.gbxLanWay.Controls.Add(this.cbxSourceLan);
      this.gbxLanWay.Controls.Add(this.lblSourceLan);
      this.gbxLanWay.Location = new System.Drawing.Point(22, 21);
      this.gbxLanWay.Name = "gbxLanWay";
      this.gbxLanWay.Size = new System.Drawing.Size(368, 75);
      this.gbxLanWay.TabIndex = 2;
      this.gbxLanWay.TabStop = false;
      this.gbxLanWay.Text = "设置语言方向";
      // 
      // cbxTargetLan
      // 
      this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxTargetLan.Location = new System.Drawing.Point(252, 29);
      this.cbxTargetLan.Name = "cbxTargetLan";
      this.cbxTargetLan.Size = new System.Drawing.Size(98, 20);
      this.cbxTargetLan.TabIndex = 2;
      // 
      // lblTargetLan
      // 
      this.lblTargetLan.Location = new System.Drawing.Point(187, 21);
      this.lblTargetLan.Name = "lblTargetLan";
      this.lblTargetLan.Size = new System.Drawing.Size(60, 36);
      this.lblTargetLan.TabIndex = 22;
      this.lblTargetLan.Text = "目标语言";
      this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // cbxSourceLan
      // 
      this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxSourceLan.Location = new System.Drawing.Point(64, 28);
      this.cbxSourceLan.Name = "cbxSourceLan";
      this.cbxSourceLan.Size = new System.Drawing.Size(96, 20);
      this.cbxSourceLan.TabIndex = 1;
      // 
      // lblSourceLan
      // 
      this.lblSourceLan.Location = new System.Drawing.Point(8, 19);
      this.lblSourceLan.Name = "lblSourceLan";
      this.lblSourceLan.Size = new System.Drawing.Size(53, 38);
      this.lblSourceLan.TabIndex = 20;
      this.lblSourceLan.Text = "源语言";
      this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // imgChangeLanWay
      // 
      this.imgChangeLanWay.AutoSize = true;
      this.imgChangeLanWay.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
      this.imgChangeLanWay.ForeColor = System.Drawing.Color.DarkOliveGreen;
      this.imgChangeLanWay.Location = new System.Drawing.Point(164, 32);
      this.imgChangeLanWay.Name = "imgChangeLanWay";
      this.imgChangeLanWay.Size = new System.Drawing.Size(26, 12);
      this.imgChangeLanWay.TabIndex = 23;
      this.imgChangeLanWay.Text = "<=>";
      this.imgChangeLanWay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.imgChangeLanWay.Click += new System.EventHandler(this.imgChangeLanWay_Click);
      // 
      // frmLanguageSetup
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(416, 157);
      this.Controls.Add(this.pnlMain);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmLanguageSetup";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "设置语言方向";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBegin_Closing);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmBegin_KeyUp);
      this.Load += new System.EventHandler(this.frmBegin_Load);
      this.pnlMain.ResumeLayout(false);
      this.gbxLanWay.ResumeLayout(false);
      this.gbxLanWay.PerformLayout();
      this.ResumeLayout(false);

		}
		#endregion

    #region 选择语言
    private void InitLanguageWay()
    {
      // Both lists receive the same array, and the items are the Language objects themselves, so
      // GetSelectLanId can cast a selection back to read its id.
      model.Language[] lans = Global.Languages;
      this.AddLanguagesToComboBox(lans, this.cbxSourceLan);
      this.AddLanguagesToComboBox(lans, this.cbxTargetLan);
      this.SelectLanguageItemByLanId(this.cbxSourceLan, Global.SourceLan);
      this.SelectLanguageItemByLanId(this.cbxTargetLan, Global.TargetLan);
      // Locked lists also block the swap label, which checks cbxSourceLan.Enabled.
      this.cbxSourceLan.Enabled = !Global.IsTransWithProject;
      this.cbxTargetLan.Enabled = !Global.IsTransWithProject;
    }
    public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx)
    {
      // A null or empty array returns before Items.Clear, so the box keeps whatever items it
      // already had.
      if (lans == null || cbx == null) return;
      if (lans.Length < 1) return;
      cbx.DisplayMember = "name";
      cbx.Items.Clear();
      cbx.Items.AddRange(lans);
    }
    public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
    {
      // This is a linear scan that selects the first item whose id matches. If nothing matches,
      // the current selection is left as it was.
      if (cbx.Items.Count > 0)
      {
        model.Language lan = null;
        for (int i = 0; i < cbx.Items.Count; i++)
        {
          try
          {
            lan = (model.Language)(cbx.Items[i]);
          }
          catch{}
          // If the cast fails on the first item, lan stays null and the method returns without
          // selecting anything.
          if (lan == null) return;
          if (lan.id == lanId)
          {
            cbx.SelectedIndex = i;
            break;
          }
        }
      }
    }
    public int GetSelectLanId(ComboBox cbx)
    {
      // The method returns -1 when the list is empty or nothing is selected.
      int lanId = -1;
      if (cbx.Items.Count > 0)
      {
        model.Language lan=null;
        try
        {
          lan = (model.Language)(cbx.SelectedItem);
        }
        catch{}
        if (lan != null)
        {
          lanId = lan.id;
        }
      }
      return lanId;
    }
    #endregion

    #region 窗体
    private void frmBegin_Load(object sender, System.EventArgs e)
		{
      this.Refresh();
      this.Refresh();
      // 基本信息处理
      InitLanguageWay();  
      this.Refresh();
    }

    private void frmBegin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
    }

    #region 按钮事件
    private void btnOk_Click(object sender, System.EventArgs e)
    {
      if (Global.IsTransWithProject) //针对项目进行工作!
      {
        MessageBox.Show("针对项目进行工作时，不能更改语言方向。",
          "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return;
      }
      // Both ids are read before any global is written, so the values in Global stay consistent
      // with each other.
      int selectedSLanId = GetSelectLanId(this.cbxSourceLan);
      int selectedTLanId = GetSelectLanId(this.cbxTargetLan);
      Global.SourceLan = selectedSLanId;
      Global.TargetLan = selectedTLanId;
      Global.SourceLanguage = Global.GetLanguageById(selectedSLanId);
      Global.TargetLanguage = Global.GetLanguageById(selectedTLanId);
      //以下是使用语言名方式写术语的全局设置!!
      Global.SourceLanInfo = Global.appEngine.GetLanguageInfoById(selectedSLanId);
      // When no info exists for the id, a default is built. The source default is spaced and the
      // target default is not, and this flag chooses the pattern and segmenter type below.
      if (Global.SourceLanInfo == null)
      {
        Global.SourceLanInfo = new model.LanguageInfo();
        Global.SourceLanInfo.Id = selectedSLanId;
        Global.SourceLanInfo.IsSpacedLanguage = true;
      }
      Global.TargetLanInfo = Global.appEngine.GetLanguageInfoById(selectedTLanId);
      if (Global.TargetLanInfo == null)
      {
        Global.TargetLanInfo = new model.LanguageInfo();
        Global.TargetLanInfo.Id = selectedTLanId;
        Global.TargetLanInfo.IsSpacedLanguage = false;
      }
      //设置词分界正则表达式
      string patt = @"(http://[a-zA-Z0-9\.\-_]+)|([a-zA-Z0-9\-_]+@{1}[a-zA-Z0-9\.\-_]+)|(\d+[\.\-]+[\d+\.\-]+)|([a-zA-Z^\.\-_]+\.+[a-zA-Z\.\-_]{0,})|([,;!:\?？，；！：。.""'“”‘’\(\)\[\]{}《<>》&~～#＃%％^…*＊\-—\+＋\\/])|(\d+)";
      string patt_w = @"([a-zA-Z0-9\-_]+)";
      string patt_f = @"(http://[a-zA-Z0-9\.\-_]+)|([a-zA-Z0-9\-_]+@{1}[a-zA-Z0-9\.\-_]+)|(\d+[\.\-]+[\d+\.\-]+)|([a-zA-Z^\.\-_]+\.+[a-zA-Z\.\-_]{0,})|([,;!:\?？，；！：。.""'“”‘’\(\)\[\]{}《<>》&~～#＃%％^…*＊\-—\+＋\\/])|(\d+)";
      if (Global.SourceLanInfo.IsSpacedLanguage)
      {
        Global.SourceLanInfo.WordSplitPatten = patt;
      }
      else
      {
        // Unspaced languages add patt_w, which matches runs of ASCII letters, digits, hyphens and
        // underscores, so embedded Latin words still come out as single tokens.
        Global.SourceLanInfo.WordSplitPatten = patt_f + "|" + patt_w;
      }
      if (Global.TargetLanInfo.IsSpacedLanguage)
      {
        Global.TargetLanInfo.WordSplitPatten = patt;
      }
      else
      {
        Global.TargetLanInfo.WordSplitPatten = patt_f + "|" + patt_w;
      }
      // The word box receives the same objects held in Global, not separate copies built here.
      GlobalFace.wordBox.SourceLanInfo = Global.SourceLanInfo;
      GlobalFace.wordBox.TargetLanInfo = Global.TargetLanInfo;
      //设置分词组件
      TransData.TransDataComClass segComp;
      try
      {
        segComp = new TransData.TransDataComClass();
        if (Global.SourceLanInfo.IsSpacedLanguage)
        {
          segComp.SourceLanguageType = 1; //空格分词
        }
        else
        {
          segComp.SourceLanguageType = 0; //无空格分词
        }
      }
      catch
      {
      }
      // 创建数据引擎!!
      Cursor.Current = Cursors.WaitCursor; //打开沙漏光标
      // Engine failures are reported, and the switch still completes because the language
      // settings above are already set; finally always restores the cursor.
      try
      {
        GlobalEngines.InitDataEngines();
      }
      catch (Exception ex)
      {
        MessageBox.Show("创建数据引擎失败：" + ex.Message,
          "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        Cursor.Current = Cursors.Default; //关闭沙漏光标
      }

      // 创建搜索引擎创建输入法引擎
      Cursor.Current = Cursors.WaitCursor; //打开沙漏光标
      try
      {
        // Local engine names are always fetched, and network ones only when isAppNetVer is set. A
        // failure only raises a warning and does not stop the switch.
        Global.GetLocalDeWayEngineNames(Global.UserName, Global.SourceLan, Global.TargetLan);
        if(Global.isAppNetVer) //是网络版!!!
        {
          Global.GetNetDeWayEngineNames(Global.UserName, Global.SourceLan, Global.TargetLan, 
            Global.IsTransWithProject, Global.IsCanSetNetDataBaseBySelf);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("获取引擎名称失败：" + ex.Message,
          "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      finally
      {
        Cursor.Current = Cursors.Default; //关闭沙漏光标
      }
      //设置窗体标题
      string lanWayName = Global.SourceLanguage.name + "-->" + Global.TargetLanguage.name;
      string text = ("(" + lanWayName + ")"); //语言方向字符串
      GlobalFace.AddWordForm.Text = "增加词条" + text;
      GlobalFace.AddTermForm.Text = "定义术语" + text;
      GlobalFace.MemQueryForm.Text = "匹配查询" + text;
      GlobalFace.SegQueryForm.Text = "例句搜索" + text;
      GlobalFace.SegQueryForm.Text = "例句搜索" + text;
      try
      {
        // Each main form is handled in its own try, so a failure on the floating form still lets
        // the fixed form update. Within the second block, a throw from Act_StopTrans skips
        // DoSearch.
        GlobalFace.frmFloatMain.Text = "翻译" + text;
        GlobalFace.frmFloatMain.Act_StopTrans(); //自动停止一下!
      }
      catch{}
      try
      {
        GlobalFace.frmFixedMain.Text = "翻译" + text;
        GlobalFace.frmFixedMain.Act_StopTrans(); //自动停止一下!
        GlobalFace.WordQueryForm.DoSearch("", true);
      }
      catch{}

      //关闭窗体
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      // The caller sees Cancel, and Global is left untouched because nothing was written.
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }
    #endregion

    private void frmBegin_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      // KeyPreview is set in InitializeComponent, so Enter reaches this handler even when a combo
      // box has focus. It then runs the full confirm path with a null sender.
      if (e.KeyCode == System.Windows.Forms.Keys.Enter)
      {
        this.btnOk_Click(null, EventArgs.Empty);
      }
    }
    #endregion

    private void lblWelcome_Click(object sender, System.EventArgs e)
    {
    }

    private void lblNote_Click(object sender, System.EventArgs e)
    {
    }

    private void imgChangeLanWay_Click(object sender, System.EventArgs e)
    {
      // The swap is allowed only when the lists are editable.
      if (this.cbxSourceLan.Enabled)
      {
        // Both ids are read before either box changes. For example, source 3 and target 5 become
        // source 5 and target 3. If an id is -1, no item matches and that box keeps its selection.
        int selectedSLanId = this.GetSelectLanId(this.cbxSourceLan);
        int selectedTLanId = this.GetSelectLanId(this.cbxTargetLan);
        this.SelectLanguageItemByLanId(this.cbxSourceLan, selectedTLanId);
        this.SelectLanguageItemByLanId(this.cbxTargetLan, selectedSLanId);
      }
    }

	}
}
