using System;
using System.Collections;
using System.IO;
using System.Linq;
using model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 本地词典、术语库、记忆库、收集库和系统库，按 GlobalEngines 和各管理窗体的用法调用
    /// </summary>
    public class LocalEngineTests
    {
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        // 数据目录：各文件夹放模板复制来的默认库（Global.CheckDefaultDataBase）
        static string NewDataPath()
        {
            string data = Path.Combine(Path.GetTempPath(), "le" + Guid.NewGuid().ToString("N"));
            foreach (var f in new[] { "dict/Default.did", "term/Default.tmd", "mem/Default.mem", "collect/colsent.mem" })
            {
                Directory.CreateDirectory(Path.Combine(data, Path.GetDirectoryName(f)));
                File.Copy(Path.Combine(Bin, "template", Path.GetFileName(f)), Path.Combine(data, f));
            }
            return data;
        }

        // 新库：复制 template/template.xxx（各 frmAddDatabase）
        static string NewLibrary(string folder, string name)
        {
            string file = folder + "/" + name;
            File.Copy(Path.Combine(Bin, "template", "template" + Path.GetExtension(name)), file);
            return file;
        }

        static ArrayList LanguageInfos()
        {
            return new ArrayList(new AppEngine.AppEngine(Path.Combine(Bin, "data/app"), "app.dat").GetAllLanguageInfos());
        }

        static Word NewWord(string name, string meaning)
        {
            return new Word { Name = name, Meaning = meaning, SourceLanguage = 1, TargetLanguage = 2 };
        }

        static Sent NewSent(string source, string meaning)
        {
            return new Sent { Source = source, Meaning = meaning, SourceLanguage = 1, TargetLanguage = 2 };
        }

        [Fact]
        public void WordAddedToMainDictionaryIsFoundOnlyForItsLanguagePair()
        {
            string data = NewDataPath();
            var enzh = new DictEngine.DictEngine(NewLibrary(data + "/dict", "enzh.did"), true);
            enzh.SetSourceLanguage(1);
            enzh.SetTargetLanguage(2);
            var enjp = new DictEngine.DictEngine(NewLibrary(data + "/dict", "enjp.did"), true);
            enjp.SetSourceLanguage(1);
            enjp.SetTargetLanguage(3);

            var dicts = new DictEngine.DictEngines();
            dicts.Init(data + "/dict");
            dicts.SelectedEngineNames = dicts.GetEngineNames(1, 2);
            dicts.DefaultEngineName = "enzh.did";
            Assert.True(dicts.AddWord(NewWord("Apple", "苹果")) >= 0);

            Word[] found = dicts.SearchWord("apple", 1, 2, dicts.SelectedEngineNames);
            Assert.Single(found);
            Assert.Equal("苹果", found[0].Meaning);
            Assert.Equal(dicts.GetEngineByName("ENZH.did").WholeName, found[0].VarString);
            Assert.Equal(1, found[0].Types);
            Assert.NotEqual(1000, found[0].VarInt);
            Assert.Contains("Apple", dicts.GetWordIndexNames("app", 1, 2, false));
            Assert.Empty(dicts.SearchWord("apple", 1, 2, "Default.did"));

            string enjpNames = dicts.GetEngineNames(1, 3);
            Assert.DoesNotContain("enzh.did", enjpNames);
            Assert.Empty(dicts.SearchWord("apple", 1, 3, enjpNames));
            Assert.Empty(dicts.SearchWord("apple", 1, 3, "-1"));
        }

        [Fact]
        public void ModifiedWordAndDeletedDictionaryTakeEffect()
        {
            string data = NewDataPath();
            var dicts = new DictEngine.DictEngines();
            dicts.Init(data + "/dict");
            Assert.True(dicts.AddWordToEngine(NewWord("book", "书"), "Default.did") >= 0);

            Word word = dicts.SearchWord("book", 1, 2, "Default.did")[0];
            word.Meaning = "书籍";
            Assert.True(dicts.ModifyWordFromEngine(word, "Default.did"));
            Assert.Equal("书籍", dicts.SearchWord("book", 1, 2, "-1").Single().Meaning);

            // frmDictManagerBegin：建索引，删除库文件和旁边的 .dix，再从容器移除
            DictEngine.DictEngine engine = dicts.GetEngineByName("Default.did");
            Assert.True(engine.MakeIndex());
            string ixFileName = engine.Path + "/" + engine.Name.Substring(0, engine.Name.Length - 4) + ".dix";
            Assert.True(File.Exists(ixFileName));
            File.Delete(engine.WholeName);
            File.Delete(ixFileName);
            dicts.RemoveEngineByName(engine.Name);
            Assert.Null(dicts.GetEngineByName("Default.did"));
            Assert.Empty(dicts.SearchWord("book", 1, 2, "-1"));
            dicts.Init(data + "/dict");
            Assert.Equal(0, dicts.GetEnginesCount());
        }

        [Fact]
        public void TermAddedToTermBaseComesBackAsTerm()
        {
            string data = NewDataPath();
            var terms = new TermEngine.TermEngines();
            terms.Init(data + "/term");
            terms.DefaultEngineName = "Default.tmd";
            Assert.True(terms.AddWord(NewWord("memory", "记忆库")) >= 0);

            Word term = terms.SearchWord("memory", 1, 2, "Default.tmd").Single();
            Assert.Equal(2, term.Types);
            Assert.Equal(terms.GetEngineByName("default.tmd").WholeName, term.VarString);
        }

        [Fact]
        public void ShippedSystemDictionaryAnswersQuery()
        {
            var sys = new SysDictEngine.SysDictEngines();
            sys.Destroy();
            sys.Init(Path.Combine(Bin, "sdata/dict"));
            sys.SelectedEngineNames = "-1";
            Word word = sys.SearchWord("apple", 1, 2).Single();
            Assert.Equal("苹果", word.Meaning);
            Assert.Equal(0, word.Types);
            Assert.Contains("apple", sys.GetWordIndexNames("", 1, 2, true));
            Assert.Empty(sys.SearchWord("apple", 2, 1));
        }

        [Fact]
        public void MatchIs100ForSameSentenceAndBetweenThresholdsForOneWordChanged()
        {
            string data = NewDataPath();
            var mems = new MemEngine.MemEngines();
            mems.Init(LanguageInfos(), data + "/mem");
            mems.SelectedEngineNames = "Default.mem";
            mems.DefaultEngineName = "Default.mem";
            Assert.True(mems.AddSent(NewSent("The weather is very nice today.", "今天天气非常好。")) >= 0);

            Assert.Equal(100, mems.GetMatchSents("The weather is very nice today.", 1, 2, 70, 5).Single().Similarity);
            int similarity = mems.GetMatchSents("The weather is very cold today.", 1, 2, 70, 5).Single().Similarity;
            Assert.InRange(similarity, 70, 99);
            Assert.Empty(mems.GetMatchSents("The weather is very cold today.", 1, 2, 90, 5));
        }

        [Fact]
        public void MatchesComeBestFirstWithoutRepeatsAndCutToTop()
        {
            string data = NewDataPath();
            new MemEngine.MemEngine(LanguageInfos(), NewLibrary(data + "/mem", "second.mem"), true);
            var mems = new MemEngine.MemEngines();
            mems.Init(LanguageInfos(), data + "/mem");
            foreach (string name in new[] { "Default.mem", "second.mem" })
            {
                mems.AddSentToEngine(NewSent("Close the new file now.", "现在关闭新文件。"), name);
                mems.AddSentToEngine(NewSent("Open the file now.", "现在打开文件。"), name);
            }
            mems.AddSentToEngine(NewSent("Open the new file now.", "现在打开新文件。"), "second.mem");

            Sent[] sents = mems.GetMatchSents("Open the file now.", 1, 2, 50, 10, "-1");
            Assert.Equal(3, sents.Length);
            Assert.Equal("Open the file now.", sents[0].Source);
            Assert.Equal(100, sents[0].Similarity);
            Assert.True(sents[1].Similarity >= sents[2].Similarity && sents[2].Similarity < 100);
            Assert.Equal(3, sents.Select(s => s.Source + s.Meaning).Distinct().Count());
            Assert.Single(mems.GetMatchSents("Open the file now.", 1, 2, 50, 1, "-1"));
        }

        [Fact]
        public void IncludeSentsFindWholeWordsInSystemAndUserSentences()
        {
            ArrayList langs = LanguageInfos();
            var sysSents = new SysSentEngine.SysSentEngines();
            sysSents.Init(langs, Path.Combine(Bin, "sdata/sent"));
            Assert.Contains(sysSents.GetIncludeSents("weather", 1, 2, 20), s => s.Source == "The weather is nice today.");
            Assert.Empty(sysSents.GetIncludeSents("snow", 1, 2, 20));
            Assert.Empty(sysSents.GetIncludeSents("eat", 1, 2, 20));

            string data = NewDataPath();
            var mems = new MemEngine.MemEngines();
            mems.Init(langs, data + "/mem");
            mems.AddSentToEngine(new Sent { Source = "我喜欢苹果。", Meaning = "I like apples.", SourceLanguage = 2, TargetLanguage = 1 }, "Default.mem");
            Assert.Single(mems.GetIncludeSents("苹果", 2, 1, 20, "Default.mem"));
            Assert.Empty(mems.GetIncludeSents("香蕉", 2, 1, 20, "Default.mem"));
        }

        [Fact]
        public void SentCollectedThroughColEnginesLandsInCollectionLibrary()
        {
            string data = NewDataPath();
            ArrayList langs = LanguageInfos();
            // GlobalEngines.LoadDataEngines
            var colEngines = new ColEngine.ColEngines();
            var colEngine = new ColEngine.ColEngine(langs, data + "/collect/colsent.mem", false, true);
            colEngines.AddEngine(colEngine);
            Assert.True(colEngines.AddSent(NewSent("This sentence was collected.", "这个句子已收录。")) >= 0);

            Sent sent = new ColEngine.ColEngine(langs, data + "/collect/colsent.mem", false, true).GetIncludeSents("collected", 1, 2, 5).Single();
            Assert.Equal("这个句子已收录。", sent.Meaning);
            Assert.Equal(colEngine.WholeName, sent.VarString);
        }

        [Fact]
        public void SentAddedModifiedAndDeletedThroughMemEnginesShowsEachChange()
        {
            string data = NewDataPath();
            var mems = new MemEngine.MemEngines();
            mems.Init(LanguageInfos(), data + "/mem");
            Assert.True(mems.AddSentToEngine(NewSent("Save the file.", "保存文件。"), "Default.mem") >= 0);
            Sent sent = mems.GetIncludeSents("save", 1, 2, 20, "Default.mem").Single();

            sent.Meaning = "请保存文件。";
            Assert.True(mems.ModifySentFromEngine(sent, "Default.mem"));
            Assert.Equal("请保存文件。", mems.GetEngineByName("Default.mem").GetSentsByCondition("1=1 and sourcelanguage=1 and targetlanguage=2").Single().Meaning);

            // Share.cs：按句子的 VarString 找到记忆库再删除
            mems.GetEngineByWholeName(sent.VarString).DeleteSent(sent);
            Assert.Empty(mems.GetIncludeSents("save", 1, 2, 20, "Default.mem"));
        }
    }
}
