/*
 * Client-side wrapper around a web service proxy for document records and chunked file transfer.
 * Init builds the service URL from address, port and sub address, creates the proxy, and sets both
 * IsInited and IsEnable. Every later operation first requires both flags. It then forwards its
 * arguments to the proxy together with the current UserId and CheckString. Any exception is
 * swallowed, and the operation returns a fixed default value. Destroy drops the proxy and clears
 * both flags, so operations return their defaults until Init succeeds again.
 */
using System;

namespace NetDocumentEngine
{
    /// <summary>
    /// 词语库引擎，与词语服务器进行交互
    /// </summary>
    public class NetDocumentEngine
    {
        #region 属性

        //private属性
        bool _isInited = false;
        /// <summary>
        /// Separate from _isInited; operations run only when both are true, and callers can switch
        /// this off without losing the proxy.
        /// </summary>
        bool _isEnable = false;

        //Web服务对象
        DocumentWebService.DocumentService _netService = null;

        /// <summary>
        /// These defaults are only what Address, Port and SubAddress report before Init; they never
        /// reach the proxy unless Init runs.
        /// </summary>
        string _address = "localhost";
        int _port = 80;
        string _subAddress = "TransServer";

        /// <summary>
        /// Fixed service path that Init always appends after the optional sub address.
        /// </summary>
        string _serviceSubAddress = "Service/DocumentService.asmx";
        //用户编号
        int _userId = -1;

        //记录校验字符串
        string _checkString = "";

        /// <summary>
        /// 词语库引擎是否成功初始化
        /// </summary>
        public bool IsInited
        {
            get
            {
                return _isInited;
            }
        }

        /// <summary>
        /// 词语库引擎是否可用，初始化后默认可用，将其赋值为false后，该引擎禁用(但为初始化)
        /// </summary>
        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }
            // Setting true before Init has no effect on calls, because every operation also checks
            // IsInited.
            set
            {
                _isEnable = value;
            }
        }

        /// <summary>
        /// Web服务对象
        /// </summary>
        private DocumentWebService.DocumentService NetService
        {
            get
            {
                // Null before Init and after Destroy, but operations reach it only when IsInited
                // is true, and Init sets that flag only after the proxy exists.
                return _netService;
            }
        }

        /// <summary>
        /// 与服务器通信的地址
        /// </summary>
        public string Address
        {
            get
            {
                return _address;
            }
        }

        /// <summary>
        /// 与服务器通信的端口
        /// </summary>
        public int Port
        {
            get
            {
                return _port;
            }
        }

        /// <summary>
        /// 与服务器通信的子地址
        /// </summary>
        public string SubAddress
        {
            get
            {
                return _subAddress;
            }
        }

        /// <summary>
        /// 对应用户编号
        /// </summary>
        public int UserId
        {
            get
            {
                return _userId;
            }
            // Each call reads the current value, so changing it between calls changes whose
            // requests follow.
            set
            {
                _userId = value;
            }
        }

        /// <summary>
        /// 用于辅助验证的字符串，验证客户端软件授权信息
        /// </summary>
        public string CheckString
        {
            get
            {
                return _checkString;
            }
            set
            {
                _checkString = value;
            }
        }
        #endregion

        #region 引擎基本操作函数和方法

        /// <summary>
        /// 初始化引擎
        /// </summary>
        /// <param name="address"></param>
        /// <param name="port"></param>
        /// <param name="subAddress"></param>
        public void Init(string address, int port, string subAddress)
        {
            // Clearing state first means a failed Init leaves IsInited false even if an earlier
            // Init had succeeded.
            _netService = null;
            _isInited = false;

            // Any failure here is swallowed, for example a null address or subAddress throwing on
            // Trim; callers must check IsInited afterwards.
            try
            {
                _netService = new DocumentWebService.DocumentService();
                // The proxy timeout is in milliseconds, so each call may block for up to 15
                // seconds.
                _netService.Timeout = 15000;

                address = address.Trim();
                subAddress = subAddress.Trim();
                if (address.ToLower().StartsWith("http://"))
                {
                    address = address.Substring(7);
                }

                // Fields are updated only after trimming succeeds, so an exception before this
                // point leaves the previous address settings in place.
                _address = address;
                _port = port;
                _subAddress = subAddress;

                string connSubAddress = "";
                // Adding the slash only when a sub address exists avoids a double slash. Example:
                // address "host", port 8080 and sub address "TransServer" give
                // host:8080/TransServer/Service/DocumentService.asmx after the http scheme. An
                // empty sub address gives host:8080/Service/DocumentService.asmx.
                if (subAddress.Length > 0)
                {
                    connSubAddress = subAddress + "/";
                }

                string strUrl = string.Format("http://{0}:{1}/{2}{3}",
                                            _address, _port.ToString(), connSubAddress, _serviceSubAddress);
                _netService.Url = strUrl;

                // The flags are set last, so they become true only if every earlier step finished.
                _isInited = true;
                _isEnable = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 释放初始化资源
        /// </summary>
        public void Destroy()
        {
            // Address, Port, SubAddress, UserId and CheckString are kept; a later Init replaces
            // only the address settings.
            _netService = null;
            _isInited = false;
            _isEnable = false;
        }

        #endregion

        #region 操作词语集的基本方法

        /// <summary>
        /// 添加词语对象
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool AddDocument(model.Document data)
        {
            // A false result covers four cases the caller cannot tell apart: not initialized,
            // disabled, an exception, or the server returning false.
            bool res = false;

            //引擎未初始化时退出
            if (!IsInited)
            {
                return res;
            }

            //引擎不可用时退出
            if (!IsEnable)
            {
                return res;
            }

            try
            {
                res = NetService.addDocument(UserId, data, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 删除词语对象
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool DeleteDocument(model.Document data)
        {
            // As in AddDocument, false here can also mean the call never reached the server.
            bool res = false;

            //引擎未初始化时退出
            if (!IsInited)
            {
                return res;
            }

            //引擎不可用时退出
            if (!IsEnable)
            {
                return res;
            }

            try
            {
                res = NetService.deleteDocument(UserId, data, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 模糊更新词语集，会更新满足条件的所有记录
        /// </summary>
        /// <param name="setString"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public bool UpdateDocumentByCondition(string setString, string condition)
        {
            // setString and condition go to the server unchanged; this class does not parse or
            // check them.
            bool res = false;

            //引擎未初始化时退出
            if (!IsInited)
            {
                return res;
            }

            //引擎不可用时退出
            if (!IsEnable)
            {
                return res;
            }

            try
            {
                res = NetService.updateDocumentByCondition(UserId, setString, condition, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 获取全部词语对象
        /// </summary>
        /// <returns></returns>
        public model.Document[] GetAllDocument()
        {
            // An empty array, not null, is returned when the engine is unavailable or the call
            // throws; otherwise whatever the proxy returned is passed back.
            model.Document[] res = new model.Document[0];

            //引擎未初始化时退出
            if (!IsInited)
            {
                return res;
            }

            //引擎不可用时退出
            if (!IsEnable)
            {
                return res;
            }

            try
            {
                res = NetService.getAllDocument(UserId, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 根据编号获取词语对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public model.Document GetDocumentById(int id)
        {
            // Null means not found, unavailable or failed; the result alone does not say which.
            model.Document res = null;

            //引擎未初始化时退出
            if (!IsInited)
            {
                return res;
            }

            //引擎不可用时退出
            if (!IsEnable)
            {
                return res;
            }

            try
            {
                res = NetService.getDocumentById(UserId, id, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 获取当前最大词语编号
        /// </summary>
        /// <returns></returns>
        public int GetMaxDocumentId()
        {
            // A result of 0 also stands for unavailable or failed, so it cannot be told apart from
            // a real maximum of 0.
            int res = 0;

            //引擎未初始化时退出
            if (!IsInited)
            {
                return res;
            }

            //引擎不可用时退出
            if (!IsEnable)
            {
                return res;
            }

            try
            {
                res = NetService.getMaxDocumentId(UserId, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 根据条件获取词语对象列表
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public model.Document[] GetDocumentByCondition(string condition)
        {
            // Same defaults as GetAllDocument; condition is passed through unchanged.
            model.Document[] res = new model.Document[0];

            //引擎未初始化时退出
            if (!IsInited)
            {
                return res;
            }

            //引擎不可用时退出
            if (!IsEnable)
            {
                return res;
            }

            try
            {
                res = NetService.getDocumentByCondition(UserId, condition, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 根据条件获取词语对象数量
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public int GetDocumentCountByCondition(string condition)
        {
            // A result of -1 marks unavailable or failed, unlike 0, which is a valid count.
            int res = -1;

            //引擎未初始化时退出
            if (!IsInited)
            {
                return res;
            }

            //引擎不可用时退出
            if (!IsEnable)
            {
                return res;
            }

            try
            {
                res = NetService.getDocumentCountByCondition(UserId, condition, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 根据条件批量删除词语集中的对象
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public bool DeleteDocumentByCondition(string condition)
        {
            // condition is passed through unchanged, so every record the server matches is removed
            // in one call.
            bool res = false;

            //引擎未初始化时退出
            if (!IsInited)
            {
                return res;
            }

            //引擎不可用时退出
            if (!IsEnable)
            {
                return res;
            }

            try
            {
                res = NetService.deleteDocumentByCondition(UserId, condition, CheckString);
            }
            catch
            {
            }

            return res;
        }

        #endregion

        #region 文件传送

        /// <summary>
        /// 初始化传送文件
        /// </summary>
        /// <param name="transFile">传送文件信息</param>
        public string InitTransFile(model.TransFile transFile)
        {
            // The transfer methods report status codes from the server; "-5" (or -5 in the int
            // methods) is what this class itself returns when the engine is not ready or the call
            // throws.
            string res = "-5";

            //引擎未初始化时退出
            if ((!IsInited) || (!IsEnable))
            {
                return res;
            }

            try
            {
                res = NetService.InitTransFile(UserId, transFile, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 传送文件数据包
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="posBegin">传送数据段起始位置</param>
        /// <param name="len">传送数据段长度</param>
        /// <param name="data">传送数据段</param>
        /// <returns>文件传送状态</returns>
        public int TransFile(string fileName, int posBegin, int len, byte[] data)
        {
            // Returns -5 when the engine is unavailable or the call throws.
            int res = -5;

            //引擎未初始化时退出
            if ((!IsInited) || (!IsEnable))
            {
                return res;
            }

            try
            {
                // posBegin and len are forwarded as given; nothing here compares them with
                // data.Length.
                res = NetService.TransFile(UserId, fileName, posBegin, len, data, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 取消传送文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        public int CancelTransFile(string fileName)
        {
            // Same -5 default as the other file-transfer methods.
            int res = -5;

            //引擎未初始化时退出
            if ((!IsInited) || (!IsEnable))
            {
                return res;
            }

            try
            {
                res = NetService.CancelTransFile(UserId, fileName, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 完成传送文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        public int FinalTransFile(string fileName)
        {
            // Same -5 default as the other file-transfer methods.
            int res = -5;

            //引擎未初始化时退出
            if ((!IsInited) || (!IsEnable))
            {
                return res;
            }

            try
            {
                res = NetService.FinalTransFile(UserId, fileName, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 初始化获取文件
        /// </summary>
        /// <param name="transFile">传送文件信息</param>
        /// <param name="fileSize">文件大小</param>
        /// <returns>获取文件状态</returns>
        public string InitGetFile(model.TransFile transFile, out int fileSize)
        {
            string res = "-5";
            // C# requires out parameters to be set on every path, so fileSize is assigned before
            // the early return.
            fileSize = 0;

            //引擎未初始化时退出
            if ((!IsInited) || (!IsEnable))
            {
                return res;
            }

            try
            {
                res = NetService.InitGetFile(UserId, transFile, CheckString, out fileSize);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 获取文件数据包
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="posBegin">传送数据段起始位置</param>
        /// <param name="len">传送数据段长度</param>
        /// <param name="data">传送数据段</param>
        /// <returns>文件传送状态</returns>
        public int GetFileData(string fileName, int posBegin, int len, out byte[] data)
        {
            // An empty array, not null, is returned in data when the engine is unavailable.
            data = new byte[0];
            int res = -5;

            //引擎未初始化时退出
            if ((!IsInited) || (!IsEnable))
            {
                return res;
            }

            try
            {
                // posBegin and len are forwarded unchanged; the proxy fills data through the out
                // parameter.
                res = NetService.GetFileData(UserId, fileName, posBegin, len, CheckString, out data);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 取消获取文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        public int CancelGetFile(string fileName)
        {
            // Same -5 default as the other file-transfer methods.
            int res = -5;

            //引擎未初始化时退出
            if ((!IsInited) || (!IsEnable))
            {
                return res;
            }

            try
            {
                res = NetService.CancelGetFile(UserId, fileName, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 完成获取文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        public int FinalGetFile(string fileName)
        {
            // Same -5 default as the other file-transfer methods.
            int res = -5;

            //引擎未初始化时退出
            if ((!IsInited) || (!IsEnable))
            {
                return res;
            }

            try
            {
                res = NetService.FinalGetFile(UserId, fileName, CheckString);
            }
            catch
            {
            }

            return res;
        }

        /// <summary>
        /// 传送文件最大允许限制
        /// </summary>
        public int GetMaxTransFileSize()
        {
            // Returns 100 as the limit whenever the engine is unavailable or the call throws, so
            // callers always get a number.
            int res = 100;

            //引擎未初始化时退出
            if ((!IsInited) || (!IsEnable))
            {
                return res;
            }

            try
            {
                res = NetService.GetMaxTransFileSize(UserId, CheckString);
            }
            catch
            {
            }

            return res;
        }

        #endregion
    }
}
