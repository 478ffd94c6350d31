/*
 * A dialog for quickly adding a word and its meaning to a dictionary. On first load it fills the
 * domain list from Global.Domains, selects Global.Domain, sets tooltips and puts the language
 * direction in the title. The two pick icons copy the current selection from the previously active
 * window into the word or meaning box, and the user's clipboard text is put back afterwards. OK
 * builds a model.Word from the boxes, the chosen domain and the Global languages and user. It
 * passes the word to the local engine or the network engine, depending on the checkbox and a
 * rights check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using com;

namespace WelraNor
{
	/// <summary>
	/// 快速加词
	/// </summary>
	public class frmQuickAddWord : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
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
		private System.Windows.Forms.PictureBox imgName;
		private System.Windows.Forms.PictureBox imgMeaning;
		/// <summary>
		/// Created with the components container, so Dispose releases it along with the container.
		/// </summary>
		private System.Windows.Forms.ToolTip tipTool;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.PictureBox imgClearName;
		private System.Windows.Forms.PictureBox imgClearMeaning;
		/// <summary>
		/// Decides where OK saves: checked sends the word to the local engine, unchecked to the
		/// network engine; Load sets its visibility and default.
		/// </summary>
		private System.Windows.Forms.CheckBox chbxSaveToLocal;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmQuickAddWord()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		#region "窗体方法"
		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components holds the tooltip, the only component added to it here.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmQuickAddWord));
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
			this.pnlMain.Size = new System.Drawing.Size(322, 175);
			this.pnlMain.TabIndex = 3;
			// 
			// chbxSaveToLocal
			// 
			this.chbxSaveToLocal.Location = new System.Drawing.Point(21, 151);
			this.chbxSaveToLocal.Name = "chbxSaveToLocal";
			this.chbxSaveToLocal.Size = new System.Drawing.Size(195, 18);
			this.chbxSaveToLocal.TabIndex = 20;
			this.chbxSaveToLocal.Text = "保存到本地词库";
			this.chbxSaveToLocal.Visible = false;
			// 
			// imgClearMeaning
			// 
			this.imgClearMeaning.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgClearMeaning.Image = ((System.Drawing.Image)(resources.GetObject("imgClearMeaning.Image")));
			this.imgClearMeaning.Location = new System.Drawing.Point(294, 55);
			this.imgClearMeaning.Name = "imgClearMeaning";
			this.imgClearMeaning.Size = new System.Drawing.Size(16, 16);
			this.imgClearMeaning.TabIndex = 16;
			this.imgClearMeaning.TabStop = false;
			this.imgClearMeaning.Click += new System.EventHandler(this.imgClearMeaning_Click);
			// 
			// imgClearName
			// 
			this.imgClearName.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgClearName.Image = ((System.Drawing.Image)(resources.GetObject("imgClearName.Image")));
			this.imgClearName.Location = new System.Drawing.Point(294, 24);
			this.imgClearName.Name = "imgClearName";
			this.imgClearName.Size = new System.Drawing.Size(16, 16);
			this.imgClearName.TabIndex = 15;
			this.imgClearName.TabStop = false;
			this.imgClearName.Click += new System.EventHandler(this.imgClearName_Click);
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(15, 127);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(88, 15);
			this.lblInfo.TabIndex = 14;
			// 
			// imgMeaning
			// 
			this.imgMeaning.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgMeaning.Image = ((System.Drawing.Image)(resources.GetObject("imgMeaning.Image")));
			this.imgMeaning.Location = new System.Drawing.Point(15, 54);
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
			this.imgName.Location = new System.Drawing.Point(15, 21);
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
			this.lblDomain.Location = new System.Drawing.Point(35, 92);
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
			this.lblMeaning.Location = new System.Drawing.Point(32, 57);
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
			this.edtName.TextChanged += new System.EventHandler(this.edtName_TextChanged);
			this.edtName.DoubleClick += new System.EventHandler(this.edtName_DoubleClick);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(32, 24);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(32, 14);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "单词";
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmQuickAddWord
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(322, 175);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmQuickAddWord";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "快速加词(英语-->中文)";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmQuickAddWord_Closing);
			this.Load += new System.EventHandler(this.frmQuickAddWord_Load);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region "窗体事件"
		/// <summary>
		/// Closing is cancelled and the form only hidden, so one instance is reused and Cancel
		/// never disposes it; the word and meaning are cleared for the next use.
		/// </summary>
		private void frmQuickAddWord_Closing(object sender, CancelEventArgs e)
		{
			// Clearing the word also raises edtName_TextChanged, which blanks any status message.
			this.edtName.Text="";
			this.edtMeaning.Text="";
			this.Hide();
			// Without Cancel the form would close and be disposed, and the same reference could
			// not be shown again.
			e.Cancel=true;
		}
		#endregion

		#region "自建方法"
		/// <summary>
		/// 将专业数组绑定到CombBox上
		/// </summary>
		private void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx)
		{
			// A null or empty domain array returns before Clear, so any items already in the box
			// stay.
			if (domians == null || cbx == null) return;
			if (domians.Length<1) return;
			cbx.DisplayMember="name";//必须指定为model.Domain对象的属性,该属性值将被显示
			// The box is emptied before the domains are added, so it ends up holding exactly the
			// given array.
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
		}

		/// <summary>
		/// 根据专业id，选中对应的专业项
		/// </summary>
		private void SelectDomainItemById(ComboBox cbx, int id)
		{
			// If no item has the given id, the current selection is left as it is.
			if (cbx.Items.Count>0)
			{
				// domain is declared outside the loop, so a failed cast leaves the previous item's
				// value in it; the null test can only end the search at the first item.
				model.Domain domain=null;
				for(int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						domain=(model.Domain)cbx.Items[i];
					}
					catch{}
					if (domain==null)//防止碰到非专业对象的项
						return;
					//如果是要选的专业项，则选中后返回.
					if (domain.id == id)
					{
						// For example, items with ids 3, 5 and 8 and id 5 select index 1, and the
						// loop stops there.
						cbx.SelectedIndex=i;
						break;
					}
				}//end for i
			}//end if 
		}

		private void frmAddWord_Load(object sender, System.EventArgs e)
		{
			//添加专业
			this.AddDomainsToCombox(Global.Domains,cbxDomain);
			this.SelectDomainItemById(cbxDomain,Global.Domain);
		}
		public void SetWordName(string name)
		{
			// Setting the text raises TextChanged, so a previous "added" message is cleared.
			this.edtName.Text=name;
		}
		public void SetWordMeaning(string meaning)
		{
			this.edtMeaning.Text=meaning;
		}

		/// <summary>
		/// Each pick icon says it grabs the selected content, and each clear icon says it clears
		/// its box.
		/// </summary>
		public void SetTipText()
		{
			this.tipTool.SetToolTip(this.imgName,"提取选中内容");
			this.tipTool.SetToolTip(this.imgMeaning,"提取选中内容");
			this.tipTool.SetToolTip(this.imgClearName,"清空");
			this.tipTool.SetToolTip(this.imgClearMeaning,"清空");
		}
		#endregion

		#region "窗体事件"
		private void frmQuickAddWord_Load(object sender, System.EventArgs e)
		{
			//添加专业
			this.AddDomainsToCombox(Global.Domains,cbxDomain);
			this.SelectDomainItemById(cbxDomain,Global.Domain);
			//设置tip
			this.SetTipText();

			// Replaces the designer's fixed title with one ending in the current language
			// direction.
			this.Text="快速加词"+Global.GetLanWayString();
			// In the standalone build the checkbox is hidden and forced on, so every word goes to
			// the local dictionary; in the network build it starts unchecked, so the server is
			// used unless the user ticks it.
			if (Global.isAppNetVer)
			{
				this.chbxSaveToLocal.Visible=true;
			}
			else
			{
				this.chbxSaveToLocal.Visible=false;
				this.chbxSaveToLocal.Checked=true;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			model.Word word=new model.Word();
			word.Name=this.edtName.Text.Trim();
			word.Meaning=this.edtMeaning.Text.Trim();
			word.SourceLanguage=Global.SourceLan;
			word.TargetLanguage=Global.TargetLan;
			// This check must come before the cast below, which would fail on a null selection.
			if (this.cbxDomain.SelectedItem==null)
			{
				MessageBox.Show("请选择专业！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			word.Domain=((model.Domain)(this.cbxDomain.SelectedItem)).id;
			// Every quick add uses part of speech 0 and an empty remark.
			word.Speech=0;
			word.Remark="";
			word.UserId=Global.UserId;

			// Starts negative, so the result counts as a failure unless an engine call sets it.
			int nResult=-1;
			if (this.chbxSaveToLocal.Checked)
			{
				// Saving locally checks right "1001" only when the network build is online;
				// offline or standalone it is not checked. Saving to the server always needs right
				// "2001".
				if (Global.isAppNetVer && Global.IsOnline)
				{
					if(!Share.IsHasRightIntime("1001" ))
					{
						MessageBox.Show("没有保存到本地权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;                                                       
					}
				}

				// When the checkbox is ticked, the local dictionary engine stores the word.
				nResult=GlobalEngines.dictEngines.AddWord(word);

			}
			else
			{
				if (!Share.IsHasRightIntime("2001"))
				{
					MessageBox.Show("没有增加词条到服务器权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				// Reached only when the box is unticked and right "2001" is granted.
				nResult=GlobalNetEngines.netDictEngine.AddWord(word);
			}

			// A negative result means the add failed. On success only the meaning is cleared, so
			// the name stays for entering another meaning of the same word.
			if (nResult<0)
			{
				MessageBox.Show("增加失败,请检查！");
			}
			else
			{
				//设置解释框为空
				this.edtMeaning.Text="";
				//输出信息
				this.lblInfo.Text="增加成功";

			}

		}

		private void edtName_TextChanged(object sender, System.EventArgs e)
		{
			// Editing the word removes a stale "added" message.
			this.lblInfo.Text="";
		}

		private void imgName_Click(object sender, System.EventArgs e)
		{
			//extract content
			// The user's clipboard is read before the copy command overwrites it, so it can be
			// put back afterwards, even when a step below fails.
			string curClipboardText=Share.GetClipboardText();
			try
			{
				//发送拷贝命令,这里必须使用外部的拷贝命令
				int hWnd=OsApi.GetActiveWindow();//保存原来的locus windows
				OsApi.SetActiveWindow(0);//防止原来的窗口接受此次消息 
				OsApi.SendCopyCmd();
				// The clipboard is read only after the copy command, so it holds the grabbed
				// selection rather than the user's earlier text.
				this.edtName.Text=Share.GetClipboardText();
				// Focus is taken before the old active window is restored.
				this.edtName.Focus();
				OsApi.SetActiveWindow(hWnd);//恢复原来的活动窗口
			}
			catch{ this.lblInfo.Text="提取失败"; }
			finally
			{
				//恢复原来的剪贴板内容
				Share.SetClipboardText(curClipboardText);
			}  
		}

		private void imgMeaning_Click(object sender, System.EventArgs e)
		{
			//把活动窗口设置成无窗体，使得原来的活动窗口不接收拷贝的消息了，防止不必要的错误
			// Same sequence as imgName_Click, but the grabbed text goes into the meaning box.
			string curClipboardText=Share.GetClipboardText();
			try
			{
				//发送拷贝命令,这里必须使用外部的拷贝命令
				int hWnd=OsApi.GetActiveWindow();//保存原来的Locus windows .
				OsApi.SetActiveWindow(0);//防止原来的窗口接受此次消息 
				OsApi.SendCopyCmd();
				this.edtMeaning.Text=Share.GetClipboardText();
				// As with the word box, the meaning box takes focus before the old window is
				// reactivated.
				this.edtMeaning.Focus();
				OsApi.SetActiveWindow(hWnd);//恢复原来的活动窗口
			}
			catch{ this.lblInfo.Text="提取失败"; }
			finally
			{
				//恢复原来的剪贴板内容
				Share.SetClipboardText(curClipboardText);
			}
		}

		private void imgClearName_Click(object sender, System.EventArgs e)
		{
			// Also clears the status message through edtName_TextChanged.
			this.edtName.Clear();
		}

		private void imgClearMeaning_Click(object sender, System.EventArgs e)
		{
			// The meaning box has no TextChanged handler, so the status message stays.
			this.edtMeaning.Clear();
		}

		/// <summary>
		/// Double-clicking a box clears it, the same as its clear icon.
		/// </summary>
		private void edtName_DoubleClick(object sender, System.EventArgs e)
		{
			this.edtName.Clear();
		}

		private void edtMeaning_DoubleClick(object sender, System.EventArgs e)
		{
			// Works like imgClearMeaning_Click and leaves lblInfo as it is.
			this.edtMeaning.Clear();
		}

		#endregion

	}
}
