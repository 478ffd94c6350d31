using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using model;

namespace DictEngine
{
	/// <summary>
	/// 一个词典文件（.did）；术语库和系统词典建在它上面。
	/// 返回的词条 VarString 为库文件全名，Types 为 wordTypes。
	/// </summary>
	public class DictEngine : ColEngine.DbEngine
	{
		static readonly string[] Columns = {"name","meaning","speech","domain","exstring","exid","exint","createdate","modifydate","modifyuser","sourcelanguage","targetlanguage","remark","userid","state"};

		/// <summary>
		/// 词条类型：0 系统词典，1 用户词典，2 术语
		/// </summary>
		protected int wordTypes = 1;

		/// <param name="loadIndex">索引在库文件里，按需读取，不再区别对待</param>
		public DictEngine(string wholeFileName, bool loadIndex) : base(wholeFileName,"name")
		{
		}

		/// <summary>
		/// 查词（不分大小写）：一个词返回同名的词条；含空白或句读的一段文字返回其中出现的全部词条
		/// </summary>
		public model.Word[] SearchWord(string word, int sourceLan, int targetLan)
		{
			if(word.Trim().IndexOfAny(TextChars)<0)return SelectWords(LanWhere+" and name=@p2 collate nocase",-1,sourceLan,targetLan,word);
			List<Word> words = new List<Word>();
			foreach(Word w in SelectWords(LanWhere+" and length(trim(name))>0 and instr(lower(@p2),lower(trim(name)))>0",-1,sourceLan,targetLan,word))
			{
				if(IsWholeWordIn(w.Name.Trim(),word))words.Add(w);
			}
			return words.ToArray();
		}

		static readonly char[] TextChars = " \t\r\n\u3000.,;:!?。，；：！？、".ToCharArray();

		/// <summary>
		/// name 在 text 中出现，且不是更长的单词的一部分（只对字母数字相接处判断，汉字等不分词的文字不判断）
		/// </summary>
		static bool IsWholeWordIn(string name, string text)
		{
			for(int i=text.IndexOf(name,StringComparison.OrdinalIgnoreCase);i>=0;i=text.IndexOf(name,i+1,StringComparison.OrdinalIgnoreCase))
			{
				int end = i+name.Length;
				bool left = i==0 || !IsSpacedChar(text[i-1]) || !IsSpacedChar(name[0]);
				bool right = end==text.Length || !IsSpacedChar(text[end]) || !IsSpacedChar(name[name.Length-1]);
				if(left && right)return true;
			}
			return false;
		}

		static bool IsSpacedChar(char c)
		{
			return c<'\u3000' && char.IsLetterOrDigit(c);
		}

		/// <summary>
		/// 以 prefix 开头的词条名，按名称排序；prefix 为空时只有 isAll 为 true 才列出全部
		/// </summary>
		public string[] GetWordIndexNames(string prefix, int sourceLan, int targetLan, bool isAll)
		{
			List<string> names = new List<string>();
			if(prefix.Length<1 && !isAll)return names.ToArray();
			Read("select distinct name from data where "+LanWhere+" and name like @p2 escape '\\' order by name",delegate(IDataRecord r){names.Add(r[0].ToString());},sourceLan,targetLan,LikeEscape(prefix)+"%");
			return names.ToArray();
		}

		/// <summary>
		/// 增加词条，返回编号，失败返回 -1
		/// </summary>
		public int AddWord(model.Word word)
		{
			return Insert(Columns,word);
		}

		/// <summary>
		/// 按编号修改词条
		/// </summary>
		public bool ModifyWord(model.Word word)
		{
			return Update(word.Id,Columns,word);
		}

		/// <summary>
		/// 按编号删除词条
		/// </summary>
		public bool DeleteWord(model.Word word)
		{
			return Delete(word.Id);
		}

		public model.Word[] GetWordsByCondition(string sqlWhere)
		{
			return SelectWords(sqlWhere,-1);
		}

		public model.Word[] GetTopWordsByCondition(string sqlWhere, int top)
		{
			return SelectWords(sqlWhere,top);
		}

		public int GetWordsCountByCondition(string sqlWhere)
		{
			return Convert.ToInt32(Scalar("select count(*) from data where "+sqlWhere));
		}

		model.Word[] SelectWords(string sqlWhere, int top, params object[] args)
		{
			Word[] words = SelectItems<Word>(Columns,sqlWhere,top,args);
			foreach(Word w in words)
			{
				w.Types = this.wordTypes;
				w.VarString = this.WholeName;
			}
			return words;
		}
	}
}
