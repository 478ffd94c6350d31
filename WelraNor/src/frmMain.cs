using System;
using System.Drawing;
using System.Windows.Forms;
using com;

namespace WelraNor
{
	/// <summary>
	/// 主窗体：接收程序内部的用户消息(UserMessage)并打开相应的窗口；菜单项发送同样的消息。
	/// 翻译时接收文档程序经 TransData 发来的 GETSOURCE、SOURCEEND 消息。
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private TransData.ITransDataCom transData = new TransData.TransDataComClass();

		public frmMain()
		{
			this.Text = "翻译助手" + Global.GetLanWayString();
			this.Font = new Font("宋体", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.ClientSize = new Size(420, 30);
			this.StartPosition = FormStartPosition.CenterScreen;
			MainMenu menu = new MainMenu();
			MenuItem mi = AddMenu(menu, "查询(&Q)");
			AddItem(mi, "字典查询", UserMessage.DICTQUERY);
			AddItem(mi, "例句搜索", UserMessage.SEGSEARCH);
			AddItem(mi, "匹配查询", UserMessage.MEMQUERY);
			mi.MenuItems.Add("例句库浏览", new EventHandler(this.mnuMemViewer_Click));
			AddItem(mi, "屏幕取词开关", UserMessage.SWITCHGRASP);
			mi = AddMenu(menu, "增加(&A)");
			AddItem(mi, "增加词条", UserMessage.ADDWORD);
			AddItem(mi, "术语定义", UserMessage.ADDTERM);
			AddItem(mi, "收录句子", UserMessage.ADDSENT);
			AddItem(mi, "快速加词", UserMessage.QUICKADDWORD);
			AddItem(mi, "快定术语", UserMessage.QUICKADDTERM);
			AddItem(mi, "快定例句", UserMessage.QUICKADDSENT);
			mi = AddMenu(menu, "数据库(&D)");
			AddItem(mi, "词库管理", UserMessage.DICTMANAGE);
			AddItem(mi, "术语管理", UserMessage.TERMMANAGE);
			AddItem(mi, "记忆库管理", UserMessage.MEMMANAGE);
			AddItem(mi, "数据库设置", UserMessage.DATASETUP);
			mi = AddMenu(menu, "翻译(&T)");
			AddItem(mi, "开始翻译", UserMessage.STARTTRANSLATION);
			AddItem(mi, "停止翻译", UserMessage.STOPTRANSLATION);
			AddItem(mi, "文档预分析", UserMessage.PREANALYZE);
			AddItem(mi, "预翻译", UserMessage.PRETRANSLATE);
			AddItem(mi, "术语提取", UserMessage.GETTERM);
			AddItem(mi, "审核设置", UserMessage.DOCCHECKER);
			mi = AddMenu(menu, "设置(&S)");
			AddItem(mi, "语言方向", UserMessage.LANGUAGESETUP);
			AddItem(mi, "系统设置", UserMessage.SYSSETUP);
			if (Global.isAppNetVer) AddNetMenu(menu);
			mi = AddMenu(menu, "帮助(&H)");
			AddItem(mi, "注册", UserMessage.REGISTER);
			AddItem(mi, "关于", UserMessage.SHOWABOUT);
			AddItem(mi, "退出", UserMessage.EXITAPP);
			this.Menu = menu;
		}

		private static MenuItem AddMenu(MainMenu menu, string text)
		{
			MenuItem mi = new MenuItem(text);
			menu.MenuItems.Add(mi);
			return mi;
		}

		private void AddItem(MenuItem parent, string text, int msg)
		{
			MenuItem mi = new MenuItem(text);
			mi.Click += delegate { OsApi.PostMessage(this.Handle.ToInt32(), msg, 0, 0); };
			parent.MenuItems.Add(mi);
		}

		/// <summary>
		/// 网络版菜单：项目任务、团队消息、稿件柜、服务器上的库、在线升级（按版本的开关显示）
		/// </summary>
		private void AddNetMenu(MainMenu menu)
		{
			MenuItem mi = AddMenu(menu, "网络(&N)");
			if (Global.IsEnableProjectManager)
			{
				mi.MenuItems.Add("项目任务列表", delegate { ShowTaskList(); });
				AddItem(mi, "汇报任务进度", UserMessage.TASKREPORT);
				if (Global.IsEnableProMark) AddItem(mi, "项目评分", UserMessage.MARKPROJECT);
			}
			if (Global.IsEnableIM) AddItem(mi, "团队消息", UserMessage.TEAMMESSAGE);
			mi.MenuItems.Add("稿件柜", delegate { ShowTankDoc(); });
			if (Global.IsEnableOnlineUpdate) mi.MenuItems.Add("在线升级", delegate { GetUpdateFile(); });
			if (!Global.IsDBmanagerNetVer) return;
			mi.MenuItems.Add("-");
			mi.MenuItems.Add("服务器词库", delegate
			{
				DictManager.frmManagerBeginN f = new DictManager.frmManagerBeginN();
				f.FileType = 1;
				f.SelectFinished += delegate(object s, DictManager.frmManagerBeginN.SelectEventArgs e) { ShowNetLib(new DictManager.frmDictManager(), e.DB); };
				f.ShowDialog();
			});
			mi.MenuItems.Add("服务器术语库", delegate
			{
				TermManager.frmManagerBeginN f = new TermManager.frmManagerBeginN();
				f.FileType = 2;
				f.SelectFinished += delegate(object s, TermManager.frmManagerBeginN.SelectEventArgs e) { ShowNetLib(new TermManager.frmTermManager(), e.DB); };
				f.ShowDialog();
			});
			mi.MenuItems.Add("服务器记忆库", delegate
			{
				MemManager.frmManagerBeginN f = new MemManager.frmManagerBeginN();
				f.FileType = 3;
				f.SelectFinished += delegate(object s, MemManager.frmManagerBeginN.SelectEventArgs e) { ShowNetLib(new MemManager.frmMemManager(), e.DB); };
				f.ShowDialog();
			});
			mi.MenuItems.Add("服务器例句库", delegate
			{
				MemManager.frmMemViewerBeginN f = new MemManager.frmMemViewerBeginN();
				f.SelectFinished += delegate(object s, MemManager.frmMemViewerBeginN.SelectEventArgs e) { ShowNetLib(new MemManager.frmMemManager(), e.DB); };
				f.ShowDialog();
			});
		}

		/// <summary>
		/// 在库管理窗口中打开服务器上的库（公共库维护版，库管理窗口经网络引擎读写）
		/// </summary>
		private static void ShowNetLib(frmLibManager lib, model.Database db)
		{
			lib.SetDB(db);
			lib.Show();
		}

		/// <summary>
		/// 选择项目任务（语言方向须与当前的相同），然后按项目重新选择库
		/// </summary>
		private void ShowTaskList()
		{
			if (new frmTaskBeginTQ().ShowDialog() != DialogResult.OK) return;
			GlobalEngines.InitDataEngines();
			Global.GetNetDeWayEngineNames(Global.UserName, Global.SourceLan, Global.TargetLan, Global.IsTransWithProject, Global.IsCanSetNetDataBaseBySelf);
		}

		/// <summary>
		/// 【国外坦克】稿件：位于 files\filebox\tank
		/// </summary>
		private void ShowTankDoc()
		{
			DocumentBusiness.frmFileBoxTankDoc frm = new DocumentBusiness.frmFileBoxTankDoc();
			frm.ProPath = "files\\filebox";
			frm.SubPath = "tank";
			frm.UserName = Global.UserName;
			frm.Show();
		}

		/// <summary>
		/// 下载升级程序（服务器 update 目录中的 Setup.exe）
		/// </summary>
		private void GetUpdateFile()
		{
			model.TransFile f = new model.TransFile();
			f.name = "Setup.exe";
			frmUpdateGetFile frm = new frmUpdateGetFile();
			frm.SetGetFile(f);
			frm.ShowDialog();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Global.MainFormHandle = this.Handle.ToInt32();
			Global.AppMainFormHandle = Global.MainFormHandle;
			GlobalFace.mainFormHandle = Global.MainFormHandle;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Global.isAppNetVer && Global.IsEnableIM)
			{
				GlobalFace.TeamMessageForm = new frmTeamMessage();
				if (Global.IsIMMinimizeOnStart) GlobalFace.TeamMessageForm.WindowState = FormWindowState.Minimized;
				GlobalFace.TeamMessageForm.Show();
			}
			if (Global.IsEnableTrans && Global.transFormStyle >= 0)
			{
				ShowTransForm(Global.transFormStyle);
			}
			else
			{
				ShowForm(GlobalFace.WordQueryForm);
			}
		}

		/// <summary>
		/// 打开固定式(1)或浮动式(0)翻译窗口并连接文档程序；-1 为纯插件环境，不显示翻译窗口
		/// </summary>
		private void ShowTransForm(int style)
		{
			if (GlobalFace.frmFixedMain != null) { GlobalFace.frmFixedMain.Act_StopTrans(); GlobalFace.frmFixedMain.Close(); GlobalFace.frmFixedMain = null; }
			if (GlobalFace.frmFloatMain != null) { GlobalFace.frmFloatMain.Act_StopTrans(); GlobalFace.frmFloatMain.Close(); GlobalFace.frmFloatMain = null; }
			Global.transFormStyle = style;
			frmFixedTrans ff = null;
			if (style == 1)
			{
				ff = GlobalFace.frmFixedMain = new frmFixedTrans();
			}
			else if (style == 0)
			{
				ff = GlobalFace.frmFloatMain = new frmFloatTrans();
			}
			transData.AppHandle = Global.MainFormHandle;
			if (ff == null) return;
			ff.Show();
			if (Global.transDocType >= 1 && Global.transDocType <= 3)
			{
				ff.ConnectToFile();
			}
		}

		private static frmFixedTrans TransForm
		{
			get { return GlobalFace.frmFixedMain != null ? GlobalFace.frmFixedMain : GlobalFace.frmFloatMain; }
		}

		private static void ShowForm(Form form)
		{
			form.Show();
			form.BringToFront();
		}

		protected override void WndProc(ref Message m)
		{
			try
			{
				if (DoUserMessage(m.Msg, m.WParam.ToInt32())) return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// 处理一个用户消息，不是用户消息时返回 false
		/// </summary>
		private bool DoUserMessage(int msg, int wParam)
		{
			switch (msg)
			{
				case UserMessage.GETSOURCE:
					if (TransForm != null) TransForm.ShowSource(transData.Source);
					break;
				case UserMessage.SOURCEEND:
					if (TransForm != null) TransForm.Act_StopTrans();
					MessageBox.Show("文档翻译完毕！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				case UserMessage.TRANSSTOP:
				case UserMessage.STOPTRANSLATION:
					if (TransForm != null) TransForm.Act_StopTrans();
					break;
				case UserMessage.STARTTRANSLATION:
					if (TransForm == null) ShowTransForm(1);
					Global.RunTransAppMacro("Trans_GetSource");
					break;
				case UserMessage.CHANGETRANSFORMSTYLE:
					ShowTransForm(wParam);
					break;
				case UserMessage.DICTQUERY:
					ShowForm(GlobalFace.WordQueryForm);
					break;
				case UserMessage.SEGSEARCH:
					ShowForm(GlobalFace.SegQueryForm);
					break;
				case UserMessage.MEMQUERY:
					ShowForm(GlobalFace.MemQueryForm);
					break;
				case UserMessage.SWITCHGRASP:
					Global.IsTextGraspOn = !Global.IsTextGraspOn;
					break;
				case UserMessage.ADDWORD:
					GlobalFace.AddWordForm.SetWordName(Global.ShareWordName);
					GlobalFace.AddWordForm.SetWordMeaning(Global.ShareWordMeaning);
					ShowForm(GlobalFace.AddWordForm);
					break;
				case UserMessage.ADDTERM:
					GlobalFace.AddTermForm.SetWordName(Global.ShareWordName);
					GlobalFace.AddTermForm.SetWordMeaning(Global.ShareWordMeaning);
					ShowForm(GlobalFace.AddTermForm);
					break;
				case UserMessage.QUICKADDWORD:
					GlobalFace.QuickAddWordForm.SetTipText();
					ShowForm(GlobalFace.QuickAddWordForm);
					break;
				case UserMessage.QUICKADDTERM:
					GlobalFace.QuickAddTermForm.SetTipText();
					ShowForm(GlobalFace.QuickAddTermForm);
					break;
				case UserMessage.QUICKADDSENT:
					GlobalFace.QuickAddSentForm.SetTipText();
					ShowForm(GlobalFace.QuickAddSentForm);
					break;
				case UserMessage.ADDSENT:
					Check.frmAddSentEx addSent = new Check.frmAddSentEx();
					if (TransForm != null) { addSent.Source = Global.ShareWordName; addSent.Meaning = Global.ShareWordMeaning; }
					ShowForm(addSent);
					break;
				case UserMessage.DICTMANAGE:
					DictManager.frmDictManagerBegin dictBegin = new DictManager.frmDictManagerBegin();
					dictBegin.SelectFinished += new DictManager.frmDictManagerBegin.SelectHandle(DictManager.frmDictManager.Open);
					dictBegin.ShowDialog();
					break;
				case UserMessage.TERMMANAGE:
					TermManager.frmTermManagerBegin termBegin = new TermManager.frmTermManagerBegin();
					termBegin.SelectFinished += new TermManager.frmTermManagerBegin.SelectHandle(TermManager.frmTermManager.Open);
					termBegin.ShowDialog();
					break;
				case UserMessage.MEMMANAGE:
					MemManager.frmMemManagerBegin memBegin = new MemManager.frmMemManagerBegin();
					memBegin.SelectFinished += new MemManager.frmMemManagerBegin.SelectHandle(MemManager.frmMemManager.Open);
					memBegin.ShowDialog();
					break;
				case UserMessage.DATASETUP:
					new frmDatabaseSelect().ShowDialog();
					break;
				case UserMessage.LANGUAGESETUP:
					if (new frmLanguageSetup().ShowDialog() == DialogResult.OK) this.Text = "翻译助手" + Global.GetLanWayString();
					break;
				case UserMessage.SYSSETUP:
					GlobalFace.SetupForm.ShowDialog();
					break;
				case UserMessage.DOCCHECKER:
					new frmDocCheckerSetup().ShowDialog();
					break;
				case UserMessage.PREANALYZE:
					new frmPreAnalizeForWord().Show();
					break;
				case UserMessage.PRETRANSLATE:
					new frmPreTransForPowerPoint().Show();
					break;
				case UserMessage.GETTERM:
					new frmGetTermForWord().Show();
					break;
				case UserMessage.REGISTER:
					new frmRegister().ShowDialog();
					break;
				case UserMessage.SHOWABOUT:
					new frmAbout().ShowDialog();
					break;
				case UserMessage.TEAMMESSAGE:
					if (GlobalFace.TeamMessageForm == null || GlobalFace.TeamMessageForm.IsDisposed) GlobalFace.TeamMessageForm = new frmTeamMessage();
					ShowForm(GlobalFace.TeamMessageForm);
					break;
				case UserMessage.MARKPROJECT:
					if (GlobalFace.MarkProject == null || GlobalFace.MarkProject.IsDisposed) GlobalFace.MarkProject = new frmMarkProject();
					ShowForm(GlobalFace.MarkProject);
					break;
				case UserMessage.TASKREPORT:
					if (!Global.IsTransWithProject)
					{
						MessageBox.Show("当前没有选择项目任务！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					}
					frmTaskReport report = new frmTaskReport();
					report.TaskId = Global.TaskId;
					report.ShowDialog();
					break;
				case UserMessage.EXITAPP:
					this.Close();
					break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// 例句库浏览：选择一个记忆库，在例句浏览窗口中显示它
		/// </summary>
		private void mnuMemViewer_Click(object sender, EventArgs e)
		{
			MemManager.frmMemViewerBegin frm = new MemManager.frmMemViewerBegin();
			frm.SelectFinished += delegate(object s, MemManager.frmMemViewerBegin.SelectEventArgs a)
			{
				if (a.Engine == null) return;
				MemManager.frmMemViewer viewer = new MemManager.frmMemViewer();
				viewer.SetEngine(a.Engine);
				viewer.Show();
			};
			frm.ShowDialog();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (TransForm != null) TransForm.Act_StopTrans();
			if (Global.isAppNetVer) GlobalNetEngines.netEngine.Logout(0, "");
			base.OnFormClosed(e);
			Application.Exit();
		}
	}
}
