/*
 * Holds one adapter of each translator class, wires them to one shared hidden browser form and one
 * siteAddress in Init, and sends each translation or language-name request to the adapter picked
 * by engine name. Init must run before TranslateText or GetLanNameByLanNum, because the adapter
 * fields start null. The shorter TranslateText overloads fill the missing arguments from the user,
 * timeout, checkstring and defaultEngine fields and end in the seven-argument overload. Destroy
 * releases the adapters, closes the browser form and clears inited.
 */
using System;
using System.Windows.Forms;
using System.Web;

namespace MTEngine
{
	/// <summary>
	/// 翻译引擎入口
	/// </summary>
	public class MTEngine
	{
        #region declare global variable
        /// <summary>
        /// inner variable
        /// </summary>
        public MTYahoo mtYahoo = null;
        public MTMicrosoft mtMicrosoft = null;
        public MTGoogle mtGoogle = null;


        /// <summary>
        /// 用户名
        /// </summary>
        public string user = "";

        /// <summary>
        /// 验证字符串
        /// </summary>
        public string checkstring = "";

        /// <summary>
        /// 超时
        /// </summary>
        public int timeout = 5000;

        /// <summary>
        /// 默认启用的引擎
        /// </summary>
        public string defaultEngine = "microsoft";

        /// <summary>
        /// 是否已经被初始化
        /// </summary>
        public bool inited = false;

        /// <summary>
        /// 浏览器
        /// </summary>
        public frmWebBrowser webBrowser = null;

        /// <summary>
        /// 翻译网站地址（如 http://127.0.0.1:8095），Init 时交给各适配器；为空时用代码中的网站
        /// </summary>
        public string siteAddress = "";

        #endregion

        #region constructor function
        /// <summary>
        /// 构造函数
        /// </summary>
        public MTEngine()
        {
        }

        #endregion

        #region 初始化和释放引擎资源

        /// <summary>
        /// Builds the three adapters first, then the browser form. If the form cannot be created,
        /// the error is swallowed and webBrowser stays null. The Google and Microsoft browser paths
        /// treat a null webBrowser as a reason to return the input text unchanged.
        /// </summary>
        public void Init()
        {
            this.mtGoogle = new MTGoogle();
            this.mtYahoo = new MTYahoo();
            this.mtMicrosoft = new MTMicrosoft();
            try
            {
                this.webBrowser = new frmWebBrowser();
            }
            catch
            { 
            }

            // One form instance goes to every adapter, so they share its NavFinished flag and the
            // page it last loaded. siteAddress must be set on this object before Init, because it
            // is copied here and later assignments to this field do not reach the adapters.
            this.mtGoogle.webBrowser = this.webBrowser;
            this.mtYahoo.webBrowser = this.webBrowser;
            this.mtMicrosoft.webBrowser = this.webBrowser;
            this.mtGoogle.siteAddress = this.siteAddress;
            this.mtYahoo.siteAddress = this.siteAddress;
            this.mtMicrosoft.siteAddress = this.siteAddress;

            // Each adapter's Init has its own try, so one failure does not stop the others from
            // initialising.
            try
            {
                this.mtGoogle.Init();
            }
            catch
            { 
            }
            try
            {
                this.mtYahoo.Init();
            }
            catch
            { 
            }
            try
            {
                this.mtMicrosoft.Init();
            }
            catch
            { 
            }

            // Set even when creating the form or an adapter's Init failed, so it only records that
            // Init ran.
            this.inited = true;
        }

        #endregion


        #region 翻译函数

        /// <summary>
        /// 从起始语言翻译到目标语言
        /// </summary>
        /// <param name="text">文本(utf8编码)</param>
        /// <param name="sLan">起始语言</param>
        /// <param name="tLan">目标语言</param>
        /// <returns>翻译结果</returns>
        public string TranslateText(string text, string sLan, string tLan)
        {
            // With the default empty user, the CheckUser of the Google and Microsoft adapters
            // rejects the call and the input text comes back unchanged; set user and checkstring
            // first.
            string rText = this.TranslateText(this.user, text, sLan, tLan, this.defaultEngine, this.timeout, this.checkstring);
            return rText;
        }

        /// <summary>
        /// 翻译函数
        /// </summary>
        /// <param name="text"></param>
        /// <param name="sLan"></param>
        /// <param name="tLan"></param>
        /// <param name="engine"></param>
        /// <returns></returns>
        public string TranslateText(string text, string sLan, string tLan, string engine)
        {
            string rText = this.TranslateText(this.user, text, sLan, tLan, engine, this.timeout, this.checkstring);
            return rText;
        }

        /// <summary>
        /// 翻译函数
        /// </summary>
        /// <param name="text"></param>
        /// <param name="sLan"></param>
        /// <param name="tLan"></param>
        /// <param name="engine"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public string TranslateText(string text, string sLan, string tLan, string engine, int timeout)
        {
            string rText = this.TranslateText(this.user, text, sLan, tLan, engine, timeout, this.checkstring);
            return rText;
        }

        /// <summary>
        /// 翻译函数
        /// </summary>
        /// <param name="user">用户名</param>
        /// <param name="text">待翻译文本</param>
        /// <param name="sLan">起始语言</param>
        /// <param name="tLan">目标语言</param>
        /// <param name="engine">翻译适配器</param>
        /// <param name="timeout">超时(ms)</param>
        /// <param name="checkstring">核实用户的字符串</param>
        /// <returns></returns>
        public string TranslateText(string user, string text, string sLan, string tLan, string engine, int timeout, string checkstring)
        {
            string rText = text;

            // Null is replaced before ToLower, which would otherwise throw on a null string.
            if (engine == null)
            {
                engine = this.defaultEngine;
            }

            // Engine names ignore case and outer spaces, so " Google " selects google. Null or
            // blank names use defaultEngine.
            engine = engine.ToLower().Trim();
            if (engine == "")
            {
                engine = this.defaultEngine;
            }

            // timeout is passed through as given; the Google and Microsoft adapters turn zero or
            // negative values into 5000 ms.
            if (engine == "google")
            {
                rText = this.mtGoogle.TranslateText(user, text, sLan, tLan, timeout, checkstring);
            }
            else if (engine == "yahoo")
            {
                rText = this.mtYahoo.TranslateText(user, text, sLan, tLan, timeout, checkstring);
            }
            else if (engine == "microsoft")
            {
                rText = this.mtMicrosoft.TranslateText(user, text, sLan, tLan, timeout, checkstring);
            }
            else
            {
                // An unknown engine name retries with defaultEngine. That field must be google,
                // yahoo or microsoft, or this call recurses without end.
                rText = this.TranslateText(user, text, sLan, tLan, this.defaultEngine, timeout, checkstring);
            }

            return rText;
        }


        /// <summary>
        /// 用浏览器访问
        /// </summary>
        public void TestNet()
        {
            // Builds the probe address with Share.SiteUrl from a fixed test host and siteAddress,
            // then loads it in the shared browser.
            this.TestNet(Share.SiteUrl("http://www.testsite.example", this.siteAddress));
        }

        /// <summary>
        /// 用浏览器访问
        /// </summary>
        /// <param name="url"></param>
        public void TestNet(string url)
        {
            try
            {
                // webBrowser is null when Init never ran or the form failed to build. Navigate
                // errors are swallowed, so this method reports no failure.
                if (this.webBrowser != null)
                {
                    this.webBrowser.Navigate(url);
                }
            }
            catch
            { 
            }
        }
 
        #endregion


        #region language functions

        /// <summary>
        /// Unlike TranslateText, an unrecognised engine name does not fall back here: no branch
        /// runs and lanNum comes back as given, so ("5", "babel") returns "5".
        /// </summary>
        public string GetLanNameByLanNum(string lanNum, string engine)
        {
            if (lanNum == null)
            {
                lanNum = "";
            }

            if (engine == null)
            {
                engine = "";
            }


            engine = engine.ToLower().Trim();
            
            string rText = lanNum;

            // A null engine was already turned into "" above, so null and blank names both use
            // defaultEngine.
            if (engine.Length < 1)
            {
                engine = this.defaultEngine;
            }

            if (engine == "google")
            {
                rText = this.mtGoogle.GetLanNameByLanNum(lanNum);
            }
            else if (engine == "yahoo")
            {
                rText = this.mtYahoo.GetLanNameByLanNum(lanNum);
            }
            else if (engine == "microsoft")
            {
                rText = this.mtMicrosoft.GetLanNameByLanNum(lanNum);
            }

            return rText;
        }

        #endregion



        #region 释放资源
        /// <summary>
        /// Releases the Yahoo, Microsoft and Google adapters, then the browser, each inside its own
        /// try so one failure does not block the rest.
        /// </summary>
        public void Destroy()
        {
            try
            {
                this.mtYahoo.Destroy();
            }
            catch
            { 
            }


            try
            {
                this.mtMicrosoft.Destroy();
            }
            catch
            { 
            }

            try
            {
                this.mtGoogle.Destroy();
            }
            catch
            { 
            }


        
            try
            {
                // The form's Closing handler cancels the close and hides the window, so the form
                // object stays alive. A null webBrowser makes this line throw, and that exception
                // is caught.
                this.webBrowser.Close();
            }
            catch
            {
            }

            // The adapter fields are not cleared, so TranslateText calls still reach the adapters
            // after Destroy.
            this.inited = false;

        }
        #endregion



    }
}
