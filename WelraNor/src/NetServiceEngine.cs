using System;
using System.Web.Services.Protocols;

namespace WelraNor
{
    /// <summary>
    /// 网络服务引擎的公共部分：按服务器地址初始化服务代理，保存用户Id和验证串，
    /// 调用服务出错时返回缺省值
    /// </summary>
    public class NetServiceEngine<TService> where TService : SoapHttpClientProtocol, new()
    {
        protected TService _netService = null;
        private bool _isInited = false;
        private string _serviceSubAddress;
        private int _timeout;

        /// <param name="serviceSubAddress">服务在服务器子目录下的地址</param>
        /// <param name="timeout">调用超时（毫秒）</param>
        protected NetServiceEngine( string serviceSubAddress, int timeout )
        {
            _serviceSubAddress = serviceSubAddress;
            _timeout = timeout;
        }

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
                _netService = new TService();
                _netService.Timeout = _timeout;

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
        protected T Call<T>( Func<T> call, T defaultValue )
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
    }
}
