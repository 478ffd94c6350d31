namespace DocumentBusiness
{
	/// <summary>
	/// 项目公共文件：与下载任务稿件相同，位置在“公共”目录
	/// </summary>
	public class frmTaskPubDoc : frmTaskGetDoc
	{
		public frmTaskPubDoc()
		{
			this.Text = "项目公共文件";
		}
	}
}
