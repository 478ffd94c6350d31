namespace model
{
	public class Project
	{
		public int id;
		public string name = "";
		public string code = "";
		/// <summary>0 进行中，100 已完成，-1000 暂停</summary>
		public int state;
		public string members = "";
		public string projectManager = "";
		public int sourceLanguage;
		public int targetLanguage;
		public string beginDate = "";
		public string proEndDate = "";
		public int exIntJ;
	}

	/// <summary>
	/// 项目任务
	/// </summary>
	public class ProState
	{
		public int id;
		public int projectId;
		public int userId;
		public string userName = "";
		public string projectCode = "";
		public string proBeginDate = "";
		public string proEndDate = "";
		public string createDate = "";
		public string endDate = "";
		public string selfProEndDate = "";
		public string beginDate = "";
		public int state;
		public string workType = "";
		public int workCount;
		public float price;
		public float totalPrice;
		public float paidPrice;
		public string payState = "";
		public string remark = "";
		public string desc = "";
		public string exStringA = "";
		public int exIntA;
		public string exStringB = "";
		public int finishRate;
	}

	/// <summary>
	/// 项目评分
	/// </summary>
	public class ProMark
	{
		public int id;
		public int projectId;
		public string projectCode = "";
		public int userId;
		public string userName = "";
		public int extMark;
		public int sourceMark;
		public int languageMark;
		public int termMark;
		public int dptMark;
		public string remark = "";
		public string exString = "";
		public string createDate = "";
	}

	/// <summary>
	/// 项目使用的库
	/// </summary>
	public class ProDatabase
	{
		public int id;
		public int projectId;
		public string dicts = "";
		public string terms = "";
		public string mems = "";
		public string mainDict = "";
		public string mainTerm = "";
		public string mainMem = "";
		public bool isUseAllDict;
		public bool isUseAllTerm;
		public bool isUseAllMem;
	}

	public class ProjectGroup
	{
	}

	public class ProDoc
	{
	}

	public class ProEvent
	{
	}

	public class ProSummary
	{
	}

	public class ProFeedback
	{
	}
}
