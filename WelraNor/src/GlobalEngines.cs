/*
 * Holds the application's translation engines as shared static fields and manages their whole
 * lifecycle. LoadDataEngines closes every engine, reloads the system dictionaries and sentence
 * library from Global.SysDataPath, and opens the user dictionary, term, memory and collection
 * stores under Global.DataPath. InitDataEngines then works out which stores are selected for the
 * current source-target language pair. It reads names from appEngine settings, or in the networked
 * build from the server, checks them against the engines actually available, and writes corrected
 * choices back to the settings. SetSelectedDataEngines and SetSelectedNetDataEngines push the
 * resolved Global names into the local and network engines, so they only see correct values once
 * the Init methods have run.
 */
using System;
using System.Windows.Forms;

namespace WelraNor {
	public class GlobalEngines {
		public GlobalEngines() {}
		
		
		/// <summary>
		/// Shared by the whole program; the system engines are constructed when the class loads but
		/// hold no data until InitSysEngines calls Init on them.
		/// </summary>
		public static SysDictEngine.SysDictEngines sysDictEngines = new SysDictEngine.SysDictEngines();//系统词典
		public static SysSentEngine.SysSentEngines sysSentEngines = new SysSentEngine.SysSentEngines();//系统句库
		
		public static DictEngine.DictEngines dictEngines = new DictEngine.DictEngines();//用户词典
		public static TermEngine.TermEngines termEngines = new TermEngine.TermEngines();//用户术语
		public static MemEngine.MemEngines memEngines = new MemEngine.MemEngines();//用户记忆
		/// <summary>
		/// Stays null until InitMTEngine creates it; later calls reuse the same instance and only
		/// reapply its settings.
		/// </summary>
		public static MTEngine.MTEngine mtEngine = null;
		public static ColEngine.ColEngines colEngines = new ColEngine.ColEngines();//收集库
		/// <summary>
		/// The one collection store opened by LoadDataEngines; null until that succeeds, and left
		/// unchanged if its constructor throws.
		/// </summary>
		public static ColEngine.ColEngine colEngine = null;//收集库
		
		
		
		public static void InitMTEngine() {
			// Steps run in order: site address, Init, user fields, network test. An exception at
			// any step is swallowed and the remaining steps are skipped.
			try {
				if (mtEngine == null) {
					mtEngine = new MTEngine.MTEngine();
				}
				mtEngine.siteAddress = Global.cfgEngine.GetStrValue(Global.WholeConfigFileName, "MTSiteAddress", "");//翻译网站地址，为空时用引擎中的网站
				mtEngine.Init();
				mtEngine.user = "abc";
				mtEngine.checkstring = "123456";
				mtEngine.TestNet();
			}
			catch {}
		}
		
		//根据语言和项目，Load用户词典、术语、记忆
		public static void LoadDataEngines(string path) {
			// Closing everything first keeps a reload from opening engines on top of ones that are
			// still open. System engines are reloaded before the user stores.
			UnLoadDataEngines();//关闭词典
			InitSysEngines();

			string mDataPath = Global.DataPath;

			//翻译引擎
			dictEngines.Init(mDataPath + "/dict");
			termEngines.Init(mDataPath + "/term");
			// Unlike the dictionary and term engines, memory engines also need the language list,
			// and so does the collection store below.
			memEngines.Init(Global.LanguageInfoList, mDataPath + "/mem");
			try {
				// The collection file is always the fixed path collect/colsent.mem under the data
				// directory. If opening it throws, nothing is added to colEngines.
				colEngine = new ColEngine.ColEngine(Global.LanguageInfoList, Global.DataPath + "/collect/colsent.mem", false, true);
				colEngines.AddEngine(colEngine);
			} catch {}
		}

		//关闭用户词典、术语、记忆
		public static void UnLoadDataEngines() {
			// Every field is created at declaration, but the fields are public and can be
			// reassigned, so each is checked before Destroy.
			if (sysDictEngines != null) {
				sysDictEngines.Destroy();//关闭系统词典
			}
			if (sysSentEngines != null) {
				sysSentEngines.Destroy();//关闭系统句库
			}
			if (dictEngines != null) {
				dictEngines.Destroy();
			}
			if (termEngines != null) {
				termEngines.Destroy();
			}
			if (memEngines != null) {
				memEngines.Destroy();
			}
			if (colEngines != null) {
				colEngines.Destroy();
			}			
		}	

		//加载系统词典
		public static void InitSysEngines() {
			try {
				// Destroy before Init lets this method be called again to reload. Each engine has
				// its own try, so a failed dictionary load does not stop the sentence library from
				// loading.
				sysDictEngines.Destroy();//关闭系统词典
				sysDictEngines.Init(Global.SysDataPath + "/dict");//系统词典
			} catch {}
			
			try {
				sysSentEngines.Destroy();//关闭系统句库
				sysSentEngines.Init(Global.LanguageInfoList, Global.SysDataPath + "/sent");//系统句库
			} catch {}
		}
		
		
		/// <summary>
		/// Order matters: the local selections are resolved first, then InitNetOtherEngines sets up
		/// netDBEngine, which InitNetDictEngines and InitNetSentEngines query. Only after that are
		/// the results pushed into the engines.
		/// </summary>
		public static void InitDataEngines() {//加载词典及记忆
			InitDictEngines();
			InitTermEngines();
			InitMemEngines();

			//网络数据库
			//用于在程序启动时初始化数据
			InitNetOtherEngines();
			InitNetDictEngines();
			InitNetSentEngines();
			
			// In the networked build with project management, a project translation replaces the
			// user's network selections with the project database's lists and main names.
			if (Global.isAppNetVer && Global.IsEnableProjectManager) {
				if (Global.IsTransWithProject) {
					Global.NetSelectedDictEngineNames = Global.TransProDatabase.dicts;
					Global.NetSelectedTermEngineNames = Global.TransProDatabase.terms;
					Global.NetSelectedMemEngineNames = Global.TransProDatabase.mems;
					
					Global.NetMainDictEngineName = Global.TransProDatabase.mainDict;
					Global.NetMainTermEngineName = Global.TransProDatabase.mainTerm;
					Global.NetMainMemEngineName = Global.TransProDatabase.mainMem;
					
					Global.IsCanUseAllNetDict = Global.TransProDatabase.isUseAllDict;
					Global.IsCanUseAllNetTerm = Global.TransProDatabase.isUseAllTerm;
					Global.IsCanUseAllNetMem = Global.TransProDatabase.isUseAllMem;
					// When the project allows all databases of a kind, the list becomes the marker
					// "-1". CheckSelectedNetDataEngines accepts that marker even though it is
					// shorter than three characters.
					if (Global.IsCanUseAllNetDict) Global.NetSelectedDictEngineNames = "-1";
					if (Global.IsCanUseAllNetTerm) Global.NetSelectedTermEngineNames = "-1";
					if (Global.IsCanUseAllNetMem) Global.NetSelectedMemEngineNames = "-1";
					
				}
			}
			
			SetSelectedDataEngines();
			SetSelectedNetDataEngines();
		}

		//加载词典引擎
		//从AppEngine里得到设置的词典
		public static void InitDictEngines() {
			//本地数据库
			string pre = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";
			// Settings keys are built from the language pair. For example, if the languages print
			// as En and Zh, the keys are "En-Zh_Dict" and "En-Zh_MainDict". namelist is the
			// semicolon list of dictionaries available for that pair.
			string namelist = dictEngines.GetEngineNames(Global.SourceLan, Global.TargetLan).Trim();


			//得到子典
			string dictProName = pre + "Dict";
			string dictNameList = Global.appEngine.GetSettingValue(dictProName).Trim();

			//计算有效的子典，从"namelist"以外找dictNameList有没有对应的值
			string[] enabledArr = namelist.Split(new char[] {';'});
			string[] actList = dictNameList.Split(new char[]{';'});
			// With nothing stored, the selection falls back to Default.did, and nothing is written
			// back to settings.
			if (dictNameList.Length < 1) {
				Global.SelectedDictEngineNames = "Default.did";
			} else {
				//检查合法性
				bool issame = (namelist.ToLower() == dictNameList.ToLower());
				if (!issame) {
					string tn = "";
					string str = "";
					// Keeps stored entries that are among the available ones, in stored order. For
					// example, available "A.did;B.did" and stored "B.did;X.did" give ";B.did",
					// which becomes "B.did". If nothing survives, Default.did is used.
					for (int i = 0; i < actList.Length; i++) {
						tn = actList[i].Trim();//词典名
						if (IsStringInArray(tn, enabledArr)) {
							str = str + ";" + tn;
						}
					}
					if (str.Length > 0) {
						str = str.Substring(1);
					}
					else {
						str = "Default.did";
					}
					dictNameList = str;
				}

				Global.SelectedDictEngineNames = dictNameList;
				// Writing the cleaned list back means the next start reads only valid names.
				Global.appEngine.SetSettingValue(dictProName, Global.SelectedDictEngineNames);
			}

			string dictMainProName = pre + "MainDict";
			//得到主翻译词典
			string mainDictName = Global.appEngine.GetSettingValue(dictMainProName).Trim();
			Global.MainDictEngineName = mainDictName;
			//判断主翻译词典是否在选中的词典中
			bool isContain = true;
			// The main dictionary must be one of the selected ones. If it is empty or missing, the
			// first selected entry becomes main and is saved. For example, with selected
			// "B.did;C.did" and stored main "X.did", main becomes "B.did".
			actList = Global.SelectedDictEngineNames.Split(new char[]{';'});
			if (mainDictName.Length < 1) {
				isContain=false;
			} else {
				isContain = IsStringInArray(mainDictName,actList);
			}
			if (!(isContain)) {//如果不存在，则修改之
				if (actList.Length>0) {
					mainDictName = actList[0].Trim();
				} else {
					mainDictName = "Default.did";
				}
				Global.MainDictEngineName = mainDictName;
				Global.appEngine.SetSettingValue(dictMainProName, mainDictName);
			}
			//系统词典
			try {
				// The system-dictionary selection uses one key for every language pair. An empty
				// value turns into "-1" before it is handed to sysDictEngines.
				string sysDictProName = "Selected_SysDict";
				Global.SelectedSysDictEngineNames = Global.appEngine.GetSettingValue(sysDictProName).Trim();
				if (Global.SelectedSysDictEngineNames.Length < 1) Global.SelectedSysDictEngineNames = "-1";
				sysDictEngines.SelectedEngineNames = Global.SelectedSysDictEngineNames;//selected system dict
				
				if (Global.isAppNetVer) {
					//系统词典Web
					sysDictProName = "Selected_SysDictNet";
					// In the networked build the web system-dictionary selection is read the same
					// way and given to the current netDictEngine. The surrounding catch also
					// covers this step, so an error here leaves the local system selection already
					// applied.
					Global.NetSelectedSysDictEngineNames = Global.appEngine.GetSettingValue(sysDictProName).Trim();
					if (Global.NetSelectedSysDictEngineNames.Length < 1) Global.NetSelectedSysDictEngineNames = "-1";
					GlobalNetEngines.netDictEngine.SysDictDBNames = Global.NetSelectedSysDictEngineNames;//selected system dict
				}
				
			} catch {}
		}

		//加载术语引擎
		//从AppEngine里得到设置的术语
		public static void InitTermEngines() {
			//本地数据库
			string pre = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";
			// Same validation as InitDictEngines, but with "Term"/"MainTerm" keys and Default.tmd,
			// and without the system-dictionary step.
			string namelist = termEngines.GetEngineNames(Global.SourceLan, Global.TargetLan).Trim();
			
			
			//得到子典
			string termProName = pre + "Term";
			string termNameList = Global.appEngine.GetSettingValue(termProName).Trim();
			
			//计算有效的子典，从"namelist"以外找dictNameList有没有对应的值
			string[] enabledArr = namelist.Split(new char[] {';'});
			string[] actList = termNameList.Split(new char[]{';'});
			if (termNameList.Length < 1) {
				Global.SelectedTermEngineNames = "Default.tmd";
			} else {
				//检查合法性
				bool issame = (namelist.ToLower() == termNameList.ToLower());
				if (!issame) {
					string tn = "";
					string str = "";
					for (int i = 0; i < actList.Length; i++) {
						tn = actList[i].Trim();//词典名
						if (IsStringInArray(tn, enabledArr)) {
							str = str + ";" + tn;
						}
					}
					if (str.Length > 0) {
						str = str.Substring(1);
					}
					else {
						str = "Default.tmd";
					}
					termNameList = str;
				}

				Global.SelectedTermEngineNames = termNameList;
				Global.appEngine.SetSettingValue(termProName, Global.SelectedTermEngineNames);
			}
			
			string termMainProName = pre + "MainTerm";
			//得到主翻译词典
			string mainDictName = Global.appEngine.GetSettingValue(termMainProName).Trim();
			Global.MainTermEngineName = mainDictName;
			//判断主翻译词典是否在选中的词典中
			bool isContain = true;
			// The main term store is checked against the resolved selection. If it is absent, the
			// first selected entry replaces it and is saved.
			actList = Global.SelectedTermEngineNames.Split(new char[]{';'});
			if (mainDictName.Length < 1) {
				isContain=false;
			} else {
				isContain = IsStringInArray(mainDictName,actList);
			}
			if (!(isContain)) {//如果不存在，则修改之
				if (actList.Length>0) {
					mainDictName = actList[0].Trim();
				} else {
					Global.MainTermEngineName = "Default.tmd";
				}
				Global.MainTermEngineName = mainDictName;
				Global.appEngine.SetSettingValue(termMainProName, Global.MainTermEngineName);
			}
		}
		
		//加载记忆引擎
		//从AppEngine里得到设置的记忆
		public static void InitMemEngines() {
			//本地数据库
			string pre = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";
			// Same validation as InitDictEngines, but with "Mem"/"MainMem" keys and Default.mem.
			string namelist = memEngines.GetEngineNames(Global.SourceLan, Global.TargetLan).Trim();

			
			//得到子典
			string memProName = pre + "Mem";
			string memNameList = Global.appEngine.GetSettingValue(memProName).Trim();
			Global.SelectedMemEngineNames = memNameList;
			
			//计算有效的子典，从"namelist"以外找dictNameList有没有对应的值
			string[] enabledArr = namelist.Split(new char[] {';'});
			string[] actList = memNameList.Split(new char[]{';'});
			if (memNameList.Length < 1) {
				Global.SelectedMemEngineNames = "Default.mem";
			} else {
				//检查合法性
				bool issame = (namelist.ToLower() == memNameList.ToLower());
				if (!issame) {
					string tn = "";
					string str = "";
					for (int i = 0; i < actList.Length; i++) {
						tn = actList[i].Trim();//词典名
						if (IsStringInArray(tn, enabledArr)) {
							str = str + ";" + tn;
						}
					}
					if (str.Length > 0) {
						str = str.Substring(1);
					}
					else {
						str = "Default.mem";
					}
					memNameList = str;
				}

				Global.SelectedMemEngineNames = memNameList;
				Global.appEngine.SetSettingValue(memProName, Global.SelectedMemEngineNames);
			}
			
			string memMainProName = pre + "MainMem";
			//得到主翻译词典
			string mainDictName = Global.appEngine.GetSettingValue(memMainProName).Trim();
			Global.MainMemEngineName = mainDictName;

			//判断主翻译词典是否在选中的词典中
			bool isContain = true;
			// The main memory must be among the selected memories. Otherwise the first selected
			// entry is stored as main.
			actList = Global.SelectedMemEngineNames.Split(new char[]{';'});
			if (mainDictName.Length < 1) {
				isContain=false;
			} else {
				isContain = IsStringInArray(mainDictName,actList);
			}
			if (!(isContain)) {//如果不存在，则修改之
				if (actList.Length>0) {
					mainDictName = actList[0].Trim();
				} else {
					Global.MainMemEngineName = "Default.mem";
				}
				Global.MainMemEngineName = mainDictName;
				Global.appEngine.SetSettingValue(memMainProName, Global.MainMemEngineName);
			}
		}


		/// <summary>
		/// 加载网络词典引擎
		/// </summary>
		public static void InitNetDictEngines() {
			if (Global.isAppNetVer) {
				// Runs only in the networked build. It clears the use-all flags and builds a fresh
				// netDictEngine with the server address and user credentials.
				Global.IsCanUseAllNetDict = false;
				Global.IsCanUseAllNetTerm = false;

				GlobalNetEngines.netDictEngine = new NetDictEngine.NetDictEngine();
				GlobalNetEngines.netDictEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
				GlobalNetEngines.netDictEngine.UserId = Global.UserId;
				GlobalNetEngines.netDictEngine.CheckString = Global.CheckString;

				string pre = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";


				// Queries netDBEngine, so InitNetOtherEngines must already have set it up. The
				// lists of enabled dictionary and term databases for the pair are kept in Global.
				Global.NetDictDatabases=GlobalNetEngines.netDBEngine.GetAllEnabledDictDatabaseNoExInfo(Global.SourceLan, Global.TargetLan);
				Global.NetTermDatabases=GlobalNetEngines.netDBEngine.GetAllEnabledTermDatabaseNoExInfo(Global.SourceLan, Global.TargetLan);
				
				// Users allowed to choose for themselves read the local settings. Otherwise the
				// server setting is read under a key prefixed with the user id, for example
				// "5_En-Zh_NetDict" for user 5.
				if (Global.IsCanSetNetDataBaseBySelf) {
					//如果为True，则调用映射到AppEngine里以取得设置
					Global.NetSelectedDictEngineNames = Global.appEngine.GetSettingValue(pre + "NetDict").Trim();
					Global.NetMainDictEngineName = Global.appEngine.GetSettingValue(pre + "NetMainDict").Trim();
					Global.NetSelectedTermEngineNames = Global.appEngine.GetSettingValue(pre + "NetTerm").Trim();
					Global.NetMainTermEngineName = Global.appEngine.GetSettingValue(pre + "NetMainTerm").Trim();
				} else {
					//如果为False，则从服务器获取最高权限的设置
					pre = Global.UserId.ToString() + "_" + pre;
					Global.NetSelectedDictEngineNames = GlobalNetEngines.netEngine.GetSettingValue(pre + "NetDict").Trim();
					Global.NetMainDictEngineName = GlobalNetEngines.netEngine.GetSettingValue(pre + "NetMainDict").Trim();
					
					Global.NetSelectedTermEngineNames = GlobalNetEngines.netEngine.GetSettingValue(pre + "NetTerm").Trim();
					Global.NetMainTermEngineName = GlobalNetEngines.netEngine.GetSettingValue(pre + "NetMainTerm").Trim();
				}

				//设为本机默认值
				if (Global.NetSelectedDictEngineNames.Length < 3) {
					Global.NetSelectedDictEngineNames = "Default.did";
				}
				if (Global.NetMainDictEngineName.Length < 1) {
					Global.NetMainDictEngineName = "Default.did";
				}
				if (Global.NetSelectedTermEngineNames.Length < 3) {
					Global.NetSelectedTermEngineNames = "Default.tmd";
				}
				if (Global.NetMainTermEngineName.Length < 1) {
					Global.NetMainTermEngineName = "Default.tmd";
				}
				
				if (!(Global.IsCanSetNetDataBaseBySelf)) {
					if (Global.IsCanUseAllNetDict) {
						Global.NetSelectedDictEngineNames = "-1";
					}
					if (Global.IsCanUseAllNetTerm) {
						Global.NetSelectedTermEngineNames = "-1";
					}
				}

				// Hands the resolved network names to netDictEngine, which serves both
				// dictionaries and terms.
				GlobalNetEngines.netDictEngine.DictDBNames = Global.NetSelectedDictEngineNames;
				GlobalNetEngines.netDictEngine.DictMainDBName = Global.NetMainDictEngineName;
				GlobalNetEngines.netDictEngine.TermDBNames = Global.NetSelectedTermEngineNames;
				GlobalNetEngines.netDictEngine.TermMainDBName = Global.NetMainTermEngineName;
			}
		}
		
		
		/// <summary>
		/// 加载网络记忆引擎
		/// </summary>
		public static void InitNetSentEngines() {
			// Memory version of InitNetDictEngines: it builds a fresh netSentEngine and resolves
			// the network memory selection and main memory the same way.
			if (Global.isAppNetVer) {
				Global.IsCanUseAllNetMem = false;
				GlobalNetEngines.netSentEngine = new NetSentEngine.NetSentEngine();
				GlobalNetEngines.netSentEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
				GlobalNetEngines.netSentEngine.UserId = Global.UserId;
				GlobalNetEngines.netSentEngine.CheckString = Global.CheckString;
				
                string pre = Global.SourceLan.ToString() + "-" + Global.TargetLan.ToString() + "_";
                Global.NetMemDatabases=GlobalNetEngines.netDBEngine.GetAllEnabledMemDatabaseNoExInfo(Global.SourceLan, Global.TargetLan);
				
				if (Global.IsCanSetNetDataBaseBySelf) {
					//如果为True，则调用映射到AppEngine里以取得设置
					Global.NetSelectedMemEngineNames = Global.appEngine.GetSettingValue(pre + "NetMem").Trim();
					Global.NetMainMemEngineName = Global.appEngine.GetSettingValue(pre + "NetMainMem").Trim();
				} else {
					//如果为False，则从服务器获取最高权限的设置
					pre = Global.UserId.ToString() + "_" + pre;
					// The server key is prefixed with the user id, as in InitNetDictEngines.
					Global.NetSelectedMemEngineNames = GlobalNetEngines.netEngine.GetSettingValue(pre + "NetMem").Trim();
					Global.NetMainMemEngineName = GlobalNetEngines.netEngine.GetSettingValue(pre + "NetMainMem").Trim();
				}

				//设为本机默认值
				if (Global.NetSelectedMemEngineNames.Length < 3) {
					Global.NetSelectedMemEngineNames = "Default.mem";
				}
				if (Global.NetMainMemEngineName.Length < 1) {
					Global.NetMainMemEngineName = "Default.mem";
				}
				
				if (!(Global.IsCanSetNetDataBaseBySelf)) {
					if (Global.IsCanUseAllNetMem) {
						Global.NetSelectedMemEngineNames = "-1";
					}
				}

				GlobalNetEngines.netSentEngine.MemDBNames = Global.NetSelectedMemEngineNames;
				GlobalNetEngines.netSentEngine.MemMainDBName = Global.NetMainMemEngineName;
			}
		}
		
		
		/// <summary>
		/// 加载网络Other引擎
		/// </summary>
		public static void InitNetOtherEngines() {
			// Points the four shared network engines at the same server and credentials. Nothing
			// happens outside the networked build.
			if (Global.isAppNetVer) {
				GlobalNetEngines.netUserEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
				GlobalNetEngines.netUserEngine.UserId = Global.UserId;
				GlobalNetEngines.netUserEngine.CheckString = Global.CheckString;
				
				GlobalNetEngines.netLogEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
				GlobalNetEngines.netLogEngine.UserId = Global.UserId;
				GlobalNetEngines.netLogEngine.CheckString = Global.CheckString;
				
				GlobalNetEngines.netDBEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
				GlobalNetEngines.netDBEngine.UserId = Global.UserId;
				GlobalNetEngines.netDBEngine.CheckString = Global.CheckString;

				GlobalNetEngines.netDataFileEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
				GlobalNetEngines.netDataFileEngine.UserId = Global.UserId;
				GlobalNetEngines.netDataFileEngine.CheckString = Global.CheckString;

			}
		}


		//将所有词典引擎都设为Enable=2
		public static void EnableAllDataEngines() {
			// Only the three user stores are affected; the system engines and the collection store
			// are not.
			dictEngines.EnableAllEngines();
			termEngines.EnableAllEngines();
			memEngines.EnableAllEngines();
		}

		//根据AppEngine中存储的词典选择信息，修改Dictionary类的结构
		public static void SetSelectedDataEngines() {
			// The Global names are first corrected to defaults where too short, then copied into
			// the local engines as selection and default (main) names.
			CheckSelectedDataEngines();
			dictEngines.SelectedEngineNames = Global.SelectedDictEngineNames;
			termEngines.SelectedEngineNames = Global.SelectedTermEngineNames;
			memEngines.SelectedEngineNames = Global.SelectedMemEngineNames;
			//主翻译词典
			dictEngines.DefaultEngineName = Global.MainDictEngineName;
			termEngines.DefaultEngineName = Global.MainTermEngineName;
			memEngines.DefaultEngineName = Global.MainMemEngineName;
			sysDictEngines.SelectedEngineNames = Global.SelectedSysDictEngineNames;

		}
		
		//根据AppEngine中存储的词典选择信息，修改NetDict
		public static void SetSelectedNetDataEngines() {
			// Same as SetSelectedDataEngines but for the network engines. The "-1" marker passes
			// through unchanged.
			CheckSelectedNetDataEngines();
			GlobalNetEngines.netDictEngine.DictDBNames = Global.NetSelectedDictEngineNames;
			GlobalNetEngines.netDictEngine.TermDBNames = Global.NetSelectedTermEngineNames;
			GlobalNetEngines.netSentEngine.MemDBNames = Global.NetSelectedMemEngineNames;
			GlobalNetEngines.netDictEngine.DictMainDBName = Global.NetMainDictEngineName;
			GlobalNetEngines.netDictEngine.TermMainDBName = Global.NetMainTermEngineName;
			GlobalNetEngines.netSentEngine.MemMainDBName = Global.NetMainMemEngineName;
			GlobalNetEngines.netDictEngine.SysDictDBNames = Global.NetSelectedSysDictEngineNames;
		}
		
		

		//检查选择的词典是否合法，如果不合法，修改为Default
		public static void CheckSelectedDataEngines() {
			// A list under three characters is treated as invalid. Unlike the network check, a
			// local "-1" is replaced by the default here.
			if (Global.SelectedDictEngineNames.Length < 3) {
				Global.SelectedDictEngineNames = "Default.did";
			}
			if (Global.MainDictEngineName.Length < 1) {
				Global.MainDictEngineName = "Default.did";
			}
			if (Global.SelectedTermEngineNames.Length < 3) {
				Global.SelectedTermEngineNames = "Default.tmd";
			}
			if (Global.MainTermEngineName.Length < 1) {
				Global.MainTermEngineName = "Default.tmd";
			}
			if (Global.SelectedMemEngineNames.Length < 3) {
				Global.SelectedMemEngineNames = "Default.mem";
			}
			if (Global.MainMemEngineName.Length < 1) {
				Global.MainMemEngineName = "Default.mem";
			}
		}
		
		//检查选择的词典是否合法，如果不合法，修改为Default
		public static void CheckSelectedNetDataEngines() {
			// "-1" is exempt from the length rule because it marks use of all network databases.
			if (Global.NetSelectedDictEngineNames.Length < 3 && Global.NetSelectedDictEngineNames != "-1") {
				Global.NetSelectedDictEngineNames = "Default.did";
			}
			if (Global.NetMainDictEngineName.Length < 1) {
				Global.NetMainDictEngineName = "Default.did";
			}
			if (Global.NetSelectedTermEngineNames.Length < 3 && Global.NetSelectedTermEngineNames != "-1") {
				Global.NetSelectedTermEngineNames = "Default.tmd";
			}
			if (Global.NetMainTermEngineName.Length < 1) {
				Global.NetMainTermEngineName = "Default.tmd";
			}
			if (Global.NetSelectedMemEngineNames.Length < 3 && Global.NetSelectedMemEngineNames != "-1") {
				Global.NetSelectedMemEngineNames = "Default.mem";
			}
			if (Global.NetMainMemEngineName.Length < 1) {
				Global.NetMainMemEngineName = "Default.mem";
			}
		}
		
		
		//判断字符是否在字符串列表中
		public static bool IsStringInArray(string str, string[] arr) {
			bool isin = false;
			// Returns false for a null string, a null array or an empty array.
			if (str == null || arr == null) return false;
			if (arr.Length < 1) return false;
			for (int i = 0; i < arr.Length; i++) {
				// Both sides are trimmed and lowercased, so " Foo.did" matches "foo.DID". The loop
				// stops at the first match.
				if (str.Trim().ToLower() == arr[i].Trim().ToLower()) {
					isin=true;
					break;
				}
			}
			return isin;
		}
		

	}//class
}//namespace
