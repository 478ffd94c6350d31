using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 机器翻译：每个适配器经 MTEngine.TranslateText 到本机的替代翻译网站（stubs/MTSite），由测试自己启动
    /// </summary>
    public class MTEngineTests : IDisposable
    {
        private MTSite.Site site;
        private MTEngine.MTEngine engine = new MTEngine.MTEngine();

        public MTEngineTests()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            site = new MTSite.Site(port);

            // 与客户端 GlobalEngines.InitMTEngine 相同的顺序和用户设置
            engine.siteAddress = "http://127.0.0.1:" + port;
            engine.Init();
            engine.user = "abc";
            engine.checkstring = "123456";
            engine.TestNet();
        }

        public void Dispose()
        {
            site.Stop();
        }

        private string Lan(string lanNum, string engineName)
        {
            return engine.GetLanNameByLanNum(lanNum, engineName);
        }

        [Fact]
        public void YahooTranslatesThroughTheBrowserWithTheClientsCheckString()
        {
            Assert.Equal("你好世界", engine.TranslateText("Hello world", Lan("1", "yahoo"), Lan("2", "yahoo"), "yahoo"));
            // 原文里的加号照原样送出，不被当成空格
            Assert.Equal("你好+世界", engine.TranslateText("Hello+world", Lan("1", "yahoo"), Lan("2", "yahoo"), "yahoo"));
        }

        [Fact]
        public void GoogleAndMicrosoftReturnTheInputForTheClientsCheckString()
        {
            Assert.Equal("Hello world", engine.TranslateText("Hello world", Lan("1", "google"), Lan("2", "google"), "google"));
            Assert.Equal("Hello world", engine.TranslateText("Hello world", Lan("1", "microsoft"), Lan("2", "microsoft"), "microsoft"));
            // 挪威语和繁体中文用各自的语言代码
            Assert.Equal("no", Lan("13", "google"));
            Assert.Equal("zh-tw", Lan("101", "google"));
        }
    }
}
