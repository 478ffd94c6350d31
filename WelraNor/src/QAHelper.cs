/*
 * Runs rule-based quality checks on a translated segment (meaning) against its source and builds a
 * numbered report of the problems found. GetQACheckString is the entry point. For each check that
 * QAParam switches on, it calls an IsMeaning predicate, and each failure adds one of the static
 * message strings declared at the end of the class. The number, email and web checks pull tokens
 * out of both texts with fixed regular expressions through GetMatchResult and compare them.
 * Punctuation goes through IsMeaningUsedSymbol2, and glossary terms go through CheckTerm and
 * IsUsedTerm. Global.GetIsLanguageSpaced turns a language code into a spaced or unspaced flag,
 * which chooses between ASCII and full-width marks and between word-bounded and plain substring
 * term matching.
 */
namespace WelraNor
{
	using System;
	using System.Collections;
	using System.Text.RegularExpressions;

	public class QAHelper
	{
		public static string[] GetNotNeedTransElements(string text,int sourceLan)
		{
			// At each position the alternatives are tried left to right, so a URL or email address
			// is taken whole before its digits can match. Dotted or dashed numbers such as 2.1 or
			// 12-3 come out as one token ahead of the plain-digit fallback.
			string partten="(http://[a-zA-Z0-9\\.\\-_]+)|([a-zA-Z0-9\\-_]+@{1}[a-zA-Z0-9\\.\\-_]+)|(\\d+[\\.\\-]+[\\d+\\.\\-]+)|(\\d+)";
			string[] matchResult=GetMatchResult(text,partten);
			return matchResult;
		}

		/// <summary>
		/// Returns the matched substrings in the order they occur. The result is an empty array,
		/// never null, when either argument is null or empty, when the pattern is invalid, or when
		/// nothing matches.
		/// </summary>
		public static string[] GetMatchResult(string text,string patten)
		{
			string[] list=new string[0];			
			if(text==null || patten==null)return list;			
			if(text.Length<1 || patten.Length<1)return list;			

			MatchCollection matches=null;			
			try
			{
				// An invalid pattern throws here; the empty catch leaves matches null, so the next
				// line returns the empty array.
				matches=Regex.Matches(text,patten);				
			}
			catch{}
			if(matches==null)return list;			
			if(matches.Count<1)
			{				
				return list;
			}
			
			Match match=null;
			list=new string[matches.Count];
			for(int i=0;i<matches.Count;i++)
			{
				match=matches[i];
				list[i]=match.Value;
			}			
			return list;
		}

		public static string GetNotNeedTransElementType(string element)
		{
			string strType="";			
			if(element==null)return strType;
			element=element.Trim().ToLower();			
			if(element.Length<1)return strType;

			if(element.StartsWith("http://"))
			{
				strType="网址";
			}
			else if(element.IndexOf("@")>0)
			{
				strType="Email";
			}
			else if(element.IndexOf("-")>0)
			{
				strType="日期";
			}
			else
			{
				strType="数字";
			}			
			return strType;
		}

		public static string[] GetNumericElements(string text,int lan)
		{
			// 需要主要的内容:2.1, 20.2, 30,000 等						
			string partten="(\\d+[\\.\\-]+[\\d+\\.\\-]+)|(\\d+)";
			string[] matchResult=GetMatchResult(text,partten);
			return matchResult;		
		}		
		public static string[] GetEmailElements(string text,int lan)
		{						
			string partten="([a-zA-Z0-9\\-_]+@{1}[a-zA-Z0-9\\.\\-_]+)";		
			string[] matchResult=GetMatchResult(text,partten);
			return matchResult;				
		}
		public static string[] GetWebAddressElements(string text,int lan)
		{
			string partten="(http://[a-zA-Z0-9\\.\\-_]+)";		
			string[] matchResult=GetMatchResult(text,partten);
			return matchResult;
		}
		public static string[] GetPunctuationElements(string text,int lan)
		{
			// 需要主要的标点符号，." ,!?。。，！？,; 等	
			string partten="([,;!.\\?，；！。？])";		
			string[] matchResult=GetMatchResult(text,partten);
			return matchResult;
		}

		public static string[] GetUnitSymbolElements(string text,int lan)
		{
			string partten="([＄￥￠￡％℃℉﹩﹪‰㎜㎝㎞㎡㎎㎏㏄°])";		
			string[] matchResult=GetMatchResult(text,partten);
			return matchResult;
		}

		/// <summary>
		/// Flags a meaning when the source is more than eight times its length. For example, a
		/// 90-character source with an 11-character meaning gives 90 &gt; 88, so the result is
		/// true. A null or empty meaning gives false.
		/// </summary>
		public static bool IsMeaningTooShort(string source,string meaning,int sourceLan,int targetLan)
		{
			bool result=false;
			if(source==null || meaning==null)return result;
			if(meaning.Length==0)return false;
			result=source.Length>8*meaning.Length;
			return result;			
		}
		/// <summary>
		/// This is the mirror of IsMeaningTooShort. A 10-character source with an 81-character
		/// meaning gives 81 &gt; 80, so the result is true.
		/// </summary>
		public static bool IsMeaningTooLong(string source,string meaning,int sourceLan,int targetLan)
		{
			bool result=false;			
			if(source==null || meaning==null)return result;
			if(meaning.Length==0)return false;
			result=meaning.Length>8*source.Length;			
			return result;
		}

		/// <summary>
		/// The result starts as true, so an empty meaning passes, and any exception also leaves it
		/// true. That includes a null meaning or null terms throwing on Length. A non-empty term
		/// list is checked with CheckTerm. An empty list falls back to GlobalFace.CheckTerm on
		/// GlobalFace.wordBox.
		/// </summary>
		public static bool IsMeaningUsedTerm(string[] terms,string source,string meaning,int sourceLan,int targetLan)
		{
			bool result=true;						
			try
			{								
				if(meaning.Length==0)return true;
				if(terms.Length>0)
				{
					result=QAHelper.CheckTerm(terms, source, meaning, sourceLan, targetLan);
				}
				else
				{
					result=GlobalFace.CheckTerm(GlobalFace.wordBox,meaning);
				}					
			}
			catch
			{}
			return result;
		}
		
		/// <summary>
		/// The counts must be equal first. For example, source 1,000.2 gives two tokens and meaning
		/// 1000.2 gives one, so the result is false. With equal counts, each source token must
		/// appear in the meaning's tokens, compared trimmed and case-insensitively. The test is
		/// membership only, so each source token is not paired with a separate meaning token.
		/// </summary>
		public static bool IsMeaningUsedNumber(string source,string meaning,int sourceLan,int targetLan)
		{
			bool result=true;			
			// 数字处理判断规则:
			// 1 如果统计个数不相等认为不相等.如,原文:1,000.2	译文:1000.2
			// 2 统计相同则检查所有数值是否都相同.如:原文:1,000.2	译文:2000.3			
			if(meaning.Length==0)return true;

			string[] srcElement=QAHelper.GetNumericElements(source,sourceLan);
			string[] meaElement=QAHelper.GetNumericElements(meaning,targetLan);															
			if(!(srcElement.Length==meaElement.Length))return false;			
			if(srcElement.Length==0)return true;
							
			for(int i=0;i<srcElement.Length;i++)
			{
				if(!QAHelper.IsStringInArray(srcElement[i],meaElement))					
				{									
					return false;
				}									
			}
			return result;
		}

		public static bool IsMeaningUsedWebAddress(string source,string meaning,int sourceLan,int targetLan)
		{
			bool result=true;			
	
			// 共多少个
			// 个数相同的，每一个都相比,必须都在里面
			if(meaning.Length==0)return true;

			string[] srcElement=QAHelper.GetWebAddressElements(source,sourceLan);
			string[] meaElement=QAHelper.GetWebAddressElements(meaning,targetLan);															
			if(!(srcElement.Length==meaElement.Length))return false;			
			if(srcElement.Length==0)return true;
							
			for(int i=0;i<srcElement.Length;i++)
			{
				if(!QAHelper.IsStringInArray(srcElement[i],meaElement))					
				{									
					return false;
				}									
			}
			return result;
		}

		/// <summary>
		/// This uses the same count-then-membership rule, applied to tokens of the form
		/// name@domain.
		/// </summary>
		public static bool IsMeaningUsedEmail(string source,string meaning,int sourceLan,int targetLan)
		{
			bool result=true;			
	
			// 共多少个
			// 个数相同的，每一个都相比,必须都在里面
			if(meaning.Length==0)return true;

			string[] srcElement=QAHelper.GetEmailElements(source,sourceLan);
			string[] meaElement=QAHelper.GetEmailElements(meaning,targetLan);															
			if(!(srcElement.Length==meaElement.Length))return false;			
			if(srcElement.Length==0)return true;
							
			for(int i=0;i<srcElement.Length;i++)
			{
				if(!QAHelper.IsStringInArray(srcElement[i],meaElement))					
				{									
					return false;
				}									
			}
			return result;
		}

		/// <summary>
		/// A pair in the same language passes without any check. Otherwise five mark pairs are
		/// checked in order: comma, semicolon, exclamation, question and full stop. The first
		/// failing pair returns false. The full stop gets a minimum source length of 4, so it is
		/// only checked on sources of five or more characters.
		/// </summary>
		public static bool IsMeaningUsedSymbol(string source,string meaning,int sourceLan,int targetLan)
		{
			bool result=true;
			if(meaning.Length==0)return true;
			if(sourceLan==targetLan)return result;																														
			bool sourceLanSpace=Global.GetIsLanguageSpaced(sourceLan);
			bool targetLanSpace=Global.GetIsLanguageSpaced(targetLan);																								
			if(source==null || meaning==null)return result;						
			if(source.Length<1 || meaning.Length<1)return result;									

			bool bUsedSymbol=false;
			bUsedSymbol=QAHelper.IsMeaningUsedSymbol2(source,meaning,sourceLanSpace,targetLanSpace,",","，",1);
			if(!bUsedSymbol)return false;
			bUsedSymbol=QAHelper.IsMeaningUsedSymbol2(source,meaning,sourceLanSpace,targetLanSpace,";","；",1);
			if(!bUsedSymbol)return false;
			bUsedSymbol=QAHelper.IsMeaningUsedSymbol2(source,meaning,sourceLanSpace,targetLanSpace,"!","！",1);
			if(!bUsedSymbol)return false;
			bUsedSymbol=QAHelper.IsMeaningUsedSymbol2(source,meaning,sourceLanSpace,targetLanSpace,"?","？",1);
			if(!bUsedSymbol)return false;
			bUsedSymbol=QAHelper.IsMeaningUsedSymbol2(source,meaning,sourceLanSpace,targetLanSpace,".","。",4);
			if(!bUsedSymbol)return false;
			return result;					
		}

		/// <summary>
		/// The source's language flag decides which form of the mark is looked for in the source,
		/// and the target's flag decides which form is required in the meaning. Two positions are
		/// tested: the end of the text, and a mark inside it found at index greater than 1. For a
		/// spaced source, an inside mark means symbol1 followed by a space. For an unspaced source,
		/// it means symbol2 anywhere that is not the final character. Sources no longer than
		/// minSourceLong pass.
		/// </summary>
		public static bool IsMeaningUsedSymbol2(string source,string meaning,bool isSourceLanSpace,bool isTargetLanSpace,string symbol1,string symbol2,int minSourceLong)
		{
			bool result=true;
			if(meaning.Length==0)return true;
			if(source==null || meaning==null)return result;						
			if(source.Length<1 || meaning.Length<1)return result;						

			if(!(source.Length>minSourceLong))return true;

			bool sourceHaveSymbol=false;
			bool targetNoHaveSymbol=true;
			if(isSourceLanSpace)
			{
				// For example, with source "Hello, world." (spaced) and an unspaced target, the
				// full-stop pass finds the source ending in ".", so the meaning must end in "。".
				sourceHaveSymbol=source.EndsWith(symbol1);
				if(sourceHaveSymbol)
				{
					if(isTargetLanSpace)
					{
						targetNoHaveSymbol=meaning.EndsWith(symbol1);
					}
					else
					{
						targetNoHaveSymbol=meaning.EndsWith(symbol2);
					}
					if(!targetNoHaveSymbol)
					{
						return false;
					}
				}
				// In the same example, the comma pass finds ", " at index 5, so the meaning needs
				// "，" at an index greater than 1. A match at index 0 or 1 is ignored in both
				// texts.
				sourceHaveSymbol=source.IndexOf(symbol1+" ")>1;
				if(sourceHaveSymbol)
				{
					if(isTargetLanSpace)
					{
						targetNoHaveSymbol=meaning.IndexOf(symbol1+" ")>1;
					}
					else
					{
						targetNoHaveSymbol=meaning.IndexOf(symbol2)>1;
					}
					if(!targetNoHaveSymbol)
					{
						return false;
					}
				}
			}
			else
			{
				sourceHaveSymbol=source.EndsWith(symbol2);
				if(sourceHaveSymbol)
				{
					if(isTargetLanSpace)
					{
						targetNoHaveSymbol=meaning.EndsWith(symbol1);
					}
					else
					{
						targetNoHaveSymbol=meaning.EndsWith(symbol2);
					}
					if(!targetNoHaveSymbol)
					{
						return false;
					}
				}
				// The ends-with exclusion keeps a trailing full-width mark, already handled above,
				// from also counting as an inside mark.
				sourceHaveSymbol=source.IndexOf(symbol2)>1 && !source.EndsWith(symbol2);
				if(sourceHaveSymbol)
				{
					if(isTargetLanSpace)
					{
						targetNoHaveSymbol=meaning.IndexOf(symbol1+" ")>1;
					}
					else
					{
						targetNoHaveSymbol=meaning.IndexOf(symbol2)>1 && !meaning.EndsWith(symbol2);
					}
					if(!targetNoHaveSymbol)
					{
						return false;
					}
				}
			}			
			return result;	
		}				

		public static bool IsMeaningUsedUnit(string source,string meaning,int sourceLan,int targetLan)
		{
			bool result=true;									
			if(meaning.Length==0)return true;
			return result;	
		}

		/// <summary>
		/// Returns true (leakage) when the meaning is null-free but blank after trimming. It also
		/// returns true when the meaning is identical to the source and that source either has a
		/// space after its first character or is 30 or more characters long. For example, "OK"
		/// copied unchanged is accepted, while "Hello world" copied unchanged is flagged. Different
		/// texts are never flagged, and a null input gives false.
		/// </summary>
		public static bool IsMeaningExistLeakage(string source,string meaning,int sourceLan,int targetLan)
		{					
			bool result=false;
			if(source==null || meaning==null)return result;						
			// 如果译文内容为空,返回true,表示存在漏译
			if(meaning.Trim().Length<1)return true;
			// 如果原文和譯文不一樣則認為漏譯判斷為假
			if(source!=meaning)
			{
				return false;
			}
			// 现在为原文和譯文一樣如果有空格,或者文句程度達到30,判断为真

			if(source==meaning)
			{								
				if(source.IndexOf(" ")>0)
				{
					return true;
				}
				if(source.Length>=30)
				{
					return true;
				}
			}		
			return result;
		}
						
		public static string GetQACheckString(string source
														,string meaning
														,int sourceLan
														,int targetLan
														,QAParam param)
		{
			string result="";
			ArrayList array=new ArrayList();

			if(param.IsCheckLeakageTranalation)
			{
				if(QAHelper.IsMeaningExistLeakage(source,meaning,sourceLan,targetLan))
				{
					// A meaning of only whitespace also counts as leakage, but its Length is not
					// 0, so it is reported with ExistLeak rather than NoMeaning.
					if(meaning.Length==0)
					{
						array.Add(QAHelper.NoMeaning);
					}
					else
					{
						array.Add(QAHelper.ExistLeak);					
					}
				}
			}
			
			if(param.IsCheckLong)
			{
				// The short check runs only when the long check fails, so a segment gets at most
				// one length message.
				if(QAHelper.IsMeaningTooLong(source,meaning,sourceLan,targetLan))
				{
					array.Add(QAHelper.MeaningTooLong);
				}
				else
				{
					if(QAHelper.IsMeaningTooShort(source,meaning,sourceLan,targetLan))
					{
						array.Add(QAHelper.MeaningTooShort);
					}
				}
			}	

			if(param.IsCheckTerms)
			{
				if(!QAHelper.IsMeaningUsedTerm(param.Terms,source,meaning,sourceLan,targetLan))
				{
					array.Add(QAHelper.NotUseTerm);
				}										
			}

			if(param.IsCheckNumber)
			{
				if(!QAHelper.IsMeaningUsedNumber(source,meaning,sourceLan,targetLan))
				{
					array.Add(QAHelper.NumberError);
				}					
			}

			if(param.IsCheckEmailAddress)
			{
				if(!QAHelper.IsMeaningUsedEmail(source,meaning,sourceLan,targetLan))
				{
					array.Add(QAHelper.EmailError);
				}					
			}
			
			if(param.IsCheckWebAddress)
			{
				if(!QAHelper.IsMeaningUsedWebAddress(source,meaning,sourceLan,targetLan))
				{
					array.Add(QAHelper.WebError);
				}					
			}

			if(param.IsCheckPunctuations)
			{
				if(!QAHelper.IsMeaningUsedSymbol(source,meaning,sourceLan,targetLan))
				{
					array.Add(QAHelper.SymbolError);
				}					

			}

			if(param.IsCheckUnitSymbol)
			{
				if(!QAHelper.IsMeaningUsedUnit(source,meaning,sourceLan,targetLan))
				{
					array.Add(QAHelper.UnitError);
				}																
			}

			// The messages are numbered from 1 in the fixed order of the checks above, each
			// followed by a space. For example, a leak plus a number error gives "1.<ExistLeak>
			// 2.<NumberError> ". No failures give an empty string.
			string strTemp="";
			for(int i=0;i<array.Count;i++)
			{
				strTemp=string.Format("{0}.{1}",i+1,(string)array[i]);
				result+=strTemp+" ";
			}
			return result;
		}

		/// <summary>
		/// Passes (returns true) when any input is null, the term list is empty, or the trimmed
		/// meaning is empty. Otherwise it returns true as soon as any one glossary entry's meaning
		/// is found in the meaning, so one matching entry is enough.
		/// </summary>
		public static bool CheckTerm(string[] terms
											,string source
											,string meaning
											,int sourceLan
											,int targetLan)
		{
			bool isAllCheck=false;
			if(source==null || meaning==null)return true;
			if(terms==null)return true;
			if(terms.Length<1)return true;											
			meaning=meaning.Trim();
			if(meaning.Length<1)return true;
												
			string termName="";
			string termMeaning="";			
			bool isSpace=Global.GetIsLanguageSpaced(targetLan);
			bool result=false;						
			for(int i=0;i<terms.Length;i++)
			{
				// 得到术语和对应的译文
				termName=Share.Get1String(terms[i],'|');
				termMeaning=Share.Get2String(terms[i],'|');

				if(IsUsedTerm(termName,termMeaning, source,meaning, isSpace))
				{
					result=true;
					break;
				}
			}
			isAllCheck=result;
			return isAllCheck;
		}
		
		/// <summary>
		/// Only termMeaning is searched for, inside the lower-cased, trimmed meaning. termName only
		/// has to be non-empty after trimming. For an unspaced target language, a plain substring
		/// hit is enough. For a spaced target, a hit must be bounded by a space or by a character
		/// that Share.IsEnglishChar rejects, and one trailing s is allowed before that boundary.
		/// </summary>
		public static bool IsUsedTerm(string termName
											,string termMeaning
											,string source
											,string meaning
											,bool isTargetLanSpaced)
		{
					
			bool result=false;;
			if(termName==null || termMeaning==null)return result;

			termName=termName.Trim();
			termMeaning=termMeaning.Trim();
			if(termName.Length<1 || termMeaning.Length<1)return result;
			
			// 都转换为小写
			termName=termName.ToLower();
			termMeaning=termMeaning.ToLower();
			meaning=meaning.ToLower().Trim(); 

			// 就是对术语的判断
			// 综述:
			//		1 术语是否存在于译文
			//			1.1 含空格语言术语被忽略
			//				1.1.1 术语前后是空格，非英文字符，如: word，
			//				1.1.2 去s后是空格，非英文字符，如:words，也是可以的
			//			1.2 非含空格语言
			//				1.2.1 只要出现就可以
			//			1.3 判断完毕
			//		2 不是完毕 结束

			string strHad=termMeaning;
			if(!isTargetLanSpaced)
			{					
				if(meaning.IndexOf(strHad)>=0)
				{
					return true;
				}
				else
				{
					// 如没有 返回失败
					return false;
				}
			}

			bool bHave=false;
			int nIndex=meaning.IndexOf(strHad);				
			if(nIndex<0)
			{
				return false;
			}						
			string sChar=" "+strHad+" ";
			string sChar2=strHad+" ";
			string sChar3=" "+strHad;
			// 第一种情况
			bHave=meaning.IndexOf(sChar)>=0;
			if(bHave)return true;						

			// When the match starts at index 0, nIndex-1 is out of range; the catch keeps c as a
			// space.
			nIndex=meaning.IndexOf(sChar2);

			if(nIndex>=0)
			{
				char c=' ';
				try
				{
					c=meaning[nIndex-1];
				}
				catch{}
				if(!Share.IsEnglishChar(c))
					return true;
			}
			nIndex=meaning.IndexOf(sChar3);			
			if(nIndex>=0)
			{
				char c=' ';				
				try
				{
					// When the match ends the text, this index is past the end, and c stays a
					// space.
					c=meaning[nIndex+sChar3.Length];
				}
				catch{}
				if(!Share.IsEnglishChar(c))
					return true;
			}

			// 第二种情况
			// 含有空格的语言,找到所有的搜索串			
			source=meaning;
			string patten=Regex.Escape(strHad);
			MatchCollection matches=Regex.Matches(source,patten);
			Match match=null;
			if(matches.Count<1)
			{
				bHave=false;
			}
			else
			{
				char c1=' ';
				char c2=' ';
				char c3=' ';
				bool bChar1=false;
				bool bChar2=false;
				bool bS=false;

				
				for(int i=0;i<matches.Count;i++)
				{
					c1=' ';
					c2=' ';		
					c3=' ';

					bChar1=false;
					bChar2=false;		
					bS=false;

					match=matches[i];
					try
					{
						c1=meaning[match.Index-1];
					}
					catch{}
					try
					{
						c2=meaning[match.Index+match.Length];
					}
					catch{}

					bChar1=Share.IsEnglishChar(c1);
					bChar2=Share.IsEnglishChar(c2);
					if(!bChar1 && !bChar2)
					{
						return true;
					}

					// 带s的判断
					if ( !bChar1 )
					{						
						
						// This allows a plural. For example, with term "file" and meaning "open
						// files.", c1 is a space, c2 is 's' and c3 is '.'. The result is true if
						// Share.IsEnglishChar rejects '.'.
						if ( c2.ToString().ToLower() == "s" )
						{                            
							try
							{
								c3=meaning[match.Index+match.Length+1];
							}
							catch{}

							bS=Share.IsEnglishChar(c3);
							if(!bS)
								return true;
						}
					}
				}
			}

			result=bHave;
			return result;
		}

		/// <summary>
		/// Collects the trimmed meanings of wordBox entries with Types equal to 2. An entry
		/// qualifies when its name, compared lower-cased and trimmed, equals the term or any form
		/// returned by Share.GetEvolveWords for the source language. An entry matching both is
		/// added twice, and results follow the list order.
		/// </summary>
		public static ArrayList GetTermMeanings(string termName)
		{
			ArrayList unitWords=GlobalFace.wordBox.WordMeaningList;
			ArrayList allMeaning=new ArrayList();
			model.Word unitWord=null;
			termName=termName.ToLower().Trim();
			ArrayList evolveList=Share.GetEvolveWords(termName,Global.SourceLanInfo);
			string evolveWord="";
			for(int i=0;i<unitWords.Count;i++)
			{
				unitWord=(model.Word)unitWords[i];
				if(unitWord.Types!=2)continue;
				if(unitWord.Name.ToLower().Trim()==termName)
				{
					allMeaning.Add(unitWord.Meaning.Trim());
				}					
				for(int j=0;j<evolveList.Count;j++)
				{
					evolveWord=(string)evolveList[j];
					if(unitWord.Name.ToLower().Trim()==evolveWord.ToLower().Trim())
					{
						allMeaning.Add(unitWord.Meaning.Trim());
					}
				}
			}			
			return allMeaning;
		}
				
		public static bool IsStringInArray(string str,string[] arr)
		{
			bool result=false;
			if(str==null || arr==null)return false;
			if(arr.Length<1)return false;
			for(int i=0;i<arr.Length;i++)
			{				
				if(str.Trim().ToLower()==arr[i].Trim().ToLower())
				{
					result=true;
					break;
				}				
			}
			return result;
		}
		

		/// <summary>
		/// These public static fields are the exact texts GetQACheckString writes into its report.
		/// Assigning to them changes every later report.
		/// </summary>
		public static string MeaningTooShort="译文过短";
		public static string MeaningTooLong="译文太长";

		public static string NotUseTerm="没有使用术语";
		public static string NumberError="数字处理可能有误";
		public static string WebError="网址拼写错误";
		public static string EmailError="Email拼写错误";
		public static string SymbolError="标点符号处理有误";
		public static string UnitError="单位符号处理错误";
		/// <summary>
		/// NoMeaning is chosen for an empty meaning, and ExistLeak for a blank-but-not-empty
		/// meaning or one copied unchanged from the source.
		/// </summary>
		public static string NoMeaning="没有译文，漏译";
		public static string ExistLeak="原文译文相同，可能产生漏译";

	}
}
