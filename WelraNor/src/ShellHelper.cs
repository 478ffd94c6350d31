/*
 * Starts an external program through System.Diagnostics.Process and returns its process ID, or -1
 * on failure.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml.Serialization;
namespace WelraNor
{
	/// <summary>
	/// 运行外部程序的辅助类
	/// </summary>
	public class ShellHelper
	{		
		/// <summary>
		/// 运行应用程序
		/// </summary>
		/// <param name="appName">程序名及路径</param>
		/// <param name="Arguments">程序参数</param>
		/// <returns>返回进程号(ID),-1表示失败</returns>


        public static int RunApp(string appName, string Arguments, bool isUseShell)
        {
            // Any exception while starting the program or reading Id leaves -1. Disposing proc
            // releases only the Process object; the started program keeps running.
            int i = -1;
            try
            {
                using (System.Diagnostics.Process proc = new System.Diagnostics.Process())
                {
                proc.StartInfo.UseShellExecute = isUseShell; 
                proc.StartInfo.FileName = appName;
                proc.StartInfo.Arguments = Arguments;
                proc.Start();
                i = proc.Id;
                }
            }
            catch { }//do nothing;
            return i;
        }

	}
}
