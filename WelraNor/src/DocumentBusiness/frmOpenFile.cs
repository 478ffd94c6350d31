using System.IO;
using System.Windows.Forms;
using WelraNor;

namespace DocumentBusiness
{
	/// <summary>
	/// 打开稿件：下载到临时目录后用关联的程序打开
	/// </summary>
	public class frmOpenFile : frmGetFile
	{
		public frmOpenFile()
		{
			this.Text = "打开稿件";
		}

		protected override void Act_GetFile()
		{
			string path = Path.Combine(Path.GetTempPath(), "WelraNor");
			Directory.CreateDirectory(path);
			string fileName = Path.Combine(path, Share.GetFileNameFromWholeName(getFile.name));
			if (!DoGetFile(fileName))
			{
				MessageBox.Show("下载过程中发生错误，不能打开文件。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (ShellHelper.RunApp(fileName, "", true) < 0)
			{
				MessageBox.Show("没有可以打开该文件的程序，文件已被保存到 " + fileName, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
