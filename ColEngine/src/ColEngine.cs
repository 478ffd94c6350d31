using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using model;

namespace ColEngine
{
	/// <summary>
	/// 一个句库文件（.mem）：收集库、记忆库和系统句库共用。
	/// 返回的句子 VarString 为库文件全名。
	/// </summary>
	public class ColEngine : DbEngine
	{
		static readonly string[] Columns = {"source","meaning","meaning2","sourcelanguage","targetlanguage","domain","exstring","remark","createdate","userid","modifyuser","project"};

		ArrayList _languageInfos;

		/// <param name="languageInfos">语言的分词信息（model.LanguageInfo）</param>
		/// <param name="loadIndex">索引和库信息都在库文件里，按需读取，这两个参数不再区别对待</param>
		public ColEngine(ArrayList languageInfos, string wholeFileName, bool loadIndex, bool loadInfo) : base(wholeFileName,"source")
		{
			_languageInfos = languageInfos;
		}

		#region sents
		/// <summary>
		/// 得到匹配句子：相似度（0-100）不低于 similarity，原文和译文相同的只留一句，相似度高的在前，最多 top 句
		/// </summary>
		public model.Sent[] GetMatchSents(string source, int sourceLanguage, int targetlanguage, int similarity, int top)
		{
			string[] units = SplitUnits(source,sourceLanguage);
			List<Sent> found = new List<Sent>();
			foreach(Sent sent in SelectSents(LanWhere,-1,sourceLanguage,targetlanguage))
			{
				sent.Similarity = GetSimilarity(units,SplitUnits(sent.Source,sourceLanguage));
				if(sent.Similarity>=similarity)found.Add(sent);
			}
			HashSet<string> seen = new HashSet<string>();
			return found.OrderByDescending(s => s.Similarity).Where(s => seen.Add(s.Source.Trim()+"\n"+s.Meaning.Trim())).Take(top).ToArray();
		}

		/// <summary>
		/// 得到原文包含该词的句子，最多 top 句；以空格分词的语言按整词比较
		/// </summary>
		public model.Sent[] GetIncludeSents(string source, int sourceLanguage, int targetlanguage, int top)
		{
			string[] units = SplitUnits(source,sourceLanguage);
			List<Sent> found = new List<Sent>();
			foreach(Sent sent in SelectSents(LanWhere+" and source like @p2 escape '\\'",-1,sourceLanguage,targetlanguage,"%"+LikeEscape(source.Trim())+"%"))
			{
				if(found.Count>=top)break;
				if(IndexOfUnits(SplitUnits(sent.Source,sourceLanguage),units)>=0)found.Add(sent);
			}
			return found.ToArray();
		}

		public int AddSent(model.Sent sent)
		{
			return Insert(Columns,sent);
		}

		public bool ModifySent(model.Sent sent)
		{
			return Update(sent.Id,Columns,sent);
		}

		public bool DeleteSent(model.Sent sent)
		{
			return Delete(sent.Id);
		}

		/// <summary>
		/// 按条件（SQL 的 where 部分）取句子，top 小于 0 时不限条数
		/// </summary>
		protected model.Sent[] SelectSents(string sqlWhere, int top, params object[] args)
		{
			Sent[] sents = SelectItems<Sent>(Columns,sqlWhere,top,args);
			foreach(Sent s in sents)s.VarString = this.WholeName;
			return sents;
		}
		#endregion

		#region match
		/// <summary>
		/// 以空格分词的语言切成小写的词（按 WordSplitPatten，没有时按非字母数字切），其他语言切成字（空白不计）
		/// </summary>
		string[] SplitUnits(string text, int lanId)
		{
			text = (text==null ? "" : text).Trim().ToLower();
			LanguageInfo info = null;
			if(_languageInfos!=null)
			{
				foreach(object o in _languageInfos)
				{
					LanguageInfo li = o as LanguageInfo;
					if(li!=null && li.Id==lanId)info = li;
				}
			}
			if(info!=null && info.IsSpacedLanguage)
			{
				string patten = (info.WordSplitPatten==null || info.WordSplitPatten.Length<1) ? @"\W+" : info.WordSplitPatten;
				return Regex.Split(text,patten).Where(w => w.Length>0).ToArray();
			}
			return text.Where(c => !char.IsWhiteSpace(c)).Select(c => c.ToString()).ToArray();
		}

		/// <summary>
		/// 相似度 = 100 ×（1 − 编辑距离 / 较长一方的长度），向下取整，只有完全相同才是 100
		/// </summary>
		static int GetSimilarity(string[] a, string[] b)
		{
			int max = Math.Max(a.Length,b.Length);
			if(max==0)return 100;
			int[] prev = new int[b.Length+1];
			int[] cur = new int[b.Length+1];
			for(int j=0;j<=b.Length;j++)prev[j] = j;
			for(int i=1;i<=a.Length;i++)
			{
				cur[0] = i;
				for(int j=1;j<=b.Length;j++)
				{
					int cost = a[i-1]==b[j-1] ? 0 : 1;
					cur[j] = Math.Min(Math.Min(prev[j]+1,cur[j-1]+1),prev[j-1]+cost);
				}
				int[] t = prev;
				prev = cur;
				cur = t;
			}
			return (int)(100L*(max-prev[b.Length])/max);
		}

		static int IndexOfUnits(string[] units, string[] part)
		{
			for(int i=0;i+part.Length<=units.Length;i++)
			{
				int j = 0;
				while(j<part.Length && units[i+j]==part[j])j++;
				if(j==part.Length)return i;
			}
			return -1;
		}
		#endregion
	}
}
