namespace SysDictEngine
{
	/// <summary>
	/// 系统词典（sdata/dict/*.did），只读查询，返回的词条 Types 为 0
	/// </summary>
	public class SysDictEngines : DictEngine.DictEngines
	{
		protected override DictEngine.DictEngine NewEngine(string wholeName)
		{
			return new SysEngine(wholeName);
		}

		class SysEngine : DictEngine.DictEngine
		{
			public SysEngine(string wholeName) : base(wholeName,true)
			{
				this.wordTypes = 0;
			}
		}
	}
}

// WordBox/Global.cs 和客户端引用的旧命名空间，其中没有用到的类。
// 空的命名空间在别的程序集里看不到，所以放一个内部类。
namespace SDictEngine
{
	class Placeholder
	{
	}
}
