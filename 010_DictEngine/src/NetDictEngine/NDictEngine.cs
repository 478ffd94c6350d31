// 网络词典引擎的旧命名空间：引用它的文件（014 WordBox/Global.cs、008 GlobalNetEngines.cs）只需它存在
namespace NDictEngine
{
}
