// 替身：TransServer 的主服务、用户服务、库目录服务与文件传输服务（只含客户端调用的方法）
using System.ServiceModel;
using model;
using static TransServer.Store;

namespace TransServer;

[ServiceContract(Namespace = NS)]
public class Service
{
	const string NS = "http://www.services.example/webservices/";

	[OperationContract(Action = NS + "IsServiceReady")]
	public bool IsServiceReady() => true;

	/// <summary>返回 "用户Id|验证串"；失败时为 "-1|原因"</summary>
	[OperationContract(Action = NS + "CheckUser")]
	public string CheckUser(string userName, string password)
	{
		object id = Scalar(MainDb, "select id from users where name=@p0 and password=@p1", userName ?? "", password ?? "");
		if (id == null) return "-1|用户名或密码错误！";
		string check = (string)Scalar(MainDb, "select checkString from session where userId=@p0", id) ?? Guid.NewGuid().ToString("N");
		Exec(MainDb, "insert or replace into session (userId, checkString) values (@p0, @p1)", id, check);
		return id + "|" + check;
	}

	[OperationContract(Action = NS + "GetSettingValue")]
	public string GetSettingValue(int userId, string key, string checkString) =>
		Auth(userId, checkString) ? (string)Scalar(MainDb, "select value from settings where key=@p0", key) ?? "" : "";

	[OperationContract(Action = NS + "SetSettingValue")]
	public bool SetSettingValue(int userId, string key, string value, string checkString) =>
		Auth(userId, checkString) && Exec(MainDb, "insert or replace into settings (key, value) values (@p0, @p1)", key, value) > 0;

	[OperationContract(Action = NS + "GetAllDomain")]
	public Domain[] GetAllDomain(int userId, string checkString) => Auth(userId, checkString) ? Query<Domain>(MainDb, "select * from domain") : [];

	[OperationContract(Action = NS + "GetAllLanguage")]
	public Language[] GetAllLanguage(int userId, string checkString) => Auth(userId, checkString) ? Query<Language>(MainDb, "select * from language") : [];

	[OperationContract(Action = NS + "GetAllSpeech")]
	public Speech[] GetAllSpeech(int userId, string checkString) => Auth(userId, checkString) ? Query<Speech>(MainDb, "select * from speech") : [];

	[OperationContract(Action = NS + "GetAllLanguageInfo")]
	public LanguageInfo[] GetAllLanguageInfo(int userId, string checkString) => Auth(userId, checkString) ? Query<LanguageInfo>(MainDb, "select * from languageinfo") : [];

	/// <summary>记入在线用户与日志</summary>
	[OperationContract(Action = NS + "Login")]
	public int Login(int userId, int varInt, string varString, string checkString)
	{
		if (!Auth(userId, checkString)) return -1;
		Exec(MainDb, "insert or replace into online (userId, loginDate) values (@p0, datetime('now','localtime'))", userId);
		Exec(MainDb, "insert into log (userId, action, createDate) values (@p0, 'login', datetime('now','localtime'))", userId);
		return 1;
	}

	[OperationContract(Action = NS + "Logout")]
	public int Logout(int userId, int varInt, string varString, string checkString)
	{
		if (!Auth(userId, checkString)) return -1;
		Exec(MainDb, "delete from online where userId=@p0", userId);
		Exec(MainDb, "insert into log (userId, action, createDate) values (@p0, 'logout', datetime('now','localtime'))", userId);
		return 1;
	}

	[OperationContract(Action = NS + "getMaxOnlineUserNumber")]
	public int getMaxOnlineUserNumber(int userId, string checkString) =>
		Auth(userId, checkString) ? Convert.ToInt32(Scalar(MainDb, "select value from settings where key='MaxOnlineUserNumber'") ?? -1) : -1;

	/// <summary>数据源的数据库类型，记在设置中</summary>
	[OperationContract(Action = NS + "GetDBType")]
	public string GetDBType(int userId, string dbSourceName, string checkString) => GetSettingValue(userId, dbSourceName, checkString);

	[OperationContract(Action = NS + "CancelTransFile")]
	public int CancelTransFile(int userId, string fileName, string checkString) => Auth(userId, checkString) ? End(fileName) : -1;

	/// <summary>升级包在数据目录的 update 下</summary>
	[OperationContract(Action = NS + "UpdateInitGetFile")]
	public string UpdateInitGetFile(int userId, TransFile transFile, string checkString, out int fileSize)
	{
		fileSize = 0;
		return Auth(userId, checkString) ? BeginDownload(Path.Combine(Dir, "update", SafeName(transFile.name)), transFile.name, out fileSize) : "-1";
	}

	[OperationContract(Action = NS + "UpdateGetFileData")]
	public int UpdateGetFileData(int userId, string fileName, int posBegin, int len, string checkString, out byte[] data)
	{
		data = [];
		return Auth(userId, checkString) ? Read(fileName, posBegin, len, out data) : -1;
	}

	[OperationContract(Action = NS + "UpdateFinalGetFile")]
	public int UpdateFinalGetFile(int userId, string fileName, string checkString) => Auth(userId, checkString) ? End(fileName) : -1;

	[OperationContract(Action = NS + "UpdateCancelGetFile")]
	public int UpdateCancelGetFile(int userId, string fileName, string checkString) => Auth(userId, checkString) ? End(fileName) : -1;

	[OperationContract(Action = NS + "getCompanyByCondition")]
	public Company[] getCompanyByCondition(int userId, string condition, string checkString) =>
		Auth(userId, checkString) ? Query<Company>(MainDb, "select * from company where " + condition) : [];

	/// <summary>只读查询：第一行第一列</summary>
	[OperationContract(Action = NS + "FindForString")]
	public string FindForString(int userId, string sql, string tableName, string checkString) => FindForStrings(userId, sql, tableName, checkString).FirstOrDefault() ?? "";

	/// <summary>只读查询：各行第一列</summary>
	[OperationContract(Action = NS + "FindForStrings")]
	public string[] FindForStrings(int userId, string sql, string tableName, string checkString) =>
		Auth(userId, checkString) && (sql ?? "").TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase) ? Column(MainDb, sql) : [];

	[OperationContract(Action = NS + "CreateDir")]
	public bool CreateDir(int userId, string path, string checkString)
	{
		if (!Auth(userId, checkString)) return false;
		Directory.CreateDirectory(FilePath(path));
		return true;
	}

	[OperationContract(Action = NS + "CopyFile")]
	public bool CopyFile(int userId, string fileName, string fromDir, string toDir, string checkString)
	{
		if (!Auth(userId, checkString) || !File.Exists(FilePath(fromDir, fileName))) return false;
		Directory.CreateDirectory(FilePath(toDir));
		File.Copy(FilePath(fromDir, fileName), FilePath(toDir, fileName), true);
		return true;
	}

	[OperationContract(Action = NS + "DeleteFile")]
	public bool DeleteFile(int userId, string dir, string fileName, string checkString)
	{
		if (!Auth(userId, checkString) || !File.Exists(FilePath(dir, fileName))) return false;
		File.Delete(FilePath(dir, fileName));
		return true;
	}

	/// <summary>消息记入表 message：发送人为登录用户，stamp 为服务器时间（Ticks），取消息时按它往后取</summary>
	[OperationContract(Action = NS + "SendMessage")]
	public int SendMessage(int userId, Message msg, string checkString)
	{
		if (!Auth(userId, checkString) || msg == null) return -1;
		lock (Gate)
		{
			msg.fromUser = UserName(userId);
			msg.createDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			long id = Insert(MainDb, "message", msg, false);
			Exec(MainDb, "update message set stamp=@p0 where id=@p1", DateTime.Now.Ticks, id);
			return (int)id;
		}
	}

	/// <summary>发给 user（只能是登录用户自己）的、类型为 msgType、stamp 在 lastDate 之后的消息</summary>
	[OperationContract(Action = NS + "GetMessage")]
	public Message[] GetMessage(int userId, string user, int msgType, long lastDate, string checkString, out long rLastDate)
	{
		rLastDate = lastDate;
		if (!Auth(userId, checkString) || !string.Equals(user, UserName(userId), StringComparison.OrdinalIgnoreCase)) return [];
		const string where = " from message where toUser=@p0 and types=@p1 and stamp>@p2";
		rLastDate = Convert.ToInt64(Scalar(MainDb, "select ifnull(max(stamp),@p2)" + where, user, msgType, lastDate));
		return Query<Message>(MainDb, "select *" + where + " order by stamp", user, msgType, lastDate);
	}

	static string UserName(int userId) => (string)Scalar(MainDb, "select name from users where id=@p0", userId) ?? "";

	/// <summary>邮件记入发件箱表 mail</summary>
	[OperationContract(Action = NS + "SendMail")]
	public bool SendMail(int userId, string to, string subject, string body, string checkString) =>
		Auth(userId, checkString) && Exec(MainDb, "insert into mail (fromUserId, toAddress, subject, body, createDate) values (@p0, @p1, @p2, @p3, datetime('now','localtime'))", userId, to, subject, body) > 0;
}

[ServiceContract(Namespace = NS)]
public class UserService
{
	const string NS = "http://www.services.example/webservices/";

	[OperationContract(Action = NS + "GetUserById")]
	public User GetUserById(int userId, int id, string checkString) =>
		Auth(userId, checkString) ? Query<User>(MainDb, "select * from users where id=@p0", id).FirstOrDefault() : null;

	[OperationContract(Action = NS + "GetUserRightsByUserId")]
	public Right[] GetUserRightsByUserId(int userId, int id, string checkString) =>
		Auth(userId, checkString) ? Query<Right>(MainDb, "select * from rights where userId=@p0", id) : [];

	[OperationContract(Action = NS + "GetUserByCondition")]
	public User[] GetUserByCondition(int userId, string condition, string checkString) =>
		Auth(userId, checkString) ? Query<User>(MainDb, "select * from users where " + condition) : [];

	[OperationContract(Action = NS + "GetAllUser")]
	public User[] GetAllUser(int userId, string checkString) => GetUserByCondition(userId, "1=1", checkString);

	[OperationContract(Action = NS + "GetAllUserFromCatch")]
	public User[] GetAllUserFromCatch(int userId, string checkString) => GetUserByCondition(userId, "1=1", checkString);

	[OperationContract(Action = NS + "getAllOnlineUserNames")]
	public string getAllOnlineUserNames(int userId, string checkString) =>
		Auth(userId, checkString) ? string.Join(",", Column(MainDb, "select name from users join online on online.userId=users.id")) : "";

	[OperationContract(Action = NS + "GetIsUserMustTransWithProject")]
	public bool GetIsUserMustTransWithProject(int userId, string id, string checkString) =>
		Auth(userId, checkString) && Convert.ToInt32(Scalar(MainDb, "select mustTransWithProject from users where id=@p0", id) ?? 0) == 1;

	[OperationContract(Action = NS + "IsUserHasRight")]
	public bool IsUserHasRight(int userId, int id, string rightCode, string checkString) =>
		Auth(userId, checkString) && Scalar(MainDb, "select 1 from rights where userId=@p0 and rightCode=@p1 and rightValue=1", id, rightCode) != null;
}

[ServiceContract(Namespace = NS)]
public class DBService
{
	const string NS = "http://www.services.example/webservices/";

	static Database[] Dbs(int userId, string checkString, int kind, string lans = "", params object[] args) =>
		Auth(userId, checkString) ? Query<Database>(MainDb, "select * from dbs where enabled=1 and kind=" + kind + lans, args) : [];

	const string Lans = " and SourceLanguage=@p0 and TargetLanguage=@p1";

	[OperationContract(Action = NS + "GetAllEnabledDictDatabasesNoExInfo")]
	public Database[] GetAllEnabledDictDatabasesNoExInfo(int userId, string checkString) => Dbs(userId, checkString, 1);

	[OperationContract(Action = NS + "GetAllEnabledTermDatabasesNoExInfo")]
	public Database[] GetAllEnabledTermDatabasesNoExInfo(int userId, string checkString) => Dbs(userId, checkString, 2);

	[OperationContract(Action = NS + "GetAllEnabledMemDatabasesNoExInfo")]
	public Database[] GetAllEnabledMemDatabasesNoExInfo(int userId, string checkString) => Dbs(userId, checkString, 3);

	[OperationContract(Action = NS + "GetAllEnabledDictDatabaseNoExInfo")]
	public Database[] GetAllEnabledDictDatabaseNoExInfo(int userId, int sourceLan, int targetLan, string checkString) => Dbs(userId, checkString, 1, Lans, sourceLan, targetLan);

	[OperationContract(Action = NS + "GetAllEnabledTermDatabaseNoExInfo")]
	public Database[] GetAllEnabledTermDatabaseNoExInfo(int userId, int sourceLan, int targetLan, string checkString) => Dbs(userId, checkString, 2, Lans, sourceLan, targetLan);

	[OperationContract(Action = NS + "GetAllEnabledMemDatabaseNoExInfo")]
	public Database[] GetAllEnabledMemDatabaseNoExInfo(int userId, int sourceLan, int targetLan, string checkString) => Dbs(userId, checkString, 3, Lans, sourceLan, targetLan);

	[OperationContract(Action = NS + "GetAllLoadedDictDatabaseNames")]
	public string GetAllLoadedDictDatabaseNames(int userId, string checkString) => string.Join(";", Dbs(userId, checkString, 1).Select(d => d.name));

	[OperationContract(Action = NS + "GetAllLoadedTermDatabaseNames")]
	public string GetAllLoadedTermDatabaseNames(int userId, string checkString) => string.Join(";", Dbs(userId, checkString, 2).Select(d => d.name));

	[OperationContract(Action = NS + "GetAllLoadedMemDatabaseNames")]
	public string GetAllLoadedMemDatabaseNames(int userId, string checkString) => string.Join(";", Dbs(userId, checkString, 3).Select(d => d.name));

	/// <summary>库描述信息：key 为 dbs 表的列名（createuser、createdate、description、remark）</summary>
	[OperationContract(Action = NS + "GetTermDBInfoValue")]
	public string GetTermDBInfoValue(int userId, string dbName, string key, string checkString) =>
		Auth(userId, checkString) && DictService.InfoKeys.Contains(key, StringComparer.OrdinalIgnoreCase)
			? Convert.ToString(Scalar(MainDb, $"select {key} from dbs where name=@p0 and kind=2", dbName)) ?? "" : "";
}

/// <summary>库文件的上传与下载（类别 1 词典、2 术语库、3 记忆库）；上传完成的库登记到库目录</summary>
[ServiceContract(Namespace = NS)]
public class DataFileService
{
	const string NS = "http://tempuri.org/";

	[OperationContract(Action = NS + "InitTransFile")]
	public string InitTransFile(int userId, TransFile transFile, string checkString)
	{
		if (!Auth(userId, checkString) || SafeName(transFile.name).Length < 1 || transFile.types is < 1 or > 3) return "-1";
		string name = SafeName(transFile.name);
		return BeginUpload(LibPath(name), name, transFile.types, () =>
		{
			Exec(MainDb, "insert or ignore into dbs (name, kind, createUser, createDate) values (@p0, @p1, @p2, datetime('now','localtime'))", name, transFile.types, transFile.fromUser);
			Exec(MainDb, "update dbs set SourceLanguage=coalesce(@p1, SourceLanguage), TargetLanguage=coalesce(@p2, TargetLanguage), Description=coalesce(@p3, Description) where name=@p0",
				name, LibInfo(name, "SourceLanguage"), LibInfo(name, "TargetLanguage"), LibInfo(name, "Description"));
		});
	}

	/// <summary>客户端库文件表 info 中的一项（缺表或缺项时为 null）</summary>
	static object LibInfo(string name, string key)
	{
		try { return Scalar(LibPath(name), "select value from info where key=@p0", key); }
		catch (Microsoft.Data.Sqlite.SqliteException) { return null; }
	}

	[OperationContract(Action = NS + "TransFile")]
	public int TransFile(int userId, string fileName, int posBegin, int len, byte[] data, string checkString) =>
		Auth(userId, checkString) ? Write(fileName, posBegin, len, data) : -1;

	[OperationContract(Action = NS + "CancelTransFile")]
	public int CancelTransFile(int userId, string fileName, string checkString) => Auth(userId, checkString) ? End(fileName) : -1;

	[OperationContract(Action = NS + "FinalTransFile")]
	public int FinalTransFile(int userId, string fileName, string checkString) => Auth(userId, checkString) ? FinishUpload(fileName) : -1;

	[OperationContract(Action = NS + "InitGetFile")]
	public string InitGetFile(int userId, TransFile transFile, string checkString, out int fileSize)
	{
		fileSize = 0;
		bool known = Scalar(MainDb, "select 1 from dbs where name=@p0 and kind=@p1", SafeName(transFile.name), transFile.types) != null;
		return Auth(userId, checkString) && known ? BeginDownload(LibPath(transFile.name), SafeName(transFile.name), out fileSize) : "-1";
	}

	[OperationContract(Action = NS + "GetFileData")]
	public int GetFileData(int userId, string fileName, int posBegin, int len, string checkString, out byte[] data)
	{
		data = [];
		return Auth(userId, checkString) ? Read(fileName, posBegin, len, out data) : -1;
	}

	[OperationContract(Action = NS + "CancelGetFile")]
	public int CancelGetFile(int userId, string fileName, string checkString) => Auth(userId, checkString) ? End(fileName) : -1;

	[OperationContract(Action = NS + "FinalGetFile")]
	public int FinalGetFile(int userId, string fileName, string checkString) => Auth(userId, checkString) ? End(fileName) : -1;
}
