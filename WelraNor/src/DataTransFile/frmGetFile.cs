/*
 * Downloads a library file from the network data-file engine into a local file the user picks,
 * showing its size and progress in a small dialog. A caller sets FileType, which picks the
 * save-dialog filter, then calls SetGetFile to open the transfer and learn its handle and size. On
 * Load the form asks for a target path through Act_SaveAs, and Act_GetFile then runs the
 * block-by-block copy in DoGetTransFile. XTransFileName holds the engine handle, with "-1" meaning
 * none, and TransState is 0 when idle and 2 while receiving; the cancel button and the close
 * events read both to decide whether to ask the user and cancel the engine transfer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using DNetEngLib;
using model;

namespace WelraNor.DataTransFile
{
	public class frmGetFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnSaveAs;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.SaveFileDialog dlgFile;
		private System.Windows.Forms.ProgressBar pbarTransFile;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Panel pnlBody;
		private System.Windows.Forms.GroupBox gbxTransFile;
		private System.Windows.Forms.TextBox edtFileName;
		private System.Windows.Forms.Label lblSize;
		/// <summary>
		/// Setting FileType goes through SetFileType, so the save-dialog filter follows it; set it
		/// before SetGetFile, which copies it into the request.
		/// </summary>
		public int FileType {
			get{return _fileType;}
			set{SetFileType(value);}
		}

		public string XUserName="";
		/// <summary>
		/// Engine handle of the open transfer; "-1" marks that none is open, and the paths that end
		/// or cancel a transfer put it back.
		/// </summary>
		public string XTransFileName="-1";
		public int XTransFileSize=0;
		private int _fileType=1;
		public string DefSaveFileName="";
		string SaveToFileName="";
		private int TransState=0;//0--free,2--getting


		Thread TransThread=null;
		public frmGetFile()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		void RefreshTransState()
		{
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
		/// Values other than 1, 2 or 3 are stored but leave the previous filter in place.
		/// </summary>
		public void SetFileType(int fileType)
		{
			_fileType=fileType;
			try
			{
				if (fileType==1)
				{
					dlgFile.Filter="词库文件(*.did)|*.did";
				}
				else if (fileType==2)
				{
					dlgFile.Filter="术语库文件(*.tmd)|*.tmd";
				}
				else if (fileType==3)
				{
					dlgFile.Filter="记忆库文件(*.mem)|*.mem";
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Does nothing unless SetGetFile has opened a transfer. Path and name are joined with "/";
		/// when the check is asked for and the target exists, any answer but OK stops before
		/// anything is written.
		/// </summary>
		public void Act_GetFile(string filePath,string fileName,bool bCheckFileExists)
		{			
			if (XTransFileName=="-1") return;
			string filePathName=filePath+"/"+fileName;

			if (bCheckFileExists)
			{
				if(File.Exists(filePathName))
				{
					if (MessageBox.Show("文件已存在是否将其覆盖?", "提示信息",MessageBoxButtons.OKCancel ,MessageBoxIcon.Question)!=DialogResult.OK)
						return;
				}
			}
			SaveToFileName=filePathName;
			// 在界面线程中传输：Mono 的窗体不能在其它线程中隐藏、关闭
			DoGetTrans();
		}


		private void DoGetTrans()
		{
			DoGetTransFile(SaveToFileName,XTransFileSize);
		}

		/// <summary>
		/// 下载库文件
		/// </summary>
		private void DoGetTransFile(string fileName,int fileSize)
		{								
			TransState=2;
			RefreshTransState();

			int sBufferSize=Global.TransFileBlockSize;
			lblNote.Text ="正在下载库文件...请稍候" ;
			lblNote.Refresh();
			Refresh();

			FileStream stream  = null;
			string errMsg="";
			try
			{
				stream = new FileStream(fileName, FileMode.Create);
				// Global.TransFileBlockSize is taken as kilobytes, so a setting of 4 asks for 4096
				// bytes per call.
				int sizeDown = sBufferSize * 1024;
				byte[] buffer = new byte[sizeDown];	
				int sizeUp = sizeDown;
				int startPos = 0;
				int curSize=0;
				pbarTransFile.Minimum =0;
				pbarTransFile.Maximum=fileSize;

				do
				{
					System.Threading.Thread.Sleep(1);
					// The return value is used as the offset reached so far: -2 means cancelled,
					// other negatives mean failure, and a positive value becomes both the progress
					// value and the next start position. With fileSize 3000 and returns of 1024,
					// 2048 and 3000, blocks are written at 0, 1024 and 2048, and the third return
					// ends the loop.
					curSize = GlobalNetEngines.netDataFileEngine.GetFileData(XTransFileName, 
						startPos, sizeUp, out buffer);
					if (curSize==-2)
					{
						errMsg="下载被取消。";
					}
					else if (curSize<0)
					{
						errMsg="下载过程中发生错误，不能完成下载。";
					}
					if(curSize>0)
					{
						stream.Position = startPos;
						// Writes the whole array the engine handed back at startPos, since the out
						// parameter replaces the local buffer.
						stream.Write(buffer, 0, buffer.Length);
						if (curSize>0)
						{
							pbarTransFile.Value=curSize;
							pbarTransFile.Refresh();
						}
						if (curSize==fileSize)
						{
							break;
						}
						startPos=curSize; 
					}
				}while(curSize>=0 && startPos<fileSize);


			}
			catch(Exception e)
			{
				errMsg=e.Message;
				// The exception text is overwritten by a fixed message, so the user never sees the
				// exception's own wording.
				errMsg="下载过程中发生意外错误，下载将被终止。";
			}
			finally
			{
				// Runs on success, error and exception alike: state returns to idle, the file is
				// closed, the engine transfer is finalised, and the form shows one message and
				// closes.
				TransState=0;
				RefreshTransState();

				if(stream != null)
				{
					try
					{
						stream.Flush();
						stream.Close();
					}
					catch
					{
						// A failure here overrides any earlier message, success included.
						errMsg="保存文件时发生错误，下载失败！";
					}
				}
				TopMost=false;
				try
				{
					GlobalNetEngines.netDataFileEngine.FinalGetFile(XTransFileName);					
				}
				catch
				{
				}
				bool bBreak=false;
				// An empty errMsg is the only sign of success.
				if (errMsg.Length<1)
				{
					errMsg="库文件下载完毕！文件被保存到 " + fileName;
				}
				if (!bBreak)
				{
					MessageBox.Show(errMsg,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				// TransState is already 0 here, so the Closing handler asks nothing; Closed still
				// calls CancelGetFile, now with "-1".
				XTransFileName="-1";
				Close();
			}			

		}
		/// <summary>
		/// Cancelling the dialog closes the form. Otherwise the chosen name is split and handed to
		/// Act_GetFile with its overwrite check off; SaveFileDialog's own overwrite prompt, on by
		/// default, is left unchanged.
		/// </summary>
		public void Act_SaveAs()
		{
			dlgFile.FileName=DefSaveFileName;
			if (dlgFile.ShowDialog ()!=DialogResult.OK)
			{
				try
				{
					Close();
				}
				catch
				{
				}
				return;
			}
			string filePathName=dlgFile.FileName;
			string filePath=Share.GetPathFromWholeFileName(filePathName);
			string fileName=Share.GetFileNameFromWholeName(filePathName);
			Act_GetFile(filePath,fileName,false);
		}	
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlBody = new System.Windows.Forms.Panel();
			this.gbxTransFile = new System.Windows.Forms.GroupBox();
			this.edtFileName = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblSize = new System.Windows.Forms.Label();
			this.lblNote = new System.Windows.Forms.Label();
			this.btnSaveAs = new System.Windows.Forms.Button();
			this.pbarTransFile = new System.Windows.Forms.ProgressBar();
			this.btnCancel = new System.Windows.Forms.Button();
			this.dlgFile = new System.Windows.Forms.SaveFileDialog();
			this.pnlMain.SuspendLayout();
			this.pnlBody.SuspendLayout();
			this.gbxTransFile.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.pnlBody);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(426, 104);
			this.pnlMain.TabIndex = 1;
			// 
			// pnlBody
			// 
			this.pnlBody.Controls.Add(this.gbxTransFile);
			this.pnlBody.Controls.Add(this.groupBox1);
			this.pnlBody.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlBody.Location = new System.Drawing.Point(0, 0);
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.Size = new System.Drawing.Size(426, 208);
			this.pnlBody.TabIndex = 1;
			// 
			// gbxTransFile
			// 
			this.gbxTransFile.Controls.Add(this.edtFileName);
			this.gbxTransFile.Location = new System.Drawing.Point(15, 106);
			this.gbxTransFile.Name = "gbxTransFile";
			this.gbxTransFile.Size = new System.Drawing.Size(395, 56);
			this.gbxTransFile.TabIndex = 0;
			this.gbxTransFile.TabStop = false;
			this.gbxTransFile.Text = "库文件信息";
			// 
			// edtFileName
			// 
			this.edtFileName.BackColor = System.Drawing.Color.White;
			this.edtFileName.Location = new System.Drawing.Point(10, 21);
			this.edtFileName.Name = "edtFileName";
			this.edtFileName.ReadOnly = true;
			this.edtFileName.Size = new System.Drawing.Size(294, 21);
			this.edtFileName.TabIndex = 0;
			this.edtFileName.Text = "";
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.lblSize);
			this.groupBox1.Controls.Add(this.lblNote);
			this.groupBox1.Controls.Add(this.btnSaveAs);
			this.groupBox1.Controls.Add(this.pbarTransFile);
			this.groupBox1.Controls.Add(this.btnCancel);
			this.groupBox1.Location = new System.Drawing.Point(15, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(395, 72);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// lblSize
			// 
			this.lblSize.AutoSize = true;
			this.lblSize.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblSize.Location = new System.Drawing.Point(228, 21);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(66, 17);
			this.lblSize.TabIndex = 7;
			this.lblSize.Text = "文件大小: ";
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.BackColor = System.Drawing.Color.Transparent;
			this.lblNote.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblNote.Location = new System.Drawing.Point(10, 21);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(147, 17);
			this.lblNote.TabIndex = 6;
			this.lblNote.Text = "正在下载库文件...请稍候";
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Location = new System.Drawing.Point(312, 16);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Size = new System.Drawing.Size(69, 23);
			this.btnSaveAs.TabIndex = 5;
			this.btnSaveAs.Text = "另存为";
			this.btnSaveAs.Visible = false;
			this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
			// 
			// pbarTransFile
			// 
			this.pbarTransFile.Location = new System.Drawing.Point(14, 46);
			this.pbarTransFile.Name = "pbarTransFile";
			this.pbarTransFile.Size = new System.Drawing.Size(290, 16);
			this.pbarTransFile.Step = 1;
			this.pbarTransFile.TabIndex = 4;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(312, 42);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(69, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// dlgFile
			// 
			this.dlgFile.Filter = "词库文件(*.did)|*.did";
			this.dlgFile.Title = "保存为";
			// 
			// frmGetFile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(426, 104);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.Name = "frmGetFile";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "下载库文件";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmGetFile_Closing);
			this.Load += new System.EventHandler(this.frmGetFile_Load);
			this.Closed += new System.EventHandler(this.frmGetFile_Closed);
			this.pnlMain.ResumeLayout(false);
			this.pnlBody.ResumeLayout(false);
			this.gbxTransFile.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Opens the transfer on the engine using the current FileType, then fills the size label,
		/// name box, default save name and caption. Call it before the form loads, since Load goes
		/// straight to the save dialog.
		/// </summary>
		public void SetGetFile(TransFile transFile)
		{
			transFile.types=FileType;
			int fileSize=0;
			XTransFileName=GlobalNetEngines.netDataFileEngine.InitGetFile(transFile,out fileSize);
			XTransFileSize=fileSize;
			string sizeStr=Share.GetFileSizeWithString(fileSize);
			lblSize.Text=string.Format("文件大小:{0}",sizeStr);
			edtFileName.Text="库名称: "+transFile.name;
			DefSaveFileName=transFile.name;
			this.Text=string.Format("下载库文件 [{0}]",transFile.name);
		}


		/// <summary>
		/// With a handle open, a running download needs a Yes before the engine transfer is
		/// cancelled, while an idle one is cancelled at once. Either way the form closes with
		/// DialogResult.Cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if (XTransFileName!="-1")
			{
				if (TransState==2)
				{
					if(MessageBox.Show("正在下载库文件，是否取消下载？", "提示信息",MessageBoxButtons.YesNo ,MessageBoxIcon.Question)!=DialogResult.Yes)
					{
						return;
					}
					GlobalNetEngines.netDataFileEngine.CancelGetFile(XTransFileName);
					XTransFileName="-1";
					TransState=0;
					DialogResult=DialogResult.Cancel;
					Close();
				}
				else
				{
					GlobalNetEngines.netDataFileEngine.CancelGetFile(XTransFileName);
					XTransFileName="-1";
					DialogResult=DialogResult.Cancel;
					Close();	
				}
			}
			else
			{
				TransState=0;
				DialogResult=DialogResult.Cancel;
				Close();
			}
		}

		private void btnSaveAs_Click(object sender, System.EventArgs e)
		{
			Act_SaveAs();
		}

		private void frmGetFile_Load(object sender, System.EventArgs e)
		{
			Act_SaveAs();
		}

		/// <summary>
		/// Only a running download (TransState 2) prompts; No keeps the form open, Yes cancels the
		/// engine transfer first.
		/// </summary>
		private void frmGetFile_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			////正在下载不允许关闭
			if (DialogResult!=DialogResult.OK)
			{
				if (TransState==2)
				{
					if(MessageBox.Show("正在下载库文件，是否取消下载？", "提示信息",MessageBoxButtons.YesNo ,MessageBoxIcon.Question)!=DialogResult.Yes)
					{
						e.Cancel=true;
						return;
					}
					else
					{
						GlobalNetEngines.netDataFileEngine.CancelGetFile(XTransFileName);
						XTransFileName="-1";
						TransState=0;
					}
				}
			}
		}

		/// <summary>
		/// Calls CancelGetFile on whatever handle remains, "-1" included, then clears it.
		/// </summary>
		private void frmGetFile_Closed(object sender, System.EventArgs e)
		{
			GlobalNetEngines.netDataFileEngine.CancelGetFile(XTransFileName);
			XTransFileName="-1";
		}
	}
}
