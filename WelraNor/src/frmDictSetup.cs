using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 专业筛选：选择查询词典时使用的领域，保存在 AppMain.cfg 的 SelectedDomains 中（"-1" 表示全部）
	/// </summary>
	public class frmDictSetup : System.Windows.Forms.Form
	{
		private CheckedListBox lstDomains;
		private CheckBox chbxAll;

		public frmDictSetup()
		{
			this.Text = "专业筛选";
			lstDomains = frmSysDatabaseSelect.InitSelectForm(this, new EventHandler(btnOk_Click));
			chbxAll = new CheckBox();
			chbxAll.Text = "全部领域";
			chbxAll.Location = new Point(12, lstDomains.Bottom + 8);
			chbxAll.CheckedChanged += new EventHandler(chbxAll_CheckedChanged);
			this.Controls.Add(chbxAll);
			lstDomains.DisplayMember = "name";
			lstDomains.Items.AddRange(Global.Domains);
			bool isAll = Global.SelectedDomains == "-1";
			for (int i = 0; i < Global.Domains.Length; i++)
			{
				lstDomains.SetItemChecked(i, isAll || Array.IndexOf(Global.SelectedDomainArr, Global.Domains[i]) >= 0);
			}
			chbxAll.Checked = isAll;
		}

		private void chbxAll_CheckedChanged(object sender, EventArgs e)
		{
			lstDomains.Enabled = !chbxAll.Checked;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string ids = "";
			foreach (model.Domain d in lstDomains.CheckedItems)
			{
				ids += (ids.Length > 0 ? "," : "") + d.id;
			}
			if (chbxAll.Checked || ids.Length < 1) ids = "-1";
			Global.SelectedDomains = ids;
			Global.SelectedDomainArr = ids == "-1" ? Global.Domains : Global.GetDomainArrByDomainIds(ids, Global.Domains);
			Global.cfgEngine.SetStrValue(Global.CurrentAppPath + "/" + Global.AppMainConfigFile, "SelectedDomains", ids);
			this.DialogResult = DialogResult.OK;
		}
	}
}
