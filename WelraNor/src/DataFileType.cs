namespace WelraNor
{
	/// <summary>
	/// 服务器上的库文件类别，与 TransFile.types 和管理窗体的 FileType 取值相同
	/// </summary>
	public enum DataFileType
	{
		DictFile = 1,
		TermFile = 2,
		MemFile = 3
	}
}
