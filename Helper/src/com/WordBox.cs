using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using model;

namespace com
{
	/// <summary>
	/// 原文词汇显示框：把一个句子分成词汇逐个显示，词汇下方显示其译文，术语用术语颜色显示。
	/// 词汇的译文按“即时查询”的设置从本地词典、术语库、系统词典和网络词典中查得。
	/// 每个词汇和译文都是一个 Label，其 TabIndex 为词汇的序号。
	/// </summary>
	public class WordBox : UserControl
	{
		#region 颜色、字体和显示方式
		public Color TermColor = Color.Blue;
		public Color WordColor = Color.Black;
		public Color WordMeaningColor = Color.Purple;
		public Color DisplayControlColor
		{
			get { return BackColor; }
			set { BackColor = value; }
		}
		public Font WordFont
		{
			get { return _wordFont; }
			set { _wordFont = value; Refresh(); }
		}
		private Font _wordFont = new Font("宋体", 10.5F);
		/// <summary>是否在词汇前显示序号</summary>
		public bool IsShowShortCut = true;
		/// <summary>是否在词汇下方显示译文</summary>
		public bool IsShowMeaning = true;

		public bool IsWordMouseMoveShowWordMeaningForm = true;
		public bool IsWordLeftClickShowWordMeaningForm = true;
		public bool IsWordLeftClickSendWordToTarget = false;
		#endregion

		#region 即时查询的设置及使用的引擎
		public bool IsSearchLocalDictInTime = true;
		public bool IsSearchLocalTermInTime = true;
		public bool IsSearchSystemDictInTime = true;
		public bool IsSearchNetDictInTime = false;
		public bool IsSearchNetTermInTime = false;
		public bool IsSearchNetSystemDictInTime = false;

		public DictEngine.DictEngines DictEngines = null;
		public TermEngine.TermEngines TermEngines = null;
		public SysDictEngine.SysDictEngines SysDictEngines = null;
		public NetDictEngine.NetDictEngine NetDictEngine = null;

		public LanguageInfo SourceLanInfo = new LanguageInfo();
		public LanguageInfo TargetLanInfo = new LanguageInfo();
		#endregion

		#region 标签事件，发送者为被操作的 Label
		public event EventHandler WordClick;
		public event EventHandler WordMouseHover;
		public event EventHandler WordMouseLeave;
		public event EventHandler WordMeaningClick;
		public event EventHandler WordMeaningMouseHover;
		public event EventHandler WordMeaningMouseLeave;
		#endregion

		/// <summary>当前句子中查到的所有词条(model.Word)</summary>
		public ArrayList WordMeaningList = new ArrayList();
		/// <summary>当前句子中的术语：键为术语名，值为 model.Word</summary>
		public SortedList TermWordList = new SortedList();

		private ArrayList words = new ArrayList();
		private ArrayList wordLabels = new ArrayList();
		private ArrayList selected = new ArrayList();

		public WordBox()
		{
			AutoScroll = true;
			BackColor = Color.White;
		}

		/// <summary>
		/// 显示一个句子：分词、查询译文并重新排列
		/// </summary>
		public void ShowSource(string source)
		{
			words.Clear();
			selected.Clear();
			WordMeaningList.Clear();
			TermWordList.Clear();
			ArrayList tokens = SplitTokens(source == null ? "" : source);
			string sep = SourceLanInfo.IsSpacedLanguage ? " " : "";
			int maxLen = SourceLanInfo.IsSpacedLanguage ? 4 : 6;
			int i = 0;
			while (i < tokens.Count)
			{
				int n = Math.Min(maxLen, tokens.Count - i);
				Word[] found = new Word[0];
				string name = (string)tokens[i];
				// 从最长的词组开始查找，找不到则只取一个词
				for (; n > 1; n--)
				{
					name = string.Join(sep, (string[])tokens.GetRange(i, n).ToArray(typeof(string)));
					found = SearchWord(name);
					if (found.Length > 0) break;
				}
				if (n <= 1)
				{
					n = 1;
					name = (string)tokens[i];
					found = Share.IsWordASpecialChar(name) || Share.IsWordABiaoDianChar(name) ? new Word[0] : SearchWord(name);
					if (found.Length < 1)
					{
						foreach (string evolve in Share.GetEvolveWords(name, SourceLanInfo))
						{
							found = SearchWord(evolve);
							if (found.Length > 0) break;
						}
					}
				}
				words.Add(name);
				foreach (Word w in found)
				{
					WordMeaningList.Add(w);
					if (w.Types == 2 && !TermWordList.ContainsKey(w.Name))
					{
						TermWordList.Add(w.Name, w);
					}
				}
				i += n;
			}
			Refresh();
		}

		/// <summary>
		/// 分成最小的词汇单位：以空格分词的语言按单词和标点，其它语言按字（连续的字母数字算一个）。
		/// 语言方向设置给的 WordSplitPatten 只匹配网址、数字、标点等特殊单位，不匹配一般的词，这里不用它
		/// </summary>
		private ArrayList SplitTokens(string source)
		{
			ArrayList tokens = new ArrayList();
			string pattern = SourceLanInfo.IsSpacedLanguage ? "[\\w'-]+|[^\\w\\s]" : "[A-Za-z0-9]+|[^\\sA-Za-z0-9]";
			foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(source, pattern))
			{
				if (m.Value.Trim().Length > 0) tokens.Add(m.Value.Trim());
			}
			return tokens;
		}

		/// <summary>
		/// 按即时查询的设置查询一个词的所有词条，术语在前
		/// </summary>
		private Word[] SearchWord(string name)
		{
			ArrayList result = new ArrayList();
			int s = SourceLanInfo.Id;
			int t = TargetLanInfo.Id;
			try
			{
				if (IsSearchLocalTermInTime && TermEngines != null) result.AddRange(TermEngines.SearchWord(name, s, t));
				if (IsSearchLocalDictInTime && DictEngines != null) result.AddRange(DictEngines.SearchWord(name, s, t));
				if ((IsSearchNetDictInTime || IsSearchNetTermInTime || IsSearchNetSystemDictInTime) && NetDictEngine != null)
				{
					result.AddRange(NetDictEngine.SearchWord(name, s, t, IsSearchNetSystemDictInTime, IsSearchNetTermInTime));
				}
				if (IsSearchSystemDictInTime && SysDictEngines != null) result.AddRange(SysDictEngines.SearchWord(name, s, t));
			}
			catch
			{ }
			// 一段文字在词典中查到的是其中出现的词条，这里只要同名的
			for (int i = result.Count - 1; i >= 0; i--)
			{
				if (string.Compare(((Word)result[i]).Name.Trim(), name, true) != 0) result.RemoveAt(i);
			}
			return (Word[])result.ToArray(typeof(Word));
		}

		/// <summary>
		/// 按当前的显示方式重新排列词汇标签
		/// </summary>
		public override void Refresh()
		{
			SuspendLayout();
			Controls.Clear();
			wordLabels.Clear();
			int x = 4, y = 4, lineHeight = 0;
			for (int i = 0; i < words.Count; i++)
			{
				string name = (string)words[i];
				Label lblWord = NewLabel(name, i, IsTerm(name) ? TermColor : WordColor);
				lblWord.Tag = BackColor;
				lblWord.Click += new EventHandler(Word_Click);
				lblWord.MouseHover += new EventHandler(Word_MouseHover);
				lblWord.MouseLeave += new EventHandler(Word_MouseLeave);
				wordLabels.Add(lblWord);
				int width = lblWord.PreferredWidth;
				Label lblShortCut = null;
				if (IsShowShortCut)
				{
					lblShortCut = NewLabel((i + 1).ToString(), i, Color.Gray);
					lblShortCut.Font = new Font(_wordFont.FontFamily, Math.Max(6F, _wordFont.Size - 3F));
					width += lblShortCut.PreferredWidth;
				}
				Label lblMeaning = null;
				if (IsShowMeaning)
				{
					lblMeaning = NewLabel(GetWordFirstMeaning(name), i, WordMeaningColor);
					lblMeaning.Click += new EventHandler(WordMeaning_Click);
					lblMeaning.MouseHover += new EventHandler(WordMeaning_MouseHover);
					lblMeaning.MouseLeave += new EventHandler(WordMeaning_MouseLeave);
					width = Math.Max(width, lblMeaning.PreferredWidth);
				}
				if (x > 4 && x + width > ClientSize.Width - 4)
				{
					x = 4;
					y += lineHeight + 6;
					lineHeight = 0;
				}
				int left = x;
				if (lblShortCut != null)
				{
					lblShortCut.Location = new Point(left, y);
					left += lblShortCut.PreferredWidth;
					Controls.Add(lblShortCut);
				}
				lblWord.Location = new Point(left, y);
				Controls.Add(lblWord);
				int height = lblWord.PreferredHeight;
				if (lblMeaning != null)
				{
					lblMeaning.Location = new Point(x, y + height);
					Controls.Add(lblMeaning);
					height += lblMeaning.PreferredHeight;
				}
				lineHeight = Math.Max(lineHeight, height);
				x += width + 8;
			}
			ResumeLayout();
			FreshSelectWordsPos();
			base.Refresh();
		}

		private Label NewLabel(string text, int index, Color color)
		{
			Label lbl = new Label();
			lbl.AutoSize = true;
			lbl.Font = _wordFont;
			lbl.Text = text;
			lbl.TabIndex = index;
			lbl.ForeColor = color;
			return lbl;
		}

		private bool IsTerm(string name)
		{
			foreach (string term in TermWordList.Keys)
			{
				if (string.Compare(term, name, true) == 0) return true;
			}
			return false;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (words.Count > 0) Refresh();
		}

		#region 标签事件
		private void Word_Click(object sender, EventArgs e)
		{
			int index = ((Label)sender).TabIndex;
			// 按住Ctrl时累加选择，否则只选中当前词汇
			if (OsApi.IsKeyDown(OsApi.VK_CONTROL))
			{
				if (selected.Contains(index)) selected.Remove(index);
				else selected.Add(index);
				selected.Sort();
			}
			else
			{
				selected.Clear();
				selected.Add(index);
			}
			if (WordClick != null) WordClick(sender, e);
		}

		private void Word_MouseHover(object sender, EventArgs e)
		{
			if (WordMouseHover != null) WordMouseHover(sender, e);
		}

		private void Word_MouseLeave(object sender, EventArgs e)
		{
			if (WordMouseLeave != null) WordMouseLeave(sender, e);
		}

		private void WordMeaning_Click(object sender, EventArgs e)
		{
			if (WordMeaningClick != null) WordMeaningClick(sender, e);
		}

		private void WordMeaning_MouseHover(object sender, EventArgs e)
		{
			if (WordMeaningMouseHover != null) WordMeaningMouseHover(sender, e);
		}

		private void WordMeaning_MouseLeave(object sender, EventArgs e)
		{
			if (WordMeaningMouseLeave != null) WordMeaningMouseLeave(sender, e);
		}
		#endregion

		/// <summary>
		/// 选中的词汇，按原文顺序连接
		/// </summary>
		public string SelectedWords
		{
			get
			{
				string result = "";
				foreach (int index in selected)
				{
					if (result.Length > 0 && SourceLanInfo.IsSpacedLanguage) result += " ";
					result += (string)words[index];
				}
				return result;
			}
		}

		/// <summary>
		/// 刷新选中词汇的显示
		/// </summary>
		public void FreshSelectWordsPos()
		{
			for (int i = 0; i < wordLabels.Count; i++)
			{
				((Label)wordLabels[i]).BackColor = selected.Contains(i) ? Color.LightGray : BackColor;
			}
		}

		public int GetWordsCount()
		{
			return words.Count;
		}

		public string GetWordNameByIndex(int index)
		{
			if (index < 0 || index >= words.Count) return "";
			return (string)words[index];
		}

		/// <summary>
		/// 从 begin 到 end 的词汇连成的词组
		/// </summary>
		public string GetWordNameByIndex(int begin, int end)
		{
			string result = "";
			for (int i = Math.Max(0, begin); i <= end && i < words.Count; i++)
			{
				if (result.Length > 0 && SourceLanInfo.IsSpacedLanguage) result += " ";
				result += (string)words[i];
			}
			return result;
		}

		public Label[] GetWordNameLabelsByIndex(int begin, int end)
		{
			ArrayList result = new ArrayList();
			for (int i = Math.Max(0, begin); i <= end && i < wordLabels.Count; i++)
			{
				result.Add(wordLabels[i]);
			}
			return (Label[])result.ToArray(typeof(Label));
		}

		public ArrayList GetWordNameList()
		{
			return new ArrayList(words);
		}

		/// <summary>
		/// 词汇的第一个译文（先找原形，再找变形词），没有时返回 ""
		/// </summary>
		public string GetWordFirstMeaning(string word)
		{
			ArrayList names = Share.GetEvolveWords(word, SourceLanInfo);
			names.Insert(0, word);
			foreach (string name in names)
			{
				foreach (Word w in WordMeaningList)
				{
					if (string.Compare(w.Name.Trim(), name.Trim(), true) == 0) return w.Meaning;
				}
			}
			return "";
		}
	}
}
