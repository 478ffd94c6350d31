using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Security.Cryptography;
using model;

namespace com
{
	#region OsApi
	public class OsApi
	{
		#region GetKeyState 返回值的含义
		/// <summary>
		/// 返回值指定键的状态。如果高阶位为 1，则键为已按下状态；否则为已放开状态；如果低阶位为 1，则键被切换，
		/// 如切换键 CAPS LOCK；如果低阶位为 0，则键被切换而开（不是静音）
		/// </summary>
		#endregion
		//1.必须的引入语句(API接口+动态库名称)
		[DllImport("user32.dll",CharSet=CharSet.Auto,EntryPoint="GetKeyState",ExactSpelling=true)]
		//2.必要的声明语句 声明 必须是 静态外部
		//定义GetKeyState函数
		//参数：键的虚拟键值，Virtual Key
		public static extern int GetKeyState(int keyCode);
		//定义SendMessage函数
		[DllImport ("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(
			int hWnd, // handle to destination window
			int wMsg, // message
			int wParam, // first message parameter
			int lParam // second message parameter
			);

		/// <summary>
		/// Returns without waiting for the target window, unlike SendMessage.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="PostMessage")]
		static extern int user32PostMessage(int hWnd,int wMsg,int wParam,int lParam);
		[DllImport("user32.dll", EntryPoint="GetActiveWindow")]
		static extern int user32GetActiveWindow();
		[DllImport("user32.dll", EntryPoint="SetActiveWindow")]
		static extern int user32SetActiveWindow(int hWnd);

		/// <summary>
		/// Windows 上直接调用 user32；Mono 的 Windows Forms 没有 user32，改用它自己的消息队列和窗体
		/// </summary>
		static readonly bool isWin32 = Environment.OSVersion.Platform == PlatformID.Win32NT;

		public static int PostMessage(int hWnd,int wMsg,int wParam,int lParam)
		{
			if(isWin32) return user32PostMessage(hWnd, wMsg, wParam, lParam);
			// Mono：System.Windows.Forms.XplatUI.PostMessage 把消息放入目标窗口所在线程的队列，由其 WndProc 处理
			Type xplatui = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.XplatUI");
			Type msg = typeof(System.Windows.Forms.Control).Assembly.GetType("System.Windows.Forms.Msg");
			System.Reflection.MethodInfo post = xplatui.GetMethod("PostMessage", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
			MouseEnterFilter.Posting(new IntPtr(hWnd), wMsg);
			bool ok = (bool)post.Invoke(null, new object[] { new IntPtr(hWnd), Enum.ToObject(msg, wMsg), new IntPtr(wParam), new IntPtr(lParam) });
			return ok ? 1 : 0;
		}

		/// <summary>
		/// Mono 在鼠标进入窗口时发给它自己的消息 WM_MOUSE_ENTER，其编号 0x401 与程序的 GETSOURCE (WM_USER+1) 相同。
		/// 第一次发消息时装上这个过滤器，此后发给窗体的 0x401 只有由 PostMessage 发出的才交给窗体处理
		/// </summary>
		class MouseEnterFilter : System.Windows.Forms.IMessageFilter
		{
			public const int WM_MOUSE_ENTER = 0x401;
			static readonly Hashtable posted = new Hashtable();

			static bool added = false;

			public static void Posting(IntPtr hWnd, int wMsg)
			{
				lock(posted)
				{
					if(!added)
					{
						System.Windows.Forms.Application.AddMessageFilter(new MouseEnterFilter());
						added = true;
					}
					if(wMsg == WM_MOUSE_ENTER) posted[hWnd] = (posted[hWnd] == null ? 0 : (int)posted[hWnd]) + 1;
				}
			}

			public bool PreFilterMessage(ref System.Windows.Forms.Message m)
			{
				if(m.Msg != WM_MOUSE_ENTER) return false;
				lock(posted)
				{
					if(posted[m.HWnd] != null)
					{
						int n = (int)posted[m.HWnd] - 1;
						if(n > 0) posted[m.HWnd] = n; else posted.Remove(m.HWnd);
						return false;
					}
				}
				return System.Windows.Forms.Control.FromHandle(m.HWnd) is System.Windows.Forms.Form;
			}
		}

		/// <summary>
		/// 当前活动窗口的句柄，没有时为 0
		/// </summary>
		public static int GetActiveWindow()
		{
			if(isWin32) return user32GetActiveWindow();
			System.Windows.Forms.Form f = System.Windows.Forms.Form.ActiveForm;
			return f == null ? 0 : f.Handle.ToInt32();
		}

		/// <summary>
		/// 激活窗口，返回原来的活动窗口；hWnd 为 0 时把焦点交给下一个打开的窗口
		/// </summary>
		public static int SetActiveWindow(int hWnd)
		{
			if(isWin32) return user32SetActiveWindow(hWnd);
			int old = GetActiveWindow();
			System.Windows.Forms.Form f = null;
			if(hWnd != 0)
			{
				f = System.Windows.Forms.Control.FromHandle(new IntPtr(hWnd)) as System.Windows.Forms.Form;
			}
			else
			{
				System.Windows.Forms.FormCollection forms = System.Windows.Forms.Application.OpenForms;
				for(int i = forms.Count - 1; i >= 0 && f == null; i--)
				{
					if(forms[i].Visible && forms[i] != System.Windows.Forms.Form.ActiveForm) f = forms[i];
				}
			}
			if(f != null) f.Activate();
			return old;
		}

		/// <summary>
		/// 向活动窗口发送拷贝命令 (Ctrl+C)，让其中选中的文字进入剪贴板
		/// </summary>
		public static void SendCopyCmd()
		{
			System.Windows.Forms.SendKeys.SendWait("^c");
		}
		/// <summary>
		/// 判断某键是否按下
		/// </summary>
		/// <param name="keyCode">虚拟键值, Virtual Key</param>
		/// <returns></returns>
		public static bool IsKeyDown(int keyCode)
		{
			// GetKeyState returns a short widened to int, so a held key sets the sign bit and
			// reads negative.
			if(!isWin32)
			{
				// Mono 没有 GetKeyState，只能知道 Shift、Ctrl、Alt 是否按下
				System.Windows.Forms.Keys k = System.Windows.Forms.Control.ModifierKeys;
				return keyCode == VK_SHIFT && (k & System.Windows.Forms.Keys.Shift) != 0
					|| keyCode == VK_CONTROL && (k & System.Windows.Forms.Keys.Control) != 0
					|| keyCode == VK_MENU && (k & System.Windows.Forms.Keys.Alt) != 0;
			}
			int iResult = GetKeyState(keyCode);
			// A result of 0 or 1 means only the toggle bit is set, as with CAPS LOCK on but not
			// pressed, and is reported as not down.
			if(iResult <= -127 || iResult > 1){
				return true;
			}
			return false;
		}

		/// <summary>
		/// VK_RETURN        ENTER key  
		/// VK_SHIFT         SHIFT key 
		/// VK_CONTROL       CTRL key
		/// VK_MENU          ALT key
		/// </summary>
		public const byte VK_RETURN = 13;
		public const byte VK_SHIFT = 16;
		public const byte VK_CONTROL = 17;
		public const byte VK_MENU = 18;
	}
	#endregion

	/// <summary>
	/// Share 的摘要说明。
	/// </summary>
	public class Share
	{
		#region 自定义消息
		/// <summary>
		/// WINDOWS USER 保留ID
		/// </summary>
		public const int USER = 1024;
		/// <summary>
		/// 发送BOX显示初始化消息
		/// 参数：mi.wParam：releaseCount:刷新次数
		/// 返回值：0
		/// </summary>
		public const int BOXDISPLAYBEGIN  = USER + 8110;
		/// <summary>
		/// 发送BOX显示数据源加载消息
		/// 参数：mi.wParam：releaseCount:刷新次数
		/// 返回值：是否defaultproc（0为stop，默认情况下继续；1为go，默认情况下直接返回）
		/// </summary>
		public const int BOXDISPLAYSOURCELOADED = USER + 8111;
		/// <summary>
		/// 发送BOX显示本地数据加载消息
		/// 参数：mi.wParam：releaseCount:刷新次数
		/// 返回值：是否defaultproc（0为stop，默认情况下继续；1为go，默认情况下直接返回）
		/// </summary>
		public const int BOXLOCALDATALOADED = USER + 8112;
		/// <summary>
		/// 发送BOX显示网络数据加载消息
		/// 参数：mi.wParam：releaseCount:刷新次数
		/// 返回值：是否defaultproc（0为stop，默认情况下继续；1为go，默认情况下直接返回）
		/// </summary>
		public const int BOXNETDATALOADED = USER + 8113;
		/// <summary>
		/// 发送BOX显示结束消息
		/// 参数：mi.wParam：releaseCount:刷新次数
		/// 返回值：0
		/// </summary>
		public const int BOXDISPLAYEND    = USER + 8114;
		#endregion

		/// <summary>
		/// Holds both half-width and full-width forms of quotes, brackets and symbols, so either
		/// input form is matched.
		/// </summary>
		public static string SpecialCharString = "'‘’\"“”`｀~～@#$%^*{}<>[]+_-|＃￥％＊《》＜＞—＋｛｝｜［］＝—－";
		/// <summary>
		/// Built once from SpecialCharString; reassigning SpecialCharString later does not update
		/// this array.
		/// </summary>
		public static char[] SpecialCharArr = SpecialCharString.ToCharArray();
		/// <summary>
		/// 判断某单词是否是特殊字符
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static bool IsWordASpecialChar(string word)
		{
			return Share.IsWordASpecialChar(word,SpecialCharString);
		}
		
		/// <summary>
		/// 判断某单词是否是特殊字符
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static bool IsWordASpecialChar(string word,string specialCharString)
		{
			// Null is reported as not special rather than throwing.
			if(word == null)
			{
				return false;
			}
			// Only a single character can count as special; an empty string passes this check.
			if(word.Length > 1)
			{
				return false;
			}
			string specialStr = specialCharString;
			bool blnRet = false;
			// IndexOf is a substring search, so a one-character word matches if that character
			// appears anywhere in the set.
			int pos = specialStr.IndexOf(word);
			blnRet = pos >= 0;
			return blnRet;
		}

		/// <summary>
		/// 去掉某字符串两端的特殊字符
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static string TrimSpecialChar(string text)
		{
			// Whitespace is trimmed before and after the special characters, so text such as "
			// 'word' " becomes "word".
			string text2 = text.Trim();
			char[] ch = SpecialCharArr;
			text2 = text2.TrimStart(ch);
			text2 = text2.TrimEnd(ch);
			text2 = text2.Trim();
			return text2;
		}

		/// <summary>
		/// 获取单词某个分隔符的前边字符串
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static string Get1String(string value,char split)
		{
			string rtn = value;
			// Null, empty and a missing separator all give "", so callers cannot tell them apart.
			if(value == null)
			{
				return "";
			}
			if(value.Length < 1)
			{
				return "";
			}
			int pos = value.IndexOf(split);
			if(pos < 0)
			{
				return "";
			}
			// Splits at the first separator only: "a|b|c" gives "a".
			rtn = value.Substring(0,pos);
			return rtn;
		}

		/// <summary>
		/// 获取单词某个分隔符的后边字符串
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static string Get2String(string value,char split)
		{
			string rtn = value;
			if(value == null)
			{
				return "";
			}
			if(value.Length < 1)
			{
				return "";
			}
			int pos = value.IndexOf(split);
			if(pos < 0)
			{
				return "";
			}
			// Everything after the first separator, so "a|b|c" gives "b|c".
			rtn = value.Substring(pos+1);
			return rtn;
		}

		/// <summary>
		/// 获取单词是方向词或标点符号
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static bool IsWordABiaoDianChar(string word)
		{
			// Throws on null, unlike IsWordASpecialChar.
			if(word.Length > 1)
			{
				return false;
			}
			if(word.Length < 1)
			{
				return false;
			}
			// Each half-width mark sits beside its full-width form, which GetABiaoDianOtherChar
			// relies on.
			string wStr = ".。,，?？!！:：;；";
			bool blnRet = false;
			int pos = wStr.IndexOf(word);
			blnRet = pos >= 0;
			return blnRet;
		}

		/// <summary>
		/// 获取单词是全角/半角形式
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static string GetABiaoDianOtherChar(string word)
		{
			// Input that is not one punctuation mark after trimming is returned untrimmed.
			string rtn = word;
			word = word.Trim();
			if(word.Length != 1)
			{
				return rtn;
			}
			if(!Share.IsWordABiaoDianChar(word))
			{
				return rtn;
			}
			// Each mark maps to its other width, so calling twice gives back the original.
			if(word == ".")
			{
				rtn = "。";
			}
			else if(word == "。")
			{
				rtn = ".";
			}
			else if(word == ",")
			{
				rtn = "，";
			}
			else if(word == "，")
			{
				rtn = ",";
			}
			else if(word == "?")
			{
				rtn = "？";
			}
			else if(word == "？")
			{
				rtn = "?";
			}
			else if(word == "!")
			{
				rtn = "！";
			}
			else if(word == "！")
			{
				rtn = "!";
			}
			else if(word == ":")
			{
				rtn = "：";
			}
			else if(word == "：")
			{
				rtn = ":";
			}
			else if(word == ";")
			{
				rtn = "；";
			}
			else if(word == "；")
			{
				rtn = ";";
			}
			else
			{
				rtn = word;
			}
			return rtn;
		}

		/// <summary>
		/// 获取多义词的第一个音译
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		public static string GetMultiMeaningFirstMeaning(string meaning)
		{
			string meaning2 = meaning;
			char[] chs = ",;，；".ToCharArray();
			// A separator at position 0 is ignored, so a meaning that starts with one is not
			// split.
			if(meaning.IndexOfAny(chs)>0)
			{
				try
				{
					string[] mySplits = meaning.Split(chs);
					meaning2 = mySplits[0].Trim();
				}
				catch{}
			}

			// Cuts off a brace note only when it does not start the text: "apple{fruit}" gives
			// "apple".
			int pos = meaning2.IndexOf("{");
			if(pos>0)
			{
				meaning2 = Share.Get1String(meaning2,'{');
			}

			return meaning2;
		}

		/// <summary>
		/// 生成某单词相关的变形词
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static ArrayList GetEvolveWords(string name,model.LanguageInfo lanInfo)
		{
			ArrayList evolveWordList = new ArrayList();
			string evolveWord = "";

			// The trimmed form is offered first whenever trimming changed the input.
			string word = TrimSpecialChar(name);
			if(word != name)
			{
				evolveWordList.Add(word);
			}

			//英语
			if(lanInfo.Id == 1)
			{
				name = word.ToLower();
				// Must come before the plain "s" case, or "studies" would give "studie" instead of
				// "study".
				if(name.EndsWith("ies") || name.EndsWith("ied") || name.EndsWith("ier"))
				{
					evolveWord = name.Substring(0,name.Length-3) + "y";
					evolveWordList.Add(evolveWord);
					return evolveWordList;
				}
				else if(name.EndsWith("s"))
				{
					// "cats" gives "cat"; a single letter such as "as" to "a" is dropped.
					evolveWord = name.Substring(0,name.Length-1);
					if(evolveWord.Length>1)
					{
						evolveWordList.Add(evolveWord);
					}
					return evolveWordList;
				}
				else if(name.EndsWith("ing"))
				{
					// Both guesses are offered: "making" gives "make" and "mak".
					evolveWord = name.Substring(0,name.Length-3) + "e";
					evolveWordList.Add(evolveWord);
					evolveWord = name.Substring(0,name.Length-3);
					if(evolveWord.Length>1)
					{
						evolveWordList.Add(evolveWord);
					}
					return evolveWordList;
				}
				else if(name.EndsWith("ed"))
				{
					// "used" gives "usee" and "us", "walked" gives "walke" and "walk"; only the
					// first matching suffix is used.
					evolveWord = name.Substring(0,name.Length-2) + "e";
					evolveWordList.Add(evolveWord);
					evolveWord = name.Substring(0,name.Length-2);
					if(evolveWord.Length>1)
					{
						evolveWordList.Add(evolveWord);
					}
					return evolveWordList;
				}
			}
			return evolveWordList;
		}

		#region 根据领域/专业过滤出符合领域/专业的单词 - 分拣
		/// <summary>
		/// 根据领域/专业过滤出符合领域/专业的单词
		/// </summary>
		/// <param name="words"></param>
		/// <param name="selDomains"></param>
		/// <returns></returns>
		public static model.Word[] GetFilterWordsBySelectedDomains(model.Word[] words,model.Domain[] selDomains)
		{
			// An empty array is returned for every no-match or missing-input case, never null.
			model.Word[] wordRtn = new Word[0];
			if(words == null)
			{
				return wordRtn;
			}
			if(words.Length<1)
			{
				return wordRtn;
			}
			if(selDomains == null)
			{
				return wordRtn;
			}
			if(selDomains.Length<1)
			{
				return wordRtn;
			}
			ArrayList alWords = new ArrayList();
			try
			{
				model.Word word =null;
				// Any exception stops the scan, and words matched before it are still returned.
				for(int i=0;i<words.Length;i++)
				{
					word = words[i];
					if(Share.IsWordInSelectedDomains(word,selDomains))
					{
						alWords.Add(word);
					}
				}
			}
			catch{}
			// Copied to keep the input order of matching words.
			if(alWords.Count > 0)
			{
				wordRtn = new Word[alWords.Count];
				for(int i=0;i<alWords.Count;i++)
				{
					wordRtn[i] = (model.Word)alWords[i];
				}
			}
			return wordRtn;
		}

		/// <summary>
		/// 判断某个词是否在多个领域范围内
		/// </summary>
		/// <param name="word"></param>
		/// <param name="selDomains"></param>
		/// <returns></returns>
		public static bool IsWordInSelectedDomains(model.Word word,model.Domain[] selDomains)
		{
			bool blnRtn = false;
			if(word == null)
			{
				return blnRtn;
			}
			//词组中的单词统统进行匹配(注：必须同时开启词组匹配)
			if(word.Types == 2)
			{
				return true;
			}
			if(selDomains == null)
			{
				return blnRtn;
			}
			if(selDomains.Length<1)
			{
				return blnRtn;
			}
			try
			{
				model.Domain selDomain = null;
				string domainName = "";
				for(int i=0;i<selDomains.Length;i++)
				{
					selDomain = selDomains[i];
					// The Types == 2 test here never holds after the early return above.
					if(word.Types == 2 || word.Types == 1)
					{
						// This changes the caller's Word object: domain 0 is stored as 1, the
						// general domain.
						if(word.Domain == 0)
						{
							word.Domain = 1;
						}
						if(word.Domain == selDomain.id)
						{
							blnRtn = true;
							break;
						}
					}
					else if(word.Types == 0) //翻译
					{
						if(word.Domain == 0)
						{
							word.Domain = 1;
						}
						// A specific domain needs an exact id match.
						if(word.Domain > 1)
						{
							if(word.Domain == selDomain.id)
							{
								blnRtn = true;
								break;
							}
						}
						else //领域为“通用”-1，由系统判断是属于那个领域的问题
						{
							// A general word without extra data matches only the selected domain
							// whose id equals its own domain.
							if(word.ExId == 0)
							{
								if(word.Domain == selDomain.id)
								{
									blnRtn = true;
									break;
								}
								continue;
							}
							// The domain name is taken from the text after the first '|' in
							// ExString.
							domainName = Share.Get2String(word.ExString,'|').Trim();
							if(domainName.Length < 1)
							{
								//缺省情况下，“通用”属于领域1
								if(selDomain.id == 1)
								{
									blnRtn = true;
									break;
								}
								else
								{
									continue;
								}
							}
							if(domainName == selDomain.name)
							{
								blnRtn = true;
								break;
							}
							else if(domainName == selDomain.shortName)
							{
								blnRtn = true;
								break;
							}
							else if(domainName.IndexOf(selDomain.shortName) >= 0)
							{
								blnRtn = true;
								break;
							}
						}

					}
				}
			}
			catch{}
			return blnRtn;
		}
		#endregion
	}
}
