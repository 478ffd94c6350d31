/*
 * Uploads a local file into another user's file cabinet on the server and records it there as a
 * document. The user picks a file in Act_SelectFile, may rename it and add a remark, and chooses a
 * recipient from the combo box. Act_TransFile then checks these inputs, refuses a name already
 * used in the recipient's cabinet position, and asks the engine for a transfer handle. Enabling
 * the one-second WaitTransTimer passes control to its Tick handler, which runs DoTransFile on the
 * UI thread to send the file in blocks, finish the transfer, replace any same-named record and
 * raise TransFinished. TransState and XTransFileName are shared between the upload and the cancel,
 * closing and closed handlers, which use them to decide whether to ask the user and whether to
 * cancel the server handle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Threading;


using System.Windows.Forms.Design;

namespace DocumentBusiness
{
	/// <summary>
	/// 将文件传递到他人文件柜。
	/// </summary>
	public class frmFileBoxAddFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Read only as toUser of the transfer descriptor in Act_TransFile; it is set through
		/// SetXUserName, not from the recipient combo box.
		/// </summary>
		public string XUserName = "";
        /// <summary>
        /// Starts as "-1", the value the cancel and close handlers read as having no handle;
        /// Act_SelectFile and SetXTransFileName first store a local path here.
        /// </summary>
        public string XTransFileName = "-1";

        public string PureTransFileName = "";//不包含路径信息的纯文件名。

		private int _fileType = 1;//文件类型-对应于分类

		//传递的文件大小
		public int TransFileSize=0;
		//文件是否已传递完成
		public bool IsTransFinished=false;
		//文件是否正在进行传输 0-已经停止，1-等待传输 2-正在传输
		private int TransState=0;
		//传递工作线程
		private Thread TransThread=null;

		private System.ComponentModel.IContainer components=null;

		/// <summary>
		/// Engine instance taken from the global holder when the form is built; every server call
		/// in this form goes through it.
		/// </summary>
		NetDocumentEngine.NetDocumentEngine netDocEngine=WelraNor.GlobalNetEngines.netDocEngine;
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
		private System.Windows.Forms.GroupBox groupBox2;

        /// <summary>
        /// Copied into projectId of the new document record, and stays -1 unless the caller sets
        /// it.
        /// </summary>
        public int ProjectId=-1;
        /// <summary>
        /// Overwritten in Act_TransFile with the name of the recipient chosen in the combo box,
        /// then used in FilePosition and in the record's userName.
        /// </summary>
        public string UserName = "";
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
		/// <summary>
		/// Built in Act_TransFile and reused by DoTransFile for the duplicate delete and the
		/// record, so both use the same position.
		/// </summary>
		public string FilePosition="";
        private System.Windows.Forms.Panel pnlUser;
        private System.Windows.Forms.ComboBox cbxUser;
        private System.Windows.Forms.Button btnSelFile;
        private System.Windows.Forms.TextBox edtRemark;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.TextBox edtReFileName;

        /// <summary>
        /// Setting the property goes through SetFileType, so the dialog filter is set again on each
        /// assignment.
        /// </summary>
        public int FileType//文件类型
        {
            set
            {
                SetFileType(value);
            }
            get
            {
                return _fileType;
            }
        }
        
		/// <summary>
		/// Signature of TransFinished, which is raised only after an upload is finished on the
		/// server and its record is added.
		/// </summary>
		public delegate void TransHandle(object sender,TransEventArgs e);
		public class TransEventArgs:EventArgs 
		{
			private string _transFileName;
			
			/// <summary>
			/// When raised from DoTransFile it carries the text of edtFileName, which is the local
			/// path and not the server handle.
			/// </summary>
			public TransEventArgs(string transFileName)
			{
				_transFileName=transFileName;
			}
			public string TransFileName{get{return _transFileName;}}
		}
		//发生传递完毕事件
		public event TransHandle TransFinished;

        public void SetXUserName(string xUserName)
        {
            XUserName = xUserName;
        }
		/// <summary>
		/// Lets a caller preset the file to send. On success the path goes into the text box and
		/// the size into the group caption.
		/// </summary>
		public void SetXTransFileName(string xTransFileName)
		{
			// A missing file resets the handle to "-1" and leaves the text box and caption
			// unchanged.
			if(!System.IO.File.Exists(xTransFileName))
			{
				XTransFileName="-1";
				return;
			}
			XTransFileName=xTransFileName;
			edtFileName.Text=XTransFileName;
			// The size is parsed into an int, so a size beyond the int range makes int.Parse throw
			// here.
			int theFileSize = int.Parse(WelraNor.Share.GetFileSize(XTransFileName).ToString());
			string tempStr = WelraNor.Share.GetFileSizeWithString(theFileSize);
			gbxTransFile.Text=string.Format("传递文件({0})",tempStr);
        }

		/// <summary>
		/// Stores the type. The filter set here is the same for every value, and any exception from
		/// setting it is ignored.
		/// </summary>
		public void SetFileType(int fileType)
		{
			_fileType=fileType;
			try
			{
                dlgSelectFile.Filter = "全部文件(*.*)|*.*";
			}
			catch
			{}		
		}

		public frmFileBoxAddFile()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Business Code
		//磁盘文件选择
		private void Act_SelectFile()
		{
			// If the dialog is cancelled the method returns without touching any field, so an
			// earlier selection stays in place.
			string fileName="";
            string pureFileName = "";//单纯的文件名称
			if(dlgSelectFile.ShowDialog()==DialogResult.OK)
			{
				fileName=dlgSelectFile.FileName;
                pureFileName = WelraNor.Share.GetPureNameFromFileName(fileName);
			}
			else
			{
				return;
			}
			if(fileName.Length>0)
			{
				// The size is read as a long so files over 1 GiB are refused before the cast to
				// int below; Act_TransFile checks the same limit again.
				long fileLen=long.Parse(WelraNor.Share.GetFileSize(fileName).ToString());
				if(fileLen>1073741824)
				{
                    MessageBox.Show("文件过大，不能进行传输。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				edtFileName.Text=fileName;
				XTransFileName=fileName;

                // The rename box is prefilled with the bare name. Its text, not the local name,
                // becomes the document name and the key for the duplicate check.
                edtReFileName.Text = pureFileName;

                int fileS = (int)fileLen;
				string fileSize = WelraNor.Share.GetFileSizeWithString(fileS);
                lblSize.Text = string.Format("文件大小:{0}", fileSize);

                edtRemark.Focus();
                edtRemark.Select(edtFileName.Text.Length, 0);
			}
		}
		//文件传递
		private void Act_TransFile()
		{
			// Each check below returns early with a message, before any handle is requested, so
			// the user can correct the input and press start again.
			TransState=0;
			// The path comes from the read-only text box, which is filled by Act_SelectFile or
			// SetXTransFileName.
			string fileName=edtFileName.Text.Trim();
			if(fileName.Length<1)
			{
                MessageBox.Show("必须选择一个文件才能传递！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			if(!System.IO.File.Exists(fileName))
			{
                MessageBox.Show("要传递的文件不存在！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

            if (edtReFileName.Text.Trim().Length < 1)
            {
                MessageBox.Show("文件名不能为空，请输入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
			int fileSize1 = int.Parse(WelraNor.Share.GetFileSize(fileName).ToString());
			string fileSize=WelraNor.Share.GetFileSizeWithString(fileSize1);
            lblSize.Text = string.Format("文件大小:{0}",fileSize);
			// Empty files are refused, since the upload loop needs at least one block to send.
			if(fileSize1<1)
			{
                MessageBox.Show("不能传递空文件！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// 1073741824 bytes is 1 GiB. Sizes up to this fit in the int used for offsets, the
			// progress bar maximum and docSize.
			if(fileSize1>1073741824)
			{
                MessageBox.Show("文件过大，不能进行传输。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
            int toUserId = GetSelectId(cbxUser);
            if (toUserId == -1)
            {
                MessageBox.Show("请选择一个用户！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            UserName = WelraNor.Global.GetUserNameById(toUserId);
            // The cabinet position comes from the recipient's user name. It serves as both the
            // duplicate-check key and the docPosition stored with the record.
            FilePosition = string.Format("files\\filebox\\0\\{0}", UserName);
		    //pureFileName 将要放置在文件柜的位置，应检测该文件柜是否有重复名称的文件，如果有，提示，文件不能传递。
			string _mFilePosition=FilePosition;
			// Single quotes are doubled so that a name or user containing an apostrophe stays
			// inside the string literal of the condition.
			string _condition=string.Format("docname='{0}' and docposition='{1}'",edtReFileName.Text.Trim().Replace("'","''"),_mFilePosition.Replace("'","''"));
			// Any positive count stops the upload, and this check runs before any data is sent.
			bool _isDup=(netDocEngine.GetDocumentCountByCondition(_condition)>0);
			if(_isDup)
			{
                MessageBox.Show("该用户文件柜中存在一个相同名称的文件，请更改文件名！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
            }
            // PureTransFileName gets the local file's bare name, while the server record uses the
            // rename box text.
            string pureFileName = WelraNor.Share.GetFileNameFromWholeName(fileName);
            PureTransFileName = pureFileName;
			//为传送对象设置传送路径及文件属性
			model.TransFile tempTransFile=new model.TransFile();
			tempTransFile.fromUser=WelraNor.Global.UserName;
			tempTransFile.toUser=XUserName;
			tempTransFile.name=edtReFileName.Text.Trim();
			tempTransFile.len=fileSize1;
			tempTransFile.exString=FilePosition;
			// From here on, XTransFileName holds the server handle instead of the local path. "-1"
			// means no handle, and the cancel and close handlers test for it.
			XTransFileName=netDocEngine.InitTransFile(tempTransFile);
			if(XTransFileName=="-1")
			{
                MessageBox.Show("初始化传递文件时发生错误，传递不能进行。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
			}
            // Set only once a handle exists; DoTrans passes it to DoTransFile as the total the
            // server must reach.
            TransFileSize=fileSize1;
			//启动等待计时器，由计时器开始传送文件
			WaitTransTimer.Enabled=true;
            // State 1 marks a handle waiting for the timer. The cancel button treats it like any
            // state other than 2 and cancels without asking.
            TransState = 1;
            RefreshTransState();
		}

		//传递状态显示
		private void RefreshTransState()
		{
		}
		//执行文件传递动作
		private void DoTrans()
		{
			// The path is read again from the text box, so the box must still hold the file that
			// was sized in Act_TransFile.
			DoTransFile(edtFileName.Text.Trim(),TransFileSize);
		}
		//文件传递操作
		private void DoTransFile(string fileName,int fileSize)
		{
			// State 2 makes the cancel and closing handlers ask before cancelling; the finally
			// block sets it back to 0.
			TransState=2;
			RefreshTransState();
			  
			//读出一个BLOCK，将所有数据传送给服务器
			//服务器端根据传递文件的句柄，将传送的文件按块写入到该文件对应的流中
			int blockSize=WelraNor.Global.TransFileBlockSize;
			
			lblNote.Text="正在传递文件...请稍候";
			lblNote.Refresh();
			
			FileStream fsForRead=null;
			string info="";
			try
			{
				// Start stays disabled for the whole upload and is enabled again in finally,
				// whatever the outcome.
				btnStart.Enabled=false;
				fsForRead=new FileStream(fileName,FileMode.Open,FileAccess.Read);
				// TransFileBlockSize is counted in kilobytes, so a setting of 64 gives a
				// 65536-byte buffer and at most that many bytes per call.
				int theBlockSize=blockSize*1024;
				byte[] bytesForTrans=new byte[theBlockSize];
				// hadReadSize never changes, so every read asks for a full buffer and only the
				// last read returns fewer bytes.
				int hadReadSize=theBlockSize;
				int readCount=0;
				int readBeginPos=0;
				int returnState=0;
				pbarTransFile.Minimum=0;
				// The maximum is the byte count, so the byte totals returned by the server can go
				// straight into Value.
				pbarTransFile.Maximum=fileSize;
				bool isEndOfFile=false;
				do
				{
					Thread.Sleep(1);//为该线程设置一个渲染时间
					fsForRead.Seek(readBeginPos,System.IO.SeekOrigin.Begin);//设置读取起点
					//从文件流中读取一块数据
					readCount=fsForRead.Read(bytesForTrans,0,hadReadSize);
					// This branch sends nothing, and readCount 0 then ends the loop through
					// isEndOfFile.
					if(readCount==0 && readBeginPos<fileSize)
					{
						//读取的字节数怎么会为0呢？
					}
					else
					{
						//开始传递文件
						returnState=netDocEngine.TransFile(XTransFileName,readBeginPos,readCount,bytesForTrans);
						//传递文件结束后，将返回当前文件已传递的字节数
						if(returnState==-2)
						{
							// -2 is handled as a cancel and any other value below 1 as a server
							// error. Both set info, so the finally block cancels the handle.
							info="文件传递被取消。";
							break;
						}
						if(returnState<1)
						{
							//服务器端存储异常(磁盘已满等)。
							info="传递过程中发生错误，传递将被终止。";
							break;
						}
						//传递状态
						if(returnState>0)
						{
							// Value must stay between Minimum and Maximum. A returned total above
							// fileSize makes the setter throw, and the catch below handles it.
							pbarTransFile.Value=returnState;
							pbarTransFile.Refresh();
						}
						// The server returns the total number of bytes it now holds for this
						// handle, and the next read starts at that offset rather than after the
						// local read. With a block size of 64, a 150000-byte file goes up in reads
						// at 0, 65536 and 131072, the last of 18928 bytes. The loop stops when the
						// returned total reaches 150000.
						readBeginPos=returnState;
						if(returnState==fileSize)
						{
							break;//文件已经传递完毕。
						}
					}
					// The loop goes on only while the last read returned bytes and the server
					// total is still below the file size. A zero-byte read ends it with info still
					// empty.
					isEndOfFile=(readCount>0) && (readBeginPos<fileSize);
				}
				while(isEndOfFile);
			}
			catch(System.Exception ee)
			{
				info=ee.Message;
				// The exception text is overwritten, so the user only ever sees the fixed message.
				info="传递过程中发生意外错误，传递将被终止。";
			}
			finally
			{
				// Runs after success, cancel, error or exception alike, so the state, label,
				// stream and start button are reset on every path.
				TransState=0;
				RefreshTransState();

				lblNote.Text="";

				if(fsForRead!=null)
				{
					fsForRead.Flush();
					fsForRead.Close();
				}
				this.TopMost=false;
				// An empty info means no cancel, error or exception came from the loop. Only then
				// is the server told to finish, and the record is added.
				if(info.Length<1)
				{
					// Stays false unless FinalTransFile returns a positive value and AddDocument
					// succeeds. Only then is the result shown and TransFinished raised.
					bool transSuccess=false;
					try
					{
						//通知服务器端传送已结束。
						int finalRe=netDocEngine.FinalTransFile(XTransFileName); 
                        // A result of 0 or less shows the write error and adds no record.
                        if (finalRe > 0)
                        {
                            // The record takes its name and remark from the form, its size from
                            // the uploaded byte count, and its owner and position from
                            // Act_TransFile.
                            model.Document transDoc = new model.Document();
                            transDoc.docName = edtReFileName.Text.Trim();
                            transDoc.docSize = fileSize;
                            transDoc.projectId = ProjectId;
                            transDoc.userName = UserName;
                            transDoc.docAddUser = WelraNor.Global.UserName;
                            transDoc.docPosition = FilePosition;
                            transDoc.remark = edtRemark.Text.Trim();

                            //自动删除重名待传送及传送文件记录
                            string condition = string.Format("docname='{0}' and docposition='{1}'", transDoc.docName.Replace("'", "''"), transDoc.docPosition.Replace("'", "''"));
                            // Any older records with the same name and position are deleted before
                            // the new one is added, so this position holds one record per name.
                            // The condition matches the duplicate check in Act_TransFile.
                            netDocEngine.DeleteDocumentByCondition(condition);
                            //增加传递文件的资源记录信息
                            if (netDocEngine.AddDocument(transDoc))
                            {
                                transSuccess = true;
                            }
                            else
                            {
                                MessageBox.Show("传递文件失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            MessageBox.Show("写入文件时发生错误，传递失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
					}
					catch
					{
                        // An exception from finishing, deleting or adding cancels the handle, and
                        // errors from that cancel are ignored.
                        MessageBox.Show("传递过程中发生意外错误，传递将被终止。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
						try
						{
							netDocEngine.CancelTransFile(XTransFileName);
						}
						catch{}
					}
					if(transSuccess)
					{
						//显示传递结果
						string _transData=WelraNor.Share.Get2String(XTransFileName,'|');
						string _tempString=string.Format("文件“{0}”传递完毕！",_transData);
                        MessageBox.Show(_tempString, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
						// Setting this before raising the event stops frmTransFile_Closing from
						// asking when the form is closed afterwards.
						IsTransFinished=true;
						if(TransFinished!=null)
						{
							TransFinished(this,new TransEventArgs(edtFileName.Text));
						}
					}
				}
				else
				{
					// On any failure the partly uploaded data is dropped on the server through the
					// handle. Errors from that call are ignored so the message still shows.
					IsTransFinished=false;
					//如果文件没有传递完毕，必须删除上传的文件。
					try
					{
						netDocEngine.CancelTransFile(XTransFileName);
					}
					catch{}
                    MessageBox.Show(info, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				// The bar is reset only after the message boxes, so it still shows the final total
				// while a message is open.
				pbarTransFile.Value=0;
				btnStart.Enabled=true;
			}
		}
		//取消文件传递					
		private void Act_CancelTransFile()
		{
		}
		#endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pnlUser = new System.Windows.Forms.Panel();
            this.cbxUser = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.edtRemark = new System.Windows.Forms.TextBox();
            this.gbxTransFile = new System.Windows.Forms.GroupBox();
            this.edtReFileName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSelFile = new System.Windows.Forms.Button();
            this.lblSize = new System.Windows.Forms.Label();
            this.edtFileName = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.lblNote = new System.Windows.Forms.Label();
            this.pbarTransFile = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dlgSelectFile = new System.Windows.Forms.OpenFileDialog();
            this.WaitTransTimer = new System.Windows.Forms.Timer(this.components);
            this.pnlMain.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.pnlUser.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            this.pnlMain.Size = new System.Drawing.Size(538, 376);
            this.pnlMain.TabIndex = 1;
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.groupBox3);
            this.pnlBody.Controls.Add(this.groupBox2);
            this.pnlBody.Controls.Add(this.gbxTransFile);
            this.pnlBody.Controls.Add(this.groupBox1);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBody.Location = new System.Drawing.Point(0, 0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(538, 376);
            this.pnlBody.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pnlUser);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(15, 218);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(506, 56);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "选择用户";
            // 
            // pnlUser
            // 
            this.pnlUser.Controls.Add(this.cbxUser);
            this.pnlUser.Location = new System.Drawing.Point(11, 19);
            this.pnlUser.Name = "pnlUser";
            this.pnlUser.Size = new System.Drawing.Size(264, 30);
            this.pnlUser.TabIndex = 27;
            // 
            // cbxUser
            // 
            this.cbxUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxUser.Location = new System.Drawing.Point(8, 5);
            this.cbxUser.Name = "cbxUser";
            this.cbxUser.Size = new System.Drawing.Size(248, 20);
            this.cbxUser.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(283, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "（文件将传递到该用户文件柜）";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.edtRemark);
            this.groupBox2.Location = new System.Drawing.Point(14, 112);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(506, 96);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "附加说明(可选，可填写文件说明或要求对方收到后的进一步处理等，500字以内)";
            // 
            // edtRemark
            // 
            this.edtRemark.AllowDrop = true;
            this.edtRemark.BackColor = System.Drawing.Color.White;
            this.edtRemark.Location = new System.Drawing.Point(19, 27);
            this.edtRemark.MaxLength = 500;
            this.edtRemark.Multiline = true;
            this.edtRemark.Name = "edtRemark";
            this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtRemark.Size = new System.Drawing.Size(461, 51);
            this.edtRemark.TabIndex = 0;
            // 
            // gbxTransFile
            // 
            this.gbxTransFile.Controls.Add(this.edtReFileName);
            this.gbxTransFile.Controls.Add(this.label3);
            this.gbxTransFile.Controls.Add(this.label2);
            this.gbxTransFile.Controls.Add(this.btnSelFile);
            this.gbxTransFile.Controls.Add(this.lblSize);
            this.gbxTransFile.Controls.Add(this.edtFileName);
            this.gbxTransFile.Location = new System.Drawing.Point(14, 15);
            this.gbxTransFile.Name = "gbxTransFile";
            this.gbxTransFile.Size = new System.Drawing.Size(506, 81);
            this.gbxTransFile.TabIndex = 0;
            this.gbxTransFile.TabStop = false;
            this.gbxTransFile.Text = "文件信息";
            // 
            // edtReFileName
            // 
            this.edtReFileName.BackColor = System.Drawing.Color.White;
            this.edtReFileName.Location = new System.Drawing.Point(64, 48);
            this.edtReFileName.MaxLength = 255;
            this.edtReFileName.Name = "edtReFileName";
            this.edtReFileName.Size = new System.Drawing.Size(224, 21);
            this.edtReFileName.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "重命名 ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "文　件 ";
            // 
            // btnSelFile
            // 
            this.btnSelFile.Location = new System.Drawing.Point(424, 20);
            this.btnSelFile.Name = "btnSelFile";
            this.btnSelFile.Size = new System.Drawing.Size(67, 23);
            this.btnSelFile.TabIndex = 4;
            this.btnSelFile.Text = "选择";
            this.btnSelFile.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(304, 53);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size(65, 12);
            this.lblSize.TabIndex = 1;
            this.lblSize.Text = "文件大小: ";
            // 
            // edtFileName
            // 
            this.edtFileName.BackColor = System.Drawing.Color.White;
            this.edtFileName.Location = new System.Drawing.Point(64, 21);
            this.edtFileName.Name = "edtFileName";
            this.edtFileName.ReadOnly = true;
            this.edtFileName.Size = new System.Drawing.Size(344, 21);
            this.edtFileName.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.btnStart);
            this.groupBox1.Controls.Add(this.lblNote);
            this.groupBox1.Controls.Add(this.pbarTransFile);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Location = new System.Drawing.Point(17, 296);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(503, 68);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(328, 35);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(67, 23);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "开始";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.BackColor = System.Drawing.Color.Transparent;
            this.lblNote.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblNote.Location = new System.Drawing.Point(15, 19);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(137, 12);
            this.lblNote.TabIndex = 5;
            this.lblNote.Text = "准备好后可点击开始传送";
            // 
            // pbarTransFile
            // 
            this.pbarTransFile.Location = new System.Drawing.Point(19, 39);
            this.pbarTransFile.Name = "pbarTransFile";
            this.pbarTransFile.Size = new System.Drawing.Size(292, 14);
            this.pbarTransFile.Step = 1;
            this.pbarTransFile.TabIndex = 4;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(419, 34);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "关闭";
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
            // frmFileBoxAddFile
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(538, 376);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmFileBoxAddFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "将文件传递到他人文件柜";
            this.Load += new System.EventHandler(this.frmTransFile_Load);
            this.Closed += new System.EventHandler(this.frmTransFile_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTransFile_Closing);
            this.pnlMain.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.pnlUser.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbxTransFile.ResumeLayout(false);
            this.gbxTransFile.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#region Events
		private void btnSelect_Click(object sender, System.EventArgs e)
		{
			Act_SelectFile();
		}
		//取消传送必须判断是否已经开始传送.
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			//如果文件正在传送，则先要询问是否退出传送，
			//如果确定退出，则先取消文件传送，然后关闭窗口
			if(XTransFileName!="-1")
			{
				// Only state 2 asks first. Answering Yes cancels the handle, clears it to "-1" and
				// closes with DialogResult.Cancel.
				if(TransState==2)
				{
                    if (MessageBox.Show("正在传递文件，是否取消传递？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						return;
					}
					netDocEngine.CancelTransFile(XTransFileName);
					// Clearing to "-1" before Close keeps frmTransFile_Closing from asking a
					// second time.
					XTransFileName="-1";
					TransState=0;

					this.DialogResult=DialogResult.Cancel;
					Close();
				}
				else
				{
					// A handle exists but no upload is running, so the server-side handle is
					// cancelled without asking.
					netDocEngine.CancelTransFile(XTransFileName);
					XTransFileName="-1";
					Close();
				}
			}
			else
			{
				// No handle exists, so the form just closes with DialogResult.Cancel.
				TransState=0;
				this.DialogResult=DialogResult.Cancel;
				Close();
			}
		}
        //开始传递
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			Act_TransFile();
		}
		//窗体加载
		private void frmTransFile_Load(object sender, System.EventArgs e)
		{
            // The combo gets the placeholder and the users, then the placeholder with id -1 is
            // selected so no recipient is preset.
            LoadUserToCombox();
            SelectItemById(cbxUser, -1);
		}
		//开始传递
		private void WaitTransTimer_Tick(object sender, System.EventArgs e)
		{
			int doTransFlag=1;
			if(doTransFlag==1)
			{
				// The timer is disabled before DoTrans, so it fires only once for each started
				// transfer.
				WaitTransTimer.Enabled=false;
				lblNote.Text="开始传递文件...";
				lblNote.Refresh();
				//启动文件传递线程
				// 在界面线程中传输：Mono 的窗体不能在其它线程中隐藏、关闭
				DoTrans();
			}
			else if(doTransFlag==-2)
			{
				WaitTransTimer.Enabled=false;
				lblNote.Text="";
                MessageBox.Show("文件传递被取消。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
		}
		//窗口关闭前，如正在传递则询问是否取消传递
		private void frmTransFile_Closing(object sender, CancelEventArgs e)
		{
			// The form asks before closing only while an unfinished upload is running. Answering
			// No keeps the form open.
			if(XTransFileName!="-1" && !IsTransFinished)
			{
				// In states 0 and 1 the close goes ahead without asking, and the Closed handler
				// then cancels the handle.
				if(TransState==2)
				{
                    if (MessageBox.Show("正在传递文件，是否取消传递？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
					{
						e.Cancel=true;
						return;
					}
					else
					{
						netDocEngine.CancelTransFile(XTransFileName);
						XTransFileName="-1";
						this.DialogResult=DialogResult.Cancel;
						TransState=0;
					}
				}
			}
		}
		//窗体关闭必须执行删除服务器端与文件句柄相关的临时文件
		private void frmTransFile_Closed(object sender, System.EventArgs e)
		{
			try
			{
				// The handle is cancelled on every close, whatever value XTransFileName holds, and
				// any exception is ignored.
				netDocEngine.CancelTransFile(XTransFileName);
			}
			catch{}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			Act_SelectFile();
		}

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			Act_TransFile();
		}
        

        //加载用户列表
        private void LoadUserToCombox()
        {
            // DisplayMember names the property shown for each model.User item.
            cbxUser.DisplayMember = "TrueName";
            cbxUser.Items.Clear();
            // The placeholder item has id -1, so GetSelectId returns -1 while it is selected and
            // Act_TransFile refuses to send.
            model.User item = new model.User();
            item.id = -1;
            item.name = "-1";
            item.trueName = "----选择用户----";
            cbxUser.Items.Add(item);

            // The user list is loaded from the server only when the cached array is empty.
            if (WelraNor.Global.Users.Length < 1) WelraNor.Global.LoadAllUsers(true);
            // The items are the cached User objects themselves, which GetSelectId casts back to
            // read their id.
            cbxUser.Items.AddRange(WelraNor.Global.Users);
        }

        /// <summary>
        /// Scans the items in order and selects the first one whose id matches. With no match the
        /// selection is left unchanged.
        /// </summary>
        public void SelectItemById(ComboBox cbx, int id)
        {
            if (cbx.Items.Count > 0)
            {
                model.User tempItem = null;
                for (int i = 0; i < cbx.Items.Count; i++)
                {
                    try
                    {
                        tempItem = (model.User)cbx.Items[i];
                    }
                    catch { }
                    // A null item ends the search and leaves the selection as it was.
                    if (tempItem == null) return;
                    if (tempItem.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when the list is empty, nothing is selected, or the selected item is not a
        /// model.User, since the failed cast is caught.
        /// </summary>
        public int GetSelectId(ComboBox cbx)
        {
            int selectId = -1;

            if (cbx.Items.Count > 0)
            {
                model.User tempItem = null;
                try
                {
                    tempItem = (model.User)cbx.SelectedItem;
                }
                catch { }
                if (tempItem != null)
                {
                    selectId = tempItem.id;
                }
            }

            return selectId;
        }
		#endregion
	}
}
