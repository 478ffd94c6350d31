using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "wn" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void AppEngineSettingSurvivesReopen()
        {
            string dir = TempDir();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/app/app.dat"), Path.Combine(dir, "app.dat"));
            var engine = new AppEngine.AppEngine(dir, "app.dat");
            Assert.Equal("", engine.GetSettingValue("1-2_MainDict"));
            engine.SetSettingValue("1-2_MainDict", "Default.did");
            engine.SetSettingValue("1-2_MainDict", "My.did");
            Assert.Equal("My.did", new AppEngine.AppEngine(dir, "app.dat").GetSettingValue("1-2_MainDict"));
        }

        [Fact]
        public void CfgEngineGivesDefaultUntilWritten()
        {
            string file = Path.Combine(TempDir(), "msg", "msg.ini");
            var cfg = new CfgEngine.CfgEngine();
            Assert.Equal(60, cfg.GetIntValue(file, "NoteReportTimeNap", 60));
            cfg.SetIntValue(file, "NoteReportTimeNap", 15);
            cfg.SetBoolValue(file, "IsNoteMe", true);
            cfg.SetStrValue(file, "ServerAddress", "127.0.0.1");
            Assert.Equal(15, cfg.GetIntValue(file, "NoteReportTimeNap", 60));
            Assert.True(cfg.GetBoolValue(file, "IsNoteMe", false));
            Assert.Equal("127.0.0.1", cfg.GetStrValue(file, "serveraddress", ""));
            Assert.Equal("x", cfg.GetStrValue(file, "Missing", "x"));
        }

        [Fact]
        public void ShippedAppDataHoldsTheStartDialogLanguages()
        {
            var engine = new AppEngine.AppEngine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data/app"), "app.dat");
            model.Language[] lans = engine.GetAllLanguages();
            // 启动对话框默认源语言 1、目标语言 2
            Assert.Contains(lans, l => l.id == 1);
            Assert.Contains(lans, l => l.id == 2);
            Assert.True(engine.GetLanguageInfoById(1).IsSpacedLanguage);
            Assert.False(engine.GetLanguageInfoById(2).IsSpacedLanguage);
            Assert.NotEmpty(engine.GetAllDomains());
        }
    }
}
