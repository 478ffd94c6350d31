// 替身 (stand-in)：代替 Microsoft Excel 的互操作程序集 (Microsoft.Office.Interop.Excel)，只有本程序调用的成员。
// 工作簿是真实的 .xls/.xlsx，经 NPOI 读写；PowerTrans 宏逐个文字单元格交给客户端。
// Stand-in for Microsoft Excel's interop assembly. It is not Excel.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
	public enum XlWindowState
	{
		xlMaximized = -4137,
		xlNormal = -4143
	}

	public enum XlHAlign
	{
		xlHAlignCenter = -4108
	}

	public enum XlVAlign
	{
		xlVAlignCenter = -4108
	}

	public class Window
	{
		public void Activate()
		{
		}
	}

	public class Application
	{
		public bool Visible = false;
		public XlWindowState WindowState = XlWindowState.xlNormal;
		public double Top, Left, Width, Height;
		public readonly Workbooks Workbooks = new Workbooks();
		readonly TransMacros macros;

		public Application()
		{
			macros = new TransMacros(() => Workbooks.Active.Segments());
		}

		/// <summary>
		/// 没有打开的工作簿时没有活动窗口
		/// </summary>
		public Window ActiveWindow
		{
			get { return Workbooks.Count > 0 ? new Window() : null; }
		}

		/// <summary>
		/// 运行已打开的加载宏 (.xla) 中的宏；宏不带参数
		/// </summary>
		public object Run(object Macro,
			object Arg1, object Arg2, object Arg3, object Arg4, object Arg5, object Arg6, object Arg7, object Arg8, object Arg9, object Arg10,
			object Arg11, object Arg12, object Arg13, object Arg14, object Arg15, object Arg16, object Arg17, object Arg18, object Arg19, object Arg20,
			object Arg21, object Arg22, object Arg23, object Arg24, object Arg25, object Arg26, object Arg27, object Arg28, object Arg29, object Arg30)
		{
			if (!Workbooks.AddInOpen) throw new System.Runtime.InteropServices.COMException("找不到宏: " + Macro);
			macros.Run(Macro.ToString());
			return null;
		}
	}

	public class Workbooks
	{
		readonly List<Workbook> list = new List<Workbook>();
		internal bool AddInOpen = false;

		public int Count
		{
			get { return list.Count; }
		}

		internal Workbook Active
		{
			get { return list[list.Count - 1]; }
		}

		public Workbook Add(object Template)
		{
			Workbook w = new Workbook(new XSSFWorkbook(), null);
			list.Add(w);
			return w;
		}

		/// <summary>
		/// 打开工作簿；.xla 是加载宏，不计入工作簿
		/// </summary>
		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
			object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru)
		{
			if (Path.GetExtension(Filename).ToLower() == ".xla")
			{
				AddInOpen = true;
				return null;
			}
			IWorkbook book;
			using (FileStream fs = File.OpenRead(Filename))
			{
				book = WorkbookFactory.Create(fs);
			}
			Workbook w = new Workbook(book, Path.GetFullPath(Filename));
			list.Add(w);
			return w;
		}
	}

	public class Workbook
	{
		readonly IWorkbook book;
		public string FullName;

		internal Workbook(IWorkbook book, string fullName)
		{
			this.book = book;
			FullName = fullName;
		}

		/// <summary>
		/// 各工作表中的文字单元格，按行列顺序
		/// </summary>
		internal List<TransSegment> Segments()
		{
			List<TransSegment> list = new List<TransSegment>();
			for (int i = 0; i < book.NumberOfSheets; i++)
			{
				foreach (IRow row in book.GetSheetAt(i))
				{
					foreach (ICell cell in row)
					{
						if (cell.CellType != CellType.String || cell.StringCellValue.Trim().Length < 1) continue;
						list.Add(new TransSegment { Text = cell.StringCellValue, SetText = s => { cell.SetBlank(); cell.SetCellValue(s); } });
					}
				}
			}
			return list;
		}

		public void Save()
		{
			using (FileStream fs = File.Create(FullName))
			{
				book.Write(fs, true);
			}
		}
	}
}
