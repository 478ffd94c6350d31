using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 汇报任务进度：把任务的完成进度（0-100%）保存到服务器，任务详细信息中显示“我的进度”
	/// </summary>
	public class frmTaskReport : System.Windows.Forms.Form
	{
		public int TaskId = -1;
		private model.ProState proState = null;
		private Label lblTask;
		private NumericUpDown edtFinishRate;

		public frmTaskReport()
		{
			this.Text = "汇报任务进度";
			this.Font = new Font("宋体", 9F);
			this.ClientSize = new Size(360, 120);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			lblTask = new Label();
			lblTask.SetBounds(12, 12, 336, 36);
			Label lbl = new Label();
			lbl.Text = "完成进度(%)";
			lbl.SetBounds(12, 54, 80, 20);
			edtFinishRate = new NumericUpDown();
			edtFinishRate.Minimum = 0;
			edtFinishRate.Maximum = 100;
			edtFinishRate.SetBounds(96, 52, 80, 20);
			Button btnOk = new Button();
			btnOk.Text = "汇报";
			btnOk.SetBounds(184, 86, 76, 26);
			btnOk.Click += new EventHandler(btnOk_Click);
			Button btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(272, 86, 76, 26);
			this.Controls.AddRange(new Control[] { lblTask, lbl, edtFinishRate, btnOk, btnCancel });
			this.CancelButton = btnCancel;
			this.Load += new EventHandler(frmTaskReport_Load);
		}

		private void frmTaskReport_Load(object sender, EventArgs e)
		{
			proState = Global.netProEngine.GetProStateById(TaskId);
			if (proState == null)
			{
				lblTask.Text = "没有找到该任务。";
				edtFinishRate.Enabled = false;
				return;
			}
			model.Project pro = Global.netProEngine.GetProjectById(proState.projectId);
			lblTask.Text = string.Format("项目：{0}\r\n任务：{1} {2}", pro == null ? "" : pro.name, proState.workType, proState.exStringB);
			edtFinishRate.Value = Math.Max(0, Math.Min(100, proState.finishRate));
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (proState == null) return;
			proState.finishRate = (int)edtFinishRate.Value;
			if (!Global.netProEngine.ModifyProState(proState))
			{
				MessageBox.Show("汇报失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Global.LastTaskReportTime = DateTime.Now.Ticks;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
