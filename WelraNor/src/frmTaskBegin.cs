/*
 * Shows the signed-in user's project tasks in a list and lets them pick one to work on. On load
 * the form hides itself and starts a timer. The timer's first tick calls Act_Init, which sets up
 * the network engines, fills the list with tasks from open projects and then decides whether to
 * show the form. Every list row carries its model.ProState in Tag; Act_OK, the buttons and the
 * context menu all read the selected row's Tag. Act_OK copies the chosen task, its project and its
 * project database into Global before closing with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	public class frmTaskBegin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.GroupBox gbxSelEnv;
		
		private MyXPButton.MyXPButton btnOk;
		private MyXPButton.MyXPButton btnCancel;
		/// <summary>
		/// Each row's Tag holds the model.ProState it was built from. Subitems must be added in the
		/// same order as the eight columns.
		/// </summary>
		private System.Windows.Forms.ListView LV;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colLanInfo;
		private System.Windows.Forms.ColumnHeader colWorkType;
		/// <summary>
		/// When this is checked, Act_OK skips task selection and sets Global.IsTransWithProject to
		/// false.
		/// </summary>
		private System.Windows.Forms.CheckBox chbxNotTransWithProject;
		private System.Windows.Forms.ImageList imglistProject;
		/// <summary>
		/// With a 5 ms interval this fires almost at once after Load; its handler is what runs
		/// Act_Init.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private MyXPButton.MyXPButton btnDown;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmiDetail;
		private System.Windows.Forms.MenuItem pmiDownFile;
		private System.Windows.Forms.MenuItem spmiDetail;
		private System.Windows.Forms.MenuItem pmiTaskReport;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem pmiAddFile;
		private System.Windows.Forms.MenuItem pmiPubFile;

		private System.Windows.Forms.ColumnHeader colDesc;
		private System.Windows.Forms.ColumnHeader colWorkCount;
		private System.Windows.Forms.ColumnHeader colEndDate;
		private MyXPButton.MyXPButton btnTaskInfo;
		private System.Windows.Forms.ColumnHeader colCode;
		private System.Windows.Forms.ColumnHeader colManager;
		private System.ComponentModel.IContainer components;

		public frmTaskBegin()
		{
			InitializeComponent();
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

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// colWorkCount and colManager get width 0, so their subitems are filled but hidden until a
		/// width is set.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskBegin));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.btnTaskInfo = new MyXPButton.MyXPButton();
			this.btnDown = new MyXPButton.MyXPButton();
			this.chbxNotTransWithProject = new System.Windows.Forms.CheckBox();
			this.btnCancel = new MyXPButton.MyXPButton();
			this.btnOk = new MyXPButton.MyXPButton();
			this.gbxSelEnv = new System.Windows.Forms.GroupBox();
			this.LV = new System.Windows.Forms.ListView();
			this.colCode = new System.Windows.Forms.ColumnHeader();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colLanInfo = new System.Windows.Forms.ColumnHeader();
			this.colWorkType = new System.Windows.Forms.ColumnHeader();
			this.colWorkCount = new System.Windows.Forms.ColumnHeader();
			this.colEndDate = new System.Windows.Forms.ColumnHeader();
			this.colDesc = new System.Windows.Forms.ColumnHeader();
			this.colManager = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.pmiDetail = new System.Windows.Forms.MenuItem();
			this.spmiDetail = new System.Windows.Forms.MenuItem();
			this.pmiDownFile = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.pmiTaskReport = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.pmiAddFile = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.pmiPubFile = new System.Windows.Forms.MenuItem();
			this.imglistProject = new System.Windows.Forms.ImageList(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.pnlMain.SuspendLayout();
			this.gbxSelEnv.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
			this.pnlMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.btnTaskInfo,
																				  this.btnDown,
																				  this.chbxNotTransWithProject,
																				  this.btnCancel,
																				  this.btnOk,
																				  this.gbxSelEnv});
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(621, 366);
			this.pnlMain.TabIndex = 0;
			// 
			// btnTaskInfo
			// 
			this.btnTaskInfo.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btnTaskInfo.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.btnTaskInfo.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
			this.btnTaskInfo.Location = new System.Drawing.Point(343, 326);
			this.btnTaskInfo.Name = "btnTaskInfo";
			this.btnTaskInfo.Size = new System.Drawing.Size(72, 25);
			this.btnTaskInfo.TabIndex = 14;
			this.btnTaskInfo.Text = "任务信息";
			this.btnTaskInfo.Click += new System.EventHandler(this.btnTaskInfo_Click);
			// 
			// btnDown
			// 
			this.btnDown.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btnDown.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.btnDown.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
			this.btnDown.Location = new System.Drawing.Point(433, 326);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(72, 25);
			this.btnDown.TabIndex = 13;
			this.btnDown.Text = "下载稿件";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// chbxNotTransWithProject
			// 
			this.chbxNotTransWithProject.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.chbxNotTransWithProject.Location = new System.Drawing.Point(33, 322);
			this.chbxNotTransWithProject.Name = "chbxNotTransWithProject";
			this.chbxNotTransWithProject.Size = new System.Drawing.Size(181, 35);
			this.chbxNotTransWithProject.TabIndex = 12;
			this.chbxNotTransWithProject.Text = "我不针对上述任务进行工作";
			this.chbxNotTransWithProject.CheckedChanged += new System.EventHandler(this.chbxNotTransWithProject_CheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btnCancel.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.btnCancel.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
			this.btnCancel.Location = new System.Drawing.Point(522, 326);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 25);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btnOk.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.btnOk.BtnStyle = MyXPButton.emunType.XPStyle.Standard;
			this.btnOk.Location = new System.Drawing.Point(253, 326);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(72, 25);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "进入";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// gbxSelEnv
			// 
			this.gbxSelEnv.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.LV});
			this.gbxSelEnv.Location = new System.Drawing.Point(17, 13);
			this.gbxSelEnv.Name = "gbxSelEnv";
			this.gbxSelEnv.Size = new System.Drawing.Size(591, 303);
			this.gbxSelEnv.TabIndex = 0;
			this.gbxSelEnv.TabStop = false;
			this.gbxSelEnv.Text = "我的任务列表";
			// 
			// LV
			// 
			this.LV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				 this.colCode,
																				 this.colName,
																				 this.colLanInfo,
																				 this.colWorkType,
																				 this.colWorkCount,
																				 this.colEndDate,
																				 this.colDesc,
																				 this.colManager});
			this.LV.ContextMenu = this.contextMenu1;
			this.LV.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LV.FullRowSelect = true;
			this.LV.GridLines = true;
			this.LV.HideSelection = false;
			this.LV.Location = new System.Drawing.Point(14, 21);
			this.LV.MultiSelect = false;
			this.LV.Name = "LV";
			this.LV.Size = new System.Drawing.Size(563, 276);
			this.LV.SmallImageList = this.imglistProject;
			this.LV.TabIndex = 6;
			this.LV.UseCompatibleStateImageBehavior = false;
			this.LV.View = System.Windows.Forms.View.Details;
			this.LV.SelectedIndexChanged += new System.EventHandler(this.LV_SelectedIndexChanged);
			this.LV.DoubleClick += new System.EventHandler(this.LV_DoubleClick);
			// 
			// colCode
			// 
			this.colCode.Text = "  项目编号";
			this.colCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colCode.Width = 75;
			// 
			// colName
			// 
			this.colName.Text = "  任务名称";
			this.colName.Width = 120;
			// 
			// colLanInfo
			// 
			this.colLanInfo.Text = "语言方向";
			this.colLanInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colLanInfo.Width = 93;
			// 
			// colWorkType
			// 
			this.colWorkType.Text = "我的工作";
			this.colWorkType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colWorkType.Width = 74;
			// 
			// colWorkCount
			// 
			this.colWorkCount.Text = "工作量";
			this.colWorkCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colWorkCount.Width = 0;
			// 
			// colEndDate
			// 
			this.colEndDate.Text = "交稿日期";
			this.colEndDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colEndDate.Width = 86;
			// 
			// colDesc
			// 
			this.colDesc.Text = "任务说明及要求";
			this.colDesc.Width = 180;
			// 
			// colManager
			// 
			this.colManager.Text = "项目经理";
			this.colManager.Width = 0;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.pmiDetail,
																						 this.spmiDetail,
																						 this.pmiDownFile,
																						 this.menuItem1,
																						 this.pmiTaskReport,
																						 this.menuItem2,
																						 this.pmiAddFile,
																						 this.menuItem3,
																						 this.pmiPubFile});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			// 
			// pmiDetail
			// 
			this.pmiDetail.Index = 0;
			this.pmiDetail.Text = "任务详细信息";
			this.pmiDetail.Click += new System.EventHandler(this.pmiDetail_Click);
			// 
			// spmiDetail
			// 
			this.spmiDetail.Index = 1;
			this.spmiDetail.Text = "-";
			// 
			// pmiDownFile
			// 
			this.pmiDownFile.Index = 2;
			this.pmiDownFile.Text = "下载任务稿件";
			this.pmiDownFile.Click += new System.EventHandler(this.pmiDownFile_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			// 
			// pmiTaskReport
			// 
			this.pmiTaskReport.Index = 4;
			this.pmiTaskReport.Text = "汇报任务进度";
			this.pmiTaskReport.Click += new System.EventHandler(this.pmiTaskReport_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 5;
			this.menuItem2.Text = "-";
			// 
			// pmiAddFile
			// 
			this.pmiAddFile.Index = 6;
			this.pmiAddFile.Text = "提交任务稿件";
			this.pmiAddFile.Click += new System.EventHandler(this.pmiPutFile_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 7;
			this.menuItem3.Text = "-";
			// 
			// pmiPubFile
			// 
			this.pmiPubFile.Index = 8;
			this.pmiPubFile.Text = "项目公共文件";
			this.pmiPubFile.Click += new System.EventHandler(this.pmiPuplicFile_Click);
			// 
			// imglistProject
			// 
			this.imglistProject.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistProject.ImageStream")));
			this.imglistProject.TransparentColor = System.Drawing.Color.Transparent;
			this.imglistProject.Images.SetKeyName(0, "");
			this.imglistProject.Images.SetKeyName(1, "");
			// 
			// timer1
			// 
			this.timer1.Interval = 5;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// frmTaskBegin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(621, 366);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnlMain});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTaskBegin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "我的项目任务列表";
			this.Load += new System.EventHandler(this.frmTaskBegin_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBegin_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmTaskBegin_KeyUp);
			this.pnlMain.ResumeLayout(false);
			this.gbxSelEnv.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The prompt appears only in the network build, and only when the form is not closing with
		/// OK, so Act_OK closes without asking. Answering No cancels the close. Answering Yes tries
		/// to log out unless IsAllInOne is set, and any logout exception is swallowed so the close
		/// still goes ahead.
		/// </summary>
		private void frmBegin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( Global.isAppNetVer && DialogResult != DialogResult.OK) 
			{
				if ( MessageBox.Show("此操作将退出翻译程序, 确定吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					e.Cancel = true;
				} 
				else 
				{
					try 
					{
						if ( ! Global.IsAllInOne) 
						{
							GlobalNetEngines.netEngine.Logout(0, "");
						}
					} 
					catch 
					{
					}
				} 
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{			
			// Setting Cancel here means frmBegin_Closing still shows its exit prompt.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			Act_OK();
		}
		/// <summary>
		/// Enter, a double-click and the OK button all come here. If the checkbox is ticked, only
		/// the ProMark flag is updated before closing with OK. Otherwise a task must exist and be
		/// selected; failing either check shows a message and leaves the dialog open.
		/// </summary>
		private void Act_OK()
		{
			Global.IsTransWithProject = ! chbxNotTransWithProject.Checked;
			if ( Global.IsTransWithProject) 
			{
                if (LV.Items.Count < 1)
                {
                    MessageBox.Show("没有项目任务，不能进入！如想获得项目任务请与管理员联系！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (LV.SelectedItems.Count < 1)
                {
                    MessageBox.Show("必须选择一个项目任务！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
				model.ProState proState = (model.ProState)LV.SelectedItems[0].Tag;
                Global.TransState = proState;
                Global.TaskId = proState.id;
				// The project is fetched again from the server by the task's projectId, and that
				// result supplies the Global project, its database and its languages.
				model.Project trans_project = Global.netProEngine.GetProjectById(proState.projectId);
                Global.TransProject = trans_project;
                Global.ProjectId = trans_project.id;
                Global.TransProDatabase = this.GetProjectDatabase(Global.ProjectId);
                Global.SourceLan = trans_project.sourceLanguage;
                Global.TargetLan = trans_project.targetLanguage;
				model.ProState dbProState = proState;
				if (dbProState == null) 
				{
					// When tasks need not be distributed, a new record is built with id = server
					// max id + 1, so a max of 41 gives 42. When distribution is required, the user
					// is told and the dialog stays open.
					if ( ! Global.IsMustDistributeTask) 
					{
						dbProState.id = Global.netProEngine.GetMaxProStateId() + 1;
						dbProState.projectId = trans_project.id;
						dbProState.userId = Global.UserId;
						dbProState.userName = Global.UserName;
						dbProState.projectCode = trans_project.name;
						dbProState.proBeginDate = trans_project.beginDate;
						dbProState.proEndDate = trans_project.proEndDate;
						dbProState.createDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
						dbProState.endDate = dbProState.createDate;
						dbProState.selfProEndDate = dbProState.proEndDate;
						dbProState.beginDate = "";
						dbProState.state = 1;
						try 
						{
							Global.netProEngine.AddProState(dbProState);
						} 
						catch 
						{
						}
					}
					else 
					{
						MessageBox.Show("该项目任务还没有分配好，如有问题请与管理员联系！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				}
				else 
				{
					// The task is marked state 1 and written back. If beginDate equals createDate,
					// beginDate is cleared first. Save failures are swallowed, so entering still
					// goes ahead.
					dbProState.state = 1;
					if (dbProState.createDate == dbProState.beginDate)
					{
						dbProState.beginDate = "";
					}
					try 
					{
						Global.netProEngine.ModifyProState(dbProState);
					} 
					catch 
					{
					}
				}
			}
			// ProMark stays enabled only if the project manager feature is also enabled.
			Global.IsEnableProMark = Global.IsEnableProjectManager && Global.IsEnableProMark;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Closes with OK without touching any Global task fields.
		/// </summary>
		private void btnOther_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The form hides itself here; Act_Init, run from the timer, decides whether to show it.
		/// </summary>
		private void frmTaskBegin_Load(object sender, System.EventArgs e)
		{
			this.Hide();
			if ( Global.VerCode == "JY") 
			{
				this.Text = "示例CAT 我的项目任务";
			}
			this.timer1.Enabled = true;
			if (!Global.IsEnableTrans)
			{
				this.chbxNotTransWithProject.Text = "我不针对上述任务进行工作";
			}

			if ( Global.VerCode == "FT")
			{				
				this.colEndDate.Text = "截止日期";				
			}
			if (Global.VerCode == "QAH")
			{				
				this.colName.Width = 0;				
			}
			// This if/else overrides the QAH branch above. colName ends at width 0 for every
			// VerCode except YHBY (120) and TWIN, which sets 135 and hides colCode.
			if (Global.VerCode == "YHBY") 
			{				
				this.colName.Width = 120;			
			} 
			else 
			{
				this.colName.Width = 0;				
			}
			if (Global.VerCode == "TWIN") {
                this.colName.Width = 135;
                this.colCode.Width = 0;
			}
		}

		/// <summary>
		/// netProEngine must be initialised first, because every later server call here goes
		/// through it. The checkbox is cleared and is locked when the user must work within a
		/// project. The document engine is created only if absent and initialised only once.
		/// </summary>
		private void Act_Init()
		{
			Global.netProEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
			Global.netProEngine.UserId = Global.UserId;
			Global.netProEngine.CheckString = Global.CheckString;

            bool isMustTransWithProject = GlobalNetEngines.netUserEngine.GetIsUserMustTransWithProject(Global.UserId.ToString());
            chbxNotTransWithProject.Checked = false;
            chbxNotTransWithProject.Enabled = ! isMustTransWithProject;


			if (GlobalNetEngines.netDocEngine == null)
			{
				GlobalNetEngines.netDocEngine = new NetDocumentEngine.NetDocumentEngine();
			}
			if (!GlobalNetEngines.netDocEngine.IsInited)
			{
				GlobalNetEngines.netDocEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
			}
			GlobalNetEngines.netDocEngine.UserId = Global.UserId;
			GlobalNetEngines.netDocEngine.CheckString = Global.CheckString;

			Global.IsMustDistributeTask = Global.netProEngine.GetIsMustDistributeTask();
			// Passing null as the history list means only tasks of projects with state 0 are
			// listed.
			this.LoadMyProjectsToListView(LV, null);
            // With no tasks and project work optional, the checkbox is ticked and the form is not
            // shown. In every other case it is shown.
            if (LV.Items.Count < 1)
            {
                if (!isMustTransWithProject)
                {
                    chbxNotTransWithProject.Checked = true;
                }
                else
                {
                    Show();
                }
            }
            else
            {
                Show();
            }
		}
		/// <summary>
		/// Lists one row per ProState that the user holds in each project returned for "state=0",
		/// skipping null projects and any whose state is not 0. Any exception silently ends the
		/// listing and keeps the rows already added. Zero work counts show as blank.
		/// </summary>
		private void LoadMyProjectsToListView(ListView lv)
		{			
			try 
			{
				lv.Items.Clear();
			} 
			catch 
			{ 
			}
			model.Project[] projects = Global.netProEngine.GetProjectByCondition("state=0");
			try 
			{
				model.Project proj = null;
				string[] arrIds = new string[0];
				string sLanInfo = "";
				string sEndDate = "";
				string sCode = "";
				for (int i = 0; i < projects.Length; i++) 
				{
					proj = projects[i];
					if (proj == null) 
					{
						continue;
					}
					if (proj.state != 0) 
					{
						continue;
					}
					sCode = proj.id.ToString();

					model.ProState proState = null;
					model.ProState[] proStates = Share.GetProjectState(proj.id, Global.UserName);
					if (proStates.Length > 0)
					{
						for (int j = 0; j < proStates.Length; j++) 
						{
							proState = proStates[j];
							System.Windows.Forms.ListViewItem li = new ListViewItem();
							li.Tag = proState;
							sCode = proj.id.ToString();
							// The project id is shown unless VerCode is YHBY and the project has a
							// non-empty code.
							if ( proj.code.Length > 0) 
							{
								if ( Global.VerCode == "YHBY") 
								{
									sCode = proj.code;
								}
							}
							li.Text = sCode;
							li.ImageIndex = 0;
							li.SubItems.Add(proState.exStringB);
							sLanInfo = Global.GetLanguageNameById(proj.sourceLanguage) +"-->" + Global.GetLanguageNameById(proj.targetLanguage);
                            try
                            {
                                // A project with exIntJ equal to 100 shows no language direction.
                                if (proj.exIntJ == 100) sLanInfo = "";
                            }
                            catch { }
							li.SubItems.Add(sLanInfo);
							li.SubItems.Add(proState.workType);
                            if (proState.workCount != 0)
                            {
                                li.SubItems.Add(proState.workCount.ToString());
                            }
                            else
                            {
                                li.SubItems.Add("");
                            }
							sEndDate = "";
							try 
							{
								// An unparsable end date leaves the cell empty; otherwise it
								// becomes yyyy-MM-dd, for example a stored date and time reduced
								// to its date part.
								sEndDate = System.DateTime.Parse(proState.proEndDate).ToString("yyyy-MM-dd");
							} 
							catch 
							{
							}
							li.SubItems.Add(sEndDate);
							string strY = "";
							if (proState.desc != null) 
							{
								strY = proState.desc.Trim();
							}
							li.SubItems.Add(strY);
							li.SubItems.Add(Global.GetUserTrueNameByName(proj.projectManager));						
							li.ImageIndex = 0;
							lv.Items.Add(li);
						}
					} 
					else 
					{
						continue;
					}
				}
			} 
			catch 
			{
			}
		}
		/// <summary>
		/// Fetches all of the user's states, loads their projects in one call by the joined ids,
		/// then pairs each state with its project. Rows go to lvNow when the project state is 0 and
		/// to lvHistory otherwise. A null target list skips the row, and each Clear is wrapped so a
		/// null list is tolerated. Unlike the other overload, a zero work count is shown as "0" and
		/// an empty exStringB gets a placeholder.
		/// </summary>
		private void LoadMyProjectsToListView(ListView lvNow, ListView lvHistory)
		{						
			try 
			{
				lvNow.Items.Clear();
			} 
			catch 
			{
			}
			try 
			{
				lvHistory.Items.Clear();
			} 
			catch 
			{ 
			}
			ListView lv = null;
			model.ProState[] proStates = Share.GetUserProjectState(Global.UserName);
			string proIdstrings = Share.GetProIdsFromStates(proStates);
			model.Project[] projects = Share.GetProjectsByIds(proIdstrings);
			model.ProState proState = null;
			model.Project proj = null;
			for (int i = 0; i < proStates.Length; i++) 
			{
				proState = proStates[i];
				if (proState == null) 
				{
					continue;
				}				
				proj = Share.GetProjectById(proState.projectId, projects);
				if (proj == null) 
				{
					continue;
				}
				if (proj.state == 0) 
				{
					lv = lvNow;
				} 
				else 
				{
					lv = lvHistory;
				}
				if (lv == null) 
				{
					continue;
				}				
				ListViewItem li = new ListViewItem();
				li.Tag = proState;
				string sEndDate = "";
				string sLanInfo = "";
				string sCode="";
				sCode = proState.projectId.ToString();
				if ( proj.code.Length > 0) 
				{
					if ( Global.VerCode == "YHBY") 
					{
						sCode = proj.code;
					}
				}
				li.Text = sCode;
				li.ImageIndex = 0;
				if (proState.exStringB.Length > 0) 
				{
					li.SubItems.Add(proState.exStringB);
				} 
				else 
				{
					li.SubItems.Add(" 未填写");
				}
				sLanInfo = Global.GetLanguageNameById(proj.sourceLanguage) +"-->" + Global.GetLanguageNameById(proj.targetLanguage);
                try
                {
                    if (proj.exIntJ == 100) sLanInfo = "";
                }
                catch { }
				li.SubItems.Add(sLanInfo);
				li.SubItems.Add(proState.workType);
				li.SubItems.Add(proState.workCount.ToString());
				sEndDate = "";
				try 
				{
					sEndDate = System.DateTime.Parse(proState.proEndDate).ToString("yyyy-MM-dd");
				} 
				catch 
				{
				}
				li.SubItems.Add(sEndDate);
				string strY = "";
				if (proState.desc != null) 
				{
					strY = proState.desc.Trim();
				}
				li.SubItems.Add(strY);
				li.SubItems.Add(Global.GetUserTrueNameByName(proj.projectManager));								
				li.ImageIndex = 0;
				lv.Items.Add(li);
			}
		}
		/// <summary>
		/// Compares trimmed, lower-cased text, so " Abc " matches "abc". A null string, a null
		/// array or an empty array returns false.
		/// </summary>
		public static bool IsStringInArray(string str, string[] arr)
		{
			bool bRight = false;
			if (str == null || arr == null) 
			{
				return false;
			}
			if (arr.Length < 1) 
			{
				return false;
			}
			for (int i = 0; i < arr.Length; i++) 
			{
				if (str.Trim().ToLower() == arr[i].Trim().ToLower()) 
				{
					bRight = true;
					break;
				}
			}
			return bRight;
		}

		/// <summary>
		/// Uses the first database record for the project. If there is none, it builds a default
		/// with id -10000 and the Default.did, Default.tmd and Default.mem files. Either way the
		/// three use-all flags are set to false before returning.
		/// </summary>
		private model.ProDatabase GetProjectDatabase(int proId)
		{
			string condition = string.Format("ProjectId={0}", proId);
			model.ProDatabase[] dbs = Global.netProEngine.GetProDatabaseByCondition(condition);
			model.ProDatabase db = null;
			if ( dbs.Length < 1) 
			{
				db = new model.ProDatabase();
				db.id = -10000;
				db.projectId = proId;
				db.mainDict = "Default.did";
				db.dicts = "Default.did";
				db.mainTerm = "Default.tmd";
				db.terms = "Default.tmd";
				db.mainMem = "Default.mem";
				db.mems = "Default.mem";
				db.isUseAllDict = true;
				db.isUseAllTerm = true;
				db.isUseAllMem = true;
			} 
			else 
			{
				db = dbs[0];
			}
			db.isUseAllDict = false;
			db.isUseAllTerm = false;
			db.isUseAllMem = false;
			return db;
			
		}

		private void LV_DoubleClick(object sender, System.EventArgs e)
		{
			Act_OK();
		}

		/// <summary>
		/// KeyPreview is on, so Enter pressed on any control on the form runs Act_OK.
		/// </summary>
		private void frmTaskBegin_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == System.Windows.Forms.Keys.Return) 
			{
				btnOk_Click(null, System.EventArgs.Empty);
			}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// The timer is switched off before Act_Init runs, so Act_Init runs once even if it is
			// slow or throws. An exception from Act_Init is reported to the user, and the form is
			// then shown.
			this.timer1.Enabled = false;
			try 
			{
				this.Act_Init();
			} 
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				Show();
			}
		}

		private void chbxNotTransWithProject_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// The dialog gets the selected task's project id and user name and a subfolder under
		/// files\project. For YHBY, or when multiple tasks are enabled, the subfolder is prefixed
		/// with the task id, so task 17 gives 17\原文. The dialog result is ignored.
		/// </summary>
		private void btnDown_Click(object sender, System.EventArgs e)
		{
            if (LV.SelectedItems.Count < 1)
            {
                MessageBox.Show("必须选择一个项目任务！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

			DocumentBusiness.frmTaskGetDoc dlg = new DocumentBusiness.frmTaskGetDoc();
			dlg.ProjectId = ((model.ProState)LV.SelectedItems[0].Tag).projectId;
			dlg.UserName = ((model.ProState)LV.SelectedItems[0].Tag).userName;

			dlg.ProPath = string.Format("files\\project");
			dlg.SubPath = string.Format("原文");
			if ( Global.VerCode == "YHBY" | Global.IsUserEnabaleMutiTasks) 
			{
				dlg.SubPath = ((model.ProState)LV.SelectedItems[0].Tag).id.ToString() + "\\原文";
			}

			if (dlg.ShowDialog() == DialogResult.OK) 
			{
			}
		}

		private void LV_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void pmiDownFile_Click(object sender, System.EventArgs e)
		{
			btnDown_Click(null, System.EventArgs.Empty);
		}

		/// <summary>
		/// Quietly does nothing when no row is selected; otherwise opens the progress report for
		/// that task id.
		/// </summary>
		private void pmiTaskReport_Click(object sender, System.EventArgs e)
		{
			if (LV.Items.Count < 1) 
			{
				return;
			}
			if (LV.SelectedItems.Count < 1) 
			{
				return;
			}
			model.ProState ms = ((model.ProState)LV.SelectedItems[0].Tag);
			frmTaskReport dlg = new frmTaskReport();
			dlg.TaskId = ms.id;
			dlg.ShowDialog();
		}

		/// <summary>
		/// Works like btnDown_Click but targets the 译文 subfolder and also passes the task id. The
		/// same per-task prefix rule applies.
		/// </summary>
		private void pmiPutFile_Click(object sender, System.EventArgs e)
		{
			if (LV.Items.Count < 1) 
			{
				return;
			}
			if (LV.SelectedItems.Count < 1) 
			{
				return;
			}
			DocumentBusiness.frmTaskAddDoc dlg = new DocumentBusiness.frmTaskAddDoc();
			dlg.ProjectId = ((model.ProState)LV.SelectedItems[0].Tag).projectId;
			dlg.UserName = ((model.ProState)LV.SelectedItems[0].Tag).userName;

			dlg.ProPath = string.Format("files\\project");
			dlg.SubPath = string.Format("译文");
			dlg.TaskId = ((model.ProState)LV.SelectedItems[0].Tag).id;
			if ( Global.VerCode == "YHBY" | Global.IsUserEnabaleMutiTasks) 
			{
				dlg.SubPath = ((model.ProState)LV.SelectedItems[0].Tag).id.ToString() + "\\译文";
			}
			if (dlg.ShowDialog() == DialogResult.OK) 
			{
			}
		}

		/// <summary>
		/// Uses the shared 公共 subfolder, which never takes a per-task prefix.
		/// </summary>
		private void pmiPuplicFile_Click(object sender, System.EventArgs e)
		{
			if (LV.Items.Count < 1) 
			{
				return;
			}
			if (LV.SelectedItems.Count < 1) 
			{
				return;
			}
			DocumentBusiness.frmTaskPubDoc dlg = new DocumentBusiness.frmTaskPubDoc();
			dlg.ProjectId = ((model.ProState)LV.SelectedItems[0].Tag).projectId;
			dlg.UserName = ((model.ProState)LV.SelectedItems[0].Tag).userName;

			dlg.ProPath = string.Format("files\\project");
			dlg.SubPath = string.Format("公共");
			if (dlg.ShowDialog() == DialogResult.OK) 
			{
			}

		}

		/// <summary>
		/// The four task actions are enabled only while a row is selected. pmiDetail stays enabled,
		/// and its handler shows a message when nothing is selected.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			bool bIsLvVisible = true;
			if (LV.Items.Count < 1) 
			{
				bIsLvVisible = false;
			}
			if (LV.SelectedItems.Count < 1) 
			{
				bIsLvVisible = false;
			}
			this.pmiDownFile.Enabled = bIsLvVisible;
			this.pmiTaskReport.Enabled = bIsLvVisible;
			pmiAddFile.Enabled = bIsLvVisible;
			pmiPubFile.Enabled = bIsLvVisible;
		}

		private void pmiDetail_Click(object sender, System.EventArgs e)
		{
			btnTaskInfo_Click(null, System.EventArgs.Empty);
		}

		/// <summary>
		/// Opens the task view with the selected task's project id, user name and task id, plus the
		/// current user id.
		/// </summary>
		private void btnTaskInfo_Click(object sender, System.EventArgs e)
		{
            if (LV.SelectedItems.Count < 1)
            {
                MessageBox.Show("必须选择一个项目任务！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

			WelraNor.frmViewTask dlg = new WelraNor.frmViewTask();
			dlg.ProjectId = ((model.ProState)LV.SelectedItems[0].Tag).projectId;
			dlg.UserName = ((model.ProState)LV.SelectedItems[0].Tag).userName;
			dlg.UserId = Global.UserId;
			dlg.TaskId = ((model.ProState)LV.SelectedItems[0].Tag).id;

			if (dlg.ShowDialog() == DialogResult.OK) 
			{

			}
		}

	}
}
