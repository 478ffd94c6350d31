/*
 * Holds the process-wide engine instances as static fields and answers whether a named dictionary,
 * term or memory library is loaded on the server. The static constructor always creates the file,
 * dictionary and sentence engines; the user, database, data-file, log and document engines only
 * when Global.isAppNetVer is set, and the translator service client only when VerCode is TWIN. The
 * three existence checks ask netDBEngine for a semicolon-separated list of loaded names and test
 * membership.
 */
using System;

using AppEngine;
using NetEngine;
using ColEngine;
using SDictEngine;
using DictEngine;
using NDictEngine;
using SSentEngine;
using MTEngine;
using TermEngine;
using MemEngine;
using NProEngine;
using NUserEngine;
using MsgLogEngine;
using NLogEngine;
using CfgEngine;
using NSiteEngine;
using NetLogEngine;
using NetUserEngine;
using NDBEngine;

namespace WelraNor
{
	public class GlobalNetEngines
	{
        public static NetEngine.NetEngine netEngine;//文件操作
		public static NetDictEngine.NetDictEngine netDictEngine;//字典引擎
		public static NetSentEngine.NetSentEngine netSentEngine;//句库
		public static NetDocumentEngine.NetDocumentEngine netDocEngine;//文档
		public static NetUserEngine.NetUserEngine netUserEngine;//用户、组信息
		public static NetDBEngine.NetDBEngine netDBEngine;
        public static NetEngine.NetDataFileEngine netDataFileEngine;
		public static NetLogEngine.NetLogEngine netLogEngine;
        public static com.selrelio.TranslatorService twinEngine;


        /// <summary>
        /// Runs once before the first use of any member. If, say, the NetUserEngine constructor
        /// throws, the outer catch swallows it and the database, data-file, log and document
        /// engines stay null.
        /// </summary>
        static GlobalNetEngines()
        {
            netEngine = new NetEngine.NetEngine();
            netDictEngine = new NetDictEngine.NetDictEngine();//字典引擎
            netSentEngine = new NetSentEngine.NetSentEngine();//句库

            //其他引擎暂时初始化为空，等待远程服务器启动后方进行初始化
            netDocEngine = null;
            netUserEngine = null;
            netDBEngine = null;
            netDataFileEngine = null;
            netLogEngine = null;
            twinEngine = null;

            try
            {
                //其他
                if(Global.isAppNetVer)
                {
                    netUserEngine = new NetUserEngine.NetUserEngine();//用户
                    netDBEngine = new NetDBEngine.NetDBEngine();//数据库，专门管理各种库在内存的引用
                    netDataFileEngine = new NetEngine.NetDataFileEngine();
                    netLogEngine = new NetLogEngine.NetLogEngine();
                    netDocEngine = new NetDocumentEngine.NetDocumentEngine();//文档

                    // The inner try keeps a failure in the service client from reaching the outer
                    // catch; the engines above are already assigned. Timeout 60000 is 60 seconds.
                    try
                    {
                        if(Global.VerCode=="TWIN")
                        {
			                twinEngine = new com.selrelio.TranslatorService();
			                twinEngine.Url = Global.TWinServiceAddress;
			                twinEngine.Timeout = 60000;
						}
					}
					catch{}

				}

            }
            catch
            {
            }
        }


        /// <summary>
        /// 检查服务器上是否存在指定的词库
        /// </summary>
        public static bool IsNetDictDatabaseExists(string dbName)
        {
            bool result = false;
            if(dbName==null)
                return result;

            dbName = dbName.Trim();
            if(dbName.Length<1)
                return result;

            // Null or blank names return false without a server call; any exception, including the
            // null reference when netDBEngine was never created, also yields false.
            try
            {
				string sList = netDBEngine.GetAllLoadedDictDatabaseNames();
				// A list such as a;b; splits into a, b and an empty entry, and the trimmed name is
				// looked up in that array.
				string[] aList = sList.Split( ';' );
				result = Share.IsStringInArray(dbName, aList);
            }
            catch
            {}
            return result;
        }

        /// <summary>
        /// 检查服务器上是否存在指定的术语库
        /// </summary>
        public static bool IsNetTermDatabaseExists(string dbName)
        {
            bool result = false;
            if(dbName==null)
                return result;

            dbName = dbName.Trim();
            if(dbName.Length<1)
                return result;

            try
            {
				string sList = netDBEngine.GetAllLoadedTermDatabaseNames();
				string[] aList = sList.Split( ';' );
				result = Share.IsStringInArray(dbName, aList);
            }
            catch
            {}
            return result;
        }


        /// <summary>
        /// 检查服务器上是否存在指定的记忆库
        /// </summary>
        public static bool IsNetMemDatabaseExists(string dbName)
        {
            bool result = false;
            if(dbName==null)
                return result;

            dbName = dbName.Trim();
            if(dbName.Length<1)
                return result;

            try
            {
				string sList = netDBEngine.GetAllLoadedMemDatabaseNames();
				string[] aList = sList.Split( ';' );
				result = Share.IsStringInArray(dbName, aList);
            }
            catch
            {}
            return result;
        }



	}
}
