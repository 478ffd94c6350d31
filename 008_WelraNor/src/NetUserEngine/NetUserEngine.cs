using System;
using NetUserEngine.UserWebService;

namespace NetUserEngine
{
    /// <summary>
    /// 网络用户引擎（用户、权限、在线用户）
    /// </summary>
    public class NetUserEngine
    {
        private UserService _netService = null;
        private bool _isInited = false;
        private string _serviceSubAddress = "Service/UserService.asmx";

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
                _netService = new UserService();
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

        public model.User GetUserById( int id )
        {
            return Call( () => _netService.GetUserById( UserId, id, CheckString ), null );
        }

        public model.Right[] GetUserRightsByUserId( int id )
        {
            return Call( () => _netService.GetUserRightsByUserId( UserId, id, CheckString ), new model.Right[0] );
        }

        public model.User[] GetUserByCondition( string condition )
        {
            return Call( () => _netService.GetUserByCondition( UserId, condition, CheckString ), new model.User[0] );
        }

        public model.User[] GetAllUser()
        {
            return Call( () => _netService.GetAllUser( UserId, CheckString ), new model.User[0] );
        }

        /// <summary>
        /// 从服务器缓存得到全部用户
        /// </summary>
        public model.User[] GetAllUserFromCatch()
        {
            return Call( () => _netService.GetAllUserFromCatch( UserId, CheckString ), new model.User[0] );
        }

        /// <summary>
        /// 得到在线用户名（逗号分开）
        /// </summary>
        public string getAllOnlineUserNames()
        {
            return Call( () => _netService.getAllOnlineUserNames( UserId, CheckString ), "" );
        }

        /// <summary>
        /// 用户是否必须在项目中翻译
        /// </summary>
        public bool GetIsUserMustTransWithProject( string id )
        {
            return Call( () => _netService.GetIsUserMustTransWithProject( UserId, id, CheckString ), false );
        }

        public bool IsUserHasRight( int id, string rightCode )
        {
            return Call( () => _netService.IsUserHasRight( UserId, id, rightCode, CheckString ), false );
        }
    }
}
