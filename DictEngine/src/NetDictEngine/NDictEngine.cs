// 网络词典引擎的旧命名空间：引用它的文件（Helper 的 WordBox/Global.cs、WelraNor 的 GlobalNetEngines.cs）只需它存在；
// 别的程序集只看得到含有类型的命名空间，所以放一个内部类
namespace NDictEngine
{
	internal class NamespaceHolder
	{
	}
}
