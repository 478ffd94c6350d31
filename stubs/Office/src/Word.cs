// 替身 (stand-in)：代替 Microsoft Word 的互操作程序集 (Microsoft.Office.Interop.Word)，只有本程序调用的成员。
// 文档是真实的 .docx，经 DocumentFormat.OpenXml 读写；PowerTrans 宏按句子逐段交给客户端。
// Stand-in for Microsoft Word's interop assembly. It is not Word.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
	public enum WdWindowState
	{
		wdWindowStateNormal = 0,
		wdWindowStateMaximize = 1
	}

	public interface _Application
	{
		void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
	}

	public class Application : _Application
	{
		public bool Visible = false;
		public WdWindowState WindowState = WdWindowState.wdWindowStateNormal;
		public int Top, Left, Width, Height;
		public readonly AddIns AddIns = new AddIns();
		public readonly Documents Documents = new Documents();
		readonly TransMacros macros;

		public Application()
		{
			macros = new TransMacros(() => Documents.Active.Segments());
		}

		public void Activate()
		{
		}

		/// <summary>
		/// 运行已加载模板中的宏，对当前文档进行操作
		/// </summary>
		public void RunOld(string MacroName)
		{
			if (!AddIns.Loaded) throw new System.Runtime.InteropServices.COMException("找不到宏: " + MacroName);
			macros.Run(MacroName);
		}

		public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
		{
			while (Documents.Count > 0)
			{
				Documents.Active.Close(ref SaveChanges);
			}
		}
	}

	public class AddIn
	{
		public string Name;
		public bool Installed;
	}

	public class AddIns
	{
		readonly List<AddIn> list = new List<AddIn>();

		internal bool Loaded
		{
			get { return list.Any(a => a.Installed); }
		}

		public AddIn Add(string FileName, ref object Install)
		{
			AddIn a = new AddIn { Name = FileName, Installed = true };
			list.Add(a);
			return a;
		}

		public AddIn Item(ref object Index)
		{
			string name = Index.ToString();
			return list.First(a => a.Name == name);
		}
	}

	public class Documents
	{
		internal readonly List<Document> list = new List<Document>();

		public int Count
		{
			get { return list.Count; }
		}

		internal Document Active
		{
			get { return list[list.Count - 1]; }
		}

		public Document Open(ref object FileName)
		{
			Document d = new Document(this, FileName.ToString());
			list.Add(d);
			return d;
		}
	}

	public class Range
	{
		readonly Document doc;

		internal Range(Document doc)
		{
			this.doc = doc;
		}

		/// <summary>
		/// 全文，段落之间以 \r 分隔（与 Word 相同）
		/// </summary>
		public string Text
		{
			get { return string.Join("\r", doc.Paragraphs().Select(p => p.InnerText)) + "\r"; }
		}
	}

	public class Document
	{
		readonly Documents owner;
		readonly WordprocessingDocument doc;
		public string FullName;

		internal Document(Documents owner, string fileName)
		{
			this.owner = owner;
			FullName = Path.GetFullPath(fileName);
			MemoryStream ms = new MemoryStream();
			byte[] b = File.ReadAllBytes(FullName);
			ms.Write(b, 0, b.Length);
			doc = WordprocessingDocument.Open(ms, true);
		}

		public Range Content
		{
			get { return new Range(this); }
		}

		internal IEnumerable<W.Paragraph> Paragraphs()
		{
			return doc.MainDocumentPart.Document.Body.Descendants<W.Paragraph>();
		}

		/// <summary>
		/// 各段落中的句子；写回时整段文字放入第一个文字块
		/// </summary>
		internal List<TransSegment> Segments()
		{
			List<TransSegment> list = new List<TransSegment>();
			foreach (W.Paragraph p in Paragraphs().ToList())
			{
				List<W.Text> texts = p.Descendants<W.Text>().ToList();
				if (texts.Count < 1) continue;
				Sentences.Add(list, string.Concat(texts.Select(t => t.Text)), s =>
				{
					texts[0].Text = s;
					texts[0].Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve;
					for (int i = 1; i < texts.Count; i++) texts[i].Text = "";
				});
			}
			return list;
		}

		public void Save()
		{
			SaveAs(FullName);
		}

		public void SaveAs(string FileName)
		{
			doc.Clone(FileName).Dispose();
			FullName = Path.GetFullPath(FileName);
		}

		/// <summary>
		/// SaveChanges 为 true 或 -1 (wdSaveChanges) 时先保存
		/// </summary>
		public void Close(ref object SaveChanges)
		{
			if (SaveChanges is bool && (bool)SaveChanges || SaveChanges is int && (int)SaveChanges == -1) Save();
			doc.Dispose();
			owner.list.Remove(this);
		}
	}
}
