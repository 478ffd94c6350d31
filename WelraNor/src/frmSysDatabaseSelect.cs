using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 选择查询时使用的系统词典，保存在设置 Selected_SysDict 中（"-1" 表示全部）
	/// </summary>
	public class frmSysDatabaseSelect : System.Windows.Forms.Form
	{
		private CheckedListBox lstDicts;

		public frmSysDatabaseSelect()
		{
			this.Text = "选择系统词库";
			lstDicts = InitSelectForm(this, new EventHandler(btnOk_Click));
			string[] names = GlobalEngines.sysDictEngines.GetAllEngineNames();
			string selected = ";" + Global.SelectedSysDictEngineNames.ToLower() + ";";
			foreach (string name in names)
			{
				lstDicts.Items.Add(name, selected == ";-1;" || selected.IndexOf(";" + name.ToLower() + ";") >= 0);
			}
		}

		/// <summary>
		/// 选择窗体的公共布局：一个可勾选列表和确定、取消按钮，返回列表
		/// </summary>
		public static CheckedListBox InitSelectForm(Form form, EventHandler okHandler)
		{
			form.Font = new Font("宋体", 9F);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.StartPosition = FormStartPosition.CenterScreen;
			form.ClientSize = new Size(300, 300);
			CheckedListBox lst = new CheckedListBox();
			lst.CheckOnClick = true;
			lst.Location = new Point(12, 12);
			lst.Size = new Size(276, 220);
			Button btnOk = new Button();
			btnOk.Text = "确定";
			btnOk.Location = new Point(128, 266);
			btnOk.Click += okHandler;
			Button btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.Location = new Point(213, 266);
			btnCancel.DialogResult = DialogResult.Cancel;
			form.Controls.AddRange(new Control[] { lst, btnOk, btnCancel });
			form.AcceptButton = btnOk;
			form.CancelButton = btnCancel;
			return lst;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string names = "";
			foreach (string name in lstDicts.CheckedItems)
			{
				names += (names.Length > 0 ? ";" : "") + name;
			}
			if (lstDicts.CheckedItems.Count == lstDicts.Items.Count) names = "-1";
			Global.SelectedSysDictEngineNames = names;
			GlobalEngines.sysDictEngines.SelectedEngineNames = names;
			Global.appEngine.SetSettingValue("Selected_SysDict", names);
			this.DialogResult = DialogResult.OK;
		}
	}
}
