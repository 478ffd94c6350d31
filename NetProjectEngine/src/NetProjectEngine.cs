using System;
using NetProjectEngine.ProjectWebService;

namespace NetProjectEngine
{
    /// <summary>
    /// 网络项目引擎（项目、任务状态、评分、项目库、稿件复制）
    /// </summary>
    public class NetProjectEngine
    {
        private ProjectService _netService = null;
        private bool _isInited = false;
        private string _address = "localhost";
        private int _port = 80;
        private string _subAddress = "TransServer";
        private string _serviceSubAddress = "Service/ProjectService.asmx";

        /// <summary>
        /// 是否已初始化
        /// </summary>
        public bool IsInited { get { return _isInited; } }
        /// <summary>
        /// 访问地址
        /// </summary>
        public string Address { get { return _address; } }
        /// <summary>
        /// 访问端口
        /// </summary>
        public int Port { get { return _port; } }
        /// <summary>
        /// 服务器子目录
        /// </summary>
        public string SubAddress { get { return _subAddress; } }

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
                _netService = new ProjectService();
                _netService.Timeout = 15000;

                address = address.Trim();
                subAddress = subAddress.Trim();

                if ( address.ToLower().StartsWith( "http://" ) )
                {
                    address = address.Substring( 7 );
                }

                _address = address;
                _port = port;
                _subAddress = subAddress;

                string str = "";

                if ( subAddress.Length > 0 )
                {
                    str = subAddress + "/";
                }

                _netService.Url = string.Format( "http://{0}:{1}/{2}{3}", _address, _port.ToString(), str, _serviceSubAddress );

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

        public model.Project GetProjectById( int id )
        {
            return Call( () => _netService.getProjectById( UserId, id, CheckString ), null );
        }

        public model.Project[] GetProjectByCondition( string condition )
        {
            return Call( () => _netService.getProjectByCondition( UserId, condition, CheckString ), new model.Project[0] );
        }

        public model.ProState GetProStateById( int id )
        {
            return Call( () => _netService.getProStateById( UserId, id, CheckString ), null );
        }

        public model.ProState[] GetProStateByCondition( string condition )
        {
            return Call( () => _netService.getProStateByCondition( UserId, condition, CheckString ), new model.ProState[0] );
        }

        public int GetMaxProStateId()
        {
            return Call( () => _netService.getMaxProStateId( UserId, CheckString ), 0 );
        }

        public bool AddProState( model.ProState data )
        {
            return Call( () => _netService.addProState( UserId, data, CheckString ), false );
        }

        public bool ModifyProState( model.ProState data )
        {
            return Call( () => _netService.modifyProState( UserId, data, CheckString ), false );
        }

        public model.ProDatabase[] GetProDatabaseByCondition( string condition )
        {
            return Call( () => _netService.getProDatabaseByCondition( UserId, condition, CheckString ), new model.ProDatabase[0] );
        }

        public model.ProMark[] GetProMarkByCondition( string condition )
        {
            return Call( () => _netService.getProMarkByCondition( UserId, condition, CheckString ), new model.ProMark[0] );
        }

        public bool AddProMark( model.ProMark data )
        {
            return Call( () => _netService.addProMark( UserId, data, CheckString ), false );
        }

        public bool ModifyProMark( model.ProMark data )
        {
            return Call( () => _netService.modifyProMark( UserId, data, CheckString ), false );
        }

        public int GetMaxProMarkId()
        {
            return Call( () => _netService.getMaxProMarkId( UserId, CheckString ), 0 );
        }

        public bool DeleteProMark( model.ProMark data )
        {
            return Call( () => _netService.deleteProMark( UserId, data, CheckString ), false );
        }

        public bool DeleteProMarkByCondition( string condition )
        {
            return Call( () => _netService.deleteProMarkByCondition( UserId, condition, CheckString ), false );
        }

        /// <summary>
        /// 把一个用户项目目录下的稿件复制给另一用户
        /// </summary>
        public bool CopyUserProDocToOtherUser( string fromUser, int proId, string fromUserFolder, string docName, string toUser, int toProId, string toUserFolder )
        {
            return Call( () => _netService.CopyUserProDocToOtherUser( UserId, fromUser, proId, fromUserFolder, docName, toUser, toProId, toUserFolder, CheckString ), false );
        }

        /// <summary>
        /// 是否必须分配任务后才能翻译
        /// </summary>
        public bool GetIsMustDistributeTask()
        {
            return Call( () => _netService.GetIsMustDistributeTask( UserId, CheckString ), false );
        }
    }
}
