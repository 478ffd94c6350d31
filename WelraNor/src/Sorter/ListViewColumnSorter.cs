using System.Collections;
using System.Windows.Forms;

namespace Sorter
{
	/// <summary>
	/// 列表按列排序：单击同一列时升序、降序交替；数字按数值比较，其它按文字比较
	/// </summary>
	public class ListViewColumnSorter : IComparer
	{
		public int SortColumn = 0;
		public SortOrder Order = SortOrder.None;

		public int Compare(object x, object y)
		{
			if (Order == SortOrder.None) return 0;
			string a = GetText((ListViewItem)x), b = GetText((ListViewItem)y);
			double da, db;
			int r = double.TryParse(a, out da) && double.TryParse(b, out db) ? da.CompareTo(db) : string.Compare(a, b);
			return Order == SortOrder.Ascending ? r : -r;
		}

		private string GetText(ListViewItem item)
		{
			return SortColumn < item.SubItems.Count ? item.SubItems[SortColumn].Text : "";
		}

		/// <summary>
		/// 列标题单击时调用：sender 为列表，其 ListViewItemSorter 须是本类
		/// </summary>
		public static void Sort(object sender, int column)
		{
			ListView lv = sender as ListView;
			ListViewColumnSorter sorter = lv == null ? null : lv.ListViewItemSorter as ListViewColumnSorter;
			if (sorter == null) return;
			sorter.Order = sorter.SortColumn == column && sorter.Order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			sorter.SortColumn = column;
			lv.Sort();
		}
	}
}
