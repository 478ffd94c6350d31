using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace ColEngine
{
	/// <summary>
	/// 一个库文件（SQLite）：表 data 存条目，表 info(key,value) 存库的语言对、说明、创建人等信息。
	/// 词典、术语库、记忆库、收集库和系统库共用。每次操作各自打开连接，文件不被占用，可随时删除或复制。
	/// </summary>
	public class DbEngine
	{
		/// <summary>
		/// 条目语言与查询的语言对相同，或条目没有语言对（两者都小于 1）
		/// </summary>
		protected const string LanWhere = "((sourcelanguage=@p0 and targetlanguage=@p1) or (sourcelanguage<1 and targetlanguage<1))";

		string _wholeName;
		string _keyColumn;
		bool _isInited = false;
		bool _isEnable = true;
		int _sourceLanguage = 0;
		int _targetLanguage = 0;
		string _description = "";

		/// <param name="wholeFileName">库文件全名</param>
		/// <param name="keyColumn">条目的主列（词典 name，句库 source），索引建在它上面</param>
		public DbEngine(string wholeFileName, string keyColumn)
		{
			_wholeName = wholeFileName;
			_keyColumn = keyColumn;
			this.ReLoadEngine();
		}

		public bool IsInited{get{return _isInited;}}
		public string WholeName{get{return _wholeName;}}
		public string Name{get{return System.IO.Path.GetFileName(_wholeName);}}
		/// <summary>
		/// 库文件所在的文件夹，末尾不带分隔符
		/// </summary>
		public string Path{get{return System.IO.Path.GetDirectoryName(_wholeName);}}
		public bool IsEnable
		{
			get{return _isEnable;}
			set{_isEnable=value;}
		}
		public int SourceLanguage{get{return _sourceLanguage;}}
		public int TargetLanguage{get{return _targetLanguage;}}
		public string Description{get{return _description;}}

		/// <summary>
		/// 重新读取库信息；文件不存在或没有表 data 时 IsInited 为 false
		/// </summary>
		public void ReLoadEngine()
		{
			_isInited = false;
			if(!File.Exists(_wholeName))return;
			try
			{
				if(Convert.ToInt32(Scalar("select count(*) from sqlite_master where type='table' and name='data'"))<1)return;
				int.TryParse(GetInfoValue("SourceLanguage"),out _sourceLanguage);
				int.TryParse(GetInfoValue("TargetLanguage"),out _targetLanguage);
				_description = GetInfoValue("Description");
				_isInited = true;
			}
			catch
			{}
		}

		public void Destroy()
		{
			_isInited = false;
		}

		#region info
		public string GetInfoValue(string key)
		{
			object val = Scalar("select value from info where key=@p0",key);
			return (val==null || val is DBNull) ? "" : val.ToString();
		}

		public void SetInfoValue(string key, string value)
		{
			Execute("insert or replace into info(key,value) values(@p0,@p1)",key,value==null ? "" : value);
		}

		public void SetSourceLanguage(int lanId)
		{
			SetInfoValue("SourceLanguage",lanId.ToString());
			_sourceLanguage = lanId;
		}

		public void SetTargetLanguage(int lanId)
		{
			SetInfoValue("TargetLanguage",lanId.ToString());
			_targetLanguage = lanId;
		}

		public void SetDescription(string desc)
		{
			SetInfoValue("Description",desc);
			_description = desc==null ? "" : desc;
		}
		#endregion

		/// <summary>
		/// 执行调用者给的 SQL。Jet 的 "update data set data.name = ..." 在 SQLite 里不能带表名，
		/// 这样失败时去掉 "data." 再执行一次。
		/// </summary>
		public bool ExecuteSQL(string sql)
		{
			try
			{
				Execute(sql);
				return true;
			}
			catch
			{
				string adapted = Regex.Replace(sql,@"\bdata\.","",RegexOptions.IgnoreCase);
				if(adapted==sql)return false;
				try
				{
					Execute(adapted);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// 在主列上建索引，并在库文件旁写出索引文件 &lt;名称&gt;.dix（排好序的条目名，一行一个）
		/// </summary>
		public bool MakeIndex()
		{
			try
			{
				Execute("create index if not exists ix_"+_keyColumn+" on data("+_keyColumn+")");
				ArrayList keys = new ArrayList();
				Read("select distinct "+_keyColumn+" from data order by "+_keyColumn,delegate(IDataRecord r){keys.Add(r[0].ToString());});
				File.WriteAllLines(System.IO.Path.ChangeExtension(_wholeName,".dix"),(string[])keys.ToArray(typeof(string)));
				return true;
			}
			catch
			{
				return false;
			}
		}

		#region sql
		/// <summary>
		/// 把文字转成 like 里按原样比较的写法（配合 escape '\'）
		/// </summary>
		protected static string LikeEscape(string text)
		{
			return text.Replace("\\","\\\\").Replace("%","\\%").Replace("_","\\_");
		}

		SqliteConnection Open()
		{
			SqliteConnection conn = new SqliteConnection("Data Source="+_wholeName);
			conn.Open();
			return conn;
		}

		/// <summary>
		/// 参数依次名为 @p0、@p1…
		/// </summary>
		static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
		{
			SqliteCommand cmd = new SqliteCommand(sql,conn);
			for(int i=0;i<args.Length;i++)
			{
				cmd.Parameters.AddWithValue("@p"+i,args[i]);
			}
			return cmd;
		}

		protected void Read(string sql, Action<IDataRecord> onRow, params object[] args)
		{
			using(SqliteConnection conn = Open())
			using(SqliteCommand cmd = Command(conn,sql,args))
			using(SqliteDataReader reader = cmd.ExecuteReader())
			{
				while(reader.Read())onRow(reader);
			}
		}

		/// <summary>
		/// 按条件（SQL 的 where 部分）按编号顺序读条目的 id 和 columns，top 小于 0 时不限条数。
		/// 列名与 T 的公有字段同名（不分大小写）。
		/// </summary>
		protected T[] SelectItems<T>(string[] columns, string sqlWhere, int top, params object[] args) where T : new()
		{
			List<T> items = new List<T>();
			string sql = "select id,"+string.Join(",",columns)+" from data where "+sqlWhere+" order by id";
			if(top>=0)sql += " limit "+top;
			Read(sql,delegate(IDataRecord r)
			{
				T item = new T();
				for(int i=0;i<r.FieldCount;i++)
				{
					FieldInfo field = Field(typeof(T),r.GetName(i));
					if(!(r[i] is DBNull))field.SetValue(item,Convert.ChangeType(r[i],field.FieldType));
				}
				items.Add(item);
			},args);
			return items.ToArray();
		}

		static FieldInfo Field(Type type, string column)
		{
			return type.GetField(column,BindingFlags.Public|BindingFlags.Instance|BindingFlags.IgnoreCase);
		}

		/// <summary>
		/// item 中与 columns 同名的字段值，依次作为参数 @p0、@p1…
		/// </summary>
		static object[] Values(string[] columns, object item)
		{
			object[] values = new object[columns.Length];
			for(int i=0;i<columns.Length;i++)values[i] = Field(item.GetType(),columns[i]).GetValue(item);
			return values;
		}

		protected object Scalar(string sql, params object[] args)
		{
			using(SqliteConnection conn = Open())
			using(SqliteCommand cmd = Command(conn,sql,args))
			{
				return cmd.ExecuteScalar();
			}
		}

		protected int Execute(string sql, params object[] args)
		{
			using(SqliteConnection conn = Open())
			using(SqliteCommand cmd = Command(conn,sql,args))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// 增加一条，返回它的编号；失败返回 -1
		/// </summary>
		protected int Insert(string[] columns, object item)
		{
			try
			{
				using(SqliteConnection conn = Open())
				{
					string[] names = new string[columns.Length];
					for(int i=0;i<names.Length;i++)names[i] = "@p"+i;
					using(SqliteCommand cmd = Command(conn,"insert into data("+string.Join(",",columns)+") values("+string.Join(",",names)+")",Values(columns,item)))
					{
						cmd.ExecuteNonQuery();
					}
					using(SqliteCommand cmd = Command(conn,"select last_insert_rowid()",new object[0]))
					{
						return Convert.ToInt32(cmd.ExecuteScalar());
					}
				}
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// 按编号修改一条，没有这一条或失败时返回 false
		/// </summary>
		protected bool Update(int id, string[] columns, object item)
		{
			object[] values = Values(columns,item);
			string[] sets = new string[columns.Length];
			for(int i=0;i<sets.Length;i++)sets[i] = columns[i]+"=@p"+i;
			object[] args = new object[values.Length+1];
			values.CopyTo(args,0);
			args[values.Length] = id;
			try
			{
				return Execute("update data set "+string.Join(",",sets)+" where id=@p"+values.Length,args)>0;
			}
			catch
			{
				return false;
			}
		}

		protected bool Delete(int id)
		{
			try
			{
				return Execute("delete from data where id=@p0",id)>0;
			}
			catch
			{
				return false;
			}
		}
		#endregion
	}
}
