using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 系统设置：修改 AppMain.cfg 中由 Global.InitApp 读取的设置
	/// </summary>
	public class frmSetup : System.Windows.Forms.Form
	{
		//配置文件中的键及其说明
		private static readonly string[] BoolKeys = {
			"SaveWordToLocalBase", "SaveTermToLocalBase", "SaveSentToLocalBase", "IsAutoSelectMTResult",
			"IsWordBoxShowShortCut", "IsWordBoxShowWordMeaning", "IsWordBoxLeftClickShowWordMeaningForm",
			"IsWordBoxLeftClickSendWordToTarget", "IsWordBoxMouseMoveShowWordMeaningForm" };
		private static readonly string[] BoolNames = {
			"增加的词汇保存到本地库", "增加的术语保存到本地库", "增加的句子保存到本地库", "自动采用机器翻译结果",
			"原文显示快捷键", "原文显示词义", "单击原文词汇显示词义窗口",
			"单击原文词汇送到译文", "鼠标移到原文词汇上显示词义窗口" };
		private CheckBox[] chbxBools = new CheckBox[BoolKeys.Length];
		private NumericUpDown numMinSimilarity;
		private NumericUpDown numMaxSentNum;
		private Button btnOk;
		private Button btnCancel;

		public frmSetup()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.Text = "系统设置";
			this.Font = new Font("宋体", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			int top = 12;
			for (int i = 0; i < BoolKeys.Length; i++)
			{
				chbxBools[i] = new CheckBox();
				chbxBools[i].Text = BoolNames[i];
				chbxBools[i].Location = new Point(16, top);
				chbxBools[i].Size = new Size(300, 20);
				this.Controls.Add(chbxBools[i]);
				top += 24;
			}
			numMinSimilarity = AddNumber("最低匹配率(%)", 0, 100, ref top);
			numMaxSentNum = AddNumber("最多匹配句子数", 1, 1000, ref top);
			btnOk = new Button();
			btnOk.Text = "确定";
			btnOk.Location = new Point(160, top + 6);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.Location = new Point(245, top + 6);
			btnCancel.DialogResult = DialogResult.Cancel;
			this.ClientSize = new Size(340, top + 40);
			this.Controls.Add(btnOk);
			this.Controls.Add(btnCancel);
			this.AcceptButton = btnOk;
			this.CancelButton = btnCancel;
			this.Load += new EventHandler(frmSetup_Load);
		}

		private NumericUpDown AddNumber(string caption, int min, int max, ref int top)
		{
			Label lbl = new Label();
			lbl.Text = caption;
			lbl.Location = new Point(16, top + 3);
			lbl.Size = new Size(150, 20);
			NumericUpDown num = new NumericUpDown();
			num.Minimum = min;
			num.Maximum = max;
			num.Location = new Point(170, top);
			num.Size = new Size(80, 20);
			this.Controls.Add(lbl);
			this.Controls.Add(num);
			top += 26;
			return num;
		}

		private void frmSetup_Load(object sender, EventArgs e)
		{
			bool[] values = GetGlobalValues();
			for (int i = 0; i < BoolKeys.Length; i++)
			{
				chbxBools[i].Checked = values[i];
			}
			numMinSimilarity.Value = Math.Max(0, Math.Min(100, Global.MinSimilarity));
			numMaxSentNum.Value = Math.Max(1, Math.Min(1000, Global.MaxSentNum));
		}

		private static bool[] GetGlobalValues()
		{
			return new bool[] { Global.IsSaveWordToLocalBase, Global.IsSaveTermToLocalBase, Global.IsSaveSentToLocalBase,
				Global.IsAutoSelectMTResult, Global.IsWordBoxShowShortCut, Global.IsWordBoxShowWordMeaning,
				Global.IsWordBoxLeftClickShowWordMeaningForm, Global.IsWordBoxLeftClickSendWordToTarget,
				Global.IsWordBoxMouseMoveShowWordMeaningForm };
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string wcfg = Global.CurrentAppPath + "/" + Global.AppMainConfigFile;
			for (int i = 0; i < BoolKeys.Length; i++)
			{
				Global.cfgEngine.SetBoolValue(wcfg, BoolKeys[i], chbxBools[i].Checked);
			}
			Global.cfgEngine.SetIntValue(wcfg, "MinSimilarity", (int)numMinSimilarity.Value);
			Global.cfgEngine.SetIntValue(wcfg, "MaxSentNum", (int)numMaxSentNum.Value);

			Global.IsSaveWordToLocalBase = chbxBools[0].Checked;
			Global.IsSaveTermToLocalBase = chbxBools[1].Checked;
			Global.IsSaveSentToLocalBase = chbxBools[2].Checked;
			Global.IsAutoSelectMTResult = chbxBools[3].Checked;
			Global.IsWordBoxShowShortCut = chbxBools[4].Checked;
			Global.IsWordBoxShowWordMeaning = chbxBools[5].Checked;
			Global.IsWordBoxLeftClickShowWordMeaningForm = chbxBools[6].Checked;
			Global.IsWordBoxLeftClickSendWordToTarget = chbxBools[7].Checked;
			Global.IsWordBoxMouseMoveShowWordMeaningForm = chbxBools[8].Checked;
			Global.MinSimilarity = (int)numMinSimilarity.Value;
			Global.MaxSentNum = (int)numMaxSentNum.Value;
			this.DialogResult = DialogResult.OK;
			this.Hide();
		}
	}
}
