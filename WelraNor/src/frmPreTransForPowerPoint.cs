/*
 * Drives PowerPoint to pre-translate a presentation, filling in stored translations for text that
 * closely matches. When the user starts a run, the form checks the source and target paths and
 * loads a macro add-in through MSPowerPointHelper. It then opens the document and runs macros that
 * walk its text. The COM object com carries data between the macros and this form, and its
 * AppHandle is set to this form's window. Window messages arriving at the form drive the loop.
 * Each GETSOURCE message looks up a match for one text segment, writes back its meaning and
 * similarity, and asks for the next segment. SOURCEEND saves the result to the target path. On
 * closing, the form points AppHandle back at the main form and disposes the helper.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
namespace WelraNor
{
	#region "frmPreTransForPowerPoint"
	/// <summary>
	/// frmPreTranslate PowerPoint版本.
	/// </summary>
	public class frmPreTransForPowerPoint : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label lblSimilarity;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.TextBox edtSource;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.TextBox edtTarget;
		private System.Windows.Forms.NumericUpDown numMinSimilarity;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblNote;
		/// <summary>
		/// Created in Load and shared with the macros. If creation failed it may be null, so every
		/// access is wrapped in try.
		/// </summary>
		public TransData.ITransDataCom com =null;
		/// <summary>
		/// Helper for the current run only: it is disposed and replaced on each start, and disposed
		/// again when the form closes.
		/// </summary>
		private MSPowerPointHelper MsApp=null;
		public frmPreTransForPowerPoint()
		{
			//
			// Required designer support
			//
			InitializeComponent();
		}

		#region "处理翻译"
		/// <summary>
		/// process text change windows message!event revered!
		/// </summary>
		/// <param name="m"></param>
		protected override void  WndProc(ref Message m)
		{
			// Every path through this branch ends by running another macro: either
			// Trans_GetNextSource, or Trans_Stop on error. Segments are therefore processed one
			// message at a time until SOURCEEND.
			if (m.Msg==UserMessage.GETSOURCE)
			{
				try
				{
					string s="";
					try
					{
						// If reading Source fails, s stays empty and the segment is skipped the
						// same way as blank text.
						s=this.com.Source.Trim();
					}
					catch{}
					if (s!="")
					{
						// The search uses the threshold read from the spin box at start, and only
						// the first returned sentence is used.
						model.Sent[] sents =Share.GetMatchSents(s,Global.SourceLanguage.id,Global.TargetLanguage.id,this.MinSimilarity,1,Global.IsSearchLocalSentInTime,Global.IsSearchNetSentInTime);
						if (sents.Length>0)
						{
							model.Sent sent=sents[0];
							try
							{
								// The values must be in com before Trans_SetMeaning runs, because
								// that macro runs right after.
								this.com.ExInt=sent.Similarity;
								this.com.Meaning=sent.Meaning;
							}
							catch{}
							this.MsApp.RunMacro("Trans_SetMeaning");
							System.Threading.Thread.Sleep(10);
							this.MsApp.RunMacro("Trans_GetNextSource");
						}
						else//not found
						{
							this.MsApp.RunMacro("Trans_GetNextSource");
						}
					}
					else
					{
						this.MsApp.RunMacro("Trans_GetNextSource");
					}
				}
				catch(System.Exception)
				{
					// Stopping the macro here means no further segment is requested after a
					// failure.
					this.MsApp.RunMacro("Trans_Stop");
					MessageBox.Show("处理过程中发生错误，处理被中断！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}
			else if (m.Msg==UserMessage.SOURCEEND)
			{
				bool saved=false;
				try
				{
					// If the save fails, a message is shown and saved stays false, so the
					// completion notice is not shown.
					this.MsApp.SaveToFile(this.edtTarget.Text.Trim());
					saved=true;
				}
				catch{MessageBox.Show("保存文件时发生错误，请先关闭所有已打开的文档！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);}
				this.Focus();
				if (saved)
					MessageBox.Show("文件翻译结束！翻译后的文件被保存至指定目录。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			base.WndProc (ref m);
		}
		#endregion 
		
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnOpen = new System.Windows.Forms.Button();
			this.edtSource = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.edtTarget = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numMinSimilarity = new System.Windows.Forms.NumericUpDown();
			this.lblSimilarity = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.lblNote = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMinSimilarity)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnOpen);
			this.groupBox1.Controls.Add(this.edtSource);
			this.groupBox1.Location = new System.Drawing.Point(17, 14);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(455, 64);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "选择要翻译文档";
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(368, 25);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.TabIndex = 1;
			this.btnOpen.Text = "浏览";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// edtSource
			// 
			this.edtSource.Location = new System.Drawing.Point(16, 26);
			this.edtSource.Name = "edtSource";
			this.edtSource.Size = new System.Drawing.Size(344, 21);
			this.edtSource.TabIndex = 0;
			this.edtSource.Text = "";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.btnSave);
			this.groupBox2.Controls.Add(this.edtTarget);
			this.groupBox2.Location = new System.Drawing.Point(16, 93);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(456, 64);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "翻译后文档保存为";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(369, 25);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "浏览";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// edtTarget
			// 
			this.edtTarget.Location = new System.Drawing.Point(16, 26);
			this.edtTarget.Name = "edtTarget";
			this.edtTarget.Size = new System.Drawing.Size(344, 21);
			this.edtTarget.TabIndex = 0;
			this.edtTarget.Text = "";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.numMinSimilarity);
			this.groupBox3.Controls.Add(this.lblSimilarity);
			this.groupBox3.Location = new System.Drawing.Point(16, 170);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(456, 68);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "选项";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(191, 33);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(202, 17);
			this.label1.TabIndex = 12;
			this.label1.Text = "(满足此匹配率的句子将被自动翻译)";
			// 
			// numMinSimilarity
			// 
			this.numMinSimilarity.Location = new System.Drawing.Point(120, 29);
			this.numMinSimilarity.Minimum = new System.Decimal(new int[] {
																			 50,
																			 0,
																			 0,
																			 0});
			this.numMinSimilarity.Name = "numMinSimilarity";
			this.numMinSimilarity.Size = new System.Drawing.Size(56, 21);
			this.numMinSimilarity.TabIndex = 11;
			this.numMinSimilarity.Value = new System.Decimal(new int[] {
																		   95,
																		   0,
																		   0,
																		   0});
			// 
			// lblSimilarity
			// 
			this.lblSimilarity.Location = new System.Drawing.Point(15, 24);
			this.lblSimilarity.Name = "lblSimilarity";
			this.lblSimilarity.Size = new System.Drawing.Size(95, 31);
			this.lblSimilarity.TabIndex = 10;
			this.lblSimilarity.Text = "最低匹配率";
			this.lblSimilarity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(295, 251);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "开始翻译";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(392, 251);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "退出";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Location = new System.Drawing.Point(14, 256);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(276, 17);
			this.lblNote.TabIndex = 6;
			this.lblNote.Text = "提示: 开始翻译前请关闭要翻译及其它已打开文档";
			// 
			// frmPreTransForPowerPoint
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(498, 288);
			this.Controls.Add(this.lblNote);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmPreTransForPowerPoint";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "自动匹配翻译";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmPreTranslate_Load);
			this.Closed += new System.EventHandler(this.frmPreTranslate_Closed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numMinSimilarity)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region "变量"
		/// <summary>
		/// Starts at 95, matching the spin box's designer value. Load overwrites it with the global
		/// default, and btnOk_Click overwrites it with the spin box value.
		/// </summary>
		private int MinSimilarity=95;
		#endregion

		#region "窗体事件"
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmPreTranslate_Load(object sender, System.EventArgs e)
		{
			this.MinSimilarity=Global.AutoTransDefMinSimilarity;
			this.numMinSimilarity.Value=this.MinSimilarity;
			this.openFileDialog1.Filter="PowerPoint文档(*.ppt,*.pptx)|*.ppt;*.pptx|所有文件(*.*)|*.*";
			this.saveFileDialog1.Filter="PowerPoint文档(*.ppt,*.pptx)|*.ppt;*.pptx|所有文件(*.*)|*.*";
			try
			{
				this.com = new TransData.TransDataComClass();
				// Gives the COM component this form's handle. If this fails, a message is shown
				// and com may be unusable for the run.
				this.com.AppHandle=this.Handle.ToInt32();
			}
			catch{MessageBox.Show("初始化翻译组件时发生错误，无法进行翻译！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);}
			this.Top=80;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (this.edtSource.Text.Trim().Length<1)
			{
				MessageBox.Show("必须指定要翻译的文件！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			if (this.edtTarget.Text.Trim().Length<1)
			{
				MessageBox.Show("请指定翻译后的保存文件名！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			// Trimmed, case-insensitive comparison, so "A.ppt" and "a.PPT" count as the same file
			// and are rejected.
			if (this.edtTarget.Text.Trim().ToLower()==this.edtSource.Text.Trim().ToLower())
			{
				MessageBox.Show("翻译前后的文件名不能相同！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			this.MinSimilarity=(int)this.numMinSimilarity.Value;
			// Any earlier run's helper is disposed before a new one is created.
			if (this.MsApp!=null)
			{
				try
				{
					this.MsApp.Dispose();
				}
				catch{}
			}
			MSPowerPointHelper  MsApp=new MSPowerPointHelper(true);
			this.MsApp=MsApp;
			if (MsApp==null) return;
			string cur=Global.CurrentAppPath+"/macro/";
			string target="PowerTrans2.ppa";
			// The add-in is loaded before the document is opened, so its macros are there when
			// they are run below.
			MsApp.AddTemplateFile(cur+target);
			System.Threading.Thread.Sleep(100);
			//打开文件
			MsApp.OpenFile(this.edtSource.Text.Trim());
			//处理文件		
			//sleep(100)是必须的，即使将工作线程阻塞100毫秒，否则不能同时处理多个文件
			System.Threading.Thread.Sleep(100);
			// The macros run in this order: initialise, move to the start, then fetch the first
			// source, which begins the GETSOURCE cycle in WndProc.
			MsApp.RunMacro("Trans_InitApp");
			MsApp.RunMacro("Trans_GoToStart");
			MsApp.RunMacro("Trans_GetSource");
		}

		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			if (this.openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				this.edtSource.Text=this.openFileDialog1.FileName;
				// The target is filled in only when it is empty, so a path chosen earlier is kept.
				if (this.edtTarget.Text.Trim().Length<1)
				{
					string name=this.openFileDialog1.FileName;
					string path=WelraNor.Share.GetPathFromWholeFileName(name);
					string fileName=WelraNor.Share.GetFileNameFromWholeName(name);
					string fileName2=WelraNor.Share.GetPurePureNameFromFileName(fileName)+"_T";
					string ext=WelraNor.Share.GetFileExtName(name);
					// Builds the suggested target as folder + "/" + name + "_T." + extension from
					// the parts returned by the Share helpers.
					this.edtTarget.Text=path+"/"+fileName2+"."+ext;
				}
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if (this.saveFileDialog1.ShowDialog()==DialogResult.OK)
			{
				this.edtTarget.Text=this.saveFileDialog1.FileName;
			}
		}

		private void frmPreTranslate_Closed(object sender, System.EventArgs e)
		{
			try
			{
				// Sends notifications back to the main form's window once this form is gone.
				this.com.AppHandle=GlobalFace.mainFormHandle;
			}
			catch{}
			if (this.MsApp!=null)
			{
				try
				{
					this.MsApp.Dispose();
				}
				catch{}
			}
		}
		#endregion
	}
	#endregion
}
