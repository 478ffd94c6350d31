/*
 * Drives a remote file transfer service for uploads and downloads. Init builds the service URL
 * from an address, a port and a sub-directory, and marks the object ready. Every transfer call
 * then checks that the object is both initialised and enabled, forwards UserId and CheckString
 * with its own arguments to the service client, and returns the server's result. A failed check or
 * any exception yields a fixed fallback (-5, or 100 for the size limit) instead of throwing.
 * Destroy drops the client and clears both flags, so Init must run again before calls reach the
 * server.
 */
using System;

namespace NetEngine
{
    /// <summary>
    /// 本地数据文件传输服务访问引擎
    /// </summary>
    public class NetDataFileEngine
    {
        /// <summary>
        /// Holds the client built by Init; it is null before Init and after Destroy.
        /// </summary>
        private NetEngine.WebService.DataFileService NetService
        {
            get { return _netService; }
        }

        /// <summary>
        /// These report the values last stored by Init, after trimming and scheme removal, or the
        /// defaults localhost, 80 and TransServer before that.
        /// </summary>
        public string Address { get { return _address; } }
        public int Port { get { return _port; } }
        public string SubAddress { get { return _subAddress; } }

        /// <summary>
        /// Sent as the user id on every service call; it stays -1 until a caller sets it.
        /// </summary>
        private int _userId = -1;
        /// <summary>
        /// 用户Id
        /// </summary>
        public int UserId 
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Sent with every service call alongside UserId; it stays empty until a caller sets it.
        /// </summary>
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
            // Clearing the state first means that if anything below throws, _isInited stays false
            // and the guard in each call keeps returning its fallback.
            _netService = null;
            _isInited = false;
            
            try
            {
                _netService = new NetEngine.WebService.DataFileService();

                // Timeout is in milliseconds, so each request gives up after 15 seconds; the
                // resulting exception is caught by the calling method and its fallback is
                // returned.
                _netService.Timeout = 15000;

                // A null address or subAddress throws here, and the empty catch below then leaves
                // the object uninitialised.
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

                string url = string.Format( "http://{0}:{1}/{2}{3}", _address, _port.ToString(), str, _serviceSubAddress );

                _netService.Url = url;

                _isInited = true;

                // Both flags must be true for any call to reach the server; a caller can later
                // switch IsEnable off without re-initialising.
                _isEnable = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// 对象销毁前调用,执行清理工作
        /// </summary>
        public void Destroy()
        {
            // Only drops the reference; every call returns its fallback until Init runs again.
            _netService = null;
            _isInited = false;
            _isEnable = false;
        }

		/// <summary>
		/// 附件文件传输初始化
		/// </summary>
		/// <returns>返回"OK",或者其它错误原因</returns>
		public string InitTransFile( model.TransFile transFile )
        {
            // The string "-5" is returned both when the object is not ready and when the call
            // throws, so the two cases look the same to the caller.
            string retResult = "-5";

            if ( !IsInited || !IsEnable )
            {
                return retResult;
            }

            try
            {
                retResult = NetService.InitTransFile( UserId, transFile, CheckString );
            }
            catch
            {

            }

            return retResult;
        }

        /// <summary>
        /// 传送文件数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="posBegin"></param>
        /// <param name="len"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public int TransFile( string fileName, int posBegin, int len, byte[] data )
        {
            // Uses the same -5 fallback as the other integer calls; a caught exception leaves it
            // in place.
            int retResult = -5;

            if ( !IsInited || !IsEnable )
            {
                return retResult;
            }

            try
            {
                retResult = NetService.TransFile( UserId, fileName, posBegin, len, data, CheckString );
            }
            catch
            {

            }

            return retResult;
        }

        /// <summary>
        /// 取消传送一个文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public int CancelTransFile( string fileName )
        {
            int retResult = -5;

            if ( !IsInited || !IsEnable )
            {
                return retResult;
            }

            try
            {
                retResult = NetService.CancelTransFile( UserId, fileName, CheckString );
            }
            catch
            {

            }

            return retResult;
        }

        /// <summary>
        /// 完成传送文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public int FinalTransFile( string fileName )
        {
            int retResult = -5;

            if ( !IsInited || !IsEnable )
            {
                return retResult;
            }

            try
            {
                retResult = NetService.FinalTransFile( UserId, fileName, CheckString );
            }
            catch
            {

            }

            return retResult;
        }




		/// <summary>
		/// 获取文件初始化
		/// </summary>
		/// <returns>返回"OK",或者其它错误原因</returns>
		public string InitGetFile( model.TransFile transFile, out int fileSize )
        {
            string retResult = "-5";

            // fileSize is set before the guard, so it is 0 on every early return; if the service
            // call throws, the out slot keeps this 0 as well.
            fileSize = 0;

            if ( !IsInited || !IsEnable )
            {
                return retResult;
            }

            try
            {
                retResult = NetService.InitGetFile( UserId, transFile, CheckString, out fileSize );
            }
            catch
            {

            }

            return retResult;
        }

        /// <summary>
        /// 得到文件数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="posBegin"></param>
        /// <param name="len"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public int GetFileData( string fileName, int posBegin, int len, out byte[] data )
        {
            // data starts as an empty array, so callers get a non-null buffer when the guard fails
            // or the call throws.
            data = new byte[0];

            int retResult = -5;

            if ( !IsInited || !IsEnable )
            {
                return retResult;
            }

            try
            {
                retResult = NetService.GetFileData( UserId, fileName, posBegin, len, CheckString, out data );
            }
            catch
            {

            }

            return retResult;
        }

        /// <summary>
        /// 取消获取一个文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public int CancelGetFile( string fileName )
        {
            int retResult = -5;

            if ( !IsInited || !IsEnable )
            {
                return retResult;
            }

            try
            {
                retResult = NetService.CancelGetFile( UserId, fileName, CheckString );
            }
            catch
            {

            }

            return retResult;
        }

        /// <summary>
        /// 完成获取一个文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public int FinalGetFile( string fileName )
        {
            int retResult = -5;

            if ( !IsInited || !IsEnable )
            {
                return retResult;
            }

            try
            {
                retResult = NetService.FinalGetFile( UserId, fileName, CheckString );
            }
            catch
            {

            }

            return retResult;
        }

        /// <summary>
        /// 得到允许传输的最大文件大小
        /// </summary>
        /// <returns></returns>
        public int GetMaxTransFileSize()
        {
            // The fallback here is 100 rather than -5, so a caller cannot tell an unreachable
            // service from a server that reports 100.
            int retResult = 100;

            if ( !IsInited || !IsEnable )
            {
                return retResult;
            }

            try
            {
                retResult = NetService.GetMaxTransFileSize( UserId, CheckString );
            }
            catch
            {

            }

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

        // 是否有效
        private bool _isEnable = false;
        /// <summary>
        /// 是否有效
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable; }
            // The public setter lets a caller pause or resume remote calls without rebuilding the
            // client.
            set { _isEnable = value; }
        }

        // WebService的客户端
        private NetEngine.WebService.DataFileService _netService = null;



        // 访问地址
        private string _address = "localhost";
        // 访问端口
        private int _port = 80;
        // 服务器子目录
        private string _subAddress = "TransServer";

        // 访问物理路径
        private string _serviceSubAddress = "Service/DataFileService.asmx";

    }
}
