using System;
using Word = Microsoft.Office.Interop.Word;

namespace WelraNor
{
	/// <summary>
	/// 通过 Word 自动化打开文档、加载翻译模板、运行模板中的宏、读取全文
	/// </summary>
	public class MSWordHelper
	{
		private Word.Application app = null;
		private Word.Document doc = null;

		/// <summary>
		/// 启动一个新的 Word
		/// </summary>
		public MSWordHelper(bool visible)
		{
			app = new Word.Application();
			app.Visible = visible;
		}

		/// <summary>
		/// Word 应用程序对象
		/// </summary>
		public object App
		{
			get { return app; }
		}

		public void OpenFile(string fileName)
		{
			object file = fileName;
			doc = app.Documents.Open(ref file);
		}

		/// <summary>
		/// 加载翻译模板 (.dot)，其中的宏随后可以运行
		/// </summary>
		public void AddTemplateFile(string fileName)
		{
			object install = true;
			app.AddIns.Add(fileName, ref install);
		}

		public void RunMacro(string macroName)
		{
			app.RunOld(macroName);
		}

		/// <summary>
		/// 当前文档的全部文字，每段一行（Word 段落之间只有回车，换成回车换行）
		/// </summary>
		public string GetDocFileText()
		{
			return doc.Content.Text.Replace("\r", "\r\n");
		}

		/// <summary>
		/// 不保存，关闭当前文档
		/// </summary>
		public void CloseFile()
		{
			object save = false;
			doc.Close(ref save);
			doc = null;
		}
	}
}
