using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class ClickEngineTests
    {
        [Fact]
        public void LastClickSurvivesSaveAndReopen()
        {
            string dir = Path.Combine(Path.GetTempPath(), "clk" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var engine = new ClickEngine.ClickEngine(dir, 1, 2);
            engine.SetLastClick("Apple", "3");
            engine.SetLastClick("a=b", "clue");
            Assert.Equal("3", engine.GetLastClick("apple", false));
            engine.Destroy();
            Assert.True(File.Exists(Path.Combine(dir, "1-2-clk.dat")));

            var reopened = new ClickEngine.ClickEngine(dir, 1, 2);
            Assert.Equal("3", reopened.GetLastClick("apple", false));
            // 含等号的词读回来也完整
            Assert.Equal("clue", reopened.GetLastClick("a=b", false));
            var otherPair = new ClickEngine.ClickEngine(dir, 2, 1);
            Assert.NotEqual("3", otherPair.GetLastClick("apple", false));
        }
    }
}
