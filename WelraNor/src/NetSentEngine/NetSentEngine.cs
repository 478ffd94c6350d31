using System;
using NetSentEngine.SentWebService;

namespace NetSentEngine
{
    /// <summary>
    /// 网络句库引擎（服务器上的记忆库与收集库）
    /// </summary>
    public class NetSentEngine : WelraNor.NetServiceEngine<SentService>
    {
        public NetSentEngine() : base( "Service/SentService.asmx", 5000 )
        {
        }

        private string _memDBNames = "-1";
        /// <summary>
        /// 搜索时的记忆库集（逗号分开，"-1"为全部）
        /// </summary>
        public string MemDBNames
        {
            get { return _memDBNames; }
            set { _memDBNames = value; }
        }

        private string _memMainDBName = "Default.mem";
        /// <summary>
        /// 主记忆库名
        /// </summary>
        public string MemMainDBName
        {
            get { return _memMainDBName; }
            set { _memMainDBName = value; }
        }

        /// <summary>
        /// 搜索包含指定文字的句子
        /// </summary>
        public model.Sent[] GetIncludeSents( string source, int sourceLan, int targetLan, int top, bool isIncludeSystem, string memDBNames )
        {
            return Call( () => _netService.GetIncludeSents( UserId, source, sourceLan, targetLan, top, isIncludeSystem, memDBNames, CheckString ), new model.Sent[0] );
        }

        /// <summary>
        /// 搜索相似度不低于similarity的句子，使用缺省的记忆库集
        /// </summary>
        public model.Sent[] GetMatchSents( string source, int sourceLan, int targetLan, int similarity, int top, bool isIncludeSystem )
        {
            return Call( () => _netService.GetMatchSents( UserId, source, sourceLan, targetLan, similarity, top, isIncludeSystem, MemDBNames, CheckString ), new model.Sent[0] );
        }

        /// <summary>
        /// 搜索相似度不低于similarity的句子
        /// </summary>
        public model.Sent[] GetMatchSents( string source, int sourceLan, int targetLan, int similarity, int top, bool isIncludeSystem, string memDBNames )
        {
            return Call( () => _netService.GetMatchSents( UserId, source, sourceLan, targetLan, similarity, top, isIncludeSystem, memDBNames, CheckString ), new model.Sent[0] );
        }

        /// <summary>
        /// 向主记忆库增加句子，返回新Id
        /// </summary>
        public int AddSent( model.Sent sent )
        {
            return Call( () => _netService.AddSent( UserId, sent, MemMainDBName, CheckString ), -1 );
        }

        /// <summary>
        /// 向记忆库增加句子，返回新Id
        /// </summary>
        public int AddSent( model.Sent sent, string dbName )
        {
            return Call( () => _netService.AddSent( UserId, sent, dbName, CheckString ), -1 );
        }

        /// <summary>
        /// 向收集库增加句子
        /// </summary>
        public int AddColSent( model.Sent sent )
        {
            return Call( () => _netService.AddColSent( UserId, sent, CheckString ), -1 );
        }

        public bool ModifySent( model.Sent sent, string dbName )
        {
            return Call( () => _netService.ModifySent( UserId, sent, dbName, CheckString ), false );
        }

        public bool DeleteSent( model.Sent sent, string dbName )
        {
            return Call( () => _netService.DeleteSent( UserId, sent, dbName, CheckString ), false );
        }

        public model.Sent[] GetSentsByCondition( string condition, string dbName )
        {
            return Call( () => _netService.GetSentsByCondition( UserId, condition, dbName, CheckString ), new model.Sent[0] );
        }

        public bool IsMemDBExists( string dbName )
        {
            return Call( () => _netService.IsMemDBExists( dbName ), false );
        }

        public bool AddMemDB( model.Database db )
        {
            return Call( () => _netService.AddMemDB( UserId, db, CheckString ), false );
        }

        public bool DeleteMemDB( string dbName )
        {
            return Call( () => _netService.DeleteMemDB( UserId, dbName, CheckString ), false );
        }

        public bool MakeMemIndex( string dbName )
        {
            return Call( () => _netService.MakeMemIndex( UserId, dbName, CheckString ), false );
        }
    }
}
