/*
 * Downloads a file in blocks from GlobalNetEngines.netEngine into a file the user picks, then
 * offers to run it. SetGetFile must run first: it opens the transfer and stores the handle in
 * XTransFileName and the size in XTransFileSize. Load then shows the save dialog, and Act_GetFile
 * runs the whole block loop synchronously through DoGetTransFile. The value "-1" in XTransFileName
 * means there is no open transfer. TransState is 2 while the loop runs, and the cancel and closing
 * handlers ask for confirmation only in that state.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Diagnostics;

namespace WelraNor
{
	//升级下载
	public class frmUpdateGetFile : System.Windows.Forms.Form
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
        private System.Windows.Forms.Label lblSize2;

		//fileType: 1.升级包文件
        public int FileType { get { return _fileType; } }

        //用户名
        public string XUserName = "";

        //下载文件信息变量. ("-1" 表示未初始化)
        public string XTransFileName = "-1";
        /// <summary>
        /// Filled by SetGetFile; DoGetTransFile uses it as the progress bar maximum and as the end
        /// offset of the block loop.
        /// </summary>
        public int XTransFileSize = 0;
        private int _fileType = 1;  //包文件

		public string DefSaveFileName = "";

        
        private string SaveToFileName = "";
        /// <summary>
        /// Set to 2 only inside DoGetTransFile and set back to 0 in its finally block, before the
        /// form closes.
        /// </summary>
        private int TransState = 0;
        private Thread TransThread = null;

		public frmUpdateGetFile()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
        }

        //-------------------------------------------
        #region RefreshTransState 刷新状态

        private void RefreshTransState()
        {

        }

        #endregion
        //-------------------------------------------
        #region Dispose 清理所有正在使用的资源
		protected override void Dispose( bool disposing )
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
		}
        #endregion
        //-------------------------------------------
        #region Act_GetFile 下载实现

        //Act_GetFile 下载实现
		public void Act_GetFile(string filePath, string fileName, bool bCheckFileExists)
		{
            // Without a handle from SetGetFile, or after a cancel or a finished transfer, nothing
            // is downloaded.
            if (XTransFileName == "-1")
                return;

            // Directory and name are joined with a forward slash, whatever separator the path
            // already uses.
            string FileName = filePath + "/" + fileName;
            this.SaveToFileName = FileName;

			//启动下载 
			// 在界面线程中传输：Mono 的窗体不能在其它线程中隐藏、关闭
			DoGetTrans();
		}

		private void DoGetTrans()
		{
			DoGetTransFile(this.SaveToFileName, this.XTransFileSize);
		}

		/// <summary>
		/// Each round asks for the block at wantPos and writes it there. It then takes the returned
		/// retPos as the next offset, so progress only moves forward when the engine answers with a
		/// positive position.
		/// </summary>
		private void DoGetTransFile(string fileName, int fileSize)
		{
			this.TransState = 2;
			this.RefreshTransState();

            int BlockSize = Global.TransFileBlockSize;
			this.lblNote.Text = "正在下载文件...请稍候";
			this.lblNote.Refresh();
			this.Refresh();

            FileStream destFile = null;
            string sErrMsg = "";

            try
            {
				destFile = new FileStream(fileName, FileMode.Create);

				// The block size setting counts kilobytes, so a setting of 64 asks for 65536 bytes
				// per request.
				int writeSize = BlockSize * 1024;
				byte[] buf = new byte[writeSize];

				int wantSize = writeSize;
				int wantPos = 0;
				int retPos = 0;

				this.pbarTransFile.Minimum = 0;
				this.pbarTransFile.Maximum = fileSize;

                do
                {
                    Thread.Sleep(1);
					// A return of -2 is a cancel and any other negative value is an error; both
					// end the loop. A return of 0 leaves wantPos unchanged, so the same block is
					// requested again.
					retPos = GlobalNetEngines.netEngine.UpdateGetFileData(this.XTransFileName, wantPos, wantSize, out buf);
					if (retPos == -2)
						sErrMsg = "下载被取消。";
					else if (retPos < 0)
						sErrMsg = "下载过程中发生错误，不能完成下载。";

                    if (retPos > 0)
                    {
					    destFile.Position = wantPos;
					    // The whole returned array is written, so its length, not retPos minus
					    // wantPos, decides how many bytes land in the file.
					    destFile.Write(buf, 0, buf.Length);

                        if (retPos > 0)
					    {
						    pbarTransFile.Value = retPos;
						    pbarTransFile.Refresh();
					    }
                        // Example with a 150000-byte file and 65536-byte blocks: the offsets run
                        // 0, 65536, 131072, and the loop stops when retPos reaches 150000.
                        if (retPos == fileSize)
                        {
                            break;
					    }
					
					    wantPos = retPos;
                    }
				} while (retPos >= 0 && wantPos < fileSize);
            }
            catch (System.Exception e)
            {
				sErrMsg = e.Message;
				// The exception text is replaced, so the user only sees the fixed message.
				sErrMsg = "下载过程中发生意外错误，下载将被终止。";
            }
            finally
            {
				// Resetting the state before Close stops the Closing handler from asking again
				// whether to cancel.
				this.TransState = 0;
				this.RefreshTransState();

                if (destFile != null)
                {
                	try
                	{
	                    destFile.Flush();
	                    destFile.Close();
	                }
	                catch 
	                {
	                    // A failed flush or close marks the download as failed even when every
	                    // block arrived.
	                    sErrMsg = "保存文件时发生错误，下载失败！";
	                }
				}

				this.TopMost = false;
				try
				{
					// Errors from ending the transfer on the engine side are ignored and do not
					// change the result.
					GlobalNetEngines.netEngine.UpdateFinalGetFile(this.XTransFileName);
				}
				catch
				{}

				bool bNewProgram = false;
				// An empty message means success; the success text then becomes the Yes/No
				// question.
				if (sErrMsg.Length < 1)
				{
					bNewProgram = true;

                    sErrMsg = "升级程序文件保存完毕，是否现在进行新程序安装？（提示：升级过程可能需要重启计算机，请立即保存当前正在进行的工作！如果升级过程中发生错误，请重新安装程序）";

                }
                if (bNewProgram)
                {
                    //进行升级
                    if (MessageBox.Show(sErrMsg, "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        Process pro = null;
                        //程序启动参数
                        string cmdLine = String.Format("{0} {1} {2}", Global.NetAddress, Global.NetPort, Global.NetSubAddress);
                        try
                        {
                            // Close only frees this Process object; the started program keeps
                            // running. DialogResult becomes OK even if the start threw.
                            pro = Process.Start(this.SaveToFileName, cmdLine);
                            if (pro != null)
                                pro.Close();
                        }
                        catch (System.Exception ex)
                        {
                            MessageBox.Show(ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        DialogResult = DialogResult.OK;
                    }
                }
				else
				{
					MessageBox.Show(sErrMsg, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
                //返回结果
                this.XTransFileName = "-1";
                this.Close();
            }
        }

        //Act_SaveAs
		public void Act_SaveAs()
		{
			// The dialog has OverwritePrompt off, and the file is opened with FileMode.Create, so
			// an existing file is replaced without asking. Cancelling the dialog closes the form
			// without downloading.
			this.dlgFile.FileName = this.DefSaveFileName;
			if (this.dlgFile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					this.Close();
				}
				catch {}
				return;
			}

			string fileName = this.dlgFile.FileName;
			string path = Share.GetPathFromWholeFileName(fileName);
			string oriName = Share.GetFileNameFromWholeName(fileName);
			this.Act_GetFile(path, oriName, false);
        }

        #endregion
        //-------------------------------------------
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
            this.lblSize2 = new System.Windows.Forms.Label();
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
            this.pnlMain.Size = new System.Drawing.Size(426, 174);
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
            this.gbxTransFile.Controls.Add(this.lblSize2);
            this.gbxTransFile.Controls.Add(this.edtFileName);
            this.gbxTransFile.Location = new System.Drawing.Point(15, 106);
            this.gbxTransFile.Name = "gbxTransFile";
            this.gbxTransFile.Size = new System.Drawing.Size(395, 56);
            this.gbxTransFile.TabIndex = 0;
            this.gbxTransFile.TabStop = false;
            this.gbxTransFile.Text = "升级文件信息";
            // 
            // lblSize2
            // 
            this.lblSize2.AutoSize = true;
            this.lblSize2.ForeColor = System.Drawing.Color.Black;
            this.lblSize2.Location = new System.Drawing.Point(311, 26);
            this.lblSize2.Name = "lblSize2";
            this.lblSize2.Size = new System.Drawing.Size(41, 12);
            this.lblSize2.TabIndex = 8;
            this.lblSize2.Text = "大小: ";
            this.lblSize2.Click += new System.EventHandler(this.lblSize2_Click);
            // 
            // edtFileName
            // 
            this.edtFileName.BackColor = System.Drawing.Color.White;
            this.edtFileName.Location = new System.Drawing.Point(10, 21);
            this.edtFileName.Name = "edtFileName";
            this.edtFileName.ReadOnly = true;
            this.edtFileName.Size = new System.Drawing.Size(294, 21);
            this.edtFileName.TabIndex = 0;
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
            this.lblSize.Size = new System.Drawing.Size(65, 12);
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
            this.lblNote.Size = new System.Drawing.Size(131, 12);
            this.lblNote.TabIndex = 6;
            this.lblNote.Text = "正在下载文件...请稍候";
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
            this.dlgFile.OverwritePrompt = false;
            this.dlgFile.Title = "升级程序文件保存到.";
            // 
            // frmUpdateGetFile
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(426, 174);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "frmUpdateGetFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "下载升级程序文件";
            this.Closed += new System.EventHandler(this.frmGetFile_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmGetFile_Closing);
            this.Load += new System.EventHandler(this.frmGetFile_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.gbxTransFile.ResumeLayout(false);
            this.gbxTransFile.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        //设置升级文件
        public void SetGetFile(model.TransFile transFile)
        { 
			// Every request from this form is sent with type 1.
			transFile.types = this.FileType;

            int vFileSize = 0;
			// The engine returns the transfer handle and fills vFileSize through the ref argument.
			this.XTransFileName = GlobalNetEngines.netEngine.UpdateInitGetFile(transFile, ref vFileSize);

			this.XTransFileSize = vFileSize;

			//更新窗口状态
			string sTmp = Share.GetFileSizeWithString(vFileSize);
			this.lblSize.Text = String.Format("文件大小:{0}",sTmp);

			this.edtFileName.Text = "文件名: " + transFile.name;
			this.DefSaveFileName = transFile.name;
			
			this.lblSize2.Text = String.Format("大小:{0}",sTmp);
        }

        #endregion
        //-------------------------------------------
        #region 过程
        //Act_Cancel 停止下载
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// With a transfer open, a running download needs confirmation before the engine
			// transfer is cancelled; with no transfer open, the form simply closes with Cancel.
			if (this.XTransFileName  != "-1")
			{
				if (TransState == 2)
				{
					if (MessageBox.Show("正在下载文件，是否取消下载？", "提示信息", 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
						return;
					//结束传送环境
                    GlobalNetEngines.netEngine.UpdateCancelGetFile(XTransFileName);
					this.XTransFileName = "-1";
					this.TransState = 0;
					DialogResult = DialogResult.Cancel;
					this.Close();
				}
				else
				{
					//结束传送环境
					GlobalNetEngines.netEngine.UpdateCancelGetFile(this.XTransFileName);
					this.XTransFileName = "-1";
					DialogResult = DialogResult.Cancel;
					this.Close();
				}
			}
			else
			{
				this.TransState = 0;
				DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}

		private void btnSaveAs_Click(object sender, System.EventArgs e)
		{
			this.Act_SaveAs();
		}

		/// <summary>
		/// The save dialog and, if confirmed, the entire download run inside this handler, before
		/// it returns.
		/// </summary>
		private void frmGetFile_Load(object sender, System.EventArgs e)
		{
			this.Act_SaveAs();
			this.edtFileName.Focus();
			this.edtFileName.Select(0, 0);
		}

		private void frmGetFile_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A close with DialogResult OK, or with no running download, passes without a
			// question; answering No keeps the form open.
			if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
				if (this.TransState == 2)
				{
					if (MessageBox.Show("正在下载文件，是否取消下载？", "提示信息", 
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
						e.Cancel = true;
					else
					{
						//结束传送环境
                        GlobalNetEngines.netEngine.UpdateCancelGetFile(XTransFileName);
						this.XTransFileName = "-1";
						this.TransState = 0;
					}
				}
		}

		private void frmGetFile_Closed(object sender, System.EventArgs e)
		{
            // This runs on every close, including after the handle has already been reset to "-1".
            GlobalNetEngines.netEngine.UpdateCancelGetFile(XTransFileName);
			this.XTransFileName = "-1";
		}

        private void lblSize2_Click(object sender, EventArgs e)
        {

        }

        #endregion
        //-------------------------------------------
    }
}
//实现功能, 申请下载文件包; 文件传输; 保存文件
