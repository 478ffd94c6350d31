/*
 * Shows the tasks assigned to the current user in a list, lets them open one task's project or go
 * on without a project, and opens the task-detail, report and file dialogs for the selected row.
 * Loading waits for a short timer: Load hides the form, and the first tick connects the project
 * and document engines, fills the list and decides whether to show the form. Each row's Tag holds
 * its model.ProState, and every action reads the task from the first selected row. Act_OK writes
 * the chosen project, task, language pair and database into Global, which the rest of the program
 * reads after the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using MyXPButton;

namespace WelraNor
{
	/// <summary>
	/// Dialog form. Its result is OK when the user enters a project or chooses to work without one,
	/// and Cancel when closed with the cancel button.
	/// </summary>
	public class frmTaskBeginTQ : Form
	{
		private Panel pnlMain;

		private GroupBox gbxSelEnv;

		private MyXPButton.MyXPButton btnOk;

		private MyXPButton.MyXPButton btnCancel;

		/// <summary>
		/// Task list. It allows one selection at a time, and each row's Tag is the model.ProState
		/// that all the action handlers cast back.
		/// </summary>
		private ListView LV;

		private ColumnHeader colName;

		private ColumnHeader colLanInfo;

		private ColumnHeader colWorkType;

		/// <summary>
		/// When checked, Act_OK skips all project checks and Global.IsTransWithProject becomes
		/// false. Act_Init disables this box for users who must work with a project.
		/// </summary>
		private CheckBox chbxNotTransWithProject;

		private ImageList imglistProject;

		/// <summary>
		/// Fires once, 5 ms after Load, so the network work in Act_Init runs from the message loop
		/// and not inside Load.
		/// </summary>
		private System.Windows.Forms.Timer timer1;

		private MyXPButton.MyXPButton btnDown;

		private ContextMenu contextMenu1;

		private MenuItem pmiDetail;

		private MenuItem pmiDownFile;

		private MenuItem spmiDetail;

		private MenuItem pmiTaskReport;

		private MenuItem menuItem1;

		private MenuItem menuItem2;

		private MenuItem menuItem3;

		private MenuItem pmiAddFile;

		private MenuItem pmiPubFile;

		private ColumnHeader colDesc;

		private ColumnHeader colWorkCount;

		private ColumnHeader colEndDate;

		private MyXPButton.MyXPButton btnTaskInfo;

		private ColumnHeader colCode;

		private ColumnHeader colManager;

		private IContainer components;

		public frmTaskBeginTQ()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer container, which owns the image list and the timer, before the
		/// base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls. The workload and manager columns get width 0, so they hold data but
		/// stay hidden. The OK button, Enter key and double-click each lead to their own handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskBeginTQ));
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
			base.SuspendLayout();
			this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
			this.pnlMain.Controls.Add(this.btnTaskInfo);
			this.pnlMain.Controls.Add(this.btnDown);
			this.pnlMain.Controls.Add(this.chbxNotTransWithProject);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Controls.Add(this.gbxSelEnv);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(621, 366);
			this.pnlMain.TabIndex = 0;
			this.btnTaskInfo.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btnTaskInfo.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.btnTaskInfo.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.btnTaskInfo.Location = new System.Drawing.Point(343, 326);
			this.btnTaskInfo.Name = "btnTaskInfo";
			this.btnTaskInfo.Size = new System.Drawing.Size(72, 25);
			this.btnTaskInfo.TabIndex = 14;
			this.btnTaskInfo.Text = "任务信息";
			this.btnTaskInfo.Click += new System.EventHandler(this.btnTaskInfo_Click);
			this.btnDown.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btnDown.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.btnDown.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.btnDown.Location = new System.Drawing.Point(433, 326);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(72, 25);
			this.btnDown.TabIndex = 13;
			this.btnDown.Text = "下载稿件";
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			this.chbxNotTransWithProject.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.chbxNotTransWithProject.Location = new System.Drawing.Point(33, 322);
			this.chbxNotTransWithProject.Name = "chbxNotTransWithProject";
			this.chbxNotTransWithProject.Size = new System.Drawing.Size(214, 35);
			this.chbxNotTransWithProject.TabIndex = 12;
			this.chbxNotTransWithProject.Text = "我不针对上述项目任务进行工作";
			this.chbxNotTransWithProject.CheckedChanged += new System.EventHandler(this.chbxNotTransWithProject_CheckedChanged);
			this.btnCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btnCancel.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.btnCancel.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.btnCancel.Location = new System.Drawing.Point(525, 326);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 25);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnOk.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btnOk.BtnShape = MyXPButton.emunType.BtnShape.Rectangle;
			this.btnOk.BtnStyle = MyXPButton.emunType.XPStyle.Default;
			this.btnOk.Location = new System.Drawing.Point(253, 326);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(72, 25);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "进入项目";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			this.gbxSelEnv.Controls.Add(this.LV);
			this.gbxSelEnv.Location = new System.Drawing.Point(17, 13);
			this.gbxSelEnv.Name = "gbxSelEnv";
			this.gbxSelEnv.Size = new System.Drawing.Size(591, 303);
			this.gbxSelEnv.TabIndex = 0;
			this.gbxSelEnv.TabStop = false;
			this.gbxSelEnv.Text = "我的任务列表";
			this.LV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
			{
				this.colCode,
				this.colName,
				this.colLanInfo,
				this.colWorkType,
				this.colWorkCount,
				this.colEndDate,
				this.colDesc,
				this.colManager
			});
			this.LV.ContextMenu = this.contextMenu1;
			this.LV.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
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
			this.colCode.Text = "  项目编号";
			this.colCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colCode.Width = 75;
			this.colName.Text = "  任务名称";
			this.colName.Width = 120;
			this.colLanInfo.Text = "语言方向";
			this.colLanInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colLanInfo.Width = 93;
			this.colWorkType.Text = "我的工作";
			this.colWorkType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colWorkType.Width = 74;
			this.colWorkCount.Text = "工作量";
			this.colWorkCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colWorkCount.Width = 0;
			this.colEndDate.Text = "交稿日期";
			this.colEndDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colEndDate.Width = 86;
			this.colDesc.Text = "任务说明及要求";
			this.colDesc.Width = 180;
			this.colManager.Text = "项目经理";
			this.colManager.Width = 0;
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[]
			{
				this.pmiDetail,
				this.spmiDetail,
				this.pmiDownFile,
				this.menuItem1,
				this.pmiTaskReport,
				this.menuItem2,
				this.pmiAddFile,
				this.menuItem3,
				this.pmiPubFile
			});
			this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
			this.pmiDetail.Index = 0;
			this.pmiDetail.Text = "任务详细信息";
			this.pmiDetail.Click += new System.EventHandler(this.pmiDetail_Click);
			this.spmiDetail.Index = 1;
			this.spmiDetail.Text = "-";
			this.pmiDownFile.Index = 2;
			this.pmiDownFile.Text = "下载任务稿件";
			this.pmiDownFile.Click += new System.EventHandler(this.pmiDownFile_Click);
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			this.pmiTaskReport.Index = 4;
			this.pmiTaskReport.Text = "汇报任务进度";
			this.pmiTaskReport.Click += new System.EventHandler(this.pmiTaskReport_Click);
			this.menuItem2.Index = 5;
			this.menuItem2.Text = "-";
			this.pmiAddFile.Index = 6;
			this.pmiAddFile.Text = "提交任务稿件";
			this.pmiAddFile.Click += new System.EventHandler(this.pmiPutFile_Click);
			this.menuItem3.Index = 7;
			this.menuItem3.Text = "-";
			this.pmiPubFile.Index = 8;
			this.pmiPubFile.Text = "项目公共文件";
			this.pmiPubFile.Click += new System.EventHandler(this.pmiPuplicFile_Click);
			this.imglistProject.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject("imglistProject.ImageStream");
			this.imglistProject.TransparentColor = System.Drawing.Color.Transparent;
			this.imglistProject.Images.SetKeyName(0, "");
			this.imglistProject.Images.SetKeyName(1, "");
			this.timer1.Interval = 5;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			base.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			base.ClientSize = new System.Drawing.Size(621, 366);
			base.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			base.Name = "frmTaskBeginTQ";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "我的项目任务列表";
			base.Load += new System.EventHandler(this.frmTaskBegin_Load);
			base.Closing += new System.ComponentModel.CancelEventHandler(this.frmBegin_Closing);
			base.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmTaskBegin_KeyUp);
			this.pnlMain.ResumeLayout(false);
			this.gbxSelEnv.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private void frmBegin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Cancel must set DialogResult before closing, so the caller can tell it apart from OK.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.Act_OK();
		}

		/// <summary>
		/// Checks run in this order: the list must have rows, a row must be selected, and the
		/// project's language pair must match Global.SourceLan and Global.TargetLan. Any failure
		/// shows a message and leaves the dialog open.
		/// </summary>
		private void Act_OK()
		{
			if (!this.chbxNotTransWithProject.Checked)
			{
				if (this.LV.Items.Count < 1)
				{
					MessageBox.Show("没有项目任务，不能进入！如想获得项目任务请与管理员联系！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				if (this.LV.SelectedItems.Count < 1)
				{
					MessageBox.Show("必须选择一个项目任务！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				// Fetches the full project from the server by the task's projectId, since the row
				// only holds the task record.
				model.ProState proState = (model.ProState)this.LV.SelectedItems[0].Tag;
				model.Project projectById = Global.netProEngine.GetProjectById(proState.projectId);
				if (Global.SourceLan != projectById.sourceLanguage || Global.TargetLan != projectById.targetLanguage)
				{
					MessageBox.Show("当前翻译语言方向与选择项目语言方向不一致，请重新选择。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				model.ProState s = proState;
				if (s == null)
				{
					if (!Global.IsMustDistributeTask)
					{
						s.id = Global.netProEngine.GetMaxProStateId() + 1;
						s.projectId = projectById.id;
						s.userId = Global.UserId;
						s.userName = Global.UserName;
						s.projectCode = projectById.name;
						s.proBeginDate = projectById.beginDate;
						s.proEndDate = projectById.proEndDate;
						s.createDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
						s.endDate = s.createDate;
						s.selfProEndDate = s.proEndDate;
						s.beginDate = "";
						s.state = 1;
						try
						{
							Global.netProEngine.AddProState(s);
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
					// Marks the task's state as 1. When beginDate equals createDate it is cleared
					// to an empty string. A failed server update is swallowed and does not stop
					// entering the project.
					s.state = 1;
					if (s.createDate == s.beginDate)
					{
						s.beginDate = "";
					}
					try
					{
						Global.netProEngine.ModifyProState(s);
					}
					catch
					{
					}
				}
				// Publishes the chosen project, task and project database to Global. The language
				// pair written here already equals the current one because of the check above.
				Global.TransProject = projectById;
				Global.ProjectId = projectById.id;
				Global.TransState = proState;
				Global.TaskId = proState.id;
				Global.TransProDatabase = this.GetProjectDatabase(Global.ProjectId);
				Global.SourceLan = projectById.sourceLanguage;
				Global.TargetLan = projectById.targetLanguage;
			}
			// This runs for both paths, so working without a project still ends with DialogResult
			// OK.
			Global.IsTransWithProject = !this.chbxNotTransWithProject.Checked;
			// The project mark flag stays true only if project management is also enabled. For
			// example, true &= false gives false.
			Global.IsEnableProMark &= Global.IsEnableProjectManager;
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		private void btnOther_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		/// <summary>
		/// Hides the form until Act_Init decides whether it should appear, then adjusts titles and
		/// columns per Global.VerCode. In the end the name column is visible only for YHBY (120) or
		/// TWIN (135, which also hides the code column).
		/// </summary>
		private void frmTaskBegin_Load(object sender, EventArgs e)
		{
			base.Hide();
			if (Global.VerCode == "JY")
			{
				this.Text = "示例CAT 我的项目任务";
			}
			this.timer1.Enabled = true;
			if (!Global.IsEnableTrans)
			{
				this.chbxNotTransWithProject.Text = "我不针对上述任务进行工作";
			}
			if (Global.VerCode == "FT")
			{
				this.colEndDate.Text = "截止日期";
			}
			if (Global.VerCode == "QAH")
			{
				this.colName.Width = 0;
			}
			if (Global.VerCode == "YHBY")
			{
				this.colName.Width = 120;
			}
			else
			{
				this.colName.Width = 0;
			}
			if (Global.VerCode == "TWIN")
			{
				this.colName.Width = 135;
				this.colCode.Width = 0;
			}
		}

		/// <summary>
		/// Makes sure both network engines are created and initialized, and gives them the current
		/// user id and check string before any request. If the list stays empty and the user may
		/// work without a project, the box is checked and the form is not shown here. Otherwise the
		/// form is shown.
		/// </summary>
		private void Act_Init()
		{
			if (!Global.netProEngine.IsInited)
			{
				Global.netProEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
			}
			Global.netProEngine.UserId = Global.UserId;
			Global.netProEngine.CheckString = Global.CheckString;
			bool userMustTransWithProject = GlobalNetEngines.netUserEngine.GetIsUserMustTransWithProject(Global.UserId.ToString());
			this.chbxNotTransWithProject.Checked = false;
			this.chbxNotTransWithProject.Enabled = !userMustTransWithProject;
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
			this.LoadMyProjectsToListView(this.LV, null);
			if (this.LV.Items.Count < 1)
			{
				if (!userMustTransWithProject)
				{
					this.chbxNotTransWithProject.Checked = true;
				}
				else
				{
					base.Show();
				}
			}
			else
			{
				base.Show();
			}
		}

		/// <summary>
		/// Single-list loader. It queries projects with state 0 and, for each one, adds a row per
		/// task record returned for the current user name. Any exception stops the fill silently
		/// and keeps the rows added so far.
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
			model.Project[] projectByCondition = Global.netProEngine.GetProjectByCondition("state=0");
			try
			{
				string value = "";
				string text = "";
				for (int i = 0; i < projectByCondition.Length; i++)
				{
					model.Project project2 = projectByCondition[i];
					if (project2 != null)
					{
						if (project2.state == 0)
						{
							string text2 = project2.id.ToString();
							model.ProState proState = null;
							model.ProState[] projectState = Share.GetProjectState(project2.id, Global.UserName);
							if (projectState.Length > 0)
							{
								for (int j = 0; j < projectState.Length; j++)
								{
									proState = projectState[j];
									ListViewItem listViewItem = new ListViewItem();
									listViewItem.Tag = proState;
									if (project2.code.Length > 0 && Global.VerCode == "YHBY")
									{
										text2 = project2.code;
									}
									listViewItem.Text = text2;
									listViewItem.ImageIndex = 0;
									listViewItem.SubItems.Add(proState.exStringB);
									// The language cell reads source-->target using language
									// display names. It is blanked when exIntJ equals 100.
									value = Global.GetLanguageNameById(project2.sourceLanguage) + "-->" + Global.GetLanguageNameById(project2.targetLanguage);
									try
									{
										if (project2.exIntJ == 100)
										{
											value = "";
										}
									}
									catch
									{
									}
									listViewItem.SubItems.Add(value);
									listViewItem.SubItems.Add(proState.workType);
									if (proState.workCount != 0)
									{
										listViewItem.SubItems.Add(proState.workCount.ToString());
									}
									else
									{
										listViewItem.SubItems.Add("");
									}
									try
									{
										text = DateTime.Parse(proState.proEndDate).ToString("yyyy-MM-dd");
									}
									catch
									{
									}
									listViewItem.SubItems.Add(text);
									string value2 = "";
									if (proState.desc != null)
									{
										value2 = proState.desc.Trim();
									}
									listViewItem.SubItems.Add(value2);
									listViewItem.SubItems.Add(Global.GetUserTrueNameByName(project2.projectManager));
									listViewItem.ImageIndex = 0;
									lv.Items.Add(listViewItem);
								}
							}
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Loads all of the user's task records, fetches their projects in one batch, and sends
		/// each row to lvNow when its project's state is 0, or to lvHistory otherwise. When
		/// lvHistory is null, as from Act_Init, its Clear throws and is swallowed, and rows for
		/// non-zero-state projects are skipped. For example, tasks on projects with states 0, 2 and
		/// 0 give two rows.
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
			ListView listView = null;
			model.ProState[] userProjectState = Share.GetUserProjectState(Global.UserName);
			string proIdsFromStates = Share.GetProIdsFromStates(userProjectState);
			model.Project[] projectsByIds = Share.GetProjectsByIds(proIdsFromStates);
			for (int i = 0; i < userProjectState.Length; i++)
			{
				model.ProState proState = userProjectState[i];
				if (proState != null)
				{
					// Tasks whose project is not among the batch result are skipped.
					model.Project projectById = Share.GetProjectById(proState.projectId, projectsByIds);
					if (projectById != null)
					{
						if (projectById.state == 0)
						{
							listView = lvNow;
						}
						else
						{
							listView = lvHistory;
						}
						if (listView != null)
						{
							ListViewItem listViewItem = new ListViewItem();
							listViewItem.Tag = proState;
							string value = "";
							string text = "";
							string text2 = "";
							text2 = proState.projectId.ToString();
							// Under YHBY, the first column shows the project code instead of the
							// numeric project id, but only when the code is non-empty.
							if (projectById.code.Length > 0 && Global.VerCode == "YHBY")
							{
								text2 = projectById.code;
							}
							listViewItem.Text = text2;
							listViewItem.ImageIndex = 0;
							if (proState.exStringB.Length > 0)
							{
								listViewItem.SubItems.Add(proState.exStringB);
							}
							else
							{
								listViewItem.SubItems.Add(" 未填写");
							}
							value = Global.GetLanguageNameById(projectById.sourceLanguage) + "-->" + Global.GetLanguageNameById(projectById.targetLanguage);
							try
							{
								if (projectById.exIntJ == 100)
								{
									value = "";
								}
							}
							catch
							{
							}
							listViewItem.SubItems.Add(value);
							listViewItem.SubItems.Add(proState.workType);
							listViewItem.SubItems.Add(proState.workCount.ToString());
							try
							{
								// An unparsable end date leaves the date cell empty.
								text = DateTime.Parse(proState.proEndDate).ToString("yyyy-MM-dd");
							}
							catch
							{
							}
							listViewItem.SubItems.Add(text);
							string value2 = "";
							if (proState.desc != null)
							{
								value2 = proState.desc.Trim();
							}
							listViewItem.SubItems.Add(value2);
							listViewItem.SubItems.Add(Global.GetUserTrueNameByName(projectById.projectManager));
							listViewItem.ImageIndex = 0;
							listView.Items.Add(listViewItem);
						}
					}
				}
			}
		}

		/// <summary>
		/// Compares after trimming and lowercasing both sides, so " ABC" matches "abc ". It returns
		/// false for a null string, a null array or an empty array.
		/// </summary>
		public static bool IsStringInArray(string str, string[] arr)
		{
			bool result = false;
			if (str == null || arr == null)
			{
				result = false;
				return result;
			}
			if (arr.Length < 1)
			{
				result = false;
				return result;
			}
			for (int i = 0; i < arr.Length; i++)
			{
				if (str.Trim().ToLower() == arr[i].Trim().ToLower())
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the first database record for the project. When there is none, it builds one
		/// naming the Default dictionary, term and memory files. Either way, the three isUseAll
		/// flags are false on return.
		/// </summary>
		private model.ProDatabase GetProjectDatabase(int proId)
		{
			string condition = string.Format("ProjectId={0}", proId);
			model.ProDatabase[] proDatabaseByCondition = Global.netProEngine.GetProDatabaseByCondition(condition);
			model.ProDatabase proDatabase = null;
			if (proDatabaseByCondition.Length < 1)
			{
				proDatabase = new model.ProDatabase();
				proDatabase.id = -10000;
				proDatabase.projectId = proId;
				proDatabase.mainDict = "Default.did";
				proDatabase.dicts = "Default.did";
				proDatabase.mainTerm = "Default.tmd";
				proDatabase.terms = "Default.tmd";
				proDatabase.mainMem = "Default.mem";
				proDatabase.mems = "Default.mem";
				proDatabase.isUseAllDict = true;
				proDatabase.isUseAllTerm = true;
				proDatabase.isUseAllMem = true;
			}
			else
			{
				proDatabase = proDatabaseByCondition[0];
			}
			proDatabase.isUseAllDict = false;
			proDatabase.isUseAllTerm = false;
			proDatabase.isUseAllMem = false;
			return proDatabase;
		}

		/// <summary>
		/// Opens the task detail dialog for the selected row. Unlike btnTaskInfo_Click, this also
		/// passes Global.UserId, and it silently does nothing without a selection.
		/// </summary>
		private void LV_DoubleClick(object sender, EventArgs e)
		{
			if (this.LV.SelectedItems.Count < 1)
			{
				return;
			}
			model.ProState proState = (model.ProState)this.LV.SelectedItems[0].Tag;
			frmViewTask frmViewTask = new frmViewTask();
			frmViewTask.ProjectId = proState.projectId;
			frmViewTask.UserName = proState.userName;
			frmViewTask.UserId = Global.UserId;
			frmViewTask.TaskId = proState.id;
			if (frmViewTask.ShowDialog() == DialogResult.OK)
			{
			}
		}

		/// <summary>
		/// With KeyPreview on, Enter anywhere on the form runs the same path as the OK button.
		/// </summary>
		private void frmTaskBegin_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.btnOk_Click(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Disables itself first so Act_Init runs only once. An exception from Act_Init is
		/// reported to the user, and the form is then shown.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			this.timer1.Enabled = false;
			try
			{
				this.Act_Init();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				base.Show();
			}
		}

		private void chbxNotTransWithProject_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Opens the source download dialog under files\project. When VerCode is YHBY or multi-task
		/// mode is on, the subfolder is prefixed with the task id, so task 42 gives 42\原文 instead
		/// of 原文.
		/// </summary>
		private void btnDown_Click(object sender, EventArgs e)
		{
			if (this.LV.SelectedItems.Count < 1)
			{
				MessageBox.Show("必须选择一个项目任务！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			model.ProState proState = (model.ProState)this.LV.SelectedItems[0].Tag;
			DocumentBusiness.frmTaskGetDoc frmTaskGetDoc = new DocumentBusiness.frmTaskGetDoc();
			frmTaskGetDoc.ProjectId = proState.projectId;
			frmTaskGetDoc.UserName = proState.userName;
			frmTaskGetDoc.ProPath = "files\\project";
			frmTaskGetDoc.SubPath = "原文";
			if (Global.VerCode == "YHBY" | Global.IsUserEnabaleMutiTasks)
			{
				frmTaskGetDoc.SubPath = proState.id.ToString() + "\\原文";
			}
			if (frmTaskGetDoc.ShowDialog() == DialogResult.OK)
			{
			}
		}

		private void LV_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void pmiDownFile_Click(object sender, EventArgs e)
		{
			this.btnDown_Click(null, EventArgs.Empty);
		}

		/// <summary>
		/// Does nothing without rows or a selection, because the context menu can still be opened
		/// then.
		/// </summary>
		private void pmiTaskReport_Click(object sender, EventArgs e)
		{
			if (this.LV.Items.Count < 1)
			{
				return;
			}
			if (this.LV.SelectedItems.Count < 1)
			{
				return;
			}
			model.ProState proState = (model.ProState)this.LV.SelectedItems[0].Tag;
			frmTaskReport frmTaskReport = new frmTaskReport();
			frmTaskReport.TaskId = proState.id;
			frmTaskReport.ShowDialog();
		}

		/// <summary>
		/// Mirrors btnDown_Click for uploading translations: it uses the 译文 subfolder, the same
		/// task-id prefix rule, and also passes TaskId.
		/// </summary>
		private void pmiPutFile_Click(object sender, EventArgs e)
		{
			if (this.LV.Items.Count < 1)
			{
				return;
			}
			if (this.LV.SelectedItems.Count < 1)
			{
				return;
			}
			model.ProState proState = (model.ProState)this.LV.SelectedItems[0].Tag;
			DocumentBusiness.frmTaskAddDoc frmTaskAddDoc = new DocumentBusiness.frmTaskAddDoc();
			frmTaskAddDoc.ProjectId = proState.projectId;
			frmTaskAddDoc.UserName = proState.userName;
			frmTaskAddDoc.ProPath = "files\\project";
			frmTaskAddDoc.SubPath = "译文";
			frmTaskAddDoc.TaskId = proState.id;
			if (Global.VerCode == "YHBY" | Global.IsUserEnabaleMutiTasks)
			{
				frmTaskAddDoc.SubPath = proState.id.ToString() + "\\译文";
			}
			if (frmTaskAddDoc.ShowDialog() == DialogResult.OK)
			{
			}
		}

		/// <summary>
		/// The shared-files folder, 公共, is never prefixed with a task id, so all tasks of a project
		/// see the same files.
		/// </summary>
		private void pmiPuplicFile_Click(object sender, EventArgs e)
		{
			if (this.LV.Items.Count < 1)
			{
				return;
			}
			if (this.LV.SelectedItems.Count < 1)
			{
				return;
			}
			model.ProState proState = (model.ProState)this.LV.SelectedItems[0].Tag;
			DocumentBusiness.frmTaskPubDoc frmTaskPubDoc = new DocumentBusiness.frmTaskPubDoc();
			frmTaskPubDoc.ProjectId = proState.projectId;
			frmTaskPubDoc.UserName = proState.userName;
			frmTaskPubDoc.ProPath = "files\\project";
			frmTaskPubDoc.SubPath = "公共";
			if (frmTaskPubDoc.ShowDialog() == DialogResult.OK)
			{
			}
		}

		/// <summary>
		/// Disables the four task actions when no row is selected. The detail item is not touched
		/// here, and its handler shows a message instead.
		/// </summary>
		private void contextMenu1_Popup(object sender, EventArgs e)
		{
			bool enabled = true;
			if (this.LV.Items.Count < 1)
			{
				enabled = false;
			}
			if (this.LV.SelectedItems.Count < 1)
			{
				enabled = false;
			}
			this.pmiDownFile.Enabled = enabled;
			this.pmiTaskReport.Enabled = enabled;
			this.pmiAddFile.Enabled = enabled;
			this.pmiPubFile.Enabled = enabled;
		}

		private void pmiDetail_Click(object sender, EventArgs e)
		{
			this.btnTaskInfo_Click(null, EventArgs.Empty);
		}

		/// <summary>
		/// Opens the task detail dialog for the selected row, passing the project id, the task's
		/// user name and the task id.
		/// </summary>
		private void btnTaskInfo_Click(object sender, EventArgs e)
		{
			if (this.LV.SelectedItems.Count < 1)
			{
				MessageBox.Show("必须选择一个项目任务！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			model.ProState proState = (model.ProState)this.LV.SelectedItems[0].Tag;
			frmViewTask frmViewTask = new frmViewTask();
			frmViewTask.ProjectId = proState.projectId;
			frmViewTask.UserName = proState.userName;
			frmViewTask.TaskId = proState.id;
			if (frmViewTask.ShowDialog() == DialogResult.OK)
			{
			}
		}
	}
}
