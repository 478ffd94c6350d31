/*
 * Wraps a DictService web-service proxy so that dictionary and terminology searches, word and term
 * edits, and database administration are reached through one object that also holds connection and
 * user state. Init builds the proxy and its Url from host, port and virtual path, then raises the
 * initialized and enabled flags; Destroy drops the proxy and lowers both flags. Each remote
 * wrapper checks those two flags and forwards its arguments plus the stored user id and check
 * string; the two existence checks send only the database name. Any exception becomes a fixed
 * default: an empty array, false or -1. A few local helpers deduplicate and sort arrays without
 * contacting the server.
 */
using System;
using System.Collections;
using NetDictEngine.DictWebService;

using model;

namespace NetDictEngine
{

	/// <summary>
	/// 网络词典引擎
	/// </summary>
	public class NetDictEngine
	{
		/// <summary>
		/// Becomes true only on the last steps of an Init that threw nothing, and false again in
		/// Destroy; every remote wrapper tests it before anything else, so before Init each one
		/// returns its default without touching the proxy.
		/// </summary>
		private bool _isInited = false;		//本DLL是否已经初始化
		/// <summary>
		/// Raised by Init, cleared by Destroy and writable through IsEnable; wrappers test it after
		/// _isInited, so both must be true for a request to be sent.
		/// </summary>
		private bool _isEnable = false;		//网络服务是否可用

		/// <summary>
		/// Created in Init and set back to null by Destroy or at the start of a new Init; wrappers
		/// reach it only through NetService after both flags have passed.
		/// </summary>
		private DictService _netService = null;	//网络服务
		/// <summary>
		/// Host, port and virtual path are overwritten with the trimmed arguments of Init and
		/// combined into the proxy Url only there, so these defaults are just what the read-only
		/// properties report before the first Init.
		/// </summary>
		private string _address = "localhost";	//网络服务器域名
		private int _port = 80;					//网络服务端口
		private string _subAddress = "TransServer";	//网络服务服务器虚拟路径

		/// <summary>
		/// Fixed service path appended after the optional virtual path when the Url is built; no
		/// member changes it.
		/// </summary>
		private string _serviceSubAddress = "Service/DictService.asmx";	//网络服务服务虚拟路径

		/// <summary>
		/// Sent as the first argument of every remote call except the two existence checks; it
		/// stays -1 until a caller assigns UserId.
		/// </summary>
		private int _userId = -1;		//用户ID
		/// <summary>
		/// Sent as the last argument of every remote call except the two existence checks; empty
		/// until a caller assigns CheckString.
		/// </summary>
		private string _checkString = "";	//验证字符串

		/// <summary>
		/// Default database sets that the shorter overloads read at call time and pass to the
		/// service verbatim, so a new value takes effect on the next call.
		/// </summary>
		private string _dictDBNames = "-1";		//词典中待搜索的数据库集
		private string _termDBNames = "-1";		//术语库中待搜索的数据库集

		/// <summary>
		/// Target database names used by the add, modify and delete overloads that take no database
		/// name.
		/// </summary>
		private string _dictMainDBName = "Default.did";	//词典主词典数据库名
		private string _termMainDBName = "Default.tmd";	//术语主术语数据库名

		/// <summary>
		/// 是否已经初始化
		/// </summary>
		public bool IsInited
		{
			get
			{
				return _isInited;
			}
		}

		/// <summary>
		/// 网络服务是否可用
		/// </summary>
		public bool IsEnable
		{
			get
			{
				return _isEnable;
			}
			// Lets a caller stop all remote calls while keeping the proxy; setting true before
			// Init does not enable anything, because the wrappers test IsInited first.
			set 
			{
				_isEnable = value;
			}
		}

		/// <summary>
		/// 网络服务对象
		/// </summary>
		private DictService NetService
		{
			// Can be null before Init or after Destroy; every caller reaches it only after the
			// IsInited and IsEnable checks.
			get
			{
				return _netService;
			}
		}

		/// <summary>
		/// 网络服务器域名
		/// </summary>
		public string Address
		{
			get
			{
				return _address;
			}
		}

		/// <summary>
		/// 网络服务端口
		/// </summary>
		public int Port
		{
			get
			{
				return _port;
			}
		}

		/// <summary>
		/// 网络服务域名虚拟目录
		/// </summary>
		public string SubAddress
		{
			get
			{
				return _subAddress;
			}
		}

		/// <summary>
		/// 用户ID
		/// </summary>
		public int UserId
		{
			get
			{
				return _userId;
			}
			// Read when each request is made, so a new id applies to the next call without calling
			// Init again.
			set
			{
				_userId = value;
			}
		}

		/// <summary>
		/// 验证字符串
		/// </summary>
		public string CheckString
		{
			get
			{
				return _checkString;
			}
			// Like UserId, read per call and sent unchanged with each request.
			set
			{
				_checkString = value;
			}
		}

		/// <summary>
		/// 搜索词典时待搜索的数据库集
		/// </summary>
		public string DictDBNames
		{
			get
			{
				return _dictDBNames;
			}
			// The value set here is what the overloads without a dictDBNames argument send.
			set
			{
				_dictDBNames = value;
			}
		}

		/// <summary>
		/// 搜索术语库时待搜索的数据库集
		/// </summary>
		public string TermDBNames
		{
			get
			{
				return _termDBNames;
			}
			// The value set here is what every overload without a termDBNames argument sends,
			// including the term searches and the index-name calls.
			set
			{
				_termDBNames = value;
			}
		}

		/// <summary>
		/// 选中的网络系统词典集
		/// </summary>
		public string SysDictDBNames
		{
			get
			{
				return _sysDictDBNames;
			}
			set
			{
				_sysDictDBNames = value;
			}
		}
		private string _sysDictDBNames = "-1";

		/// <summary>
		/// 主词典数据库名
		/// </summary>
		public string DictMainDBName
		{
			get
			{
				return _dictMainDBName;
			}
			// Read by AddWord, ModifyWord and DeleteWord when they are called without a database
			// name.
			set
			{
				_dictMainDBName = value;
			}
		}

		/// <summary>
		/// 主术语数据库名
		/// </summary>
		public string TermMainDBName
		{
			get
			{
				return _termMainDBName;
			}
			// Read by AddTerm, ModifyTerm and DeleteTerm when they are called without a database
			// name.
			set
			{
				_termMainDBName = value;
			}
		}

		/// <summary>
		/// 初始化网络引擎
		/// </summary>
		/// <param name="address">服务器域名</param>
		/// <param name="port">服务器端口</param>
		/// <param name="subAddress">服务器域名虚拟路径</param>
		public void Init(string address, int port, string subAddress)
		{
			// Resetting first means that a re-Init which throws leaves the engine uninitialized
			// rather than still pointing at the earlier server.
			_netService = null;
			_isInited = false;
			try
			{
				// The proxy is created before the arguments are parsed, so if parsing throws,
				// _netService is already non-null while _isInited stays false.
				_netService = new DictService();
				// The proxy's Timeout is fixed at 5000 for every request this engine makes; its
				// unit is whatever DictService defines.
				_netService.Timeout = 5000;
				// Trim throws on a null address or subAddress; the empty catch swallows it and the
				// engine stays uninitialized, with the address fields unchanged.
				address = address.Trim();
				subAddress = subAddress.Trim();
				if (address.ToLower().StartsWith("http://"))
				{
					address = address.Substring(7);
				}
				// The stored host, port and path are the trimmed, prefix-free forms, which is what
				// Address, Port and SubAddress report afterwards.
				_address = address;
				_port = port;
				_subAddress = subAddress;

				string serverAddress = "";	//加上虚拟路径的服务器域名
				
				//初始化网络服务对象
				if (subAddress.Length > 0)
				{
					// The separating slash is added only when a virtual path exists, so an empty
					// path does not produce a double slash.
					serverAddress = subAddress + "/";
				}
				string strAddress = string.Format("http://{0}:{1}/{2}{3}", _address, _port.ToString(), serverAddress, _serviceSubAddress);
				_netService.Url = strAddress;

				// Both flags are set only after the Url is assigned, so reaching these lines means
				// the whole setup ran without an exception.
				_isInited = true;
				_isEnable = true;
			}
			catch
			{
			}
		}

		/// <summary>
		/// 释放网络引擎
		/// </summary>
		public void Destroy()
		{
			// After this every wrapper returns its default until Init is called again; the stored
			// address, user id and database settings are kept.
			_netService = null;
			_isInited = false;
			_isEnable = false;
		}

		#region 词典搜索
		/// <summary>
		/// 搜索单词，使用缺省的词典数据库集
		/// </summary>
		/// <param name="name">单词名，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
		/// <returns>单词数组</returns>
		public Word[] SearchWord(string name, int sourceLan, int targetlan, bool isIncludeSystem, bool isIncludeTerm)
		{
			// Passes the current DictDBNames and TermDBNames, so changes to those properties apply
			// to the next search.
			return SearchWord(name, sourceLan, targetlan, isIncludeSystem, isIncludeTerm, DictDBNames, TermDBNames);
		}
		/// <summary>
		/// 搜索单词
		/// </summary>
		/// <param name="name">单词名，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
		/// <param name="dictDBNames">词典数据库集（用逗号分开的数据库名）</param>
		/// <param name="termDBNames">术语库数据库集</param>
		/// <returns>单词数组</returns>
		public Word[] SearchWord(string name, int sourceLan, int targetlan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames)
		{
			// The empty array is the answer for an uninitialized engine, a disabled engine and a
			// failed request alike, so callers cannot tell "no match" from "no connection".
			Word[] result = new Word[0];
			// IsInited is tested before IsEnable; the proxy can be null only when IsInited is
			// false, so this order keeps the call below from running on a null proxy.
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Whatever the service returns is handed back as it is, including a null array; if
				// the call throws, the empty default set above is returned instead.
				result = NetService.SearchWord(UserId, name, sourceLan, targetlan, isIncludeSystem, isIncludeTerm, dictDBNames, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;		
		}
		/// <summary>
		/// 搜索单词数组，使用缺省的词典数据库集
		/// </summary>
		/// <param name="names">单词名数组</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
		/// <returns>单词数组</returns>
		public Word[] SearchWords(string[] names, int sourceLan, int targetlan, bool isIncludeSystem, bool isIncludeTerm)
		{
			// Uses the engine's default database sets, like the single-word overload above.
			return SearchWords(names, sourceLan, targetlan, isIncludeSystem, isIncludeTerm, DictDBNames, TermDBNames);
		}
		/// <summary>
		/// 搜索单词数组
		/// </summary>
		/// <param name="names">单词名数组</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
		/// <param name="dictDBNames">词典数据库集（用逗号分开的数据库名）</param>
		/// <param name="termDBNames">术语库数据库集（用逗号分开的数据库名）</param>
		/// <returns>单词数组</returns>
		public Word[] SearchWords(string[] names, int sourceLan, int targetlan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// The whole names array goes to the service in one request, so one failure empties
				// the result for every name.
				result = NetService.SearchWords(UserId, names, sourceLan, targetlan, isIncludeSystem, isIncludeTerm, dictDBNames, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;		
		}
		/// <summary>
		/// 只搜索单词的系统单词，使用缺省的词典数据库集
		/// </summary>
		/// <param name="name">单词名，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <returns>单词数组</returns>
		public Word[] SearchSysWord(string name, int sourceLan, int targetlan)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// No database set is passed; only user id, name, languages and check string reach
				// the service.
				result = NetService.SearchSysWord(UserId, name, sourceLan, targetlan, this.CheckString);
			}
			catch
			{
			}
			return result;				
		}
		/// <summary>
		/// 只搜索单词的系统单词数组，使用缺省的词典数据库集
		/// </summary>
		/// <param name="names">单词名数组</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <returns>单词数组</returns>
		public Word[] SearchSysWords(string[] names, int sourceLan, int targetlan)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Batch form of SearchSysWord: one request, and on any exception the empty default
				// covers all names.
				result = NetService.SearchSysWords(UserId, names, sourceLan, targetlan, this.CheckString);
			}
			catch
			{
			}
			return result;				
		}
		#endregion


		#region 术语搜索
		/// <summary>
		/// 搜索术语，使用缺省的术语库数据库集
		/// </summary>
		/// <param name="name">术语名，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <returns>术语数组</returns>
		public Word[] SearchTerm(string name, int sourceLan, int targetlan)
		{
			// Fills in the current TermDBNames for the database set.
			return SearchTerm(name, sourceLan, targetlan, TermDBNames);
		}
		/// <summary>
		/// 搜索术语
		/// </summary>
		/// <param name="name">术语名，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="termDBNames">术语库数据库集（用逗号分开的数据库名）</param>
		/// <returns>术语数组</returns>
		public Word[] SearchTerm(string name, int sourceLan, int targetlan, string termDBNames)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// The term database set is the only database argument; no dictionary set is sent
				// for term searches.
				result = NetService.SearchTerm(UserId, name, sourceLan, targetlan, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;				
		}
		/// <summary>
		/// 搜索术语数组，使用缺省的术语库数据库集
		/// </summary>
		/// <param name="names">术语名数组</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <returns>术语数组</returns>
		public Word[] SearchTerms(string[] names, int sourceLan, int targetlan)
		{
			// Same default term set as SearchTerm, applied to a whole array of names.
			return SearchTerms(names, sourceLan, targetlan, TermDBNames);
		}
		/// <summary>
		/// 搜索术语数组
		/// </summary>
		/// <param name="names">术语名数组</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="termDBNames">术语库数据库集（用逗号分开的数据库名）</param>
		/// <returns>术语数组</returns>
		public Word[] SearchTerms(string[] names, int sourceLan, int targetlan, string termDBNames)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// One request for all names; an exception leaves the empty array.
				result = NetService.SearchTerms(UserId, names, sourceLan, targetlan, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;		
		}
		/// <summary>
		/// 搜索术语2，使用缺省的术语库数据库集
		/// </summary>
		/// <param name="name">术语名，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <returns>术语数组</returns>
		public Word[] SearchTerm2(string name, int sourceLan, int targetlan, bool isIncludeSystem)
		{
			// Adds the current TermDBNames to the system-candidate flag and forwards.
			return SearchTerm2(name, sourceLan, targetlan, isIncludeSystem, TermDBNames);
		}
		/// <summary>
		/// 搜索术语2
		/// </summary>
		/// <param name="name">术语名，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="termDBNames">术语库数据库集（用逗号分开的数据库名）</param>
		/// <returns>术语数组</returns>
		public Word[] SearchTerm2(string name, int sourceLan, int targetlan, bool isIncludeSystem, string termDBNames)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Differs from SearchTerm only in also passing isIncludeSystem to the service.
				result = NetService.SearchTerm2(UserId, name, sourceLan, targetlan, isIncludeSystem, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;	
		}
		/// <summary>
		/// 搜索术语2数组，使用缺省的术语库数据库集
		/// </summary>
		/// <param name="names">术语名数组</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <returns>术语数组</returns>
		public Word[] SearchTerms2(string[] names, int sourceLan, int targetlan, bool isIncludeSystem)
		{
			// Default-set overload for the array form of SearchTerm2.
			return SearchTerms2(names, sourceLan, targetlan, isIncludeSystem, TermDBNames);
		}
		/// <summary>
		/// 搜索术语2数组
		/// </summary>
		/// <param name="names">术语名数组</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="termDBNames">术语库数据库集（用逗号分开的数据库名）</param>
		/// <returns>术语数组</returns>
		public Word[] SearchTerms2(string[] names, int sourceLan, int targetlan, bool isIncludeSystem, string termDBNames)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Forwards the names array, flag and term set in one request.
				result = NetService.SearchTerms2(UserId, names, sourceLan, targetlan, isIncludeSystem, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;		
		}
		#endregion

		#region 根据词源搜索词典
		/// <summary>
		/// 根据词源搜索词典，用该方法可以进行类似例文搜索，使用缺省的词典数据库集
		/// </summary>
		/// <param name="source">词源，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
		/// <returns>单词数组</returns>
		public Word[] SearchWordsBySource(string source, int sourceLan, int targetlan, bool isIncludeSystem, bool isIncludeTerm)
		{
			// Uses the engine's current dictionary and term sets.
			return SearchWordsBySource(source, sourceLan, targetlan, isIncludeSystem, isIncludeTerm, DictDBNames, TermDBNames);
		}
		/// <summary>
		/// 根据词源搜索词典，用该方法可以进行类似例文搜索
		/// </summary>
		/// <param name="source">词源，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
		/// <param name="dictDBNames">词典数据库集（用逗号分开的数据库名）</param>
		/// <param name="termDBNames">术语库数据库集</param>
		/// <returns>单词数组</returns>
		public Word[] SearchWordsBySource(string source, int sourceLan, int targetlan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Matches on the source text rather than the word name; the arguments are
				// otherwise the same as SearchWord.
				result = NetService.SearchWordsBySource(UserId, source, sourceLan, targetlan, isIncludeSystem, isIncludeTerm, dictDBNames, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;		
		}
		/// <summary>
		/// 根据词源2搜索词典，用该方法可以进行类似例文搜索，使用缺省的词典数据库集
		/// </summary>
		/// <param name="source2">词源2，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
		/// <returns>单词数组</returns>
		public Word[] SearchWordsBySource2(string source2, int sourceLan, int targetlan, bool isIncludeSystem, bool isIncludeTerm)
		{
			// Same default sets as SearchWordsBySource, for the source2 variant.
			return SearchWordsBySource2(source2, sourceLan, targetlan, isIncludeSystem, isIncludeTerm, DictDBNames, TermDBNames);
		}
		/// <summary>
		/// 根据词源2搜索词典，用该方法可以进行类似例文搜索
		/// </summary>
		/// <param name="source2">词源2，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
		/// <param name="dictDBNames">词典数据库集（用逗号分开的数据库名）</param>
		/// <param name="termDBNames">术语库数据库集</param>
		/// <returns>单词数组</returns>
		public Word[] SearchWordsBySource2(string source2, int sourceLan, int targetlan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Identical flow to SearchWordsBySource, but calls the service's source2
				// operation.
				result = NetService.SearchWordsBySource2(UserId, source2, sourceLan, targetlan, isIncludeSystem, isIncludeTerm, dictDBNames, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;		
		}
		#endregion

		#region 根据词源搜索术语库
		/// <summary>
		/// 根据词源搜索术语库，用该方法可以进行类似例文搜索
		/// </summary>
		/// <param name="source">词源，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <returns>单词数组</returns>
		public Word[] SearchTermsBySource(string source, int sourceLan, int targetlan, bool isIncludeSystem)
		{
			// Default-set overload: only TermDBNames is filled in.
			return SearchTermsBySource(source, sourceLan, targetlan, isIncludeSystem, TermDBNames);
		}
		/// <summary>
		/// 搜索术语库
		/// </summary>
		/// <param name="source">词源，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">是否包含系统词</param>
		/// <param name="termDBNames">术语库数据库集</param>
		/// <returns>单词数组</returns>
		public Word[] SearchTermsBySource(string source, int sourceLan, int targetlan, bool isIncludeSystem, string termDBNames)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Term counterpart of SearchWordsBySource; no dictionary set is sent.
				result = NetService.SearchTermsBySource(UserId, source, sourceLan, targetlan, isIncludeSystem, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;				
		}
		/// <summary>
		/// 根据词源2搜索术语库，用该方法可以进行类似例文搜索
		/// </summary>
		/// <param name="source2">词源2，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">结果是否包含系统候选词</param>
		/// <returns>单词数组</returns>
		public Word[] SearchTermsBySource2(string source2, int sourceLan, int targetlan, bool isIncludeSystem)
		{
			// Fills in TermDBNames for the source2 term search.
			return SearchTermsBySource2(source2, sourceLan, targetlan, isIncludeSystem, TermDBNames);
		}
		/// <summary>
		/// 搜索术语库
		/// </summary>
		/// <param name="source2">词源2，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="isIncludeSystem">是否包含系统词</param>
		/// <param name="termDBNames">术语库数据库集</param>
		/// <returns>单词数组</returns>
		public Word[] SearchTermsBySource2(string source2, int sourceLan, int targetlan, bool isIncludeSystem, string termDBNames)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Calls the service's source2 term operation with the same argument shape as
				// SearchTermsBySource.
				result = NetService.SearchTermsBySource2(UserId, source2, sourceLan, targetlan, isIncludeSystem, termDBNames, this.CheckString);
			}
			catch
			{
			}
			return result;				
		}
		#endregion

		#region 根据词源及附加条件搜索系统词
		/// <summary>
		/// 只搜索系统词的单词，使用缺省的词典数据库集
		/// </summary>
		/// <param name="source">词源，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <returns>单词数组</returns>
		public Word[] SearchSysWordsBySource(string source, int sourceLan, int targetlan)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Sends no database set and no inclusion flags, only the source text, languages
				// and credentials.
				result = NetService.SearchSysWordsBySource(UserId, source, sourceLan, targetlan, this.CheckString);
			}
			catch
			{
			}
			return result;		
		}
		/// <summary>
		/// 只搜索系统词的单词，使用缺省的词典数据库集
		/// </summary>
		/// <param name="source2">词源2，使用*为通配符</param>
		/// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
		/// <returns>单词数组</returns>
		public Word[] SearchSysWordsBySource2(string source2, int sourceLan, int targetlan)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Source2 form of SearchSysWordsBySource with the same argument shape.
				result = NetService.SearchSysWordsBySource2(UserId, source2, sourceLan, targetlan, this.CheckString);
			}
			catch
			{
			}
			return result;		
		}
		#endregion

		#region 根据附加条件搜索词典
		/// <summary>
		/// 根据附加条件搜索词典
		/// </summary>
		/// <param name="condition">附加条件，使用SQL语句</param>
		/// <param name="dbName">数据库名</param>
		/// <returns>单词数组</returns>
		public Word[] GetWordsByCondition(string condition, string dbName)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// The condition string and database name go to the service unchanged; nothing here
				// checks or escapes them.
				result = NetService.GetWordsByCondition(UserId, condition, dbName, this.CheckString);
			}
			catch
			{
			}
			return result;		
		}
		/// <summary>
		/// 根据附加条件搜索术语库
		/// </summary>
		/// <param name="condition">附加条件，使用SQL语句</param>
		/// <param name="dbName">数据库名</param>
		/// <returns>单词数组</returns>
		public Word[] GetTermsByCondition(string condition, string dbName)
		{
			Word[] result = new Word[0];
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Term counterpart of GetWordsByCondition with the same pass-through behaviour.
				result = NetService.GetTermsByCondition(UserId, condition, dbName, this.CheckString);
			}
			catch
			{
			}
			return result;				
		}
		#endregion

		#region 根据附加条件搜索词典（带分页功能）
		/// <summary>
		/// 根据附加条件搜索词典（带分页功能）
		/// </summary>
		/// <param name="recordCount">总记录数</param>
		/// <param name="pageSize">每页记录数</param>
		/// <param name="pageIndex">待查询的页号,0表示第一页</param>
		/// <param name="condition">附加条件，使用SQL语句</param>
		/// <param name="rRecordCount">out总记录数</param>
		/// <param name="rPageCount">out总页数</param>
		/// <param name="rPageIndex">out实际查询的页号,0表示第一页</param>
		/// <param name="dbName">数据库名</param>
		/// <returns>单词数组</returns>
		public Word[] GetPageWordsByCondition(int recordCount, int pageSize, 
			int pageIndex,
			string condition, 
			out int rRecordCount, out int rPageCount, out int rPageIndex, string dbName)
		{
			// The out values are preset before the guards so that every early return still leaves
			// them defined: the record count and page index echo the inputs and the page count is
			// 0.
			Word[] result = new Word[0];
			rRecordCount = recordCount;
			rPageCount = 0;
			rPageIndex = pageIndex;

			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// When the call succeeds, the service's out values replace the presets; if it
				// throws before writing them, they keep the values set above.
				result = NetService.GetPageWordsByCondition(UserId, recordCount, pageSize, pageIndex, 
					condition, dbName, this.CheckString, out rRecordCount, out rPageCount, out rPageIndex);
			}
			catch
			{
			}
			return result;				
		}
		/// <summary>
		/// 根据附加条件搜索术语库（带分页功能）
		/// </summary>
		/// <param name="recordCount">总记录数</param>
		/// <param name="pageSize">每页记录数</param>
		/// <param name="pageIndex">待查询的页号,0表示第一页</param>
		/// <param name="condition">附加条件，使用SQL语句</param>
		/// <param name="rRecordCount">out总记录数</param>
		/// <param name="rPageCount">out总页数</param>
		/// <param name="rPageIndex">out实际查询的页号,0表示第一页</param>
		/// <param name="dbName">数据库名</param>
		/// <returns>单词数组</returns>
		public Word[] GetPageTermsByCondition(int recordCount, int pageSize,
			int pageIndex,
			string condition, 
			out int rRecordCount, out int rPageCount, out int rPageIndex, string dbName)
		{
			// Same presets as GetPageWordsByCondition: inputs echoed back, page count 0.
			Word[] result = new Word[0];
			rRecordCount = recordCount;
			rPageCount = 0;
			rPageIndex = pageIndex;
			if (!IsInited)
			{
				return result;
			}
			if (!IsEnable)
			{
				return result;
			}
			try
			{
				// Same flow as the word version but against the service's term-paging operation.
				result = NetService.GetPageTermsByCondition(UserId, recordCount, pageSize, pageIndex, 
					condition, dbName, this.CheckString, out rRecordCount, out rPageCount, out rPageIndex);
			}
			catch
			{
			}
            return result;				
		}
		#endregion


        #region 根据词源搜索词典，用该方法可以进行类似例文搜索；同时获得候选词的系统词名数组
        /// <summary>
        /// 根据词源搜索词典，用该方法可以进行类似例文搜索，使用缺省的词典数据库集
        /// </summary>
        /// <param name="source2">词源，使用*为通配符</param>
        /// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="isIncludeSystem">结果是否包含系统候选词</param>
        /// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
        /// <param name="sysWordsName">系统词名数组</param>
        /// <returns>单词数组</returns>
        public Word[] SearchWordsBySource2OnlySysWordsName(string source2, int sourceLan, int targetlan, bool isIncludeSystem, bool isIncludeTerm, ref string[] sysWordsName)
         {
             // Uses the current dictionary and term sets and passes the caller's array reference
             // straight on.
             return SearchWordsBySource2OnlySysWordsName(source2, sourceLan, targetlan, isIncludeSystem, isIncludeTerm, DictDBNames, TermDBNames, ref sysWordsName);
         }

        /// <summary>
        /// 根据词源搜索词典，用该方法可以进行类似例文搜索
        /// </summary>
        /// <param name="source2">词源，使用*为通配符</param>
        /// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="isIncludeSystem">结果是否包含系统候选词</param>
        /// <param name="isIncludeTerm">结果是否包含术语侯选词</param>
        /// <param name="dictDBNames">词典数据库集（用逗号分开的数据库名）</param>
        /// <param name="termDBNames">术语库数据库集</param>
        /// <param name="sysWordsName">系统词名数组</param>
        /// <returns>单词数组</returns>
        public Word[] SearchWordsBySource2OnlySysWordsName(string source2, int sourceLan, int targetlan,
             bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames, ref string[] sysWordsName)
        {
            Word[] result = new Word[0];
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // sysWordsName is forwarded by ref, so the service call may replace the caller's
                // array; if the guards fail, the array is left as the caller passed it.
                result = NetService.SearchWordsBySource2OnlySysWordsName(UserId, source2, sourceLan, targetlan,
                    isIncludeSystem, isIncludeTerm, dictDBNames, termDBNames, ref sysWordsName, this.CheckString);
            }
            catch
            {
            }
            return result;
        }
        #endregion

        #region 根据词源搜索术语库，用该方法可以进行类似例文搜索；同时获得候选词的系统词名数组
        /// <summary>
        /// 根据词源2搜索术语库，用该方法可以进行类似例文搜索，使用缺省的词典数据库集
        /// </summary>
        /// <param name="source2">词源，使用*为通配符</param>
        /// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="isIncludeSystem">结果是否包含系统候选词</param>
        /// <param name="sysWordsName">系统词名数组</param>
        /// <returns>单词数组</returns>
        public Word[] SearchTermsBySource2OnlySysWordsName(string source2, int sourceLan, int targetlan, bool isIncludeSystem, ref string[] sysWordsName)
        {
            // Adds only TermDBNames; the ref array is passed on unchanged.
            return SearchTermsBySource2OnlySysWordsName(source2, sourceLan, targetlan, isIncludeSystem, TermDBNames, ref sysWordsName);
        }
        /// <summary>
        /// 搜索术语库
        /// </summary>
        /// <param name="source2">词源，使用*为通配符</param>
        /// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="isIncludeSystem">是否包含系统词</param>
        /// <param name="termDBNames">术语库数据库集</param>
        /// <param name="sysWordsName">系统词名数组</param>
        /// <returns>单词数组</returns>
        public Word[] SearchTermsBySource2OnlySysWordsName(string source2, int sourceLan, int targetlan,
            bool isIncludeSystem, string termDBNames, ref string[] sysWordsName)
        {
            Word[] result = new Word[0];
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // The ref array follows the same rule as in the word version: replaced only by a
                // call that reaches the service.
                result = NetService.SearchTermsBySource2OnlySysWordsName(UserId, source2, sourceLan, targetlan, isIncludeSystem, termDBNames, ref sysWordsName, this.CheckString);
            }
            catch
            {
            }
            return result;
        }
        #endregion

        #region 根据词源及附加条件搜索系统词，同时获得候选词的系统词名数组

        /// <summary>
        /// 搜索系统词
        /// </summary>
        /// <param name="source2">词源，使用*为通配符</param>
        /// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="sysWordsName">系统词名数组</param>
        /// <returns>单词数组</returns>
        public Word[] SearchSysWordsBySource2OnlySysWordsName(string source2, int sourceLan, int targetlan, ref string[] sysWordsName)
        {
            Word[] result = new Word[0];
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Takes no database set or flags; only the ref array comes back besides the words.
                result = NetService.SearchSysWordsBySource2OnlySysWordsName(UserId, source2, sourceLan, targetlan, ref sysWordsName, this.CheckString);
            }
            catch
            {
            }
            return result;
        }
        #endregion


        #region 根据分割的词名搜索系统词
        /// <summary>
        /// 根据分割的词名搜索系统词，使用缺省的词典数据库集
        /// </summary>
        /// <param name="splitNames">分割的词名</param>
        /// <param name="splitChar">分割符</param>
        /// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="targetlan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <returns>单词数组</returns>
        public Word[] SearchSysWordsBySplitNames(string splitNames, string splitChar, int sourceLan, int targetlan)
        {
            Word[] result = new Word[0];
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // splitNames and splitChar are sent as given; any splitting is left to the
                // service.
                result = NetService.SearchSysWordsBySplitNames(UserId, splitNames, splitChar, sourceLan, targetlan, this.CheckString);
            }
            catch
            {
            }
            return result;
        }
        #endregion

        #region 获得词典图象树的所有分支节点名
        /// <summary>
        /// 获得词典图象树的所有分支节点名，使用缺省的词典数据库集
        /// </summary>
        /// <param name="name">单词名，使用*为通配符</param>
        /// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="targetLan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="isIncludeSystem">图象树是否包含系统词</param>
        /// <param name="isIncludeTerm">图象树是否包含术语词</param>
        /// <returns>图象树的所有分支节点名（字符串数组）</returns>
        public string[] GetWordIndexNames(string name, int sourceLan, int targetLan, bool isIncludeSystem, bool isIncludeTerm)
        {
             string[] result = new string[0];
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // No overload takes explicit sets here; the current DictDBNames and TermDBNames
                // are always sent.
                result = NetService.GetWordIndexNames(UserId, name, sourceLan, targetLan, isIncludeSystem, isIncludeTerm, DictDBNames, TermDBNames, this.CheckString);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 获得系统词典图象树的所有分支节点名，使用缺省的词典数据库集
        /// </summary>
        /// <param name="name">系统词名，使用*为通配符</param>
        /// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="targetLan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <returns>系统词典图象树的所有分支节点名（字符串数组）</returns>
        public string[] GetSysWordIndexNames(string name, int sourceLan, int targetLan)
        {
            // Index-name queries return an empty string array, not null, when a guard fails or the
            // request throws.
            string[] result = new string[0];
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Sends no database set, only the name, languages and credentials.
                result = NetService.GetSysWordIndexNames(UserId, name, sourceLan, targetLan, this.CheckString);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 获得术语库图象树的所有分支节点名，使用缺省的词典数据库集
        /// </summary>
        /// <param name="name">术语名，使用*为通配符</param>
        /// <param name="sourceLan">源语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <param name="targetLan">译语言，参照国际标准化组织制定的ISO 639语言名称表</param>
        /// <returns>术语库图象树的所有分支节点名（字符串数组）</returns>
        public string[] GetTermWordIndexNames(string name, int sourceLan, int targetLan)
        {
            string[] result = new string[0];
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Sends the current TermDBNames as the only database argument.
                result = NetService.GetTermWordIndexNames(UserId, name, sourceLan, targetLan, TermDBNames, this.CheckString);
            }
            catch
            {
            }
            return result;
        }
        #endregion


        #region 词典方法
        /// <summary>
        /// 添加单词
        /// </summary>
        /// <param name="word">单词对象</param>
        /// <returns>大于等于0，添加成功，为单词在数据库的记录ID; 否则失败</returns>
        public int AddWord(Word word)
        {
            // Adds to DictMainDBName when no database is named.
            return AddWord(word, DictMainDBName);
        }
        /// <summary>
        /// 添加单词
        /// </summary>
        /// <param name="word">单词对象</param>
        /// <param name="toDBName">添加的数据库名</param>
        /// <returns>大于等于0，添加成功，为单词在数据库的记录ID; 否则失败</returns>
        public int AddWord(Word word, string toDBName)
        {
            // -1 is the failure value callers are meant to test for; a non-negative value comes
            // only from the service.
            int result = -1;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // The service's number is returned as it is; per the summary, a value of 0 or more
                // is the new record id.
                result = NetService.AddWord(UserId, word, toDBName, this.CheckString);
            }
            catch
            {
            }
            return result;		
		}
        /// <summary>
        /// 修改单词
        /// </summary>
        /// <param name="word">单词对象</param>
        /// <returns>修改结果</returns>
        public bool ModifyWord(Word word)
        {
            // Modifies in DictMainDBName when no database is named.
            return ModifyWord(word, DictMainDBName);
        }
        /// <summary>
        /// 修改单词
        /// </summary>
        /// <param name="word">单词对象</param>
        /// <param name="dbName">修改的数据库名</param>
        /// <returns>修改结果</returns>
        public bool ModifyWord(Word word, string dbName)
        {
            // false is returned for every local failure as well as for a service-reported one.
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // The word object is sent whole; which fields identify the record is decided by
                // the service.
                result = NetService.ModifyWord(UserId, word, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;
		}
        /// <summary>
        /// 删除单词
        /// </summary>
        /// <param name="word">单词对象</param>
        /// <returns>删除结果</returns>
        public bool DeleteWord(Word word)
        {
            // Deletes from DictMainDBName when no database is named.
            return DeleteWord(word, DictMainDBName);
        }
        /// <summary>
        /// 删除单词
        /// </summary>
        /// <param name="word">单词对象</param>
        /// <param name="dbName">删除的数据库名</param>
        /// <returns>删除结果</returns>
        public bool DeleteWord(Word word, string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Sends the whole word object plus the database name; false if the guards fail or
                // the call throws.
                result = NetService.DeleteWord(UserId, word, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;
		}
		#endregion

		#region 术语库方法
		/// <summary>
		/// 添加术语
		/// </summary>
		/// <param name="word">术语对象（保存在术语对象的Word中）</param>
		/// <returns>大于等于0，添加成功，为术语在数据库的记录ID; 否则失败</returns>
		public int AddTerm(Word word)
		{
            // Term additions default to TermMainDBName, not the dictionary main database.
            return AddTerm(word, TermMainDBName);
		}
        /// <summary>
        /// 添加术语
        /// </summary>
        /// <param name="word">术语对象（保存在术语对象的Word中）</param>
        /// <param name="dbName">添加的数据库名</param>
        /// <returns>大于等于0，添加成功，为术语在数据库的记录ID; 否则失败</returns>
        public int AddTerm(Word word, string dbName)
        {
            // Same -1 failure value as AddWord.
            int result = -1;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // A value of 0 or more from the service is the new term's record id.
                result = NetService.AddTerm(UserId, word, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;		
		}
		/// <summary>
		/// 修改术语
		/// </summary>
		/// <param name="word">术语对象（保存在术语对象的Word中）</param>
        /// <returns>修改结果</returns>
		public bool ModifyTerm(Word word)
		{
            // Defaults to TermMainDBName.
            return ModifyTerm(word, TermMainDBName);
		}
        /// <summary>
        /// 修改术语
        /// </summary>
        /// <param name="word">术语对象（保存在术语对象的Word中）</param>
        /// <param name="dbName">修改的数据库名</param>
        /// <returns>修改结果</returns>
        public bool ModifyTerm(Word word, string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // The term travels in a Word object, as with the other term edits.
                result = NetService.ModifyTerm(UserId, word, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;		
		}
		/// <summary>
		/// 删除术语
		/// </summary>
		/// <param name="word">术语对象（保存在术语对象的Word中）</param>
        /// <returns>删除结果</returns>
		public bool DeleteTerm(Word word)
		{
            // Defaults to TermMainDBName.
            return DeleteTerm(word, TermMainDBName);
		}
        /// <summary>
        /// 删除术语
        /// </summary>
        /// <param name="word">术语对象（保存在术语对象的Word中）</param>
        /// <param name="dbName">删除的数据库名</param>
        /// <returns>删除结果</returns>
        public bool DeleteTerm(Word word, string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // false if the guards fail, the call throws or the service reports failure.
                result = NetService.DeleteTerm(UserId, word, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;
		}
        #endregion

        #region 公共方法
        /// <summary>
        /// 消除重复的单词（词名和词义均相同）
        /// </summary>
        /// <param name="words">单词数组</param>
        public void RemoveRepeatWords(ref Word[] words)
        {
            // Arrays of zero or one element are left as the same instance; a null array throws
            // here because Length is read first.
            if (words.Length <= 1)
            {
                return;
            }
            // The list keeps the first occurrence of each name and meaning pair in input order;
            // each later word is compared with every word kept so far, so the cost grows with the
            // square of the length.
            ArrayList wordsList = new ArrayList();
            Word curWord = new Word();
            Word otherWord = new Word();
            // The first word is always kept without comparison.
            wordsList.Add(words[0]);
            for (int i = 1; i < words.Length; i++)
            {
                curWord = words[i];
                bool isRepeat = false;
                for (int j = 0; j < wordsList.Count; j++)
                {
                    otherWord = (Word)wordsList[j];
                    // Both fields are trimmed and compared case-sensitively, so a null Name or
                    // Meaning throws. Example: "run"/"go", " run"/"go " and "Run"/"go" keep the
                    // first and third.
                    isRepeat = ((curWord.Name.Trim() == otherWord.Name.Trim()) &&
                                    (curWord.Meaning.Trim() == otherWord.Meaning.Trim()));
                    if (isRepeat)
                    {
                        break;
                    }
                }
                // Only words that matched no kept entry are appended, so later duplicates are
                // dropped.
                if (!isRepeat)
                {
                    wordsList.Add(words[i]);
                }
            }
            // The kept words are copied into a new array, so the caller's reference changes even
            // when nothing was removed.
            Word[] result = new Word[wordsList.Count];
            for (int i = 0; i < wordsList.Count; i++)
            {
                result[i] = (Word)wordsList[i];
            }
            words = result;

        }

        /// <summary>
        /// 判断字符串是否在字符串数组中
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="arr">字符串数组</param>
        /// <returns>判断结果</returns>
        public bool IsStringInArray(string str, string[] arr)
        {
            bool result = false;
            // A null string or null array gives false instead of throwing.
            if ((str == null) || (arr == null))
            {
                return false;
            }
            if (arr.Length < 1)
            {
                return false;
            }
            for (int i = 0; i < arr.Length; i++)
            {
                // Comparison is on trimmed values and case-sensitive; a null element in arr throws
                // here when it is reached.
                if (str.Trim() == arr[i].Trim())
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 消除重复的字符串
        /// </summary>
        /// <param name="strings">字符串数组</param>
        public void RemoveRepeatStrings(ref string[] strings)
        {
            // Zero or one element: same instance returned; a null array throws on Length.
            if (strings.Length <= 1)
            {
                return;
            }
            ArrayList stringsList = new ArrayList();
            string curString = "";
            string otherString = "";
            // The first string is kept as written, untrimmed and with its original case.
            stringsList.Add(strings[0]);
            for (int i = 1; i < strings.Length; i++)
            {
                curString = strings[i];
                bool isRepeat = false;
                for (int j = 0; j < stringsList.Count; j++)
                {
                    otherString = (string)stringsList[j];
                    // Strings equal after Trim and ToLower count as repeats. Example: "Apple", "
                    // apple" and "Pear" give "Apple" and "Pear".
                    isRepeat = (curString.Trim().ToLower() == otherString.Trim().ToLower());
                    if (isRepeat)
                    {
                        break;
                    }
                }
                if (!isRepeat)
                {
                    // The original untrimmed string is stored, not the normalized form used for
                    // comparing.
                    stringsList.Add(strings[i]);
                }
            }
            string[] result = new string[stringsList.Count];
            for (int i = 0; i < stringsList.Count; i++)
            {
                result[i] = (string)stringsList[i];
            }
            // A new array always replaces the caller's, even when no string was removed.
            strings = result;

        }

        /// <summary>
        /// 排序字符串数组
        /// </summary>
        /// <param name="strings">字符串数组</param>
        public void SortStrings(ref string[] strings)
        {
            // null or a single element leaves the reference unchanged.
            if (strings == null)
            {
                return;
            }
            if (strings.Length <= 1)
            {
                return;
            }
            // SortedList orders its keys with the default comparer, so the order follows
            // culture-sensitive string comparison.
            SortedList sortedList = new SortedList();
            for (int i = 0; i < strings.Length; i++)
            {
                try
                {
                    // Add throws on a duplicate or null key; the empty catch drops such entries,
                    // so only one copy of each string survives. Example: "b", "a", "b" gives "a",
                    // "b".
                    sortedList.Add(strings[i], null);
                }
                catch
                {
                }
            }
            // When nothing was dropped, the sorted keys are written back into the caller's own
            // array, so other references to it see the new order.
            string[] result = strings;
            // Any dropped duplicate or null shortens the result, which then needs a new array of
            // the smaller size.
            if (sortedList.Count != strings.Length)
            {
                result = new string[sortedList.Count];
            }
            for (int i = 0; i < sortedList.Count; i++)
            {
                // GetKey(i) yields the keys in ascending order, index 0 first.
                result[i] = (string)sortedList.GetKey(i);
            }
            strings = result;
        }
        #endregion
         

        #region 管理工具
        /// <summary>
        /// 设置词典数据库附加信息属性值
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <param name="key">属性名</param>
        /// <param name="infoValue">属性值</param>
        /// <returns>是否成功</returns>
        public bool SetDictDBInfoValue(string dbName, string key, string infoValue)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Key and value are sent as given; false if the guards fail or the call throws.
                result = NetService.SetDictDBInfoValue(UserId, dbName, key, infoValue, this.CheckString);
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// 设置术语库数据库附加信息属性值
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <param name="key">属性名</param>
        /// <param name="infoValue">属性值</param>
        /// <returns>是否成功</returns>
        public bool SetTermDBInfoValue(string dbName, string key, string infoValue)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Term-database counterpart of SetDictDBInfoValue with the same failure handling.
                result = NetService.SetTermDBInfoValue(UserId, dbName, key, infoValue, this.CheckString);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 建立新词典数据库
        /// </summary>
        /// <param name="db">数据库信息实体</param>
        /// <returns>是否成功</returns>
        public bool AddDictDB(model.Database db)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // The Database entity is sent whole with the user id and check string.
                result = NetService.AddDictDB(UserId, db, this.CheckString);
            }
            catch
            {
            }
            return result;
        }
        /// <summary>
        /// 建立新术语库数据库
        /// </summary>
        /// <param name="db">数据库信息实体</param>
        /// <returns>是否成功</returns>
        public bool AddTermDB(model.Database db)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Term counterpart of AddDictDB; false on any local failure.
                result = NetService.AddTermDB(UserId, db, this.CheckString);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 词典数据库是否存在
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns>是否存在</returns>
        public bool IsDictDBExists(string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Only the database name is sent here; neither UserId nor CheckString is passed.
                result = NetService.IsDictDBExists(dbName);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 术语库数据库是否存在
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns>是否存在</returns>
        public bool IsTermDBExists(string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Like IsDictDBExists, only the name is sent; false also covers "not initialized"
                // and "request failed".
                result = NetService.IsTermDBExists(dbName);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 删除词典数据库
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns>是否成功</returns>
        public bool DeleteDictDB(string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Sends user id, name and check string; false if the guards fail or the call
                // throws.
                result = NetService.DeleteDictDB(UserId, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 删除术语库数据库
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns>是否成功</returns>
        public bool DeleteTermDB(string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Term counterpart of DeleteDictDB with the same failure handling.
                result = NetService.DeleteTermDB(UserId, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;
        }


        /// <summary>
        /// 重建词典图象树
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns>是否成功</returns>
        public bool MakeDictIndex(string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // The rebuild itself runs in the service; this method only forwards the name and
                // reports its boolean.
                result = NetService.MakeDictIndex(UserId, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 重建术语库图象树
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns>是否成功</returns>
        public bool MakeTermIndex(string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Term counterpart of MakeDictIndex.
                result = NetService.MakeTermIndex(UserId, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 压缩词典数据库
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns>是否成功</returns>
        public bool CompressDictDB(string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Compression runs in the service; false also covers a disabled engine or a
                // request that threw.
                result = NetService.CompressDictDB(UserId, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 压缩术语库数据库
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns>是否成功</returns>
        public bool CompressTermDB(string dbName)
        {
            bool result = false;
            if (!IsInited)
            {
                return result;
            }
            if (!IsEnable)
            {
                return result;
            }
            try
            {
                // Term counterpart of CompressDictDB with the same failure handling.
                result = NetService.CompressTermDB(UserId, dbName, this.CheckString);
            }
            catch
            {
            }
            return result;
        }
        #endregion
    }
}
