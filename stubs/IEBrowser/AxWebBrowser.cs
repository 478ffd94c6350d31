// 替代品（stand-in）：Internet Explorer 浏览器控件 AxSHDocVw.AxWebBrowser（原为 aximp 由 shdocvw.dll 生成的互操作程序集）。
// 只含 MTEngine.frmWebBrowser 用到的成员。Navigate 在后台线程用 HttpWebRequest 真正取网页（有 PostData 时 POST），
// 像 IE 一样异步：完成后在调用线程的消息循环里（Application.DoEvents 时）引发 NavigateComplete2、DocumentComplete，
// 失败时先引发 NavigateError；Document 是取回网页的 mshtml.HTMLDocumentClass。
// 本替代品没有框架，事件的 pDisp 总是顶层浏览器对象，即 GetOcx() 的返回值。
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object sender, DWebBrowserEvents2_BeforeNavigate2Event e);
	public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object sender, DWebBrowserEvents2_NavigateComplete2Event e);
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);
	public delegate void DWebBrowserEvents2_NavigateErrorEventHandler(object sender, DWebBrowserEvents2_NavigateErrorEvent e);

	public class DWebBrowserEvents2_BeforeNavigate2Event
	{
		public object pDisp;
		public DWebBrowserEvents2_BeforeNavigate2Event(object pDisp) { this.pDisp = pDisp; }
	}
	public class DWebBrowserEvents2_NavigateComplete2Event { }
	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
		public object pDisp;
		public DWebBrowserEvents2_DocumentCompleteEvent(object pDisp) { this.pDisp = pDisp; }
	}
	public class DWebBrowserEvents2_NavigateErrorEvent { }

	public class AxWebBrowser : Control, System.ComponentModel.ISupportInitialize
	{
		public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
		public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;
		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;
		public event DWebBrowserEvents2_NavigateErrorEventHandler NavigateError;

		/// <summary>控件保存的状态，本替代品不用</summary>
		public AxHost.State OcxState { get; set; }

		/// <summary>不弹出脚本错误等对话框；本替代品从不弹出</summary>
		public bool Silent { get; set; }

		/// <summary>当前网页（mshtml.HTMLDocumentClass），尚未取到时为 null</summary>
		public object Document { get; private set; }

		/// <summary>每次导航加一；新导航开始后，旧导航的结果丢弃（IE 也会取消旧导航）</summary>
		private int navCount = 0;

		/// <summary>顶层浏览器对象</summary>
		public object GetOcx() { return this; }

		public void BeginInit() { }

		public void EndInit() { }

		public void Navigate(string URL)
		{
			object o = null;
			Navigate(URL, ref o, ref o, ref o, ref o);
		}

		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			byte[] post = PostData as byte[];
			int id = ++navCount;
			if (BeforeNavigate2 != null) BeforeNavigate2(this, new DWebBrowserEvents2_BeforeNavigate2Event(GetOcx()));

			string html = null;
			bool failed = false;
			Thread worker = new Thread(delegate() { failed = !Fetch(URL, post, out html); });
			worker.IsBackground = true;
			worker.Start();

			// 计时器在调用线程的消息循环里检查取页是否完成，事件因此在调用线程上引发
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 10;
			timer.Tick += delegate
			{
				if (worker.IsAlive) return;
				timer.Dispose();
				if (id != navCount) return;
				if (failed && NavigateError != null) NavigateError(this, new DWebBrowserEvents2_NavigateErrorEvent());
				Document = new mshtml.HTMLDocumentClass(html);
				if (NavigateComplete2 != null) NavigateComplete2(this, new DWebBrowserEvents2_NavigateComplete2Event());
				if (DocumentComplete != null) DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent(GetOcx()));
			};
			timer.Start();
		}

		/// <summary>取网页；出错时 html 为服务器给的错误页（没有则为空），返回 false</summary>
		private static bool Fetch(string url, byte[] post, out string html)
		{
			html = "";
			WebResponse response = null;
			bool ok = true;
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				if (post != null)
				{
					request.Method = "POST";
					request.ContentType = "application/x-www-form-urlencoded";
					request.ContentLength = post.Length;
					using (Stream s = request.GetRequestStream()) s.Write(post, 0, post.Length);
				}
				response = request.GetResponse();
			}
			catch (WebException ex)
			{
				ok = false;
				response = ex.Response;
			}
			catch
			{
				ok = false;
			}
			if (response != null)
			{
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8)) html = reader.ReadToEnd();
				response.Close();
			}
			return ok;
		}
	}
}
