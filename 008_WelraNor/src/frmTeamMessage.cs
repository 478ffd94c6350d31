namespace WelraNor
{
	/// <summary>
	/// 团队消息窗体
	/// </summary>
	public class frmTeamMessage : System.Windows.Forms.Form
	{
	}
}
