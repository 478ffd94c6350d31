// 替代品（stand-in）：MTEngine 访问的公共机器翻译网站（Google 翻译 Web API 和网页、微软翻译网页、雅虎翻译网页）。
// 在 127.0.0.1 上用 HttpListener 应答各适配器的请求（GET 的参数或 POST 的表单），按该适配器解析的网页格式给出译文；
// 译文用随附的英汉词表 words.txt 逐词查出，查不到的词原样保留。
// 启动：mono stubs/MTSite/bin/Debug/MTSite.exe [端口]，默认端口 8095（AppMain.cfg 的 MTSiteAddress=http://127.0.0.1:8095）。
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace MTSite
{
	public class Site
	{
		public const int DefaultPort = 8095;

		private HttpListener listener = new HttpListener();
		private Dictionary<string, string> enZh = new Dictionary<string, string>();
		private Dictionary<string, string> zhEn = new Dictionary<string, string>();
		private int maxZh = 1;

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
			new Site(port);
			Console.WriteLine("MTSite: http://127.0.0.1:" + port + "/");
			Thread.Sleep(Timeout.Infinite);
		}

		public Site(int port)
		{
			string words = Path.Combine(Path.GetDirectoryName(typeof(Site).Assembly.Location), "words.txt");
			foreach (string line in File.ReadAllLines(words, Encoding.UTF8))
			{
				int i = line.IndexOf('=');
				if (i < 1) continue;
				string en = line.Substring(0, i), zh = line.Substring(i + 1);
				if (!enZh.ContainsKey(en)) enZh[en] = zh;
				if (!zhEn.ContainsKey(zh)) zhEn[zh] = en;
				maxZh = Math.Max(maxZh, zh.Length);
			}
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			listener.BeginGetContext(OnRequest, null);
		}

		public void Stop()
		{
			listener.Close();
		}

		private void OnRequest(IAsyncResult ar)
		{
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(ar);
				listener.BeginGetContext(OnRequest, null);
			}
			catch
			{
				return;
			}
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			string url = context.Request.RawUrl;
			int q = url.IndexOf('?');
			string path = (q < 0 ? url : url.Substring(0, q)).ToLower();
			// 适配器把同一组参数放在网址和 POST 数据里；有 POST 数据时以它为准
			NameValueCollection p = HttpUtility.ParseQueryString(body.Length > 0 ? body : (q < 0 ? "" : url.Substring(q + 1)), Encoding.UTF8);

			string page;
			if (path == "/ajax/services/language/translate")
			{
				// Google Web API：JSON，引号写作 \u0026quot;
				string[] pair = (p["langpair"] + "|").Split('|');
				page = "{\"responseData\": {\"translatedText\":\"" + Translate(p["q"], pair[0], pair[1]).Replace("\"", "\\u0026quot;") + "\"}, \"responseDetails\": null, \"responseStatus\": 200}";
			}
			else if (path == "/default.aspx")
			{
				// 微软翻译：IE 显示的译文框
				page = "<HTML><BODY><TEXTAREA name=OutputText>" + Translate(p["text"], p["from"], p["to"]) + "</TEXTAREA></BODY></HTML>";
			}
			else if (path == "/translate_txt")
			{
				// 雅虎翻译：译文后有一个换行
				string[] lp = (p["lp"] + "_").Split('_');
				page = "<HTML><BODY><DIV id=pd>" + Translate(p["trtext"], lp[0], lp[1]) + "\n</DIV></BODY></HTML>";
			}
			else if (p["text"] != null)
			{
				// Google 翻译网页（/translate_t 和 /）
				page = "<HTML><BODY><DIV id=result_box dir=ltr>" + Translate(p["text"], p["sl"], p["tl"]) + "</DIV></BODY></HTML>";
			}
			else
			{
				page = "<HTML><BODY>MTSite</BODY></HTML>";
			}

			byte[] bytes = Encoding.UTF8.GetBytes(page);
			context.Response.ContentType = "text/html; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		/// <summary>
		/// 英译中逐词查表（不分大小写）；中译英从左到右取词表中最长的词；其他语言对原样返回
		/// </summary>
		public string Translate(string text, string sLan, string tLan)
		{
			if (text == null) return "";
			bool fromZh = IsZh(sLan), toZh = IsZh(tLan);
			StringBuilder sb = new StringBuilder();
			string t;
			if (toZh && !fromZh)
			{
				foreach (Match m in Regex.Matches(text, @"\w+|\S"))
				{
					sb.Append(enZh.TryGetValue(m.Value.ToLower(), out t) ? t : m.Value);
				}
			}
			else if (fromZh && !toZh)
			{
				for (int i = 0; i < text.Length; )
				{
					int len = Math.Min(maxZh, text.Length - i);
					while (len > 1 && !zhEn.ContainsKey(text.Substring(i, len))) len--;
					string piece = text.Substring(i, len);
					if (zhEn.TryGetValue(piece, out t))
					{
						if (sb.Length > 0 && char.IsLetter(t[0]) && sb[sb.Length - 1] != ' ') sb.Append(' ');
						sb.Append(t);
					}
					else
					{
						sb.Append(piece);
					}
					i += len;
				}
			}
			else
			{
				return text;
			}
			return sb.ToString();
		}

		private static bool IsZh(string lan)
		{
			return lan != null && lan.ToLower().StartsWith("z");
		}
	}
}
