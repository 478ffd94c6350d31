/*
 * Runs a fixed dialog that gathers a source sentence, a first translation, a reviewed translation,
 * a remark and a sub-field, checks them, and saves them as one Sent. Callers fill Source, Meaning
 * and Meaning2 before showing it, and the Load handler copies them into the text boxes. On OK the
 * Sent is built from the boxes and Global settings and passed to the local or network collection
 * engine. After a successful save, AddFinished is raised and the dialog closes. The combo-box
 * helpers fill lists with Domain or Language arrays and map a selection to and from an id; the
 * designer places those combos below the 379-pixel client area.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using model;
namespace WelraNor.Check
{
	/// <summary>
	/// Items are added to the store only through btnOk_Click, and only after its checks pass.
	/// </summary>
	public class frmAddSentEx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.TextBox edtRemark;
		private System.Windows.Forms.Label lblRemark;
		private System.Windows.Forms.ComboBox cbxDomain;
		private System.Windows.Forms.Label lblDomain;
    private System.Windows.Forms.TextBox edtMeaning2;
		private System.Windows.Forms.Label lblMeaning;
		private System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.ComboBox cbxSourceLan;
		private System.Windows.Forms.Label lblSourceLan;
		private System.Windows.Forms.ComboBox cbxTargetLan;
		private System.Windows.Forms.Label lblTargetLan;
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.Label lblSubDomain;
    private System.Windows.Forms.TextBox edtMeaning;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.SaveFileDialog dlgFile;
    private System.Windows.Forms.Button btnViewColSent;
    /// <summary>
    /// Carries the sentence that was just added to the store.
    /// </summary>
    public class AddEventArgs : EventArgs
    {
      Sent _sent;
      public AddEventArgs(Sent sent)
      {
        _sent = sent;
      }
      public Sent Sent
      {
        get { return _sent; }
      }
    }
    public delegate void AddHandle(object sender, AddEventArgs e);
    /// <summary>
    /// Raised synchronously inside btnOk_Click, carrying the Sent exactly as it was passed to the
    /// engine.
    /// </summary>
    public event AddHandle AddFinished;
		/// <summary>  
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public  Database DB = null;
		public  Language[] Languages = Global.Languages;
    public  Domain[] Domains = Global.Domains;

    /// <summary>
    /// Read only in frmAddSentEx_Load, so it must be set before the form is shown; changes made
    /// later never reach the text boxes.
    /// </summary>
    public string Source = "";
    public string Meaning = "";
    public string Meaning2 = "";
		public frmAddSentEx()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.pnlMain = new System.Windows.Forms.Panel();
      this.edtSubDomain = new System.Windows.Forms.TextBox();
      this.gbxMain = new System.Windows.Forms.GroupBox();
      this.edtMeaning = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.edtMeaning2 = new System.Windows.Forms.TextBox();
      this.lblMeaning = new System.Windows.Forms.Label();
      this.edtName = new System.Windows.Forms.TextBox();
      this.lblName = new System.Windows.Forms.Label();
      this.edtRemark = new System.Windows.Forms.TextBox();
      this.lblRemark = new System.Windows.Forms.Label();
      this.lblSubDomain = new System.Windows.Forms.Label();
      this.btnCancel = new System.Windows.Forms.Button();
      this.cbxTargetLan = new System.Windows.Forms.ComboBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.lblTargetLan = new System.Windows.Forms.Label();
      this.cbxSourceLan = new System.Windows.Forms.ComboBox();
      this.lblDomain = new System.Windows.Forms.Label();
      this.lblSourceLan = new System.Windows.Forms.Label();
      this.cbxDomain = new System.Windows.Forms.ComboBox();
      this.dlgFile = new System.Windows.Forms.SaveFileDialog();
      this.btnViewColSent = new System.Windows.Forms.Button();
      this.pnlMain.SuspendLayout();
      this.gbxMain.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlMain
      // 
      this.pnlMain.Controls.Add(this.btnViewColSent);
      this.pnlMain.Controls.Add(this.edtSubDomain);
      this.pnlMain.Controls.Add(this.gbxMain);
      this.pnlMain.Controls.Add(this.lblSubDomain);
      this.pnlMain.Controls.Add(this.btnCancel);
      this.pnlMain.Controls.Add(this.cbxTargetLan);
      this.pnlMain.Controls.Add(this.btnOk);
      this.pnlMain.Controls.Add(this.lblTargetLan);
      this.pnlMain.Controls.Add(this.cbxSourceLan);
      this.pnlMain.Controls.Add(this.lblDomain);
      this.pnlMain.Controls.Add(this.lblSourceLan);
      this.pnlMain.Controls.Add(this.cbxDomain);
      this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlMain.Location = new System.Drawing.Point(0, 0);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Size = new System.Drawing.Size(442, 379);
      this.pnlMain.TabIndex = 3;
      this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
      // 
      // edtSubDomain
      // 
      this.edtSubDomain.Location = new System.Drawing.Point(273, 457);
      this.edtSubDomain.MaxLength = 16;
      this.edtSubDomain.Name = "edtSubDomain";
      this.edtSubDomain.Size = new System.Drawing.Size(100, 21);
      this.edtSubDomain.TabIndex = 24;
      // 
      // gbxMain
      // 
      this.gbxMain.Controls.Add(this.edtMeaning);
      this.gbxMain.Controls.Add(this.label1);
      this.gbxMain.Controls.Add(this.edtMeaning2);
      this.gbxMain.Controls.Add(this.lblMeaning);
      this.gbxMain.Controls.Add(this.edtName);
      this.gbxMain.Controls.Add(this.lblName);
      this.gbxMain.Controls.Add(this.edtRemark);
      this.gbxMain.Controls.Add(this.lblRemark);
      this.gbxMain.Location = new System.Drawing.Point(21, 8);
      this.gbxMain.Name = "gbxMain";
      this.gbxMain.Size = new System.Drawing.Size(392, 317);
      this.gbxMain.TabIndex = 2;
      this.gbxMain.TabStop = false;
      // 
      // edtMeaning
      // 
      this.edtMeaning.Location = new System.Drawing.Point(72, 184);
      this.edtMeaning.MaxLength = 3000;
      this.edtMeaning.Multiline = true;
      this.edtMeaning.Name = "edtMeaning";
      this.edtMeaning.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.edtMeaning.Size = new System.Drawing.Size(296, 67);
      this.edtMeaning.TabIndex = 13;
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(6, 179);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(62, 28);
      this.label1.TabIndex = 14;
      this.label1.Text = "审核译文";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // edtMeaning2
      // 
      this.edtMeaning2.Location = new System.Drawing.Point(72, 108);
      this.edtMeaning2.MaxLength = 3000;
      this.edtMeaning2.Multiline = true;
      this.edtMeaning2.Name = "edtMeaning2";
      this.edtMeaning2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.edtMeaning2.Size = new System.Drawing.Size(296, 67);
      this.edtMeaning2.TabIndex = 1;
      // 
      // lblMeaning
      // 
      this.lblMeaning.Location = new System.Drawing.Point(6, 104);
      this.lblMeaning.Name = "lblMeaning";
      this.lblMeaning.Size = new System.Drawing.Size(62, 24);
      this.lblMeaning.TabIndex = 12;
      this.lblMeaning.Text = "初译文";
      this.lblMeaning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // edtName
      // 
      this.edtName.Location = new System.Drawing.Point(72, 27);
      this.edtName.MaxLength = 3000;
      this.edtName.Multiline = true;
      this.edtName.Name = "edtName";
      this.edtName.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.edtName.Size = new System.Drawing.Size(296, 73);
      this.edtName.TabIndex = 0;
      // 
      // lblName
      // 
      this.lblName.Location = new System.Drawing.Point(6, 28);
      this.lblName.Name = "lblName";
      this.lblName.Size = new System.Drawing.Size(62, 20);
      this.lblName.TabIndex = 10;
      this.lblName.Text = "原文";
      this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // edtRemark
      // 
      this.edtRemark.Location = new System.Drawing.Point(72, 260);
      this.edtRemark.MaxLength = 500;
      this.edtRemark.Multiline = true;
      this.edtRemark.Name = "edtRemark";
      this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.edtRemark.Size = new System.Drawing.Size(296, 45);
      this.edtRemark.TabIndex = 5;
      // 
      // lblRemark
      // 
      this.lblRemark.Location = new System.Drawing.Point(15, 259);
      this.lblRemark.Name = "lblRemark";
      this.lblRemark.Size = new System.Drawing.Size(54, 21);
      this.lblRemark.TabIndex = 16;
      this.lblRemark.Text = "批注";
      this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblSubDomain
      // 
      this.lblSubDomain.AutoSize = true;
      this.lblSubDomain.Location = new System.Drawing.Point(219, 461);
      this.lblSubDomain.Name = "lblSubDomain";
      this.lblSubDomain.Size = new System.Drawing.Size(41, 12);
      this.lblSubDomain.TabIndex = 23;
      this.lblSubDomain.Text = "子专业";
      this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(319, 338);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(71, 23);
      this.btnCancel.TabIndex = 1;
      this.btnCancel.Text = "取消";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // cbxTargetLan
      // 
      this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxTargetLan.Location = new System.Drawing.Point(273, 424);
      this.cbxTargetLan.Name = "cbxTargetLan";
      this.cbxTargetLan.Size = new System.Drawing.Size(102, 20);
      this.cbxTargetLan.TabIndex = 3;
      // 
      // btnOk
      // 
      this.btnOk.Location = new System.Drawing.Point(231, 338);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(68, 23);
      this.btnOk.TabIndex = 0;
      this.btnOk.Text = "确定";
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // lblTargetLan
      // 
      this.lblTargetLan.AutoSize = true;
      this.lblTargetLan.Location = new System.Drawing.Point(219, 427);
      this.lblTargetLan.Name = "lblTargetLan";
      this.lblTargetLan.Size = new System.Drawing.Size(53, 12);
      this.lblTargetLan.TabIndex = 20;
      this.lblTargetLan.Text = "解释语言";
      this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // cbxSourceLan
      // 
      this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxSourceLan.Location = new System.Drawing.Point(79, 424);
      this.cbxSourceLan.Name = "cbxSourceLan";
      this.cbxSourceLan.Size = new System.Drawing.Size(104, 20);
      this.cbxSourceLan.TabIndex = 2;
      // 
      // lblDomain
      // 
      this.lblDomain.AutoSize = true;
      this.lblDomain.Location = new System.Drawing.Point(46, 460);
      this.lblDomain.Name = "lblDomain";
      this.lblDomain.Size = new System.Drawing.Size(29, 12);
      this.lblDomain.TabIndex = 14;
      this.lblDomain.Text = "专业";
      this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // lblSourceLan
      // 
      this.lblSourceLan.AutoSize = true;
      this.lblSourceLan.Location = new System.Drawing.Point(34, 427);
      this.lblSourceLan.Name = "lblSourceLan";
      this.lblSourceLan.Size = new System.Drawing.Size(41, 12);
      this.lblSourceLan.TabIndex = 18;
      this.lblSourceLan.Text = "源语言";
      this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // cbxDomain
      // 
      this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxDomain.Location = new System.Drawing.Point(79, 458);
      this.cbxDomain.Name = "cbxDomain";
      this.cbxDomain.Size = new System.Drawing.Size(104, 20);
      this.cbxDomain.TabIndex = 4;
      // 
      // dlgFile
      // 
      this.dlgFile.FileName = "收录句子";
      this.dlgFile.OverwritePrompt = false;
      // 
      // btnViewColSent
      // 
      this.btnViewColSent.Location = new System.Drawing.Point(79, 338);
      this.btnViewColSent.Name = "btnViewColSent";
      this.btnViewColSent.Size = new System.Drawing.Size(112, 23);
      this.btnViewColSent.TabIndex = 26;
      this.btnViewColSent.Text = "查看已收录句子";
      this.btnViewColSent.Click += new System.EventHandler(this.btnViewColSent_Click);
      // 
      // frmAddSentEx
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.ClientSize = new System.Drawing.Size(442, 379);
      this.Controls.Add(this.pnlMain);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmAddSentEx";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "收录句子";
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmAddSentEx_KeyUp);
      this.Load += new System.EventHandler(this.frmAddSentEx_Load);
      this.pnlMain.ResumeLayout(false);
      this.pnlMain.PerformLayout();
      this.gbxMain.ResumeLayout(false);
      this.gbxMain.PerformLayout();
      this.ResumeLayout(false);

		}
		#endregion
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Each exit path either shows a message and leaves the dialog open with nothing saved, or
		/// saves, notifies and closes.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
      Sent o = new Sent();
          o.Source = this.edtName.Text.Trim();
          o.Meaning = this.edtMeaning.Text.Trim();
          o.Meaning2 = this.edtMeaning2.Text.Trim();
     // The source text is required, and at least one of the two translations must be non-empty
     // after trimming.
     if(o.Source.Length<1)
     {
        // For example, a source of three spaces trims to an empty string of length 0, so this
        // message appears and the form keeps its input for correction.
        MessageBox.Show("原文不能为空，请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
        return;
     }
     if ((o.Meaning.Length < 1) && (o.Meaning2.Length < 1))
     {
       MessageBox.Show("译文不能为空，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
       return;
     }
       // Languages, user and project are taken from Global settings, not from this form's combo
       // boxes.
       o.SourceLanguage = Global.SourceLan;
       o.TargetLanguage = Global.TargetLan;
       o.Remark = edtRemark.Text.Trim();
       // Stored as local time, formatted as a string with the shared format.
       o.CreateDate = DateTime.Now.ToString(Global.DateTimeFormat);
       o.UserId= Global.UserId;
       // The sub-field is stored in ExString and is capped at 16 characters by the text box.
       o.ExString = edtSubDomain.Text.Trim();
       o.Project = Global.ProjectId;
			 // Starts negative, so the failure branch below is taken unless an engine call
			 // overwrites it with a non-negative value.
			 int r = -1;
       // The local store is used unless the network collection manager is active; either way, a
       // negative result means the add failed.
       if (!Global.IsCollectManagerNetVer)
       {
         r = GlobalEngines.colEngine.AddSent(o);
       }
       else
       {
         r = GlobalNetEngines.netSentEngine.AddColSent(o);
       }
			if(r<0)
			{
				MessageBox.Show("收录失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
      // Subscribers are told only after a successful add, and before the success message appears.
      if (AddFinished != null)
			{
        // Handlers run before the success message box, so any UI they update is refreshed while
        // that box is still up.
        AddFinished(this, new AddEventArgs(o));
      } 
      MessageBox.Show("收录成功！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
      this.Hide();
			Close();
		}
    /// <summary>
    /// DisplayMember "name" makes each item show that member of its Domain, while the item itself
    /// stays the Domain, so the id can be read back. A non-empty array replaces every existing
    /// item.
    /// </summary>
    public void AddDomainsToCombox(Domain[] domians, ComboBox cbx)
    {
      // A null or empty array leaves the existing items unchanged.
      if ((domians == null) || (cbx == null)) return;
      if (domians.Length < 1) return;
      cbx.DisplayMember = "name";
      cbx.Items.Clear();
      cbx.Items.AddRange(domians);
    }
    /// <summary>
    /// Select one item in combox
    /// </summary>
    public void SelectDomainItemById(ComboBox cbx, int id)
    {
      // With no match, the current selection stays as it is. If the first item is not a Domain,
      // the cast fails and the search ends.
      if (cbx.Items.Count > 0)
      {
        // Because p is declared outside the loop, a failed cast on a later item leaves p holding
        // the previous Domain, which has already been checked, so the loop simply moves on.
        Domain p = null;
        for (int i = 0; i < cbx.Items.Count; i++)
        {
          try
          {
            p = (Domain)cbx.Items[i];
          }
          catch { }
          if (p == null) return;
          if (p.id == id)
          {
            cbx.SelectedIndex = i;
            break;
          }
        }
      }
    }
    /// <summary>
    /// Get selected item
    /// </summary>
    /// <returns>return id</returns>
    public int GetSelectDomainId(ComboBox cbx)
    {
      // Returns -1 when the list is empty, nothing is selected, or the selected item is not a
      // Domain.
      int r = -1;
      if (cbx.Items.Count > 0)
      {
        Domain p =null;
        try
        {
          // A null SelectedItem casts to null without an exception, which is how the "nothing
          // selected" case reaches -1.
          p = (Domain)cbx.SelectedItem;
        }
        catch { }
        if (p != null)
        {
          r = p.id;
        }
      }
      return r;
    }
    /// <summary>
    /// Works the same way as AddDomainsToCombox: items show the Language's name member and keep the
    /// object for id lookup.
    /// </summary>
    public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx)
    {
      if ((lans == null) || (cbx == null)) return;
      if (lans.Length < 1) return;
      cbx.DisplayMember = "name";
      cbx.Items.Clear();
      cbx.Items.AddRange(lans);
    }
    /// <summary>
    /// Select one item in combox
    /// </summary>
    public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
    {
      // With no match, the current selection stays as it is. If the first item is not a Language,
      // the search ends.
      if (cbx.Items.Count > 0)
      {
        // As in SelectDomainItemById, p carries over when a later cast fails. Only a failure
        // before the first successful cast ends the search early.
        Language p = null;
        for (int i = 0; i < cbx.Items.Count; i++)
        {
          try
          {
            p = (Language)cbx.Items[i];
          }
          catch { }
          if (p == null) return;
          if (p.id == lanId)
          {
            cbx.SelectedIndex = i;
            break;
          }
        }
      }
    }
    /// <summary>
    /// Get selected item
    /// </summary>
    /// <returns>return id</returns>
    public int GetSelectLanId(ComboBox cbx)
    {
      // Returns -1 when the list is empty, nothing is selected, or the selected item is not a
      // Language.
      int r = -1;
      if (cbx.Items.Count > 0)
      {
        Language p = null;
        try
        {
          p = (Language)cbx.SelectedItem;
        }
        catch { }
        if (p != null)
        {
          r = p.id;
        }
      }
      return r;
    }
    /// <summary>
    /// Runs once, when the form is first loaded, so it fills the boxes from the public fields as
    /// they stand at that moment.
    /// </summary>
    private void frmAddSentEx_Load(object sender, System.EventArgs e)
    {
      this.edtName.Text = this.Source;
      // The public Meaning field fills the first-translation box, which btnOk_Click saves as
      // Sent.Meaning2; Meaning2 fills the reviewed box, saved as Sent.Meaning.
      this.edtMeaning2.Text = this.Meaning;
      this.edtMeaning.Text = this.Meaning2;
    }

    private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
    }
    private void btnExport_Click(object sender, System.EventArgs e)
    {
      // Delegates the whole export to Share.Act_ExportCheckSentList and passes it nothing from
      // this form.
      Share.Act_ExportCheckSentList();
    }
 
    /// <summary>
    /// Escape closes the dialog without saving, just as Cancel does.
    /// </summary>
    private void frmAddSentEx_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        Close();
      }
    }

    private void btnViewColSent_Click(object sender, System.EventArgs e)
    {
      WelraNor.MemManager.frmColSentManager f = new WelraNor.MemManager.frmColSentManager();
      f.TopMost = true;
      // Modal, so this dialog waits until the list window is closed.
      f.ShowDialog();
      // A form shown with ShowDialog is not disposed when it closes, so it is released here after
      // the window returns.
      f.Dispose();
    }

	}
}
