/*
 * A Windows Forms dialog that uploads one local file to the shared document engine in blocks and
 * then records it as a document at FilePosition. On load, if no file was preset, it opens the
 * picker, asks about a same-name document at that position, rejects files over 1 GiB and asks the
 * engine for a transfer handle. A one-second timer then runs the block loop on the UI thread;
 * afterwards the upload is finalized, any old record is replaced, TransFinished is raised and the
 * form closes. XTransFileName and TransState are shared by the upload, cancel and closing paths to
 * decide whether the engine transfer must be cancelled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Threading;
using NetEngine;
using WelraNor;

namespace DocumentBusiness
{
	public class frmAddFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// Setting this also resets the file dialog filter through SetFileType.
		/// </summary>
		public int FileType
		{
			get 
			{
				return _fileType;
			}
			set 
			{
				SetFileType(value);
			}
		}
		private System.ComponentModel.IContainer components;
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
		public string XUserName="";
		/// <summary>
		/// "-1" means no transfer. Before an upload it may hold a local path set by
		/// SetXTransFileName, which stops Load from opening the picker. After InitTransFile it
		/// holds the engine's transfer handle.
		/// </summary>
		public string XTransFileName = "-1";
		public string PureTransFileName = "";
		private int _fileType = 1;
		public int TransFileSize = 0;
		public bool IsTransFinished = false;
		/// <summary>
		/// 0 is idle, 1 means a handle was obtained and the timer is pending, and 2 means blocks
		/// are being sent. The cancel button and the Closing handler read it to decide whether to
		/// prompt.
		/// </summary>
		private int TransState = 0;

		private System.Threading.Thread TransThread = null;

		/// <summary>
		/// The engine is taken from GlobalNetEngines when the form is constructed, so every call in
		/// this form goes to that one instance.
		/// </summary>
		private NetDocumentEngine.NetDocumentEngine netDocEngine = GlobalNetEngines.netDocEngine;
		public int ProjectId = -1;
		public string UserName = "";
		/// <summary>
		/// Used three ways: in the duplicate-name query, as exString on the transfer, and as
		/// docPosition on the stored record.
		/// </summary>
		public string FilePosition = "";
		public frmAddFile()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows 窗体设计器生成的代码
		public void SetXUserName(string xUserName)
		{
			XUserName = xUserName;
		}
		/// <summary>
		/// A path that does not exist resets the field to "-1", so Load will still show the picker.
		/// Otherwise the name box and the group caption show the file and its size.
		/// </summary>
		public void SetXTransFileName(string xTransFileName)
		{
			if (!File.Exists(xTransFileName))
			{
				XTransFileName = "-1";
				return;
			}
			XTransFileName = xTransFileName;
			edtFileName.Text = XTransFileName;
			int fileSize = int.Parse(Share.GetFileSize(XTransFileName).ToString());
			string fileSizeDesc = Share.GetFileSizeWithString(fileSize);
			gbxTransFile.Text = string.Format("上传文件({0})",fileSizeDesc);
		}
		/// <summary>
		/// The filter is set to all files for any file type, and any exception from setting it is
		/// ignored.
		/// </summary>
		public void SetFileType(int fileType)
		{
			_fileType = fileType;
			try 
			{
				dlgSelectFile.Filter = "全部文件(*.*)|*.*";
			}
			catch
			{

			}
		}
		public delegate void TransHandle(object sender, TransEventArgs e);
	
		private TransHandle transFinished = null;

		/// <summary>
		/// Raised only after a successful upload and document record, with the local path from the
		/// name box.
		/// </summary>
		public event TransHandle TransFinished
		{
			add{transFinished+=value;}
			remove{transFinished-=value;}
		}
	/// <summary>
	/// Carries the local path of the uploaded file to TransFinished handlers.
	/// </summary>
	public class TransEventArgs:EventArgs
		{
			string _transFileName;
			public TransEventArgs(string transFileName)
			{
				_transFileName = transFileName;
			}
			public string TransFileName
			{
				get
				{
					return _transFileName;
				}
			}
		}
		/// <summary>
		/// 初始化窗口控件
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
			this.gbxTransFile.Text = "上传文件信息";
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
			this.lblNote.Size = new System.Drawing.Size(134, 17);
			this.lblNote.TabIndex = 5;
			this.lblNote.Text = "正在上传文件...请稍候";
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
			this.dlgSelectFile.Filter = "所有文件(*.*)|*.*";
			this.dlgSelectFile.Title = "选择上传文件";
			// 
			// WaitTransTimer
			// 
			this.WaitTransTimer.Interval = 1000;
			this.WaitTransTimer.Tick += new System.EventHandler(this.WaitTransTimer_Tick);
			// 
			// frmAddFile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(434, 168);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddFile";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "上传文件";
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
		#region 普通操作过程
		/// <summary>
		/// Cancelling the picker, declining to replace, or choosing an oversized file closes the
		/// form. A valid choice goes straight on to Act_TransFile.
		/// </summary>
		private void Act_SelectFile()
		{
			string fileName = "";
			if (dlgSelectFile.ShowDialog()==DialogResult.OK)
			{
				fileName = dlgSelectFile.FileName;
				string xFileName = Share.GetPureNameFromFileName(fileName);
				bool exists = false;
				string xFilePosition = FilePosition;
				// Single quotes are doubled so the names fit in the SQL-style condition; for
				// example, O'Brien.txt becomes 'O''Brien.txt'. A null position is treated as
				// empty.
				string cond=string.Format("docname='{0}' and docposition='{1}'" ,xFileName.Replace("'","''"),(xFilePosition ?? "").Replace("'","''"));
				exists = (netDocEngine.GetDocumentCountByCondition(cond)>0);	
				if (exists)
				{
					if (MessageBox.Show("存在一个相同名称的文件，是否替换？","提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes)
					{
						try
						{
							Close();
						}
						catch{}
						return ;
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
				return ;
			}
			if (fileName.Length>0)
			{
				edtFileName.Text = fileName;
				XTransFileName = fileName;
				long fileSize = long.Parse( Share.GetFileSize(fileName).ToString() );
				// The limit is 1073741824 bytes. Because larger files stop here, the int cast
				// below cannot overflow.
				if (fileSize>(1024*1024*1024))
				{
					MessageBox.Show("文件过大，不能进行传输。","提示信息",MessageBoxButtons.OK ,MessageBoxIcon.Warning);
					try
					{
						Close();
					}
					catch{}
				}
				else 
				{

					string fileSizeDesc = Share.GetFileSizeWithString((int)fileSize);
					lblSize.Text = string.Format("大小:{0}",fileSizeDesc);
					edtFileName.Focus();
					edtFileName.Select(edtFileName.Text.Length,0);
					Act_TransFile();
				}
			}
		}

		/// <summary>
		/// Checks the file, describes it to the engine, and on success arms the timer instead of
		/// sending at once, so Load can return before the blocking loop runs.
		/// </summary>
		private void Act_TransFile()
		{
			TransState = 0;

			string transFileName = edtFileName.Text.Trim();
			if (transFileName.Length<1)
			{
				MessageBox.Show("必须选择一个文件才能上传！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return ;
			}
			if (!File.Exists(transFileName))
			{
				MessageBox.Show("要上传的文件不存在！请检查。","提示信息",MessageBoxButtons.OK ,MessageBoxIcon.Warning);
				return;
			}
			int fileSize = int.Parse( Share.GetFileSize(transFileName).ToString() );
			string fileSizeDesc = Share.GetFileSizeWithString(fileSize);
			lblSize.Text = string.Format("大小:{0}",fileSizeDesc);
			// Zero-byte files are rejected before any handle is requested.
			if (fileSize<1)
			{
				MessageBox.Show("不能上传空文件！请检查。","提示信息",MessageBoxButtons.OK ,MessageBoxIcon.Warning);
				return ;
			}
			string fileName = Share.GetFileNameFromWholeName(transFileName);
			this.PureTransFileName = fileName;
			model.TransFile tfile = new model.TransFile();
			tfile.fromUser = Global.UserName;
			tfile.toUser = XUserName;
			tfile.name = fileName;
			tfile.len = fileSize;
			tfile.exString = this.FilePosition;
			// The engine returns "-1" on failure, the same sentinel the form uses for no transfer.
			XTransFileName = this.netDocEngine.InitTransFile(tfile);
			if (XTransFileName=="-1")
			{
				MessageBox.Show("初始化上传文件时发生错误，上传不能进行。","提示信息",MessageBoxButtons.OK ,MessageBoxIcon.Information);
				
				return;
			}
			else 
			{
				this.TransFileSize = fileSize;
				WaitTransTimer.Enabled = true;
				TransState = 1;
				RefreshTransState();
			}
		}
		private void RefreshTransState()
		{
		}

		/// <summary>
		/// Reads the path from the name box and the size stored by Act_TransFile.
		/// </summary>
		private void DoTrans()
		{
			DoTransFile(edtFileName.Text.Trim(),TransFileSize);
		}

		/// <summary>
		/// The block size is configured in KiB. Each pass seeks to beginPos, reads up to one block
		/// and sends it. The engine returns the new offset, -2 on cancellation, or a value below 1
		/// on error. Because the loop runs on the UI thread, the explicit Refresh calls are what
		/// repaint the label and the progress bar.
		/// </summary>
		private void DoTransFile(string fileName,int fileSize)
		{
			TransState = 2;
			RefreshTransState();

			int blockSize = Global.TransFileBlockSize;

				lblNote.Text = "正在上传文件...请稍候";
				lblNote.Refresh();


			FileStream fStream = null;

			string ErrorMessage = "";
			try
			{
				fStream = new FileStream( fileName,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
				int iFileBlockSize = blockSize * 1024;
				byte[] buf = new byte[iFileBlockSize];
				int oneBlockLen = iFileBlockSize;
				int beginPos = 0;
				int readlen = 0;
				int TransState2 = 0;

				pbarTransFile.Minimum = 0;
				// The progress maximum is the byte count, so each offset the engine returns can be
				// used directly as the bar value.
				pbarTransFile.Maximum = fileSize;
	
				do
				{
					System.Threading.Thread.Sleep(1);
					fStream.Seek( beginPos, SeekOrigin.Begin);
					readlen = fStream.Read(buf, 0, oneBlockLen);
					// A zero-byte read before the end sends nothing. The while condition then ends
					// the loop.
					if(readlen==0 & beginPos < fileSize)
					{
					}
					else
					{
						TransState2 = netDocEngine.TransFile( XTransFileName, beginPos, readlen, buf);
						if (TransState2==-2)
						{
							ErrorMessage = "文件上传被取消。";
							break;
						}
						else if (TransState2<1)
						{
							ErrorMessage = "上传过程中发生错误，上传将被终止。";
							break;
						}
						else 
						if (TransState2>0)
						{
							pbarTransFile.Value = TransState2;
							pbarTransFile.Refresh();
						}
						// The next read position comes from the engine, not from readlen. For
						// example, with a 300 KiB file and 128 KiB blocks, the offsets are 131072,
						// 262144 and 307200, and the last one equals fileSize, which ends the
						// loop.
						beginPos = TransState2;
						if (TransState2==fileSize)
						{
							break;
						}
					}

				}
				while ( readlen > 0 & beginPos < fileSize  );


			}
			catch (Exception e)
			{
				ErrorMessage = e.Message;
				// The user sees this fixed text in place of the exception message.
				ErrorMessage = "上传过程中发生意外错误，上传将被终止。";
			}
			finally
			{
				// The finally block runs on every path. Resetting TransState here means the
				// Closing handler will not prompt when the form closes below.
				TransState = 0;
				RefreshTransState();
				lblNote.Text = "";
				if (fStream!=null)
				{
					fStream.Flush();
					fStream.Close();
				}
				this.TopMost = false;
				// An empty message means every block was accepted.
				if (ErrorMessage.Length<1)
				{
					bool succeed = false;
					try
					{
						int rValue = this.netDocEngine.FinalTransFile(this.XTransFileName);
						if (rValue > 0)
						{
							model.Document doc = new model.Document();
							doc.docName=Share.GetFileNameFromWholeName(fileName);
							doc.docSize=fileSize;
							doc.projectId=this.ProjectId;
							doc.userName = this.UserName ;
							doc.docAddUser = Global.UserName;
							doc.docPosition = this.FilePosition;
							doc.remark = "";
							// Deleting the old record at the same name and position before adding
							// the new one is how "replace" works for the duplicate found earlier.
							string cond = string.Format("docname='{0}' and docposition='{1}'",doc.docName.Replace("'","''"),(doc.docPosition ?? "").Replace("'","''"));
							this.netDocEngine.DeleteDocumentByCondition(cond);
							succeed = this.netDocEngine.AddDocument(doc);
							if (!succeed)
							{
								MessageBox.Show("上传文件失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
							}
						}
						else 
						{
							MessageBox.Show("写入文件时发生错误，上传失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);							
						}
					}
					catch
					{
						MessageBox.Show("上传文件失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					if (succeed)
					{
						string desc = Share.Get2String(XTransFileName,'|');
						string info = string.Format("文件“{0}”上传完毕！",desc);					
						this.DialogResult = DialogResult.OK;
						this.IsTransFinished = true;
						// For this version code, the file is also copied to a position-derived
						// directory, and any failure is ignored.
						if(Global.VerCode == "TWIN")
						{
							try
							{
								string desDir = Share.GetFilebDirFromFilePostion(FilePosition);
								if(desDir.Length>0 & desDir!="filesb")
								{
									Share.CopyFileToFilesb(desc,FilePosition,desDir);
								}
							}
							catch{}
						}
						this.Visible = false;
						if (transFinished != null)
						{
							transFinished(this,new TransEventArgs(this.edtFileName.Text));
						}
					}
				}
				else
				{
					// Any failure cancels the engine transfer and then shows the message.
					this.IsTransFinished = false;
					try
					{
						this.netDocEngine.CancelTransFile( this.XTransFileName);
					}
					catch{}
					MessageBox.Show(ErrorMessage,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				// The handle is cleared before Close, so Closing skips its prompt and Closed
				// passes "-1" to CancelTransFile.
				this.XTransFileName = "-1";
				this.Close();
			}
		}
		private void Act_CancelTransFile()
		{
		}

		#endregion

		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			Act_SelectFile();
		}

		/// <summary>
		/// With a handle during sending, the user must confirm before the upload is cancelled. With
		/// a handle before sending, the transfer is cancelled silently. Without a handle, the form
		/// just closes with Cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if (XTransFileName != "-1")
			{
				if (TransState == 2)
				{
					if (MessageBox.Show("正在上传文件，是否取消上传？", "提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question) != DialogResult.Yes)
					{
						return ;
					}
					this.netDocEngine.CancelTransFile( this.XTransFileName);
					XTransFileName = "-1";
					TransState = 0;
					this.DialogResult = DialogResult.Cancel;
					Close();
				}
				else 
				{
					this.netDocEngine.CancelTransFile( this.XTransFileName);
					XTransFileName = "-1";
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

		private void btnSend_Click(object sender, System.EventArgs e)
		{
			Act_TransFile();
		}

		/// <summary>
		/// The picker opens only when no file was preset through SetXTransFileName.
		/// </summary>
		private void frmTransFile_Load(object sender, System.EventArgs e)
		{
			if (XTransFileName == "-1")
			{
				Act_SelectFile();
			}
		}

		private void WaitTransTimer_Tick(object sender, System.EventArgs e)
		{
			int fState = 1;
			if (fState == 1)
			{
				// The timer is disabled before the loop starts, so it fires only once for each
				// transfer.
				WaitTransTimer.Enabled = false;
				lblNote.Text = "开始上传文件...";
				lblNote.Refresh();
				// 在界面线程中传输：Mono 的窗体不能在其它线程中隐藏、关闭
				DoTrans();
			}
			else if (fState == -2)
			{
				WaitTransTimer.Enabled = false;
				lblNote.Text = "";
				MessageBox.Show("文件上传被取消。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				Close();
			}
			
		}

		/// <summary>
		/// Prompts only when a handle exists, the upload is unfinished and blocks are being sent.
		/// Declining keeps the form open; confirming cancels the engine transfer.
		/// </summary>
		private void frmTransFile_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (XTransFileName != "-1"& !IsTransFinished)
			{
				if (TransState == 2)
				{
					if (MessageBox.Show("正在上传文件，是否取消上传？", "提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question) != DialogResult.Yes)
					{
						e.Cancel = true;
					}
					else 
					{
						this.netDocEngine.CancelTransFile( this.XTransFileName);
						XTransFileName = "-1";
						this.DialogResult = DialogResult.Cancel;
						TransState = 0;
					}
				}
			}
		}

		/// <summary>
		/// Cancels whatever handle remains, which is usually "-1" after the normal paths, and
		/// ignores any errors.
		/// </summary>
		private void frmTransFile_Closed(object sender, System.EventArgs e)
		{
			try
			{
				this.netDocEngine.CancelTransFile( this.XTransFileName);
			}
			catch
			{
			}
		}
	}
}
