/*
 * A borderless, always-on-top input window that collects typed characters in a read-only box and
 * pairs with a frmIME2 window placed just to its right, which supplies the candidate meanings.
 * Every text change is passed on to frmIME2. Custom window messages either close the input or pick
 * a meaning by index, which is then pasted into InputControl. Closing the form is turned into a
 * hide, so the same instance is reused.
 */
namespace WelraNor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class frmIME1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox edtInput;
		private System.ComponentModel.Container components = null;
		frmIME2 FrmIME2 = new frmIME2();
		System.Drawing.Pen DrawPen = new System.Drawing.Pen(System.Drawing.Color.Black);
        public System.Windows.Forms.RichTextBox InputControl = new System.Windows.Forms.RichTextBox();
        public System.Windows.Forms.Form InputControlParentForm = null;
        public bool IsParretFormTopMost = false;

		public frmIME1()
		{
			InitializeComponent();
		}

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
			this.Controls.Add(this.edtInput);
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
		/// Places frmIME2 at the same top, 5 px right of this form, and hides both. It also gives
		/// frmIME2 this window's handle as ParentHandle.
		/// </summary>
		public void Act_init()
		{
			if(FrmIME2 == null)
			{
				FrmIME2 = new frmIME2();
				FrmIME2.LoadLabels();
			}
			
			FrmIME2.Top = this.Top;
			FrmIME2.Left = this.Left + this.Width + 5;
			FrmIME2.Visible = false;
			this.Refresh();
			this.Hide();
			this.Refresh();
			
			FrmIME2.ParentHandle = this.Handle.ToInt32();
			this.TopMost = true;
			FrmIME2.TopMost = true;
		}
		
		
		protected override void WndProc(ref System.Windows.Forms.Message m) 
		{
			if(m.Msg == UserMessage.CLOSEIMEFORM)
			{
				Exit();
			}
			else if(m.Msg == UserMessage.GETIMEMEANING)
			{
				// WParam carries the candidate index. If the meaning is empty, nothing is pasted
				// and the input stays open.
				int meaningIndex = (int)m.WParam;
				string meaning = GetMeaning(meaningIndex);
				if(meaning.Length > 0)
				{
					SendTextToRichTextBox(meaning, this.InputControl);
					Exit();
				}
			}
			// Runs for every message, including the two custom ones, so default handling still
			// happens.
			base.WndProc(ref m);
		}

	
		private void frmIME1_LocationChanged(object sender, System.EventArgs e)
		{
			FrmIME2.Top = this.Top;
			// Uses a 3 px gap here, unlike the 5 px in Act_init. Moving this form also shows
			// frmIME2 and brings it forward.
			FrmIME2.Left = this.Left + this.Width + 3;
			FrmIME2.Show();
			FrmIME2.BringToFront();
		}

		private void frmIME1_VisibleChanged(object sender, System.EventArgs e)
		{
			FrmIME2.Visible = this.Visible;
			if(this.Visible)
			{
				this.BringToFront();
			}
		}

		private void frmIME1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawPen.Color = System.Drawing.Color.Gray;
			DrawPen.Width = 1;
			// Width-1 and Height-1 keep the 1 px gray border inside the client area.
			e.Graphics.DrawRectangle(DrawPen, 0, 0, this.Width - 1, this.Height - 1);
		}
		
		public void AddChar(string charStr)
		{
			edtInput.Text = edtInput.Text + charStr;
			this.BringToFront();
		}
		
		public string GetSourceCaption()
		{
			return FrmIME2.GetSourceCaption();
		}
		
		public string GetFirstMeaning()
		{
			return GetMeaning(0);
		}
		
		public string GetMeaning(int meaningIndex)
		{
			return FrmIME2.GetMeaning(meaningIndex);
		}
		
		public void LoadPrevPage()
		{
			FrmIME2.LoadPrevPageMeanings();
		}
		
		public void LoadNextPage()
		{
			FrmIME2.LoadNextPageMeanings();
		}
		
		public void BackSpace()
		{
			// Removes the last character while more than one remains. For example, "ab" becomes
			// "a", but deleting from "a" exits instead.
			if(edtInput.Text.Length > 1)
			{
				edtInput.Text = edtInput.Text.Substring(0, edtInput.Text.Length - 1);
			}
			else
			{
				Exit();
			}
			
			if(edtInput.Text.Length < 1)
			{
				Exit();
			}
		}
		
        public void CreatePY()
        {
            FrmIME2.CreatePY();
        }
		
		private void SendTextToRichTextBox(string text, System.Windows.Forms.RichTextBox richTextBox)
		{
            if (text.Length < 1) return;

			try
			{
				// The current clipboard content is saved first, because the paste below needs to
				// overwrite the clipboard.
				System.Windows.Forms.IDataObject objDataOld = GlobalFace.CopyClipboard();			
				System.Windows.Forms.Clipboard.SetText(text, System.Windows.Forms.TextDataFormat.UnicodeText);
				// If the earlier object was captured, it is put back after the paste. Exceptions
				// are swallowed, so a failed paste raises no error.
				richTextBox.Paste();
				if(objDataOld != null)
				{
					try
					{
						System.Windows.Forms.Clipboard.SetDataObject(objDataOld);
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}
		public void Exit()
		{
			this.Hide();
            // Clearing the text fires edtInput_TextChanged, so frmIME2 also receives the empty
            // input.
            edtInput.Text = "";
            try
            {
                // The host form's TopMost is set back to true only when IsParretFormTopMost is set
                // and a parent form is assigned.
                if (IsParretFormTopMost)
                {
                    if (InputControlParentForm != null)
                    {
                        InputControlParentForm.TopMost = true; ;
                    }
                }
            }
            catch
            {
            }
		}

		private void frmIME1_Closed(object sender, System.EventArgs e)
		{
		}

		private void frmIME1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			 // Cancelling the close keeps the form and its frmIME2 alive for later use.
			 this. Hide(); e.Cancel = true;
		}

		private void edtInput_TextChanged(object sender, System.EventArgs e)
		{
			FrmIME2.SetSourceCaptionByInput(edtInput.Text);
		}

		private void frmIME1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Exit();
			}
		}
	}
}
