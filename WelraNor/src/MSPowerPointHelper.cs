using System;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Office = Microsoft.Office.Core;

namespace WelraNor
{
	/// <summary>
	/// 通过 PowerPoint 自动化打开演示文稿、加载翻译宏、运行宏、另存译文
	/// </summary>
	public class MSPowerPointHelper
	{
		private PowerPoint.Application app = null;
		private PowerPoint.Presentation presentation = null;

		/// <summary>
		/// 启动一个新的 PowerPoint
		/// </summary>
		public MSPowerPointHelper(bool visible)
		{
			app = new PowerPoint.Application();
			if (visible) app.Visible = Office.MsoTriState.msoTrue;
		}

		/// <summary>
		/// 加载翻译宏 (.ppa)，其中的宏随后可以运行
		/// </summary>
		public void AddTemplateFile(string fileName)
		{
			app.AddIns.Add(fileName).Loaded = Office.MsoTriState.msoTrue;
		}

		public void OpenFile(string fileName)
		{
			presentation = app.Presentations.Open(fileName);
		}

		public void RunMacro(string macroName)
		{
			object[] args = new object[1];
			app.Run(macroName, ref args);
		}

		/// <summary>
		/// 把当前演示文稿另存为 fileName，原文件不变
		/// </summary>
		public void SaveToFile(string fileName)
		{
			presentation.SaveAs(fileName);
		}

		/// <summary>
		/// 关闭演示文稿并退出 PowerPoint
		/// </summary>
		public void Dispose()
		{
			app.Quit();
			presentation = null;
		}
	}
}
