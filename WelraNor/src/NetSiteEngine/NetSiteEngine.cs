namespace NetSiteEngine
{
	/// <summary>
	/// 网站接口引擎（TWIN 版）：只记下接口地址与验证信息
	/// </summary>
	public class NetSiteEngine
	{
		private string _url = "";	//接口地址

		/// <summary>
		/// 用户Id
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// 验证字符串
		/// </summary>
		public string CheckString { get; set; }

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="url">接口地址</param>
		public void Init(string url)
		{
			_url = url.Trim();
		}
	}
}
