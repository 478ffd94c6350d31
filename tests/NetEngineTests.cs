using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests
{
	/// <summary>
	/// 启动替身服务器 stubs/TransServer（新的数据目录，空闲端口），测试结束时停止它
	/// </summary>
	public class TransServerFixture : IDisposable
	{
		public readonly int Port;
		private readonly Process server;
		public readonly string DataDir = Path.Combine(Path.GetTempPath(), "transserver-" + Guid.NewGuid().ToString("N"));

		public TransServerFixture()
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			Port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			string dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/TransServer/bin/Debug/TransServer.dll");
			ProcessStartInfo psi = new ProcessStartInfo("dotnet", string.Format("\"{0}\" --urls http://127.0.0.1:{1} --data \"{2}\"", Path.GetFullPath(dll), Port, DataDir));
			psi.UseShellExecute = false;
			server = Process.Start(psi);
			NetEngine.NetEngine probe = Engine<NetEngine.NetEngine>();
			for (int i = 0; i < 120 && !probe.CheckServer(); i++) Thread.Sleep(250);
		}

		/// <summary>按客户端的方式初始化一个网络引擎（虚拟目录与 AppMain.cfg 的 ServerSubAddress 相同）</summary>
		public T Engine<T>() where T : new()
		{
			T engine = new T();
			typeof(T).GetMethod("Init", new[] { typeof(string), typeof(int), typeof(string) }).Invoke(engine, new object[] { "127.0.0.1", Port, "TServer" });
			return engine;
		}

		public void Dispose()
		{
			server.Kill();
			server.WaitForExit();
			try { Directory.Delete(DataDir, true); } catch { }
		}
	}

	/// <summary>
	/// 网络版：客户端的网络引擎经 SOAP 到替身服务器，登录、词典与记忆库
	/// </summary>
	public class NetEngineTests : IClassFixture<TransServerFixture>
	{
		private readonly TransServerFixture fixture;
		private readonly NetEngine.NetEngine netEngine;
		private readonly int userId;
		private readonly string checkString = "";

		public NetEngineTests(TransServerFixture fixture)
		{
			this.fixture = fixture;
			netEngine = fixture.Engine<NetEngine.NetEngine>();
			userId = netEngine.CheckUser("admin", "admin", ref checkString);
			netEngine.UserId = userId;
			netEngine.CheckString = checkString;
		}

		private T Engine<T>() where T : new()
		{
			T engine = fixture.Engine<T>();
			typeof(T).GetProperty("UserId").SetValue(engine, userId);
			typeof(T).GetProperty("CheckString").SetValue(engine, checkString);
			return engine;
		}

		[Fact]
		public void CheckUserGivesIdAndCheckStringOnlyForTheRightPassword()
		{
			Assert.True(netEngine.CheckServer());
			string outStr = "用户名或密码错误！";
			Assert.True(netEngine.CheckUser("user1", "wrong", ref outStr) < 0);
			Assert.Equal("用户名或密码错误！", outStr);

			int id = netEngine.CheckUser("user1", "user1", ref outStr);
			NetUserEngine.NetUserEngine users = fixture.Engine<NetUserEngine.NetUserEngine>();
			users.UserId = id;
			users.CheckString = outStr;
			Assert.Equal("user1", users.GetUserById(id).name);
			Assert.True(users.IsUserHasRight(id, "2001"));
			Assert.False(users.IsUserHasRight(id, "9001"));

			// 验证串不对时服务器什么也不给
			users.CheckString = "forged";
			Assert.Null(users.GetUserById(id));
		}

		[Fact]
		public void WordAddedToServerDictionaryIsFoundAndCountedByCondition()
		{
			NetDictEngine.NetDictEngine dict = Engine<NetDictEngine.NetDictEngine>();
			model.Word word = new model.Word();
			word.Name = "server";
			word.Meaning = "服务器";
			word.SourceLanguage = 1;
			word.TargetLanguage = 2;
			Assert.True(dict.AddWord(word, "Default.did") > 0);

			model.Word found = dict.SearchWord("serv*", 1, 2, false, false, "Default.did", "-1").Single();
			Assert.Equal("服务器", found.Meaning);
			Assert.Equal(1000, found.VarInt);
			Assert.Equal("Default.did", found.VarString);
			Assert.Single(dict.GetWordsByCondition("sourcelanguage=1 and targetlanguage=2 and name='server'", "Default.did"));
			Assert.Empty(dict.SearchWord("server", 2, 1, false, false, "Default.did", "-1"));
		}

		[Fact]
		public void SentenceAddedToServerMemoryIsMatched()
		{
			NetSentEngine.NetSentEngine mem = Engine<NetSentEngine.NetSentEngine>();
			model.Sent sent = new model.Sent();
			sent.Source = "Please restart the server tonight.";
			sent.Meaning = "请在今晚重启服务器。";
			sent.SourceLanguage = 1;
			sent.TargetLanguage = 2;
			Assert.True(mem.AddSent(sent) > 0);

			model.Sent match = mem.GetMatchSents("Please restart the servers tonight.", 1, 2, 80, 5, false)[0];
			Assert.Equal("请在今晚重启服务器。", match.Meaning);
			Assert.InRange(match.Similarity, 80, 99);
			Assert.Equal("Default.mem", match.VarString);
			Assert.Empty(mem.GetMatchSents("Something else entirely.", 1, 2, 80, 5, false));
		}
	}
}
