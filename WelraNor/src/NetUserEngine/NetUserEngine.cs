using System;
using NetUserEngine.UserWebService;

namespace NetUserEngine
{
    /// <summary>
    /// 网络用户引擎（用户、权限、在线用户）
    /// </summary>
    public class NetUserEngine : WelraNor.NetServiceEngine<UserService>
    {
        public NetUserEngine() : base( "Service/UserService.asmx", 15000 )
        {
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
