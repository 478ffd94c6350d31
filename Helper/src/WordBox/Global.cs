using System.Collections;
using model;
using TermEngine;
using DictEngine;
using ClickEngine;
using NDictEngine;
using SDictEngine;

namespace WordBox
{
	/// <summary>
	/// Global 的摘要说明。
	/// </summary>
	public class Global
	{
		#region 当前取值及取值历史
		/// <summary>
		/// Shared by every caller in the process; the ArrayList is not synchronized.
		/// </summary>
		public static ArrayList wordList = new ArrayList();
		/// <summary>
		/// Same sharing and threading rule as wordList.
		/// </summary>
		public static ArrayList termList = new ArrayList();
		#endregion
	}
}
