using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor.MemManager
{
	/// <summary>
	/// 例句浏览：选择一个本地记忆库，浏览其中的句对，或按词语查找包含它的句子
	/// </summary>
	public class frmMemViewer : System.Windows.Forms.Form
	{
		private ComboBox cbxEngine;
		private TextBox edtWord;
		private Button btnSearch;
		private ListView lvSents;
		/// <summary>最多显示的句子数</summary>
		private const int MaxShow = 500;

		public frmMemViewer()
		{
			this.Text = "例句浏览";
			this.Font = new Font("宋体", 9F);
			this.Size = new Size(680, 460);
			this.StartPosition = FormStartPosition.CenterScreen;
			Panel pnlTop = new Panel();
			pnlTop.Dock = DockStyle.Top;
			pnlTop.Height = 32;
			cbxEngine = new ComboBox();
			cbxEngine.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxEngine.Location = new Point(8, 6);
			cbxEngine.Width = 200;
			cbxEngine.Items.AddRange(GlobalEngines.memEngines.GetAllEngineNames());
			cbxEngine.SelectedIndexChanged += new EventHandler(cbxEngine_SelectedIndexChanged);
			edtWord = new TextBox();
			edtWord.Location = new Point(220, 6);
			edtWord.Width = 200;
			btnSearch = new Button();
			btnSearch.Text = "查找";
			btnSearch.Location = new Point(428, 5);
			btnSearch.Click += new EventHandler(btnSearch_Click);
			pnlTop.Controls.AddRange(new Control[] { cbxEngine, edtWord, btnSearch });
			lvSents = new ListView();
			lvSents.View = View.Details;
			lvSents.FullRowSelect = true;
			lvSents.Dock = DockStyle.Fill;
			lvSents.Columns.Add("序号", 50);
			lvSents.Columns.Add("原文", 290);
			lvSents.Columns.Add("译文", 290);
			this.Controls.Add(lvSents);
			this.Controls.Add(pnlTop);
			this.AcceptButton = btnSearch;
			if (cbxEngine.Items.Count > 0) cbxEngine.SelectedIndex = 0;
		}

		/// <summary>
		/// 显示指定记忆库的句子
		/// </summary>
		public void SetEngine(MemEngine.MemEngine engine)
		{
			int index = cbxEngine.Items.IndexOf(engine.Name);
			if (index >= 0) cbxEngine.SelectedIndex = index;
		}

		private MemEngine.MemEngine CurrentEngine
		{
			get { return cbxEngine.SelectedItem == null ? null : GlobalEngines.memEngines.GetEngineByName((string)cbxEngine.SelectedItem); }
		}

		private void cbxEngine_SelectedIndexChanged(object sender, EventArgs e)
		{
			MemEngine.MemEngine engine = CurrentEngine;
			ShowSents(engine == null ? new model.Sent[0] : engine.GetTopSentsByCondition("1=1", MaxShow));
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			string word = edtWord.Text.Trim();
			if (word.Length < 1 || cbxEngine.SelectedItem == null)
			{
				cbxEngine_SelectedIndexChanged(sender, e);
				return;
			}
			ShowSents(GlobalEngines.memEngines.GetIncludeSents(word, Global.SourceLan, Global.TargetLan, MaxShow, (string)cbxEngine.SelectedItem));
		}

		private void ShowSents(model.Sent[] sents)
		{
			lvSents.BeginUpdate();
			lvSents.Items.Clear();
			for (int i = 0; i < sents.Length; i++)
			{
				ListViewItem item = new ListViewItem((i + 1).ToString());
				item.SubItems.Add(sents[i].Source);
				item.SubItems.Add(sents[i].Meaning);
				item.Tag = sents[i];
				lvSents.Items.Add(item);
			}
			lvSents.EndUpdate();
		}
	}
}
