/*
 * Reads the TransMemory table of a database file over ODBC, either as a row count or as
 * source/target pairs. Each static method builds a connection string from the path, opens it,
 * fills a DataSet through an adapter, and closes it in finally. Failures return 0 or null rather
 * than throwing. An instance only keeps the file name it was given.
 */
using System;
using System.Data.Odbc;
using System.Data;

namespace WelraNor
{
    public class CyrarenMemHelper
    {
        public string FileName
        {
            get { return _fileName; }
        }
        string _fileName = "";
        public CyrarenMemHelper(string fileName)
        {
            _fileName = fileName;
        }
        public void Dispose()
        {
        }

        public static int ReadRecordCount(string fileName)
        {
            // The doubled braces come out of Format as single literal braces, giving
            // Driver={MDBTools};DBQ=<path>;.
            string connectString = "Driver={{MDBTools}};DBQ={0};";
            connectString = string.Format(connectString, fileName);

            OdbcConnection odcn = new OdbcConnection(connectString);

            try
            {
                string table = "TransMemory";
                string sqlstr = " SELECT count(*) FROM [{0}] ";
                sqlstr = string.Format(sqlstr, table);

                odcn.Open();

                DataSet dataSet = new DataSet();
                OdbcDataAdapter adapter = new OdbcDataAdapter(sqlstr, odcn);
                adapter.Fill(dataSet, "data");
                // count(*) yields one row with one cell, whose text is parsed back to an int.
                string cnt =dataSet.Tables[0].Rows[0][0].ToString();
                return int.Parse(cnt);
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // Any failure to open, query or parse reports zero records.
                return 0;
            }
            finally
            {
                odcn.Close();
            }
        }

        public static DataSet ReadToDataSet(string fileName, int top)
        {
            string connectString = "Driver={{MDBTools}};DBQ={0};";
            connectString = string.Format(connectString, fileName);

            OdbcConnection odcn = new OdbcConnection(connectString);

            try
            {
                string table = "TransMemory";
                string sqlstr = " SELECT source,target FROM [{0}] ";
                sqlstr = string.Format(sqlstr, table);
                // With top 50 the query becomes SELECT top 50 source,target FROM [TransMemory].
                // With top zero or less, the earlier string has no placeholders, so the Format
                // below leaves it unchanged and all rows are read.
                if (top > 0)
                {
                    sqlstr = " SELECT top {0} source,target FROM [{1}] ";
                }
                sqlstr = string.Format(sqlstr, top, table);

                odcn.Open();

                DataSet dataSet = new DataSet();
                OdbcDataAdapter adapter = new OdbcDataAdapter(sqlstr, odcn);
                adapter.Fill(dataSet, "data");
                return dataSet;
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                return null;
            }
            finally
            {
                odcn.Close();
            }
        }

    }
}
