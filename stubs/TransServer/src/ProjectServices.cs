// 替身：TransServer 的项目服务与稿件服务（只含客户端调用的方法）
using System.ServiceModel;
using model;
using static TransServer.Store;

namespace TransServer;

[ServiceContract(Namespace = NS)]
public class ProjectService
{
	const string NS = "http://www.solvanor.example/webservices/";

	static T[] Where<T>(int userId, string checkString, string table, string condition, params object[] args) where T : new() =>
		Auth(userId, checkString) ? Query<T>(MainDb, $"select * from {table} where " + condition, args) : [];

	static int MaxId(int userId, string checkString, string table) =>
		Auth(userId, checkString) ? Convert.ToInt32(Scalar(MainDb, $"select ifnull(max(id),0) from {table}")) : 0;

	[OperationContract(Action = NS + "getProjectById")]
	public Project getProjectById(int userId, int id, string checkString) => Where<Project>(userId, checkString, "project", "id=@p0", id).FirstOrDefault();

	[OperationContract(Action = NS + "getProjectByCondition")]
	public Project[] getProjectByCondition(int userId, string condition, string checkString) => Where<Project>(userId, checkString, "project", condition);

	[OperationContract(Action = NS + "getProStateById")]
	public ProState getProStateById(int userId, int id, string checkString) => Where<ProState>(userId, checkString, "prostate", "id=@p0", id).FirstOrDefault();

	[OperationContract(Action = NS + "getProStateByCondition")]
	public ProState[] getProStateByCondition(int userId, string condition, string checkString) => Where<ProState>(userId, checkString, "prostate", condition);

	[OperationContract(Action = NS + "getMaxProStateId")]
	public int getMaxProStateId(int userId, string checkString) => MaxId(userId, checkString, "prostate");

	/// <summary>客户端先取最大Id加1再增加，Id照收；Id 为临时值（-10000）时由服务器编号，客户端随后取最大Id</summary>
	[OperationContract(Action = NS + "addProState")]
	public bool addProState(int userId, ProState data, string checkString) => Auth(userId, checkString) && Insert(MainDb, "prostate", data, data.id > 0) > 0;

	[OperationContract(Action = NS + "modifyProState")]
	public bool modifyProState(int userId, ProState data, string checkString) => Auth(userId, checkString) && Update(MainDb, "prostate", data);

	[OperationContract(Action = NS + "getProDatabaseByCondition")]
	public ProDatabase[] getProDatabaseByCondition(int userId, string condition, string checkString) => Where<ProDatabase>(userId, checkString, "prodatabase", condition);

	[OperationContract(Action = NS + "getProMarkByCondition")]
	public ProMark[] getProMarkByCondition(int userId, string condition, string checkString) => Where<ProMark>(userId, checkString, "promark", condition);

	[OperationContract(Action = NS + "addProMark")]
	public bool addProMark(int userId, ProMark data, string checkString) => Auth(userId, checkString) && Insert(MainDb, "promark", data, data.id > 0) > 0;

	[OperationContract(Action = NS + "modifyProMark")]
	public bool modifyProMark(int userId, ProMark data, string checkString) => Auth(userId, checkString) && Update(MainDb, "promark", data);

	[OperationContract(Action = NS + "getMaxProMarkId")]
	public int getMaxProMarkId(int userId, string checkString) => MaxId(userId, checkString, "promark");

	[OperationContract(Action = NS + "deleteProMark")]
	public bool deleteProMark(int userId, ProMark data, string checkString) => Auth(userId, checkString) && Exec(MainDb, "delete from promark where id=@p0", data.id) > 0;

	[OperationContract(Action = NS + "deleteProMarkByCondition")]
	public bool deleteProMarkByCondition(int userId, string condition, string checkString) => Auth(userId, checkString) && Exec(MainDb, "delete from promark where " + condition) >= 0;

	/// <summary>
	/// 稿件位置为 "{根}\{项目Id}\{用户}\{子目录}"：找到 fromUser 的这份稿件，把文件与记录复制到 toUser 的 toUserFolder
	/// </summary>
	[OperationContract(Action = NS + "CopyUserProDocToOtherUser")]
	public bool CopyUserProDocToOtherUser(int userId, string fromUser, int proId, string fromUserFolder, string docName, string toUser, int toProId, string toUserFolder, string checkString)
	{
		if (!Auth(userId, checkString)) return false;
		string tail = $"/{proId}/{fromUser}/{fromUserFolder}".Replace('\\', '/').TrimEnd('/');
		var doc = Query<Document>(MainDb, "select * from document where docName=@p0", docName)
			.FirstOrDefault(d => d.docPosition.Replace('\\', '/').TrimEnd('/').EndsWith(tail, StringComparison.OrdinalIgnoreCase));
		if (doc == null || !File.Exists(FilePath(doc.docPosition, docName))) return false;
		string root = doc.docPosition.Replace('\\', '/').TrimEnd('/')[..^tail.Length];
		string toPos = $"{root}/{toProId}/{toUser}/{toUserFolder}".Replace('/', '\\');
		Directory.CreateDirectory(FilePath(toPos));
		File.Copy(FilePath(doc.docPosition, docName), FilePath(toPos, docName), true);
		doc.docPosition = toPos;
		doc.userName = toUser;
		doc.projectId = toProId;
		return Insert(MainDb, "document", doc, false) > 0;
	}

	[OperationContract(Action = NS + "GetIsMustDistributeTask")]
	public bool GetIsMustDistributeTask(int userId, string checkString) =>
		Auth(userId, checkString) && (string)Scalar(MainDb, "select value from settings where key='IsMustDistributeTask'") == "1";
}

/// <summary>稿件：记录在 document 表，文件在文件区的 {docPosition}/{文件名}</summary>
[ServiceContract(Namespace = NS)]
public class DocumentService
{
	const string NS = "http://www.docs-vendor.example/webservices/";

	[OperationContract(Action = NS + "getDocumentByCondition")]
	public Document[] getDocumentByCondition(int userId, string condition, string checkString) =>
		Auth(userId, checkString) ? Query<Document>(MainDb, "select * from document where " + condition) : [];

	[OperationContract(Action = NS + "getDocumentCountByCondition")]
	public int getDocumentCountByCondition(int userId, string condition, string checkString) =>
		Auth(userId, checkString) ? Convert.ToInt32(Scalar(MainDb, "select count(*) from document where " + condition)) : -1;

	[OperationContract(Action = NS + "addDocument")]
	public bool addDocument(int userId, Document data, string checkString)
	{
		if (!Auth(userId, checkString)) return false;
		if (string.IsNullOrEmpty(data.docAddDate)) data.docAddDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		return Insert(MainDb, "document", data, false) > 0;
	}

	[OperationContract(Action = NS + "deleteDocument")]
	public bool deleteDocument(int userId, Document data, string checkString) =>
		Auth(userId, checkString) && Exec(MainDb, "delete from document where id=@p0", data.id) > 0;

	[OperationContract(Action = NS + "deleteDocumentByCondition")]
	public bool deleteDocumentByCondition(int userId, string condition, string checkString) =>
		Auth(userId, checkString) && Exec(MainDb, "delete from document where " + condition) >= 0;

	[OperationContract(Action = NS + "getDocumentById")]
	public Document getDocumentById(int userId, int id, string checkString) =>
		Auth(userId, checkString) ? Query<Document>(MainDb, "select * from document where id=@p0", id).FirstOrDefault() : null;

	[OperationContract(Action = NS + "updateDocumentByCondition")]
	public bool updateDocumentByCondition(int userId, string setString, string condition, string checkString) =>
		Auth(userId, checkString) && Exec(MainDb, $"update document set {setString} where " + condition) > 0;

	/// <summary>下载文件区的 {exString}/{name}</summary>
	[OperationContract(Action = NS + "InitGetFile")]
	public string InitGetFile(int userId, TransFile transFile, string checkString, out int fileSize)
	{
		fileSize = 0;
		return Auth(userId, checkString) && SafeName(transFile.name).Length > 0 ? BeginDownload(FilePath(transFile.exString, SafeName(transFile.name)), transFile.name, out fileSize) : "-1";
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

	/// <summary>文件存到文件区的 {exString}/{name}</summary>
	[OperationContract(Action = NS + "InitTransFile")]
	public string InitTransFile(int userId, TransFile transFile, string checkString) =>
		Auth(userId, checkString) && SafeName(transFile.name).Length > 0 ? BeginUpload(FilePath(transFile.exString, SafeName(transFile.name)), transFile.name, 0) : "-1";

	[OperationContract(Action = NS + "TransFile")]
	public int TransFile(int userId, string fileName, int posBegin, int len, byte[] data, string checkString) =>
		Auth(userId, checkString) ? Write(fileName, posBegin, len, data) : -1;

	[OperationContract(Action = NS + "CancelTransFile")]
	public int CancelTransFile(int userId, string fileName, string checkString) => Auth(userId, checkString) ? End(fileName) : -1;

	[OperationContract(Action = NS + "FinalTransFile")]
	public int FinalTransFile(int userId, string fileName, string checkString) => Auth(userId, checkString) ? FinishUpload(fileName) : -1;
}
