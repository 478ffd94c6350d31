using System;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 程序入口：初始化语种，显示启动选项，加载设置和数据库引擎，然后运行主窗体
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
		/// 启动过程，在启动选项中取消时返回 false
		/// </summary>
		public static bool Start(string appPath)
		{
			Global.CurrentAppPath = appPath;
			Global.InitLanguage();
			if (new frmBeginB().ShowDialog() != DialogResult.OK) return false;
			Global.InitApp();
			Global.InitAppLocal();
			GlobalEngines.InitDataEngines();
			Global.GetLocalDeWayEngineNames(Global.UserName, Global.SourceLan, Global.TargetLan);
			return true;
		}
	}
}
