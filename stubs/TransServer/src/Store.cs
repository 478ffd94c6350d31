// 替身：TransServer 的数据存储。主库 main.db（用户、设置、项目、稿件……）与每个词典/术语库/记忆库各一个
// SQLite 文件（表 data），都在数据目录下；客户端送来的条件（SQL WHERE 片段）直接交给 SQLite 执行。
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace TransServer;

public static class Store
{
	public static string Dir = "";
	public static readonly object Gate = new();
	public static string MainDb => Path.Combine(Dir, "main.db");
	public static string LibPath(string name) => Path.Combine(Dir, "libs", SafeName(name));
	public static string FilesDir => Path.Combine(Dir, "files");

	/// <summary>首次启动：执行数据文件，主库段之后的 "-- lib 名称" 段写入对应的库，"-- file 位置/文件名" 段的文字存为文件区的文件</summary>
	public static void Init(string dir, string dataFile)
	{
		Dir = Path.GetFullPath(dir);
		Directory.CreateDirectory(Path.Combine(Dir, "libs"));
		Directory.CreateDirectory(Path.Combine(Dir, "tmp"));
		Directory.CreateDirectory(Path.Combine(Dir, "update"));
		Directory.CreateDirectory(FilesDir);
		if (File.Exists(MainDb)) return;
		string[] sections = System.Text.RegularExpressions.Regex.Split(File.ReadAllText(dataFile), "\n-- (?=lib |file )");
		Exec(MainDb, sections[0]);
		foreach (var db in Query<model.Database>(MainDb, "select * from dbs"))
			CreateLib(db.name);
		foreach (string s in sections.Skip(1))
		{
			int nl = s.IndexOf('\n');
			string head = s[..nl].Trim();
			if (head.StartsWith("file "))
			{
				string file = FilePath(head[5..]);
				Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
				File.WriteAllText(file, s[(nl + 1)..].TrimEnd());
			}
			else Exec(LibPath(head[4..]), s[(nl + 1)..]);
		}
	}

	/// <summary>名称只取文件名部分，防止越出数据目录</summary>
	public static string SafeName(string name) => Path.GetFileName((name ?? "").Replace('\\', '/').Trim());

	/// <summary>服务器文件区内的相对路径（接受 \ 与 /，不许 ..）</summary>
	public static string FilePath(params string[] parts)
	{
		string rel = string.Join('/', parts.Select(p => (p ?? "").Replace('\\', '/').Trim('/')).Where(p => p.Length > 0));
		if (rel.Split('/').Contains("..")) throw new ArgumentException("bad path");
		return Path.Combine(FilesDir, rel);
	}

	/// <summary>库的类别：1 词典，2 术语库，3 记忆库</summary>
	public static Type EntryType(int kind) => kind == 3 ? typeof(model.Sent) : typeof(model.Word);

	public static void CreateLib(string name)
	{
		int kind = Convert.ToInt32(Scalar(MainDb, "select kind from dbs where name=@p0", name) ?? 0);
		if (kind == 0 && name == ColLibName) kind = 3;
		var cols = Members(EntryType(kind)).Where(m => m.Name is not ("Id" or "Similarity" or "VarInt" or "VarString"))
			.Select(m => m.Name + (MemberType(m) == typeof(string) ? " TEXT default ''" : " NUMERIC default 0"));
		Exec(LibPath(name), "create table if not exists data (Id INTEGER PRIMARY KEY AUTOINCREMENT, " + string.Join(", ", cols) + ")");
	}

	public const string ColLibName = "colsent.mem";

	/// <summary>库名串（逗号或分号分开，"-1" 为该类的全部库）→ 存在的库名</summary>
	public static string[] LibNames(int kind, string names)
	{
		var all = Query<model.Database>(MainDb, "select * from dbs where kind=@p0 and enabled=1", kind).Select(d => d.name).ToArray();
		if ((names ?? "-1").Trim() == "-1") return all;
		return names.Split(',', ';').Select(n => n.Trim()).Where(n => all.Contains(n, StringComparer.OrdinalIgnoreCase)).ToArray();
	}

	// ---- 会话 ----
	/// <summary>用户Id与验证串是否是登录时发出的那一对</summary>
	public static bool Auth(int userId, string checkString) =>
		Convert.ToInt64(Scalar(MainDb, "select count(*) from session where userId=@p0 and checkString=@p1", userId, checkString ?? "")) > 0;

	// ---- SQL ----
	static SqliteConnection Open(string file)
	{
		var c = new SqliteConnection("Data Source=" + file + ";Pooling=False");
		c.Open();
		return c;
	}

	static SqliteCommand Command(SqliteConnection c, string sql, object[] args)
	{
		var cmd = c.CreateCommand();
		cmd.CommandText = sql;
		for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
		return cmd;
	}

	public static int Exec(string file, string sql, params object[] args)
	{
		lock (Gate) { using var c = Open(file); return Command(c, sql, args).ExecuteNonQuery(); }
	}

	public static object Scalar(string file, string sql, params object[] args)
	{
		lock (Gate) { using var c = Open(file); var r = Command(c, sql, args).ExecuteScalar(); return r is DBNull ? null : r; }
	}

	/// <summary>各行第一列的值</summary>
	public static string[] Column(string file, string sql, params object[] args)
	{
		lock (Gate)
		{
			using var c = Open(file);
			using var r = Command(c, sql, args).ExecuteReader();
			var list = new List<string>();
			while (r.Read()) list.Add(r.IsDBNull(0) ? "" : Convert.ToString(r.GetValue(0)));
			return list.ToArray();
		}
	}

	/// <summary>查询结果按列名（不分大小写）填入对象的同名成员</summary>
	public static T[] Query<T>(string file, string sql, params object[] args) where T : new()
	{
		lock (Gate)
		{
			using var c = Open(file);
			using var r = Command(c, sql, args).ExecuteReader();
			var members = Members(typeof(T)).ToDictionary(m => m.Name, StringComparer.OrdinalIgnoreCase);
			var list = new List<T>();
			while (r.Read())
			{
				object o = new T();
				for (int i = 0; i < r.FieldCount; i++)
					if (members.TryGetValue(r.GetName(i), out var m) && !r.IsDBNull(i))
						SetValue(m, o, r.GetValue(i));
				list.Add((T)o);
			}
			return list.ToArray();
		}
	}

	/// <summary>在若干库的表 data 中查询；读不了的库（如上传的不是库文件）跳过</summary>
	public static IEnumerable<(T item, string db)> FromLibs<T>(IEnumerable<string> libs, string where, params object[] args) where T : new() =>
		libs.SelectMany(db =>
		{
			try { return Query<T>(LibPath(db), "select * from data where " + where, args).Select(x => (x, db)); }
			catch (SqliteException) { return []; }
		});

	/// <summary>把对象的成员写入表中同名的列，返回新行的 rowid</summary>
	public static long Insert(string file, string table, object o, bool withId)
	{
		var cols = Columns(file, table);
		var ms = Members(o.GetType()).Where(m => cols.Contains(m.Name) && (withId || !m.Name.Equals("id", StringComparison.OrdinalIgnoreCase))).ToArray();
		string sql = $"insert into {table} ({string.Join(",", ms.Select(m => m.Name))}) values ({string.Join(",", ms.Select((m, i) => "@p" + i))}); select last_insert_rowid()";
		return Convert.ToInt64(Scalar(file, sql, ms.Select(m => GetValue(m, o)).ToArray()));
	}

	/// <summary>按 id 列更新对象的其它成员</summary>
	public static bool Update(string file, string table, object o)
	{
		var cols = Columns(file, table);
		var ms = Members(o.GetType()).Where(m => cols.Contains(m.Name)).ToArray();
		var id = ms.First(m => m.Name.Equals("id", StringComparison.OrdinalIgnoreCase));
		var set = ms.Where(m => m != id).ToArray();
		string sql = $"update {table} set {string.Join(",", set.Select((m, i) => m.Name + "=@p" + i))} where id=@p{set.Length}";
		return Exec(file, sql, set.Select(m => GetValue(m, o)).Append(GetValue(id, o)).ToArray()) > 0;
	}

	static HashSet<string> Columns(string file, string table) =>
		new(Column(file, $"select name from pragma_table_info('{table}')"), StringComparer.OrdinalIgnoreCase);

	static IEnumerable<MemberInfo> Members(Type t) =>
		t.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
			.Concat(t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite));

	static Type MemberType(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;

	static object GetValue(MemberInfo m, object o) => m is FieldInfo f ? f.GetValue(o) : ((PropertyInfo)m).GetValue(o);

	static void SetValue(MemberInfo m, object o, object v)
	{
		Type t = MemberType(m);
		object value = t == typeof(bool) ? Convert.ToInt64(v) != 0 : Convert.ChangeType(v, t);
		if (m is FieldInfo f) f.SetValue(o, value); else ((PropertyInfo)m).SetValue(o, value);
	}

	// ---- 分块传输 ----
	/// <summary>一次上传或下载：Path 为最终文件（上传时先写入 Temp）</summary>
	public class Transfer
	{
		public string Path = "", Temp = "";
		public int Size, Kind;
		public string Name = "";
		public Action Done;
	}

	public static readonly ConcurrentDictionary<string, Transfer> Transfers = new();

	/// <summary>开始上传，返回 "传输号|文件名"</summary>
	public static string BeginUpload(string path, string name, int kind, Action done = null)
	{
		string id = Guid.NewGuid().ToString("N") + "|" + name;
		var t = new Transfer { Path = path, Temp = System.IO.Path.Combine(Dir, "tmp", id[..32]), Name = name, Kind = kind, Done = done };
		File.WriteAllBytes(t.Temp, []);
		Transfers[id] = t;
		return id;
	}

	/// <summary>写入一块，返回已收到的字节位置；-2 为已取消</summary>
	public static int Write(string id, int pos, int len, byte[] data)
	{
		if (!Transfers.TryGetValue(id ?? "", out var t) || t.Temp == "") return -2;
		using var fs = new FileStream(t.Temp, FileMode.Open);
		fs.Position = pos;
		fs.Write(data, 0, Math.Min(len, data?.Length ?? 0));
		return pos + Math.Min(len, data?.Length ?? 0);
	}

	/// <summary>完成上传：临时文件成为最终文件</summary>
	public static int FinishUpload(string id)
	{
		if (!Transfers.TryRemove(id ?? "", out var t) || t.Temp == "") return -2;
		Directory.CreateDirectory(System.IO.Path.GetDirectoryName(t.Path));
		File.Move(t.Temp, t.Path, true);
		t.Done?.Invoke();
		return 1;
	}

	/// <summary>开始下载，返回传输号，文件不存在时为 "-1"</summary>
	public static string BeginDownload(string path, string name, out int size)
	{
		size = 0;
		if (!File.Exists(path)) return "-1";
		size = (int)new FileInfo(path).Length;
		string id = Guid.NewGuid().ToString("N") + "|" + name;
		Transfers[id] = new Transfer { Path = path, Size = size, Name = name };
		return id;
	}

	/// <summary>读出一块，返回已取得的字节总数；-2 为已取消</summary>
	public static int Read(string id, int pos, int len, out byte[] data)
	{
		data = [];
		if (!Transfers.TryGetValue(id ?? "", out var t) || t.Temp != "") return -2;
		using var fs = File.OpenRead(t.Path);
		int n = (int)Math.Max(0, Math.Min(len, fs.Length - pos));
		data = new byte[n];
		fs.Position = pos;
		fs.ReadExactly(data, 0, n);
		return pos + n;
	}

	/// <summary>结束或取消一次传输（上传时删去临时文件）</summary>
	public static int End(string id)
	{
		if (!Transfers.TryRemove(id ?? "", out var t)) return -2;
		if (t.Temp != "") File.Delete(t.Temp);
		return 1;
	}
}
