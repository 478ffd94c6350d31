using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using model;

namespace WelraNor
{
	/// <summary>
	/// 词义选择窗口：列出原文词汇的各个译文，单击译文把它送到译文框中
	/// </summary>
	public class frmWordSelect : System.Windows.Forms.Form
	{
		/// <summary>术语译文的颜色</summary>
		public Color ItemColor = Color.Blue;
		private Label lblWord;
		private CheckBox chbxFixed;
		private CheckBox chbxAutoClose;
		private FlowLayoutPanel pnlMeanings;
		private string wordName = "";

		public frmWordSelect()
		{
			this.Text = "词义选择";
			this.Font = new Font("宋体", 9F);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.StartPosition = FormStartPosition.Manual;
			this.Size = new Size(260, 220);
			lblWord = new Label();
			lblWord.Dock = DockStyle.Top;
			lblWord.Height = 22;
			lblWord.Font = new Font("宋体", 10.5F, FontStyle.Bold);
			Panel pnlBottom = new Panel();
			pnlBottom.Dock = DockStyle.Bottom;
			pnlBottom.Height = 24;
			chbxFixed = new CheckBox();
			chbxFixed.Text = "固定位置";
			chbxFixed.Location = new Point(4, 2);
			chbxFixed.AutoSize = true;
			chbxAutoClose = new CheckBox();
			chbxAutoClose.Text = "自动关闭";
			chbxAutoClose.Checked = true;
			chbxAutoClose.Location = new Point(100, 2);
			chbxAutoClose.AutoSize = true;
			pnlBottom.Controls.Add(chbxFixed);
			pnlBottom.Controls.Add(chbxAutoClose);
			pnlMeanings = new FlowLayoutPanel();
			pnlMeanings.Dock = DockStyle.Fill;
			pnlMeanings.FlowDirection = FlowDirection.TopDown;
			pnlMeanings.WrapContents = false;
			pnlMeanings.AutoScroll = true;
			this.Controls.Add(pnlMeanings);
			this.Controls.Add(pnlBottom);
			this.Controls.Add(lblWord);
		}

		/// <summary>是否固定窗口位置</summary>
		public bool IsFormPosFixed
		{
			get { return chbxFixed.Checked; }
		}

		/// <summary>选中译文或鼠标移开后是否自动关闭</summary>
		public bool IsFormAutoClose
		{
			get { return chbxAutoClose.Checked; }
		}

		/// <summary>
		/// 显示词汇及其译文：先从原文框已查到的词条中找，找不到再查本地词典、术语库和系统词典
		/// </summary>
		public void SetWordCaption(string word)
		{
			wordName = word == null ? "" : word.Trim();
			lblWord.Text = wordName;
			ArrayList names = Share.GetEvolveWords(wordName, Global.SourceLanInfo);
			names.Insert(0, wordName);
			ArrayList found = new ArrayList();
			foreach (Word w in GlobalFace.wordBox.WordMeaningList)
			{
				foreach (string name in names)
				{
					if (string.Compare(w.Name.Trim(), name.Trim(), true) == 0) found.Add(w);
				}
			}
			if (found.Count < 1 && wordName.Length > 0)
			{
				found.AddRange(GlobalEngines.termEngines.SearchWord(wordName, Global.SourceLan, Global.TargetLan));
				found.AddRange(GlobalEngines.dictEngines.SearchWord(wordName, Global.SourceLan, Global.TargetLan));
				found.AddRange(GlobalEngines.sysDictEngines.SearchWord(wordName, Global.SourceLan, Global.TargetLan));
			}
			ArrayList meanings = new ArrayList();
			foreach (Word w in found)
			{
				string item = w.Types + "|" + w.Meaning.Trim();
				if (!meanings.Contains(item)) meanings.Add(item);
			}
			Share.AddLastClickToMeanings(wordName, ref meanings);

			pnlMeanings.Controls.Clear();
			for (int i = 0; i < meanings.Count; i++)
			{
				Label lbl = new Label();
				lbl.AutoSize = true;
				lbl.Text = Share.Get2String((string)meanings[i], '|');
				lbl.ForeColor = Share.Get1String((string)meanings[i], '|') == "2" ? ItemColor : Color.Black;
				lbl.Cursor = Cursors.Hand;
				lbl.Click += new EventHandler(lblMeaning_Click);
				pnlMeanings.Controls.Add(lbl);
			}
		}

		private void lblMeaning_Click(object sender, EventArgs e)
		{
			string meaning = ((Label)sender).Text;
			if (GlobalFace.edtMeaningContent != null)
			{
				GlobalFace.CopyMeaningToRichTextBox(meaning, GlobalFace.edtMeaningContent, false);
			}
			if (wordName.Length > 0 && !Share.IsWordASpecialChar(wordName))
			{
				Global.clickEngine.SetLastClick(wordName, meaning);
			}
			if (IsFormAutoClose) this.Hide();
		}

		/// <summary>
		/// 关闭时只隐藏，窗口由 GlobalFace 共用
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason != CloseReason.ApplicationExitCall)
			{
				e.Cancel = true;
				this.Hide();
			}
			base.OnFormClosing(e);
		}
	}
}
