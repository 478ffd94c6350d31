using System;
using NetDBEngine.DBWebService;

namespace NetDBEngine
{
    /// <summary>
    /// 网络数据库引擎（服务器上各种库的目录）
    /// </summary>
    public class NetDBEngine
    {
        private DBService _netService = null;
        private bool _isInited = false;
        private string _serviceSubAddress = "Service/DBService.asmx";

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
                _netService = new DBService();
                _netService.Timeout = 15000;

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
        /// 服务器上全部可用的词典
        /// </summary>
        public model.Database[] GetAllEnabledDictDatabasesNoExInfo()
        {
            return Call( () => _netService.GetAllEnabledDictDatabasesNoExInfo( UserId, CheckString ), new model.Database[0] );
        }

        /// <summary>
        /// 服务器上全部可用的术语库
        /// </summary>
        public model.Database[] GetAllEnabledTermDatabasesNoExInfo()
        {
            return Call( () => _netService.GetAllEnabledTermDatabasesNoExInfo( UserId, CheckString ), new model.Database[0] );
        }

        /// <summary>
        /// 服务器上全部可用的记忆库
        /// </summary>
        public model.Database[] GetAllEnabledMemDatabasesNoExInfo()
        {
            return Call( () => _netService.GetAllEnabledMemDatabasesNoExInfo( UserId, CheckString ), new model.Database[0] );
        }

        /// <summary>
        /// 服务器上指定语言对可用的词典
        /// </summary>
        public model.Database[] GetAllEnabledDictDatabaseNoExInfo( int sourceLan, int targetLan )
        {
            return Call( () => _netService.GetAllEnabledDictDatabaseNoExInfo( UserId, sourceLan, targetLan, CheckString ), new model.Database[0] );
        }

        /// <summary>
        /// 服务器上指定语言对可用的术语库
        /// </summary>
        public model.Database[] GetAllEnabledTermDatabaseNoExInfo( int sourceLan, int targetLan )
        {
            return Call( () => _netService.GetAllEnabledTermDatabaseNoExInfo( UserId, sourceLan, targetLan, CheckString ), new model.Database[0] );
        }

        /// <summary>
        /// 服务器上指定语言对可用的记忆库
        /// </summary>
        public model.Database[] GetAllEnabledMemDatabaseNoExInfo( int sourceLan, int targetLan )
        {
            return Call( () => _netService.GetAllEnabledMemDatabaseNoExInfo( UserId, sourceLan, targetLan, CheckString ), new model.Database[0] );
        }

        /// <summary>
        /// 服务器已加载的词典名（分号分开）
        /// </summary>
        public string GetAllLoadedDictDatabaseNames()
        {
            return Call( () => _netService.GetAllLoadedDictDatabaseNames( UserId, CheckString ), "" );
        }

        /// <summary>
        /// 服务器已加载的术语库名（分号分开）
        /// </summary>
        public string GetAllLoadedTermDatabaseNames()
        {
            return Call( () => _netService.GetAllLoadedTermDatabaseNames( UserId, CheckString ), "" );
        }

        /// <summary>
        /// 服务器已加载的记忆库名（分号分开）
        /// </summary>
        public string GetAllLoadedMemDatabaseNames()
        {
            return Call( () => _netService.GetAllLoadedMemDatabaseNames( UserId, CheckString ), "" );
        }

        /// <summary>
        /// 术语库的描述信息
        /// </summary>
        public string GetTermDBInfoValue( string dbName, string key )
        {
            return Call( () => _netService.GetTermDBInfoValue( UserId, dbName, key, CheckString ), "" );
        }
    }
}
