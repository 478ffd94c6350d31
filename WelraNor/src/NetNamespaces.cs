// 网络部分的旧命名空间：引用它们的文件只需它们存在
// GlobalNetEngines.cs: NProEngine, NUserEngine, NLogEngine, NDBEngine, NSiteEngine, SSentEngine
// MemManager/frmBatchExportBegin.cs: UserEngine, SentEngine
namespace NProEngine { }
namespace NUserEngine { }
namespace NLogEngine { }
namespace NDBEngine { }
namespace NSiteEngine { }
namespace SSentEngine { }
namespace UserEngine { }
namespace SentEngine { }
