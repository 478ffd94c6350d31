/*
 * Static hub that links the word labels of the source word box to a shared meaning popup and to a
 * target RichTextBox, and keeps display settings in the main config file. Label mouse events look
 * at the Shift/Ctrl state and the wordBox flags to decide whether to show the popup, paste a word
 * or paste a clicked meaning. Every paste goes through the clipboard, which is copied first and
 * put back afterwards. Term checks compare a typed meaning with the stored meanings of every label
 * coloured as a term. The region at the end turns a caret position into a word span and fits it
 * against candidate word names, while fonts and colours are saved under keys such as
 * "Source"+"FontName" and read back by InitFontAndColor.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using RegistryKey = Microsoft.Win32.RegistryKey;
using Registry = Microsoft.Win32.Registry;
using com;
using model;
using SyMon;
using System.Threading;

namespace WelraNor
{
	public class GlobalFace	
	{
		//Global public vars

		public static com.WordBox wordBox = new com.WordBox();
		/// <summary>
		/// One popup instance is reused for every label; the handlers show, move, retitle and close
		/// it rather than creating new ones.
		/// </summary>
		public static frmWordSelect frmWordMeaningSelect = new frmWordSelect();
		/// <summary>
		/// Destination of every paste made by the word and meaning click handlers; it stays null
		/// until other code assigns it.
		/// </summary>
		public static RichTextBox edtMeaningContent = null;
		public static frmWordShow WordShowForm = new frmWordShow();
		public static frmWordQuery WordQueryForm = new frmWordQuery();
		public static frmSegQuery SegQueryForm = new frmSegQuery();
		public static frmMemQuery MemQueryForm = new frmMemQuery();

		public static frmAddWord AddWordForm = new frmAddWord();	
		public static frmAddTerm AddTermForm = new frmAddTerm();
		public static frmQuickAddWord QuickAddWordForm = new frmQuickAddWord();
		public static frmQuickAddTerm QuickAddTermForm = new frmQuickAddTerm();
		public static frmQuickAddSent QuickAddSentForm = new frmQuickAddSent();
		
		public static frmMarkProject MarkProject = null;

		public static frmSetup SetupForm = new frmSetup();

		public static frmIME1 IME1Form = new frmIME1();
        public static frmTeamMessage TeamMessageForm = null;

		public static frmSpecialChar SpecialCharForm = new frmSpecialChar();

		public static frmFloatTrans frmFloatMain = null;

		public static frmFixedTrans frmFixedMain = null;

		public static int mainFormHandle = 0;

		/// <summary>
		/// 双击词汇时的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void Word_DoubleClick( object sender, System.EventArgs e)
		{
		}

		public static void WordMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// 鼠标进入词汇或单词时的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void WordMouseEnter( object sender, System.EventArgs e)	
		{
		}

		/// <summary>
		/// 鼠标悬停在词汇或单词上时,对应术语的的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void WordMouseHover( object sender, System.EventArgs e)	
		{
			// The handlers here assume the sender is a Label; any other sender makes the cast
			// throw before anything else runs.
			Label WordMeaningLbl=(Label)sender;
			try
			{
				// The colour from before highlighting is kept in Tag so WordMouseLeave can put it
				// back; a failure here is ignored.
				WordMeaningLbl.Tag=WordMeaningLbl.BackColor;
			}
			catch{}

			string wordText=WordMeaningLbl.Text;
			
			// Global.ShareWordName is updated on every hover, whatever keys are held.
			Global.ShareWordName=WordMeaningLbl.Text;
			if (OsApi.IsKeyDown(16)==true)  //Shift
			{
				Act_CloseWordSesectWindow();
			}
			else if (OsApi.IsKeyDown(17)==true) //Ctrl
			{
				Act_CloseWordSesectWindow();
			}
			else
			{

				// The label is highlighted and the popup shown only when hover display is enabled;
				// otherwise only the selection positions are refreshed.
				if (GlobalFace.wordBox.IsWordMouseMoveShowWordMeaningForm==true)
				{
					WordMeaningLbl.BackColor=Color.LightGray;
					if (GlobalFace.frmWordMeaningSelect.Visible==false)
					{
						GlobalFace.frmWordMeaningSelect.Show();
					}   
					GlobalFace.frmWordMeaningSelect.BringToFront();
					GlobalFace.frmWordMeaningSelect.ItemColor = GlobalFace.wordBox.TermColor;
					GlobalFace.frmWordMeaningSelect.SetWordCaption(wordText);
					if (GlobalFace.frmWordMeaningSelect.IsFormPosFixed == false)
					{
						// The popup is placed 10 px below and 8 px right of the cursor, unless its
						// position has been fixed.
						GlobalFace.frmWordMeaningSelect.Top = System.Windows.Forms.Cursor.Position.Y+10;
						GlobalFace.frmWordMeaningSelect.Left = System.Windows.Forms.Cursor.Position.X+8;
					}
				}
				

				try
				{
					wordBox.FreshSelectWordsPos();
				}
				catch{}
			}

		}

		/// <summary>
		/// 鼠标移走时对应的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void WordMouseLeave( object sender, System.EventArgs e)	
		{
			// While Ctrl is held the label keeps its hover highlight, and the saved colour stays
			// in Tag.
			if (OsApi.IsKeyDown(17)==true)
			{
				return;
			}

			Label WordMeaningLbl=(Label)sender;
			try
			{
				if (wordBox.IsWordMouseMoveShowWordMeaningForm==true)
				{
					// DisplayControlColor is applied first as a fallback: if Tag holds no Color
					// the cast below throws, the exception is swallowed and the fallback stays.
					WordMeaningLbl.BackColor=wordBox.DisplayControlColor;
					WordMeaningLbl.BackColor=(Color)WordMeaningLbl.Tag;
				}
			}
			catch{}
		}

		/// <summary>
		/// 单击词汇时对应的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void Word_Click( object sender, System.EventArgs e)
		{
			// Shift pastes the label's word into edtMeaningContent, Ctrl shows the popup for
			// wordBox.SelectedWords, and a plain click shows the popup, sends the word, or both,
			// depending on the wordBox flags.
			string wordText=((Label)sender).Text;

			if (OsApi.IsKeyDown(16)==true)  //Shift
			{
				GlobalFace.frmWordMeaningSelect.Hide();
				CopySourceWordToRichTextBox(wordText,edtMeaningContent); 
				GlobalFace.frmWordMeaningSelect.SetWordCaption(wordText);
			}
			else if (OsApi.IsKeyDown(17)==true) //Ctrl
			{	
				if (wordBox.IsWordLeftClickShowWordMeaningForm==true)
				{
					if (GlobalFace.frmWordMeaningSelect.Visible==false)
					{
						GlobalFace.frmWordMeaningSelect.Show();
					}
					GlobalFace.frmWordMeaningSelect.BringToFront();
					// With Ctrl held the caption uses the whole current selection from wordBox,
					// not just this label's text.
					wordText = wordBox.SelectedWords;
					GlobalFace.frmWordMeaningSelect.SetWordCaption(wordText);
				}
				try
				{
					wordBox.FreshSelectWordsPos();
				}
				catch{}
			}
			else
			{

				if (wordBox.IsWordLeftClickShowWordMeaningForm==true)
				{
					// Sending to the target takes precedence: the popup is opened here only when
					// the click does not also send the word.
					if (wordBox.IsWordLeftClickSendWordToTarget==false)
					{
						if (GlobalFace.frmWordMeaningSelect.Visible==false)
						{
							GlobalFace.frmWordMeaningSelect.Show();
						}
						GlobalFace.frmWordMeaningSelect.BringToFront();
						GlobalFace.frmWordMeaningSelect.ItemColor = wordBox.TermColor;
						GlobalFace.frmWordMeaningSelect.SetWordCaption(wordText);
						if (GlobalFace.frmWordMeaningSelect.IsFormPosFixed == false)
						{
							GlobalFace.frmWordMeaningSelect.Top = System.Windows.Forms.Cursor.Position.Y+10;
							GlobalFace.frmWordMeaningSelect.Left = System.Windows.Forms.Cursor.Position.X+8;
						}
					}
				}
				
				if (wordBox.IsWordLeftClickSendWordToTarget==true)
				{
					try
					{
						// If e is not a MouseEventArgs the cast throws, the catch swallows it and
						// nothing is sent; only the left button sends.
						MouseEventArgs me=(MouseEventArgs)e;
						if (me.Button==MouseButtons.Left)
						{
							Act_CloseWordSesectWindow();
							// DoEvents lets the popup close finish before the paste, and the
							// second call lets the paste be processed before the popup may reopen.
							System.Windows.Forms.Application.DoEvents();
							
							CopySourceWordToRichTextBox(wordText,edtMeaningContent); 
							System.Windows.Forms.Application.DoEvents();

							// The popup reopens after sending only when click display is on and
							// hover display is off; with hover display on, WordMouseHover already
							// manages the popup.
							if (wordBox.IsWordLeftClickShowWordMeaningForm==true
								&& wordBox.IsWordMouseMoveShowWordMeaningForm==false)
							{
								if (GlobalFace.frmWordMeaningSelect.Visible==false)
								{
									GlobalFace.frmWordMeaningSelect.Show();
								}
								GlobalFace.frmWordMeaningSelect.BringToFront();
								GlobalFace.frmWordMeaningSelect.ItemColor = wordBox.TermColor;
								GlobalFace.frmWordMeaningSelect.SetWordCaption(wordText);
								if (GlobalFace.frmWordMeaningSelect.IsFormPosFixed == false)
								{
									GlobalFace.frmWordMeaningSelect.Top = System.Windows.Forms.Cursor.Position.Y+10;
									GlobalFace.frmWordMeaningSelect.Left = System.Windows.Forms.Cursor.Position.X+8;
								}
							}

						}
					}
					catch{}			
				}
				try
				{
					wordBox.FreshSelectWordsPos();
				}
				catch{}
			}

		}


		/// <summary>
		/// 鼠标悬停在释义上时的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void WordMeaningMouseHover( object sender, System.EventArgs e)	
		{
			Label WordMeaningLbl=(Label)sender;
			// Hovering a meaning greys its text and closes the popup if the popup is movable and
			// set to auto-close.
			WordMeaningLbl.ForeColor=Color.DarkGray;
			Act_CloseWordSesectWindow();
		}

		public static void WordMeaningMouseLeave( object sender, System.EventArgs e)	
		{
			Label WordMeaningLbl=(Label)sender;
			// The colour is restored from wordBox.WordMeaningColor, not from a saved value.
			WordMeaningLbl.ForeColor=wordBox.WordMeaningColor;
		}

		public static void WordMeaning_Click( object sender, System.EventArgs e)
		{
			try
			{
				// Right clicks do nothing here; if e is not a MouseEventArgs the check is skipped
				// and the click goes ahead.
				MouseEventArgs me=(MouseEventArgs)e;
				if (me.Button==MouseButtons.Right)
				{
					return ;
				}
			}
			catch{}

			string meaningText=((Label)sender).Text;
			
			// Passing false makes the spacing follow the target language.
			CopyMeaningToRichTextBox(meaningText,edtMeaningContent,false);
			
			try
			{
				// The label's TabIndex serves as the index of its source word in wordBox; empty
				// names and special characters are not recorded as the last click.
				int wordIndex=((Label)sender).TabIndex;
				string wordName=wordBox.GetWordNameByIndex(wordIndex);
				if(wordName.Length<1)return;
				if (Share.IsWordASpecialChar(wordName)==false)
				{
				Global.clickEngine.SetLastClick(wordName,meaningText);
				}
			}
			catch{}

		}

		public static void Act_CloseWordSesectWindow()
		{
			// Closes the popup only when it is visible, not fixed in place and set to auto-close;
			// otherwise it stays open.
			if (GlobalFace.frmWordMeaningSelect.Visible==true)
			{
				if (GlobalFace.frmWordMeaningSelect.IsFormPosFixed==false
					&& GlobalFace.frmWordMeaningSelect.IsFormAutoClose==true)
				{
					GlobalFace.frmWordMeaningSelect.Close();
				}
			}
		}

		/// <summary>
		/// A copy of every format now on the clipboard. The object Clipboard.GetDataObject returns
		/// follows later clipboard changes, so it cannot bring the old contents back.
		/// </summary>
		public static IDataObject CopyClipboard()
		{
			IDataObject src=Clipboard.GetDataObject();
			if (src==null) return null;
			DataObject copy=new DataObject();
			// Passing false lists and reads only natively stored formats, not conversions; a
			// format that throws or returns null is dropped, so the copy can hold fewer formats
			// than the source.
			foreach (string fmt in src.GetFormats(false))
			{
				try
				{
					object data=src.GetData(fmt,false);
					if (data!=null) copy.SetData(fmt,false,data);
				}
				catch{}
			}
			return copy;
		}

		/// <summary>
		/// 复制源术语到剪贴板并粘贴到RichTextBox上
		/// </summary>
		/// <param name="sourceWord"></param>
		/// <param name="richTextBox"></param>
		public static void CopySourceWordToRichTextBox(string sourceWord,RichTextBox richTextBox)
		{
			string curWord=sourceWord;  
			
			try
			{
			// The clipboard is copied first and restored after the paste so its earlier contents
			// come back; if anything throws before the restore, the remaining steps are skipped.
			IDataObject oldClip=CopyClipboard();

			Clipboard.SetText(curWord,TextDataFormat.UnicodeText);

			// Waits 20 ms between setting the clipboard and pasting; Paste inserts at the caret
			// and replaces any selection.
			System.Threading.Thread.Sleep(20);
			richTextBox.Paste();

			if (oldClip!=null) 
			{
				try
				{
					Clipboard.SetDataObject(oldClip);
				}
				catch{}
			}
			}
			catch{}
		}
		
		/// <summary>
		/// 复制释义到剪贴板并粘贴到RichTextBox中
		/// </summary>
		/// <param name="meaning"></param>
		public static void CopyMeaningToRichTextBox(string meaning,RichTextBox richTextBox,bool IsSource)
		{		
			// IsSource picks whose spacing rule applies; padding is skipped for special characters
			// and for languages written without spaces.
			bool isAddSpaceAtBeginOrEnd=Global.TargetLanInfo.IsSpacedLanguage;
			if (IsSource==true)
				isAddSpaceAtBeginOrEnd=Global.SourceLanInfo.IsSpacedLanguage;

			if (isAddSpaceAtBeginOrEnd==true 
				&& Share.IsWordASpecialChar(meaning)==false)
			{
				int selStart=richTextBox.SelectionStart;
				int textLength=richTextBox.Text.Length;
				if (selStart>0)
				{
					if (richTextBox.Text[selStart-1]!=' ')
					{
						meaning=" "+meaning;
					}
					// Checks the character right after the caret; e.g. caret 3 in "ab cd" looks
					// at index 3.
					if (textLength > selStart)
					{
						if (richTextBox.Text[selStart]!=' ')
						{
							meaning=meaning+" ";
						}
					}
				}
				else
				{
					// At the start of the text only a trailing space can be needed, judged from
					// index 0.
					if (textLength>0 
						&& richTextBox.Text[0]!=' ')
						{
							meaning=meaning+" ";
						}
				}
			}

			try
			{
			IDataObject oldClip=CopyClipboard();

			Clipboard.SetText(meaning,TextDataFormat.UnicodeText);

			// Unlike CopySourceWordToRichTextBox, this pastes with no pause after setting the
			// clipboard.
			richTextBox.Paste();

			if (oldClip!=null) 
			{
				try
				{
					Clipboard.SetDataObject(oldClip);
				}
				catch{}
			}
			}
			catch{}
		}


		public static void AddDomainsToCombox(Domain[] domians,ComboBox cbx)
		{
			// Null or empty input returns before Clear, so the combo box keeps its previous items.
			if (domians==null || cbx==null)return;
			if (domians.Length<1)return;
			
			// The items are the Domain objects themselves, shown through their "name" member.
			cbx.DisplayMember="name";
			cbx.Items.Clear();
			cbx.Items.AddRange(domians);
			
		}

		/// <summary>
		/// 用来Check用户输入的Meaning有没有用方括号加进去
		/// </summary>
		/// <param name="wordBox"></param>
		/// <param name="meaning"></param>
		/// <returns></returns>
		public static bool CheckTerm(com.WordBox wordBox,string meaning)
		{
			bool isOK=false;
			// Missing input, an empty meaning or a box with no words all count as passing.
			if ((wordBox==null) || (meaning==null))return true;
			meaning=meaning.Trim(); if (meaning.Length<1)return true;
			int wordCount=wordBox.GetWordsCount();
			if (wordCount<1)return true;
			Label[] sourceLabels=wordBox.GetWordNameLabelsByIndex(0,wordCount-1);
			if (sourceLabels.Length<1)return true;

			Label tmpLbl=null; string tmpWord="";
			bool isFoundTerm=true;

			for (int i=0;i<sourceLabels.Length;i++)
			{
				tmpLbl = sourceLabels[i];
				// A label counts as a term only when its ForeColor equals wordBox.TermColor, so
				// the colouring decides which words are checked.
				if (tmpLbl.ForeColor != wordBox.TermColor) continue;
				tmpWord = tmpLbl.Text;
				// Every term label must have one of its stored meanings used in the typed meaning;
				// the first label that fails makes the result false.
				if (GlobalFace.IsUsedTerm(tmpWord,meaning)==false)
				{
					isFoundTerm=false;
					break;
				}
			}

			return isOK=isFoundTerm;
		}

		public static bool IsUsedTerm(string termName,string meaning)
		{
			// A term with no stored meanings cannot be checked, so it passes.
			ArrayList termMeanings=GlobalFace.GetTermMeanings(termName);
			if (termMeanings.Count<1)return true;
			meaning = meaning.ToLower().Trim();
			string str=""; 
			int j=0;
			for (int i=0;i<termMeanings.Count;i++)
			{
				str=(string)termMeanings[i];
				if (str==null)continue;
				str = str.ToLower().Trim();
				if (str.Length<1)continue;

				// For languages without spaces a plain substring match is enough; for spaced
				// languages the match must stand as a whole word.
				if (Global.TargetLanInfo.IsSpacedLanguage==false)
				{
					if (meaning.IndexOf(str) >=0)
					{
						return true;
					}
				}
				else
				{
					bool hasFound=false;
					j=meaning.IndexOf(str);
					if (j<0)continue;

					// Whole-word checks, in order: surrounded by spaces; followed by a space and
					// preceded by a character that Share.IsEnglishChar rejects, or by the text
					// start; preceded by a space and followed by such a character, or by the text
					// end.
					string str1=" "+str+" ";
					string str2=str+" ";
					string str3=" "+str;
					if (meaning.IndexOf(str1)>=0){return true;}
					
					j=meaning.IndexOf(str2);
					if (j>=0)
					{
						char ch=' ';
						// At index 0, j-1 is -1, the read throws and ch stays a space, so the
						// start of the text counts as a boundary.
						try{ch=meaning[j-1];}
						catch{}
						if (Share.IsEnglishChar(ch)==false){return true;}
					}
					
					j=meaning.IndexOf(str3);
					if (j>=0)
					{
						char ch=' ';
						// Past the end of the text the read throws and ch stays a space, so the
						// end of the text counts as a boundary.
						try{ch=meaning[j+str3.Length];}
						catch{}
						if (Share.IsEnglishChar(ch)==false){return true;}
					}
					//otherwise ,this 'meaning' contains term string, but it maybe not as a word--like black|blackboard;
					//try to find 's' behind each term string
					string text=meaning;
					string pattern=System.Text.RegularExpressions.Regex.Escape(str);	//this term , patten string

					// Every occurrence is checked. It counts when both neighbours fail
					// Share.IsEnglishChar, or when the left one fails and the right one is 's'
					// followed by a non-letter. Example: in "two boards here" with stored "board",
					// the match at 4 has ' ' before it and "s " after it, so it counts; in
					// "blackboard" the 'k' before the match rejects it.
					System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(text,pattern);
					System.Text.RegularExpressions.Match mat=null;
					
					if (mc.Count<1){hasFound=false;}
					else
					{
						char ch1=' ';char ch2=' '; char ch3=' ';
						bool isRight1,isRight2,isRight3;
						
						for(int k=0;k<mc.Count;k++)
						{
							ch1=' ';ch2=' ';ch3=' ';
							isRight1=false;isRight2=false;isRight3=false;
							mat=mc[k]; 
							try{ch1=meaning[mat.Index-1];}catch{}
							try{ch2=meaning[mat.Index+mat.Length];}catch{}
							isRight1 = Share.IsEnglishChar(ch1);		
							isRight2 = Share.IsEnglishChar(ch2);
							if (isRight1==false && isRight2==false)
							{
								return true;
							}
							else if (isRight1==false && ch2.ToString().ToLower()=="s")
							{
								try{ch3=meaning[mat.Index+mat.Length+1];}catch{}
								isRight3 = Share.IsEnglishChar(ch3);	
								if (isRight3==false)
								{
									return true;
								}
							}
						}// for k
						
					}// if
					
					if (hasFound==true)continue;

				}
			}
			// Reached only when no stored meaning fits.
			return false;
		}

		/// <summary>
		/// 获取相关术语的释义列表
		/// </summary>
		/// <param name="termName"></param>
		/// <returns></returns>
		public static ArrayList GetTermMeanings(string termName)
		{	
			// Collects the meanings of wordBox entries with Types 2 whose trimmed, lower-cased
			// name equals termName or a form from Share.GetEvolveWords. An entry that matches
			// several forms is added once per match, so the list can hold duplicates.
			ArrayList wordList=wordBox.WordMeaningList;
			ArrayList meanings=new ArrayList();
			Word aWord=null;
			termName=termName.ToLower().Trim();
			ArrayList termNames=Share.GetEvolveWords(termName,Global.SourceLanInfo);
			string aTermName="";
			for (int i=0;i<wordList.Count;i++)
			{
				aWord = (Word)wordList[i];
				if (aWord.Types != 2) continue; //not term
				if (aWord.Name.ToLower().Trim()==termName)
				{
					meanings.Add(aWord.Meaning.Trim());
				}
				for (int j=0;j<termNames.Count;j++)
				{
					aTermName = (string)termNames[j];
					if (aWord.Name.ToLower().Trim()==aTermName.ToLower().Trim())
					{
						meanings.Add(aWord.Meaning.Trim());
					}
				}// for j
			}
			return meanings;
		}


		/// <summary>
		/// 隐藏所有浮动窗口
		/// </summary>
		public static void HideGlobalFace()
		{
			// Hides each listed form in turn, and one exception stops the rest. MarkProject, the
			// quick-add forms, TeamMessageForm and frmFixedMain are not hidden here.
			try
			{
				if (GlobalFace.WordQueryForm != null)
				{
					GlobalFace.WordQueryForm.Hide();
				}
				if (GlobalFace.frmWordMeaningSelect != null)
				{
					GlobalFace.frmWordMeaningSelect.Hide();
				}
				
				if (GlobalFace.WordShowForm != null)
				{
					GlobalFace.WordShowForm.Hide();
				}
				if (GlobalFace.SegQueryForm != null)
				{
					GlobalFace.SegQueryForm.Hide();
				}

				if (GlobalFace.MemQueryForm != null)
				{
					GlobalFace.MemQueryForm.Hide();
				}
				
				if (GlobalFace.AddWordForm != null)
				{
					GlobalFace.AddWordForm.Hide();
				}

				if (GlobalFace.AddTermForm != null)
				{
					GlobalFace.AddTermForm.Hide();
				}


				if (GlobalFace.SpecialCharForm != null)
				{
					GlobalFace.SpecialCharForm.Hide();
				}


				if (frmFloatMain != null)
				{
					frmFloatMain.Hide();
				}
				if (GlobalFace.SetupForm != null)
				{
					GlobalFace.SetupForm.Hide();
				}

				if (GlobalFace.IME1Form != null)
				{
					GlobalFace.IME1Form.Hide();
				}
			}
			catch{}
		}

		public static void SetRichBoxFont(RichTextBox richbox,string key,FontDialog fontDialog)
		{
			try
			{
				try
				{
					fontDialog.Font = richbox.Font;
					fontDialog.Color = richbox.ForeColor;
				}
				catch{}
				// On OK the box gets a new font built from name and size only, so styles such as
				// bold are not applied. The dialog's name, size and colour are saved under
				// key+"FontName", key+"FontSize" and key+"FontColor".
				if(fontDialog.ShowDialog() == DialogResult.OK)
				{
					Font newFont = new Font(fontDialog.Font.Name,fontDialog.Font.Size);
					richbox.Font=newFont;
                    richbox.ForeColor = fontDialog.Color;

					SetFontValue(key,fontDialog.Font);
					SetColorValue(key+"FontColor",fontDialog.Color);
				}
			}
			catch{}
		}

		public static void SetRichBoxBackColor(RichTextBox richbox,string key,ColorDialog colorDialog)
		{
			try
			{
				try
				{
					colorDialog.Color = richbox.BackColor;
				}
				catch{}
				if(colorDialog.ShowDialog() == DialogResult.OK)
				{
					// The colour is saved under key itself, for example "SourceBackColor", which
					// matches the keys InitFontAndColor reads.
					richbox.BackColor = colorDialog.Color;
					SetColorValue(key,colorDialog.Color);
				}
			}
			catch{}
		}

		public static void SetWordBoxTermColor(ColorDialog colorDialog)
		{
			try
			{
				try
				{
					colorDialog.Color = wordBox.TermColor;
				}
				catch{}
				if(colorDialog.ShowDialog() == DialogResult.OK)
				{
					// The term colour is kept in three places: the word box, the config file and
					// Global.TermColor.
					wordBox.TermColor = colorDialog.Color;
					SetColorValue("TermColor",colorDialog.Color);
					Global.TermColor = colorDialog.Color;
				}
			}
			catch{}
		}

		public static void SetColorValue(string key,Color color)
		{
			// Colours are stored as their 32-bit ARGB integer; for example opaque red, 0xFFFF0000,
			// is stored as -65536, and GetColorValue rebuilds it with Color.FromArgb.
			Global.cfgEngine.SetIntValue(Global.AppMainConfigFile,key,color.ToArgb());
		}

		public static void SetFontValue(string key,Font font)
		{            Global.cfgEngine.SetStrValue(Global.AppMainConfigFile,key+"FontName",font.Name);
			Global.cfgEngine.SetFloatValue(Global.AppMainConfigFile,key+"FontSize",font.Size);
		}

		public static Color GetColorValue(string key,Color defColor)
		{
			Color val=defColor;
			try
			{
				// The default's ARGB value is passed as the fallback; if reading or converting
				// throws, defColor is returned.
				int intVal=Global.cfgEngine.GetIntValue(Global.AppMainConfigFile,key,defColor.ToArgb());
				val=Color.FromArgb(intVal);
			}
			catch{}

			return val;
		}

		public static Font GetFontValue(string key,Font DefFont)
		{
			Font val=DefFont;
			try
			{
				// Name and size fall back to DefFont's; if the stored name makes the Font
				// constructor throw, DefFont itself is returned.
				string fontName=Global.cfgEngine.GetStrValue(Global.AppMainConfigFile,key+"FontName",DefFont.Name);
				float fontSize=Global.cfgEngine.GetFloatValue(Global.AppMainConfigFile,key+"FontSize",DefFont.Size);
				val=new Font(fontName,fontSize);
			}
			catch{}

			return val;
		}

		public static void InitFontAndColor(RichTextBox source,RichTextBox target,RichTextBox sampleSource,RichTextBox sampleTarget)
		{
			try
			{
				// The source font and colours are also copied into wordBox, whose
				// DisplayControlColor is the fallback that WordMouseLeave restores. One try block
				// covers every step, so a failure leaves all later boxes unchanged.
				Font sourceFont=GetFontValue("Source",source.Font);
				source.Font=sourceFont;
				wordBox.WordFont=sourceFont;
				Color sourceFontColor = GetColorValue("SourceFontColor",wordBox.WordColor);
				source.ForeColor= sourceFontColor;
				wordBox.WordColor=sourceFontColor;
				Color sourceBackColor=GetColorValue("SourceBackColor",source.BackColor);
				source.BackColor=sourceBackColor;
				wordBox.DisplayControlColor=sourceBackColor;

				Color termColor =GetColorValue("TermColor",wordBox.TermColor);
				wordBox.TermColor=termColor;
				Global.TermColor = termColor;
				
				Font targetFont=GetFontValue("Target",target.Font);
				target.Font=targetFont;
				Color targetFontColor = GetColorValue("TargetFontColor",target.ForeColor);
				target.ForeColor=targetFontColor;
				Color targetBackColor=GetColorValue("TargetBackColor",target.BackColor);
				target.BackColor=targetBackColor;

				Font sampleSoruceFont=GetFontValue("SampleSource",sampleSource.Font);
				sampleSource.Font=sampleSoruceFont;
				Color sampelSourceFontColor=GetColorValue("SampleSourceFontColor",sampleSource.ForeColor);
				sampleSource.ForeColor=sampelSourceFontColor;
				Color sampelSourceBackColor=GetColorValue("SampleSourceBackColor",sampleSource.BackColor);
				sampleSource.BackColor=sampelSourceBackColor;

				Font sampleTargetFont=GetFontValue("SampleTarget",sampleTarget.Font);
				sampleTarget.Font=sampleTargetFont;
				Color sampelTargetFontColor=GetColorValue("SampleTargetFontColor",sampleTarget.ForeColor);
				sampleTarget.ForeColor=sampelTargetFontColor;
				Color sampelTargetBackColor=GetColorValue("SampleTargetBackColor",sampleTarget.BackColor);
				sampleTarget.BackColor=sampelTargetBackColor;

			}
			catch{}
		}

		public static void InitIMFontAndColor()
		{
			try
			{
				// Font and colour are read in separate try blocks, so a failed font read still
				// lets the colour load.
				Global.SendMsgFontName = Global.cfgEngine.GetStrValue(Global.AppMainConfigFile,"SendMsgFontName",Global.SendMsgFontName);
				Global.SendMsgFontSize = Global.cfgEngine.GetFloatValue(Global.AppMainConfigFile,"SendMsgFontSize",Global.SendMsgFontSize);
			}
			catch{}

			try
			{
				Global.SendMsgFontColor = GetColorValue("SendMsgFontColor",Global.SendMsgFontColor);
			}
			catch{}

		}

		//从标准Excel扩展格式串中提取字体数据
		public static Font GetFontFromExString(string exString)
		{
			Font font=null;

			// Returns null for null or empty input, or when no font name is found; the whole
			// string is lower-cased first, so the font name is read in lower case.
			if (exString==null)return font;
			exString = exString.Trim().ToLower();
			if (exString.Length <1)return font;

			string[] strs=exString.Split(';');
			string str_1="";string fontName="";string fontSize="";
			// A size of 9 is used when no fontsize is given or when its value fails float.Parse.
			float tmpFloatSize=9;
			for (int i=0;i<strs.Length;i++)
			{
				str_1=strs[i];
				if (str_1 == null)continue;

				if (Share.Get1String(str_1,'=').Trim()=="fontname")
				{
					fontName=Share.Get2String(str_1,'=').Trim();
				}
				if (Share.Get1String(str_1,'=').Trim()=="fontsize")
				{
					fontSize=Share.Get2String(str_1,'=').Trim();
				}

				// Later parts are not read once both values are set.
				if (fontName.Length>0 && fontSize.Length>0)break;
			}

			if (fontSize.Length>0)
			{
			try
			{
				tmpFloatSize=float.Parse(fontSize);
			}
			catch{}
			}

			if (fontName.Length>0)
			{
			try
			{
				font=new Font(fontName,tmpFloatSize);
			}
			catch{}
			}

			return font;
		}

		//从标准Excel扩展格式串中提取字体颜色
		public static Color GetFontColorFromExString(string exString)
		{
			Color color=Color.Black;

			if (exString==null)return color;
			exString = exString.Trim().ToLower();
			if (exString.Length <1)return color;

			string[] strs=exString.Split(';');
			string str_1="";string cursColor="";
			for (int i=0;i<strs.Length;i++)
			{
				str_1=strs[i];
				if (str_1 == null)continue;

				if (Share.Get1String(str_1,'=').Trim()=="fontcolor")
				{
					cursColor=Share.Get2String(str_1,'=').Trim();
					break;
				}
			}

			if (cursColor.Length>0)
			{
				try
				{
					// The fontcolor value is parsed as an ARGB integer, the form SetColorValue
					// writes; a value that will not parse keeps black.
					color=Color.FromArgb(int.Parse(cursColor));
				}
				catch{}
			}

			return color;
		}


		#region 根据鼠标在文本内单击的位置,来判断这次单击所对应的起始位置
		/// <summary>
		/// 根据RichTextBox上选中的位置获取单词或术语开始与结尾的位置
		/// </summary>
		/// <param name="richTextBox"></param>
		/// <param name="selPos"></param>
		/// <param name="selBegin"></param>
		/// <param name="selEnd"></param>
		/// <param name="isSourceLanSpaced"></param>
		public static void GetWordsBeginAndEndFormPoint(RichTextBox richTextBox,int selPos,out int selBegin,out int selEnd,bool isSourceLanSpaced)
		{
			// Both outputs start at selPos, so every early return yields an empty span there,
			// including a selPos beyond the text length.
			selBegin=selPos;selEnd=selPos;
			if (richTextBox==null)return;
			if (richTextBox.Text.Length<1)return;
			if (richTextBox.Text.Length<selPos)return;

			// Punctuation treated as word boundaries, in both ASCII and full-width forms.
			string specChars=",.?:;!，。？：；！\"'()<>{}[]“”‘’{}【】《》~@#%&*=-+|$";
			
			//judge if cursor pointer is specChars
			string cursChar="";
			int b=0;
			// In spaced languages a click on one of these characters selects just that character.
			if (isSourceLanSpaced)
			{
			try
			{
				cursChar = richTextBox.Text.Substring(selPos,1);
				b=cursChar.IndexOfAny(specChars.ToCharArray());
				if (b>-1)
				{
					selBegin=selPos;selEnd=selPos+1;
					return;
				}
			}
			catch{}
			}


			int tmpBegin=selBegin;
			int tmpEnd=selEnd;

			if (isSourceLanSpaced)
			{
				// Find returns -1 when there is no space, so a tmpBegin of -1 becomes selBegin 0
				// after the +1 below; with no space after selPos, the word runs to the end of the
				// text.
				tmpBegin=richTextBox.Find(" ",0,selPos,RichTextBoxFinds.Reverse);
				tmpEnd=richTextBox.Find(" ",selPos,RichTextBoxFinds.None);
				if (tmpBegin<0){tmpBegin=-1;}
			}
			else
			{
				// Without spaces a click selects only the single character at selPos.
				tmpBegin=selPos;tmpEnd=selPos+1;
				if (tmpBegin<0){tmpBegin=0;}
			}
			
			if (tmpEnd<0)
			{
				tmpEnd=richTextBox.Text.Length;
			}

			if (tmpEnd>=richTextBox.Text.Length)
			{
				tmpEnd=richTextBox.Text.Length;
			}

			selBegin=tmpBegin;
			// Example: in "the black cat" with selPos 6, the space before is at 3 and the space
			// after is at 9, so selBegin is 4 and selEnd is 9, spanning "black".
			if (isSourceLanSpaced==true)
			{
				selBegin=tmpBegin+1;
			}

			selEnd=tmpEnd;

			if (selEnd > selBegin)
			{
				// When the span covers the whole text and is 20 or more characters long (16 for
				// unspaced text), it collapses to selPos, so such a long run is treated as no
				// word.
				if (selBegin==0 && selEnd==richTextBox.Text.Length)
				{
					if (isSourceLanSpaced)
					{
						if ((selEnd-selBegin)<20){}
						else
						{
							selBegin=selPos;
							selEnd=selPos;
						}
					}
					else
					{
						if ((selEnd-selBegin)<16){}
						else
						{
							selBegin=selPos;
							selEnd=selPos;
						}
					}
				}
			}



			// A trailing punctuation mark is dropped when the span is longer than one character;
			// for example "cat." becomes "cat".
			if(isSourceLanSpaced)
			{
				try
				{
					string lastStr = richTextBox.Text.Substring(selBegin,selEnd-selBegin);
					if (lastStr.Length > 1)
					{
						lastStr = lastStr.Substring(lastStr.Length - 1,1);
						int a=lastStr.IndexOfAny(specChars.ToCharArray());
						if (a>-1)
						{
							selEnd=selEnd-1;//del last special char
						}
					}
				}
				catch{}
			}
		}
		
		
		/// <summary>
		/// 获取包括subWordList的词汇列表
		/// </summary>
		/// <param name="partWord"></param>
		/// <param name="wordList"></param>
		/// <returns></returns>
		public static ArrayList GetIncudeWordWordNameList(string partWord,SortedList wordList)
		{
			ArrayList incudeList=new ArrayList();
			if (partWord==null || wordList==null)return incudeList;
			if (partWord.Length<1 || wordList.Count<1)return incudeList;

			// Matching is case-insensitive on trimmed keys, and names come back in the
			// SortedList's key order; for example "ack" finds both "backpack" and "black".
			partWord=partWord.ToLower();
			string wordName=""; int i=0;

			for (int j=0;j<wordList.Count;j++)
			{
				wordName="";
				try{wordName=(string)wordList.GetKey(j);}catch{}
				if (wordName==null)continue;
				wordName = wordName.Trim().ToLower();
				if (wordName.Length<0)continue;

				i=wordName.IndexOf(partWord);
				if (i >= 0)	//find
				{
					incudeList.Add(wordName);
				}
			}
			return incudeList;
		}



        /// <summary>
        /// 排序用的，里边含有累计排序算法
        /// </summary>
        /// <param name="wordList"></param>
        /// <param name="bDesc"></param>
        public static void SortWordByNameLength(ref ArrayList wordList,bool bDesc)
		{
			// Bubble sort by name length. With bDesc false a longer name moves ahead of a shorter
			// one, so "ab","abcd","a" becomes "abcd","ab","a"; bDesc inverts the test, so shorter
			// names move ahead and equal-length pairs are swapped too.
			string tmpWordName=""; string word0="";string word1="";
			if (wordList==null)return;
			bool IsNeedToCopy=false;
			if (wordList.Count>1)
			{
				if (wordList.Count>1)
					for (int i=0; i<wordList.Count-1; i++)
						for (int j=0; j<wordList.Count-1-i; j++)
						{
							try
							{
								word1=(string)wordList[j+1];
								word0=(string)wordList[j];
							}
							catch{}
							IsNeedToCopy=word1.Length>word0.Length;
							if (bDesc==true)
							{
								IsNeedToCopy=!IsNeedToCopy;
							}
							if (IsNeedToCopy==true)
							{
								tmpWordName=(string)wordList[j+1];
								wordList[j+1] = wordList[j];
								wordList[j]=tmpWordName;
							}
						}//for i,j

			}//if

		}


		/// <summary>
		/// 获取正确的Word Position,执行时，partWordBegin,partWordEnd在单词的大致范围内
		/// </summary>
		/// <param name="richTextBox"></param>
		/// <param name="wordList"></param>
		/// <param name="partWord"></param>
		/// <param name="partWordBegin"></param>
		/// <param name="partWordEnd"></param>
		/// <param name="selBegin"></param>
		/// <param name="selEnd"></param>
		/// <returns></returns>
		public static bool GetRightWordPos(RichTextBox richTextBox,ArrayList wordList,string partWord,
			int partWordBegin,int partWordEnd,
			out int selBegin,out int selEnd)
		{
			// Tries each candidate in list order and keeps the first one that fits at
			// partWordBegin, so the list order sets the preference; when nothing fits, the outputs
			// equal partWordBegin and partWordEnd.
			bool bFound=false;
			selBegin=partWordBegin;selEnd=partWordEnd;
			if (richTextBox == null || wordList==null || partWord == null)return bFound;
			if (richTextBox.Text.Length<1 || wordList.Count<1 || partWord.Length<1)return bFound;

			partWord=partWord.ToLower();bool bFoundWord=false;
			for (int i=0;i<wordList.Count;i++)
			{
				try
				{
					bFoundWord=GlobalFace.IsWordPosRight(richTextBox,(string)wordList[i],partWord,partWordBegin,partWordEnd,out selBegin,out selEnd);
				}
				catch{}
				if (bFoundWord==true)
				{
					bFound=bFoundWord;
					break;
				}
			}
			return bFound;
		}


		/// <summary>
		/// 确定此种Word的位置是否对，该方法是关键算法
		/// </summary>
		/// <param name="richTextBox"></param>
		/// <param name="wordName"></param>
		/// <param name="partWord"></param>
		/// <param name="partWordBegin"></param>
		/// <param name="partWordEnd"></param>
		/// <param name="selBegin"></param>
		/// <param name="selEnd"></param>
		/// <returns></returns>
		public static bool IsWordPosRight(RichTextBox richTextBox,string wordName,string partWord,
			int partWordBegin,int partWordEnd,
			out int selBegin,out int selEnd)
		{
			bool bFound=false;
			selBegin=partWordBegin;selEnd=partWordEnd;
			if (richTextBox == null || wordName==null || partWord == null)return bFound;
			if (richTextBox.Text.Length<1 || wordName.Length<1 || partWord.Length<1)return bFound;

			//resolve match case
			wordName=wordName.ToLower();
			partWord = partWord.ToLower();

			//resolve abc|abcx-new|abcx; 
			int a=wordName.IndexOf(partWord);
			if (a<0)return bFound;

			int tmpBegin=partWordBegin-a;
			int tmpEnd=tmpBegin+wordName.Length;
			string tmpStr="";
			try
			{
				// An out-of-range span makes Substring throw, which leaves tmpStr empty, so the
				// candidate is rejected.
				tmpStr=richTextBox.Text.Substring(tmpBegin,tmpEnd-tmpBegin);
			}
			catch{}

			if (tmpStr.ToLower()==wordName.ToLower())
			{
				bFound=true;
				selBegin=tmpBegin;selEnd=tmpEnd;
			}
			return bFound;
		}
		#endregion

	}
}
