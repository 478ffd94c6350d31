// 替代品（stand-in）：mshtml 文档类型（原为 tlbimp 由 mshtml.tlb 生成的 Microsoft.mshtml 互操作程序集）。
// 只含 MTEngine.frmWebBrowser 用到的成员：documentElement.outerHTML 给出 AxWebBrowser 取回的网页 HTML。
namespace mshtml
{
	public interface IHTMLElement
	{
		string outerHTML { get; }
	}

	public interface DispHTMLDocument
	{
		IHTMLElement documentElement { get; }
	}

	public interface HTMLDocument
	{
	}

	public class HTMLDocumentClass : HTMLDocument, DispHTMLDocument, IHTMLElement
	{
		private string html;

		public HTMLDocumentClass(string html)
		{
			this.html = html;
		}

		public IHTMLElement documentElement
		{
			get { return this; }
		}

		public string outerHTML
		{
			get { return html; }
		}
	}
}
