/*
 * A dialog for adding a term and its meaning, under a chosen domain, to a term base. Load fills
 * the domain list from Global.Domains, selects Global.Domain, sets tooltips and the title, and
 * decides whether the save-to-local box is shown. OK builds a model.Word from the fields and
 * global language and user settings, checks a right through Share.IsHasRightIntime, and hands the
 * word either to the local term engine or to the network dictionary engine. The icon buttons pull
 * selected text into a field through the clipboard. Closing only hides the form, so one instance
 * is reused across shows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WelraNor;
using com;

namespace WelraNor
{
	/// <summary>
	/// Summary description for frmQuickAddTerm.
	/// </summary>
	public class frmQuickAddTerm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.PictureBox imgMeaning;
		private System.Windows.Forms.PictureBox imgName;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TextBox edtRemark;
		private System.Windows.Forms.Label lblRemark;
		private System.Windows.Forms.ComboBox cbxDomain;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.TextBox edtMeaning;
		private System.Windows.Forms.Label lblMeaning;
		private System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.ToolTip tipTool;
		private System.Windows.Forms.PictureBox imgClearMeaning;
		private System.Windows.Forms.PictureBox imgClearName;
		/// <summary>
		/// Picks the save path in btnOk_Click: checked goes to termEngines, unchecked to
		/// netDictEngine.
		/// </summary>
		private System.Windows.Forms.CheckBox chbxSaveToLocal;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmQuickAddTerm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmQuickAddTerm));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.chbxSaveToLocal = new System.Windows.Forms.CheckBox();
			this.imgClearMeaning = new System.Windows.Forms.PictureBox();
			this.imgClearName = new System.Windows.Forms.PictureBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.imgMeaning = new System.Windows.Forms.PictureBox();
			this.imgName = new System.Windows.Forms.PictureBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.edtRemark = new System.Windows.Forms.TextBox();
			this.lblRemark = new System.Windows.Forms.Label();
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
			this.pnlMain.Controls.Add(this.edtRemark);
			this.pnlMain.Controls.Add(this.lblRemark);
			this.pnlMain.Controls.Add(this.cbxDomain);
			this.pnlMain.Controls.Add(this.lblDomain);
			this.pnlMain.Controls.Add(this.edtMeaning);
			this.pnlMain.Controls.Add(this.lblMeaning);
			this.pnlMain.Controls.Add(this.edtName);
			this.pnlMain.Controls.Add(this.lblName);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(330, 175);
			this.pnlMain.TabIndex = 4;
			// 
			// chbxSaveToLocal
			// 
			this.chbxSaveToLocal.Location = new System.Drawing.Point(16, 151);
			this.chbxSaveToLocal.Name = "chbxSaveToLocal";
			this.chbxSaveToLocal.Size = new System.Drawing.Size(198, 18);
			this.chbxSaveToLocal.TabIndex = 21;
			this.chbxSaveToLocal.Text = "保存到本地词库";
			this.chbxSaveToLocal.Visible = false;
			// 
			// imgClearMeaning
			// 
			this.imgClearMeaning.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgClearMeaning.Image = ((System.Drawing.Image)(resources.GetObject("imgClearMeaning.Image")));
			this.imgClearMeaning.Location = new System.Drawing.Point(293, 54);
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
			this.imgClearName.Location = new System.Drawing.Point(293, 22);
			this.imgClearName.Name = "imgClearName";
			this.imgClearName.Size = new System.Drawing.Size(16, 16);
			this.imgClearName.TabIndex = 17;
			this.imgClearName.TabStop = false;
			this.imgClearName.Click += new System.EventHandler(this.imgClearName_Click);
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(17, 126);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(88, 15);
			this.lblInfo.TabIndex = 14;
			// 
			// imgMeaning
			// 
			this.imgMeaning.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgMeaning.Image = ((System.Drawing.Image)(resources.GetObject("imgMeaning.Image")));
			this.imgMeaning.Location = new System.Drawing.Point(14, 54);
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
			this.imgName.Location = new System.Drawing.Point(14, 21);
			this.imgName.Name = "imgName";
			this.imgName.Size = new System.Drawing.Size(16, 16);
			this.imgName.TabIndex = 12;
			this.imgName.TabStop = false;
			this.imgName.Click += new System.EventHandler(this.imgName_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(218, 123);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(112, 123);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(70, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// edtRemark
			// 
			this.edtRemark.Location = new System.Drawing.Point(67, 192);
			this.edtRemark.MaxLength = 500;
			this.edtRemark.Multiline = true;
			this.edtRemark.Name = "edtRemark";
			this.edtRemark.Size = new System.Drawing.Size(220, 56);
			this.edtRemark.TabIndex = 9;
			this.edtRemark.Text = "";
			// 
			// lblRemark
			// 
			this.lblRemark.Location = new System.Drawing.Point(35, 192);
			this.lblRemark.Name = "lblRemark";
			this.lblRemark.Size = new System.Drawing.Size(33, 15);
			this.lblRemark.TabIndex = 8;
			this.lblRemark.Text = "备注";
			// 
			// cbxDomain
			// 
			this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxDomain.Location = new System.Drawing.Point(67, 90);
			this.cbxDomain.Name = "cbxDomain";
			this.cbxDomain.Size = new System.Drawing.Size(220, 20);
			this.cbxDomain.TabIndex = 5;
			// 
			// lblDomain
			// 
			this.lblDomain.AutoSize = true;
			this.lblDomain.Location = new System.Drawing.Point(35, 93);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(29, 17);
			this.lblDomain.TabIndex = 4;
			this.lblDomain.Text = "专业";
			this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtMeaning
			// 
			this.edtMeaning.Location = new System.Drawing.Point(67, 51);
			this.edtMeaning.MaxLength = 100;
			this.edtMeaning.Name = "edtMeaning";
			this.edtMeaning.Size = new System.Drawing.Size(220, 21);
			this.edtMeaning.TabIndex = 3;
			this.edtMeaning.Text = "";
			this.edtMeaning.DoubleClick += new System.EventHandler(this.edtMeaning_DoubleClick);
			// 
			// lblMeaning
			// 
			this.lblMeaning.Location = new System.Drawing.Point(31, 57);
			this.lblMeaning.Name = "lblMeaning";
			this.lblMeaning.Size = new System.Drawing.Size(33, 17);
			this.lblMeaning.TabIndex = 2;
			this.lblMeaning.Text = "解释";
			this.lblMeaning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtName
			// 
			this.edtName.Location = new System.Drawing.Point(67, 19);
			this.edtName.MaxLength = 100;
			this.edtName.Name = "edtName";
			this.edtName.Size = new System.Drawing.Size(220, 21);
			this.edtName.TabIndex = 1;
			this.edtName.Text = "";
			this.edtName.DoubleClick += new System.EventHandler(this.edtName_DoubleClick);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(31, 24);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(32, 14);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "术语";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmQuickAddTerm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(330, 175);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmQuickAddTerm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "快定术语(英语-->中文)";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmQuickAddItem_Closing);
			this.Load += new System.EventHandler(this.frmQuickAddItem_Load);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//
		// 关闭前
		//
		private void frmQuickAddItem_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			edtName.Text = "";
			edtMeaning.Text = "";

			// Hiding and cancelling keeps the same form instance for the next time it is shown.
			// Only the term and meaning are cleared; the domain and remark stay as they were.
			this.Hide();
			e.Cancel = true;			
		}

		//
		// 把领域加到下拉列表
		//
		private void AddDomainsToCombox(model.Domain[] domians,ComboBox cbx)
		{
			// Null guards let Load run even when Global.Domains is null, leaving the list empty.
			if(domians == null || cbx == null)return;
			// An empty array leaves the existing list items untouched.
			if(domians.Length <1 )return;

			// Items stay model.Domain objects, which btnOk_Click and SelectDomainItemById cast
			// back. DisplayMember only controls the text shown.
			cbx.DisplayMember = "name";
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
		}

		private void SelectDomainItemById(ComboBox cbx,int id)
		{
			if(cbx.Items.Count>0)
			{				
				model.Domain mdDomain = null;	
				// Selects the first item whose id matches. If none matches, the current selection
				// is left as it is.
				for(int i=0; i<cbx.Items.Count; i++)
				{
					try
					{
						mdDomain = (model.Domain)cbx.Items[i];
					}
					catch{}
					// A failed cast leaves mdDomain unchanged. So if the first item is not a
					// Domain, the search ends with no selection.
					if(mdDomain == null) return;

					if(mdDomain.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		public void SetWordName(string name)
		{
			edtName.Text = name;
		}

		public void SetWordMeaning(string meaning)
		{
			edtMeaning.Text = meaning;
		}

		public void SetTipText()
		{
			tipTool.SetToolTip(imgName,"提取选中内容");
			tipTool.SetToolTip(imgMeaning,"提取选中内容");
			tipTool.SetToolTip(imgClearName,"清空");
			tipTool.SetToolTip(imgClearMeaning,"清空");
		}
		//
		// 窗口装载
		//
		private void frmQuickAddItem_Load(object sender, System.EventArgs e)
		{
			// The list must be filled before selecting, because selection searches the items
			// already present. Load fires once per instance, and Closing only hides, so later
			// shows keep this list and selection.
			AddDomainsToCombox(Global.Domains,cbxDomain);
			SelectDomainItemById(cbxDomain,Global.Domain);
			
			SetTipText();

			this.Text = "快定术语" + Global.GetLanWayString();
			

			if(Global.isAppNetVer)
			{
				chbxSaveToLocal.Visible = true;
			}
			else
			{
				chbxSaveToLocal.Visible = false;
				// Without the network version the box is hidden and forced on, so every save goes
				// to the local term base.
				chbxSaveToLocal.Checked = true;
			}

		}

		//
		// 取消
		//
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		//
		// 添加
		//
		private void btnOk_Click(object sender, System.EventArgs e)
		{

			// Trim means a field of only spaces gives an empty name or meaning. Nothing here
			// rejects that.
			model.Word word = new model.Word();
			word.Name = edtName.Text.Trim();
			word.Meaning = edtMeaning.Text.Trim();
			word.SourceLanguage = Global.SourceLan;
			word.TargetLanguage = Global.TargetLan;
			// Relies on a domain being selected in the list.
			if(cbxDomain.SelectedItem == null)
			{
				MessageBox.Show("请选择专业！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			word.Domain = ((model.Domain)cbxDomain.SelectedItem).id;
			word.Speech = 0;
			word.Remark = "";
			word.UserId = Global.UserId;

			// Stays -1 only if neither engine is called, and both branches call one.
			int addRes = -1;
			// The right check applies only when the network version is online. For example, with
			// isAppNetVer true and IsOnline false, the check is skipped and the word is saved
			// locally.
			if(chbxSaveToLocal.Checked)
			{
				//用户是否具备保存到本地的权限
				if(Global.isAppNetVer && Global.IsOnline && !Share.IsHasRightIntime("2001"))
				{
					MessageBox.Show("没有保存到本地权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return;
				}

				addRes = GlobalEngines.termEngines.AddWord(word);
			}
			else
			{
				//用户是否具备增加到服务器的权限
				if(!Share.IsHasRightIntime("3001"))
				{
					MessageBox.Show("没有增加术语到服务器权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
					return;
				}

				// The server path always checks the right, whatever the online state.
				addRes = GlobalNetEngines.netDictEngine.AddTerm(word);
			}
			
			// A negative result counts as failure. On success only the meaning is cleared, so the
			// same term can be added again with another meaning.
			if(addRes < 0)
			{
				// The fields keep their text so the user can correct them and retry.
				MessageBox.Show("增加失败,请检查！");
			}
			else
			{
				edtMeaning.Text = "";
				// lblInfo is not reset by later actions except a failed extraction, so this text
				// stays after the next edit.
				lblInfo.Text = "增加成功";
			}
		}

		private void imgName_Click(object sender, System.EventArgs e)
		{
			// Stays null if the first clipboard read throws, and then the finally block restores
			// nothing.
			string txt = null;
			try
			{
				// The clipboard is saved first and restored last, because the copy command
				// overwrites it. It is restored even when an exception occurs.
				txt = Share.GetClipboardText();
				int hOldWnd = OsApi.GetActiveWindow();
				OsApi.SetActiveWindow(0);
				OsApi.SendCopyCmd();
				edtName.Text = Share.GetClipboardText();
				edtName.Focus();
				// Gives activation back to the window that was active before the copy.
				OsApi.SetActiveWindow(hOldWnd);
			}
			catch
			{
				// Any exception lands here, including one after SetActiveWindow(0). In that case
				// the call restoring hOldWnd is skipped.
				lblInfo.Text = "提取失败";
			}
			finally
			{
				// Errors while restoring are swallowed, so a clipboard failure here never reaches
				// the user.
				if(txt != null)
				{
					try{ Share.SetClipboardText(txt); }
					catch{}
				}
			}
		}

		private void imgMeaning_Click(object sender, System.EventArgs e)
		{
			string txt = null;
			try
			{
				// Same sequence as imgName_Click, filling the meaning instead.
				txt = Share.GetClipboardText();
				int hOldWnd = OsApi.GetActiveWindow();
				OsApi.SetActiveWindow(0);
				OsApi.SendCopyCmd();
				edtMeaning.Text = Share.GetClipboardText();
				edtMeaning.Focus();
				OsApi.SetActiveWindow(hOldWnd);
			}
			catch
			{
				// Same failure handling as imgName_Click, including the skipped window restore.
				lblInfo.Text = "提取失败";
			}
			finally
			{
				if(txt != null)
				{
					try{ Share.SetClipboardText(txt); }
					catch{}
				}
			}
		}

		private void imgClearName_Click(object sender, System.EventArgs e)
		{
			// Same effect as double-clicking the field.
			edtName.Clear();
		}

		private void imgClearMeaning_Click(object sender, System.EventArgs e)
		{
			edtMeaning.Clear();
		}

		/// <summary>
		/// Double-clicking a field clears it, like the clear icon does.
		/// </summary>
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
