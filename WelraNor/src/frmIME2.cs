/*
 * Shows a borderless, topmost popup that lists candidate meanings for text typed by the user, nine
 * per page. It reports the user's choices back to the window in ParentHandle through posted
 * messages. CreatePY fills PossibleWordList from the word box and, when language 2 is involved,
 * also fills a pinyin list. SetSourceCaptionByInput then picks a headword, builds MeaningList as
 * "type|meaning [domain]" strings and renders page 0 onto the labels; when nothing is found
 * locally and English input is allowed, the dictionary, term, online and system engines are
 * queried instead. LoadLabels, run from the Load event, must fill MeaningLables before any page is
 * rendered, and every render call shares the paging fields RecordCount, PageCount and PageIndex.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ComLib.FileDir;
using ComLib.PathDir;
using ComLib.Win32;
using DictEngine;
using CfgEngine;
using model;
using Excel=Microsoft.Office.Interop.Excel;
using WordBox;
using AppEngine;
using System.Collections.Generic;
using com;

namespace WelraNor
{
	/// <summary>
	/// frmIME2 的摘要说明。
	/// </summary>
	public class frmIME2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList imglstNav;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBar tbarNav;
		private System.Windows.Forms.ToolBarButton tbtnFirst;
		private System.Windows.Forms.ToolBarButton tbtnPrev;
		private System.Windows.Forms.ToolBarButton tbtnNext;
		private System.Windows.Forms.ToolBarButton tbtnLast;
		/// <summary>
		/// One pen, reused by every Paint call to draw the border, so no pen is created per
		/// repaint.
		/// </summary>
		private Pen DrawPen = new Pen(Color.Black);
		/// <summary>
		/// lbl0 to lbl8 show one page of meanings; lbl9 starts hidden and is never filled by
		/// LoadPageMeanings, because PageSize is 9.
		/// </summary>
		private System.Windows.Forms.Label lbl0;
		private System.Windows.Forms.Label lbl9;
		private System.Windows.Forms.Label lbl8;
		private System.Windows.Forms.Label lbl7;
		private System.Windows.Forms.Label lbl6;
		private System.Windows.Forms.Label lbl5;
		private System.Windows.Forms.Label lbl4;
		private System.Windows.Forms.Label lbl3;
		private System.Windows.Forms.Label lbl2;
		private System.Windows.Forms.Label lbl1;
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.Label lblName;

		//指定系列词列表
		ArrayList PossibleWordList = new ArrayList();
		//该系列词条的含义列表
		ArrayList MeaningList = new ArrayList();
		//记录数
		int RecordCount = 0;
		//每页的记录数
		int PageSize = 9;
		//总页数
		int PageCount = 0;
		//当前页Index
		int PageIndex = 0;
		//拼音列表
		ArrayList PYWordList = new ArrayList();
		//显示含义的标签数组
		Label[] MeaningLables = new Label[10];

		//用户输入
		string Input = "";
		//标题，主词
		string Source = "";
		//调用窗口的句柄
		public int ParentHandle = 0;
		//最前一次标签可以按NEXT.所有的法语单词标签都显示不出最前一次
		bool IsCanLastClick = false;
		//窗口默认宽度
		int DefFormWidth = 190;

		/// <summary>
		/// Only builds the controls; MeaningLables stays all null until the Load event runs
		/// LoadLabels.
		/// </summary>
		public frmIME2()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region WINDOWS 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIME2));
            this.imglstNav = new System.Windows.Forms.ImageList(this.components);
            this.tbarNav = new System.Windows.Forms.ToolBar();
            this.tbtnFirst = new System.Windows.Forms.ToolBarButton();
            this.tbtnPrev = new System.Windows.Forms.ToolBarButton();
            this.tbtnNext = new System.Windows.Forms.ToolBarButton();
            this.tbtnLast = new System.Windows.Forms.ToolBarButton();
            this.lbl0 = new System.Windows.Forms.Label();
            this.lbl8 = new System.Windows.Forms.Label();
            this.lbl7 = new System.Windows.Forms.Label();
            this.lbl6 = new System.Windows.Forms.Label();
            this.lbl5 = new System.Windows.Forms.Label();
            this.lbl4 = new System.Windows.Forms.Label();
            this.lbl3 = new System.Windows.Forms.Label();
            this.lbl2 = new System.Windows.Forms.Label();
            this.lbl1 = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lbl9 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // imglstNav
            // 
            this.imglstNav.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstNav.ImageStream")));
            this.imglstNav.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstNav.Images.SetKeyName(0, "");
            this.imglstNav.Images.SetKeyName(1, "");
            this.imglstNav.Images.SetKeyName(2, "");
            this.imglstNav.Images.SetKeyName(3, "");
            // 
            // tbarNav
            // 
            this.tbarNav.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.tbarNav.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tbtnFirst,
            this.tbtnPrev,
            this.tbtnNext,
            this.tbtnLast});
            this.tbarNav.ButtonSize = new System.Drawing.Size(32, 28);
            this.tbarNav.Divider = false;
            this.tbarNav.Dock = System.Windows.Forms.DockStyle.None;
            this.tbarNav.DropDownArrows = true;
            this.tbarNav.ImageList = this.imglstNav;
            this.tbarNav.Location = new System.Drawing.Point(122, 3);
            this.tbarNav.Name = "tbarNav";
            this.tbarNav.ShowToolTips = true;
            this.tbarNav.Size = new System.Drawing.Size(51, 26);
            this.tbarNav.TabIndex = 22;
            this.tbarNav.TabStop = true;
            this.tbarNav.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbarNav_ButtonClick);
            // 
            // tbtnFirst
            // 
            this.tbtnFirst.ImageIndex = 0;
            this.tbtnFirst.Name = "tbtnFirst";
            this.tbtnFirst.ToolTipText = "第一页";
            this.tbtnFirst.Visible = false;
            // 
            // tbtnPrev
            // 
            this.tbtnPrev.ImageIndex = 1;
            this.tbtnPrev.Name = "tbtnPrev";
            this.tbtnPrev.ToolTipText = "上一页";
            // 
            // tbtnNext
            // 
            this.tbtnNext.ImageIndex = 2;
            this.tbtnNext.Name = "tbtnNext";
            this.tbtnNext.ToolTipText = "下一页";
            // 
            // tbtnLast
            // 
            this.tbtnLast.ImageIndex = 3;
            this.tbtnLast.Name = "tbtnLast";
            this.tbtnLast.ToolTipText = "最后页";
            this.tbtnLast.Visible = false;
            // 
            // lbl0
            // 
            this.lbl0.AutoSize = true;
            this.lbl0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl0.ForeColor = System.Drawing.Color.Purple;
            this.lbl0.Location = new System.Drawing.Point(10, 26);
            this.lbl0.Name = "lbl0";
            this.lbl0.Size = new System.Drawing.Size(29, 12);
            this.lbl0.TabIndex = 32;
            this.lbl0.Tag = "0";
            this.lbl0.Text = "lbl0";
            this.lbl0.Click += new System.EventHandler(this.lbl0_Click);
            // 
            // lbl8
            // 
            this.lbl8.AutoSize = true;
            this.lbl8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl8.ForeColor = System.Drawing.Color.Purple;
            this.lbl8.Location = new System.Drawing.Point(10, 170);
            this.lbl8.Name = "lbl8";
            this.lbl8.Size = new System.Drawing.Size(29, 12);
            this.lbl8.TabIndex = 30;
            this.lbl8.Tag = "8";
            this.lbl8.Text = "lbl8";
            this.lbl8.Click += new System.EventHandler(this.lbl0_Click);
            // 
            // lbl7
            // 
            this.lbl7.AutoSize = true;
            this.lbl7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl7.ForeColor = System.Drawing.Color.Purple;
            this.lbl7.Location = new System.Drawing.Point(10, 152);
            this.lbl7.Name = "lbl7";
            this.lbl7.Size = new System.Drawing.Size(29, 12);
            this.lbl7.TabIndex = 29;
            this.lbl7.Tag = "7";
            this.lbl7.Text = "lbl7";
            this.lbl7.Click += new System.EventHandler(this.lbl0_Click);
            // 
            // lbl6
            // 
            this.lbl6.AutoSize = true;
            this.lbl6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl6.ForeColor = System.Drawing.Color.Purple;
            this.lbl6.Location = new System.Drawing.Point(10, 134);
            this.lbl6.Name = "lbl6";
            this.lbl6.Size = new System.Drawing.Size(29, 12);
            this.lbl6.TabIndex = 28;
            this.lbl6.Tag = "6";
            this.lbl6.Text = "lbl6";
            this.lbl6.Click += new System.EventHandler(this.lbl0_Click);
            // 
            // lbl5
            // 
            this.lbl5.AutoSize = true;
            this.lbl5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl5.ForeColor = System.Drawing.Color.Purple;
            this.lbl5.Location = new System.Drawing.Point(10, 116);
            this.lbl5.Name = "lbl5";
            this.lbl5.Size = new System.Drawing.Size(29, 12);
            this.lbl5.TabIndex = 27;
            this.lbl5.Tag = "5";
            this.lbl5.Text = "lbl5";
            this.lbl5.Click += new System.EventHandler(this.lbl0_Click);
            // 
            // lbl4
            // 
            this.lbl4.AutoSize = true;
            this.lbl4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl4.ForeColor = System.Drawing.Color.Purple;
            this.lbl4.Location = new System.Drawing.Point(10, 98);
            this.lbl4.Name = "lbl4";
            this.lbl4.Size = new System.Drawing.Size(29, 12);
            this.lbl4.TabIndex = 26;
            this.lbl4.Tag = "4";
            this.lbl4.Text = "lbl4";
            this.lbl4.Click += new System.EventHandler(this.lbl0_Click);
            // 
            // lbl3
            // 
            this.lbl3.AutoSize = true;
            this.lbl3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl3.ForeColor = System.Drawing.Color.Purple;
            this.lbl3.Location = new System.Drawing.Point(10, 80);
            this.lbl3.Name = "lbl3";
            this.lbl3.Size = new System.Drawing.Size(29, 12);
            this.lbl3.TabIndex = 25;
            this.lbl3.Tag = "3";
            this.lbl3.Text = "lbl3";
            this.lbl3.Click += new System.EventHandler(this.lbl0_Click);
            // 
            // lbl2
            // 
            this.lbl2.AutoSize = true;
            this.lbl2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl2.ForeColor = System.Drawing.Color.Purple;
            this.lbl2.Location = new System.Drawing.Point(10, 62);
            this.lbl2.Name = "lbl2";
            this.lbl2.Size = new System.Drawing.Size(29, 12);
            this.lbl2.TabIndex = 24;
            this.lbl2.Tag = "2";
            this.lbl2.Text = "lbl2";
            this.lbl2.Click += new System.EventHandler(this.lbl0_Click);
            // 
            // lbl1
            // 
            this.lbl1.AutoSize = true;
            this.lbl1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl1.ForeColor = System.Drawing.Color.Purple;
            this.lbl1.Location = new System.Drawing.Point(10, 44);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(29, 12);
            this.lbl1.TabIndex = 23;
            this.lbl1.Tag = "1";
            this.lbl1.Text = "lbl1";
            this.lbl1.Click += new System.EventHandler(this.lbl0_Click);
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.ForeColor = System.Drawing.Color.Blue;
            this.lblSource.Location = new System.Drawing.Point(7, 8);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(41, 12);
            this.lblSource.TabIndex = 33;
            this.lblSource.Text = "数字键";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.ForeColor = System.Drawing.Color.Maroon;
            this.lblName.Location = new System.Drawing.Point(55, 7);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 12);
            this.lblName.TabIndex = 34;
            this.lblName.Text = "this";
            this.lblName.Click += new System.EventHandler(this.lblName_Click);
            // 
            // lbl9
            // 
            this.lbl9.AutoSize = true;
            this.lbl9.BackColor = System.Drawing.Color.Silver;
            this.lbl9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbl9.ForeColor = System.Drawing.Color.Purple;
            this.lbl9.Location = new System.Drawing.Point(10, 188);
            this.lbl9.Name = "lbl9";
            this.lbl9.Size = new System.Drawing.Size(29, 12);
            this.lbl9.TabIndex = 31;
            this.lbl9.Tag = "9";
            this.lbl9.Text = "lbl9";
            this.lbl9.Visible = false;
            // 
            // frmIME2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(176, 192);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.lbl0);
            this.Controls.Add(this.lbl9);
            this.Controls.Add(this.lbl8);
            this.Controls.Add(this.lbl7);
            this.Controls.Add(this.lbl6);
            this.Controls.Add(this.lbl5);
            this.Controls.Add(this.lbl4);
            this.Controls.Add(this.lbl3);
            this.Controls.Add(this.lbl2);
            this.Controls.Add(this.lbl1);
            this.Controls.Add(this.tbarNav);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmIME2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmIME2";
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmIME2_Paint);
            this.DoubleClick += new System.EventHandler(this.frmIME2_DoubleClick);
            this.VisibleChanged += new System.EventHandler(this.frmIME2_VisibleChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmIME2_KeyUp);
            this.Load += new System.EventHandler(this.frmIME2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void frmIME2_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws a one-pixel gray frame. Width-1 and Height-1 keep the right and bottom edges
			// inside the client area, because the form has no border of its own.
			DrawPen.Color = Color.Gray;
			//设定线宽
			DrawPen.Width = 1.0F;
			//绘制直角矩形
            e.Graphics.DrawRectangle(DrawPen, 0, 0, this.Width - 1, this.Height - 1);

		}
		private void frmIME2_Load(object sender, System.EventArgs e)
		{
			// LoadLabels must run here, before any call that renders a page, since InitFace and
			// LoadPageMeanings index MeaningLables directly.
			this.Refresh();
			LoadLabels();
		}
		private void frmIME2_VisibleChanged(object sender, System.EventArgs e)
		{
			// The form is TopMost and absent from the taskbar; bringing it to the front each time
			// it shows keeps it above sibling windows.
			if (this.Visible)
			{
				//添加窗口到顶端
				this.BringToFront();
			}
		}
		/// <summary>
		/// Returns the name of the first entry in PossibleWordList that starts with the input,
		/// ignoring case, or the input itself when none does. Example: input "ap" with entries
		/// "Apple", "apply" returns "Apple".
		/// </summary>
		public  string GetSourceCaptionByInput(string input)
		{
			string source = input;
			string name = "";
			Word wordTemp = null;
			for (int i = 0; i < PossibleWordList.Count; i++)
			{
				wordTemp = (Word)(PossibleWordList[i]);
				name = wordTemp.Name;
				if (name .ToLower().StartsWith (input.ToLower()))
				{
					source = name;
					break;
				}
			}
			return source;
		}
		/// <summary>
		/// Same prefix search as GetSourceCaptionByInput, but over the names held by the word box.
		/// It returns "" when nothing matches and sets IsCanLastClick only on a hit.
		/// </summary>
		private string GetSourceCaptionFromNames( string input)
		{
			string source = "";
			int wordCount=GlobalFace.wordBox.GetWordsCount ();
			string name="";
			for(int i=0;i<wordCount;i++)
			{
				name=GlobalFace.wordBox.GetWordNameByIndex(i,i);
				if (name .ToLower().StartsWith (input.ToLower()))
				{
					IsCanLastClick =true;
					source = name;
					break;
				}
			}
			return source;
		}
		/// <summary>
		/// Exact, trimmed and case-insensitive match of a name against every name in the word box;
		/// it stops at the first hit.
		/// </summary>
		private bool IsNameInBoxNames(string name)
		{
			bool find =false;
			string nametemp="";
			int wordCount=GlobalFace.wordBox.GetWordsCount ();
			for(int i=0;i<wordCount;i++)
			{
				nametemp=GlobalFace.wordBox.GetWordNameByIndex(i,i);
				if (name.Trim ().ToLower ()==nametemp.Trim ().ToLower())
				{
					find=true;
					break;
				}
		}
			return find ;
		}
		/// <summary>
		/// 根据输入刷新标题
		/// </summary>
		/// <param name="input"></param>
		public void SetSourceCaptionByInput(string input)
		{
			// Clears IsCanLastClick and stores the raw input; LoadPYWordList later filters pinyin
			// entries by this Input field, not by the chosen headword.
			IsCanLastClick = false;
			Input = input;
			string source = GetSourceCaptionByInput(input);
			// The first attempt searches PossibleWordList, and the later steps run only when this
			// attempt left MeaningList empty.
			SetSourceCaption(source);
			if (this.MeaningList.Count < 1)
			{
				//如果BOX中存在时
				source = GetSourceCaptionFromNames(input);
				if (source.Length < 1)
				{
					//-1表示中文-英文可以输入英文，上面两个dict引用可能没有值
					source = input;

					// Falls back to the dictionary engines only when English input is allowed;
					// otherwise the popup shows the raw input with no meanings.
					if (Global.IsIMECanEnglish)
					{
						SearchWord(source);
					}
				}
				this.Source = source;
				this.lblName.Text = this.Source;
				this.lblName.Refresh();
			}
			// Resizes last, after the caption and labels hold their new text, because SetFormSize
			// measures their auto-sized widths.
			SetFormSize();
		}


		/// <summary>
		/// 查词
		/// </summary>
		/// <param name="wordName"></param>
		private void SearchWord(string wordName)
		{
			// Engine results may bundle several entries in one Word; each is split by
			// Share.SplitWordToWords, and a word whose split throws is skipped without stopping
			// the others.
			ArrayList wordList = new ArrayList();
            model.Word[] words = this.GetWordMeanings(wordName, Global.SourceLan, Global.TargetLan);
			try
			{
				if (words.Length > 0)
				{
					for (int j = 0; j < words.Length; j++)
					{
						try
						{
							wordList.AddRange(Share.SplitWordToWords(words[j]));
						}
						catch
						{
						}
					}
				}
			}
			catch
			{
			}
			// Uses the exact-name variant, so no derived word forms, no pinyin entries and no
			// domain filter apply on this engine path.
			this.SearchWordMeanings2(wordName, wordList);
			LoadPageMeanings(0);
			IsCanLastClick = true;
        }

        /// <summary>
        /// 检索单词含义列表
        /// </summary>
        /// <param name="wordName"></param>
        /// <param name="sourceLan"></param>
        /// <param name="targetLan"></param>
        /// <returns></returns>
        private model.Word[] GetWordMeanings(string wordName, int sourceLan, int targetLan)
        {
            // Null, empty or all-whitespace names return an empty array, so callers can read
            // Length without a null check.
            if (wordName == null) return new Word[0];
            wordName = wordName.Trim();
            if (wordName.Length < 1) return new Word[0];
            Word[] sysWords;
            Word[] dictWords;
            Word[] termWords;
            Word[] netDictWords;
            //选中的词典ID
            string id = Global.SelectedDictEngineNames;
            string termId = Global.SelectedTermEngineNames;
            //-1选中
            if (Global.SourceLan == 1 && Global.TargetLan == 2 || Global.SourceLan == 2 && Global.TargetLan == 1)
            {
                // For the 1/2 language pair, the direction only picks which engine ID lists are
                // used: the DeWay lists apply when the source language is 2. The queries below
                // always pass languages 1 and 2 in that order.
                if (Global.SourceLan != 1)
                {
                    id = Global.DeWaySelectedDictEngineNames;
                    termId = Global.DeWaySelectedTermEngineNames;
                }
                sysWords = GlobalEngines.sysDictEngines.SearchWord(wordName, 1, 2);
                dictWords = GlobalEngines.dictEngines.SearchWord(wordName, 1, 2, id);
                termWords = GlobalEngines.termEngines.SearchWord(wordName, 1, 2, termId);
            }
            else
            {
                // Any other language pair searches every engine with the given languages and no
                // engine ID filter.
                sysWords = GlobalEngines.sysDictEngines.SearchWord(wordName, sourceLan, targetLan);
                dictWords = GlobalEngines.dictEngines.SearchWord(wordName, sourceLan, targetLan);
                termWords = GlobalEngines.termEngines.SearchWord(wordName, sourceLan, targetLan);
            }
            // Starts empty so the merge below works when the online search is skipped.
            netDictWords = new Word[0];
            //在线
            if (Global.isAppNetVer && Global.IsOnline)
            {
                // The online search runs only when the network build and the online flag are both
                // set. It uses the same 1/2 rule as the local engines, with its own selected
                // engine lists.
                if (Global.SourceLan == 1 && Global.TargetLan == 2 || Global.SourceLan == 2 && Global.TargetLan == 1)
                {
                    id = Global.NetSelectedDictEngineNames;
                    termId = Global.NetSelectedTermEngineNames;
                    if (Global.SourceLan != 1)
                    {
                        id = Global.DeWayNetSelectedDictEngineNames;
                        termId = Global.DeWayNetSelectedTermEngineNames;
                    }
                    //在线
                    netDictWords = GlobalNetEngines.netDictEngine.SearchWord(wordName, 1, 2, true, true, id, termId);
                }
                else
                {
                    netDictWords = GlobalNetEngines.netDictEngine.SearchWord(wordName, sourceLan, targetLan, true, true);
                }
            }
            //保存查到的单词
            ArrayList wordList = new ArrayList();
            // The order sets priority: RemoveRepeatWords keeps the first copy, so a term entry
            // wins over a dictionary, online or system entry that has the same name and meaning.
            wordList.AddRange(termWords);//先加入专业词汇
            wordList.AddRange(dictWords);
            wordList.AddRange(netDictWords);
            wordList.AddRange(sysWords);//最后加入系统内置词条
            //拷贝查到的数据到数据组中
            int count = wordList.Count;
            // The ArrayList is copied into a typed array because RemoveRepeatWords takes a Word[]
            // by reference.
            Word[] words = new Word[count];
            for (int j = 0; j < count; j++)
            {
                words[j] = (Word)wordList[j];
            }
            //去掉重复的单词保留第一次出现的单词
            this.RemoveRepeatWords(ref words);
            return words;
        }
		/// <summary>
		/// 根据查中的单词刷新主词
		/// 含义列表
		/// </summary>
		/// <param name="source"></param>
		public void SetSourceCaption(string source)
		{
			// Caption and lookup share one source string; the label is repainted at once so the
			// new headword shows before the slower meaning search.
			Source = source;
			this.lblName.Text = source;
			this.lblName.Refresh();
			// Searches the cached PossibleWordList rather than the engines, then shows the first
			// page.
			this.SearchWordMeanings(source, this.PossibleWordList);
			LoadPageMeanings(0);
			bool isPY = false;
			IsCanLastClick = true;
		}
		/// <summary>
		/// 获的标题
		/// </summary>
		/// <returns></returns>
		public string GetSourceCaption()
		{
			// Returns the label text, so it reflects whichever path in SetSourceCaptionByInput
			// last set the caption.
			return this.lblName.Text;
		}
		/// <summary>
		/// 获取第一个含义
		/// </summary>
		/// <returns></returns>
		public string GetFirstMeaning()
		{
			return GetMeaning(0);
		}
		/// <summary>
		/// 获取第Index的含义
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string GetMeaning(int index)
		{
			// Returns "" on any failure, including an index outside 0 to 9 or an unfilled label
			// array, because the catch swallows every exception.
			string meaning = "";
			try
			{
				meaning = this.MeaningLables[index].Text;
				// Label text looks like "3. meaning [domain]"; the number prefix is removed first,
				// then the domain suffix is cut at '[', and a remaining '|' part is reduced the
				// same way.
				meaning = Share.Get2String(meaning, '.').Trim();
				string meaning1 = Share.Get1String(meaning, '[').Trim();
				if (meaning1.Length > 0)
					meaning = meaning1;
				if (meaning.IndexOf("|") > 0)
					meaning = Share.Get2String(meaning, '|').Trim();
				if (meaning.Length > 0)
				{
                    // Records the chosen meaning under the current caption; AddLastClickToMeanings
                    // reads it back to move this choice up in later lists.
                    Global.clickEngine.SetLastClick(this.GetSourceCaption(), meaning);
				}
			}
			catch
			{
			}
			return meaning;
		}
		/// <summary>
		/// 载入前一页的含义列表
		/// </summary>
		public void LoadPrevPageMeanings()
		{
			// No bounds check here; LoadPageMeanings clamps, so Prev on page 0 stays on page 0.
			LoadPageMeanings(PageIndex - 1);
		}
		/// <summary>
		/// 载入后一页的含义列表
		/// </summary>
		public void LoadNextPageMeanings()
		{
			LoadPageMeanings(PageIndex + 1);
		}
		/// <summary>
		/// 根据主词及系列词载入
		/// 含义列表
		/// </summary>
		/// <param name="wordName"></param>
		/// <param name="meaningList"></param>
		private void SearchWordMeanings(string wordName, ArrayList meaningList)
		{
			// The list is read only; results go into a new list that replaces MeaningList at the
			// end.
			ArrayList wordList = meaningList;
			ArrayList meanings = new ArrayList();
			if (Global.SourceLan == 1 && Global.TargetLan == 2 || Global.SourceLan == 2 && Global.TargetLan == 1)
			{
				// For the 1/2 language pair, the pinyin matches go in first, ahead of the
				// dictionary entries.
				LoadPYWordList(ref meanings);
			}
			Word wordTemp = null;
			wordName = wordName.ToLower().Trim();

			// Derived forms of the headword come from Share.GetEvolveWords for the source
			// language; an entry that matches any of them is listed as well.
			ArrayList otherNames = Share.GetEvolveWords(wordName, Global.SourceLanInfo);

			string otherName = "";
			for (int i = 0; i < wordList.Count; i++)
			{
				wordTemp = (Word)wordList[i];
				string domain = "";
				// User program words get no domain suffix. Others get " [domain]", plus "(Net)"
				// when VarInt is 1000.
				if (wordTemp.Types != (int)WordTypes.UserProgramWord)
				{
					domain = " [" + Global.GetDomainNameById2(wordTemp.Domain, wordTemp.ExString) + "]";
					//如果在线
					if (wordTemp.VarInt == 1000)
					{
						domain += "(Net)";
					}
				}
				// An entry whose name matches both the headword and a derived form is added twice;
				// RemoveRepeatWordMeanings drops the second copy.
				if (wordTemp.Name.ToLower().Trim() == wordName)
				{
					meanings.Add(wordTemp.Types.ToString () +"|"+ wordTemp.Meaning + domain);
				}

				for (int j = 0; j < otherNames.Count; j++)
				{
					otherName = (string)otherNames[j];
					if (wordTemp.Name.ToLower().Trim() == otherName.ToLower().Trim())
					{
						meanings.Add(wordTemp.Types.ToString() + "|" + wordTemp.Meaning + domain);
						
					}
				}

			}
			//将上次点击或选中的项目放到列表的最顶端
			AddLastClickToMeanings(wordName, ref meanings);
			//去掉重复项
			this.RemoveRepeatWordMeanings(ref meanings);
			//如果指定的领域不为空
			if (Global.SelectedDomains != "-1")
			{
				meanings = Share.GetFilterWordsBySelectedDomains(meanings, Global.SelectedDomainArr);
			}
			this.MeaningList = meanings;
			RecordCount = this.MeaningList.Count;
			PageCount = this.GetPageCount(RecordCount, PageSize);
			// Paging buttons work only when there is more than one page. Example: 9 entries give 1
			// page and a disabled bar; 10 entries give 2 pages.
			this.tbarNav.Enabled = PageCount > 1;
		}
		/// <summary>
		/// 将上次点击或选中的项目放到列表的最顶端
		/// </summary>
		/// <param name="meanings"></param>
		private void AddLastClickToMeanings(string wordName, ref ArrayList meanings)
		{
			// Does nothing on an empty list or when no last click is stored for this word.
			if (meanings.Count > 0)
			{
                string lastClicked = Global.clickEngine.GetLastClick(wordName, true).Trim();
				if (lastClicked.Length < 1)
					return;
				//查看是否在列表中
				bool isInList = false;
				string meaningtemp = "";
				string meaningSourceTemp = "";
				for (int i = 0; i < meanings.Count; i++)
				{
					meaningSourceTemp = (string)meanings[i];
					// Each entry is compared by its bare meaning text: the type tag, the domain
					// suffix and any remaining '|' part are removed, and case and spaces are
					// ignored.
					meaningtemp = Share.Get2String(meaningSourceTemp, '|');//去掉类型标识，1和2的区分，缺个属性类型来表示
					if (meaningtemp.IndexOf("[") > 0)
						meaningtemp = Share.Get1String(meaningtemp, '[').Trim();
					if (meaningtemp.IndexOf("|") > 0)
						meaningtemp = Share.Get2String(meaningtemp, '|').Trim();

					if (lastClicked.Trim().ToLower() == meaningtemp.Trim().ToLower())
					{
						isInList = true;
						break;
					}
				}
				if (isInList)
				{
					// The entry goes in front of the first non-term entry, so term words keep the
					// top slots. Example: [term a, dict b, dict c] with "c" last clicked becomes
					// [term a, dict c, dict b, dict c], and deduplication then leaves [term a,
					// dict c, dict b].
					int index = 0;//插入的位置
					// If every entry is a term word, index stays 0 and the copy goes to the very
					// top.
					bool isInTerm = false;
					for (int i = 0; i < meanings.Count; i++)
					{
						meaningtemp = (string)meanings[i];
						isInTerm = Share.Get1String(meaningtemp, '|') == ((int)WordTypes.TermWord).ToString();
						if (!isInTerm)
						{
							index = i;
							break;
						}
					}
					try
					{
						meanings.Insert(index, meaningSourceTemp);
					}
					catch
					{
					}
				}
			}
		}
		/// <summary>
		/// 本地词典匹配查词
		/// </summary>
		/// <param name="wordName"></param>
		/// <param name="meaningList"></param>
		private void SearchWordMeanings2(string wordName, ArrayList meaningList)
		{
			// Same as SearchWordMeanings but with exact name matches only: no pinyin entries, no
			// derived forms and no domain filter.
			ArrayList wordList = meaningList;
			ArrayList meanings = new ArrayList();
			
			Word wordTemp = null;
			wordName = wordName.ToLower().Trim();
			for (int i = 0; i < wordList.Count; i++)
			{
				wordTemp = (Word)wordList[i];
				string domain = "";
				if (wordTemp.Types != (int)WordTypes.UserProgramWord)
				{
					domain = " [" + Global.GetDomainNameById2(wordTemp.Domain, wordTemp.ExString) + "]";
					//如果在线
					if (wordTemp.VarInt == 1000)
					{
						domain += "(Net)";
					}
				}
				if (wordTemp.Name.ToLower().Trim() == wordName)
				{
					meanings.Add(wordTemp.Types.ToString() + "|" + wordTemp.Meaning + domain);
				}
			}
			//将最后点击的放到列表的最前面
			AddLastClickToMeanings(wordName, ref meanings);
			//去掉重复项
			this.RemoveRepeatWordMeanings(ref meanings);
			this.MeaningList = meanings;
			RecordCount = this.MeaningList.Count;
			PageCount = this.GetPageCount(RecordCount, PageSize);
			this.tbarNav.Enabled = PageCount > 1;
		}
		/// <summary>
		/// 得到词语的拼音列表
		/// </summary>
		/// <param name="toList"></param>
		private  void LoadPYWordList(ref ArrayList toList)
		{
			// Each pinyin entry whose name starts with the current Input yields two strings, one
			// with the domain suffix and one without. After deduplication only the first is kept,
			// because the comparison cuts at '['.
			Word wordTemp = null;
			string domain = "";
			for (int i = 0; i < PYWordList.Count; i++)
			{
				wordTemp = (Word)(PYWordList[i]);
				if (wordTemp.Name.ToLower().StartsWith(Input.ToLower()))
				{
					domain = "";
					if (wordTemp.Types != (int)WordTypes.UserProgramWord)
					{
						domain = " [" + Global.GetDomainNameById2(wordTemp.Domain, wordTemp.ExString) + "]";
						if (wordTemp.VarInt == 1000)
						{
							domain += "(Net)";
						}
					}
					toList.Add(wordTemp.Types.ToString() + "|" + wordTemp.Meaning+domain);
					toList.Add(wordTemp.Types.ToString() + "|" + wordTemp.Meaning);
				}
			}
		}
		/// <summary>
		/// 获取页数
		/// </summary>
		/// <param name="wordCount"></param>
		/// <param name="pageSize"></param>
		/// <returns></returns>
		private int GetPageCount(int wordCount, int pageSize)
		{
			// Ceiling division with a floor of one page. Example with PageSize 9: 0 gives 1, 9
			// gives 1, 10 gives 2, 19 gives 3.
			int pageCount = (wordCount + pageSize - 1) / pageSize;
			if (pageCount == 0)
				pageCount = 1;
			return pageCount;
		}
		/// <summary>
		/// 根据指定的页码加载该页的含义列表
		/// </summary>
		/// <param name="pageIndex"></param>
		private void LoadPageMeanings(int pageIndex)
		{
			// Clamps the request into 0 to PageCount-1, so Prev, Next and Last can pass
			// out-of-range values safely once a search has set PageCount.
			if (pageIndex < 0)
				pageIndex = 0;
			if (pageIndex >= PageCount)
				pageIndex = PageCount - 1;
			PageIndex = pageIndex;
			// Clears every label first, so old text can't remain on a label that this page leaves
			// hidden.
			InitFace();
			int index;
			string meaning = "";
			string typeStr = ((int)WordTypes.NoWord).ToString();
			for (int i = 0; i < PageSize; i++)
			{
				// Maps slot i of the page to an absolute entry. Example: page 1, slot 2 gives
				// index 11.
				index = pageIndex * PageSize + i;
				if (index < RecordCount)
				{

					meaning = (string)this.MeaningList[index];
					typeStr = Share.Get1String(meaning, '|');
					meaning = Share.Get2String(meaning, '|');
					// The displayed number restarts at 1 on each page; GetMeaning removes this
					// prefix again.
					meaning = (i + 1).ToString() + ". " + meaning;
					this.MeaningLables[i].Visible = true;
					this.MeaningLables[i].Text = meaning;
					// Term entries take the configured term colour; every other type is shown in
					// purple.
					if (typeStr == ((int)WordTypes.TermWord).ToString())
					{
						this.MeaningLables[i].ForeColor = Global.TermColor;
					}
					else
					{
						this.MeaningLables[i].ForeColor = Color.Purple;
					}
				}
				else
				{
					this.MeaningLables[i].Visible = false;
				}
			}
			// A single repaint after all labels change avoids flicker from updating them one by
			// one.
			this.Refresh();
		}
		/// <summary>
		/// 删除数组中重复的单词，保留第一次出现的单词
		/// </summary>
		/// <param name="words"></param>
		public void RemoveRepeatWords(ref Word[] words)
		{
			// Empty and one-element arrays are returned unchanged.
			if (words.Length <= 1)
				return;
			ArrayList list = new ArrayList();
			Word wordTemp = new Word();
			Word wordTemp2 = new Word();
			list.Add(words[0]);
			bool find;
			for (int i = 1; i < words.Length; i++)
			{
				wordTemp = words[i];
				find = false;
				for (int j = 0; j < list.Count; j++)
				{
					wordTemp2 = (Word)list[j];
					// Duplicates have the same trimmed name, compared with case, and the same
					// trimmed meaning, compared without case. The first copy in array order is
					// kept.
					find = wordTemp.Name.Trim () == wordTemp2.Name.Trim () && wordTemp.Meaning.Trim().ToLower() == wordTemp2.Meaning.Trim().ToLower();
					if (find)
					{
						break;
					}
				}
				if (!find)
				{
					list.Add(words[i]);
				}
			}
			Word[] words2 = new Word[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				words2[i] = (Word)list[i];
			}
			// The caller's array is replaced by a new, shorter array; the original array object is
			// left unchanged.
			words = words2;
		}
		/// <summary>
		/// 删除列表中重复的单词的标的，保留第一次出现的单词的Tag
		/// </summary>
		/// <param name="list"></param>
		public void RemoveRepeatWordMeanings(ref ArrayList list)
		{
			// Keeps the first of each group of entries whose bare meaning text is equal, ignoring
			// case, the type tag and the domain suffix. Each entry is compared with every kept
			// entry, so cost grows with the square of the list length.
			if (list.Count <= 1)
				return;
			ArrayList list2 = new ArrayList();
			string wordTemp = "";
			string wordTemp2 = "";
			list2.Add(list[0]);
			string str, str2;
			for (int i = 1; i < list.Count; i++)
			{
				wordTemp = (string)list[i];
				bool find = false;
				for (int j = 0; j < list2.Count; j++)
				{
					wordTemp2 = (string)list2[j];
					str = Share.Get2String(wordTemp, '|');
					str2 = Share.Get2String(wordTemp2, '|');
					// The domain is cut only when '[' appears after position 0, so a meaning that
					// begins with '[' keeps its whole text.
					if (str.IndexOf("[") > 0)
						str = Share.Get1String(str, '[').Trim();
					if (str2.IndexOf("[") > 0)
						str2 = Share.Get1String(str2, '[').Trim();
					if (str.IndexOf("|") > 0)
						str = Share.Get2String(str, '|').Trim();
					if (str2.IndexOf("|") > 0)
						str2 = Share.Get2String(str2, '|').Trim();
					find = (str).ToLower () == str2.ToLower ();
					if (find)
					{
						break;
					}
				}
				if (!find)
				{
					list2.Add(wordTemp);
				}
			}
			// Replaces the caller's list reference; the list that was passed in is not modified.
			list = list2;
		}
		/// <summary>
		/// 初始化标签
		/// </summary>
		public void LoadLabels()
		{
			// This fixed order maps label i to MeaningList slot i on the current page and to the
			// index that lbl0_Click posts through the label's Tag.
			this.MeaningLables[0] = this.lbl0;
			this.MeaningLables[1] = this.lbl1;
			this.MeaningLables[2] = this.lbl2;
			this.MeaningLables[3] = this.lbl3;
			this.MeaningLables[4] = this.lbl4;
			this.MeaningLables[5] = this.lbl5;
			this.MeaningLables[6] = this.lbl6;
			this.MeaningLables[7] = this.lbl7;
			this.MeaningLables[8] = this.lbl8;
			this.MeaningLables[9] = this.lbl9;
		}
		/// <summary>
		/// 每次加载页数据之前先清除标签的内容。
		/// </summary>
		private void InitFace()
		{
			// Clears all ten labels, lbl9 included, though only the first PageSize labels are ever
			// refilled.
			for (int i = 0; i < this.MeaningLables.Length; i++)
			{
				this.MeaningLables[i].Text = "";
			}
		}
		/// <summary>
		/// 获取当前的列表的所有单词的拼音
		/// </summary>
		public void CreatePY()
		{
			// Uses the current global language pair; must run before SetSourceCaptionByInput so
			// the prefix search and pinyin matching see fresh lists.
			CreatePY(Global.SourceLan , Global.TargetLan );
		}
		/// <summary>
		/// 获取指定的语言的拼音
		/// </summary>
		/// <param name="sourceLan"></param>
		/// <param name="targetLan"></param>
		public void CreatePY(int sourceLan,int targetLan)
		{
			// Both caches are rebuilt from scratch on every call; a word-box entry that fails to
			// split is skipped and the rest are still loaded.
			PYWordList.Clear();
			Word wordTemp = new Word();
			Word[] words = new Word[0];
			try
			{
				PossibleWordList.Clear();
				for (int i = 0; i < GlobalFace.wordBox.WordMeaningList.Count; i++)
				{
					try
					{
						wordTemp = (Word)(GlobalFace.wordBox.WordMeaningList[i]);
						words = Share.SplitWordToWords(wordTemp);
						if (words.Length > 0)
						{
							PossibleWordList.AddRange(words);
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
			Word wordTemp2 = null;
			Word wordPY = null;
			Word wordMeaning = null; ;
			for (int i = 0; i < PossibleWordList.Count; i++)
			{
				// Pinyin entries are built only when language 2 is the source or the target; for
				// other pairs PYWordList stays empty.
				if (sourceLan == 2 || targetLan == 2)
				{
					wordTemp2 = (Word)(PossibleWordList[i]);
					wordPY = new Word();
					wordPY.Name = wordTemp2.Name;
					wordPY.Meaning = wordTemp2.Meaning;
					wordPY.Types = wordTemp2.Types;
					wordPY.VarInt = wordTemp2.VarInt;
					wordPY.ExString = wordTemp2.ExString;
				}
				if (targetLan == 2)
				{
					//不显示拼音
					if (Global.IsIMECanChinese)
					{
						// When the target is 2, the entry is keyed by the pinyin of its meaning,
						// and only when Chinese IME input is allowed.
						wordPY.Name = PYHelper.GetPY(wordPY.Meaning);
						PYWordList.Add(wordPY);
					}
				}
				else if (sourceLan == 2)
				{
					//显示拼音
					// For source language 2, one entry is keyed by the pinyin of the name and a
					// second by the meaning text itself.
					wordPY.Name = PYHelper.GetPY(wordPY.Name);
					// For source language 2, a second entry keyed by the meaning text lets
					// LoadPYWordList match input typed as the meaning itself as well.
					PYWordList.Add(wordPY);
					//原名
					wordMeaning = new Word();
					wordMeaning.Name = wordTemp2.Meaning;
					wordMeaning.Meaning = wordTemp2.Meaning;
					wordMeaning.Types = wordTemp2.Types;
					wordMeaning.VarInt = wordTemp2.VarInt;
					wordMeaning.ExString = wordTemp2.ExString;
					PYWordList.Add(wordMeaning);
				}
			}
		}
		/// <summary>
		/// 根据含义标签的宽度来设置容器的宽度
		/// </summary>
		private void SetFormSize()
		{
			// The width is the largest of: the header row (caption plus toolbar plus 2), the 190
			// default, and each label width plus 15. Example: caption at 55 with width 29 and a
			// 51-wide toolbar gives 137, which becomes 190; a 250-wide label raises it to 265.
			int w = this.lblName.Left + this.lblName.Width + this.tbarNav.Width + 2;
			if (w < DefFormWidth)
				w = DefFormWidth;
			int w2 = 0;
			for (int i = 0; i < MeaningLables.Length; i++)
			{
				w2 = MeaningLables[i].Width + 15;
				if (w < w2)
				{
					w = w2;
				}
			}
			this.Width = w;
			// Keeps the paging toolbar 2 pixels from the right edge after the width changes.
			this.tbarNav.Left = this.Width - this.tbarNav.Width - 2;
			this.Refresh();
		}
		/// <summary>
		/// 导航栏控制
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbarNav_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// First and Last are hidden in the designer, so only Prev and Next are normally
			// clicked. Example: with 3 pages, Next on page 2 asks for page 3, which is clamped
			// back to page 2.
			if (e.Button == this.tbtnFirst)
			{
				LoadPageMeanings(0);
			}
			else if (e.Button == this.tbtnPrev)
			{
				LoadPrevPageMeanings();
			}
			else if (e.Button == this.tbtnNext)
			{
				LoadNextPageMeanings();
			}
			else if (e.Button == this.tbtnLast)
			{
				LoadPageMeanings(PageCount - 1);
			}
		}
		private void frmIME2_DoubleClick(object sender, System.EventArgs e)
		{
			// Asks the owner window to close the popup instead of closing it here; the message is
			// posted, so this handler does not wait.
			OsApi.PostMessage(this.ParentHandle, UserMessage.CLOSEIMEFORM, 0, 0);
		}
		private void frmIME2_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is on, so Escape reaches this handler even when a child control has
			// focus.
			if (e.KeyCode == Keys.Escape)
			{
				OsApi.PostMessage(this.ParentHandle, UserMessage.CLOSEIMEFORM, 0, 0);
			}
		}

		/// <summary>
		/// Shared by lbl0 to lbl8 (lbl9 is not wired). It posts the clicked label's 0-based slot
		/// from its Tag as wParam; a failed parse is ignored.
		/// </summary>
		private void lbl0_Click(object sender, System.EventArgs e)
		{
			int index=0;
			try
			{
				index=int.Parse(((Label)sender).Tag.ToString());
				OsApi.PostMessage(this.ParentHandle, UserMessage.GETIMEMEANING, index, 0);
			}
			catch
			{
			}
		}

		private void lblName_Click(object sender, System.EventArgs e)
		{
		}
	}
}
