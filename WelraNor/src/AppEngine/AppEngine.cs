using System;
using System.Collections;
using Mono.Data.Sqlite;
using model;

namespace AppEngine
{
	/// <summary>
	/// 应用程序数据引擎：读写 data\app\app.dat（SQLite），
	/// 其中有设置项(setting)、语种(language)、语种信息(languageinfo)、领域(domain)和词性(speech)。
	/// </summary>
	public class AppEngine
	{
		private string _connStr;

		public AppEngine(string path, string fileName)
		{
			_connStr = "Data Source=" + System.IO.Path.Combine(path, fileName);
		}

		/// <summary>
		/// 取得设置值，没有该设置时返回 ""
		/// </summary>
		public string GetSettingValue(string key)
		{
			ArrayList rows = Query("select value from setting where key=@p0", key);
			if (rows.Count < 1) return "";
			object val = ((object[])rows[0])[0];
			return val is DBNull ? "" : (string)val;
		}

		public void SetSettingValue(string key, string value)
		{
			Query("insert or replace into setting(key,value) values(@p0,@p1)", key, value == null ? "" : value);
		}

		public Language[] GetAllLanguages()
		{
			ArrayList rows = Query("select id,name from language order by id");
			Language[] result = new Language[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				object[] r = (object[])rows[i];
				result[i] = new Language();
				result[i].id = Convert.ToInt32(r[0]);
				result[i].name = (string)r[1];
			}
			return result;
		}

		public Domain[] GetAllDomains()
		{
			ArrayList rows = Query("select id,name,shortname from domain order by id");
			Domain[] result = new Domain[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				object[] r = (object[])rows[i];
				result[i] = new Domain();
				result[i].id = Convert.ToInt32(r[0]);
				result[i].name = (string)r[1];
				result[i].shortName = (string)r[2];
			}
			return result;
		}

		public Speech[] GetAllSpeechs()
		{
			ArrayList rows = Query("select id,name from speech order by id");
			Speech[] result = new Speech[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				object[] r = (object[])rows[i];
				result[i] = new Speech();
				result[i].id = Convert.ToInt32(r[0]);
				result[i].name = (string)r[1];
			}
			return result;
		}

		public LanguageInfo[] GetAllLanguageInfos()
		{
			return ToLanguageInfos(Query("select id,isspaced,wordsplitpatten from languageinfo order by id"));
		}

		/// <summary>
		/// 按语种编号取得语种信息，没有时返回 null
		/// </summary>
		public LanguageInfo GetLanguageInfoById(int id)
		{
			LanguageInfo[] infos = ToLanguageInfos(Query("select id,isspaced,wordsplitpatten from languageinfo where id=@p0", id));
			return infos.Length > 0 ? infos[0] : null;
		}

		private static LanguageInfo[] ToLanguageInfos(ArrayList rows)
		{
			LanguageInfo[] result = new LanguageInfo[rows.Count];
			for (int i = 0; i < rows.Count; i++)
			{
				object[] r = (object[])rows[i];
				result[i] = new LanguageInfo();
				result[i].Id = Convert.ToInt32(r[0]);
				result[i].IsSpacedLanguage = Convert.ToInt32(r[1]) != 0;
				result[i].WordSplitPatten = r[2] is DBNull ? "" : (string)r[2];
			}
			return result;
		}

		/// <summary>
		/// 执行带参数的SQL（参数名 @p0、@p1…），返回所有行
		/// </summary>
		private ArrayList Query(string sql, params object[] args)
		{
			ArrayList rows = new ArrayList();
			using (SqliteConnection conn = new SqliteConnection(_connStr))
			{
				conn.Open();
				using (SqliteCommand cmd = new SqliteCommand(sql, conn))
				{
					for (int i = 0; i < args.Length; i++)
					{
						cmd.Parameters.AddWithValue("@p" + i, args[i]);
					}
					using (SqliteDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							object[] row = new object[reader.FieldCount];
							reader.GetValues(row);
							rows.Add(row);
						}
					}
				}
			}
			return rows;
		}
	}
}
