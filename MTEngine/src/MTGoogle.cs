/*
 * Translates text through Google. TranslateText chooses between two paths by GetTransByWebBrowser,
 * which defaults to false. The first path, TranslateTextByWebApi, makes a GET request whose JSON
 * reply GetResultFromJson slices. The second, TranslateTextByWebBrowser, posts a form through the
 * shared browser and scrapes the loaded page with GetTranslationFromResult2.
 * TranslateTextByWebRequest is a third, POST-based path that parses with GetTranslationFromResult;
 * TranslateText does not call it. Each path first passes CheckUser and, on most failures, returns
 * the input text unchanged. GetLanNameByLanNum looks codes up in LanNameCn.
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
    /// google翻译类
    /// </summary>
    public class MTGoogle
    {
        #region declare variable

        /// <summary>
        /// 中文全称语言数组
        /// </summary>
        public static string[] LanNameCn = {
													"1|en=英语",
                                                    "2|zh-cn=中文(简体)",
									                "21|sq=阿尔巴尼亚文",
													"10|ar=阿拉伯文",
													"23|et=爱沙尼亚语",
													"24|bg=保加利亚文",									                
									                "12|pl=波兰语",
									                "4|ko=朝鲜语",
									                "19|da=丹麦语",
												    "5|de=德语",
												    "7|ru=俄语",
												    "6|fr=法语",
                                                    "-1|tl=菲律宾文",
									                "6|fi=芬兰语",
												    "11|nl=荷兰语",
									                "-1|gl=加利西亚语",
												    "-1|ca=加泰罗尼亚语",
													"28|cs=捷克语",
                                                    "29|hr=克罗地亚文",
													"-1|lv=拉脱维亚语",
													"30|lt=立陶宛语",
													"25|ro=罗马尼亚语",
													"31|mt=马耳他文",
												    "13|no=挪威语",
												    "14|pt=葡萄牙语",
												    "3|ja=日语",
												    "15|sv=瑞典语",
													"36|sr=塞尔维亚文",
                                                    "-1|sl=斯拉维尼亚文",
													"37|sk=斯洛伐克文",
													"-1|th=泰文",
													"40|tr=土耳其文",
													"42|uk=乌克兰文",
                                                    "9|es=西班牙语",     //西班牙文
												    "-1|iw=希伯来语",
                                                    "20|el=希腊语",	
													"-1|hu=匈牙利语",
                                                    "8|it=意大利语",
													"46|hi=印度文'",
									                "-1|id=印尼文",
									                "61|vi=越南文",
                                                    "101|zh-tw=中文(繁体)"
                                                    };

        /// <summary>
        /// 英文全称语言数组
        /// </summary>
        private static string[] LanNameEn = {"english","chinese"};
        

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
        public bool GetTransByWebBrowser = false;

        /// <summary>
        /// 翻译网站地址，为空时用代码中的网站
        /// </summary>
        public string siteAddress = "";
   
        #endregion


        #region constructor function
        /// <summary>
        /// 构造函数
        /// </summary>
        static MTGoogle()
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
            // Fills user, timeout and checkstring from this object's fields. Those stay at their
            // defaults unless the caller sets them; MTEngine passes its own values through the
            // full overload instead.
            string rText = this.TranslateText(this.user, text, sLan, tLan, this.timeout ,this.checkstring);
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
        /// 翻译方法
        /// </summary>
        /// <param name="user"></param>
        /// <param name="text"></param>
        /// <param name="sLan"></param>
        /// <param name="tLan"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public string TranslateText(string user, string text, string sLan, string tLan, int timeout, string checkstring)
        {
            // Starts as the input, so any exception caught below still yields the original text.
            string rText = text;

            try
            {
                if (!this.GetTransByWebBrowser)
                {
                    // The JSON path has no retry; TranslateTextByWebApi already falls back to the
                    // input text when the reply gives nothing.
                    rText = this.TranslateTextByWebApi(user, text, sLan, tLan, timeout, checkstring);
                }
                else
                {
                    rText = this.TranslateTextByWebBrowser(user, text, sLan, tLan, timeout, checkstring);

                    // An empty result or one equal to the input counts as a failure. The code
                    // pumps messages and retries once. If that also fails, it reads the page the
                    // browser holds right now and parses it directly.
                    if (rText.Length < 1 || rText == text)
                    {
                        Application.DoEvents();
                        rText = this.TranslateTextByWebBrowser(user, text, sLan, tLan, timeout, checkstring);

                        if (rText.Length < 1 || rText == text)
                        {
                            // GetHtmlDocText returns "" while NavFinished is false and "Error!"
                            // when reading the document throws. "Error!" then fails the marker
                            // search and ends up replaced by the input text.
                            string tText = this.webBrowser.GetHtmlDocText();

                            Application.DoEvents();

                            if (tText.Length < 1)
                            {
                                // Returning here skips the <br> conversion further down.
                                return rText;
                            }

                            rText = this.GetTranslationFromResult2(tText);

                            if (rText.Length < 1)
                            {
                                rText = text;
                            }
                        }
                    }


                    // The same retry block runs a second time, so a failing request can reach the
                    // browser up to three times in all.
                    if (rText.Length < 1 || rText == text)
                    {
                        Application.DoEvents();
                        rText = this.TranslateTextByWebBrowser(user, text, sLan, tLan, timeout, checkstring);

                        if (rText.Length < 1 || rText == text)
                        {
                            string tText = this.webBrowser.GetHtmlDocText();

                            Application.DoEvents();

                            if (tText.Length < 1)
                            {
                                return rText;
                            }

                            rText = this.GetTranslationFromResult2(tText);

                            if (rText.Length < 1)
                            {
                                rText = text;
                            }
                        }
                    }
                }

                try
                {
                    // Only the exact spellings <br> and <BR> become CRLF; forms like <Br> or <br/>
                    // stay in the result.
                    rText = rText.Replace("<br>", "\r\n");
                    rText = rText.Replace("<BR>", "\r\n");
                }
                catch
                {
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
            if (!this.CheckUser(user, checkstring))
            {
                // The user check comes before the null checks, so a rejected call returns text as
                // given, even when text is null.
                return text;
            }

            // A zero or negative timeout becomes 5000 ms.
            if (timeout <= 0)
            {
                timeout = 5000;
            }

            // The non-short-circuit | evaluates all three tests, which is harmless for null
            // comparisons. A null argument gives "", while an empty one gives the input back.
            if (sLan == null | tLan == null | text == null)
            {
                return "";
            }

            if (sLan.Length < 1 | tLan.Length < 1 | text.Length < 1)
            {
                return text;
            }
            string rText = text;

            string url = Share.SiteUrl("http://translate.google.cn/#", this.siteAddress);

            // Only the text is URL-encoded in UTF-8; sLan and tLan go in raw. For example, ("hi
            // there", "en", "zh-cn") gives hl=en&sl=en&tl=zh-cn&text=hi+there.
            string dText = "hl=en&sl={0}&tl={1}&text={2}";
            dText = string.Format(dText, sLan, tLan, HttpUtility.UrlEncode(text, System.Text.Encoding.UTF8));

            ///  request

            HttpWebRequest request = null;

            try
            {
                //设置参数
                request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.Timeout = timeout;
            }
            catch
            { 
            }
            //发送POST数据  
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(dText);

            Stream outputStream = null;
            try
            {
                // HttpWebRequest requires ContentLength before GetRequestStream. This try has no
                // catch, so write errors leave the method as exceptions.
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
            Stream Answer = null;
            StreamReader _Answer = null;
            // A failed request or read is swallowed and leaves text2 empty, so the method returns
            // the input text further down.
            try
            {
                response = request.GetResponse();
                Answer = response.GetResponseStream();
                _Answer = new StreamReader(Answer);
                text2 = _Answer.ReadToEnd();
            }
            catch
            { 
            }
            finally
            {
                // Closes the reader, the stream and the response in the reverse of the order they
                // were opened.
                try
                {
                    if (_Answer != null)
                    {
                        _Answer.Close();
                    }
                    if (Answer != null)
                    {
                        Answer.Close();
                    }
                    if (response != null)
                    {
                        response.Close();
                    }
                }
                catch
                {
                }
            }
            
            Application.DoEvents();

            string tText = text2;
            if (tText.Length < 1)
            {
                return rText;
            }

            // An empty parse result means the marker was not found, and the input text is returned
            // instead.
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
            

            // The URL carries no query; the form fields go in the POST body built below.
            string url = Share.SiteUrl("http://translate.google.com/translate_t?", this.siteAddress);

            string dText = "sl={0}&tl={1}&text={2}";
            dText = string.Format(dText, sLan, tLan, HttpUtility.UrlEncode(text, System.Text.Encoding.UTF8));




            ///  request
            try
            {
                // Cleared before navigating so the wait loop cannot mistake the previous page's
                // completion for this one. BeforeNavigate2 in the form also clears it.
                webBrowser.NavFinished = false;
                this.webBrowser.Navigate(url, dText);
            }
            catch
            {
                return rText;
            }

            Application.DoEvents();
         

            /// 等待完成

            int num = 0;
            // Pumps messages around each 50 ms sleep so the form's DocumentComplete handler can
            // run on this thread and set NavFinished. With timeout 5000, num reaches 5000 after
            // 100 passes, still satisfies <=, and the loop stops after pass 101 at 5050.
            do
            {
                Application.DoEvents();
                Thread.Sleep(50);
                num = num + 50;
                Application.DoEvents();
            }
            while (!this.webBrowser.NavFinished & num <= timeout);


            Application.DoEvents();
            // After a timeout NavFinished is still false, so this returns "" and the method gives
            // back the input text.
            string  tText = this.webBrowser.GetHtmlDocText();
            Application.DoEvents();


            if (tText.Length < 1)
            {
                return rText;
            }

            // GetTranslationFromResult2 also handles a span wrapped around the result, which the
            // raw-response parser does not.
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
        public string  GetTranslationFromResult(string rText)
        {
            // Returns "" rather than null for null, empty or unmatched input, so callers can test
            // Length without a null check.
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
                // Finds the result marker, then the next '>' searching from 12 characters past the
                // marker's start; the marker is 13 characters long, so the search starts on its
                // last character.
                int iPos = rText.IndexOf("id=result_box");

                if (iPos < 0)
                {
                    return tText;
                }

                iPos = rText.IndexOf(">", iPos + 12);

                // The end is the first "</" after that '>', so the slice is only the text before
                // the first closing tag. For <div id=result_box dir=ltr>Hola</div>, the slice is
                // "Hola".
                int iEnd = rText.IndexOf("</", iPos + i);

                // Requires at least one character between the '>' and the "</". If no '>' was
                // found, iPos is -1 and the slice is skipped. The result is raw markup, so
                // entities such as &amp; stay encoded.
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
        /// Same search as GetTranslationFromResult, with one more step for a span that wraps the
        /// translated text.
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
                int iPos = rText.IndexOf("id=result_box");

                if (iPos < 0)
                {
                    return tText;
                }

                iPos = rText.IndexOf(">", iPos + 12);

                // For <span id=result_box><span title=x>Hola</span></span>, the first "</" is the
                // inner close, so the slice is "<span title=x>Hola".
                int iEnd = rText.IndexOf("</", iPos + i);

                if (iEnd - iPos > i & iPos >= 0 & iEnd > 0)
                {
                    tText = rText.Substring(iPos + i, iEnd - iPos - i);
                }

                // The test trims and lowercases only a copy, and a slice starting with <span is
                // handed to Share.Get2String with '>'.
                if (tText.Trim().ToLower().StartsWith("<span"))
                {
                    tText = Share.Get2String(tText, '>');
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

            // The loop stops at the first entry whose key part matches, so where keys repeat, the
            // earlier entry wins.
            for (int i = 0; i < LanNameCn.Length; i++)
            {
                tText = LanNameCn[i];

                lText = Share.Get1String(tText, '|');
                // lanNum is lowercased and trimmed for the comparison only. When nothing matches,
                // the untouched lanNum is returned.
                if (lText == lanNum.ToLower().Trim())
                {
                    // The name comes from two Share calls: the part split on '|', then that part
                    // split on '='.
                    rLan1 = Share.Get2String(tText, '|');
                    rText = Share.Get1String(rLan1, '=');
                    break;
                }
            }

            return rText;
        }
 
        #endregion

        #region 测试反回的json是否有翻译结果
        /// <summary>
        /// 用Web API得到翻译结果
        /// </summary>
        /// <param name="user"></param>
        /// <param name="text"></param>
        /// <param name="sLan"></param>
        /// <param name="tLan"></param>
        /// <param name="timeout"></param>
        /// <param name="checkstring"></param>
        /// <returns></returns>
        public string TranslateTextByWebApi(string user, string text, string sLan, string tLan, int timeout, string checkstring)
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

            HttpWebResponse response = null;
            Stream streamReceive = null;
            StreamReader myStreamReader = null;
     

            try
            {
                // GET address: the encoded text, then "&langpair=" with sLan and tLan joined by
                // %7C, the encoded form of '|'. For "hello", "en", "zh-CN", the address ends
                // q=hello&langpair=en%7Czh-CN.
                WebRequest request = WebRequest.Create(Share.SiteUrl("http://ajax.googleapis.com/ajax/services/language/translate?v=1.0&q=", this.siteAddress) + HttpUtility.UrlEncode(text, System.Text.Encoding.UTF8) + "&langpair=" + sLan + "%7C" + tLan);

                request.Credentials = CredentialCache.DefaultCredentials;
                request.Timeout = timeout;

                // Any failure here jumps to the catch with rText still equal to the input.
                response = (HttpWebResponse)request.GetResponse();
                streamReceive = response.GetResponseStream();
                myStreamReader = new StreamReader(streamReceive);

                string tText = myStreamReader.ReadToEnd();

                rText = tText;

                // The whole reply is sliced by GetResultFromJson, which returns "" when the
                // markers are missing.
                rText =  this.GetResultFromJson(rText);

                rText = rText.Replace("\\u0026quot;", "\"");
            }
            catch
            { 
            }
            finally
            {
                // Each Close has its own try, so a failing Close does not stop the rest.
                try
                {
                    if (myStreamReader != null)
                    {
                        myStreamReader.Close();
                    }
                }
                catch
                { 
                }

                try
                {
                    if (streamReceive != null)
                    {
                        streamReceive.Close();
                    }
                }
                catch
                { 
                }


                try
                {
                    if (response != null)
                    {
                        response.Close();
                    }
                }
                catch
                { 
                }

            }

            // An empty slice means no translation was found, so the input text is returned.
            if (rText == "")
            {
                rText = text;
            }

            return rText;
        }


        /// <summary>
        /// 从結果中反回计算后的结果
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string GetResultFromJson(string text)
        {
            string rText = "";

            //{"responseData": {"translatedText":"asp.net 访问url"}, "responseDetails": null, "responseStatus": 200}	String
            //已解码的utf8，中文字应该不用再转码了
            string left = "{\"translatedText\":\"";
            // The slice ends at the first "}, anywhere in the reply; if one appears before the
            // left marker, iLeft < iRight fails and "" is returned.
            string right = "\"},";

            int iLeft = text.IndexOf(left);
            int iRight = text.IndexOf(right);

            // The left marker is 19 characters long, so the slice starts 19 past iLeft.
            int len = left.Length;
            if (iLeft < iRight && iLeft >= 0)
            {
                try
                {
                    // The slice is taken as it stands, so JSON escapes such as \" stay in the
                    // result, and text containing "}, is cut short.
                    rText = text.Substring(iLeft + len, iRight - iLeft - len);
                }
                catch
                { 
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
