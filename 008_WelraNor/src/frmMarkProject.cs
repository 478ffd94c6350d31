namespace WelraNor
{
	/// <summary>
	/// 项目评分窗体
	/// </summary>
	public class frmMarkProject : System.Windows.Forms.Form
	{
	}
}
