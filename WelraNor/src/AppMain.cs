using System;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 程序入口：初始化语种，显示启动选项，加载设置和数据库引擎，然后运行主窗体。
	/// 网络版（启动参数 isAppNetVer=true，VerCode=JX 或 LW）先登录服务器，再选择项目任务
	/// </summary>
	public class AppMain
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			if (Start(Application.StartupPath))
			{
				Application.Run(new frmMain());
			}
		}

		/// <summary>
		/// 启动过程，在登录、任务选择或启动选项中取消时返回 false
		/// </summary>
		public static bool Start(string appPath)
		{
			Global.CurrentAppPath = appPath;
			if (Global.isAppNetVer && !LoginNet()) return false;
			Global.InitLanguage();
			if (Global.isAppNetVer && Global.IsEnableProjectManager && new frmTaskBegin().ShowDialog() != DialogResult.OK) return false;
			if (new frmBeginB().ShowDialog() != DialogResult.OK) return false;
			Global.InitApp();
			Global.InitAppLocal();
			GlobalEngines.InitDataEngines();
			Global.GetLocalDeWayEngineNames(Global.UserName, Global.SourceLan, Global.TargetLan);
			if (Global.isAppNetVer) Global.GetNetDeWayEngineNames(Global.UserName, Global.SourceLan, Global.TargetLan, Global.IsTransWithProject, Global.IsCanSetNetDataBaseBySelf);
			return true;
		}

		/// <summary>
		/// 网络版登录（LW 版用 FrmLoginLW，其它用 FrmLoginJX），然后以登录用户初始化各网络引擎
		/// </summary>
		public static bool LoginNet()
		{
			Form login = Global.VerCode == "LW" ? (Form)new FrmLoginLW() : new FrmLoginJX();
			if (login.ShowDialog() != DialogResult.OK) return false;
			Global.InitNetEngine();
			Global.InitNetUserEngine();
			Global.InitNetDictEngine();
			Global.InitNetSentEngine();
			Global.InitNetDataFileEngine();
			Global.InitNetDBEngine();
			Global.LoadAllUsers(true);
			Global.LoadIMConfig();
			Global.LoadReportNoteConfig();
			return true;
		}
	}
}
