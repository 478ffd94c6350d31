/*
 * Shows a progress dialog that imports an array of words into a dictionary, either a local engine
 * or a server-side database. Load starts a 500 ms timer whose first tick stops itself and runs the
 * import on the UI thread. Each record pumps messages with DoEvents so that Cancel or closing the
 * window can clear CanImport. Every exit path closes the form, and the Closed handler then raises
 * one of ErrorHandle, ImportFinished or ImportCanceled, depending on HasError and Finished.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace WelraNor.DictManager
{
	/// <summary>
	/// frmBatchImportProgress 的摘要说明。
	/// </summary>
	public class frmBatchImportProgress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.ProgressBar pbarMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.Label lblWholeCount;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Defaults to empty, so if SetWords is never called the import closes at once and reports
		/// a cancel.
		/// </summary>
		public model.Word[] Words=new model.Word[0];
		public model.Database DB=null;
		/// <summary>
		/// 导入到的库文件（导出到库文件时给出）；为 null 时按 DB 的名称在本地库中查找
		/// </summary>
		public DictEngine.DictEngine Engine=null;
		private System.Windows.Forms.Label lblDoWithRecord;
		public int SourceLan=0;
		public int TargetLan=0;
		/// <summary>
		/// Only positive values overwrite each word's Domain; the default of -1 keeps whatever
		/// domain the words already carry.
		/// </summary>
		public int Domain=-1;
		/// <summary>
		/// CanImport is cleared by Cancel or Closing to stop the loop; Finished is true only when
		/// every record was processed; HasError selects the error event.
		/// </summary>
		private bool CanImport=true;
		private bool Finished=false;
		private bool HasError=false;
		private System.Windows.Forms.Timer timer1;
		private Thread ImportThread=null;
		private System.Windows.Forms.Timer timer2;
		private int CheckTimes=0;
		private int FinishNum=0;
		public delegate void ImportHandle(object sender,EventArgs e);
		public event ImportHandle ImportFinished=null;
		public event ImportHandle ImportCanceled=null;
		public event ImportHandle ErrorHandle=null;

		public frmBatchImportProgress()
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
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblDoWithRecord = new System.Windows.Forms.Label();
			this.lblWholeCount = new System.Windows.Forms.Label();
			this.lblProgress = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pbarMain = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlMain.Controls.Add(this.lblDoWithRecord);
			this.pnlMain.Controls.Add(this.lblWholeCount);
			this.pnlMain.Controls.Add(this.lblProgress);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.pbarMain);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(448, 93);
			this.pnlMain.TabIndex = 0;
			// 
			// lblDoWithRecord
			// 
			this.lblDoWithRecord.AutoSize = true;
			this.lblDoWithRecord.Location = new System.Drawing.Point(160, 57);
			this.lblDoWithRecord.Name = "lblDoWithRecord";
			this.lblDoWithRecord.Size = new System.Drawing.Size(72, 17);
			this.lblDoWithRecord.TabIndex = 4;
			this.lblDoWithRecord.Text = "正处理第0条";
			this.lblDoWithRecord.Visible = false;
			// 
			// lblWholeCount
			// 
			this.lblWholeCount.AutoSize = true;
			this.lblWholeCount.Location = new System.Drawing.Point(27, 57);
			this.lblWholeCount.Name = "lblWholeCount";
			this.lblWholeCount.Size = new System.Drawing.Size(72, 17);
			this.lblWholeCount.TabIndex = 3;
			this.lblWholeCount.Text = "共有记录0条";
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new System.Drawing.Point(10, 25);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(46, 23);
			this.lblProgress.TabIndex = 2;
			this.lblProgress.Text = "进度";
			this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(352, 53);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// pbarMain
			// 
			this.pbarMain.Location = new System.Drawing.Point(64, 27);
			this.pbarMain.Name = "pbarMain";
			this.pbarMain.Size = new System.Drawing.Size(352, 16);
			this.pbarMain.Step = 1;
			this.pbarMain.TabIndex = 0;
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Interval = 10000;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// frmBatchImportProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(448, 93);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportProgress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "正在处理,请等待...";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBatchImportProgress_Closing);
			this.Load += new System.EventHandler(this.frmBatchImportProgress_Load);
			this.Closed += new System.EventHandler(this.frmBatchImportProgress_Closed);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void SetWords(model.Word[] words)
		{
			// A null array is ignored and the previous words stay. The bar maximum equals the
			// count, so the value i+1 reaches it on the last record.
			if(words!=null)
			{
				Words=words;
				lblWholeCount.Text="共有记录"+words.Length.ToString()+"条";
				pbarMain.Maximum=words.Length;
			}
		}

		public void SetDB(model.Database db)
		{
			DB=db;
		}

		void DoImport()
		{
			timer1.Enabled=false;
			model.Word[] ws=Words;
			DictEngine.DictEngine dictEngine=null;
			if(!Global.IsDBmanagerNetVer)
			{
				dictEngine=this.Engine!=null ? this.Engine : this.GetEngine(DB.name);
				if(dictEngine==null)
				{
					HasError=true;
					// With HasError set, the Closed handler raises ErrorHandle.
					Close();
					return;
				}
			}
			if(ws.Length<1)
			{
				// An empty list leaves both Finished and HasError false, so the caller receives
				// ImportCanceled.
				Close();
				return;
			}

			CanImport=true;
			Finished=false;
			HasError=false;
			lblDoWithRecord.Visible=true;
			try
			{
				if(!Global.IsDBmanagerNetVer)
				{
					if(Global.IsFreeVer)
					{
						int ori_count=dictEngine.GetWordsCountByCondition("1=1");
						int new_count=Words.Length;
						// Trips when the total reaches the cap, not only when it passes it: 1990
						// existing plus 10 new gives 2000 and is refused. The caller then gets
						// ImportCanceled.
						if(ori_count+new_count>=2000)
						{
							CanImport=false;
							MessageBox.Show("抱歉，库容量将超过最大限制，不能完成导入。\r\n请删除部分词条或购买软件授权解除限制。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
							Close();
							return;
						}
					}
				}
				model.Word w=null;
				Refresh();
				for(int i=0;i<ws.Length;i++)
				{
					FinishNum=i+1;
					this.SetUI(i+1);
					// Lets a Cancel click run during the loop; the loop stops at the next check of
					// CanImport.
					System.Windows.Forms.Application.DoEvents();
					if(!CanImport)
					{
						break;
					}
					w=ws[i];
					w.SourceLanguage=SourceLan;
					w.TargetLanguage=TargetLan;
					if(Domain>0)
					{
						w.Domain=Domain;
					}
					w.UserId=Global.UserId;
					if(!Global.IsDBmanagerNetVer)
					{
						dictEngine.AddWord(w);
					}
					else
					{
						this.AddNetWord(w,DB.name);
					}
				}
				Refresh();
				// A cancel in mid-loop reports ImportCanceled even though the earlier words were
				// already added.
				Finished=CanImport;
			}
			catch
			{
				// An exception raised after a cancel counts as a cancel, not as an error.
				if(CanImport)
				{
					HasError=true;
				}
			}
			finally
			{
				Close();
			}
		}

		/// <summary>
		/// 导入到的本地库（词典）
		/// </summary>
		protected virtual DictEngine.DictEngine GetEngine(string name)
		{
			return GlobalEngines.dictEngines.GetEngineByName(name);
		}

		/// <summary>
		/// 把一个词条写入服务器上的库（词典）
		/// </summary>
		protected virtual void AddNetWord(model.Word w,string dbName)
		{
			GlobalNetEngines.netDictEngine.AddWord(w,dbName);
		}

		delegate void SetUIState(int doWithRecordNum);
		private void SetUI(int doWithRecordNum)
		{
			pbarMain.Value=doWithRecordNum;
			lblDoWithRecord.Text="正在处理第"+doWithRecordNum.ToString()+"条";
			lblDoWithRecord.Refresh();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			CanImport=false;
			Close();
		}

		private void frmBatchImportProgress_Load(object sender, System.EventArgs e)
		{
			timer2.Enabled=true;
			timer1.Enabled=true;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Disabled first so that messages pumped by DoEvents during the import cannot fire
			// this tick again and start a second import.
			timer1.Enabled=false;
			try
			{
				DoImport();
			}
			catch
			{
				HasError=true;
				Close();
			}
		}

		private void frmBatchImportProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Also stops the loop when the user closes the window from the title bar rather than
			// with Cancel.
			CanImport=false;
			if(ImportThread!=null)
			{
				ImportThread.Abort();
			}
		}

		private void frmBatchImportProgress_Closed(object sender, System.EventArgs e)
		{
			if(HasError)
			{
				if(ErrorHandle!=null)
				{
					ErrorHandle(this,new EventArgs());
				}
			}
			else
			{
				if(Finished)
				{
					if(ImportFinished!=null)
					{
						ImportFinished(this,new EventArgs());
					}
				}
				else
				{
					if(ImportCanceled!=null)
					{
						ImportCanceled(this,new EventArgs());
					}
				}
			}
		}

		private void timer2_Tick(object sender, System.EventArgs e)
		{
		}

	}
}
