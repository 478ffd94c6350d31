/*
 * Static helpers for a translation client: they look up words, terms and matching sentences
 * through the global system, memory and network engines, then merge, de-duplicate, rank and cut
 * the sentence results. Around that sit string and path utilities, English word-form variants and
 * substring lists used for word cutting, domain filtering of dictionary entries, and TMX import
 * that puts DTD files beside the TMX file for the length of the load. Project helpers build
 * condition strings for the project engine, create the filesb folder tree and map document
 * positions to folders. Other helpers export sentences to a spreadsheet, toggle registry auto-run,
 * check rights and check bank card and ID numbers. The methods are static and keep no state of
 * their own beyond the two special-character fields, reading everything else from Global and the
 * engine singletons.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using WelteTia;

namespace WelraNor
{
	/// <summary>
	/// 辖域共享方法库。
	/// </summary>
	public class Share
	{
		/// <summary>
		/// Characters counted as "special" by IsWordASpecialChar and removed from both ends by
		/// TrimSpecialChar.
		/// </summary>
		public static string SpecialCharString = "'‘’`｀~～@#%^*<>+_-|＃￥％＊《》＜＞—＋｜＝—－"; //需要被去掉的字符们
		/// <summary>
		/// Built once, when the class is first used, from the string above; assigning a new
		/// SpecialCharString later does not rebuild this array, so the two fields can then
		/// disagree.
		/// </summary>
		public static char[] SpecialCharArr = SpecialCharString.ToCharArray(); //需要被去掉的字符们

		#region 句子查询相关方法
		/// <summary>
		/// 找到指定Meaning的匹配词
		/// </summary>
		/// <param name="source">Meaning</param>
		/// <returns></returns>
		public static model.Word[] GetSentWords(string source)
		{
			// An empty Meaning returns an empty array at once and makes no engine call.
			if(source.Length < 1) return new model.Word[0] ;

			model.Word[] words = new model.Word[0] ;

			#region 找Meaning短语人匹配
			// The lookup always uses the language pair currently selected in Global, not one
			// passed in by the caller.
			words = GlobalEngines.sysDictEngines.SearchWord(source, Global.SourceLanguage.id, Global.TargetLanguage.id) ;
			#endregion

			return words ;
		}

		/// <summary>
		/// 找到指定Meaning的匹配术语
		/// </summary>
		/// <param name="source">Meaning</param>
		/// <returns></returns>
		public static model.Word[] GetSentTerms(string source)
		{
			if(source.Length < 1) return new model.Word[0] ;

			model.Word[] words = new model.Word[0] ;

			#region 找Meaning中包含在Terms中匹配的术语
			// Unlike GetSentWords, the search is limited to the term engines named in
			// Global.SelectedTermEngineNames.
			words = GlobalEngines.termEngines.SearchWord(source, Global.SourceLanguage.id, Global.TargetLanguage.id, Global.SelectedTermEngineNames) ;
			#endregion

			return words ;
		}

		/// <summary>
		/// 找到指定Meaning的网络匹配术语
		/// </summary>
		/// <param name="source">Meaning</param>
		/// <returns></returns>
		public static model.Word[] GetNetSentTerms(string source)
		{
			if(source.Length < 1) return new model.Word[0] ;

			model.Word[] words = new model.Word[0] ;

			#region 找Meaning中包含在Terms中匹配的术语
			// Asks the network dictionary engine, limited to the network term engines the user
			// selected; the boolean argument is passed through as false.
			words = GlobalNetEngines.netDictEngine.SearchTermsBySource(source, Global.SourceLanguage.id, Global.TargetLanguage.id, false, Global.NetSelectedTermEngineNames) ;
			#endregion

			return words ;
		}

		/// <summary>
		/// 找到指定句子的匹配句子，由相似度由大到小排序
		/// </summary>
		/// <param name="sentName"></param>
		/// <param name="sourceLan"></param>
		/// <param name="targetLan"></param>
		/// <param name="similarity"></param>
		/// <param name="top"></param>
		/// <param name="isIncludeLocal"></param>
		/// <param name="isIncludeNet"></param>
		/// <returns></returns>
		public static model.Sent[] GetMatchSents(string sentName, int sourceLan, int targetLan, int similarity, int top, bool isIncludeLocal, bool isIncludeNet)
		{
			// A null or whitespace-only sentence returns an empty array before any engine is
			// queried.
			if(sentName == null) return new model.Sent[0] ;
			sentName = sentName.Trim() ;
			if(sentName.Length < 1) return new model.Sent[0] ;

			model.Sent[] sents ; //匹配的句子
			model.Sent[] sents0 = new model.Sent[0] ; //从系统库中找到的句子
			model.Sent[] sents1 = new model.Sent[0] ; //从记忆库中找到的句子
			model.Sent[] sents2 = new model.Sent[0] ; //从网络库中找到的句子

			#region 1.找到系统库中的候选句子
			// Local results come from two sources, the system sentence library and the memory
			// libraries, and each call is already capped at top results.
			if(isIncludeLocal)
			{
				sents0 = GlobalEngines.sysSentEngines.GetMatchSents(sentName, sourceLan, targetLan, similarity, top) ;
				sents1 = GlobalEngines.memEngines.GetMatchSents(sentName, sourceLan, targetLan, similarity, top) ;
			}
			#endregion

			#region 2.找到网络句子
			// Network sentences are fetched only when all three hold: the app is the network
			// version, it is online, and the caller asked for them.
			if(Global.isAppNetVer && Global.IsOnline)
			{
				if(isIncludeNet)
				{
					sents2 = GlobalNetEngines.netSentEngine.GetMatchSents(sentName, sourceLan, targetLan, similarity, top, false) ;
				}
			}
			#endregion

			#region 3.匹配的句子合并
			// The order of AddRange matters: network results come first, then memory, then system.
			// Duplicate removal keeps the first copy it sees, and the later bubble sort only swaps
			// on strictly higher similarity, so for equal entries or equal scores a network
			// sentence stays ahead of a memory one, which stays ahead of a system one.
			ArrayList sentsList = new ArrayList() ;
			sentsList.AddRange(sents2) ; //网络句子先加入		
			sentsList.AddRange(sents1) ; //记忆句子后加入
			sentsList.AddRange(sents0) ; //系统句子后加入
			int count = sentsList.Count ;
			sents = new model.Sent[count] ;
			for(int i=0; i<count; i++)
			{
				sents[i] = (model.Sent)sentsList[i] ;
			}
			#endregion

			#region 4.去重复
			// Dedup runs before sorting and cutting, so top counts distinct sentences; each engine
			// was capped at top, so the merged list can hold up to three times top before
			// GetTopSents cuts it back to top.
			RemoveRepeatSents(ref sents) ;
			#endregion

			#region 5.整理匹配的句子
			//先排序
			sents = SortSents(sents) ;
			//再取TOP
			sents = GetTopSents(sents, top) ;
			#endregion

			return sents ;
		}
		#endregion

		/// <summary>
		/// 判断某个词是否是一个特殊字符
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static bool IsWordASpecialChar(string word)
		{
			int len = word.Length ;
			// Anything longer than one character is never special, so "##" returns false even
			// though '#' is in the list.
			if(word.Length > 1) return false ;

			string specialChar = SpecialCharString ;
			bool isSpecialChar = false ;
			int index = specialChar.IndexOf(word) ;
			isSpecialChar = index >= 0 ;
			return isSpecialChar ;
		}

		/// <summary>
		/// 去掉首尾的特殊字符
		/// </summary>
		/// <returns></returns>
		public static string TrimSpecialChar(string text)
		{
			// Trims whitespace, then special characters from both ends, then whitespace again, so
			// " #word# " becomes "word"; special characters inside the word stay.
			string result = text.Trim() ;
			char[] charArr = SpecialCharArr ;
			result = result.TrimStart(charArr) ;
			result = result.TrimEnd(charArr) ;
			result = result.Trim() ;

			return result ;
		}

		/// <summary>
		/// 判断某个词是否是一个标点符号
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static bool IsWordABiaoDianChar(string word)
		{
			int len = word.Length ;
			if(word.Length > 1) return false ;
			// An empty string is rejected here so that IndexOf("") does not report a match.
			if(word.Length < 1) return false ;

			// Only these twelve characters count: six ASCII marks and their full-width forms, in
			// matching pairs used by GetABiaoDianOtherChar.
			string char1 = ".。,，?？!！:：;；";
			bool isChar = false ;
			int index = char1.IndexOf(word) ;
			isChar = index >= 0 ;
			return isChar ;
		}

		/// <summary>
		/// 取得与word相匹配的标点符号/相反
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static string GetABiaoDianOtherChar(string word)
		{
			// The untrimmed input is returned unchanged for anything that is not a single
			// punctuation mark from the list.
			string result = word ;

			word = word.Trim() ;
			// After trimming, " , " is accepted and swapped to "，", while the original input is
			// what comes back on rejection.
			if(word.Length != 1) return result ;
			if(!IsWordABiaoDianChar(word)) return result ;

			// Swaps each ASCII mark with its full-width partner and back, so calling it twice
			// returns the original mark.
			if(word == ".") result = "。" ;
			else if(word == "。") result = "." ;
			else if(word == ",") result = "，" ;
			else if(word == "，") result = "," ;
			else if(word == "?") result = "？" ;
			else if(word == "？") result = "?" ;
			else if(word == "!") result = "！" ;
			else if(word == "！") result = "!" ;
			else if(word == ":") result = "：" ;
			else if(word == "：") result = ":" ;
			else if(word == ";") result = "；" ;
			else if(word == "；") result = ";" ;
			else result = word ;

			return result ;
		}

		/// <summary>
		/// 取得字符串中按split分割后的第一个字符串
		/// </summary>
		/// <param name="value"></param>
		/// <param name="split"></param>
		/// <returns></returns>
		public static string Get1String(string value, char split)
		{
			string result = value ;
			if(value == null) return "" ;
			if(value.Length < 1) return "" ;
			// Returns the part before the first split character; with no split character the
			// result is "" rather than the whole value, e.g. "1|abc" gives "1" but "abc" gives "".
			int index = value.IndexOf(split) ;
			if(index < 0) return "" ;
			result = value.Substring(0,index) ;
			return result ;
		}
		/// <summary>
		/// 取得字符串中按split分割后的第二个字符串
		/// </summary>
		/// <param name="value"></param>
		/// <param name="split"></param>
		/// <returns></returns>
		public static string Get2String(string value, char split)
		{
			string result = value ;
			if(value == null) return "" ;
			if(value.Length < 1) return "" ;
			int index = value.IndexOf(split) ;
			// Returns everything after the first split character, so later split characters stay
			// in the result: "a|b|c" gives "b|c"; with no split character the result is "".
			if(index < 0) return "" ;
			result = value.Substring(index+1) ;
			return result ;
		}

		/// <summary>
		/// 一个单词进化的所有可能字符串列表
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static ArrayList GetEvolveWords(string name, model.LanguageInfo lanInfo)
		{
			// Builds candidate base forms of a word for dictionary lookup; the original name
			// itself is not in the list unless trimming left it unchanged and no suffix rule
			// applied, in which case the list may be empty.
			ArrayList list = new ArrayList() ;
			string word = "" ;
			//首先弄掉特殊的首尾符
			string word0 = TrimSpecialChar(name) ;
			if(word0 != name)
			{
				list.Add(word0) ;
			}

			// Suffix rules apply only to language id 1; for other languages only the trimmed
			// variant can be returned.
			if(lanInfo.Id == 1)
			{
				name = word0.ToLower() ;
				// Rules are tried in order and the first match returns, so "ies/ied/ier" must come
				// before the plain "s" rule: "studies" gives "study" and never "studie".
				if(name.EndsWith("ies") || name.EndsWith("ied") || name.EndsWith("ier"))
				{
					word = name.Substring(0, name.Length-3) + "y" ;
					list.Add(word) ;
					return list ;
				}
				// Dropping the final "s" is skipped when one character or less would remain, e.g.
				// "as" yields nothing.
				if(name.EndsWith("s"))
				{
					word = name.Substring(0, name.Length-1) ;
					//词太短了就不要了，比如a's
					if(word.Length > 1)
					{
						list.Add(word) ;
					}
					return list ;
				}
				// Both the "+e" and the bare stem are offered because either may be the base:
				// "making" gives "make" and "mak"; the "+e" form is always added, the bare one
				// only when longer than one character.
				if(name.EndsWith("ing"))
				{
					word = name.Substring(0, name.Length-3) + "e" ;
					list.Add(word) ;
					word = name.Substring(0, name.Length-3) ;
					if(word.Length > 1)
					{
						list.Add(word) ;
					}
					return list ;
				}
				// Same two-candidate scheme as for "ing": "baked" gives "bake" and "bak".
				if(name.EndsWith("ed"))
				{
					word = name.Substring(0, name.Length-2) + "e" ;
					list.Add(word) ;
					word = name.Substring(0, name.Length-2) ;
					if(word.Length > 1)
					{
						list.Add(word) ;
					}
					return list ;
				}
			}

			return list ;
		}

		#region 文件相关方法
		/// <summary>
		/// 判断文件是否存在
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static bool IsFileExists(string fileName)
		{
			bool result = false ;
			if(fileName == null) return false ;
			if(fileName.Length < 1) return false ;

			// Any exception from File.Exists is turned into false, so callers cannot tell a
			// missing file from an inaccessible one.
			try
			{
				result = File.Exists(fileName) ;
			}
			catch
			{
				result = false ;
			}

			return result ;
		}

		/// <summary>
		/// 取得文件的大小
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static long GetFileSize(string fileName)
		{
			long result = 0 ;
			if(fileName == null) return 0 ;
			if(fileName.Length < 1) return 0 ;

			try
			{
				FileInfo info = new FileInfo(fileName) ;
				// Missing files and any I/O error both give 0, which looks the same as an empty
				// file.
				if(!info.Exists) return 0 ;
				result = info.Length ;
			}
			catch
			{
				result = 0 ;
			}

			return result ;
		}

		/// <summary>
		/// 从完整文件名中取得路径
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetPathFromWholeFileName(string fileName)
		{
			if(fileName == null) return "" ;
			fileName = fileName.Trim() ;
			if(fileName.Length < 1) return "" ;

			string result = "" ;
			// Accepts both backslash and slash; the result has no trailing separator, e.g.
			// "C:\a\b.txt" gives "C:\a".
			int index = fileName.LastIndexOfAny(new char[] { '\\', '/' }) ;
			// A separator at position 0 also yields "", so "/b.txt" has no path.
			if(index > 0)
			{
				result = fileName.Substring(0, index) ;
			}
			return result ;
		}

		/// <summary>
		/// 从完整文件名中取得文件名
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static string GetFileNameFromWholeName(string name)
		{
			string result = name ;
			if(name == null) return "" ;

			int index = name.LastIndexOfAny(new char[] { '\\', '/' }) ;
			// Not trimmed, and a separator only at position 0 leaves the name untouched: "/a.txt"
			// stays "/a.txt", unlike GetPureNameFromFileName, which returns "a.txt".
			if(index <= 0) return name ;
			result = name.Substring(index+1) ;
			return result ;
		}

		/// <summary>
		/// 从文件名中取得路径
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetPathFromFileName(string fileName)
		{
			if(fileName == null) return "" ;
			fileName = fileName.Trim() ;
			if(fileName.Length < 1) return "" ;

			string result = "" ;
			// Same rule as GetPathFromWholeFileName: the text before the last backslash or slash,
			// or "" when that separator is missing or first.
			int index = fileName.LastIndexOfAny(new char[] { '\\', '/' }) ;
			if(index > 0)
			{
				result = fileName.Substring(0, index) ;
			}
			return result ;
		}

		/// <summary>
		/// 从文件名中取得不带路径的文件名
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetPureNameFromFileName(string fileName)
		{
			if(fileName == null) return "" ;
			fileName = fileName.Trim() ;
			if(fileName.Length < 1) return "" ;

			string result = fileName ;
			int index = fileName.LastIndexOfAny(new char[] { '\\', '/' }) ;
			// Uses >= 0, so a leading separator is stripped too; a name with no separator is
			// returned trimmed.
			if(index >= 0)
			{
				result = fileName.Substring(index+1) ;
			}
			return result ;
		}

		/// <summary>
		/// 从文件名中取得不带扩展名的文件名
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetPurePureNameFromFileName(string fileName)
		{
			if(fileName == null) return "" ;
			fileName = fileName.Trim() ;
			if(fileName.Length < 1) return "" ;

			string result = fileName ;
			// Cuts at the last dot anywhere in the string, so "report.final.doc" gives
			// "report.final" and a name with no dot is returned whole.
			int index = fileName.LastIndexOf(".") ;
			if(index >= 0)
			{
				result = fileName.Substring(0, index) ;
			}
			return result ;
		}

		/// <summary>
		/// 取得文件的扩展名
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetFileExtName(string fileName)
		{
			if(fileName == null) return "" ;
			fileName = fileName.Trim() ;
			if(fileName.Length < 1) return "" ;

			string result = "" ;
			// The extension excludes the dot: "report.final.doc" gives "doc"; no dot gives "".
			int index = fileName.LastIndexOf(".") ;
			if(index >= 0)
			{
				result = fileName.Substring(index+1) ;
			}
			return result ;
		}

		/// <summary>
		/// 打开网址，为空时打开公司网址
		/// </summary>
		/// <param name="address"></param>
		public static void OpenWeb(string address)
		{
			address = address.Trim() ;
			// An empty or blank address falls back to Global.CompanyWebAddress.
			if(address.Length < 1)
			{
				address = Global.CompanyWebAddress ;
			}

			try
			{
				// Process.Start hands the address to the shell, which opens it with the default
				// handler; Close only releases the handle and leaves the started program running,
				// and any start failure is swallowed.
				System.Diagnostics.Process proc = System.Diagnostics.Process.Start(address) ;
				if(proc != null) proc.Close() ;
			}
			catch
			{}
		}

		/// <summary>
		/// 取得带单位的文件大小
		/// </summary>
		/// <param name="fileSize"></param>
		/// <returns></returns>
		public static string GetFileSizeWithString(int fileSize)
		{
			float size = fileSize ;
			string unit = "Byte" ;
			// Thresholds are checked in order, so a size above 1048576 is first set to KB and then
			// overwritten with MB; the division is integer, e.g. 2048 gives "2KB" and 3000000
			// gives "2MB".
			if(fileSize > 1024)
			{
				size = fileSize / 1024 ;
				unit = "KB" ;
			}
			if(fileSize > 1048576)
			{
				size = fileSize / 1048576 ;
				unit = "MB" ;
			}
			return size.ToString() + unit ;
		}
		#endregion

		#region 词语相关方法
		/// <summary>
		/// 判断字符是否是英文字母
		/// </summary>
		/// <param name="AChar"></param>
		/// <returns></returns>
		public static bool IsEnglishChar(char AChar)
		{
			string[] letters = new string[] {"a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m",
												"n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z"} ;
			bool result = false ;
			// Case-insensitive test for the 26 ASCII letters only, so accented or full-width
			// letters return false.
			for(int i=0; i<letters.Length; i++)
			{
				if(AChar.ToString().ToLower() == letters[i])
				{
					result = true ;
					break ;
				}
			}
			return result ;
		}

		/// <summary>
		/// 取得一组词的译文
		/// </summary>
		/// <param name="wordList"></param>
		/// <param name="isTargetLanSpaced"></param>
		/// <returns></returns>
		public static string GetBatchWordsMeaning(ArrayList wordList, bool isTargetLanSpaced)
		{
			if(wordList == null) return "" ;
			if(wordList.Count < 1) return "" ;

			string result = "" ;
			string word = "" ;
			string meaning = "" ;
			// Translates word by word and joins the meanings; words are expected to be strings,
			// and any lookup error leaves that word's meaning empty.
			for(int i=0; i<wordList.Count; i++)
			{
				word = (string)wordList[i] ;
				meaning = "" ;
				try
				{
					meaning = GlobalFace.wordBox.GetWordFirstMeaning(word) ;
					meaning = GetMultiMeaningFirstMeaning(meaning) ;
				}
				catch
				{}
				// When no meaning is found the source word itself is kept, so unknown tokens pass
				// through untranslated.
				if(meaning.Length < 1)
				{
					meaning = word ;
				}
				// For a target language written with spaces, every meaning except one for a
				// special character gets a trailing space; the final Trim removes the last one.
				if(isTargetLanSpaced && !IsWordASpecialChar(word))
				{
					result = result + meaning + " " ;
				}
				else
				{
					// Without spacing, punctuation is swapped to its partner form, e.g. an ASCII
					// "," becomes "，", so marks follow the other language's width.
					if(!IsWordABiaoDianChar(meaning))
					{
						result += meaning ;
					}
					else
					{
						result += GetABiaoDianOtherChar(meaning) ;
					}
				}
			}

			return result.Trim() ;
		}

		/// <summary>
		/// 从译文列表中取得一个词的译文
		/// </summary>
		/// <param name="wordName"></param>
		/// <param name="meaningList"></param>
		/// <returns></returns>
		public static string GetWordMeaning(string wordName, ArrayList meaningList)
		{
			// meaningList must hold model.Word objects; entries are gathered as "Types|Meaning"
			// strings so AddLastClickToMeanings can rank them by type.
			ArrayList words = meaningList ;
			ArrayList meanings = new ArrayList() ;
			model.Word word = null ;
			wordName = wordName.ToLower().Trim() ;
			// Variants are built from the lower-cased, trimmed name, using the global source
			// language rules.
			ArrayList evolveWords = GetEvolveWords(wordName, Global.SourceLanInfo) ;
			string evolveWord = "" ;

			for(int i=0; i<words.Count; i++)
			{
				word = (model.Word)words[i] ;
				// An exact name match and an evolved-form match are separate checks, so one
				// dictionary word can be added more than once.
				if(word.Name.ToLower().Trim() == wordName)
				{
					meanings.Add(word.Types.ToString() + "|" + word.Meaning) ;
				}
				for(int j=0; j<evolveWords.Count; j++)
				{
					evolveWord = (string)evolveWords[j] ;
					if(word.Name.ToLower().Trim() == evolveWord.ToLower().Trim())
					{
						meanings.Add(word.Types.ToString() + "|" + word.Meaning) ;
					}
				}
			}

			// May insert the user's last chosen meaning into the list before the first entry is
			// read.
			AddLastClickToMeanings(wordName, ref meanings) ;

			string result = "" ;
			// The answer is the meaning part of the first entry; if nothing matched, the result is
			// "".
			if(meanings.Count > 0)
			{
				result = (string)meanings[0] ;
				result = Get2String(result, '|').Trim() ;
			}
			return result ;
		}

		/// <summary>
		/// 取得多义译文中的第一个译文
		/// </summary>
		/// <param name="meaning"></param>
		/// <returns></returns>
		public static string GetMultiMeaningFirstMeaning(string meaning)
		{
			// Picks the first meaning from a list such as "apple{fruit}; tree", which gives
			// "apple".
			string result = meaning ;
			char[] splitChars = ",;，；".ToCharArray() ;
			// The split only happens when a separator sits after position 0; a leading separator
			// leaves the text whole.
			if(meaning.IndexOfAny(splitChars) > 0)
			{
				try
				{
					result = meaning.Split(splitChars)[0].Trim() ;
				}
				catch
				{}
			}
			// A brace note after the meaning is cut off, keeping the text before '{'; a '{' at
			// position 0 is left alone.
			if(result.IndexOf("{") > 0)
			{
				result = Get1String(result, '{') ;
			}
			return result ;
		}

		/// <summary>
		/// 把最后一次点击的译文加入到译文列表中
		/// </summary>
		/// <param name="wordName"></param>
		/// <param name="meanings"></param>
		public static void AddLastClickToMeanings(string wordName, ref ArrayList meanings)
		{
			// Ranks the user's last clicked meaning higher, but only when it is already among the
			// candidates.
			if(meanings.Count < 1) return ;

			// Asks the click engine for the last meaning the user picked for this word; an empty
			// answer leaves the list untouched.
			string lastClick = Global.clickEngine.GetLastClick(wordName, true).Trim() ;
			if(lastClick.Length < 1) return ;

			bool isFound = false ;
			string meaning = "" ;
			// The click only counts if it matches an existing meaning, compared trimmed and
			// case-insensitively.
			for(int i=0; i<meanings.Count; i++)
			{
				meaning = (string)meanings[i] ;
				meaning = Get2String(meaning, '|') ;
				if(lastClick.Trim().ToLower() == meaning.Trim().ToLower())
				{
					isFound = true ;
					break ;
				}
			}
			if(!isFound) return ;

			int index = 0 ;
			bool isType2 = false ;
			// Finds the first entry whose type is not "2"; the click is inserted there, so type-2
			// entries stay in front. Example: ["2|a","0|b","0|c"] with last click "c" becomes
			// ["2|a","1|c","0|b","0|c"]. If every entry is type 2, index stays 0 and the click
			// goes to the front.
			for(int i=0; i<meanings.Count; i++)
			{
				meaning = (string)meanings[i] ;
				isType2 = Get1String(meaning, '|') == "2" ;
				if(!isType2)
				{
					index = i ;
					break ;
				}
			}
			try
			{
				// The inserted entry is marked type "1"; the original matching entry is kept, so
				// the meaning appears twice.
				meanings.Insert(index, "1|" + lastClick) ;
			}
			catch
			{}
		}
		#endregion

		#region 剪贴板与参数
		/// <summary>
		/// 取得剪贴板中的文本
		/// </summary>
		/// <returns></returns>
		public static string GetClipboardText()
		{
			string result = "" ;
			try
			{
				// Clipboard errors (for example when another process holds the clipboard) give ""
				// instead of an exception.
				result = Clipboard.GetText() ;
			}
			catch
			{}
			return result ;
		}

		/// <summary>
		/// 设置剪贴板中的文本
		/// </summary>
		/// <param name="text"></param>
		public static void SetClipboardText(string text)
		{
			try
			{
				// Setting an empty string clears the clipboard rather than placing empty text on
				// it.
				if(text.Length < 1)
				{
					Clipboard.Clear() ;
				}
				else
				{
					Clipboard.SetText(text, TextDataFormat.UnicodeText) ;
				}
			}
			catch
			{}
		}

		/// <summary>
		/// 从启动参数中取得指定参数的值（name=value）
		/// </summary>
		/// <param name="paramName"></param>
		/// <param name="strArgs"></param>
		/// <returns></returns>
		public static string GetParamFromArgs(string paramName, string[] strArgs)
		{
			// Reads an argument written as name=value; names match trimmed and case-insensitively,
			// and the first match wins.
			string result = "" ;
			if(paramName == null) return result ;

			string arg, name ;
			// Arguments without '=' give an empty name and are only matched by a blank paramName;
			// a missing parameter returns "".
			for(int i=0; i<strArgs.Length; i++)
			{
				arg = strArgs[i] ;
				name = Get1String(arg, '=').Trim() ;
				if(name.ToLower() == paramName.Trim().ToLower())
				{
					result = Get2String(arg, '=').Trim() ;
					break ;
				}
			}
			return result ;
		}
		#endregion

		#region 切词相关方法
		/// <summary>
		/// 取得一个字符串的所有子串（由长到短）
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static ArrayList GetCutWordsList(string name)
		{
			// Lists every substring, longest first, and left to right within one length: "abc"
			// gives abc, ab, bc, a, b, c, which is n(n+1)/2 entries.
			ArrayList list = new ArrayList() ;
			if(name == null) return list ;

			int len = name.Length ;
			string word = "" ;
			// A one-character or empty name returns a list holding just that name.
			if(len <= 1)
			{
				list.Add(name) ;
			}
			else
			{
				// Round i takes length len-i and i+1 start positions, so Substring never runs past
				// the end and the catch is not reached for valid input.
				for(int i=0; i<len; i++)
				{
					for(int j=0; j<=i; j++)
					{
						try
						{
							word = name.Substring(j, len - i) ;
							list.Add(word) ;
						}
						catch
						{}
					}
				}
			}
			return list ;
		}

		/// <summary>
		/// 取得前一个词的尾部与当前词的头部的组合
		/// </summary>
		/// <param name="name"></param>
		/// <param name="prevWord"></param>
		/// <returns></returns>
		public static ArrayList GetCutPrevWordsList(string name, string prevWord)
		{
			// Joins every ending of prevWord with every beginning of name, so phrases spanning the
			// boundary can be looked up.
			ArrayList list = new ArrayList() ;
			if(name == null || prevWord == null) return list ;
			if(prevWord.Length < 1) return list ;

			// Endings of prevWord run from the whole word down to its last character.
			string[] prevParts = new string[prevWord.Length] ;
			for(int i=0; i<prevParts.Length; i++)
			{
				prevParts[i] = prevWord.Substring(i) ;
			}
			string[] nameParts = new string[name.Length] ;
			for(int i=0; i<nameParts.Length; i++)
			{
				nameParts[i] = name.Substring(0, name.Length - i) ;
			}
			// Ordered by prevWord ending, then by name beginning, longest first: prev "ab", name
			// "cd" gives abcd, abc, bcd, bc. An empty name yields no entries.
			for(int i=0; i<prevParts.Length; i++)
			{
				for(int j=0; j<nameParts.Length; j++)
				{
					list.Add(prevParts[i] + nameParts[j]) ;
				}
			}
			return list ;
		}

		/// <summary>
		/// 取得当前词的尾部与后一个词的头部的组合
		/// </summary>
		/// <param name="name"></param>
		/// <param name="nextWord"></param>
		/// <returns></returns>
		public static ArrayList GetCutNextWordsList(string name, string nextWord)
		{
			// Mirror of GetCutPrevWordsList: endings of name joined with beginnings of nextWord.
			ArrayList list = new ArrayList() ;
			if(name == null || nextWord == null) return list ;
			if(nextWord.Length < 1) return list ;

			// name "ab", next "cd" gives abcd, abc, bcd, bc; an empty name yields an empty list.
			string[] nameParts = new string[name.Length] ;
			for(int i=0; i<nameParts.Length; i++)
			{
				nameParts[i] = name.Substring(i) ;
			}
			string[] nextParts = new string[nextWord.Length] ;
			for(int i=0; i<nextParts.Length; i++)
			{
				nextParts[i] = nextWord.Substring(0, nextWord.Length - i) ;
			}
			for(int i=0; i<nameParts.Length; i++)
			{
				for(int j=0; j<nextParts.Length; j++)
				{
					list.Add(nameParts[i] + nextParts[j]) ;
				}
			}
			return list ;
		}
		#endregion

		#region 专业相关方法
		/// <summary>
		/// 判断词是否属于选中的专业
		/// </summary>
		/// <param name="word"></param>
		/// <param name="selDomains"></param>
		/// <returns></returns>
		public static bool IsWordInSelectedDomains(model.Word word, model.Domain[] selDomains)
		{
			bool result = false ;
			if(word == null) return result ;
			// Words with Types 2 pass without any domain check, even when no domains are selected.
			if(word.Types == 2) return true ;
			if(selDomains == null) return result ;
			if(selDomains.Length < 1) return result ;

			try
			{
				model.Domain domain = null ;
				string subDomain = "" ;
				for(int i=0; i<selDomains.Length; i++)
				{
					domain = selDomains[i] ;
					if(word.Types == 2 || word.Types == 1)
					{
						// This normalisation writes Domain back into the caller's word, so words
						// with Domain 0 leave this method with Domain 1.
						if(word.Domain == 0) word.Domain = 1 ;
						if(word.Domain == domain.id)
						{
							result = true ;
							break ;
						}
					}
					else if(word.Types == 0)
					{
						// For Types 0, Domain above 1 is matched by id; Domain 1 goes on to the
						// ExId and sub-domain checks below.
						if(word.Domain == 0) word.Domain = 1 ;
						if(word.Domain > 1)
						{
							if(word.Domain == domain.id)
							{
								result = true ;
								break ;
							}
						}
						else
						{
							// With ExId 0 the word only matches the domain whose id equals its
							// Domain, which is 1 at this point.
							if(word.ExId == 0)
							{
								if(word.Domain == domain.id)
								{
									result = true ;
									break ;
								}
							}
							else
							{
								// The sub-domain is the part of ExString after the first '|'; an
								// empty one only matches domain id 1.
								subDomain = Get2String(word.ExString, '|').Trim() ;
								if(subDomain.Length < 1)
								{
									if(domain.id == 1)
									{
										result = true ;
										break ;
									}
								}
								else
								{
									// A sub-domain matches by full name, by short name, or by
									// containing the short name anywhere.
									if(subDomain == domain.name)
									{
										result = true ;
										break ;
									}
									if(subDomain == domain.shortName)
									{
										result = true ;
										break ;
									}
									if(subDomain.IndexOf(domain.shortName) >= 0)
									{
										result = true ;
										break ;
									}
								}
							}
						}
					}
				}
			}
			catch
			{}

			return result ;
		}

		/// <summary>
		/// 按选中的专业过滤词
		/// </summary>
		/// <param name="words"></param>
		/// <param name="selDomains"></param>
		/// <returns></returns>
		public static model.Word[] GetFilterWordsBySelectedDomains(model.Word[] words, model.Domain[] selDomains)
		{
			// No selected domains means an empty result, not the unfiltered list.
			model.Word[] result = new model.Word[0] ;
			if(words == null) return result ;
			if(words.Length < 1) return result ;
			if(selDomains == null) return result ;
			if(selDomains.Length < 1) return result ;

			// Per-word results come from IsWordInSelectedDomains, so Domain 0 words are changed to
			// 1 in the caller's array as a side effect.
			ArrayList list = new ArrayList() ;
			try
			{
				model.Word word = null ;
				for(int i=0; i<words.Length; i++)
				{
					word = words[i] ;
					if(IsWordInSelectedDomains(word, selDomains))
					{
						list.Add(word) ;
					}
				}
			}
			catch
			{}

			if(list.Count > 0)
			{
				result = new model.Word[list.Count] ;
				for(int i=0; i<list.Count; i++)
				{
					result[i] = (model.Word)list[i] ;
				}
			}
			return result ;
		}

		/// <summary>
		/// 按选中的专业过滤词
		/// </summary>
		/// <param name="words"></param>
		/// <param name="selDomains"></param>
		/// <returns></returns>
		public static ArrayList GetFilterWordsBySelectedDomains(ArrayList words, model.Domain[] selDomains)
		{
			// ArrayList version of the same filter; the list must contain model.Word objects, and
			// an exception part-way keeps the words found so far.
			ArrayList result = new ArrayList() ;
			if(words == null) return result ;
			if(words.Count < 1) return result ;
			if(selDomains == null) return result ;
			if(selDomains.Length < 1) return result ;

			try
			{
				model.Word word = null ;
				for(int i=0; i<words.Count; i++)
				{
					word = (model.Word)words[i] ;
					if(IsWordInSelectedDomains(word, selDomains))
					{
						result.Add(word) ;
					}
				}
			}
			catch
			{}
			return result ;
		}
		#endregion

		#region 句子整理相关方法
		/// <summary>
		/// 去掉原文和译文都相同的重复句子
		/// </summary>
		/// <param name="sents"></param>
		public static void RemoveRepeatSents(ref model.Sent[] sents)
		{
			// Keeps the first of each group of sentences whose Source and Meaning are equal after
			// trimming and lower-casing; the array is replaced through ref, and order is kept.
			if(sents.Length <= 1) return ;

			ArrayList list = new ArrayList() ;
			model.Sent sent = new model.Sent() ;
			model.Sent existSent = new model.Sent() ;
			// The first sentence is always kept, so the scan starts at index 1 and compares each
			// one against the kept list (quadratic in the count).
			list.Add(sents[0]) ;
			bool isRepeat ;
			for(int i=1; i<sents.Length; i++)
			{
				sent = sents[i] ;
				isRepeat = false ;
				for(int j=0; j<list.Count; j++)
				{
					existSent = (model.Sent)list[j] ;
					// Both texts must match; the same Source with a different Meaning is kept as a
					// separate candidate.
					isRepeat = sent.Source.Trim().ToLower() == existSent.Source.Trim().ToLower()
						&& sent.Meaning.Trim().ToLower() == existSent.Meaning.Trim().ToLower() ;
					if(isRepeat) break ;
				}
				if(!isRepeat)
				{
					list.Add(sents[i]) ;
				}
			}

			model.Sent[] result = new model.Sent[list.Count] ;
			for(int i=0; i<list.Count; i++)
			{
				result[i] = (model.Sent)list[i] ;
			}
			sents = result ;
		}

		/// <summary>
		/// 按相似度由大到小排序，99%的句子排在60%的后面
		/// </summary>
		/// <param name="sents"></param>
		/// <returns></returns>
		public static model.Sent[] SortSents(model.Sent[] sents)
		{
			// Sorts in place and returns the same array, so the caller's array is reordered too.
			model.Sent[] result = sents ;
			model.Sent tempSent = new model.Sent() ;
			if(sents.Length > 1)
			{
				ArrayList sents99 = new ArrayList() ;
				// Sentences at 99 are marked and dropped to 59, so they sort just below those at
				// 60; e.g. scores 99, 80, 60 come out as 80, 60, 99.
				for(int i=0; i<sents.Length; i++)
				{
					if(sents[i].Similarity == 99)
					{
						sents99.Add(sents[i]) ;
						sents[i].Similarity = 59 ;
					}
				}
				// Bubble sort, descending; it only swaps on a strictly higher score, so equal
				// scores keep their earlier order.
				for(int i=0; i<sents.Length-1; i++)
				{
					for(int j=0; j<sents.Length-1-i; j++)
					{
						if(sents[j+1].Similarity > sents[j].Similarity)
						{
							tempSent = sents[j+1] ;
							sents[j+1] = sents[j] ;
							sents[j] = tempSent ;
						}
					}
				}
				// Restores 99 only on the sentences recorded above, so a sentence that really
				// scored 59 stays at 59.
				for(int i=0; i<sents.Length; i++)
				{
					if(sents[i].Similarity == 59 && sents99.Contains(sents[i]))
					{
						sents[i].Similarity = 99 ;
					}
				}
			}
			return result ;
		}

		/// <summary>
		/// 取前top个句子
		/// </summary>
		/// <param name="sents"></param>
		/// <param name="top"></param>
		/// <returns></returns>
		public static model.Sent[] GetTopSents(model.Sent[] sents, int top)
		{
			model.Sent[] result ;
			// Returns at most top sentences from the front; a list no longer than top is returned
			// as the same array, and top 0 gives an empty array.
			if(sents.Length > top)
			{
				result = new model.Sent[top] ;
				for(int i=0; i<top; i++)
				{
					result[i] = sents[i] ;
				}
			}
			else
			{
				result = sents ;
			}
			return result ;
		}

		/// <summary>
		/// 设置一组词的子专业
		/// </summary>
		/// <param name="words"></param>
		/// <param name="subDomain"></param>
		public static void SetWordsSubDomain(model.Word[] words, string subDomain)
		{
			if(words == null) return ;
			if(subDomain == null) subDomain = "" ;
			subDomain = subDomain.Trim() ;
			// Overwrites ExString of every word with the trimmed sub-domain; null becomes "".
			for(int i=0; i<words.Length; i++)
			{
				words[i].ExString = subDomain ;
			}
		}

		/// <summary>
		/// 设置一组句子的子专业
		/// </summary>
		/// <param name="sents"></param>
		/// <param name="subDomain"></param>
		public static void SetSentsSubDomain(model.Sent[] sents, string subDomain)
		{
			if(sents == null) return ;
			if(subDomain == null) subDomain = "" ;
			subDomain = subDomain.Trim() ;
			for(int i=0; i<sents.Length; i++)
			{
				sents[i].ExString = subDomain ;
			}
		}

		/// <summary>
		/// 检查子专业名称是否与专业名称重复
		/// </summary>
		/// <param name="subDomain"></param>
		/// <param name="isShowWarning"></param>
		/// <returns></returns>
		public static bool CheckSubDomain(string subDomain, bool isShowWarning)
		{
			bool result = true ;
			// A sub-domain may not reuse an existing domain name; the warning box is optional so
			// the check can also run silently.
			if(Global.IsDomainNameExists(subDomain))
			{
				result = false ;
				if(isShowWarning)
				{
					MessageBox.Show("子专业违反规则，因为这个名称在专业中已经存在！\r\n请更改子专业名称。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
				}
			}
			return result ;
		}
		#endregion

		#region TMX读取相关
		/// <summary>
		/// 从TMX文件中读取句子
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="top"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public static model.Sent[] GetSentsFromTMXFile(string fileName, int top, out int count)
		{
			// count reports how many sentences exist in the file; it is 0 when the file is missing
			// or cannot be loaded.
			count = 0 ;
			if(!IsFileExists(fileName)) return new model.Sent[0] ;

			// The TMX file's own folder is where the DTD files must sit while the document loads.
			string path = GetPathFromWholeFileName(fileName) ;
			XmlDocument doc = null ;
			bool hasOwnDtd = HasTMXDtdFile(path) ;
			try
			{
				// When the folder has no tmx*.dtd files of its own, they are copied next to the TMX
				// file only for the duration of the load. The finally block removes them again
				// whether the load succeeds or fails.
				if(!hasOwnDtd) CopyTMXDtdFile(path) ;
				doc = org.quanora.helper.XmlHelper.loadXmlFromFile(fileName) ;
			}
			catch
			{}
			finally
			{
				if(!hasOwnDtd) DeleteTMXDtdFile(path) ;
			}
			if(doc == null) return new model.Sent[0] ;

			XmlNodeList nodes = org.quanora.helper.XmlHelper.getXmlNodeList(doc, "tu") ;
			if(nodes == null) return new model.Sent[0] ;
			// count starts as the number of tu nodes in the file, even those that will not produce
			// a sentence.
			count = nodes.Count ;
			if(count == 0) return new model.Sent[0] ;

			ArrayList list = new ArrayList() ;
			model.Sent sent = null ;
			for(int i=0; i<count; i++)
			{
				// A positive top reads only the first top tu nodes; 0 or less reads them all.
				if(top > 0 && i == top) break ;
				sent = GetSentFromTMXXmlNode(nodes.Item(i)) ;
				if(sent != null)
				{
					list.Add(sent) ;
				}
			}

			model.Sent[] sents = new model.Sent[list.Count] ;
			// Only when reading everything is count replaced by the number of valid sentences.
			// Example: 500 tu nodes with 3 unusable among the first 100 and top 100 returns 97
			// sentences with count 500; with top 0 and 3 unusable overall it returns 497 with
			// count 497.
			if(top < 1)
			{
				count = list.Count ;
			}
			for(int i=0; i<list.Count; i++)
			{
				sents[i] = (model.Sent)list[i] ;
			}
			return sents ;
		}

		/// <summary>
		/// 从TMX的tu节点中读取一个句子
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		public static model.Sent GetSentFromTMXXmlNode(XmlNode node)
		{
			if(node == null) return null ;

			model.Sent sent = null ;
			try
			{
				// The first seg is taken as source and the second as meaning, whatever language
				// each tuv carries; fewer than two segs throw and the catch returns null.
				XmlNodeList segNodes = node.SelectNodes("tuv/seg") ;
				XmlNode sourceNode = segNodes.Item(0) ;
				XmlNode meaningNode = segNodes.Item(1) ;
				string source = sourceNode.InnerXml.Trim() ;
				string meaning = meaningNode.InnerXml.Trim() ;
				// InnerXml keeps inline markup; only ut elements are removed, and only when both
				// sides are non-empty.
				if(source.Length > 0 && meaning.Length > 0)
				{
					source = GetPureTextFromTMXText(source) ;
					meaning = GetPureTextFromTMXText(meaning) ;
				}
				if(source.Length > 0 && meaning.Length > 0)
				{
					sent = new model.Sent() ;
					sent.Source = source ;
					sent.Meaning = meaning ;

					// A missing domain or creationid attribute throws into the outer catch after
					// the sentence was created, so it is still returned with the remaining fields
					// not set here; a non-numeric value becomes 0.
					string domainText = node.Attributes.GetNamedItem("domain").Value ;
					int domain = 0 ;
					try
					{
						domain = int.Parse(domainText) ;
					}
					catch
					{}
					sent.Domain = domain ;

					string userIdText = node.Attributes.GetNamedItem("creationid").Value ;
					int userId = 0 ;
					try
					{
						userId = int.Parse(userIdText) ;
					}
					catch
					{}
					sent.UserId = userId ;
				}
			}
			catch
			{}

			return sent ;
		}

		/// <summary>
		/// 去掉TMX文本中的ut标记
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string GetPureTextFromTMXText(string text)
		{
			string result = text ;
			if(text == null) return "" ;
			text = text.Trim() ;
			if(text.Length < 1) return "" ;

			// Non-greedy match, so each ut element is removed separately; without Singleline an ut
			// element spanning a line break is not matched.
			MatchCollection matches = Regex.Matches(text, "(<ut>.*?</ut>)") ;
			if(matches.Count > 0)
			{
				Match match = null ;
				// Removing from the last match backwards keeps the earlier match positions valid.
				for(int i=matches.Count-1; i>=0; i--)
				{
					match = matches[i] ;
					text = text.Remove(match.Index, match.Length) ;
				}
				result = text ;
			}
			// When nothing matched, the original argument is returned, not the trimmed copy.
			return result ;
		}
		#endregion

		#region 词条整理相关方法
		/// <summary>
		/// 设置一组词的ExInt
		/// </summary>
		/// <param name="words"></param>
		/// <param name="exint"></param>
		public static void SetWordsExint(model.Word[] words, int exint)
		{
			if(words == null) return ;
			for(int i=0; i<words.Length; i++)
			{
				words[i].ExInt = exint ;
			}
		}

		/// <summary>
		/// 把一个多义词拆分为多个词
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static model.Word[] SplitWordToWords(model.Word word)
		{
			// Splits a multi-meaning entry into one word per meaning; the input word's Meaning is
			// changed in place.
			model.Word[] words = new model.Word[0] ;
			if(word == null) return words ;
			if(word.Meaning == null) return words ;
			if(word.Meaning.Length < 1) return words ;

			// Separators and circled numbers ①–⑪ are trimmed from both ends first.
			word.Meaning = word.Meaning.TrimStart(",;，；①②③④⑤⑥⑦⑧⑨⑩⑪".ToCharArray()) ;
			word.Meaning = word.Meaning.TrimEnd(",;，；①②③④⑤⑥⑦⑧⑨⑩⑪".ToCharArray()) ;
			// ① is dropped and ②–⑪ become a separator, so numbered meanings split like comma
			// lists: "①walk②run" gives "walk " and "run".
			word.Meaning = word.Meaning.Replace("①", "") ;
			word.Meaning = word.Meaning.Replace("②", " ；") ;
			word.Meaning = word.Meaning.Replace("③", " ；") ;
			word.Meaning = word.Meaning.Replace("④", " ；") ;
			word.Meaning = word.Meaning.Replace("⑤", " ；") ;
			word.Meaning = word.Meaning.Replace("⑥", " ；") ;
			word.Meaning = word.Meaning.Replace("⑦", " ；") ;
			word.Meaning = word.Meaning.Replace("⑧", " ；") ;
			word.Meaning = word.Meaning.Replace("⑨", " ；") ;
			word.Meaning = word.Meaning.Replace("⑩", " ；") ;
			word.Meaning = word.Meaning.Replace("⑪", " ；") ;

			char[] splitChars = ",;，；".ToCharArray() ;
			// Parts are not trimmed, and two separators in a row give a part with an empty
			// meaning.
			string[] meanings = word.Meaning.Split(splitChars) ;
			words = new model.Word[meanings.Length] ;
			if(words.Length < 1) return words ;
			words[0] = word ;
			if(words.Length < 2) return words ;

			string meaning = "" ;
			try
			{
				meaning = meanings[0] ;
			}
			catch
			{}
			// The first result is a copy of the input holding the first meaning, so the caller's
			// word object is not placed in the array.
			model.Word firstWord = CopyAWord(words[0]) ;
			firstWord.Meaning = meaning ;
			words[0] = firstWord ;

			model.Word newWord = new model.Word() ;
			if(words.Length > 1)
			{
				for(int i=1; i<words.Length; i++)
				{
					try
					{
						meaning = meanings[i] ;
					}
					catch
					{
						meaning = "" ;
					}
					// Extra meanings become new words with Id -1 and an empty Remark;
					// DoWithWordRemark may then move a brace note into Remark.
					newWord = new model.Word() ;
					newWord.Id = -1 ;
					newWord.Name = word.Name ;
					newWord.Meaning = meaning ;
					newWord.Speech = word.Speech ;
					newWord.Domain = word.Domain ;
					newWord.ExString = word.ExString ;
					newWord.ExId = word.ExId ;
					newWord.CreateDate = word.CreateDate ;
					newWord.SourceLanguage = word.SourceLanguage ;
					newWord.TargetLanguage = word.TargetLanguage ;
					newWord.Types = word.Types ;
					newWord.VarInt = word.VarInt ;
					newWord.VarString = word.VarString ;
					newWord.Remark = "" ;
					word.ModifyDate = "" ;
					DoWithWordRemark(ref newWord) ;
					words[i] = newWord ;
				}
			}
			return words ;
		}

		/// <summary>
		/// 复制一个词
		/// </summary>
		/// <param name="word"></param>
		/// <returns></returns>
		public static model.Word CopyAWord(model.Word word)
		{
			// Field-by-field copy; a null word gives a new, unfilled Word instead of null.
			model.Word result = new model.Word() ;
			if(word == null) return result ;

			result.Id = word.Id ;
			result.Name = word.Name ;
			result.Meaning = word.Meaning ;
			result.Speech = word.Speech ;
			result.Domain = word.Domain ;
			result.ExString = word.ExString ;
			result.ExId = word.ExId ;
			result.CreateDate = word.CreateDate ;
			result.SourceLanguage = word.SourceLanguage ;
			result.TargetLanguage = word.TargetLanguage ;
			result.Types = word.Types ;
			result.VarInt = word.VarInt ;
			result.VarString = word.VarString ;
			result.Remark = word.Remark ;
			result.ModifyDate = word.ModifyDate ;
			result.ModifyUser = word.ModifyUser ;
			result.State = word.State ;
			return result ;
		}

		/// <summary>
		/// 把译文中{}里的内容移到备注中
		/// </summary>
		/// <param name="word"></param>
		public static void DoWithWordRemark(ref model.Word word)
		{
			if(word == null) return ;
			if(word.Meaning == null) return ;

			// Takes the text between the first '{' and the next '}': "bank{finance}" gives Meaning
			// "bank" and Remark "finance".
			string remark = Get2String(word.Meaning, '{').Trim() ;
			if(remark.Length > 0)
			{
				remark = Get1String(remark, '}').Trim() ;
				if(remark.Length > 0)
				{
					try
					{
						// The move only happens when Meaning has no separator, so multi-meaning
						// text keeps its braces.
						if(word.Meaning.IndexOfAny(",;，；".ToCharArray()) < 0)
						{
							word.Meaning = Get1String(word.Meaning, '{').Trim() ;
							word.Remark = remark ;
						}
					}
					catch
					{}
				}
			}
		}

		/// <summary>
		/// 判断字符串是否在数组中
		/// </summary>
		/// <param name="str"></param>
		/// <param name="arr"></param>
		/// <returns></returns>
		public static bool IsStringInArray(string str, string[] arr)
		{
			bool result = false ;
			if(str == null || arr == null) return false ;
			if(arr.Length < 1) return false ;

			// Compares trimmed and case-insensitive; the first hit ends the scan.
			for(int i=0; i<arr.Length; i++)
			{
				if(str.Trim().ToLower() == arr[i].Trim().ToLower())
				{
					result = true ;
					break ;
				}
			}
			return result ;
		}

		/// <summary>
		/// 判断用户是否在数组中
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="arr"></param>
		/// <returns></returns>
		public static bool IsUserInArray(string userName, model.User[] arr)
		{
			bool result = false ;
			if(userName == null || arr == null) return false ;
			if(arr.Length < 1) return false ;

			// User names are compared trimmed and case-insensitive against each user's name field.
			for(int i=0; i<arr.Length; i++)
			{
				if(userName.Trim().ToLower() == arr[i].name.Trim().ToLower())
				{
					result = true ;
					break ;
				}
			}
			return result ;
		}
		#endregion

		/// <summary>
		/// 判断文本是否是数值
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static bool IsTextANumber(string str)
		{
			bool result = false ;

			if(str == null) return false ;
			// The length limit is checked before trimming, so 100 or more characters, spaces
			// included, is never a number.
			if(str.Length >= 100) return false ;

			str = str.Trim() ;

			try
			{
				// Accepts anything float.Parse accepts under the current culture, e.g. " 3.5 " is
				// true, "" and "abc" are false.
				float.Parse(str) ;
				result = true ;
			}
			catch
			{}

			return result ;
		}

		/// <summary>
		/// 设置应用程序为自启动
		/// </summary>
		/// <param name="isAutoRun"></param>
		public static void SetAppAutoRun(bool isAutoRun)
		{
			// Uses the running executable's full path.
			string appPathAndName = Application.ExecutablePath ;
			SetAppAutoRun(appPathAndName, isAutoRun) ;
		}

		/// <summary>
		/// 设置应用程序为自启动
		/// </summary>
		/// <param name="appPathAndName"></param>
		/// <param name="isAutoRun"></param>
		public static void SetAppAutoRun(string appPathAndName, bool isAutoRun)
		{
			RegistryKey key = null ;

			try
			{
				// do-while(false) acts as a block that break can leave when the executable file
				// does not exist.
				do
				{
					if(!File.Exists(appPathAndName)) break ;

					// The Run value is named after the executable file name, with the path
					// removed.
					string appName = appPathAndName.Substring(appPathAndName.LastIndexOfAny(new char[] { '\\', '/' }) + 1) ; 
					// The Run key under HKEY_LOCAL_MACHINE is opened for writing; failures such as
					// lacking write access there are swallowed.
					key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true) ;
					if(key == null)
					{
						//如果为空则创建一个
						key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run") ;
					}

					// A missing value makes GetValue return null, ToString throws, and appPath
					// stays "false", the same text a disabled entry reads back as.
					string appPath = "false" ;
					try
					{
						appPath = key.GetValue(appName).ToString() ;
					}
					catch
					{}
					// Enabling writes the full path only when the stored value differs, compared
					// case-insensitively.
					if(isAutoRun) 
					{
						if(appPath.ToLower() != appPathAndName.ToLower())
						{
							key.SetValue(appName, appPathAndName) ;
						}
					}
					else
					{
						// Disabling stores the boolean false, which reads back as "False", so a
						// second disable finds "false" and writes nothing.
						if(appPath.ToLower() != "false")
						{
							key.SetValue(appName, false) ;
						}
					}
				}while(false) ;
			}
			catch
			{}
			finally
			{
				if(key != null)
				{
					key.Close() ;
				}
			}
		}

		/// <summary>
		/// 获得应用程序是否为自启动
		/// </summary>
		/// <returns></returns>
		public static bool GetAppAutoRun()
		{
			string appPathAndName = Application.ExecutablePath ;
			return GetAppAutoRun(appPathAndName) ;
		}

		/// <summary>
		/// 获得应用程序是否为自启动
		/// </summary>
		/// <returns></returns>
		public static bool GetAppAutoRun(string appPathAndName)
		{
			RegistryKey key = null ;
			bool result = false ;

			try
			{
				string appName = appPathAndName.Substring(appPathAndName.LastIndexOfAny(new char[] { '\\', '/' }) + 1) ; 
				// This read opens the Run key read-only and creates it if it is absent.
				key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", false) ;
				if(key == null)
				{
					//如果为空则创建一个
					key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run") ;
				}

				string appPath = "false" ;
				try
				{
					appPath = key.GetValue(appName).ToString() ;
				}
				catch
				{}
				// Auto-run is on only when the stored value equals this executable's path,
				// compared case-insensitively; any error leaves false.
				if(appPath.ToLower() == appPathAndName.ToLower()) 
				{
					result = true ;
				}
			}
			catch
			{}
			finally
			{
				if(key != null)
				{
					key.Close() ;
				}
			}

			return result ;
		}

		/// <summary>
		/// 取得一个用户的权限
		/// </summary>
		/// <param name="userId"></param>
		/// <returns></returns>
		public static model.Right[] GetUserRights(int userId)
		{
			model.Right[] rArr = new model.Right[0] ;

			// Fetched from the network user engine on each call; no caching happens here.
			rArr = GlobalNetEngines.netUserEngine.GetUserRightsByUserId(userId) ;
			return rArr ;
		}

		/// <summary>
		/// 判断某个Right是否在了list中
		/// </summary>
		/// <param name="rightCode"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static bool IsRightInList(string rightCode, model.Right[] list)
		{
			bool result = false ;

			if(rightCode == null || list == null) return false ;

			// The first entry with a matching code decides, compared case-insensitively, and only
			// a rightValue of 1 grants it.
			for(int i=0; i<list.Length; i++)
			{
				if(list[i].rightCode.ToLower() == rightCode.ToLower())
				{
					result = (list[i].rightValue == 1) ;
					break ;
				}
			}

			return result ;
		}

		/// <summary>
		/// 判断用户是否有某个权限
		/// </summary>
		/// <param name="rightCode"></param>
		/// <returns></returns>
		public static bool IsHasRight(string rightCode)
		{
			// Checks the rights cached in Global.UserRights, so changes on the server are not seen
			// until that cache is refilled.
			return IsRightInList(rightCode, Global.UserRights) ;
		}

		/// <summary>
		/// 判断用户是否有某个权限，即时的判断
		/// </summary>
		/// <param name="rightCode"></param>
		/// <returns></returns>
		public static bool IsHasRightIntime(string rightCode)
		{
			// Asks the server on each call, unlike IsHasRight.
			return GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, rightCode) ;
		}
		#region messageLog相关方法
		/// <summary>
		/// 消息类型转换
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		public static model.MessageLog MessageToMessageLog(model.Message msg)
		{
			if(msg == null) return null ;

			model.MessageLog msgLog = new model.MessageLog() ;
			// An empty createDate on the incoming message is filled with the current local time,
			// which also changes the caller's message.
			if(msg.createDate == null) msg.createDate = "" ;
			if(msg.createDate.Length < 1)
			{
				msg.createDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") ;
			}
			msgLog.id = msg.id ;
			msgLog.fromUser = msg.fromUser ;
			msgLog.fromUserName = Global.GetUserTrueNameByName(msg.fromUser) ;
			msgLog.toUser = msg.toUser ;
			msgLog.toUserName = Global.GetUserTrueNameByName(msg.toUser) ;
			msgLog.content = msg.content ;
			msgLog.createDate = msg.createDate ;
			msgLog.types = msg.types ;
			msgLog.state = msg.state ;
			msgLog.exInt = msg.exInt ;
			msgLog.exString = msg.exString ;
			msgLog.varInt = msg.varInt ;
			msgLog.varString = msg.varString ;
			// If no true name is found, the login name is shown instead.
			if(msgLog.fromUserName.Length < 1) msgLog.fromUserName = msg.fromUser ;
			if(msgLog.toUserName.Length < 1) msgLog.toUserName = msg.toUser ;

			return msgLog ;
		}

		/// <summary>
		/// 消息类型转换
		/// </summary>
		/// <param name="msglog"></param>
		/// <returns></returns>
		public static model.Message MessageLogToMessage(model.MessageLog msglog)
		{
			if(msglog == null) return null ;

			// Reverse of MessageToMessageLog; the display names are not carried over.
			model.Message msg = new model.Message() ;
			msg.id = msglog.id ;
			msg.fromUser = msglog.fromUser ;
			msg.toUser = msglog.toUser ;
			msg.content = msglog.content ;
			msg.createDate = msglog.createDate ;
			msg.types = msglog.types ;
			msg.state = msglog.state ;
			msg.exInt = msglog.exInt ;
			msg.exString = msglog.exString ;
			msg.varInt = msglog.varInt ;
			msg.varString = msglog.varString ;

			return msg ;
		}
		#endregion

		/// <summary>
		/// 转义SQL条件中的字符串值
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string EscapeSqlText(string value)
		{
			if(value == null) return "" ;
			// Doubles each single quote so the value fits inside a quoted string in the condition;
			// null becomes "".
			return value.Replace("'", "''") ;
		}

		#region ProState相关方法
		/// <summary>
		/// 取得某个项目的state
		/// </summary>
		/// <returns></returns>
		public static model.ProState GetProState(int proId, string userName)
		{
			// Only states with exint=0 for this project and user are looked up.
			string condition = string.Format("ProjectId={0} and username='{1}' and exint=0",
				proId, EscapeSqlText(userName)) ;
			model.ProState[] orgStates = Global.netProEngine.GetProStateByCondition(condition) ;
			model.ProState state = null ;
			// With no stored state, a placeholder with id -10000 and userId -1 is returned;
			// nothing is saved here.
			if(orgStates.Length < 1) //则是新增
			{
				state = new model.ProState() ;
				state.id = -10000 ; //临时记录
				state.projectId = proId ;
				state.userId = -1 ;
				state.userName = userName ;
			}
			else
			{
				// With several states, the last one returned is used.
				state = orgStates[orgStates.Length-1] ;
			}

			return state ;
		}
		#endregion

		#region ProMark相关方法
		/// <summary>
		/// 取得某个项目的mark
		/// </summary>
		/// <returns></returns>
		public static model.ProMark[] GetProMark(int proId)
		{
			string condition = string.Format("ProjectId={0}",
				proId) ;
			model.ProMark[] marks = Global.netProEngine.GetProMarkByCondition(condition) ;
			return marks ;
		}

		/// <summary>
		/// 取得某个项目某人的mark
		/// </summary>
		/// <returns></returns>
		public static model.ProMark GetProMark(int proId, string userName)
		{
			// Same lookup-or-placeholder pattern as GetProState, but for marks.
			string condition = string.Format("ProjectId={0} and username='{1}'",
				proId, EscapeSqlText(userName)) ;
			model.ProMark[] marks = Global.netProEngine.GetProMarkByCondition(condition) ;
			model.ProMark mark = null ;
			if(marks.Length < 1) //则是新增
			{
				mark = new model.ProMark() ;
				mark.id = -10000 ; //临时记录
				mark.projectId = proId ;
				mark.userId = -1 ;
				mark.userName = userName ;
			}
			else
			{
				// The last mark is kept and every earlier one for this project and user is deleted
				// on the server; failed deletes are ignored.
				mark = marks[marks.Length-1] ;
				if(marks.Length > 1)
				{
					for(int i=0; i<marks.Length-1; i++)
					{
						try
						{
							Global.netProEngine.DeleteProMark(marks[i]) ;
						}
						catch{}
					}
				}
			}

			return mark ;
		}

		/// <summary>
		/// 删除某个项目的mark
		/// </summary>
		/// <returns></returns>
		public static bool DeleteProMark(int proId)
		{
			bool actR = false ;

			try
			{
				string condition = string.Format("ProjectId={0}",
					proId) ;
				// Deletes all marks of the project; any exception gives false.
				actR = Global.netProEngine.DeleteProMarkByCondition(condition) ;
			}
			catch{}
			
			return actR ;
		}

		/// <summary>
		/// 删除某个项目某人的mark
		/// </summary>
		/// <returns></returns>
		public static bool DeleteProMark(int proId, string userName)
		{
			bool actR = false ;

			try
			{
				string condition = string.Format("ProjectId={0} and username='{1}'",
					proId, EscapeSqlText(userName)) ;
				actR = Global.netProEngine.DeleteProMarkByCondition(condition) ;
			}
			catch{}

			return actR ;
		}
		#endregion		

		/// <summary>
		/// 删除项目中100%匹配库中的重复记录
		/// </summary>
		/// <param name="source"></param>
		/// <param name="meaning"></param>
		/// <param name="sents"></param>
		public static void DeletePro100Sents(string source, string meaning, ArrayList sents)
		{
			// Among 100% matches with the same source, removes those whose meaning differs from
			// the one just saved.
			if(sents.Count < 1) return ;

			// Network sentences are only deleted when the user has both rights.
			bool hasRight1 = IsHasRight("4001") ;
			bool hasRight2 = IsHasRight("4002") ;

			model.Sent tempSent = null ;
			for(int i=0; i<sents.Count; i++)
			{
				tempSent = (model.Sent)sents[i] ;

				// Skip unless: similarity 100, same source, and a different meaning (both compared
				// trimmed and case-insensitively).
				if(tempSent.Similarity != 100) continue ;
				if(source.Trim().ToLower() != tempSent.Source.Trim().ToLower()) continue ;
				if(meaning.Trim().ToLower() == tempSent.Meaning.Trim().ToLower()) continue ;

				// VarInt 1000 marks a network sentence; VarString then names the library it is
				// deleted from.
				if(tempSent.VarInt == 1000) //来自网络库
				{
					try
					{
						if(hasRight1 && hasRight2) //对句子进行管理的权限
						{
							GlobalNetEngines.netSentEngine.DeleteSent(tempSent, tempSent.VarString) ;
						}
					}
					catch{}
				}
				else
				{
					try
					{
						// For local sentences VarString names the memory engine holding it; an
						// unknown name deletes nothing.
						MemEngine.MemEngine myMemEngine = GlobalEngines.memEngines.GetEngineByWholeName(tempSent.VarString) ;
						if(myMemEngine != null)
						{
							myMemEngine.DeleteSent(tempSent) ;
						}
					}
					catch{ }
				}
			}
		}

		/// <summary>
		/// 删除项目中100%匹配库中的重复记录
		/// </summary>
		/// <param name="source"></param>
		/// <param name="meaning"></param>
		/// <param name="sents"></param>
		public static void DeletePro100Sents2(string source, string meaning, ArrayList sents, bool isModify)
		{
			// Like DeletePro100Sents, but the rules also depend on who saved the sentence and on
			// the global options.
			if(sents.Count < 1) return ;

			bool hasRight1 = IsHasRight("4001") ;
			bool hasRight2 = IsHasRight("4002") ;
			// The three rights are read from the cached rights list, once per call.
			bool hasRight3 = IsHasRight("4003") ;

			model.Sent tempSent = null ;
			for(int i=0; i<sents.Count; i++)
			{
				tempSent = (model.Sent)sents[i] ;

				if(tempSent.Similarity != 100) continue ;
				if(source.Trim().ToLower() != tempSent.Source.Trim().ToLower()) continue ;
				if(meaning.Trim().ToLower() == tempSent.Meaning.Trim().ToLower()) continue ;

				// Both network rules below may apply to one sentence; each checks its own right
				// and option.
				if(tempSent.VarInt == 1000) //来自网络库
				{
					try
					{
						//删掉自己保存的没有管理权限的
						if(hasRight1 || hasRight2)
						{
							// With either of the first two rights and the option set, the user's
							// own older meanings are deleted.
							if(Global.IsSaveOnlyOneMeningWithASentBySelf)
							{
								if(tempSent.UserId == Global.UserId) //删掉自己的这些记录
								{
									GlobalNetEngines.netSentEngine.DeleteSent(tempSent, tempSent.VarString) ;
								}
							}
						}

						//删掉其他审核人员保存的（或添加的）
						if(hasRight3)
						{
							// With the third right, the option set and isModify true, meanings
							// saved by other users are deleted.
							if(Global.IsDeleteOtherMeningOnCheck && isModify) //只有修改（或审核）句子的时候才进行这个操作
							{
								if(tempSent.UserId != Global.UserId) //删掉别人的这些记录
								{
									GlobalNetEngines.netSentEngine.DeleteSent(tempSent, tempSent.VarString) ;
								}
							}
						}
					}
					catch{}
				}
				else
				{
					// Local memory sentences are deleted when either option applies, without
					// checking who saved them or any right.
					try
					{
						//删掉自己保存的没有管理权限的
						if(Global.IsSaveOnlyOneMeningWithASentBySelf || (Global.IsDeleteOtherMeningOnCheck && isModify))
						{
							MemEngine.MemEngine myMemEngine = GlobalEngines.memEngines.GetEngineByWholeName(tempSent.VarString) ;
							if(myMemEngine != null)
							{
								myMemEngine.DeleteSent(tempSent) ;
							}
						}
					}
					catch{ }
				}
			}
		}

		/// <summary>
		/// 把一个ArrayList中连续的且相似度为100%的记录按时间排序
		/// 这种代码有隐患
		/// </summary>
		/// <param name="sents"></param>
		public static void SortSentsByDate(ref ArrayList sents, bool isOnly100)
		{
			// Reorders the leading run of 100% sentences so newer CreateDate comes first, moving
			// within the list in place.
			if(sents == null) return ;
			if(sents.Count < 2) return ;
			model.Sent tempSent = (model.Sent)sents[0] ;
			// Does nothing unless the first sentence is a 100% match.
			if(tempSent.Similarity != 100) return ;

			model.Sent tempSent1 = null ;
			model.Sent tempSent2 = null ;

			DateTime t1 ;
			DateTime t2 ;

			for(int i=1; i<sents.Count; i++)
			{
				tempSent1 = (model.Sent)sents[i-1] ;
				tempSent2 = (model.Sent)sents[i] ;
				// Stops at the first sentence below 100, so later entries are never reordered.
				if(tempSent2.Similarity != 100) return ;
				// A CreateDate that cannot be parsed leaves that pair as it is.
				try
				{
					t1 = DateTime.Parse(tempSent1.CreateDate) ;
					t2 = DateTime.Parse(tempSent2.CreateDate) ;

					// When the earlier entry is older, it is moved one place back, the pair
					// swapped.
					if(t1.Ticks < t2.Ticks) //时间小的
					{
						sents.RemoveAt(i-1) ;
						sents.Insert(i, tempSent1) ;
						// Stepping back rechecks the previous pair, so an entry keeps moving
						// forward. Example: dates d1<d2<d3 in order [d1,d2,d3] become [d2,d1,d3],
						// then [d2,d3,d1], then [d3,d2,d1].
						if(i > 1) i -= 2 ;
					}
				}
				catch
				{ }
			}
		}

		#region 格式化文本
		/// <summary>
		/// 统一换行符
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string FixText(string text)
		{
			string result = text ;

			if(text == null) return "" ;

			// All line breaks go through a placeholder first so an existing "\r\n" is not doubled;
			// "\r", "\n" and "\r\n" all end as "\r\n". A literal "{crcn}" in the text also becomes
			// a line break.
			result = result.Replace("\r\n", "{crcn}") ;
			result = result.Replace("\r", "{crcn}") ;
			result = result.Replace("\n", "{crcn}") ;
			result = result.Replace("{crcn}", "\r\n") ;

			return result ;
		}
		#endregion

		#region TMX文件相关
		/// <summary>
		/// 拷贝TMX文件所需的DTD文件
		/// </summary>
		/// <param name="toPath"></param>
		public static void CopyTMXDtdFile(string toPath)
		{
			try
			{
				if(toPath == null) return ;
				if(toPath.Length < 1) return ;
				// A trailing backslash is removed before the paths are joined with '/'.
				if(toPath.EndsWith("\\")) toPath = toPath.Substring(0, toPath.Length-1) ;
				if(!Directory.Exists(toPath)) return ;

				// Copies each of tmx11.dtd to tmx15.dtd from the application's tmx folder when
				// present, overwriting files of the same name.
				string tmxPath = Global.CurrentAppPath + "/tmx" ;
				string fromFile1 = tmxPath + "/tmx11.dtd" ;
				string fromFile2 = tmxPath + "/tmx12.dtd" ;
				string fromFile3 = tmxPath + "/tmx13.dtd" ;
				string fromFile4 = tmxPath + "/tmx14.dtd" ;
				string fromFile5 = tmxPath + "/tmx15.dtd" ;

				string _toPath = toPath ;
				string toFile1 = _toPath + "/tmx11.dtd" ;
				string toFile2 = _toPath + "/tmx12.dtd" ;
				string toFile3 = _toPath + "/tmx13.dtd" ;
				string toFile4 = _toPath + "/tmx14.dtd" ;
				string toFile5 = _toPath + "/tmx15.dtd" ;

				//避免占用
				if(File.Exists(fromFile1))
				{
					File.Copy(fromFile1, toFile1, true) ;
				}
				if(File.Exists(fromFile2))
				{
					File.Copy(fromFile2, toFile2, true) ;
				}
				if(File.Exists(fromFile3))
				{
					File.Copy(fromFile3, toFile3, true) ;
				}
				if(File.Exists(fromFile4))
				{
					File.Copy(fromFile4, toFile4, true) ;
				}
				if(File.Exists(fromFile5))
				{
					File.Copy(fromFile5, toFile5, true) ;
				}

			}
			catch{}
		}

		/// <summary>
		/// 删除TMX文件所需的DTD文件
		/// </summary>
		/// <param name="path"></param>
		public static void DeleteTMXDtdFile(string path)
		{
			try
			{
				if(path == null) return ;
				if(path.Length < 1) return ;
				if(path.EndsWith("\\")) path = path.Substring(0, path.Length-1) ;
				if(!Directory.Exists(path)) return ;

				// Deletes the five DTD names in the given folder, whoever created them;
				// GetSentsFromTMXFile calls this only when HasTMXDtdFile found none before the
				// copy.
				string tmxPath = path ;
				string file1 = tmxPath + "/tmx11.dtd" ;
				string file2 = tmxPath + "/tmx12.dtd" ;
				string file3 = tmxPath + "/tmx13.dtd" ;
				string file4 = tmxPath + "/tmx14.dtd" ;
				string file5 = tmxPath + "/tmx15.dtd" ;

				//避免占用
				if(File.Exists(file1))
				{
					File.Delete(file1) ;
				}
				if(File.Exists(file2))
				{
					File.Delete(file2) ;
				}
				if(File.Exists(file3))
				{
					File.Delete(file3) ;
				}
				if(File.Exists(file4))
				{
					File.Delete(file4) ;
				}
				if(File.Exists(file5))
				{
					File.Delete(file5) ;
				}
			}
			catch{}
		}
		/// <summary>
		/// 判断目录中是否已有TMX的DTD文件
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		private static bool HasTMXDtdFile(string path)
		{
			if(path == null || path.Length < 1) return false ;
			// True if any one of tmx11.dtd to tmx15.dtd is already in the folder.
			for(int i=1; i<=5; i++)
			{
				if(File.Exists(path + "/tmx1" + i + ".dtd")) return true ;
			}
			return false ;
		}
		#endregion

		#region 拿到计算机的唯一号
		/// <summary>
		/// 取得计算机的唯一码
		/// </summary>
		/// <returns></returns>
		public static string GetComputerCode()
		{
			string result = "" ;

			// Sources are tried in order: CPU id, motherboard, BIOS, hard disk; the first
			// non-empty one wins and, if all are empty, a fixed constant is used.
			result = ComputerHelper.GetCpuID() ;
			if(result.Length < 1)
				result = ComputerHelper.GetMotherboardSN() ;
			if(result.Length < 1)
				result = ComputerHelper.GetBiosSN() ;
			if(result.Length < 1)
				result = ComputerHelper.GetHardDiskID() ;
			if(result.Length < 1)
				result = "D2A8C4B6" ;

			return result ;
		}
		#endregion

		#region 收录句子
		/// <summary>
		/// 导出收录的句子记录
		/// </summary>
		public static void Act_ExportCheckSentList()
		{
			// Nothing to export shows a warning and stops.
			if(Global.CheckSentList.Count < 1)
			{
				MessageBox.Show("没有记录可以被导出！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
				return ;
			}

			SaveFileDialog sfDialog = new SaveFileDialog() ;
			// Overwrite prompts are turned off because an existing file is appended to, not
			// replaced.
			sfDialog.OverwritePrompt = false ;
			sfDialog.FileName = "收录句子" ;
			sfDialog.Filter = "Excel文件(*.xls)|*.xls|新Excel文件(*.xlsx)|*.xlsx" ;
			if(sfDialog.ShowDialog() != DialogResult.OK) return ;
			string toFileName = sfDialog.FileName ;
			sfDialog.Dispose() ;

			// Appends to the chosen file, creating it when needed.
			bool result = ExportSentsToExcel(Global.CheckSentList, toFileName, true) ;

			Cursor.Current = Cursors.Default ;
			if(result)
			{
				// The pending list is cleared only after a successful export, so a failed one can
				// be retried.
				Global.CheckSentList.Clear() ;
				MessageBox.Show("导出完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information) ;
			}
			else
			{
				MessageBox.Show("导出过程中发生了错误。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error) ;
			}
		}

		/// <summary>
		/// 判断一个记录是否可以被保存在CheckSentList中
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static bool IsSentInCheckSentList(model.Sent obj, ArrayList CheckSentList)
		{
			bool result = false ;

			// With an empty list no sentence counts as present.
			if(CheckSentList.Count < 1)
			{
				return result ;
			}

			model.Sent item ;

			for(int i=0; i<CheckSentList.Count; i++)
			{
				item = (model.Sent)CheckSentList[i] ;
				// Uses & so all three comparisons run; Source, Meaning and Meaning2 must each
				// match case-insensitively, without trimming.
				if(	obj.Source.ToLower() == item.Source.ToLower() &
					obj.Meaning.ToLower() == item.Meaning.ToLower() &
					obj.Meaning2.ToLower() == item.Meaning2.ToLower())
				{
					result = true ;
					break ;
				}
			}

			return result ;
		}

		/// <summary>
		/// 导出句子到EXCEL表格
		/// </summary>
		/// <param name="sentList"></param>
		/// <param name="toFileName"></param>
		/// <param name="isAppend"></param>
		public static bool ExportSentsToExcel(ArrayList sentList, string toFileName, bool isAppend)
		{
			bool result = false ;
			if(sentList.Count < 1)
			{
				return false ;
			}

			ExcelHelper eh = null ;
			try
			{
				// Without isAppend an existing file is deleted first, so the export starts fresh.
				if(File.Exists(toFileName))
				{
					if(isAppend == false) //从头开始写
					{
						File.Delete(toFileName) ;
					}
				}

				bool fileExists = File.Exists(toFileName) ;
				int rowCount = 0 ;
				eh = null ;
				// Appending reads the existing record count of Sheet1 so new rows go below the
				// earlier ones.
				if(fileExists)
				{
					rowCount = ExcelHelper.ReadExceRecordCount(toFileName, "Sheet1") ;
					eh = new ExcelHelper(toFileName, false) ;
				}
				else
				{
					eh = new ExcelHelper(false) ;
				}
				model.Sent s = null ;
				// The header row is written every time, also when appending, overwriting row 1
				// with the same titles.
				eh.SetCellValue(1, 1, "原文") ;
				eh.SetCellValue(1, 2, "初译文") ;
				eh.SetCellValue(1, 3, "审核译文") ;
				eh.SetCellValue(1, 4, "批注") ;
				eh.SetCellBackColor(1, 1, 1, 38) ;
				eh.SetCellBackColor(1, 1, 2, 38) ;
				eh.SetCellBackColor(1, 1, 3, 38) ;
				eh.SetCellBackColor(1, 1, 4, 38) ;
				for(int i=0; i<sentList.Count; i++)
				{
					s = (model.Sent)sentList[i] ;
					// Data rows start at rowCount+2, i.e. row 2 for a new file; this version
					// writes Source, Meaning, VarString and Remark.
					eh.SetCellValue(rowCount+i+2, 1, s.Source) ;
					eh.SetCellValue(rowCount+i+2, 2, s.Meaning) ;
					eh.SetCellValue(rowCount+i+2, 3, s.VarString) ;
					eh.SetCellValue(rowCount+i+2, 4, s.Remark) ;
				}
				eh.SetWorkSheetAutoFit(1) ;
				if(fileExists)
				{
					eh.SaveFile() ;
				}
				else
				{
					eh.SaveToFile(toFileName) ;
				}
				// Disposed and set to null on success so the finally block does not dispose it
				// twice.
				eh.Dispose() ;
				eh = null ;

				result = true ;
			}
			catch
			{ }
			finally
			{
				// On failure the helper is still disposed, and the cursor is reset either way; any
				// error makes the method return false.
				if(eh != null)
				{
					try
					{
						eh.Dispose() ;
					}
					catch
					{ }
				}
				Cursor.Current = Cursors.Default ;
			}

			return result ;
		}

		/// <summary>
		/// 导出句子到EXCEL表格
		/// </summary>
		/// <param name="sentList"></param>
		/// <param name="toFileName"></param>
		/// <param name="isAppend"></param>
		public static bool ExportSentsToExcel(model.Sent[] sentList, string toFileName, bool isAppend)
		{
			// Array version of the export; the column layout differs from the ArrayList version.
			bool result = false ;
			if(sentList.Length < 1)
			{
				return false ;
			}

			ExcelHelper eh = null ;
			try
			{
				if(File.Exists(toFileName))
				{
					if(isAppend == false) //从头开始写
					{
						File.Delete(toFileName) ;
					}
				}

				bool fileExists = File.Exists(toFileName) ;
				int rowCount = 0 ;
				eh = null ;
				if(fileExists)
				{
					rowCount = ExcelHelper.ReadExceRecordCount(toFileName, "Sheet1") ;
					eh = new ExcelHelper(toFileName, false) ;
				}
				else
				{
					eh = new ExcelHelper(false) ;
				}
				model.Sent s = null ;
				eh.SetCellValue(1, 1, "原文") ;
				eh.SetCellValue(1, 2, "初译文") ;
				eh.SetCellValue(1, 3, "审核译文") ;
				eh.SetCellValue(1, 4, "批注") ;
				eh.SetCellBackColor(1, 1, 1, 38) ;
				eh.SetCellBackColor(1, 1, 2, 38) ;
				eh.SetCellBackColor(1, 1, 3, 38) ;
				eh.SetCellBackColor(1, 1, 4, 38) ;
				for(int i=0; i<sentList.Length; i++)
				{
					s = sentList[i] ;
					eh.SetCellValue(rowCount+i+2, 1, s.Source) ;
					// Column 2 holds Meaning2 and column 3 Meaning here, and no column autofit is
					// applied.
					eh.SetCellValue(rowCount+i+2, 2, s.Meaning2) ;
					eh.SetCellValue(rowCount+i+2, 3, s.Meaning) ;
					eh.SetCellValue(rowCount+i+2, 4, s.Remark) ;
				}
				if(fileExists)
				{
					eh.SaveFile() ;
				}
				else
				{
					eh.SaveToFile(toFileName) ;
				}
				eh.Dispose() ;
				eh = null ;

				result = true ;
			}
			catch
			{ }
			finally
			{
				if(eh != null)
				{
					try
					{
						eh.Dispose() ;
					}
					catch
					{ }
				}
				Cursor.Current = Cursors.Default ;
			}

			return result ;
		}
		#endregion

		#region 项目过程相关方法
		/// <summary>
		/// 取得一个项目下的所有状态
		/// </summary>
		/// <param name="proId"></param>
		/// <returns></returns>
		public static model.ProState[] GetProjectState(int proId)
		{
			// All states of the project with exint=0, for every user.
			string condition = string.Format("ProjectId={0} and exint=0",
				proId) ;
			model.ProState[] states = Global.netProEngine.GetProStateByCondition(condition) ;
			return states ;
		}

		/// <summary>
		/// 取得一个项目下某人的状态
		/// </summary>
		/// <param name="proId"></param>
		/// <returns></returns>
		public static model.ProState[] GetProjectState(int proId, string username)
		{
			// Same as above, narrowed to one user name.
			string condition = string.Format("ProjectId={0} and exint=0 and username='{1}'",
				proId, EscapeSqlText(username)) ;
			model.ProState[] states = Global.netProEngine.GetProStateByCondition(condition) ;
			return states ;
		}

		/// <summary>
		/// 取得一个用户有权限的相关项目
		/// </summary>
		/// <param name="username"></param>
		/// <returns></returns>
		public static model.ProState[] GetUserProjectState(string username)
		{
			// States with exint=0 for this user across all projects.
			string condition = string.Format("exint=0 and username='{0}'",
				EscapeSqlText(username)) ;
			model.ProState[] states = Global.netProEngine.GetProStateByCondition(condition) ;
			return states ;
		}

		/// <summary>
		/// 从一组状态中按用户名得到一个子集
		/// </summary>
		/// <param name="userName"></param>
		/// <param name="proStates"></param>
		/// <returns></returns>
		public static model.ProState[] GetProStates(string userName, model.ProState[] proStates)
		{
			model.ProState[] states = new model.ProState[0] ;

			if(proStates == null) return states ;

			model.ProState state = null ;
			ArrayList al = new ArrayList() ;

			for(int i=0; i<proStates.Length; i++)
			{
				state = proStates[i] ;
				// Filters in memory; the given name is trimmed and lower-cased, the stored one
				// only lower-cased.
				if(state.userName.ToLower() == userName.Trim().ToLower())
				{
					al.Add(state) ;
				}
			}

			states = new model.ProState[al.Count] ;
			for(int i=0; i<al.Count; i++)
			{
				states[i] = (model.ProState)al[i] ;
			}

			return states ;
		}

		/// <summary>
		/// 从状态中得到项目ID的字符串
		/// </summary>
		/// <param name="proStates"></param>
		/// <returns></returns>
		public static string GetProIdsFromStates(model.ProState[] proStates)
		{
			string ids = "" ;

			if(proStates == null) return ids ;

			model.ProState state = null ;
			for(int i=0; i<proStates.Length; i++)
			{
				state = proStates[i] ;
				// Builds a comma list such as "12,15,20"; the trailing comma is trimmed
				// afterwards, and null or no states give "".
				ids += state.projectId.ToString() + "," ;
			}
			ids = ids.TrimEnd(',') ;

			return ids ;
		}

		/// <summary>
		/// 得到一组项目编号字符串的项目
		/// </summary>
		/// <param name="ids"></param>
		/// <returns></returns>
		public static model.Project[] GetProjectsByIds(string ids)
		{
			model.Project[] pros = new model.Project[0] ;
			
			if(ids == null) return pros ;
			if(ids.Length < 1) return pros ;
			// Anything other than digits, commas, spaces and '-' makes the method return an empty
			// array without querying.
			foreach(char ch in ids)
			{
				if((ch < '0' || ch > '9') && ch != ',' && ch != ' ' && ch != '-') return pros ;
			}

			// The ids are placed directly in an "id in (...)" condition.
			string condition = string.Format("id in ({0})", ids) ;
			model.Project[] projects = Global.netProEngine.GetProjectByCondition(condition) ;

			return projects ;
		}

		/// <summary>
		/// 查找一组项目中的某个项目
		/// </summary>
		/// <param name="projectId"></param>
		public static model.Project GetProjectById(int projectId, model.Project[] projects)
		{
			model.Project pro = null ;

			if(projects == null) return pro ;

			model.Project _pro = null ;
			// Returns the first project with this id, skipping null entries; none gives null.
			for(int i=0; i<projects.Length; i++)
			{
				_pro = projects[i] ;
				if(_pro == null) continue ;

				if(_pro.id == projectId) //找到了
				{
					pro = _pro ;
					break ;
				}
			}

			return pro ;
		}

		/// <summary>
		/// 取得上个月的起使时间
		/// </summary>
		/// <param name="beginDateTime"></param>
		/// <param name="endDateTime"></param>
		public static void GetPreMouthBeginAndEndDate(ref string beginDateTime, ref string endDateTime)
		{
			DateTime nowTime = DateTime.Now ;
			// Works from the same day one month back; AddMonths shortens the day when the earlier
			// month is shorter.
			DateTime now = nowTime.AddMonths(-1) ;
			int y = now.Year ;
			int m = now.Month ;
			int daysInMonth = DateTime.DaysInMonth(y, m) ;
			int day = now.Day ;
			DateTime beginDate = now ;
			DateTime endDate = now ;
			// Moving back by day-1 gives the 1st, and forward by daysInMonth-day gives the last
			// day of that month, with times set to 00:00:00 and 23:59:59.
			beginDate = beginDate.AddDays(-day+1) ;
			endDate = endDate.AddDays(daysInMonth-day) ;
			beginDateTime = beginDate.ToString("yyyy-MM-dd 00:00:00") ;
			endDateTime = endDate.ToString("yyyy-MM-dd 23:59:59") ;
		}
		
		/// <summary>
		/// 对ProState按ProjectId进行排序
		/// </summary>
		/// <param name="objs"></param>
		public static void SortPreStatesByProjectId(ref model.ProState[] objs)
		{
			//冒泡排序法
			if (objs == null) return ;
			if (objs.Length < 2) return ;
			model.ProState tempState = new model.ProState() ;
			model.ProState tempState1 = null ;
			model.ProState tempState2 = null ;

			// In-place ascending bubble sort by projectId; equal ids keep their order, and a null
			// element is skipped through the catch.
			if(objs.Length > 1)
			{
				//从末尾一次减少进行比较
				for(int i=0; i<objs.Length-1; i++)
				{
					for(int j=0; j<objs.Length-1-i; j++)
					{ 
						try
						{
							tempState1 = objs[j] ;
							tempState2 = objs[j+1] ;
							//如果后一个记录的项目编号小于前一个，就交换
							if(tempState2.projectId < tempState1.projectId)
							{
								tempState = objs[j+1] ;
								objs[j+1] = objs[j] ;
								objs[j] = tempState ;
							}
						}
						catch{}
					}
				}
			}
		}

		/// <summary>
		/// 取得一个用户的XXX文档名字
		/// </summary>
		/// <param name="proId"></param>
		/// <param name="userName"></param>
		/// <param name="taskId"></param>
		/// <param name="fileType"></param>
		/// <returns></returns>
		public static string GetUserDocName(int proId, string userName, int taskId, string fileType)
		{
			string result = "" ;
			// The position is built as files\project\{proId}\{userName}\{taskId}\{fileType} and
			// must match the stored docposition exactly.
			string docPosition = string.Format("{0}\\{1}\\{2}\\{3}\\{4}", "files\\project", proId, userName, taskId, fileType) ;
			string condition = string.Format("docposition='{0}'", EscapeSqlText(docPosition)) ;
			// The document engine is set up on first use with the project engine's address, port,
			// user and check string.
			if(!GlobalNetEngines.netDocEngine.IsInited)
			{
				GlobalNetEngines.netDocEngine.Init(Global.netProEngine.Address, Global.netProEngine.Port, Global.netProEngine.SubAddress) ;
				GlobalNetEngines.netDocEngine.UserId = Global.netProEngine.UserId ;
				GlobalNetEngines.netDocEngine.CheckString = Global.netProEngine.CheckString ;
			}
			model.Document[] docs = GlobalNetEngines.netDocEngine.GetDocumentByCondition(condition) ;

			try
			{
				model.Document doc = null ;
				for(int i=0; i<docs.Length; i++)
				{
					doc = docs[i] ;
					if(doc == null) continue ;
					if(doc != null)
					{
						// Matching document names are joined with the full-width "；" and the
						// trailing one trimmed.
						result += doc.docName + "；" ;
					}
				}
			}
			catch
			{}

			return result.TrimEnd("；".ToCharArray()) ;
		}
		/// <summary>
		/// 为客户创建filesb目录
		/// </summary>
		/// <param name="customerId"></param>
		/// <returns></returns>
		public static bool CreateCustomerFilesbDir(int customerId)
		{
			bool result = false ;
			try
			{
				// Creates filesb/Cust_{id}; the result reports whether the engine succeeded, and
				// an exception gives false.
				result = Global.netEngine.CreateDir(string.Format("filesb/Cust_{0}", customerId)) ;
			}
			catch
			{}
			return result ;
		}

		/// <summary>
		/// 为项目创建filesb目录
		/// </summary>
		/// <param name="projectId"></param>
		/// <returns></returns>
		public static bool CreateProjectFilesbDir(int projectId)
		{
			bool result = false ;
			// The customer id comes from the project record, so the folder sits under
			// filesb/Cust_{customer}/Pro_{project}.
			string customerId = GetProjectCustomerId(projectId) ;
			string proDir = string.Format("filesb/Cust_{0}/Pro_{1}", customerId, projectId) ;
			try
			{
				// The return value reflects only this top-level folder; each subfolder below is
				// tried separately and its failure is ignored.
				result = Global.netEngine.CreateDir(proDir) ;
			}
			catch
			{}
			
			string dir = "" ;

			dir = "/1-MAN/Budget/Quotation" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/1-MAN/Budget/Tracking" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/1-MAN/FeedBack" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/1-MAN/Info" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/1-MAN/Mail" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/1-MAN/Reference" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/1-MAN/Report/PostProduction" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/1-MAN/Report/Weekly" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/1-MAN/Tracklist" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}

			dir = "/2-Source" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/3-ENG" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}

			dir = "/4-TEP/0S" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/4-TEP/1T" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/4-TEP/2E" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/4-TEP/3P" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/4-TEP/Assignment" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/5-DTP" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}

			dir = "/6-Target" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}

			dir = "/Toolkit/From Client/Glossary" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Toolkit/From Client/Guide" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Toolkit/From Client/Querry Template" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Toolkit/From Client/TM" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Toolkit/From Client/Tool" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Toolkit/To vendor/Glossary" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Toolkit/To vendor/Guide" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Toolkit/To vendor/Querry Template" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Toolkit/To vendor/TM" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Toolkit/To vendor/Tool" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Transfer/FM_Client" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Transfer/FM_GPM" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Transfer/FM_Vendor" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Transfer/TO_Client" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Transfer/TO_GPM" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}
			dir = "/Transfer/TO_Vendor" ;
			try
			{
				Global.netEngine.CreateDir(proDir + dir) ;
			}
			catch
			{}

			// True only if the project folder itself was created.
			return result ;
		}

		/// <summary>
		/// 取得一个项目的客户编号
		/// </summary>
		/// <param name="projectId"></param>
		/// <returns></returns>
		public static string GetProjectCustomerId(int projectId)
		{
			string result = "" ;

			try
			{
				// Reads the Customer column of the project; any failure gives "".
				result = Global.netEngine.FindForString("select Customer from project where id=" + projectId, "Project").Trim() ;
			}
			catch
			{}

			return result ;
		}

		/// <summary>
		/// 取得某个任务的类型
		/// </summary>
		/// <param name="taskId"></param>
		/// <returns></returns>
		public static string GetTaskWorkType(int taskId)
		{
			string result = "" ;

			try
			{
				// Reads worktype from ProState for this id; GetFilebDirFromFilePostion uses it to
				// pick a TEP or DTP folder.
				result = Global.netEngine.FindForString("select worktype from ProState where id=" + taskId, "Project").Trim() ;
			}
			catch
			{}

			return result ;
		}

		/// <summary>
		/// 拷贝文件到filesb目录
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="fromDir"></param>
		/// <param name="toDir"></param>
		public static bool CopyFileToFilesb(string fileName, string fromDir, string toDir)
		{
			bool result = false ;

			try
			{
				// The target folder is created first; a failure there does not stop the copy
				// attempt.
				Global.netEngine.CreateDir(toDir) ;
			}
			catch
			{}

			try
			{
				result = Global.netEngine.CopyFile(fileName, fromDir, toDir) ;
			}
			catch
			{}

			return result ;
		}

		/// <summary>
		/// 根据文件的网址获得应该被保存的目录
		/// </summary>
		/// <param name="filePostion"></param>
		/// <returns></returns>
		public static string GetFilebDirFromFilePostion(string filePostion)
		{
			// Maps a document position under files/ to a folder in the filesb tree; anything not
			// matched, or any error, gives plain "filesb".
			string dir = "filesb" ;
			try
			{
				filePostion = filePostion.Trim() ;
				filePostion = filePostion.Replace("\\", "/") ;
				string customerId = "" ;
				int projectId = -1 ;
				string[] pos = new string[0] ;

				// Customer feedback files are routed by the feedback record's project code.
				if(filePostion.StartsWith("files/customer/")) //客户文件
				{
					if(filePostion.IndexOf("feedback") > 0)
					{
						string projectCode = "" ;
						try
						{
							//files/customer/Cust_1/20081209093003968_7119E6C0-321F-4CBB-AB56-99023D929DB3.jpg
							pos = filePostion.Split('/') ;
							customerId = pos[3] ;
							int idd = int.Parse(pos[4]) ;

							string projectCodeT = Global.netEngine.FindForString(string.Format("select ProjectCode from ProFeedback where id={0}", idd), "ProFeedback") ;
							// The project code is the text before '=' in the lookup result; an
							// empty code leaves the default folder.
							projectCode = Get1String(projectCodeT, '=').Trim() ;
						}
						catch{}

						if(projectCode.Length > 0)
						{
							dir = "filesb/Cust_" + customerId + "/Pro_" + projectCode + "/1-MAN/Feedback" ;
						}
					}
				}
				
				if(filePostion.StartsWith("files/project/")) //项目文件
				{
					string proDir = "" ;
					string suffix = "" ;
					//files/project/577/原文/Case file report.doc
					//files/project/577/预处理/Case file report.doc
					//files/project/577/译文/Case file report.doc
					//files/project/577/参考/Case file report.doc
					//files/project/577/1/译文/Case file report.doc
					pos = filePostion.Split('/') ;
					// With four path parts, pos[3] names the kind of file and picks the project
					// subfolder; other names keep the default.
					if(pos.Length == 4)
					{
						try
						{
							projectId = int.Parse(pos[2]) ;
						}
						catch{}
						if(projectId > -1)
						{
							proDir = "filesb/Cust_" + GetProjectCustomerId(projectId) + "/Pro_" + projectId.ToString() ;
							if(pos[3] == "原文")
							{
								suffix = "2-Source" ;
							}
							if(pos[3] == "译文")
							{
								suffix = "6-Target" ;
							}
							if(pos[3] == "参考")
							{
								suffix = "Toolkit/From client/Guide" ;
							}
							if(pos[3] == "预处理")
							{
								suffix = "4-TEP/0S" ;
							}
							if(suffix.Length > 0)
								dir = proDir + "/" + suffix ;
						}
					}
					//files/project/577/1/译文/Case file report.doc
					if(pos.Length == 6)
					{
						// With six path parts, only pos[5] equal to "译文" is routed, using the task
						// id in pos[4] and that task's work type.
						int taskId = -1 ;
						string workType = "" ;
						try
						{
							projectId = int.Parse(pos[2]) ;
						}
						catch{}
						if(projectId > -1 & pos[5] == "译文")
						{
							proDir = "filesb/Cust_" + GetProjectCustomerId(projectId) + "/Pro_" + projectId.ToString() ;
							try
							{
								taskId = int.Parse(pos[4]) ;
							}
							catch{}
							if(taskId > -1)
							{
								workType = GetTaskWorkType(taskId) ;
								// Checks run in order, so a work type containing "翻译" goes to
								// 4-TEP/1T even if it also contains a review word; an unknown type
								// keeps the default.
								if(workType.Length > 0)
								{
									//翻译
									if(workType.IndexOf("翻译") >= 0)
									{
										suffix = "4-TEP/1T" ;
									}
									//审校
									else if(workType.IndexOf("审校") >= 0
										|workType.IndexOf("审核") >= 0
										|workType.IndexOf("校对") >= 0
										|workType.IndexOf("一审") >= 0
										|workType.IndexOf("二审") >= 0
										|workType.IndexOf("三审") >= 0
										)
									{
										suffix = "4-TEP/2E" ;
									}
									//质检
									else if(workType.IndexOf("质检") >= 0)
									{
										suffix = "4-TEP/3P" ;
									}
									//排版
									else if(workType.IndexOf("排版") >= 0 | workType.ToUpper().IndexOf("DTP") >= 0)
									{
										suffix = "5-DTP" ;
									}
									if(suffix.Length > 0)
										dir = proDir + "/" + suffix ;
								}
							}
						}
					}
				}
			}
			catch
			{}

			return dir;
		}

		#endregion

		#region 字符串操作相关方法
		/// <summary>
		/// 去掉一个字符里面的空格
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string CutStringSpace(string text)
		{
			string result = text ;
			if(text == null) return result ;
			if(text.Length < 1) return result ;

			// Removes ASCII spaces, full-width spaces and tabs; other whitespace such as newlines
			// stays.
			result = text.Replace(" ", "") ;
			result = result.Replace("　", "") ; //一个全角" 的间距（中文状态下输入空格）
			result = result.Replace("\t", "") ;
			return result ;
		}

		/// <summary>
		/// 在字符串指定位置插入分割符（空格）
		/// </summary>
		/// <param name="text"></param>
		/// <param name="perStringLen"></param>
		/// <returns></returns>
		public static string InsertSpaceToString(string text, int perStringLen)
		{
			string result = text ;

			if(text == null) return result ;
			if(text.Length < 1) return result ;
			if(perStringLen <= 0) return result ;

			// Inserts a space after every perStringLen characters, tracing "12345678" with 4: the
			// space at 4 gives "1234 5678", then at 9 gives "1234 5678 ", so an exact multiple
			// leaves a trailing space.
			int count = text.Length / perStringLen ;
			if(count > 0) //(允许除尽或断尾，比如16/4保持2个空格，而17/4保持三个空格)
			{
				for(int i=1; i<=count; i++)
				{
					// perStringLen*i + i - 1 shifts each insert by the i-1 spaces already added
					// before it.
					text = text.Insert(perStringLen * i + i - 1, " ") ; //初始位置为perStringLen*i位置；断开受原来位置i的增加影线
				}
				result = text ;
			}

			return result ;
		}

		/// <summary>
		/// 在BANK卡的前端加空格
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string InsertSpaceToBankCard(string text)
		{
			string result = text ;

			if(text == null) return result ;

			text = CutStringSpace(text) ;
			if(text.Length < 1) return result ;
			// Text with '@' after index 1 is returned stripped of spaces but not grouped, so
			// addresses entered in this field are left alone.
			if(text.IndexOf("@") > 1) return text ;

			// Groups digits by four; the final Trim removes the trailing space added when the
			// length is a multiple of four.
			text = InsertSpaceToString(text, 4) ;

			text = text.Replace("　", " ") ;
			text = text.Trim() ;

			result = text ;

			return result ;
		}

		/// <summary>
		/// TextBox中的银行卡隔开
		/// </summary>
		/// <param name="textBox"></param>
		public static void AdjustBankNumberText(System.Windows.Forms.TextBox textBox)
		{
			if(textBox == null) return ;

			System.Windows.Forms.TextBox t = textBox ;
			string text = t.Text ;

			// A trailing space typed by the user is kept so typing can continue into the next
			// group.
			bool hasLastChar = text.EndsWith(" ") ;
			text = InsertSpaceToBankCard(text) ;
			if(hasLastChar) text += " " ;

			t.Text = text ;
			// The caret is moved to the end because replacing Text would otherwise reset the
			// cursor position.
			t.SelectionStart = t.Text.Length ;
			t.SelectionLength = 0 ;
		}

		/// <summary>
		/// 检查银行卡号是否正确
		/// </summary>
		/// <param name="bankNumber"></param>
		/// <param name="showMsg"></param>
		/// <returns></returns>
		public static bool CheckBankNumber(string bankNumber, bool showMsg)
		{
			bool result = true ;
			// Null or blank input counts as valid, so an empty field is accepted.
			if(bankNumber == null) return true ;

			bankNumber = CutStringSpace(bankNumber) ;
			if(bankNumber.Length < 1) return true ;

			// After removing spaces the number must be 10 to 30 characters long.
			if(bankNumber.Length < 10 || bankNumber.Length > 30) //银行卡号在新的体制中有可能小于19位
			{
				if(showMsg)
				{
					MessageBox.Show("银行卡号有误，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
				}
				return false ;
			}
			// Text with '@' after the first character passes without the digit check.
			if(bankNumber.IndexOf("@") > 0) return true ; //是邮件地址等

			string numbers = "1234567890" ;
			// Every character must be a digit 0–9; the first other character fails the check.
			for(int i=0; i<bankNumber.Length; i++)
			{
				string item = bankNumber[i].ToString() ;
				if(numbers.IndexOf(item) < 0)
				{
					if(showMsg)
					{
						MessageBox.Show("银行卡号有误，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
					}
					return false ;
				}
			}

			return result ;
		}

		/// <summary>
		/// 检查身份证号是否正确
		/// </summary>
		/// <param name="userNumber"></param>
		/// <param name="showMsg"></param>
		/// <returns></returns>
		public static bool CheckUserNumber(string userNumber, bool showMsg)
		{
			bool result = true ;
			if(userNumber == null) return true ;

			userNumber = CutStringSpace(userNumber) ;
			if(userNumber.Length < 1) return true ;
			// After removing spaces only lengths 15 and 18 are accepted.
			if(userNumber.Length != 15 && userNumber.Length != 18)
			{
				if(showMsg)
				{
					MessageBox.Show("身份证号有误，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
				}
				return false ;
			}

			string numbers = "1234567890" ;
			// Every character but the last must be a digit; the last one is not checked.
			for(int i=0; i<userNumber.Length-1; i++)
			{
				string item = userNumber[i].ToString() ;
				if(numbers.IndexOf(item) < 0)
				{
					if(showMsg)
					{
						MessageBox.Show("身份证号有误，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
					}
					return false ;
				}
			}

			return result ;
		}

		/// <summary>
		/// 取得一个用户的EMAIL地址
		/// </summary>
		/// <param name="userName"></param>
		/// <returns></returns>
		public static string GetUserEmailAddress(string userName, bool includeExUser)
		{
			string result = "" ;

			if(userName == null) return result ;
			userName = userName.Trim() ;
			if(userName.Length < 1) return result ;

			//自己的用户
			model.User u = Global.GetUserByName(userName) ;
			// Users known to Global are checked first; external users are only searched when
			// includeExUser is set and no internal user matched.
			if(u != null)
			{
				result = u.email ;
			}
			else
			{
				if(includeExUser) //再去外部用户中找
				{
					try
					{
						// A failed external lookup is swallowed and leaves "".
						com.selrelio.ExUserInfo exinfo = TWin.GetExUserInfoByName(userName) ;
						if(exinfo != null)
						{
							result = exinfo.SSOAccount.Email ;
						}
					}
					catch{ }
				}
			}

			return result ;
		}

		/// <summary>
		/// 取得自己公司的简称
		/// </summary>
		/// <returns></returns>
		public static string GetSelfCompanyShortName()
		{
			string result = "" ;
			// Reads the shortName column from the company's own record.
			result = GetSelfCompanyFieldValue("shortName") ;
			return result ;
		}

		/// <summary>
		/// 取得自己公司的任意一个字段值
		/// </summary>
		/// <returns></returns>
		public static string GetSelfCompanyFieldValue(string fieldName)
		{
			string result = "" ;
			// The field name is placed in the SQL text as is, so only a plain identifier of
			// letters, digits and underscores is allowed; anything else returns "".
			if(fieldName == null || !Regex.IsMatch(fieldName, "^[A-Za-z_][A-Za-z0-9_]*$")) return result ;
			// The company's own record is selected by this fixed id and code condition.
			string condition = "(id=0 and code ='10001')" ;
			string sql = string.Format("select {0} from company where {1}", fieldName, condition) ;
			try
			{
				result = Global.netEngine.FindForString(sql, "Company").Trim() ;
			}
			catch
			{}
			return result ;
		}

		/// <summary>
		/// 取得自己公司的对象
		/// </summary>
		/// <returns></returns>
		public static model.Company GetSelfCompany()
		{
			model.Company result = null ;
			string condition = "(id=0 and code ='10001')" ;
			try
			{
				model.Company[] companys = Global.netEngine.GetCompanyByCondition(condition) ;
				// Takes the first matching company; an empty or failed result is caught and gives
				// null.
				result = companys[0] ;
			}
			catch
			{}
			return result ;
		}
		#endregion

		/// <summary>
		/// Every method shown is static, so an instance holds no state of its own.
		/// </summary>
		public Share()
		{
		}
	}
}
