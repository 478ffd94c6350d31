/*
 * Manages a group of ColEngine instances, one per "mem" data file in a folder, and routes sentence
 * lookups and edits to them. Loading first clears any engines already held. It then scans the
 * folder and builds each engine through the overridable NewEngine factory, keeping only those that
 * report IsInited. Engines are stored in a SortedList keyed by their lower-cased name, so name
 * lookups ignore case and index-based access follows key order. Match and include queries are sent
 * to every engine named in a ";"-separated list, and the merged results are de-duplicated; match
 * results are also sorted by Similarity and cut to the requested count. Single-sentence edits go
 * to the default engine, or to the first enabled engine when no engine has the default name.
 */
using System;
using System.IO;
using System.Collections;
using model;

namespace ColEngine
{
	public class ColEngines
	{
		/// <summary>
		/// Becomes true only when LoadEngines accepts a folder that exists; UnLoadEngines does not
		/// reset it.
		/// </summary>
		bool _isInited = false;
		string _path = "";
		/// <summary>
		/// Key is engine.Name lower-cased and value is the ColEngine. Because SortedList orders by
		/// key, "first", "by index" and the name lists all follow alphabetical key order, not the
		/// order the files were found.
		/// </summary>
		SortedList Engines = new SortedList();
		/// <summary>
		/// LoadEngines overwrites this with the first enabled engine's name, and UnLoadEngines sets
		/// it to "", so this initial value lasts only until one of them runs.
		/// </summary>
		string _defaultEngineName = "Default.mem";

		public bool IsInited{get{return _isInited;}}
		public string Path{get{return _path;}}

		public string DefaultEngineName
		{
			get{return _defaultEngineName;}
			set{_defaultEngineName=value;}
		}

		/// <summary>
		/// Extensions are stored without the dot; LoadEngines builds the search pattern as "*."
		/// plus DataFileExtName.
		/// </summary>
		string DataFileExtName = "mem";
		string IndexFileExtName = "mex";

		#region init
		/// <summary>
		/// Requests both the index and the info when the engines are loaded.
		/// </summary>
		public void Init(ArrayList languageInfos,string path)
		{
			this.Init(languageInfos,path,true);
		}
		/// <summary>
		/// Unloading happens before the path checks, so a null, empty or missing folder leaves the
		/// collection empty, and _path keeps its old value.
		/// </summary>
		public void Init(ArrayList languageInfos,string path,bool loadIndex)
		{
			this.UnLoadEngines();
			if(path==null)return;
			if(path.Length<1)return;
			// A single trailing separator is dropped so that names joined with "/" later do not
			// get a doubled separator.
			if(path.EndsWith("\\") || path.EndsWith("/"))path = path.Substring(0,path.Length-1);
			if(!Directory.Exists(path))return;
			_path = path;

			this.LoadEngines(languageInfos,path,loadIndex,true);
		}
		
		/// <summary>
		/// Same as the three-argument form, but lets the caller choose whether engine info is
		/// loaded.
		/// </summary>
		public void Init(ArrayList languageInfos,string path,bool loadIndex,bool loadInfo)
		{
			this.UnLoadEngines();
			if(path==null)return;
			if(path.Length<1)return;
			if(path.EndsWith("\\") || path.EndsWith("/"))path = path.Substring(0,path.Length-1);
			if(!Directory.Exists(path))return;
			_path = path;

			this.LoadEngines(languageInfos,path,loadIndex,loadInfo);
		}

		public void Destroy()
		{
			this.UnLoadEngines();
		}
		#endregion


		#region load
		/// <summary>
		/// Each shorter LoadEngines overload fills the missing flags with true.
		/// </summary>
		public void LoadEngines(ArrayList languageInfos,string path)
		{
			this.LoadEngines(languageInfos,path,true);
		}
		public void LoadEngines(ArrayList languageInfos,string path,bool loadIndex)
		{
			this.LoadEngines(languageInfos,path,loadIndex,true);
		}
		/// <summary>
		/// Example: "C:\tm\" is trimmed to "C:\tm", and a found file "C:\tm\a.mem" is opened as
		/// "C:\tm/a.mem" with the engine keyed under its lower-cased Name.
		/// </summary>
		public void LoadEngines(ArrayList languageInfos,string path,bool loadIndex,bool loadInfo)
		{
			this.UnLoadEngines();
			if(path==null)return;
			if(path.Length<1)return;
			if(path.EndsWith("\\") || path.EndsWith("/"))path = path.Substring(0,path.Length-1);
			if(!Directory.Exists(path))return;
			_path = path;
			this._isInited = true;

			string searchStr = "*."+this.DataFileExtName;
			string[] engineNames = Directory.GetFiles(path, searchStr);
			// An empty folder still counts as inited; it only leaves no engines and
			// DefaultEngineName as "".
			if(engineNames.Length==0)return;

			for(int i=0;i<engineNames.Length;i++)
			{
				string fullName = engineNames[i];
				// Only the file name and extension are kept, for example "C:\tm\a.mem" becomes
				// "a.mem".
				fullName = this.GetFileNameFromWholeName(fullName);
				// Files are reopened through Path rather than the searched name so every engine
				// gets the folder without a trailing separator. Only engines that report IsInited
				// are kept.
				ColEngine engine = this.NewEngine(languageInfos,(Path+"/"+fullName),loadIndex,loadInfo);
				// AddEngine also refuses an engine whose name matches one already held, ignoring
				// case, so the first such file in search order wins.
				if(engine.IsInited)this.AddEngine(engine);
			}

			// The default becomes the first enabled engine in key order, or "" when none is
			// enabled.
			if(this.Engines.Count > 0)
			{
				ColEngine engine1 = this.GetFirstEnableEngine();
				if(engine1 != null)
				{
					this.DefaultEngineName = engine1.Name;
				}
				else
				{
					this.DefaultEngineName = "";
				}
			}
		}

		/// <summary>
		/// 由库文件生成引擎；记忆库等在此生成自己的引擎
		/// </summary>
		protected virtual ColEngine NewEngine(ArrayList languageInfos,string wholeName,bool loadIndex,bool loadInfo)
		{
			// The engine's IsInited decides whether LoadEngines keeps the object this returns.
			return new ColEngine(languageInfos,wholeName,loadIndex,loadInfo);
		}

		public void UnLoadEngines()
		{
            // Each Destroy is wrapped on its own, so an exception from one engine neither stops
            // the rest from being destroyed nor prevents the list from being cleared.
            for (int i = 0; i < this.Engines.Count; i++)
            {
                try
                {
                    ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
                    if (engine != null) engine.Destroy();
                }
                catch
                {

                }
            }
			this.Engines.Clear();
			this.Engines.TrimToSize();
			this.DefaultEngineName = "";
		}
		#endregion

		#region sents

		/// <summary>
		/// The value "-1" tells the query methods to use every engine whose language pair fits the
		/// request, whether enabled or not.
		/// </summary>
		string _selectedEngineNames = "-1";
		public string SelectedEngineNames
		{
			get{return _selectedEngineNames;}
			set{_selectedEngineNames=value;}
		}

        /// <summary>
        /// 得到匹配句子列表
        /// </summary>
        /// <param name="source">原文</param>
        /// <param name="sourceLanguage">原文语言编号</param>
        /// <param name="targetlanguage">目标文语言编号</param>
        /// <param name="similarity"> 符合度</param>
        /// <param name="top">前面几位</param>
        /// <returns></returns>
        public model.Sent[] GetMatchSents(string source, int sourceLanguage, int targetlanguage, int similarity, int top)
        {
            return GetMatchSents(source, sourceLanguage, targetlanguage, similarity, top, this.SelectedEngineNames);
        }

        /// <summary>
        /// Entries are looked up exactly as split, only lower-cased, so each must equal an engine
        /// name apart from letter case; unknown entries are skipped silently.
        /// </summary>
        public model.Sent[] GetMatchSents(string source, int sourceLanguage, int targetlanguage, int similarity, int top, string engineNames)
        {
            model.Sent[] sents = new model.Sent[0];
            ArrayList allSents = new ArrayList();
            if (this.Engines.Count < 1) return sents;
            if (engineNames == null) return sents;
            engineNames = engineNames.Trim();
            // If "-1" matches no engine, GetEngineNames returns "", which splits into one empty
            // entry that finds nothing, so the result is an empty array.
            if (engineNames == "-1") engineNames = GetEngineNames(sourceLanguage, targetlanguage);
            string[] enginesTmp = engineNames.Split(';');
            if (enginesTmp.Length < 1) return sents;
            ColEngine engine = null;
            for (int i = 0; i < enginesTmp.Length; i++)
            {
                engine = this.GetEngineByName(enginesTmp[i]);
                if (engine != null)
                {
                    // Each engine's results are appended in the listed order; the same top limit
                    // is applied again below to the merged list.
                    sents = engine.GetMatchSents(source, sourceLanguage, targetlanguage, similarity, top);
                    allSents.AddRange(sents);
                }
            }
            sents = new model.Sent[allSents.Count];
            for (int i = 0; i < allSents.Count; i++)
            {
                sents[i] = (model.Sent)allSents[i];
            }
            // De-duplication runs before sorting and keeps the first occurrence, so when two
            // engines hold the same pair, the copy from the earlier-listed engine survives even if
            // a later copy has a higher Similarity.
            this.RemoveRepeatSents(ref sents);
            sents = this.SortSents(sents);
            // Example: five merged sentences with top 3 yield the three with the highest
            // Similarity.
            sents = this.GetTopSents(sents, top);
            return sents;
        }


        public model.Sent[] GetIncludeSents(string source, int sourceLanguage, int targetlanguage, int top)
        {
            return GetIncludeSents(source, sourceLanguage, targetlanguage, top, this.SelectedEngineNames);
        }

        /// <summary>
        /// Unlike matching, the merged include results are neither sorted nor cut to top here; top
        /// only reaches each engine's own call.
        /// </summary>
        public model.Sent[] GetIncludeSents(string source, int sourceLanguage, int targetlanguage, int top, string engineNames)
        {
            model.Sent[] sents = new model.Sent[0];
            ArrayList allSents = new ArrayList();
            if (this.Engines.Count < 1) return sents;
            if (engineNames == null) return sents;
            engineNames = engineNames.Trim();
            if (engineNames == "-1") engineNames = GetEngineNames(sourceLanguage, targetlanguage);
            string[] enginesTmp = engineNames.Split(';');
            if (enginesTmp.Length < 1) return sents;
            ColEngine engine = null;
            for (int i = 0; i < enginesTmp.Length; i++)
            {
                engine = this.GetEngineByName(enginesTmp[i]);
                if (engine != null)
                {
                    sents = engine.GetIncludeSents(source, sourceLanguage, targetlanguage, top);
                    allSents.AddRange(sents);
                }
            }
            sents = new model.Sent[allSents.Count];
            for (int i = 0; i < allSents.Count; i++)
            {
                sents[i] = (model.Sent)allSents[i];
            }
            this.RemoveRepeatSents(ref sents);
            return sents;
        }

		/// <summary>
		/// Returns -1 when there are no engines or no engine can be chosen; otherwise it returns
		/// the chosen engine's AddSent result.
		/// </summary>
		public int AddSent(model.Sent sent)
		{
			if(this.Engines.Count<1)return -1;
			// A default engine that exists is used even if it is disabled; the fallback applies
			// only when no engine has that name.
			ColEngine engine = GetEngineByName(DefaultEngineName);
			if(engine==null)engine = GetFirstEnableEngine();
			if(engine==null)return -1;
			return this.AddSentToEngine(sent,engine.Name);
		}
		
		public bool ModifySent(model.Sent sent)
		{
			if(this.Engines.Count<1)return false;
			ColEngine engine = GetEngineByName(DefaultEngineName);
			if(engine==null)engine = GetFirstEnableEngine();
			if(engine==null)return false;
			return this.ModifySentFromEngine(sent,engine.Name);
		}

		public bool DeleteSent(model.Sent sent)
		{
			if(this.Engines.Count<1)return false;
			ColEngine engine = GetEngineByName(DefaultEngineName);
			if(engine==null)engine = GetFirstEnableEngine();
			if(engine==null)return false;
			return this.DeleteSentFromEngine(sent,engine.Name);
		}

		/// <summary>
		/// Returns -1 for an unknown engine name; otherwise it passes on the engine's own result.
		/// </summary>
		public int AddSentToEngine(model.Sent sent,string engineName)
		{
			ColEngine engine = GetEngineByName(engineName);
			if(engine==null)return -1;
			return engine.AddSent(sent);
		}
		
		public bool ModifySentFromEngine(model.Sent sent,string engineName)
		{
			ColEngine engine = GetEngineByName(engineName);
			if(engine==null)return false;
			return engine.ModifySent(sent);
		}

		public bool DeleteSentFromEngine(model.Sent sent,string engineName)
		{
			ColEngine engine = GetEngineByName(engineName);
			if(engine==null)return false;
			return engine.DeleteSent(sent);
		}

        /// <summary>
        /// Two sentences count as the same when Source and Meaning are equal after Trim, with case
        /// mattering; both fields must be non-null. Example: [A/x, B/y, " A"/"x "] becomes [A/x,
        /// B/y]. Each new sentence is compared with every one already kept.
        /// </summary>
        private void RemoveRepeatSents(ref model.Sent[] sents)
		{
			if(sents.Length<=1)return;
			ArrayList al = new ArrayList();
			model.Sent curSent = new Sent();
			model.Sent otherSent = new Sent();
			al.Add(sents[0]);
			for(int i=1;i<sents.Length;i++)
			{
				curSent = sents[i];
				bool isRepeat = false;
				for(int j=0;j<al.Count;j++)
				{
					otherSent = (model.Sent)al[j]; 
					isRepeat = curSent.Source.Trim()==otherSent.Source.Trim()&&curSent.Meaning.Trim()==otherSent.Meaning.Trim();
					if(isRepeat)break;
				}
				if(!isRepeat)
				{
					al.Add(sents[i]);
				}
			}
			model.Sent[] sentsReturn = new model.Sent[al.Count];
			for(int i=0;i<al.Count;i++)
			{
				sentsReturn[i] = (model.Sent)al[i];
			}
			sents = sentsReturn;
		}

		/// <summary>
		/// A bubble sort in place, highest Similarity first. Swaps happen only on strictly greater
		/// values, so equal scores keep their relative order. Example: Similarity values 70, 90, 80
		/// become 90, 80, 70. The returned array is the same one that was passed in.
		/// </summary>
		private model.Sent[] SortSents(model.Sent[] sents)
		{
			model.Sent[] retSents = sents;
			model.Sent sent = new model.Sent();
			if(sents.Length > 1)
			{
				for(int i=0;i<(sents.Length-1);i++)
				{
					for(int j=0;j<(sents.Length-1-i);j++)
					{
						if(sents[j+1].Similarity > sents[j].Similarity)
						{
							sent = sents[j+1];
							sents[j+1] = sents[j];
							sents[j] = sent;
						}	
					}
				}
			}
			
			return retSents;
		}
	
		/// <summary>
		/// Only adjacent pairs where both have Similarity 100 are compared, and a pair is swapped
		/// when the later Id is smaller. Any exception from the Id comparison is swallowed and
		/// leaves that pair unchanged.
		/// </summary>
		private model.Sent[] SortSents100(model.Sent[] sents)
		{
			model.Sent[] retSents = sents;
			model.Sent sent = new model.Sent();
			if(sents.Length > 1)
			{
				for(int i=0;i<(sents.Length-1);i++)
				{
					for(int j=0;j<(sents.Length-1-i);j++)
					{
						if(sents[j+1].Similarity==sents[j].Similarity && sents[j].Similarity== 100)
						{
                            try
                            {
                                if (sents[j + 1].Id < sents[j].Id)
                                {
                                    sent = sents[j + 1];
                                    sents[j + 1] = sents[j];
                                    sents[j] = sent;
                                }	
                            }
                            catch
                            {

                            }
						}
					}
				}
			}
			
			return retSents;
		}

		/// <summary>
		/// When there are more sentences than top, a new array of the first top entries is
		/// returned; otherwise the input array itself is returned unchanged.
		/// </summary>
		private model.Sent[] GetTopSents(model.Sent[] sents,int top)
		{
			model.Sent[] retSents;
			if(sents.Length > top)
			{
				retSents = new model.Sent[top];
				for(int i=0;i<top;i++)
				{
					retSents[i] = sents[i];
				}
			}
			else
			{
				retSents = sents;
			}
			return retSents;
		}
		#endregion

		#region string
		/// <summary>
		/// Returns "" for null. A name with no separator, or with one only at position 0, is
		/// returned as given.
		/// </summary>
		private string GetFileNameFromWholeName(string name)
		{
			string retStr = name;
			if(name==null)return "";
			int fileNameStartPos = name.LastIndexOfAny(new char[]{'\\','/'});
			// A position of 0 (a name starting with a separator) is returned unchanged, the same
			// as no separator.
			if(fileNameStartPos <=0)return name;
			retStr = name.Substring(fileNameStartPos + 1);
			return retStr;
		}

        /// <summary>
        /// Both sides are trimmed before the case-sensitive comparison; the result is false for a
        /// null string, a null array or an empty array.
        /// </summary>
        public bool IsStringInArray(string str, string[] arr)
        {
            bool isInArray = false;
            if (str == null || arr == null) return false;
            if (arr.Length < 1) return false;
            for (int i = 0; i < arr.Length; i++)
            {
                if (str.Trim() == arr[i].Trim())
                {
                    isInArray = true;
                    break;
                }
            }
            return isInArray;
        }
		#endregion
		
		#region engine

		/// <summary>
		/// The array follows key order and has one slot per stored engine.
		/// </summary>
		public ColEngine[] GetAllEngines()
		{
			ColEngine[] engines = new ColEngine[this.Engines.Count];
			if(this.Engines.Count<1)return engines;
			for(int i=0;i<this.Engines.Count;i++)
			{
				ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
				engines[i] = engine;
			}
			return engines;
		}

		/// <summary>
		/// Uses the engine named by DefaultEngineName, or the first enabled engine in key order, or
		/// null.
		/// </summary>
		public ColEngine GetDefaultEngine()
		{
			if(this.Engines.Count<1)return null;
			ColEngine engine = this.GetEngineByName(DefaultEngineName);
			if(engine!=null)return engine;
			engine = this.GetFirstEnableEngine();
			return engine;
		}

		/// <summary>
		/// A missing key yields null from the SortedList indexer, and a null name throws inside the
		/// try, which also ends in null.
		/// </summary>
		public ColEngine GetEngineByName(string engineName)
		{
			ColEngine retEngine= null;
			if(this.Engines.Count < 1)return null;
			try
			{
				retEngine = (ColEngine)Engines[engineName.ToLower()];
			}
			catch
			{}
			return retEngine;
		}

		/// <summary>
		/// Returns null for any index outside 0 to Count-1.
		/// </summary>
		public ColEngine GetEngineByIndex(int index)
		{
			ColEngine retEngine = null;
			if(this.Engines.Count < 1)return null;
			if(index<0 || index>=Engines.Count)return null;
			retEngine = (ColEngine)Engines.GetByIndex(index);
			return retEngine;
		}

		/// <summary>
		/// Returns false for null or for a name already present ignoring case; otherwise the engine
		/// is stored under its lower-cased name.
		/// </summary>
		public bool AddEngine(ColEngine engine)
		{
			if(engine==null)return false;
			if(this.GetEngineByName(engine.Name)!=null)return false;
			Engines.Add(engine.Name.ToLower(),engine);
			return true;
		}

		/// <summary>
		/// Uses the same rules as AddEngine, except that a failing Add returns false instead of
		/// throwing; where the engine lands is set by SortedList key order.
		/// </summary>
		public bool InsertEngine(int index,ColEngine engine)
		{
			if(engine==null)return false;
			if(this.GetEngineByName(engine.Name)!=null)return false;
			bool isOK = false;
			try
			{
				Engines.Add(engine.Name.ToLower(),engine);
				isOK = true;
			}
			catch
			{}
			return isOK;
		}

		/// <summary>
		/// Destroy runs before removal, so if Destroy throws, the swallowed exception leaves the
		/// engine in the collection.
		/// </summary>
		public void RemoveEngine(ColEngine engine)
		{
			if(engine==null)return;
			try
			{
				engine.Destroy();
				Engines.Remove(engine.Name.ToLower());
			}
			catch
			{}
		}

		/// <summary>
		/// Null, empty or unknown names end as a no-op, because RemoveEngine ignores null.
		/// </summary>
		public void RemoveEngineByName(string name)
		{
			if(name==null)return;
			if(name.Length<1)return;
			ColEngine engine = this.GetEngineByName(name);
			RemoveEngine(engine);
		}

		public void RemoveEngineByIndex(int index)
		{
			ColEngine engine = this.GetEngineByIndex(index);
			RemoveEngine(engine);
		}

		/// <summary>
		/// An unknown name gives index -1 and nothing happens.
		/// </summary>
		public void MoveUpEngineByName(string name)
		{
			int index = GetEngineIndexByName(name);
			if(index == -1)return;
			this.MoveUpEngineByIndex(index);
		}

		public void MoveUpEngineByIndex(int index)
		{

		}

		public void MoveDownEngineByName(string name)
		{

		}

		public void MoveDownEngineByIndex(int index)
		{

		}

		/// <summary>
		/// Returns the zero-based position in key order, or -1 when the name is null, empty or
		/// absent.
		/// </summary>
		public int GetEngineIndexByName(string name)
		{
			if(name==null)return -1;
			if(name.Length<1)return -1;
			int index = Engines.IndexOfKey(name.ToLower());
			return index;
		}

		/// <summary>
		/// Compares the full path the engine was built from, trimmed and ignoring case, checking
		/// the engines one by one in key order.
		/// </summary>
		public ColEngine GetEngineByWholeName(string engineName)
		{
			ColEngine retEngine= null;
			if(this.Engines.Count < 1)return null;
			for(int i=0;i<this.Engines.Count;i++)
			{
				ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
				if(engine.WholeName.Trim().ToLower()==engineName.Trim().ToLower())
				{
					retEngine = engine;
					break;
				}
			}
			return retEngine;
		}

		/// <summary>
		/// Unknown names are ignored.
		/// </summary>
		public void SetEngineIsEnableByName(string engineName, bool isEnable)
		{
			ColEngine engine = this.GetEngineByName(engineName);
			if(engine==null)return;
			else engine.IsEnable = isEnable;
		}

		/// <summary>
		/// Returns null when no engine is enabled.
		/// </summary>
		public ColEngine GetFirstEnableEngine()
		{
			ColEngine retEngine = null;
			if(this.Engines.Count < 1)return null;
			for(int i=0;i<this.Engines.Count;i++)
			{
				ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
				if(engine.IsEnable)
				{
					retEngine = engine;
					break;
				}
			}
			return retEngine;
		}

		public int GetEnginesCount()
		{
			return this.Engines.Count;
		}

		public string[] GetAllEngineNames()
		{
			string[] names = new string[this.Engines.Count];
			for(int i=0;i<this.Engines.Count;i++)
			{
				ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
				names[i] = engine.Name;
			}
			return names;
		}

		/// <summary>
		/// Example: engines "a.mem" and "b.mem" give "a.mem;b.mem", and no engines give "". The
		/// leading ";" from the first append is cut off afterwards.
		/// </summary>
		public string GetEngineNames()
		{
			string names = "";
			ColEngine engine = null;
			for(int i=0;i<this.Engines.Count;i++)
			{
				engine = (ColEngine)this.Engines.GetByIndex(i);
				if(engine!=null)
				{
					names = names + ";" + engine.Name;
				}
			}
			if(names.Length>0)names = names.Substring(1);
			return names;
		}

		public string GetEnableEngineNames()
		{
			string names = "";
			ColEngine engine = null;
			for(int i=0;i<this.Engines.Count;i++)
			{
				engine = (ColEngine)this.Engines.GetByIndex(i);
				if(engine!=null && engine.IsEnable)
				{
					names = names + ";" + engine.Name;
				}
			}
			if(names.Length>0)names = names.Substring(1);
			return names;
		}

		/// <summary>
		/// An engine with both language numbers below 1 counts as language-neutral and is always
		/// listed; any other engine must match both numbers exactly. Example: a 0/0 engine is
		/// listed for any pair, while a 1/2 engine is listed for (1,2) but not (2,1). Enabled state
		/// is ignored here.
		/// </summary>
		public string GetEngineNames(int sourceLan, int targetLan)
		{
			string names = "";
            ColEngine engine = null;
            for (int i = 0; i < this.Engines.Count; i++)
            {
                engine = (ColEngine)this.Engines.GetByIndex(i);
                bool canbeAdd = false;
                if (engine.SourceLanguage < 1 && engine.TargetLanguage < 1)
                {
                    canbeAdd = true;
                }
                else if (engine.SourceLanguage == sourceLan && engine.TargetLanguage == targetLan)
                {
                    canbeAdd = true;
                }
                if (canbeAdd)
                {
                    names = names + ";" + engine.Name;
                }
            }
            if (names.Length > 0) names = names.Substring(1);
			return names;
		}

		/// <summary>
		/// Same selection as GetEngineNames(sourceLan, targetLan), keeping only enabled engines.
		/// </summary>
		public string GetEnableEngineNames(int sourceLan, int targetLan)
		{
			string names = "";
			ColEngine engine = null;
			for(int i=0;i<this.Engines.Count;i++)
			{
				engine = (ColEngine)this.Engines.GetByIndex(i);
                bool canbeAdd = false;
                if (engine.SourceLanguage < 1 && engine.TargetLanguage < 1)
                {
                    canbeAdd = true;
                }
                else if(engine.SourceLanguage == sourceLan && engine.TargetLanguage == targetLan)
                {
                    canbeAdd = true;
                }
                if (canbeAdd && engine.IsEnable)
                {
                    names = names + ";" + engine.Name;
                }
			}
			if(names.Length>0)names = names.Substring(1);
			return names;
		}

		/// <summary>
		/// Returns "" when no engine is enabled.
		/// </summary>
		public string GetFirstEnableEngineName()
		{
			string retStr = "";
			for(int i=0;i<this.Engines.Count;i++)
			{
				ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
				if(engine.IsEnable)
				{
					retStr = engine.Name;
					break;
				}
			}
			return retStr;
		}

		/// <summary>
		/// Applies the same language rule as GetEngineNames(sourceLan, targetLan) and returns the
		/// first enabled engine that passes, or "".
		/// </summary>
		public string GetFirstEnableEngineName(int sourceLan, int targetLan)
		{
			string retStr = "";
			for(int i=0;i<this.Engines.Count;i++)
			{
				ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
                bool canbeAdd = false;
                if (engine.SourceLanguage < 1 && engine.TargetLanguage < 1)
                {
                    canbeAdd = true;
                }
                else if(engine.SourceLanguage == sourceLan && engine.TargetLanguage == targetLan)
                {
                    canbeAdd = true;
                }
                if (canbeAdd && engine.IsEnable)
                {
                    retStr = engine.Name;
                    break;
                }
			}
			return retStr;
		}

		/// <summary>
		/// Engines that are not IsInited, which can arrive through AddEngine, keep their current
		/// state.
		/// </summary>
		public void EnableAllEngines()
		{
			for(int i=0;i<this.Engines.Count;i++)
			{
				ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
				if(engine.IsInited) engine.IsEnable = true;
			}
		}

		/// <summary>
		/// Names are trimmed and compared with case mattering, unlike the case-insensitive name
		/// lookups. Example: "a.mem; b.mem" enables those two inited engines and disables every
		/// other inited one. A blank string disables all of them, and null changes nothing.
		/// </summary>
		public void SetEnableEnginesByNames(string names)
		{
			if(names==null)return;
			if(names.Trim().Length<1)
			{
				this.DisableAllEngines();
				return;
			}
			string[] arr = names.Split(';');
			if(arr.Length<1)return;
			for(int i=0;i<this.Engines.Count;i++)
			{
				ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
				if(engine.IsInited)
				{
					if(this.IsStringInArray(engine.Name,arr))
					{
						engine.IsEnable = true;
					}
					else
					{
						engine.IsEnable = false;
					}
				}
			}
			
		}

		/// <summary>
		/// Only inited engines are switched off; the default engine name is left untouched.
		/// </summary>
		public void DisableAllEngines()
		{
			for(int i=0;i<this.Engines.Count;i++)
			{
				ColEngine engine = (ColEngine)this.Engines.GetByIndex(i);
				if(engine.IsInited) engine.IsEnable = false;
			}
		}
		#endregion

	}
}
