using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 词汇显示窗体
	/// </summary>
	public class frmWordShow : System.Windows.Forms.Form
	{
		public frmWordShow()
		{
			this.Text = "词汇";
			this.ShowInTaskbar = false;
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
		}
	}
}
