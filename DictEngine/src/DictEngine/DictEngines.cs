using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using model;

namespace DictEngine
{
	/// <summary>
	/// 一个文件夹里的词典（按名称不分大小写存取）；术语库和系统词典的容器建在它上面。
	/// 引擎名为带扩展名的文件名，名称列表以 ';' 分隔，"-1" 表示该语言对可用的全部库。
	/// </summary>
	public class DictEngines
	{
		SortedList Engines = new SortedList();
		string _path = "";
		string _selectedEngineNames = "-1";
		string _defaultEngineName = "";

		/// <summary>
		/// 加载的文件夹，末尾不带分隔符
		/// </summary>
		public string Path{get{return _path;}}

		public string SelectedEngineNames
		{
			get{return _selectedEngineNames;}
			set{_selectedEngineNames=value;}
		}

		/// <summary>
		/// 主库：AddWord 写入它
		/// </summary>
		public string DefaultEngineName
		{
			get{return _defaultEngineName;}
			set{_defaultEngineName=value;}
		}

		/// <summary>
		/// 库文件的扩展名
		/// </summary>
		protected virtual string DataFileExtName{get{return "did";}}

		protected virtual DictEngine NewEngine(string wholeName)
		{
			return new DictEngine(wholeName,true);
		}

		#region engine
		/// <summary>
		/// 加载文件夹里的全部库文件；文件夹不存在时没有库
		/// </summary>
		public void Init(string path)
		{
			this.Destroy();
			if(path==null || !Directory.Exists(path))return;
			_path = path.TrimEnd('/','\\');
			foreach(string file in Directory.GetFiles(_path,"*."+DataFileExtName))
			{
				DictEngine engine = this.NewEngine(file);
				if(engine.IsInited)this.AddEngine(engine);
			}
		}

		public void Destroy()
		{
			foreach(DictEngine engine in Engines.Values)engine.Destroy();
			Engines.Clear();
		}

		public DictEngine GetEngineByName(string name)
		{
			if(name==null)return null;
			return (DictEngine)Engines[name.Trim().ToLower()];
		}

		public int GetEnginesCount()
		{
			return Engines.Count;
		}

		public bool AddEngine(DictEngine engine)
		{
			if(engine==null || this.GetEngineByName(engine.Name)!=null)return false;
			Engines.Add(engine.Name.ToLower(),engine);
			return true;
		}

		public void RemoveEngineByName(string name)
		{
			DictEngine engine = this.GetEngineByName(name);
			if(engine==null)return;
			engine.Destroy();
			Engines.Remove(engine.Name.ToLower());
		}

		public void EnableAllEngines()
		{
			foreach(DictEngine engine in Engines.Values)
			{
				if(engine.IsInited)engine.IsEnable = true;
			}
		}

		public string[] GetAllEngineNames()
		{
			List<string> names = new List<string>();
			foreach(DictEngine engine in Engines.Values)names.Add(engine.Name);
			return names.ToArray();
		}

		/// <summary>
		/// 该语言对可用的库名（库的语言对相同或没有语言对），以 ';' 分隔
		/// </summary>
		public string GetEngineNames(int sourceLan, int targetLan)
		{
			List<string> names = new List<string>();
			foreach(DictEngine engine in Engines.Values)
			{
				if((engine.SourceLanguage<1 && engine.TargetLanguage<1) || (engine.SourceLanguage==sourceLan && engine.TargetLanguage==targetLan))names.Add(engine.Name);
			}
			return string.Join(";",names.ToArray());
		}

		/// <summary>
		/// 名称列表里的库，"-1" 为该语言对可用的全部库
		/// </summary>
		List<DictEngine> GetEngines(string engineNames, int sourceLan, int targetLan)
		{
			List<DictEngine> engines = new List<DictEngine>();
			if(engineNames==null)return engines;
			engineNames = engineNames.Trim();
			if(engineNames=="-1")engineNames = this.GetEngineNames(sourceLan,targetLan);
			foreach(string name in engineNames.Split(';'))
			{
				DictEngine engine = this.GetEngineByName(name);
				if(engine!=null && !engines.Contains(engine))engines.Add(engine);
			}
			return engines;
		}
		#endregion

		#region words
		public model.Word[] SearchWord(string word, int sourceLan, int targetLan)
		{
			return this.SearchWord(word,sourceLan,targetLan,this.SelectedEngineNames);
		}

		public model.Word[] SearchWord(string word, int sourceLan, int targetLan, string engineNames)
		{
			List<Word> words = new List<Word>();
			foreach(DictEngine engine in this.GetEngines(engineNames,sourceLan,targetLan))
			{
				words.AddRange(engine.SearchWord(word,sourceLan,targetLan));
			}
			return words.ToArray();
		}

		/// <summary>
		/// 选中的库里以 prefix 开头的词条名，不重复
		/// </summary>
		public string[] GetWordIndexNames(string prefix, int sourceLan, int targetLan, bool isAll)
		{
			List<string> names = new List<string>();
			foreach(DictEngine engine in this.GetEngines(this.SelectedEngineNames,sourceLan,targetLan))
			{
				foreach(string name in engine.GetWordIndexNames(prefix,sourceLan,targetLan,isAll))
				{
					if(!names.Contains(name))names.Add(name);
				}
			}
			return names.ToArray();
		}

		/// <summary>
		/// 写入主库；主库不存在时写入第一个可用的库。失败返回小于 0 的值
		/// </summary>
		public int AddWord(model.Word word)
		{
			DictEngine engine = this.GetEngineByName(this.DefaultEngineName);
			if(engine==null)
			{
				foreach(DictEngine e in Engines.Values)
				{
					if(e.IsEnable)
					{
						engine = e;
						break;
					}
				}
			}
			if(engine==null)return -1;
			return engine.AddWord(word);
		}

		public int AddWordToEngine(model.Word word, string engineName)
		{
			DictEngine engine = this.GetEngineByName(engineName);
			if(engine==null)return -1;
			return engine.AddWord(word);
		}

		public bool ModifyWordFromEngine(model.Word word, string engineName)
		{
			DictEngine engine = this.GetEngineByName(engineName);
			if(engine==null)return false;
			return engine.ModifyWord(word);
		}
		#endregion
	}
}
