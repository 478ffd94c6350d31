using System.Windows.Forms;

namespace DocumentBusiness
{
	/// <summary>
	/// 下载任务稿件：与提交稿件相同的稿件列表，只能下载
	/// </summary>
	public class frmTaskGetDoc : frmTaskAddDoc
	{
		public frmTaskGetDoc()
		{
			this.Text = "下载稿件";
			foreach (Control c in this.Controls.Find("btnAdd", true)) c.Visible = false;
			foreach (Control c in this.Controls.Find("btnDelete", true)) c.Visible = false;
			foreach (Control c in this.Controls.Find("lblNote", true)) c.Visible = false;
			foreach (Control c in this.Controls.Find("gbxUser", true)) c.Text = "稿件列表";
			foreach (Control c in this.Controls.Find("lvList", true))
			{
				if (c.ContextMenu == null) continue;
				foreach (MenuItem mi in c.ContextMenu.MenuItems)
				{
					// 只保留下载
					mi.Visible = mi.Text.IndexOf("下载") >= 0;
				}
			}
		}
	}
}
