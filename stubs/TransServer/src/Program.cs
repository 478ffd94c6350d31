// 替身：网络版服务器 TransServer。客户端的 SOAP 代理按 http://{地址}:{端口}/{虚拟目录}/Service/<名称>.asmx 访问，
// 这里以同样的路径、SOAPAction 与 XML 命名空间提供它们调用的方法。
// 启动：dotnet TransServer.dll --urls http://127.0.0.1:8090 [--data 数据目录]（数据目录不存在时由 data.sql 建立）
using SoapCore;
using TransServer;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Services.AddSoapCore();
builder.Services.AddSingleton<Service>();
builder.Services.AddSingleton<UserService>();
builder.Services.AddSingleton<DBService>();
builder.Services.AddSingleton<DataFileService>();
builder.Services.AddSingleton<DictService>();
builder.Services.AddSingleton<SentService>();
builder.Services.AddSingleton<ProjectService>();
builder.Services.AddSingleton<DocumentService>();
var app = builder.Build();

Store.Init(app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data"), Path.Combine(AppContext.BaseDirectory, "data.sql"));

// 虚拟目录可为任意名称（或没有）：只看 /Service/ 之后的部分
app.Use((context, next) =>
{
	string path = context.Request.Path.Value ?? "";
	int i = path.IndexOf("/Service/", StringComparison.OrdinalIgnoreCase);
	if (i > 0) context.Request.Path = path[i..];
	return next();
});
Map<Service>();
Map<UserService>();
Map<DBService>();
Map<DataFileService>();
Map<DictService>();
Map<SentService>();
Map<ProjectService>();
Map<DocumentService>();
app.Run();

void Map<T>() =>
	((IApplicationBuilder)app).UseSoapEndpoint<T>($"/Service/{typeof(T).Name}.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer, true);
