using System;

namespace NetEngine
{
    /// <summary>
    /// 网络主服务访问引擎（用户验证、设置、基础数据、升级文件、服务器文件与邮件）
    /// </summary>
    public class NetEngine
    {
        private WebService.Service NetService
        {
            get { return _netService; }
        }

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
                _netService = new WebService.Service();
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
        /// 服务器是否可用
        /// </summary>
        public bool CheckServer()
        {
            return Call( () => NetService.IsServiceReady(), false );
        }

        /// <summary>
        /// 验证用户
        /// </summary>
        /// <param name="outStr">成功时得到验证串，失败时得到错误原因（服务器未给出原因时保持原值）</param>
        /// <returns>用户Id，小于0表示失败</returns>
        public int CheckUser( string userName, string password, ref string outStr )
        {
            // 服务器返回 "用户Id|验证串"，失败时为 "负数|错误原因"
            string[] parts = Call( () => NetService.CheckUser( userName, password ), "-5" ).Split( new char[] { '|' }, 2 );
            int retResult = -5;
            int.TryParse( parts[0], out retResult );

            if ( parts.Length > 1 && ( retResult >= 0 || parts[1].Length > 0 ) )
            {
                outStr = parts[1];
            }

            return retResult;
        }

        public string GetSettingValue( string key )
        {
            return Call( () => NetService.GetSettingValue( UserId, key, CheckString ), "" );
        }

        public bool SetSettingValue( string key, string value )
        {
            return Call( () => NetService.SetSettingValue( UserId, key, value, CheckString ), false );
        }

        public model.Language[] GetAllLanguage()
        {
            return Call( () => NetService.GetAllLanguage( UserId, CheckString ), new model.Language[0] );
        }

        public model.Domain[] GetAllDomain()
        {
            return Call( () => NetService.GetAllDomain( UserId, CheckString ), new model.Domain[0] );
        }

        public model.Speech[] GetAllSpeech()
        {
            return Call( () => NetService.GetAllSpeech( UserId, CheckString ), new model.Speech[0] );
        }

        public model.LanguageInfo[] GetAllLanguageInfo()
        {
            return Call( () => NetService.GetAllLanguageInfo( UserId, CheckString ), new model.LanguageInfo[0] );
        }

        /// <summary>
        /// 登录（记入在线用户）
        /// </summary>
        public int Login( int varInt, string varString )
        {
            return Call( () => NetService.Login( UserId, varInt, varString, CheckString ), -5 );
        }

        /// <summary>
        /// 退出（移出在线用户）
        /// </summary>
        public int Logout( int varInt, string varString )
        {
            return Call( () => NetService.Logout( UserId, varInt, varString, CheckString ), -5 );
        }

        public int getMaxOnlineUserNumber()
        {
            return Call( () => NetService.getMaxOnlineUserNumber( UserId, CheckString ), -1 );
        }

        public string GetDBType( string dbSourceName )
        {
            return Call( () => NetService.GetDBType( UserId, dbSourceName, CheckString ), "" );
        }

        public int CancelTransFile( string fileName )
        {
            return Call( () => NetService.CancelTransFile( UserId, fileName, CheckString ), -5 );
        }

        /// <summary>
        /// 升级文件下载初始化
        /// </summary>
        /// <returns>传输名，"-1"或"-5"表示失败</returns>
        public string UpdateInitGetFile( model.TransFile transFile, ref int fileSize )
        {
            int size = fileSize;
            string retResult = Call( () => NetService.UpdateInitGetFile( UserId, transFile, CheckString, out size ), "-5" );
            fileSize = size;
            return retResult;
        }

        /// <summary>
        /// 得到升级文件数据
        /// </summary>
        /// <returns>已取得的字节总数，-2为已取消，其它负数为错误</returns>
        public int UpdateGetFileData( string fileName, int posBegin, int len, out byte[] data )
        {
            byte[] buf = new byte[0];
            int retResult = Call( () => NetService.UpdateGetFileData( UserId, fileName, posBegin, len, CheckString, out buf ), -5 );
            data = buf ?? new byte[0];
            return retResult;
        }

        public int UpdateFinalGetFile( string fileName )
        {
            return Call( () => NetService.UpdateFinalGetFile( UserId, fileName, CheckString ), -5 );
        }

        public int UpdateCancelGetFile( string fileName )
        {
            return Call( () => NetService.UpdateCancelGetFile( UserId, fileName, CheckString ), -5 );
        }

        public model.Company[] GetCompanyByCondition( string condition )
        {
            return Call( () => NetService.getCompanyByCondition( UserId, condition, CheckString ), new model.Company[0] );
        }

        /// <summary>
        /// 执行查询语句，得到第一行第一列的值
        /// </summary>
        public string FindForString( string sql, string tableName )
        {
            return Call( () => NetService.FindForString( UserId, sql, tableName, CheckString ), "" );
        }

        /// <summary>
        /// 执行查询语句，得到各行第一列的值
        /// </summary>
        public string[] FindForStrings( string sql, string tableName )
        {
            return Call( () => NetService.FindForStrings( UserId, sql, tableName, CheckString ), new string[0] );
        }

        /// <summary>
        /// 在服务器文件区创建目录
        /// </summary>
        public bool CreateDir( string path )
        {
            return Call( () => NetService.CreateDir( UserId, path, CheckString ), false );
        }

        /// <summary>
        /// 在服务器文件区复制文件
        /// </summary>
        public bool CopyFile( string fileName, string fromDir, string toDir )
        {
            return Call( () => NetService.CopyFile( UserId, fileName, fromDir, toDir, CheckString ), false );
        }

        /// <summary>
        /// 删除服务器文件区的文件
        /// </summary>
        public bool DeleteFile( string dir, string fileName )
        {
            return Call( () => NetService.DeleteFile( UserId, dir, fileName, CheckString ), false );
        }

        /// <summary>
        /// 由服务器发送邮件
        /// </summary>
        public bool SendMail( string to, string subject, string body )
        {
            return Call( () => NetService.SendMail( UserId, to, subject, body, CheckString ), false );
        }

        /// <summary>
        /// 发送消息（团队消息）
        /// </summary>
        /// <returns>消息Id，小于0表示失败</returns>
        public int SendMessage( model.Message msg )
        {
            return Call( () => NetService.SendMessage( UserId, msg, CheckString ), -5 );
        }

        /// <summary>
        /// 取得发给 user 的、lastDate 之后的消息；rLastDate 为其中最新的时间
        /// </summary>
        public model.Message[] GetMessage( string user, int msgType, long lastDate, out long rLastDate )
        {
            long last = lastDate;
            model.Message[] retResult = Call( () => NetService.GetMessage( UserId, user, msgType, lastDate, CheckString, out last ), new model.Message[0] );
            rLastDate = last;
            return retResult;
        }

        // 是否已初始化
        private bool _isInited = false;
        /// <summary>
        /// 是否已初始化
        /// </summary>
        public bool IsInited
        {
            get { return _isInited; }
        }

        // WebService的客户端
        private WebService.Service _netService = null;

        // 访问物理路径
        private string _serviceSubAddress = "Service/Service.asmx";
    }
}
