using System;
using NetSentEngine.SentWebService;

namespace NetSentEngine
{
    /// <summary>
    /// 网络句库引擎（服务器上的记忆库与收集库）
    /// </summary>
    public class NetSentEngine
    {
        private SentService _netService = null;
        private bool _isInited = false;
        private string _serviceSubAddress = "Service/SentService.asmx";

        /// <summary>
        /// 是否已初始化
        /// </summary>
        public bool IsInited { get { return _isInited; } }

        private int _userId = -1;
        /// <summary>
        /// 用户Id
        /// </summary>
        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private string _checkString = "";
        /// <summary>
        /// 连接验证串
        /// </summary>
        public string CheckString
        {
            get { return _checkString; }
            set { _checkString = value; }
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
        /// 初始化
        /// </summary>
        /// <param name="address">访问地址</param>
        /// <param name="port">访问端口</param>
        /// <param name="subAddress">服务器子目录</param>
        public void Init( string address, int port, string subAddress )
        {
            _netService = null;
            _isInited = false;

            try
            {
                _netService = new SentService();
                _netService.Timeout = 5000;

                address = address.Trim();
                subAddress = subAddress.Trim();

                if ( address.ToLower().StartsWith( "http://" ) )
                {
                    address = address.Substring( 7 );
                }

                string str = "";

                if ( subAddress.Length > 0 )
                {
                    str = subAddress + "/";
                }

                _netService.Url = string.Format( "http://{0}:{1}/{2}{3}", address, port.ToString(), str, _serviceSubAddress );

                _isInited = true;
            }
            catch
            {

            }
        }

        // 调用服务；未初始化或调用出错时返回缺省值
        private T Call<T>( Func<T> call, T defaultValue )
        {
            if ( !IsInited )
            {
                return defaultValue;
            }

            try
            {
                T result = call();
                return result == null ? defaultValue : result;
            }
            catch
            {
                return defaultValue;
            }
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
