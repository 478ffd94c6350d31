/*
 * Uploads one local library file to the server in blocks. On load, when no path is preset,
 * Act_SelectFile opens the dialog, checks the server for a library of the same name and calls
 * Act_TransFile, which registers the upload through InitTransFile and starts WaitTransTimer. The
 * first tick runs DoTransFile on the UI thread to send the data, finalise or cancel the upload,
 * raise TransFinished on success and close the form. XTransFileName and TransState are shared by
 * these steps and by the Cancel and closing handlers, which use them to decide whether to ask
 * before cancelling.
 */
namespace WelraNor.DataTransFile
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading;
	using Helper;
	using Belvovan.Net.Engine;
	using System.IO;

	public class frmTransFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog dlgSelectFile;
		private System.Windows.Forms.ProgressBar pbarTransFile;
		private System.Windows.Forms.Timer WaitTransTimer;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Panel pnlBody;
		private System.Windows.Forms.GroupBox gbxTransFile;
		private System.Windows.Forms.TextBox edtFileName;
		private System.Windows.Forms.Label lblSize;

		#region public
		public string XUserName="";
		/// <summary>
		/// Holds the local path after selection, then the upload handle returned by InitTransFile;
		/// -1 means no file or no registered upload, and Load, btnCancel_Click and the closing
		/// handler branch on it.
		/// </summary>
		public string XTransFileName="-1";//文件上传唯一标识
		public string PureTransFileName="";
		
		/// <summary>
		/// Values 1, 2 and 3 pick the dialog filter, the server name check in Act_SelectFile and
		/// the types field sent to the server; other values keep the previous filter and skip the
		/// name check.
		/// </summary>
		public int FileType
		{
			get {return _fileType;}
			set {SetFileType(value);}
		}
        private int _fileType = 1;

		public int TransFileSize=0;
		public bool IsTransFinished = false;


		#region event

		#region UploadFile Event
		/// <summary>
		/// TransEventArgs used in TransFinished event.
		/// </summary>
		public class TransEventArgs : EventArgs
		{
			private string _transFileName;
			public TransEventArgs(string transFileName)
			{
				this._transFileName = transFileName;
			}

			/// <summary>Return transferred file name.</summary>
			public string TransFileName
			{
				get {return _transFileName;}
			}
		}
		public delegate void TransHandle(object sender, TransEventArgs e);

        /// <summary>
        /// Raised after a successful upload with the local path from the text box, not the server
        /// handle.
        /// </summary>
        public event TransHandle TransFinished = null;
		#endregion
		#endregion
		#endregion

		#region private
		/// <summary>
		/// Only 0, 1 and 2 are assigned in this form; state 2 is what makes Cancel and closing ask
		/// for confirmation.
		/// </summary>
		private int TransState=0;//传输状态:0:未进行;1:等待开始;2:传输数据;3:传输完毕;
		private Thread TransThread = null;
		#endregion

		#region public
		public void SetXUserName(string xUserName)
		{
			XUserName=xUserName;
		}
        /// <summary>
        /// A missing path resets the handle to -1 and leaves the text box as it was; an existing
        /// path is shown with its size in the group box caption, and Load then skips the dialog.
        /// </summary>
        public void SetXTransFileName(string xTransFileName)
		{
			if(!File.Exists(xTransFileName))
			{
				XTransFileName="-1";
				return;
			}
			XTransFileName=xTransFileName;
			edtFileName.Text = XTransFileName;
			int fileSize = int.Parse(Share.GetFileSize(XTransFileName).ToString());
			string fileSizeWithString = Share.GetFileSizeWithString(fileSize);
			gbxTransFile.Text = string.Format("上传文件({0})",fileSizeWithString);
		}
		/// <summary>
		/// The value is stored before the filter is chosen, so a value other than 1, 2 or 3 is kept
		/// while the dialog keeps its old filter.
		/// </summary>
		public void SetFileType(int fileType)
		{
			_fileType = fileType;
			try
			{
				if(fileType==1)
				{
					dlgSelectFile.Filter="词库文件(*.did)|*.did";
				}
				else if(fileType==2)
				{
					dlgSelectFile.Filter="术语库文件(*.tmd)|*.tmd";
				}
				else if(fileType==3)
				{
					dlgSelectFile.Filter="记忆库文件(*.mem)|*.mem";
				}
			}
			catch
			{
				
			}
		}
		#endregion

		public frmTransFile()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Act
		/// <summary>
		/// Cancelling the dialog, or declining to replace a server library with the same pure name,
		/// closes the form; otherwise the file is shown and the upload starts at once.
		/// </summary>
		private void Act_SelectFile()
		{
            string selectFileName = "";
			//确定是否选择了
			if(dlgSelectFile.ShowDialog() == DialogResult.OK)
			{
				selectFileName = dlgSelectFile.FileName;
                
                string pureDictName = Share.GetPureNameFromFileName(selectFileName);
                bool isExists=false;
                if(FileType==1)
                {
                    isExists = GlobalNetEngines.IsNetDictDatabaseExists(pureDictName);
                }
                else if(FileType==2)
                {
                    isExists = GlobalNetEngines.IsNetTermDatabaseExists(pureDictName);
                    
                }
                else if(FileType==3)
                {
                    isExists = GlobalNetEngines.IsNetMemDatabaseExists(pureDictName);
                }
                if(isExists)
                {
                    if(MessageBox.Show("存在一个同名的库，是否替换？","提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes)
                    {
                        try
                        {
                            Close();
                        }
                        catch{}
                        return;
                    }
                }
			}
			else
			{
				try
				{
					Close();
				}
				catch{}
				return;
			}

			if(selectFileName.Length>0)
			{
				// Sizes are parsed into int below and the progress bar takes int values, so
				// anything past int.MaxValue is refused before int.Parse could overflow.
				if(Share.GetFileSize(selectFileName) > int.MaxValue)
				{
					MessageBox.Show("文件过大，不能进行传输。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				this.edtFileName.Text  =  selectFileName;
				XTransFileName = selectFileName;
				int fileSize = int.Parse(Share.GetFileSize(selectFileName).ToString());
				string fileSizeWithString = Share.GetFileSizeWithString(fileSize);
				lblSize.Text = string.Format("大小:{0}",fileSizeWithString);
				edtFileName.Focus();
				edtFileName.Select(edtFileName.Text.Length, 0);
                //自动开始
				Act_TransFile();
			}
		}
 
		/// <summary>
		/// Re-reads the path from the read-only text box and rejects a blank, missing or zero-byte
		/// file; only when the server returns a handle other than -1 are the size stored, state 1
		/// set and the timer started.
		/// </summary>
		private void Act_TransFile()
		{
			TransState = 0;
			string fileName = edtFileName.Text.Trim();
			if(fileName.Length<1)
			{
				MessageBox.Show("必须选择一个文件才能上传！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return ;
			}
			else if(!File.Exists(fileName))
			{
				MessageBox.Show("要上传的文件不存在！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return ;
			}
			else
			{
				int fileSize = int.Parse(Share.GetFileSize(fileName).ToString());
				string fileSizeWithString = Share.GetFileSizeWithString(fileSize);
				lblSize.Text = string.Format("大小:{0}",fileSizeWithString);
				if(fileSize<1)
				{
					MessageBox.Show("不能上传空文件！请检查。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					XTransFileName="-1";
					return ;
				}
				string pureFileName = Share.GetFileNameFromWholeName(fileName);
				PureTransFileName = pureFileName;
				//
				model.TransFile tfile = new model.TransFile();
				tfile.fromUser = Global.UserName;
				tfile.toUser = XUserName;
				tfile.types = FileType;
				tfile.name = pureFileName;
				tfile.len = fileSize;

				XTransFileName = GlobalNetEngines.netDataFileEngine.InitTransFile(tfile);
				if(XTransFileName=="-1")
				{
					MessageBox.Show("初始化上传文件时发生错误，上传不能进行。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
                TransFileSize = fileSize;
                WaitTransTimer.Enabled=true;
                TransState = 1;
                this.RefreshTransState();	
				return ;
            }
		}
		private void RefreshTransState()
		{
		}
		//真正开始上传数据----由计时器启动的线程调用
		private void DoTrans()
		{
			// Runs on the UI thread from WaitTransTimer_Tick, and the file name is read back from the text box.
			DoTransFile(edtFileName.Text.Trim(),TransFileSize);
		}
		//上传库文件数据
		private void DoTransFile(string fileName,int fileSize)
		{
			TransState = 2;
			this.RefreshTransState();

			int blockSize = Global.TransFileBlockSize;//每次传送千字节数

			lblNote.Text = "正在上传库文件...请稍候";
			lblNote.Refresh();
			FileStream fs = null;
			string sError="";
			try
			{
				fs = new FileStream(fileName,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
				int blockBufferSize = blockSize*1024;//每次实际传送字节数
				// With a block size of 64 the buffer is 65536 bytes, the most sent per server
				// call.
				byte[] buf = new byte[blockBufferSize];

				int readSize=blockBufferSize;

				int posInFile = 0;
				int readedSizeInFile = 0;
				int outPos=0;

				pbarTransFile.Minimum=0;
				pbarTransFile.Maximum=fileSize;
				
				// The position the server returns becomes the next seek offset. For a 150000-byte
				// file and a 65536-byte buffer: offset 0 returns 65536, then 131072, then the last
				// 18928 bytes return 150000, which equals the size and ends the loop. A reply of
				// -2 means cancelled, any other value below 1 an error.
				do
				{
                    Thread.Sleep(1);
					fs.Seek(posInFile,SeekOrigin.Begin);
					readedSizeInFile = fs.Read(buf,0,readSize);
					if(readedSizeInFile==0)
					{
						if(posInFile<fileSize)
						{
							continue;
						}
					}
					outPos = GlobalNetEngines.netDataFileEngine.TransFile(XTransFileName,posInFile,readedSizeInFile,buf);
					if(outPos==-2)
					{
						sError = "文件上传被取消。";
						break;
					}
					else if(outPos<1)
					{
						//出现错误
						sError = "上传过程中发生错误，上传将被终止。";
						break;
					}
					else if(outPos>0)
					{
						pbarTransFile.Value = outPos;
						// The loop blocks the UI thread's message processing, so Refresh forces a
						// repaint after each block, as lblNote.Refresh does for the status text.
						pbarTransFile.Refresh();
					}
					posInFile = outPos;

					//退出循环
					if(outPos==fileSize)
					{
						break;
					}
									
				}
				while(readedSizeInFile>0 && posInFile<fileSize);
				
			}
			catch(Exception e)
			{
				sError = e.Message;
				sError = "上传过程中发生意外错误，上传将被终止。";
			}
			finally
			{
				// Runs after success, cancellation, error or exception alike: it resets the state
				// and closes the stream, then finalises the upload and reports success or cancels
				// it on the server and shows the error, and ends by closing the form.
				TransState = 0;
				this.RefreshTransState();	
				lblNote.Text = "";
				if(fs!=null)
				{
					fs.Flush();
					fs.Close();
				}
				this.TopMost=false;

				if(sError.Length<1)
				{
					//上传完毕
					try
					{
						GlobalNetEngines.netDataFileEngine.FinalTransFile(XTransFileName);

					}
					catch{}
					string xtrueValue = Share.Get2String(XTransFileName,'|');
					string s = string.Format("文件“{0}”上传完毕！",xtrueValue);
					this.DialogResult = DialogResult.OK;
					this.IsTransFinished=true;
					MessageBox.Show(s,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
                    //激发上传完成事件
                    this.Hide();
                    if (null != TransFinished)
                    {
                        TransFinished(this, new TransEventArgs(this.edtFileName.Text));
                    }

				}
				else
				{
					IsTransFinished=false;
					try
					{
						GlobalNetEngines.netDataFileEngine.CancelTransFile(XTransFileName);
					}
					catch{}
					MessageBox.Show(sError,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				// Clearing the handle before Close keeps the closing handler from prompting; the
				// Closed handler then passes -1 to CancelTransFile.
				XTransFileName="-1";
				Close();
			}
		}

		private void Act_CancelTransFile()
		{
		}
		#endregion

		#region WindowsFormDesigner
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pnlBody = new System.Windows.Forms.Panel();
			this.gbxTransFile = new System.Windows.Forms.GroupBox();
			this.lblSize = new System.Windows.Forms.Label();
			this.edtFileName = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblNote = new System.Windows.Forms.Label();
			this.pbarTransFile = new System.Windows.Forms.ProgressBar();
			this.btnCancel = new System.Windows.Forms.Button();
			this.dlgSelectFile = new System.Windows.Forms.OpenFileDialog();
			this.WaitTransTimer = new System.Windows.Forms.Timer(this.components);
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
			this.pnlMain.Size = new System.Drawing.Size(434, 168);
			this.pnlMain.TabIndex = 1;
			// 
			// pnlBody
			// 
			this.pnlBody.Controls.Add(this.gbxTransFile);
			this.pnlBody.Controls.Add(this.groupBox1);
			this.pnlBody.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlBody.Location = new System.Drawing.Point(0, 0);
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.Size = new System.Drawing.Size(434, 176);
			this.pnlBody.TabIndex = 1;
			// 
			// gbxTransFile
			// 
			this.gbxTransFile.Controls.Add(this.lblSize);
			this.gbxTransFile.Controls.Add(this.edtFileName);
			this.gbxTransFile.Location = new System.Drawing.Point(18, 95);
			this.gbxTransFile.Name = "gbxTransFile";
			this.gbxTransFile.Size = new System.Drawing.Size(401, 56);
			this.gbxTransFile.TabIndex = 0;
			this.gbxTransFile.TabStop = false;
			this.gbxTransFile.Text = "上传库文件信息";
			// 
			// lblSize
			// 
			this.lblSize.AutoSize = true;
			this.lblSize.Location = new System.Drawing.Point(322, 26);
			this.lblSize.Name = "lblSize";
			this.lblSize.Size = new System.Drawing.Size(42, 17);
			this.lblSize.TabIndex = 1;
			this.lblSize.Text = "大小: ";
			// 
			// edtFileName
			// 
			this.edtFileName.BackColor = System.Drawing.Color.White;
			this.edtFileName.Location = new System.Drawing.Point(10, 21);
			this.edtFileName.Name = "edtFileName";
			this.edtFileName.ReadOnly = true;
			this.edtFileName.Size = new System.Drawing.Size(302, 21);
			this.edtFileName.TabIndex = 0;
			this.edtFileName.Text = "";
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.lblNote);
			this.groupBox1.Controls.Add(this.pbarTransFile);
			this.groupBox1.Controls.Add(this.btnCancel);
			this.groupBox1.Location = new System.Drawing.Point(17, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(402, 68);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.BackColor = System.Drawing.Color.Transparent;
			this.lblNote.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblNote.Location = new System.Drawing.Point(11, 19);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(147, 17);
			this.lblNote.TabIndex = 5;
			this.lblNote.Text = "正在上传库文件...请稍候";
			// 
			// pbarTransFile
			// 
			this.pbarTransFile.Location = new System.Drawing.Point(10, 42);
			this.pbarTransFile.Name = "pbarTransFile";
			this.pbarTransFile.Size = new System.Drawing.Size(302, 14);
			this.pbarTransFile.Step = 1;
			this.pbarTransFile.TabIndex = 4;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(320, 36);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(67, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// dlgSelectFile
			// 
			this.dlgSelectFile.Filter = "词库文件(*.did)|*.did";
			this.dlgSelectFile.Title = "选择上传文件";
			// 
			// WaitTransTimer
			// 
			this.WaitTransTimer.Interval = 1000;
			this.WaitTransTimer.Tick += new System.EventHandler(this.WaitTransTimer_Tick);
			// 
			// frmTransFile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 168);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTransFile";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "上传库文件";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTransFile_Closing);
			this.Load += new System.EventHandler(this.frmTransFile_Load);
			this.Closed += new System.EventHandler(this.frmTransFile_Closed);
			this.pnlMain.ResumeLayout(false);
			this.pnlBody.ResumeLayout(false);
			this.gbxTransFile.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event
		//选择文件
		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			Act_SelectFile();
		}
		//取消
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// While sending, a yes answer cancels through netEngine; a registered upload not yet
			// sending is cancelled through netDataFileEngine without asking; with no upload the
			// form just closes with Cancel.
			if(XTransFileName !="-1")
			{
				if(TransState==2)
				{
					if(MessageBox.Show("正在上传文件，是否取消上传？","提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
					{
                        GlobalNetEngines.netEngine.CancelTransFile(this.XTransFileName);
						XTransFileName ="-1";
						TransState = 0;
						this.DialogResult = DialogResult.Cancel;
						Close();
					}
				}
				else
				{
					GlobalNetEngines.netDataFileEngine.CancelTransFile(XTransFileName);
					XTransFileName ="-1";
					Close();
				}
			}
			else
			{
				TransState = 0;
				this.DialogResult = DialogResult.Cancel;
				Close();
			}
		}
		//发送
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			Act_TransFile();	
		}
		//窗口载人
		private void frmTransFile_Load(object sender, System.EventArgs e)
		{
			// Only an unset handle opens the file dialog; a path preset through SetXTransFileName
			// leaves the form open with that file shown.
			if(XTransFileName=="-1")
			{
				Act_SelectFile();
			}
		}
		//开始上传文件
		private void WaitTransTimer_Tick(object sender, System.EventArgs e)
		{
			int state = 1;
			if(state==1)
			{
				//开始发送数据
				this.WaitTransTimer.Enabled=false;
				// The timer was switched off first so the tick starts the upload only once;
				// DoTrans then blocks this handler until the upload has ended.
				lblNote.Text = "开始上传文件...";
				lblNote.Refresh();
				// 在界面线程中传输：Mono 的窗体不能在其它线程中隐藏、关闭
				DoTrans();
			}
			else if(state==-2)
			{
				this.WaitTransTimer.Enabled=false;
				lblNote.Text = "";
				MessageBox.Show("文件上传被取消。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				Close();
			}
		}
		//窗口关闭事件
		private void frmTransFile_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Asks only while a registered upload is still sending; answering no sets e.Cancel and
			// keeps the form open, and every other state closes without a prompt.
			if(XTransFileName !="-1")
			{
				if(IsTransFinished==false)
				{
					if(TransState==2)
					{
						
						if(MessageBox.Show("正在上传文件，是否取消上传？","提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
						{
                            GlobalNetEngines.netEngine.CancelTransFile(XTransFileName);
							XTransFileName ="-1";
							this.DialogResult = DialogResult.Cancel;
							TransState = 0;
						}
						else
						{
							e.Cancel=true;
						}
					}
				}
			}
		}
		//窗口关闭后事件，保险用途
		private void frmTransFile_Closed(object sender, System.EventArgs e)
		{
			try
			{
				// Runs after every close, also after success when the handle is already -1; engine
				// exceptions are ignored.
				GlobalNetEngines.netEngine.CancelTransFile(XTransFileName);
			}
			catch{}
		}
		#endregion

	}
}
