using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 项目评分窗体：列出项目成员的任务和评分；项目经理（或可评分的用户）用 frmAddMark 评分、删除评分，其他人只能查看
	/// </summary>
	public class frmMarkProject : System.Windows.Forms.Form
	{
		private ComboBox cbxProject;
		private ListView lvMember;
		private Button btnMark;
		private Button btnDelete;

		public frmMarkProject()
		{
			this.Text = "项目评分";
			this.Font = new Font("宋体", 9F);
			this.ClientSize = new Size(560, 330);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			Label lbl = new Label();
			lbl.Text = "项目";
			lbl.SetBounds(8, 12, 40, 20);
			cbxProject = new ComboBox();
			cbxProject.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxProject.DisplayMember = "Text";
			cbxProject.SetBounds(50, 8, 300, 20);
			cbxProject.SelectedIndexChanged += delegate { LoadMembers(); };
			lvMember = new ListView();
			lvMember.View = View.Details;
			lvMember.FullRowSelect = true;
			lvMember.HideSelection = false;
			lvMember.MultiSelect = false;
			foreach (string col in new string[] { "成员", "工作", "总体", "原文", "语言", "术语", "排版", "说明" })
			{
				lvMember.Columns.Add(col, col == "说明" ? 120 : 60);
			}
			lvMember.SetBounds(8, 36, 544, 250);
			lvMember.DoubleClick += new EventHandler(btnMark_Click);
			btnMark = AddButton("评分", 296, new EventHandler(btnMark_Click));
			btnDelete = AddButton("删除评分", 384, new EventHandler(btnDelete_Click));
			AddButton("关闭", 472, delegate { Close(); });
			this.Controls.AddRange(new Control[] { lbl, cbxProject, lvMember });
			this.Load += new EventHandler(frmMarkProject_Load);
		}

		private Button AddButton(string text, int left, EventHandler click)
		{
			Button btn = new Button();
			btn.Text = text;
			btn.SetBounds(left, 294, 80, 26);
			btn.Click += click;
			this.Controls.Add(btn);
			return btn;
		}

		/// <summary>
		/// 用户管理的项目，加上当前翻译的项目
		/// </summary>
		private void frmMarkProject_Load(object sender, EventArgs e)
		{
			cbxProject.Items.Clear();
			string condition = string.Format("projectManager='{0}'", Global.UserName.Replace("'", "''"));
			if (Global.IsTransWithProject) condition += " or id=" + Global.ProjectId;
			foreach (model.Project pro in Global.netProEngine.GetProjectByCondition(condition))
			{
				ListViewItem item = new ListViewItem(pro.code + " " + pro.name);
				item.Tag = pro;
				cbxProject.Items.Add(item);
			}
			if (cbxProject.Items.Count > 0) cbxProject.SelectedIndex = 0;
		}

		private model.Project SelectedProject
		{
			get { return cbxProject.SelectedItem == null ? null : (model.Project)((ListViewItem)cbxProject.SelectedItem).Tag; }
		}

		/// <summary>
		/// 评分人：项目经理或可评分的用户为 1，其他人为 3（只能查看）
		/// </summary>
		public int ManagerType
		{
			get
			{
				model.Project pro = SelectedProject;
				return pro != null && (Global.IsCanMarkProject || pro.projectManager.ToLower() == Global.UserName.ToLower()) ? 1 : 3;
			}
		}

		/// <summary>
		/// 项目的每个任务一行，带该成员的评分
		/// </summary>
		private void LoadMembers()
		{
			lvMember.Items.Clear();
			model.Project pro = SelectedProject;
			if (pro == null) return;
			model.ProMark[] marks = Share.GetProMark(pro.id);
			foreach (model.ProState state in Global.netProEngine.GetProStateByCondition("ProjectId=" + pro.id))
			{
				ListViewItem li = new ListViewItem(Global.GetUserTrueNameByName(state.userName));
				li.Tag = state;
				li.SubItems.Add(state.workType);
				foreach (model.ProMark mark in marks)
				{
					if (mark.userName.ToLower() != state.userName.ToLower()) continue;
					foreach (int m in new int[] { mark.extMark, mark.sourceMark, mark.languageMark, mark.termMark, mark.dptMark })
					{
						li.SubItems.Add(m > 0 ? m.ToString() : "");
					}
					li.SubItems.Add(mark.remark);
					break;
				}
				lvMember.Items.Add(li);
			}
			btnDelete.Enabled = ManagerType == 1;
		}

		private void btnMark_Click(object sender, EventArgs e)
		{
			if (lvMember.SelectedItems.Count < 1)
			{
				MessageBox.Show("请选择一个成员！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			model.ProState state = (model.ProState)lvMember.SelectedItems[0].Tag;
			frmAddMark frm = new frmAddMark();
			frm.ProjectId = SelectedProject.id;
			frm.ProjectName = SelectedProject.name;
			frm.UserId = state.userId;
			frm.UserName = state.userName;
			frm.ManagerType = ManagerType;
			if (frm.ShowDialog() == DialogResult.OK) LoadMembers();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (lvMember.SelectedItems.Count < 1 || ManagerType != 1) return;
			if (MessageBox.Show("确实要删除该成员的评分吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			Share.DeleteProMark(SelectedProject.id, ((model.ProState)lvMember.SelectedItems[0].Tag).userName);
			LoadMembers();
		}
	}
}
