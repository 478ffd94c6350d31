/*
 * A small borderless, always-on-top box that collects typed characters and drives a companion
 * frmIME2 window placed just to its right, which holds the candidate sentences. Characters arrive
 * through AddChar, and every text change is passed to the companion with SetSourceCaptionByInput;
 * paging and lookups are delegated to it as well. A chosen sentence arrives as a window message
 * whose WParam is its index. It is pasted into InputControl through the clipboard, and then Exit
 * hides the box and clears the input. Closing is cancelled and turned into hiding, so one instance
 * is reused.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace WelraNor
{
	public class frmIME1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox edtInput;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Created when the field is initialised, so Act_init only recreates it, and calls
		/// LoadLabels, when it has been set to null.
		/// </summary>
		private frmIME2 FrmIME2 = new frmIME2();

		private Pen DrawPen = new Pen(Color.Black);
		public RichTextBox InputControl=new RichTextBox();				//输入控件
		public Form InputControlParentForm = null;    //输入控件的父窗体

		public bool IsParretFormTopMost = false;
		public frmIME1()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.edtInput = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// edtInput
			// 
			this.edtInput.BackColor = System.Drawing.Color.Gainsboro;
			this.edtInput.ForeColor = System.Drawing.Color.Purple;
			this.edtInput.Location = new System.Drawing.Point(5, 6);
			this.edtInput.Name = "edtInput";
			this.edtInput.ReadOnly = true;
			this.edtInput.Size = new System.Drawing.Size(108, 21);
			this.edtInput.TabIndex = 0;
			this.edtInput.TextChanged += new System.EventHandler(this.edtInput_TextChanged);
			// 
			// frmIME1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.ClientSize = new System.Drawing.Size(118, 30);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.edtInput});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "frmIME1";
			this.ShowInTaskbar = false;
			this.Text = "s";
			this.TopMost = true;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmIME1_Paint);
			this.Closed += new System.EventHandler(this.frmIME1_Closed);
			this.VisibleChanged += new System.EventHandler(this.frmIME1_VisibleChanged);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmIME1_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmIME1_KeyUp);
			this.LocationChanged += new System.EventHandler(this.frmIME1_LocationChanged);
			this.Load += new System.EventHandler(this.frmIME1_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		private void frmIME1_Load(object sender, System.EventArgs e)
		{
			Act_init();
		}

		/// <summary>
		/// Puts the companion 5 px to the right of this box, hides both windows, hands the
		/// companion this window's handle, and keeps both on top.
		/// </summary>
		public void Act_init()
		{ //初始化函数
			if(FrmIME2==null)
			{
				FrmIME2 = new frmIME2();
				FrmIME2.LoadLabels();
			}
			FrmIME2.Top = this.Top;
			FrmIME2.Left  = this.Left + this.Width + 5;
			FrmIME2.Visible = false;
			this.Refresh();
			this.Hide();
			this.Refresh();
			FrmIME2.ParentHandle = this.Handle.ToInt32();

			TopMost = true;
			FrmIME2.TopMost = true;
		}
		
		protected override void WndProc( ref System.Windows.Forms.Message m)
		{ //重写窗口消息处理
			// Both custom messages still fall through to base.WndProc after being handled.
			if(m.Msg == 3024) //退出
			{

				Exit();

			}
			else if (m.Msg == 3025) //输入一个译句
			{

				int meaningIndex = (int)m.WParam;

				//获取译句内容
				string meaning = GetMeaning(meaningIndex);
				
				// An empty result pastes nothing and leaves the box open.
				if(meaning.Length > 0)
				{
					//和鼠标输入句子相同的逻辑
					SendTextToRichTextBox(meaning,InputControl); //再在译文控件中输入译文
					Exit();

				}

			}

			//其它消息交给基类默认处理
			base.WndProc(ref m);	
		}

		private void frmIME1_LocationChanged(object sender, System.EventArgs e)
		{ //窗体移动处理

			FrmIME2.Top = this.Top;
			// Any move also shows the companion, here with a 3 px gap.
			FrmIME2.Left  = this.Left + this.Width + 3;

			FrmIME2.Show();
			FrmIME2.BringToFront(); 
		}

		private void frmIME1_VisibleChanged(object sender, System.EventArgs e)
		{//窗体显示隐藏事件

			// The companion mirrors this box's visibility, so hiding the box through Exit hides
			// both.
			FrmIME2.Visible = this.Visible;

			if(this.Visible)
			{
				this.BringToFront();
			}

		}

		private void frmIME1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{ //窗体绘制事件
		
			DrawPen.Color = Color.Gray;
            DrawPen.Width = 1;
            // Subtracting 1 keeps the right and bottom edges of the border inside the form.
            e.Graphics.DrawRectangle(DrawPen,0,0 ,this.Width - 1 ,this.Height - 1);
           
		}

		public void AddChar(string charStr)
		{
			edtInput.Text = edtInput.Text + charStr;
			this.BringToFront();
		}

		public string GetSourceCaption()
		{ //获取句子控件中的句子的标题
			return FrmIME2.GetSourceCaption();
		}
		
		public string GetFirstMeaning()
		{ //获取首个句子
			return GetMeaning(0);
		}

		public string GetMeaning(int meaningIndex)
		{ //获取句子控件中的指定序号的句子
			return FrmIME2.GetMeaning(meaningIndex);
		}
		
		public void LoadPrevPage()
		{ //上一页
			FrmIME2.LoadPrevPageMeanings();
		}

		public void LoadNextPage()
		{ //下一页
			FrmIME2.LoadNextPageMeanings();
		}

		/// <summary>
		/// With "ab" the text becomes "a"; with one character or none the box exits, which also
		/// clears the text.
		/// </summary>
		public void BackSpace()
		{ //退格
			if(edtInput.Text.Length>1)
			{
				edtInput.Text = edtInput.Text.Substring(0,edtInput.Text.Length-1);
			}
			else
			{
				Exit();
			}
			if(edtInput.Text.Length<1)
			{
				Exit();
			}
		}

		public void CreatePY()
		{ //自动带入
			FrmIME2.CreatePY();
		}

		/// <summary>
		/// Pastes through the clipboard so the text lands at the caret and replaces any selection,
		/// then restores the previous clipboard object; any failure is ignored.
		/// </summary>
		private void SendTextToRichTextBox(string text,System.Windows.Forms.RichTextBox richTextBox)
		{

			if(text.Length<1) return;

			try
			{
				System.Windows.Forms.IDataObject oldClipData = Clipboard.GetDataObject();

				//先将结果放进剪贴板。
				Clipboard.SetText(text, System.Windows.Forms.TextDataFormat.UnicodeText);
				//再将剪贴板里的文字粘贴到内容控件里。
				richTextBox.Paste();

				//将原来剪切板的内容还原。
				if(oldClipData!=null)
				{
					try
					{
						Clipboard.SetDataObject(oldClipData);
					}
					catch{}
				}
			}
			catch{}
		}
		public void Exit()
		{ //退出
			Hide();
			this.edtInput.Text="";

			try
			{
				// The parent form is made topmost again only when IsParretFormTopMost is set and a
				// parent is known.
				if(IsParretFormTopMost)
				{ //判断是否设置了父窗体总在最前
					if(InputControlParentForm != null)
					{
						InputControlParentForm.TopMost = true;
					}
				}
			}
			catch{}
		}

		private void frmIME1_Closed(object sender, System.EventArgs e)
		{ //关闭事件
		}
		private void frmIME1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{ //拦截关闭消息，执行隐藏
			Hide();
			e.Cancel = true; //取消关闭窗体
		}

		/// <summary>
		/// Fires on every change, including the clear done by Exit, so the companion's caption
		/// always follows the input.
		/// </summary>
		private void edtInput_TextChanged(object sender, System.EventArgs e)
		{ //输入文本改变
			FrmIME2.SetSourceCaptionByInput(edtInput.Text);      //根据输入文本改变句子控件中句子标题
		}

		private void frmIME1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Escape)
			{//如果按下了退出键
				Exit();
			}
		}
	}

}
