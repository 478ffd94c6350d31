/*
 * Translates text by sending it to a fixed translation page, either as a direct HTTP request or
 * through a browser form, and then cuts the translated text out of the returned markup. Both paths
 * first pass a user check, replace missing or empty input with a safe return value, and fall back
 * to the original text whenever nothing can be extracted. The GetTransByWebBrowser flag chooses
 * the path. The short TranslateText overloads fill in the stored user, check string and timeout.
 */
using System;
using System.Text;

using System.IO;
using System.Net;
using System.Web;


using System.Windows.Forms;


namespace MTEngine
{
    public class MTYahoo
    {
        /// <summary>
        /// The short TranslateText overloads pass the stored user and checkstring to CheckUser, so
        /// these must be set before those overloads can translate anything.
        /// </summary>
        public string user = "";
        public string checkstring = "";
        public int timeout = 5000;
        private Boolean inited = false;


        /// <summary>
        /// Used only when GetTransByWebBrowser is true; while it is null, the browser path returns
        /// the input text unchanged.
        /// </summary>
        public frmWebBrowser webBrowser = null; 

        /// <summary>
        /// 翻译网站地址，为空时用代码中的网站
        /// </summary>
        public string siteAddress = "";

        #region LanNames

        /// <summary>
        /// Each entry has the form number|code=name, which GetLanNameByLanNum splits to map a
        /// number to its language code.
        /// </summary>
        public static string[] LanNameCn =
        {
          "1|en=英语",
          "2|zh=中文(简体)",
          "4|ko=朝鲜语",
          "5|de=德语",
          "7|ru=俄语",
          "6|fr=法语",
          "11|nl=荷兰语",
          "14|pt=葡萄牙语",
          "3|ja=日语",
          "9|es=西班牙语",
          "20|el=希腊语",
          "8|it=意大利语",
          "101|zt=中文(繁体)"
        };

        private static string[] LanNameEn =
        {
          "english",
          "chinese"
        };

        #endregion

        #region  public functions 

        public MTYahoo()
        {

        }

        public void Init()
        {
            this.inited = true;
        }

        public string TranslateText(string text, string sLan, string tLan)
        {
            string resultText = this.TranslateText(user, text, sLan, tLan, timeout, checkstring);
            return resultText;
        }

        public string TranslateText(string text, string sLan, string tLan, int timeout)
        {
            string resultText = this.TranslateText(user, text, sLan, tLan, timeout, checkstring);
            return resultText;
        }

        /// <summary>
        /// Every exception from either path is swallowed, so callers get the original text back
        /// instead of an error.
        /// </summary>
        public string TranslateText(string user, string text, string sLan, string tLan, int timeout, string checkstring)
        {
            string resultText = text;
            try
            {
                if (this.GetTransByWebBrowser == false)
                {
                    resultText = this.TranslateTextByWebRequest(user, text, sLan, tLan, timeout, checkstring);
                }
                else
                {
                    resultText = this.TranslateTextByWebBrowser(user, text, sLan, tLan, timeout, checkstring);
                }
            }
            catch
            { }
            return resultText;
        }

        #endregion

        #region  workinhg functions 

        public string TranslateTextByWebRequest(string user, string text, string sLan, string tLan, int timeout, string checkstring)
        {

            // A failed user check returns the input untranslated rather than failing.
            if (this.CheckUser(user, checkstring) == false)
                return text;

            if (timeout <= 0)
                timeout = 5000;

            // A null argument gives an empty string, but empty values give back the input text.
            if (sLan == null || tLan == null || text == null)
                return "";

            if (sLan.Length < 1 || tLan.Length < 1 || text.Length < 1)
                return text;

            string resultText = text;

            // A non-empty siteAddress replaces the scheme and host of this page address and keeps
            // its path.
            string url = Share.SiteUrl("http://fanyi.cn.yahoo.com/translate_txt?", this.siteAddress);

            string formData = "lp={0}_{1}&trtext={2}";

            // Only the text is percent-escaped, and the language codes go in raw: en and zh give
            // lp=en_zh followed by the escaped text.
            formData = string.Format(formData, sLan, tLan, Uri.EscapeDataString(text));



            // The same query string is appended to the URL here and is also written below as the
            // UTF-8 request body.
            url += formData;

            HttpWebRequest request = null;

            try
            {

                request = (HttpWebRequest)WebRequest.Create(url);

                request.Method = "POST";
                request.ContentType = "text/plain";

                request.Timeout = timeout;
            }
            catch
            { }

            Byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(formData);

            System.IO.Stream requestStream = null;
            try
            {
                request.ContentLength = byteArray.Length;
                requestStream = request.GetRequestStream();
                requestStream.Write(byteArray, 0, byteArray.Length);
            }
            finally
            {
                if (requestStream != null)
                    requestStream.Close();
            }

            string result = "";
            try
            {

                // Any failure while reading the response leaves result empty, so the input text is
                // returned.
                using (WebResponse response = request.GetResponse())
                using (Stream receiveResultStream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(receiveResultStream))
                {
                    result = reader.ReadToEnd();
                }

            }
            catch (System.Exception)
            {

                result = "";
            }

            // Lets the window process messages that queued up while the request blocked.
            Application.DoEvents();

            string rText = result;

            if (rText.Length < 1)
                return resultText;

            resultText = this.GetTranslationFromResult(rText);


            // Markup without the expected marker yields an empty string, so the caller gets the
            // input text back.
            if (resultText.Length < 1)
                resultText = text;



            return resultText;

        }



        #endregion





        public string TranslateTextByWebBrowser(string user, string text, string sLan, string tLan, int timeout, string checkstring)
        {

            if (this.CheckUser(user, checkstring) == false)
                return text;

            if (timeout <= 0)
                timeout = 5000;

            if (sLan == null || tLan == null || text == null)
                return "";

            if (sLan.Length < 1 || tLan.Length < 1 || text.Length < 1)
                return text;

            string resultText = text;

            if (this.webBrowser == null)
                return resultText;

            string url = Share.SiteUrl("http://fanyi.cn.yahoo.com/translate_txt?", this.siteAddress);

            string formData = "lp={0}_{1}&trtext={2}";

            formData = string.Format(formData, sLan, tLan, Uri.EscapeDataString(text));

            try
            {
                // NavFinished is cleared first so the wait loop below reacts only when this
                // navigation completes.
                this.webBrowser.NavFinished = false;
                this.webBrowser.Navigate(url + formData, formData);
            }
            catch
            {
                return resultText;
            }

            Application.DoEvents();

            int tLong = 0;
            // Polls in 50 ms steps, pumping messages so the browser form can finish loading. With
            // a timeout of 5000, the loop sleeps at most 101 times, until tLong reaches 5050.
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);

                tLong += 50;

                Application.DoEvents();
            }
            while (this.webBrowser.NavFinished == false && tLong <= timeout);

            Application.DoEvents();

            // The page text is read even if the loop ended on timeout, so a slow page may give a
            // partial or stale result.
            string rText = webBrowser.GetHtmlDocText();



            if (rText.Length < 1)
                return resultText;

            // Browser text is parsed with the unquoted marker form, unlike the raw response used
            // by the request path.
            resultText = this.GetTranslationFromResult2(rText);

            if (resultText.Length < 1)
                resultText = text;


            return resultText;


        }



        #region get and fix txt functions

        public string GetTranslationFromResult(string rText)
        {
            string blockText = "";

            if (rText == null)
                return blockText;

            if (rText.Length < 1)
                return blockText;

            try
            {

                int skip = 2;

                // Finds the quoted marker, then the first > after it, then the first </ after
                // that.
                int textStart = rText.IndexOf("id=\"pd\"");


                if (textStart < 0)
                    return blockText;

                textStart = rText.IndexOf(">", textStart + 1);

                int textEnd = rText.IndexOf("</", textStart + skip);

                if ((textEnd - textStart) > skip && textStart >= 0 && textEnd > 0)
                {
                    // Skips two characters after the > and drops two before the </. With > at 10
                    // and </ at 20, the substring covers indices 12 to 17, which is 6 characters.
                    blockText = rText.Substring(textStart + skip, textEnd - textStart - skip - 2);
                }


            }
            catch
            { }

            return blockText;


        }

        public string GetTranslationFromResult2(string rText)
        {
            string blockText = "";

            if (rText == null)
                return blockText;

            if (rText.Length < 1)
                return blockText;

            try
            {

                int skip = 1;

                int textStart = rText.IndexOf("id=pd");


                if (textStart < 0)
                    return blockText;

                textStart = rText.IndexOf(">", textStart + 1);

                int textEnd = rText.IndexOf("</", textStart + skip);

                if ((textEnd - textStart) > skip && textStart >= 0 && textEnd > 0)
                {
                    // Starts just after the > and drops one character before the </. With > at 10
                    // and </ at 20, it takes indices 11 to 18, which is 8 characters.
                    blockText = rText.Substring(textStart + skip, textEnd - textStart - skip - 1);

                }


            }
            catch
            { }

            return blockText;


        }

        #endregion

        public Boolean CheckUser(string user, string checkstring)
        {
            Boolean letGo = false;
            // Returns true only for one fixed user and check string pair; both translation paths
            // depend on this.
            letGo = (user == "abc" && checkstring == "123456");
            return letGo;
        }

        public string GetLanNameByLanNum(string lanNum)
        {
            if (lanNum == null)
                return "";

            string lanName = lanNum;

            if (lanNum.Length <= 0)
                return lanName;

            string lanEntry = "";
            string tLanNum = "";
            string tStr = "";

            for (int i = 0; i < LanNameCn.Length; i++)
            {
                lanEntry = LanNameCn[i];
                tLanNum = Share.Get1String(lanEntry, '|');

                // The input is trimmed and lowercased before it is compared, but on no match the
                // original, untrimmed input is returned.
                if (tLanNum == lanNum.ToLower().Trim())
                {
                    // For an entry such as 1|en=英语, Get2String gives en=英语 and Get1String then
                    // gives en.
                    tStr = Share.Get2String(lanEntry, '|');
                    lanName = Share.Get1String(tStr, '=');
                    break;
                }
            }


            return lanName;
        }


        

        /// <summary>
        /// Defaults to true, so translation uses the browser form unless a caller clears this flag.
        /// </summary>
        public bool GetTransByWebBrowser = true;

        public void Destroy()
        {

        }



    }




}
