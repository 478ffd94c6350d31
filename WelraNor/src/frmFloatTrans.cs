using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 浮动式翻译窗口：与固定式翻译窗口相同的翻译功能，窗口较小、浮在文档之上，可随意移动
	/// </summary>
	public class frmFloatTrans : frmFixedTrans
	{
		public frmFloatTrans()
		{
			// Mono 不在工具窗口上显示主菜单，所以用普通的可调边框
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.TopMost = true;
			this.Size = new Size(860, 360);
			this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - 880, Screen.PrimaryScreen.WorkingArea.Height - 380);
		}
	}
}
