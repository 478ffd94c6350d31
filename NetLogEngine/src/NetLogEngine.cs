/*
 * Wraps the LogService proxy in a facade that builds the endpoint URL from host, port and sub-path
 * and turns every remote failure into a fixed fallback value. Init must run first: it creates the
 * proxy, sets a 5-second timeout and marks the engine initialised and enabled. Each operation
 * checks IsInited and IsEnable, forwards to the proxy, and swallows any exception. Write and
 * delete calls also send UserId and CheckString. Destroy drops the proxy and clears both flags, so
 * later calls return the fallbacks until Init runs again.
 */
using NetLogEngine.LogWebService;
using System;

namespace NetLogEngine
{
    public class NetLogEngine
    {
        private bool _isInited = false;
        private bool _isEnable = false;
        private LogService _netService = null;
        private string _address = "localhost";
        private int _port = 80;
        private string _subAddress = "TransServer";
        /// <summary>
        /// Fixed path segment appended after the optional sub-address in every URL built by Init.
        /// </summary>
        private string _serviceSubAddress = "Service/LogService.asmx";
        /// <summary>
        /// Sent unchanged with every add and delete call unless UserId is set first.
        /// </summary>
        private int _userId = -1;
        private string _checkString = "";


        public bool IsInited
        {
            get { return _isInited; }
        }

        /// <summary>
        /// Can be set false to turn every operation into a no-op returning its fallback without
        /// discarding the proxy.
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; }
        }

        private LogService NetService
        {
            get { return _netService; }
        }

        public string Address
        {
            get { return _address; }
        }

        public int Port
        {
            get { return _port; }
        }

        public string SubAddress
        {
            get { return _subAddress; }
        }

        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string CheckString
        {
            get { return _checkString; }
            set { _checkString = value; }
        }

        public void Init(string address, int port, string subAddress)
        {
            // Cleared first so that a failed Init leaves the engine uninitialised instead of still
            // pointing at an earlier proxy.
            _netService = null;
            _isInited = false;
            // Any exception in this block, such as a null address or subAddress reaching Trim, is
            // swallowed and leaves _isInited false.
            try
            {
                _netService = new LogService();
                // Timeout is in milliseconds, so each remote call gives up after 5 seconds.
                _netService.Timeout = 5000;

                address = address.Trim();
                subAddress = subAddress.Trim();
                if (address.ToLower().StartsWith("http://"))
                {
                    address = address.Substring(7);
                }
                _address = address;
                _port = port;
                _subAddress = subAddress;
                string subSubAddress = "";
                if (subAddress.Length > 0)
                {
                    subSubAddress = subAddress + "/";
                }
                string url = string.Format(@"http://{0}:{1}/{2}{3}",
                    _address, _port.ToString(), subSubAddress, _serviceSubAddress);
                _netService.Url = url;

                // Both flags are set only after the URL was assigned, so reaching here means the
                // proxy is ready to call.
                _isInited = true;
                _isEnable = true;
            }
            catch
            { }
        }

        public void Destroy()
        {
            _netService = null;
            _isInited = false;
            _isEnable = false;
        }

        public model.Log GetLogById(int id)
        {
            // Null is the fallback when the engine is not ready or the call throws.
            model.Log data = null;
            if (!IsInited) { return data; }
            if (!IsEnable) { return data; }
            try
            {
                data = this.NetService.getLogById(id);
            }
            catch
            { }
            return data;
        }

        public model.Log[] GetLogByCondition(string condition)
        {
            // An empty array is the fallback, so callers cannot tell a failed call from a query
            // with no matches.
            model.Log[] data = new model.Log[0];
            if (!IsInited) { return data; }
            if (!IsEnable) { return data; }
            try
            {
                data = this.NetService.getLogByCondition(condition);
            }
            catch
            { }
            return data;
        }

        public int GetLogCountByCondition(string condition)
        {
            // -1 marks failure or a disabled engine, which keeps it distinct from a genuine count
            // of zero.
            int count = -1;
            if (!IsInited) { return count; }
            if (!IsEnable) { return count; }
            try
            {
                count = this.NetService.getLogCountByCondition(condition);
            }
            catch
            { }
            return count;
        }

        public bool AddLog(model.Log data)
        {
            bool result = false;
            if (!IsInited) { return result; }
            if (!IsEnable) { return result; }
            try
            {
                // UserId and CheckString are read at call time, so changes to them apply from the
                // next call on.
                result = this.NetService.addLog(UserId, data, CheckString);
            }
            catch
            { }
            return result;
        }

        public bool DeleteLog(model.Log data)
        {
            bool result = false;
            if (!IsInited) { return result; }
            if (!IsEnable) { return result; }
            try
            {
                result = this.NetService.deleteLog(UserId, data, CheckString);
            }
            catch
            { }
            return result;
        }

        public bool DeleteLogByCondition(string condition)
        {
            bool result = false;
            if (!IsInited) { return result; }
            if (!IsEnable) { return result; }
            try
            {
                // Returns false both when the server reports failure and when the call throws or
                // the engine is not ready.
                result = this.NetService.deleteLogByCondition(UserId, condition, CheckString);
            }
            catch
            { }
            return result;
        }
    }
}
