// 替身 (stand-in)：代替 Microsoft PowerPoint 的互操作程序集 (Microsoft.Office.Interop.PowerPoint)，只有本程序调用的成员。
// 演示文稿是真实的 .pptx，经 DocumentFormat.OpenXml 读写；PowerTrans 宏按幻灯片顺序把文本框中的句子逐段交给客户端。
// Stand-in for Microsoft PowerPoint's interop assembly. It is not PowerPoint.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpWindowState
	{
		ppWindowNormal = 1,
		ppWindowMaximized = 3
	}

	public class Application
	{
		public MsoTriState Visible = MsoTriState.msoFalse;
		public PpWindowState WindowState = PpWindowState.ppWindowNormal;
		public float Top, Left, Width, Height;
		public readonly AddIns AddIns = new AddIns();
		public readonly Presentations Presentations = new Presentations();
		readonly TransMacros macros;

		public Application()
		{
			macros = new TransMacros(() => Presentations.Active.Segments());
		}

		public void Activate()
		{
		}

		/// <summary>
		/// 运行已加载的加载宏 (.ppa) 中的宏；宏不带参数
		/// </summary>
		public object Run(string MacroName, ref object[] safeArrayOfParams)
		{
			if (!AddIns.Loaded) throw new System.Runtime.InteropServices.COMException("找不到宏: " + MacroName);
			macros.Run(MacroName);
			return null;
		}

		public void Quit()
		{
			while (Presentations.Count > 0)
			{
				Presentations.Active.Close();
			}
		}
	}

	public class AddIn
	{
		public string Name;
		public MsoTriState Loaded = MsoTriState.msoFalse;
	}

	public class AddIns
	{
		readonly List<AddIn> list = new List<AddIn>();

		internal bool Loaded
		{
			get { return list.Any(a => a.Loaded == MsoTriState.msoTrue); }
		}

		public AddIn Add(string FileName)
		{
			AddIn a = new AddIn { Name = FileName };
			list.Add(a);
			return a;
		}
	}

	public class Presentations
	{
		internal readonly List<Presentation> list = new List<Presentation>();

		public int Count
		{
			get { return list.Count; }
		}

		internal Presentation Active
		{
			get { return list[list.Count - 1]; }
		}

		/// <summary>
		/// 新建一个只有空幻灯片列表的演示文稿
		/// </summary>
		public Presentation Add(MsoTriState WithWindow)
		{
			MemoryStream ms = new MemoryStream();
			PresentationDocument doc = PresentationDocument.Create(ms, DocumentFormat.OpenXml.PresentationDocumentType.Presentation);
			doc.AddPresentationPart().Presentation = new P.Presentation(new P.SlideIdList());
			Presentation p = new Presentation(this, doc, null);
			list.Add(p);
			return p;
		}

		public Presentation Open(string FileName)
		{
			MemoryStream ms = new MemoryStream();
			byte[] b = File.ReadAllBytes(FileName);
			ms.Write(b, 0, b.Length);
			Presentation p = new Presentation(this, PresentationDocument.Open(ms, true), Path.GetFullPath(FileName));
			list.Add(p);
			return p;
		}
	}

	public class Presentation
	{
		readonly Presentations owner;
		readonly PresentationDocument doc;
		public string FullName;

		internal Presentation(Presentations owner, PresentationDocument doc, string fullName)
		{
			this.owner = owner;
			this.doc = doc;
			FullName = fullName;
		}

		/// <summary>
		/// 按幻灯片顺序，各文本框段落中的句子；写回时整段文字放入第一个文字块
		/// </summary>
		internal List<TransSegment> Segments()
		{
			List<TransSegment> list = new List<TransSegment>();
			PresentationPart part = doc.PresentationPart;
			foreach (P.SlideId id in part.Presentation.SlideIdList.Elements<P.SlideId>())
			{
				SlidePart slide = (SlidePart)part.GetPartById(id.RelationshipId);
				foreach (A.Paragraph p in slide.Slide.Descendants<A.Paragraph>().ToList())
				{
					List<A.Text> texts = p.Descendants<A.Text>().ToList();
					if (texts.Count < 1) continue;
					Sentences.Add(list, string.Concat(texts.Select(t => t.Text)), s =>
					{
						texts[0].Text = s;
						for (int i = 1; i < texts.Count; i++) texts[i].Text = "";
					});
				}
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

		public void Close()
		{
			doc.Dispose();
			owner.list.Remove(this);
		}
	}
}
