/*
 * Reads the MainDict table of a database file through the MDBTools ODBC driver. Both static
 * readers build the same connection string from a file path, open a connection, and fill a DataSet
 * from one query. Each closes the connection in a finally block and reports failure by returning 0
 * or null instead of throwing. The instance only stores the file name, and the static readers do
 * not use it.
 */
using System;
using System.Data;
using System.Data.Odbc;

namespace WelraNor
{
    public class CyrarenDictHelper
    {
        private string _fileName = "";
        public string FileName { get { return _fileName; } }

        public CyrarenDictHelper(string fileName)
        {
            _fileName = fileName;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// 读取雅信术语库中的记录个数
        /// </summary>
        /// <param name="fileName">文件名（全路径）</param>
        /// <returns>雅信术语库中的记录个数</returns>
        public static int ReadRecordCount(string fileName)
        {
            // Doubled braces survive string.Format as single braces, giving Driver={MDBTools};DBQ=
            // followed by the path.
            string conn_string = "Driver={{MDBTools}};" +
                "DBQ={0};";
            conn_string = string.Format(conn_string, fileName);

            OdbcConnection conn = new OdbcConnection(conn_string);
            try
            {
                string table = "MainDict";
                string sql = " SELECT count(*) FROM [{0}] ";
                sql = string.Format(sql, table);

                conn.Open();

                DataSet ds = new DataSet();
                OdbcDataAdapter da = new OdbcDataAdapter(sql, conn);
                da.Fill(ds, "data");

                // The count query returns one row with one column, so its value is taken from the
                // first cell and parsed as text.
                string s = ds.Tables[0].Rows[0][0].ToString();

                return int.Parse(s);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // Any failure, such as a missing file, driver or table, yields 0, the same result
                // as an empty table.
                return 0;
            }
            finally
            {
                // Runs on both the success and failure paths. Closing a connection that never
                // opened does not throw.
                conn.Close();
            }
        }

        /// <param name="top">前几行数据，top=0表示全部数据</param>
        public static DataSet ReadToDataSet(string fileName, int top)
        {
            string conn_string = "Driver={{MDBTools}};" +
                "DBQ={0};";
            conn_string = string.Format(conn_string, fileName);

            OdbcConnection conn = new OdbcConnection(conn_string);
            try
            {
                string table = "MainDict";
                string sql = " SELECT source,target FROM [{0}] ";
                sql = string.Format(sql, table);
                if (top > 0)
                {
                    // This replaces the whole query, and the Format call below fills both
                    // placeholders by position.
                    sql = " SELECT top {0} source,target FROM [{1}] ";
                }
                // When top is not positive, sql holds no placeholders by now, so this Format
                // leaves it unchanged. With top=50 it yields SELECT top 50 source,target FROM
                // [MainDict].
                sql = string.Format(sql, top, table);

                conn.Open();

                DataSet ds = new DataSet();
                OdbcDataAdapter da = new OdbcDataAdapter(sql, conn);
                da.Fill(ds, "data");

                // The filled table is named "data" and has the columns source and target.
                return ds;
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // Callers must check for null before reading tables.
                return null;
            }
            finally
            {
                conn.Close();
            }
        }

    }
}
