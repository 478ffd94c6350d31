// 替身：TransServer 的词典/术语库服务与句库服务（只含客户端调用的方法）
using System.ServiceModel;
using model;
using static TransServer.Store;

namespace TransServer;

[ServiceContract(Namespace = NS)]
public class DictService
{
	const string NS = "http://www.services.example/webservices/";

	/// <summary>可读写的库描述信息（dbs 表的列）</summary>
	public static readonly string[] InfoKeys = ["Description", "remark", "createUser", "createDate"];

	/// <summary>在若干库中查询，结果标明来自网络（VarInt=1000）与所在库（VarString）</summary>
	static Word[] Find(int kind, string names, string where, params object[] args) =>
		FromLibs<Word>(LibNames(kind, names), where, args).Select(r =>
		{
			r.item.VarInt = 1000;
			r.item.VarString = r.db;
			r.item.Types = kind == 2 ? 2 : 1;
			return r.item;
		}).ToArray();

	static string Like(string name) => (name ?? "").Trim().Replace("*", "%");

	const string Pair = " and SourceLanguage=@p1 and TargetLanguage=@p2";

	/// <summary>按词名查询（* 为通配符），可含术语库</summary>
	[OperationContract(Action = NS + "SearchWord")]
	public Word[] SearchWord(int userId, string name, int sourceLan, int targetLan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames, string checkString)
	{
		if (!Auth(userId, checkString)) return [];
		var words = Find(1, dictDBNames, "Name like @p0" + Pair, Like(name), sourceLan, targetLan);
		return isIncludeTerm ? words.Concat(Find(2, termDBNames, "Name like @p0" + Pair, Like(name), sourceLan, targetLan)).ToArray() : words;
	}

	/// <summary>找出原文中出现的术语</summary>
	[OperationContract(Action = NS + "SearchTermsBySource")]
	public Word[] SearchTermsBySource(int userId, string source, int sourceLan, int targetLan, bool isIncludeSystem, string termDBNames, string checkString) =>
		Auth(userId, checkString) ? Find(2, termDBNames, "length(Name)>0 and instr(lower(@p0), lower(Name))>0" + Pair, source ?? "", sourceLan, targetLan) : [];

	[OperationContract(Action = NS + "GetWordsByCondition")]
	public Word[] GetWordsByCondition(int userId, string condition, string dbName, string checkString) =>
		Auth(userId, checkString) ? Find(1, dbName, condition) : [];

	[OperationContract(Action = NS + "GetTermsByCondition")]
	public Word[] GetTermsByCondition(int userId, string condition, string dbName, string checkString) =>
		Auth(userId, checkString) ? Find(2, dbName, condition) : [];

	/// <summary>以 name 开头的词名索引</summary>
	[OperationContract(Action = NS + "GetWordIndexNames")]
	public string[] GetWordIndexNames(int userId, string name, int sourceLan, int targetLan, bool isIncludeSystem, bool isIncludeTerm, string dictDBNames, string termDBNames, string checkString)
	{
		if (!Auth(userId, checkString)) return [];
		var words = Find(1, dictDBNames, "Name like @p0" + Pair, (name ?? "").Trim() + "%", sourceLan, targetLan).AsEnumerable();
		if (isIncludeTerm) words = words.Concat(Find(2, termDBNames, "Name like @p0" + Pair, (name ?? "").Trim() + "%", sourceLan, targetLan));
		return words.Select(w => w.Name).Distinct(StringComparer.OrdinalIgnoreCase).Order().Take(100).ToArray();
	}

	static int Add(int kind, int userId, Word word, string dbName, string checkString) =>
		Auth(userId, checkString) && LibNames(kind, dbName).Length == 1 ? (int)Insert(LibPath(dbName), "data", word, false) : -1;

	static bool Modify(int kind, int userId, Word word, string dbName, string checkString) =>
		Auth(userId, checkString) && LibNames(kind, dbName).Length == 1 && Update(LibPath(dbName), "data", word);

	[OperationContract(Action = NS + "AddWord")]
	public int AddWord(int userId, Word word, string dbName, string checkString) => Add(1, userId, word, dbName, checkString);

	[OperationContract(Action = NS + "AddTerm")]
	public int AddTerm(int userId, Word word, string dbName, string checkString) => Add(2, userId, word, dbName, checkString);

	[OperationContract(Action = NS + "ModifyWord")]
	public bool ModifyWord(int userId, Word word, string dbName, string checkString) => Modify(1, userId, word, dbName, checkString);

	[OperationContract(Action = NS + "ModifyTerm")]
	public bool ModifyTerm(int userId, Word word, string dbName, string checkString) => Modify(2, userId, word, dbName, checkString);

	/// <summary>库是否存在（任何类别）</summary>
	public static bool LibExists(string dbName, int kind) => Scalar(MainDb, "select 1 from dbs where name=@p0 and kind=@p1", SafeName(dbName), kind) != null;

	[OperationContract(Action = NS + "IsDictDBExists")]
	public bool IsDictDBExists(string dbName) => LibExists(dbName, 1);

	[OperationContract(Action = NS + "IsTermDBExists")]
	public bool IsTermDBExists(string dbName) => LibExists(dbName, 2);

	/// <summary>登记并建立新库</summary>
	public static bool AddLib(int userId, Database db, string checkString, int kind)
	{
		if (!Auth(userId, checkString) || SafeName(db.name).Length < 1 || Scalar(MainDb, "select 1 from dbs where name=@p0", SafeName(db.name)) != null) return false;
		db.name = SafeName(db.name);
		Insert(MainDb, "dbs", db, true);
		Exec(MainDb, "update dbs set kind=@p0 where name=@p1", kind, db.name);
		CreateLib(db.name);
		return true;
	}

	/// <summary>删去库的登记与库文件</summary>
	public static bool DeleteLib(int userId, string dbName, string checkString, int kind)
	{
		if (!Auth(userId, checkString) || Exec(MainDb, "delete from dbs where name=@p0 and kind=@p1", SafeName(dbName), kind) < 1) return false;
		File.Delete(LibPath(dbName));
		return true;
	}

	/// <summary>为词名（句子原文）建索引</summary>
	public static bool MakeIndex(int userId, string dbName, string checkString, int kind)
	{
		if (!Auth(userId, checkString) || !LibExists(dbName, kind)) return false;
		Exec(LibPath(dbName), kind == 3 ? "create index if not exists ix_source on data(Source)" : "create index if not exists ix_name on data(Name)");
		return true;
	}

	[OperationContract(Action = NS + "AddDictDB")]
	public bool AddDictDB(int userId, Database db, string checkString) => AddLib(userId, db, checkString, 1);

	[OperationContract(Action = NS + "AddTermDB")]
	public bool AddTermDB(int userId, Database db, string checkString) => AddLib(userId, db, checkString, 2);

	[OperationContract(Action = NS + "DeleteDictDB")]
	public bool DeleteDictDB(int userId, string dbName, string checkString) => DeleteLib(userId, dbName, checkString, 1);

	[OperationContract(Action = NS + "DeleteTermDB")]
	public bool DeleteTermDB(int userId, string dbName, string checkString) => DeleteLib(userId, dbName, checkString, 2);

	[OperationContract(Action = NS + "MakeDictIndex")]
	public bool MakeDictIndex(int userId, string dbName, string checkString) => MakeIndex(userId, dbName, checkString, 1);

	[OperationContract(Action = NS + "MakeTermIndex")]
	public bool MakeTermIndex(int userId, string dbName, string checkString) => MakeIndex(userId, dbName, checkString, 2);

	static bool SetInfo(int kind, int userId, string dbName, string key, string infoValue, string checkString) =>
		Auth(userId, checkString) && InfoKeys.Contains(key, StringComparer.OrdinalIgnoreCase)
			&& Exec(MainDb, $"update dbs set {key}=@p0 where name=@p1 and kind=@p2", infoValue, dbName, kind) > 0;

	[OperationContract(Action = NS + "SetDictDBInfoValue")]
	public bool SetDictDBInfoValue(int userId, string dbName, string key, string infoValue, string checkString) => SetInfo(1, userId, dbName, key, infoValue, checkString);

	[OperationContract(Action = NS + "SetTermDBInfoValue")]
	public bool SetTermDBInfoValue(int userId, string dbName, string key, string infoValue, string checkString) => SetInfo(2, userId, dbName, key, infoValue, checkString);
}

[ServiceContract(Namespace = NS)]
public class SentService
{
	const string NS = "http://www.services.example/webservices/";

	static Sent[] Find(string[] libs, string where, params object[] args) =>
		FromLibs<Sent>(libs, where, args).Select(r =>
		{
			r.item.VarInt = 1000;
			r.item.VarString = r.db;
			return r.item;
		}).ToArray();

	const string Pair = " and SourceLanguage=@p1 and TargetLanguage=@p2";

	/// <summary>原文中包含 source 的句子</summary>
	[OperationContract(Action = NS + "GetIncludeSents")]
	public Sent[] GetIncludeSents(int userId, string source, int sourceLan, int targetLan, int top, bool isIncludeSystem, string memDBNames, string checkString) =>
		Auth(userId, checkString) && (source ?? "").Trim().Length > 0
			? Find(LibNames(3, memDBNames), "instr(lower(Source), lower(@p0))>0" + Pair, source.Trim(), sourceLan, targetLan).Take(top).ToArray() : [];

	/// <summary>相似度（按字符的编辑距离，0-100）不低于 similarity 的句子，相似度高者在前</summary>
	[OperationContract(Action = NS + "GetMatchSents")]
	public Sent[] GetMatchSents(int userId, string source, int sourceLan, int targetLan, int similarity, int top, bool isIncludeSystem, string memDBNames, string checkString)
	{
		if (!Auth(userId, checkString)) return [];
		var sents = Find(LibNames(3, memDBNames), "1=1" + Pair, "", sourceLan, targetLan);
		foreach (var s in sents) s.Similarity = Similarity(source ?? "", s.Source ?? "");
		return sents.Where(s => s.Similarity >= similarity).OrderByDescending(s => s.Similarity).Take(top).ToArray();
	}

	static int Similarity(string a, string b)
	{
		a = a.Trim().ToLowerInvariant();
		b = b.Trim().ToLowerInvariant();
		int n = Math.Max(a.Length, b.Length);
		if (n == 0) return 100;
		var d = new int[b.Length + 1];
		for (int j = 0; j <= b.Length; j++) d[j] = j;
		for (int i = 1; i <= a.Length; i++)
		{
			int prev = d[0];
			d[0] = i;
			for (int j = 1; j <= b.Length; j++)
			{
				int cur = d[j];
				d[j] = Math.Min(Math.Min(d[j] + 1, d[j - 1] + 1), prev + (a[i - 1] == b[j - 1] ? 0 : 1));
				prev = cur;
			}
		}
		return 100 * (n - d[b.Length]) / n;
	}

	[OperationContract(Action = NS + "AddSent")]
	public int AddSent(int userId, Sent sent, string dbName, string checkString) =>
		Auth(userId, checkString) && LibNames(3, dbName).Length == 1 ? (int)Insert(LibPath(dbName), "data", sent, false) : -1;

	/// <summary>收集库（不在库目录中）</summary>
	[OperationContract(Action = NS + "AddColSent")]
	public int AddColSent(int userId, Sent sent, string checkString)
	{
		if (!Auth(userId, checkString)) return -1;
		CreateLib(ColLibName);
		return (int)Insert(LibPath(ColLibName), "data", sent, false);
	}

	[OperationContract(Action = NS + "ModifySent")]
	public bool ModifySent(int userId, Sent sent, string dbName, string checkString) =>
		Auth(userId, checkString) && LibNames(3, dbName).Length == 1 && Update(LibPath(dbName), "data", sent);

	[OperationContract(Action = NS + "DeleteSent")]
	public bool DeleteSent(int userId, Sent sent, string dbName, string checkString) =>
		Auth(userId, checkString) && LibNames(3, dbName).Length == 1 && Exec(LibPath(dbName), "delete from data where Id=@p0", sent.Id) > 0;

	[OperationContract(Action = NS + "GetSentsByCondition")]
	public Sent[] GetSentsByCondition(int userId, string condition, string dbName, string checkString) =>
		Auth(userId, checkString) ? Find(LibNames(3, dbName), condition) : [];

	[OperationContract(Action = NS + "IsMemDBExists")]
	public bool IsMemDBExists(string dbName) => DictService.LibExists(dbName, 3);

	[OperationContract(Action = NS + "AddMemDB")]
	public bool AddMemDB(int userId, Database db, string checkString) => DictService.AddLib(userId, db, checkString, 3);

	[OperationContract(Action = NS + "DeleteMemDB")]
	public bool DeleteMemDB(int userId, string dbName, string checkString) => DictService.DeleteLib(userId, dbName, checkString, 3);

	[OperationContract(Action = NS + "MakeMemIndex")]
	public bool MakeMemIndex(int userId, string dbName, string checkString) => DictService.MakeIndex(userId, dbName, checkString, 3);
}
