using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 选择当前语言方向使用的用户词典、术语库、记忆库及各自的主库，
	/// 保存在设置"源-目标_Dict/MainDict/Term/MainTerm/Mem/MainMem"中
	/// </summary>
	public class frmDatabaseSelect : System.Windows.Forms.Form
	{
		private static readonly string[] Kinds = { "Dict", "Term", "Mem" };
		private static readonly string[] Captions = { "用户词典", "术语库", "记忆库" };
		private CheckedListBox[] lsts = new CheckedListBox[3];
		private ComboBox[] cbxMains = new ComboBox[3];

		public frmDatabaseSelect()
		{
			this.Text = "选择用户词库 " + Global.GetLanWayString();
			this.Font = new Font("宋体", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(600, 330);
			string[] all = { GlobalEngines.dictEngines.GetEngineNames(Global.SourceLan, Global.TargetLan),
				GlobalEngines.termEngines.GetEngineNames(Global.SourceLan, Global.TargetLan),
				GlobalEngines.memEngines.GetEngineNames(Global.SourceLan, Global.TargetLan) };
			string[] selected = { Global.SelectedDictEngineNames, Global.SelectedTermEngineNames, Global.SelectedMemEngineNames };
			string[] mains = { Global.MainDictEngineName, Global.MainTermEngineName, Global.MainMemEngineName };
			for (int k = 0; k < 3; k++)
			{
				Label lbl = new Label();
				lbl.Text = Captions[k];
				lbl.Location = new Point(12 + k * 196, 10);
				lbl.AutoSize = true;
				lsts[k] = new CheckedListBox();
				lsts[k].CheckOnClick = true;
				lsts[k].Location = new Point(12 + k * 196, 30);
				lsts[k].Size = new Size(184, 200);
				Label lblMain = new Label();
				lblMain.Text = "主库(保存新增内容)";
				lblMain.Location = new Point(12 + k * 196, 240);
				lblMain.AutoSize = true;
				cbxMains[k] = new ComboBox();
				cbxMains[k].DropDownStyle = ComboBoxStyle.DropDownList;
				cbxMains[k].Location = new Point(12 + k * 196, 258);
				cbxMains[k].Size = new Size(184, 20);
				string sel = ";" + selected[k].ToLower() + ";";
				foreach (string name in all[k].Split(';'))
				{
					if (name.Trim().Length < 1) continue;
					lsts[k].Items.Add(name, sel == ";-1;" || sel.IndexOf(";" + name.ToLower() + ";") >= 0);
					cbxMains[k].Items.Add(name);
					if (string.Compare(name, mains[k], true) == 0) cbxMains[k].SelectedIndex = cbxMains[k].Items.Count - 1;
				}
				this.Controls.AddRange(new Control[] { lbl, lsts[k], lblMain, cbxMains[k] });
			}
			Button btnOk = new Button();
			btnOk.Text = "确定";
			btnOk.Location = new Point(428, 296);
			btnOk.Click += new EventHandler(btnOk_Click);
			Button btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.Location = new Point(513, 296);
			btnCancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { btnOk, btnCancel });
			this.AcceptButton = btnOk;
			this.CancelButton = btnCancel;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string pre = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";
			for (int k = 0; k < 3; k++)
			{
				string names = "";
				foreach (string name in lsts[k].CheckedItems)
				{
					names += (names.Length > 0 ? ";" : "") + name;
				}
				Global.appEngine.SetSettingValue(pre + Kinds[k], names);
				if (cbxMains[k].SelectedItem != null)
				{
					Global.appEngine.SetSettingValue(pre + "Main" + Kinds[k], (string)cbxMains[k].SelectedItem);
				}
			}
			GlobalEngines.InitDataEngines();
			this.DialogResult = DialogResult.OK;
		}
	}
}
