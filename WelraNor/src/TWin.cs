namespace WelraNor
{
	/// <summary>
	/// 外部用户(TWIN)服务的辅助方法
	/// </summary>
	public class TWin
	{
		/// <summary>
		/// 按用户名从外部用户服务取得用户信息
		/// </summary>
		public static com.selrelio.ExUserInfo GetExUserInfoByName(string userName)
		{
			return GlobalNetEngines.twinEngine.GetUserInfo(userName);
		}
	}
}
