using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace WelraNor
{
	/// <summary>
	/// 读写 Excel 文件 (.xls/.xlsx)。工作表、行、列的序号都从 1 开始；读取时第一行是标题，不算记录
	/// </summary>
	public class ExcelHelper
	{
		private IWorkbook book = null;
		private string fileName = null;
		/// <summary>
		/// 新工作簿在另存时才知道格式 (.xls 或 .xlsx)，在此之前的写操作先记下来
		/// </summary>
		private List<Action<IWorkbook>> pending = new List<Action<IWorkbook>>();
		private Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();

		/// <summary>
		/// 新建只有 Sheet1 的工作簿
		/// </summary>
		public ExcelHelper(bool visible)
		{
		}

		/// <summary>
		/// 打开已有的文件
		/// </summary>
		public ExcelHelper(string fileName, bool visible)
		{
			this.book = OpenBook(fileName);
			this.fileName = fileName;
		}

		private static IWorkbook OpenBook(string fileName)
		{
			using (FileStream fs = File.OpenRead(fileName))
			{
				return WorkbookFactory.Create(fs);
			}
		}

		private static ISheet FindSheet(IWorkbook book, string sheetName)
		{
			for (int i = 0; i < book.NumberOfSheets; i++)
			{
				if (string.Compare(book.GetSheetName(i), sheetName, true) == 0) return book.GetSheetAt(i);
			}
			return null;
		}

		/// <summary>
		/// 工作表中标题行以下的记录数；文件或工作表不存在时为 0
		/// </summary>
		public static int ReadExceRecordCount(string fileName, string sheetName)
		{
			try
			{
				ISheet sheet = FindSheet(OpenBook(fileName), sheetName);
				if (sheet == null || sheet.PhysicalNumberOfRows < 1) return 0;
				return sheet.LastRowNum - sheet.FirstRowNum;
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// 把工作表读入 DataSet：第一行作列名，以下每行一条记录（都是文字），top 大于 0 时只读前 top 条；
		/// 读不出时返回 null
		/// </summary>
		public static DataSet ReadExceToDataSet(string fileName, string sheetName, int top)
		{
			try
			{
				IWorkbook book = OpenBook(fileName);
				ISheet sheet = FindSheet(book, sheetName);
				if (sheet == null) return null;
				DataFormatter format = new DataFormatter();
				IFormulaEvaluator eval = book.GetCreationHelper().CreateFormulaEvaluator();
				DataTable table = new DataTable(sheetName);
				int cols = 0;
				for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
				{
					IRow row = sheet.GetRow(r);
					if (row != null && row.LastCellNum > cols) cols = row.LastCellNum;
				}
				IRow head = sheet.GetRow(sheet.FirstRowNum);
				for (int c = 0; c < cols; c++)
				{
					string name = head == null ? "" : format.FormatCellValue(head.GetCell(c), eval).Trim();
					if (name.Length < 1 || table.Columns.Contains(name)) name = "F" + (c + 1);
					table.Columns.Add(name, typeof(string));
				}
				for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
				{
					if (top > 0 && table.Rows.Count >= top) break;
					IRow row = sheet.GetRow(r);
					DataRow dr = table.NewRow();
					for (int c = 0; c < cols; c++)
					{
						dr[c] = row == null ? "" : format.FormatCellValue(row.GetCell(c), eval);
					}
					table.Rows.Add(dr);
				}
				DataSet ds = new DataSet();
				ds.Tables.Add(table);
				return ds;
			}
			catch
			{
				return null;
			}
		}

		public string[] GetWorkSheetNames()
		{
			string[] names = new string[book.NumberOfSheets];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = book.GetSheetName(i);
			}
			return names;
		}

		private void Do(Action<IWorkbook> action)
		{
			if (book != null) action(book);
			else pending.Add(action);
		}

		private static ICell GetCell(IWorkbook b, int sheet, int row, int col)
		{
			ISheet s = b.GetSheetAt(sheet - 1);
			IRow r = s.GetRow(row - 1) ?? s.CreateRow(row - 1);
			return r.GetCell(col - 1) ?? r.CreateCell(col - 1);
		}

		/// <summary>
		/// 在单元格原有格式上改一项，同样的改动共用一个格式
		/// </summary>
		private void ChangeStyle(ICell cell, string key, Action<ICellStyle> change)
		{
			key = cell.CellStyle.Index + key;
			ICellStyle style;
			if (!styles.TryGetValue(key, out style))
			{
				style = cell.Sheet.Workbook.CreateCellStyle();
				style.CloneStyleFrom(cell.CellStyle);
				change(style);
				styles[key] = style;
			}
			cell.CellStyle = style;
		}

		/// <summary>
		/// 写第一个工作表的单元格
		/// </summary>
		public void SetCellValue(int row, int col, string value)
		{
			Do(b => GetCell(b, 1, row, col).SetCellValue(value));
		}

		/// <summary>
		/// 单元格背景色，colorIndex 是 Excel 调色板的颜色序号 (1-56)
		/// </summary>
		public void SetCellBackColor(int sheet, int row, int col, int colorIndex)
		{
			Do(b => ChangeStyle(GetCell(b, sheet, row, col), ":c" + colorIndex, s =>
			{
				s.FillForegroundColor = (short)(colorIndex + 7);
				s.FillPattern = FillPattern.SolidForeground;
			}));
		}

		public void SetCellAlign(int sheet, int row, int col, Excel.XlHAlign hAlign, Excel.XlVAlign vAlign)
		{
			Do(b => ChangeStyle(GetCell(b, sheet, row, col), ":a" + (int)hAlign + "," + (int)vAlign, s =>
			{
				s.Alignment = hAlign == Excel.XlHAlign.xlHAlignCenter ? HorizontalAlignment.Center : HorizontalAlignment.General;
				s.VerticalAlignment = vAlign == Excel.XlVAlign.xlVAlignCenter ? VerticalAlignment.Center : VerticalAlignment.Bottom;
			}));
		}

		/// <summary>
		/// 按内容调整工作表各列的宽度
		/// </summary>
		public void SetWorkSheetAutoFit(int sheet)
		{
			Do(b =>
			{
				ISheet s = b.GetSheetAt(sheet - 1);
				int cols = 0;
				foreach (IRow r in s)
				{
					if (r.LastCellNum > cols) cols = r.LastCellNum;
				}
				for (int c = 0; c < cols; c++)
				{
					s.AutoSizeColumn(c);
				}
			});
		}

		/// <summary>
		/// 保存打开的文件
		/// </summary>
		public void SaveFile()
		{
			SaveToFile(fileName);
		}

		/// <summary>
		/// 保存到 fileName；新工作簿扩展名为 .xls 时存为 Excel 97-2003 格式，否则为 .xlsx
		/// </summary>
		public void SaveToFile(string fileName)
		{
			if (book == null)
			{
				book = fileName.ToLower().EndsWith(".xls") ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
				book.CreateSheet("Sheet1");
				foreach (Action<IWorkbook> action in pending)
				{
					action(book);
				}
				pending.Clear();
			}
			using (FileStream fs = File.Create(fileName))
			{
				book.Write(fs, true);
			}
			this.fileName = fileName;
		}

		public void Dispose()
		{
			if (book != null) book.Close();
			book = null;
			pending.Clear();
		}
	}
}
