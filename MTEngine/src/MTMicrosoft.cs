/*
 * Translates text through the Microsoft translator page with the same overload chain, user check
 * and input fallbacks as the Google adapter. GetTransByWebBrowser defaults to true here, so
 * TranslateText normally loads the page in the shared browser form and parses its document with
 * GetTranslationFromResult2, without retrying. The other path posts with HttpWebRequest and parses
 * the raw reply with GetTranslationFromResult. The two parsers look for different markers because
 * one reads the raw response and the other reads the form's document markup. GetLanNameByLanNum
 * uses a smaller LanNameCn table.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Web;
using System.Net;
using System.Threading;



namespace MTEngine
{
    /// <summary>
    /// bing翻译
    /// http://www.microsofttranslator.com/Default.aspx?from=zh-chs&to=en&text=%E8%BD%AF%E4%BB%B6
    /// http://www.microsofttranslator.com/Default.aspx?from=pl&to=zh-chs&text=Windows+2000+MSDN+windows
    /// microsoft翻译类
    /// </summary>
    public class MTMicrosoft
    {
        #region declare variable


        /// <summary>
        /// 中文全称语言数组
        /// </summary>
        public static string[] LanNameCn = {
													"1|en=英语",
                                                    "2|zh-chs=中文(简体)",
									                "10|ar=阿拉伯文",
									                "4|ko=朝鲜语",
									                "5|de=德语",
												    "7|ru=俄语",
												    "6|fr=法语",
                                                    "11|nl=荷兰语",
									                "14|pt=葡萄牙语",
												    "3|ja=日语",
												    "9|es=西班牙语",     //西班牙文
                                                    "8|it=意大利语",
												    "-1|iw=希伯来语",
                                                    "12|pl=波兰语",
                                                    "101|zh-cht=中文(繁体)"
                                                    };

        /// <summary>
        /// 英文全称语言数组
        /// </summary>
        private static string[] LanNameEn = { "english", "chinese" };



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
        /// 是否已经初始化
        /// </summary>
        private bool inited = false;

        /// <summary>
        /// 浏览器
        /// </summary>
        public frmWebBrowser webBrowser = null;


        /// <summary>
        /// 是否用浏览器来得到翻译结果
        /// </summary>
        public bool GetTransByWebBrowser = true;

        /// <summary>
        /// 翻译网站地址，为空时用代码中的网站
        /// </summary>
        public string siteAddress = "";
        
        #endregion


        #region constructor function
        /// <summary>
        /// 构造函数
        /// </summary>
        static MTMicrosoft()
        {


        }

        #endregion


        #region 初始化和释放引擎资源

        /// <summary>
        /// Only sets the flag; no network or browser setup happens here.
        /// </summary>
        public void Init()
        {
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
            // Fills user, timeout and checkstring from this object's fields, which stay at their
            // defaults unless set.
            string rText = this.TranslateText(this.user, text, sLan, tLan, this.timeout, this.checkstring);
            return rText;
        }

        /// <summary>
        /// 翻译函数
        /// </summary>
        /// <param name="text"></param>
        /// <param name="sLan"></param>
        /// <param name="tLan"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public string TranslateText(string text, string sLan, string tLan, int timeout)
        {
            string rText = this.TranslateText(this.user, text, sLan, tLan, timeout, this.checkstring);
            return rText;
        }

        /// <summary>
        /// 翻译函数
        /// </summary>
        /// <param name="user">用户名</param>
        /// <param name="text">待翻译文本</param>
        /// <param name="sLan">起始语言</param>
        /// <param name="tLan">目标语言</param>
        /// <param name="timeout">超时(ms)</param>
        /// <param name="checkstring">核实用户的字符串</param>
        /// <returns></returns>
        public string TranslateText(string user, string text, string sLan, string tLan, int timeout, string checkstring)
        {
            // Starts as the input, so an exception from either path yields the original text.
            string rText = text;
            try
            {
                if (!this.GetTransByWebBrowser)
                {
                    rText = this.TranslateTextByWebRequest(user, text, sLan, tLan, timeout, checkstring);
                }
                else
                {
                    // Unlike the Google adapter, a failed or unchanged result is not retried.
                    rText = this.TranslateTextByWebBrowser(user, text, sLan, tLan, timeout, checkstring);
                }
            }
            catch
            { 
            }
            return rText;
        }


        /// <summary>
        /// 用WebRequest得到翻译结果
        /// </summary>
        /// <param name="user"></param>
        /// <param name="text"></param>
        /// <param name="sLan"></param>
        /// <param name="tLan"></param>
        /// <param name="timeout"></param>
        /// <param name="checkstring"></param>
        /// <returns></returns>
        public string TranslateTextByWebRequest(string user, string text, string sLan, string tLan, int timeout, string checkstring)
        {
            // The user check comes before the null checks, so a rejected call returns text as
            // given.
            if (!this.CheckUser(user, checkstring))
            {
                return text;
            }

            // A zero or negative timeout becomes 5000 ms.
            if (timeout <= 0)
            {
                timeout = 5000;
            }

            // A null argument gives "", while an empty one gives the input back.
            if (sLan == null | tLan == null | text == null)
            {
                return "";
            }

            if (sLan.Length < 1 | tLan.Length < 1 | text.Length < 1)
            {
                return text;
            }
            string rText = text;

            Application.DoEvents();

            string url = Share.SiteUrl("http://www.microsofttranslator.com/Default.aspx?", this.siteAddress);

            string dText = "from={0}&to={1}&text={2}";
            // Only the text is URL-encoded. For example, ("软件", "zh-chs", "en") gives
            // from=zh-chs&to=en&text= followed by the UTF-8 percent-encoding of the text.
            dText = string.Format(dText, sLan, tLan, HttpUtility.UrlEncode(text, System.Text.Encoding.UTF8));

            // The parameters go into the query string and are also sent again as the POST body
            // below.
            url += dText;

            ///  request

            HttpWebRequest request = null;

            try
            {
                //设置参数
                request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "text/plain";
                // The body goes out with chunked encoding as text/plain.
                request.SendChunked = true;
                request.Timeout = timeout;
            }
            catch
            {
            }

            Application.DoEvents();

            //发送POST数据  
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(dText);

            Stream outputStream = null;
            try
            {
                // This try has no catch, so errors while writing the body leave the method as
                // exceptions.
                request.ContentLength = bytes.Length;
                outputStream = request.GetRequestStream();
                outputStream.Write(bytes, 0, bytes.Length);

            }
            finally
            {
                if (outputStream != null)
                {
                    outputStream.Close();
                }
            }


            ///  response
           
            string text2 = "";


            WebResponse response = null;
            Stream Answer;
            StreamReader _Answer;

            // The reader is closed only after a successful read; the finally closes only the
            // response. A failed request leaves text2 empty, and the input text is returned.
            try
            {
                response = request.GetResponse();
                Answer = response.GetResponseStream();
                _Answer = new StreamReader(Answer);
                text2 = _Answer.ReadToEnd();
                _Answer.Close();
            }
            catch
            { 
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }

            Application.DoEvents();

            string tText = text2;
            if (tText.Length < 1)
            {
                return rText;
            }

            // An empty parse result falls back to the input text.
            rText = this.GetTranslationFromResult(tText);
            if (rText.Length < 1)
            {
                rText = text;
            }

            return rText;
        }


        /// <summary>
        /// 用WebBrowser得到翻译结果
        /// </summary>
        /// <param name="user"></param>
        /// <param name="text"></param>
        /// <param name="sLan"></param>
        /// <param name="tLan"></param>
        /// <param name="timeout"></param>
        /// <param name="checkstring"></param>
        /// <returns></returns>
        public string TranslateTextByWebBrowser(string user, string text, string sLan, string tLan, int timeout, string checkstring)
        {
            if (!this.CheckUser(user, checkstring))
            {
                return text;
            }

            if (timeout <= 0)
            {
                timeout = 5000;
            }

            if (sLan == null | tLan == null | text == null)
            {
                return "";
            }

            if (sLan.Length < 1 | tLan.Length < 1 | text.Length < 1)
            {
                return text;
            }
            string rText = text;

            // The form is null when MTEngine.Init could not build it.
            if (this.webBrowser == null)
            {
                return rText;
            }

            string url = Share.SiteUrl("http://www.microsofttranslator.com/Default.aspx?", this.siteAddress);

            string dText = "from={0}&to={1}&text={2}";
            dText = string.Format(dText, sLan, tLan, HttpUtility.UrlEncode(text, System.Text.Encoding.UTF8));
       

            ///  request
            try
            {
                webBrowser.NavFinished = false;
                // The full query goes in the URL, and the same parameters are posted as the body.
                this.webBrowser.Navigate(url + dText, dText);
            }
            catch
            {
                return rText;
            }

            Application.DoEvents();


            /// 等待完成

            int num = 0;
            // Pumps messages around each 50 ms sleep so the form's DocumentComplete handler can
            // set NavFinished. With timeout 5000, the loop ends after pass 101 at num 5050 if the
            // page never completes.
            do
            {
                Application.DoEvents();

                Thread.Sleep(50);
                num = num + 50;

                Application.DoEvents();
            }
            while (!this.webBrowser.NavFinished & num <= timeout);



            Application.DoEvents();


            // After a timeout NavFinished is still false, so this returns "" and the input text
            // comes back.
            string tText = this.webBrowser.GetHtmlDocText();
            if (tText.Length < 1)
            {
                return rText;
            }

            rText = this.GetTranslationFromResult2(tText);
            if (rText.Length < 1)
            {
                rText = text;
            }


            return rText;
        }

        /// <summary>
        /// 得到翻译结果
        /// </summary>
        /// <param name="rText"></param>
        /// <returns></returns>
        public string GetTranslationFromResult(string rText)
        {
            string tText = "";

            if (rText == null)
            {
                return tText;
            }
            if (rText.Length < 1)
            {
                return tText;
            }

            try
            {
                // The offset is 2 because the anchor found below is the two-character "\">".
                int i = 2;
                int iPos = rText.IndexOf("id=\"OutputText\"");

                if (iPos < 0)
                {
                    return tText;
                }

                // The first "\"> after the attribute is taken. For <textarea id="OutputText"
                // rows="5">Hello</textarea>, that is the one closing rows="5", and the slice is
                // "Hello".
                iPos = rText.IndexOf("\">", iPos + 1);

                int iEnd = rText.IndexOf("</textarea>", iPos + i);

                // At least one character must lie between the anchor and </textarea>; otherwise ""
                // is returned.
                if (iEnd - iPos > i & iPos >= 0 & iEnd > 0)
                {
                    tText = rText.Substring(iPos + i, iEnd - iPos - i);
                }
            }
            catch
            {
            }


            return tText;
        }


        /// <summary>
        /// Parses the browser's document text, which uses an unquoted name=OutputText and an
        /// uppercase closing tag. The search is case-sensitive, so &lt;/textarea&gt; in lower case
        /// is not found.
        /// </summary>
        public string GetTranslationFromResult2(string rText)
        {
            string tText = "";

            if (rText == null)
            {
                return tText;
            }
            if (rText.Length < 1)
            {
                return tText;
            }

            try
            {
                int i = 1;
                int iPos = rText.IndexOf("name=OutputText");

                if (iPos < 0)
                {
                    return tText;
                }

                // For <TEXTAREA name=OutputText rows=5>Hello</TEXTAREA>, the next '>' ends the
                // opening tag and the slice is "Hello"; no span unwrapping is done.
                iPos = rText.IndexOf(">", iPos + 1);

                int iEnd = rText.IndexOf("</TEXTAREA>", iPos + i);

                if (iEnd - iPos > i & iPos >= 0 & iEnd > 0)
                {
                    tText = rText.Substring(iPos + i, iEnd - iPos - i);
                }
            }
            catch
            {
            }


            return tText;
        }


        /// <summary>
        /// 检查用户是否可以调用此接口
        /// </summary>
        /// <param name="user"></param>
        /// <param name="checkstring"></param>
        /// <returns></returns>
        public bool CheckUser(string user, string checkstring)
        {
            bool isok = false;

            // Ordinal, case-sensitive comparison against the two fixed values written here;
            // anything else, including the default empty user, is rejected.
            if (user == "abc" && checkstring == "CHECKSTRING_PLACEHOLDER")
            {
                isok = true;
            }

            return isok;
        }


        /// <summary>
        /// 根据语言编号得到全名
        /// </summary>
        /// <param name="lanNum"></param>
        /// <returns></returns>
        public string GetLanNameByLanNum(string lanNum)
        {
            if (lanNum == null)
            {
                return "";
            }
            string rText = lanNum;
            // Blank input is returned as is.
            if (lanNum.Length <= 0)
            {
                return rText;
            }

            string tText = "";
            string lText = "";
            string rLan1 = "";

            for (int i = 0; i < LanNameCn.Length; i++)
            {
                tText = LanNameCn[i];

                lText = Share.Get1String(tText, '|');
                // lanNum is lowercased and trimmed only for the comparison. The first matching key
                // wins, and no match returns lanNum untouched.
                if (lText == lanNum.ToLower().Trim())
                {
                    rLan1 = Share.Get2String(tText, '|');
                    rText = Share.Get1String(rLan1, '=');
                    break;
                }
            }

            return rText;
        }


        #endregion


        #region 释放资源
        /// <summary>
        /// Nothing to release; MTEngine.Destroy calls it inside a try.
        /// </summary>
        public void Destroy()
        {

        }
        #endregion

    }
}
