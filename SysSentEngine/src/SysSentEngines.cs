namespace SysSentEngine
{
	/// <summary>
	/// 系统句库（sdata/sent/*.mem），全部都查，与收集库用同一个容器
	/// </summary>
	public class SysSentEngines : ColEngine.ColEngines
	{
	}
}
