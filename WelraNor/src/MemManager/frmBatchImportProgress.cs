/*
 * A modal progress dialog that writes an array of sentence records into a memory store one record
 * at a time on the UI thread. Callers set the records, database, languages, domain and optionally
 * Engine before showing it. Load starts timer1, whose first tick runs DoImport. DoImport stamps
 * each record and sends it either to a local engine or to the network sentence engine keyed by the
 * database name, pumping messages between records so Cancel can stop the loop. Every path ends in
 * Close, and Closed raises at most one of ErrorHandle, ImportFinished or ImportCanceled, chosen by
 * HasError and then Finished.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading; 


using WelraNor;
using ComLib;
using model;
using Global = ComLib.Global;

namespace WelraNor.MemManager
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
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblDoWithRecord;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;

		/// <summary>
		/// 完成导入事件
		/// </summary>
		public event ImportHandle ImportFinished;
		/// <summary>
		/// 取消导入事件
		/// </summary>
		public event ImportHandle ImportCanceled;
		/// <summary>
		/// 出现错误事件
		/// </summary>
		public event ImportHandle ErrorHandle;
		/// <summary>
		/// 导入事件委托
		/// </summary>
		public delegate void ImportHandle(object sender, EventArgs e);

		/// <summary>
		/// Starts as an empty array, so a dialog shown without SetSents closes at once and reports
		/// a cancel, provided the engine lookup succeeds.
		/// </summary>
		public model.Sent [] Sents=new Sent[0];
		private Database DB=null;
		/// <summary>
		/// 导入到的库文件（导出到库文件时给出）；为 null 时按 DB 的名称在本地库中查找
		/// </summary>
		public MemEngine.MemEngine Engine = null;

		public int SourceLan=0;
		public int TargetLan=0;
		/// <summary>
		/// SourceLan and TargetLan overwrite every record's languages. Domain is applied only when
		/// greater than zero, so -1 and 0 keep each record's own domain.
		/// </summary>
		public int Domain=-1;
			
        
		/// <summary>
		/// 是否允许导入
		/// </summary>
		private bool CanImport=true;
		/// <summary>
		/// 是否完成导入
		/// </summary>
		private bool  Finished=false;
		/// <summary>
		/// 是否有错
		/// </summary>
		private bool HasError=false;
		/// <summary>
		/// 处理线程
		/// </summary>
		private Thread ImportThread=null;
		/// <summary>
		/// 检查超时次数
		/// </summary>
		private int CheckTimes=0;
        
		/// <summary>
		/// 记录当前完成的记录数
		/// </summary>
		private int FinishNum=0;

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
			this.lblProgress.AutoSize = true;
			this.lblProgress.Location = new System.Drawing.Point(30, 27);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(29, 17);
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

		/// <summary>
		/// 设置导入的记录集
		/// </summary>
		/// <param name="sents"></param>
		public void SetSents(Sent [] sents)
		{
			// A null argument is ignored and the previous array is kept.
			if(sents !=null)
			{
				Sents =sents;
				lblWholeCount.Text = "共有记录" + sents.Length.ToString() + "条";
				// Maximum equals the record count, so SetUI's value i+1 runs from 1 up to exactly
				// Maximum on the last record.
				pbarMain.Maximum = sents.Length;
			}
		}
		/// <summary>
		/// 设置需要处理的记录库
		/// </summary>
		/// <param name="db"></param>
		public void SetDB(Database db)
		{			
					DB=db;
		}
		/// <summary>
		/// 处理操作
		/// </summary>
		private void DoImport()
		{
			//防止定时器重复触发
			timer1.Enabled = false;

			Sent [] mysents=Sents;
			MemEngine.MemEngine engine = null;
			// In local mode an explicit Engine takes precedence; otherwise it is looked up by
			// DB.name, so DB must be set whenever Engine is null.
			if(!Global.IsDBmanagerNetVer)
			{
				engine = this.Engine != null ? this.Engine : GlobalEngines.memEngines.GetEngineByName(DB.name);
				// A missing engine counts as an error, so Closed raises ErrorHandle.
				if(engine == null) { HasError = true; Close(); return; }
			}

			// An empty array closes with Finished still false, which makes Closed raise
			// ImportCanceled.
			if (mysents.Length<1) { Close(); return; }
			
			CanImport = true;
			
			Finished = false;
			HasError = false;
            
			lblDoWithRecord.Visible = true;

			try
			{
				model.Sent sent=null;
                
				this.Refresh();
				for(int i = 0; i < mysents.Length; i++)
				{
					FinishNum = i + 1;
					SetUI(i+1);
					// Pumping messages lets a Cancel click or window close clear CanImport. That
					// flag is checked before the current record is written, so record i is skipped
					// even though the progress bar already shows it.
					Application.DoEvents();
                    
					if(!CanImport) 
					{
						break;
					}
					sent=mysents[i];
					sent.SourceLanguage=SourceLan;
					sent.TargetLanguage=TargetLan;
					if(Domain>0)
					{
						sent.Domain=Domain;
					}
					sent.UserId=Global.UserId;
					if(!Global.IsDBmanagerNetVer)
					{
                        engine.AddSent(sent);
					}
					else
					{
                        GlobalNetEngines.netSentEngine.AddSent(sent, DB.name);
					}
				}
				this.Refresh();
				// After a cancel, CanImport is false, so Finished stays false and Closed reports a
				// cancel.
				Finished = CanImport;
			}
			catch(Exception)
			{
				// An exception raised after a cancel is treated as part of the cancel, not as an
				// error.
				if(CanImport)
				{
					HasError = true;
				}
			}
			finally
			{
				Close();
			}
		}
		/// <summary>
		/// 处理界面函数
		/// </summary>
		/// <param name="doWithRecordNum"></param>
		private void SetUI(int doWithRecordNum)
		{
			pbarMain.Value = doWithRecordNum;
			lblDoWithRecord.Text = "正在处理第" + doWithRecordNum.ToString() + "条";
			lblDoWithRecord.Refresh();
		}
		/// <summary>
		/// 设置界面委托
		/// </summary>
		/// <param name="doWithRecordNum"></param>
		delegate void SetUIState(int doWithRecordNum);
		        
		/// <summary>
		/// 当点击取消按钮时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Clearing the flag first lets the running DoImport loop see the cancel during its
			// next message pump.
			CanImport = false;
			Close();
		}

		private void frmBatchImportProgress_Load(object sender, System.EventArgs e)
		{
			timer2.Enabled = true;
			// The 500 ms delay lets the form appear before DoImport blocks the UI thread.
			timer1.Enabled = true; 
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// An exception thrown by DoImport is reported as an error and closes the dialog.
				DoImport();
			}
			catch
			{
				HasError = true;
				Close();
			}
		}

		

		/// <summary>
		/// Clearing CanImport here means closing by any route, including the title bar, stops the
		/// import loop at its next check.
		/// </summary>
		private void frmBatchImportProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//防止用户强制关闭窗体
			CanImport = false;			
			
			//结束处理线程
			if(ImportThread != null)
			{
				ImportThread.Abort();
			}
		}

		private void frmBatchImportProgress_Closed(object sender, System.EventArgs e)
		{
			// An error takes priority over completion, and completion over cancel. Events without
			// subscribers are skipped.
			if(HasError)
			{
				if (ErrorHandle != null) 
				{
					ErrorHandle(this, EventArgs.Empty);
				}
                
			}
			else if(Finished)
			{
				if (ImportFinished != null) 
				{
					ImportFinished(this, EventArgs.Empty);
				}
			}
			else
			{
				if (ImportCanceled != null) 
				{
					ImportCanceled(this, EventArgs.Empty);
				}
			}
		}

		private void timer2_Tick(object sender, System.EventArgs e)
		{
		}
	}
}
