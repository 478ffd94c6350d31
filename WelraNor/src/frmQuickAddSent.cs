/*
 * Adds one sentence and its translation to either a local store or a server store. The user types
 * both texts, or pulls the current selection from another window by sending a copy command and
 * reading the clipboard. Load fills the domain list from Global.Domains and selects Global.Domain;
 * OK builds a Sent from the fields and the global language and user settings, then sends it to
 * GlobalEngines.memEngines or GlobalNetEngines.netSentEngine depending on the checkbox. Closing
 * hides the form and cancels the close, so callers can keep one instance and refill it through
 * SetWordName and SetWordMeaning.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using model;
using com;
namespace WelraNor
{
	public class frmQuickAddSent : System.Windows.Forms.Form
	{	
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.PictureBox imgMeaning;
		private System.Windows.Forms.PictureBox imgName;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ComboBox cbxDomain;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.TextBox edtMeaning;
		private System.Windows.Forms.Label lblMeaning;
		private System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.Label lblName;
 
		/// <summary>
		/// Built on components, so it is released when components is disposed.
		/// </summary>
		private System.Windows.Forms.ToolTip tipTool;
		private System.Windows.Forms.PictureBox imgClearMeaning;
		private System.Windows.Forms.PictureBox imgClearName;
		/// <summary>
		/// When checked, OK saves to the local engine; when unchecked, it saves to the server
		/// engine.
		/// </summary>
		private System.Windows.Forms.CheckBox chbxSaveToLocal;
 
		 
 
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmQuickAddSent()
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
			if( disposing )
			{
				// components holds the tooltip, the only part created with this container.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	
		#region /// <summary>设计器支持所需的方法 - 不要使用代码编辑器修改/// 此方法的内容。/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmQuickAddSent));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.chbxSaveToLocal = new System.Windows.Forms.CheckBox();
			this.imgClearMeaning = new System.Windows.Forms.PictureBox();
			this.imgClearName = new System.Windows.Forms.PictureBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.imgMeaning = new System.Windows.Forms.PictureBox();
			this.imgName = new System.Windows.Forms.PictureBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.cbxDomain = new System.Windows.Forms.ComboBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.edtMeaning = new System.Windows.Forms.TextBox();
			this.lblMeaning = new System.Windows.Forms.Label();
			this.edtName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.tipTool = new System.Windows.Forms.ToolTip(this.components);
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.chbxSaveToLocal);
			this.pnlMain.Controls.Add(this.imgClearMeaning);
			this.pnlMain.Controls.Add(this.imgClearName);
			this.pnlMain.Controls.Add(this.lblInfo);
			this.pnlMain.Controls.Add(this.imgMeaning);
			this.pnlMain.Controls.Add(this.imgName);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Controls.Add(this.cbxDomain);
			this.pnlMain.Controls.Add(this.lblDomain);
			this.pnlMain.Controls.Add(this.edtMeaning);
			this.pnlMain.Controls.Add(this.lblMeaning);
			this.pnlMain.Controls.Add(this.edtName);
			this.pnlMain.Controls.Add(this.lblName);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(394, 191);
			this.pnlMain.TabIndex = 4;
			// 
			// chbxSaveToLocal
			// 
			this.chbxSaveToLocal.Location = new System.Drawing.Point(48, 167);
			this.chbxSaveToLocal.Name = "chbxSaveToLocal";
			this.chbxSaveToLocal.Size = new System.Drawing.Size(232, 18);
			this.chbxSaveToLocal.TabIndex = 22;
			this.chbxSaveToLocal.Text = "保存到本地词库";
			this.chbxSaveToLocal.Visible = false;
	 
			// 
			// imgClearMeaning
			// 
			this.imgClearMeaning.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgClearMeaning.Image = ((System.Drawing.Image)(resources.GetObject("imgClearMeaning.Image")));
			this.imgClearMeaning.Location = new System.Drawing.Point(360, 90);
			this.imgClearMeaning.Name = "imgClearMeaning";
			this.imgClearMeaning.Size = new System.Drawing.Size(16, 16);
			this.imgClearMeaning.TabIndex = 18;
			this.imgClearMeaning.TabStop = false;
			this.imgClearMeaning.Click += new System.EventHandler(this.imgClearMeaning_Click);
			// 
			// imgClearName
			// 
			this.imgClearName.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgClearName.Image = ((System.Drawing.Image)(resources.GetObject("imgClearName.Image")));
			this.imgClearName.Location = new System.Drawing.Point(360, 32);
			this.imgClearName.Name = "imgClearName";
			this.imgClearName.Size = new System.Drawing.Size(16, 16);
			this.imgClearName.TabIndex = 17;
			this.imgClearName.TabStop = false;
			this.imgClearName.Click += new System.EventHandler(this.imgClearName_Click);
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(15, 199);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(88, 15);
			this.lblInfo.TabIndex = 14;
			// 
			// imgMeaning
			// 
			this.imgMeaning.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgMeaning.Image = ((System.Drawing.Image)(resources.GetObject("imgMeaning.Image")));
			this.imgMeaning.Location = new System.Drawing.Point(24, 91);
			this.imgMeaning.Name = "imgMeaning";
			this.imgMeaning.Size = new System.Drawing.Size(16, 16);
			this.imgMeaning.TabIndex = 13;
			this.imgMeaning.TabStop = false;
			this.imgMeaning.Click += new System.EventHandler(this.imgMeaning_Click);
			// 
			// imgName
			// 
			this.imgName.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgName.Image = ((System.Drawing.Image)(resources.GetObject("imgName.Image")));
			this.imgName.Location = new System.Drawing.Point(24, 33);
			this.imgName.Name = "imgName";
			this.imgName.Size = new System.Drawing.Size(16, 16);
			this.imgName.TabIndex = 12;
			this.imgName.TabStop = false;
			this.imgName.Click += new System.EventHandler(this.imgName_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(280, 136);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(193, 136);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// cbxDomain
			// 
			this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDomain.Location = new System.Drawing.Point(48, 138);
			this.cbxDomain.Name = "cbxDomain";
			this.cbxDomain.Size = new System.Drawing.Size(133, 20);
			this.cbxDomain.TabIndex = 5;
			// 
			// lblDomain
			// 
			this.lblDomain.AutoSize = true;
			this.lblDomain.Location = new System.Drawing.Point(18, 140);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(29, 17);
			this.lblDomain.TabIndex = 4;
			this.lblDomain.Text = "专业";
			this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtMeaning
			// 
			this.edtMeaning.Location = new System.Drawing.Point(48, 75);
			this.edtMeaning.MaxLength = 3000;
			this.edtMeaning.Multiline = true;
			this.edtMeaning.Name = "edtMeaning";
			this.edtMeaning.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtMeaning.Size = new System.Drawing.Size(301, 47);
			this.edtMeaning.TabIndex = 3;
			this.edtMeaning.Text = "";
			this.edtMeaning.DoubleClick += new System.EventHandler(this.edtMeaning_DoubleClick);
			// 
			// lblMeaning
			// 
			this.lblMeaning.AutoSize = true;
			this.lblMeaning.Location = new System.Drawing.Point(13, 75);
			this.lblMeaning.Name = "lblMeaning";
			this.lblMeaning.Size = new System.Drawing.Size(29, 17);
			this.lblMeaning.TabIndex = 2;
			this.lblMeaning.Text = "解释";
			this.lblMeaning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtName
			// 
			this.edtName.Location = new System.Drawing.Point(48, 16);
			this.edtName.MaxLength = 3000;
			this.edtName.Multiline = true;
			this.edtName.Name = "edtName";
			this.edtName.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtName.Size = new System.Drawing.Size(301, 45);
			this.edtName.TabIndex = 1;
			this.edtName.Text = "";
			this.edtName.DoubleClick += new System.EventHandler(this.edtName_DoubleClick);
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(14, 18);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(29, 17);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "句子";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmQuickAddSent
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(394, 191);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmQuickAddSent";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "快定例句(英语-->中文)";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmQuickAddSent_Closing);
			this.Load += new System.EventHandler(this.frmQuickAddSent_Load);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
  
		/// <summary>
		/// Closing is cancelled and the form only hidden, so one instance is reused and Close()
		/// from the cancel button never disposes it. Both texts are cleared first so the next show
		/// starts empty.
		/// </summary>
		private void frmQuickAddSent_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			edtName.Text="";
			edtMeaning.Text="";
			this.Hide();
			e.Cancel=true;
		}
 
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmQuickAddSent_Load(object sender, System.EventArgs e)
		{
			// The combo must be filled before SelectDomainItemById runs, because that method only
			// searches existing items.
			AddDomainsToCombox(Global.Domains,cbxDomain);
			SelectDomainItemById(cbxDomain,Global.Domain);
			SetTipText();
			if (Global.isAppNetVer)
			{
				chbxSaveToLocal.Visible=true;
			}
			else
			{
				// Without the network version there is no server store, so saving is forced to the
				// local store and the choice is hidden.
				chbxSaveToLocal.Visible=false;
				chbxSaveToLocal.Checked=true;
			}
		}


		#region /// <summary>增加专业domains到专业下拉框/// </summary>
		/// <summary>
		/// A null or empty array leaves the combo's existing items untouched.
		/// </summary>
		private void AddDomainsToCombox(Domain[] domians, ComboBox cbx)
		{
			if (domians==null || cbx==null) return;
			if (domians.Length<1) return;
			// Items hold whole Domain objects and show their name member; SelectDomainItemById and
			// btnOk_Click cast them back to Domain.
			cbx.DisplayMember="name";
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
		}
		#endregion

		#region /// <summary>根据传入id选择combox里的选中项/// </summary>
		private void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count>0)
			{
				Domain dm=null;
				for (int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						// A failed cast leaves dm as it was: null on the first item, which ends
						// the search, or the previous item's Domain on later ones.
						dm=(Domain)cbx.Items[i];
					}
					catch
					{
					}
					if (dm==null) return;
					if (dm.id ==id)
					{
						// With no matching id the current selection is left as it was.
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}
		#endregion

		#region /// <summary>设置词汇的名称,共外部窗口调用/// </summary>
		/// <summary>
		/// Meant to be called before showing the form; Closing empties the field again.
		/// </summary>
		public void SetWordName(string name)
		{
			edtName.Text=name;
		}
		#endregion

		#region /// <summary>设置词汇的解释,共外部窗口调用/// </summary>
		public void SetWordMeaning(string meaning)
		{
			edtMeaning.Text=meaning;
		}
		#endregion

		#region /// <summary>设置提示信息/// </summary>
		public void SetTipText()
		{
			tipTool.SetToolTip(imgName, "提取选中内容");
			tipTool.SetToolTip(imgMeaning, "提取选中内容");
			tipTool.SetToolTip(imgClearName, "清空");
			tipTool.SetToolTip(imgClearMeaning, "清空");
		}

		#endregion

		/// <summary>
		/// Does the same work as frmQuickAddSent_Load without the checkbox step, and titles the
		/// form with Global.GetLanWayString().
		/// </summary>
		private void frmQuickAddItem_Load(object sender, System.EventArgs e)
		{
			AddDomainsToCombox(Global.Domains,cbxDomain);
			SelectDomainItemById(cbxDomain,Global.Domain);
			SetTipText();
			this.Text="快定例句"+Global.GetLanWayString();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			model.Sent item = new Sent();
			// Both texts are trimmed. Empty text is not rejected here, so the engine's result
			// decides success.
			item.Source= edtName.Text.Trim();
			item.Meaning= edtMeaning.Text.Trim();
			item.SourceLanguage= Global.SourceLan;
			item.TargetLanguage= Global.TargetLan;
			// If nothing is selected, for example because Global.Domains was null or empty and the
			// combo stayed empty, the global domain id is used.
			item.Domain= cbxDomain.SelectedItem!=null ? ((Domain)cbxDomain.SelectedItem).id : Global.Domain;
			item.Remark="";
			item.UserId= Global.UserId;
             
                 
			int i=-1;
             
			if (chbxSaveToLocal.Checked)
			{
                 
				// Right 1002 is checked only when the network version is online; otherwise the
				// local add runs with no rights check.
				if (Global.isAppNetVer && Global.IsOnline)
				{//检查用用户是否有增加单词到本地库权限
					if (!Share.IsHasRightIntime("1002"))
					{
						MessageBox.Show("没有保存到本地权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
				}
				i=GlobalEngines.memEngines.AddSent(item);
			}
			else
			{
                 
				//检查用用户是否有增加单词到网络库权限
				if (!Share.IsHasRightIntime("4001"))
				{
					MessageBox.Show("没有增加句子到服务器权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
                 
				i=GlobalNetEngines.netSentEngine.AddSent(item);
			}
			// Both engines report failure with a negative result; -1 stays if neither add ran.
			if (i<0)
			{
				MessageBox.Show("增加失败,请检查！");
			}
			else
			{
				// Only the meaning is cleared on success; the sentence text stays in place.
				edtMeaning.Text="";
				lblInfo.Text="增加成功";
			}
		}

		private void imgName_Click(object sender, System.EventArgs e)
		{
			// The user's clipboard is saved here and restored at the end, even when a step fails,
			// because the copy command overwrites it.
			String oldContent=Share.GetClipboardText();
			try
			{
				// The active window is kept so focus can return to this dialog after the copy.
				int fHwnd=OsApi.GetActiveWindow();
                 
				// This window is deactivated so the copy command reaches the window holding the
				// selection, not this dialog.
				OsApi.SetActiveWindow(0);//转移窗口焦点
				OsApi.SendCopyCmd();
                 
				// The field takes whatever text the copy put on the clipboard.
				edtName.Text=Share.GetClipboardText();
				edtName.Focus();
				// If an earlier step throws, this step is skipped and only the failure text is
				// shown.
				OsApi.SetActiveWindow(fHwnd);//设置窗口焦点
			}
			catch{ lblInfo.Text="提取失败"; }
			finally
			{
				Share.SetClipboardText(oldContent);
			}
             
		}

		private void imgMeaning_Click(object sender, System.EventArgs e)
		{
			// Same steps as imgName_Click, but the copied text goes to the meaning field.
			String oldContent=Share.GetClipboardText();
			try
			{
				int fHwnd=OsApi.GetActiveWindow();
				OsApi.SetActiveWindow(0);//转移窗口焦点
				OsApi.SendCopyCmd();
				edtMeaning.Text=Share.GetClipboardText();
				edtMeaning.Focus();
				OsApi.SetActiveWindow(fHwnd);//设置窗口焦点
			}
			catch{ lblInfo.Text="提取失败"; }
			finally
			{
				Share.SetClipboardText(oldContent);
			}
		}

		private void imgClearName_Click(object sender, System.EventArgs e)
		{
			// The clear icon and a double-click on the field both empty it; each field has its own
			// pair of handlers.
			edtName.Clear();
		}

		private void imgClearMeaning_Click(object sender, System.EventArgs e)
		{
			edtMeaning.Clear();
		}

		private void edtName_DoubleClick(object sender, System.EventArgs e)
		{
			edtName.Clear();
		}

		private void edtMeaning_DoubleClick(object sender, System.EventArgs e)
		{
			edtMeaning.Clear();
		}
	}
}
