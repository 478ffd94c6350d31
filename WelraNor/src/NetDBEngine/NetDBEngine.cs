using System;
using NetDBEngine.DBWebService;

namespace NetDBEngine
{
    /// <summary>
    /// 网络数据库引擎（服务器上各种库的目录）
    /// </summary>
    public class NetDBEngine : WelraNor.NetServiceEngine<DBService>
    {
        public NetDBEngine() : base( "Service/DBService.asmx", 15000 )
        {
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
