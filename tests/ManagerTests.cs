using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using model;
using WelraNor;
using Xunit;

namespace Tests
{
    static class ManagerApp
    {
        /// <summary>
        /// 客户端测试共用的程序目录（ClientFixture 像 AppMain 那样启动：单机版，英语→中文）
        /// </summary>
        public static string Dir;

        /// <summary>
        /// 测试自己的文件放在这里
        /// </summary>
        public static string NewFile(string name, string text = null)
        {
            string folder = Path.Combine(Dir, "in" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, name);
            if (text != null) File.WriteAllText(file, text);
            return file;
        }
    }

    /// <summary>
    /// 在模态循环里按下弹出的提示框（MessageBox）的确定或"是"，记下提示文字
    /// </summary>
    sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        readonly Timer timer = new Timer { Interval = 30 };

        public MessageBoxes()
        {
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType().Name != "MessageBoxForm" || !f.Visible) continue;
                    Texts.Add((string)Mono(f, "msgbox_text"));
                    MessageBoxButtons buttons = (MessageBoxButtons)Mono(f, "msgbox_buttons");
                    string click = buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? "YesClick" : "OkClick";
                    f.GetType().GetMethod(click, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
                }
            };
            timer.Start();
        }

        // Mono 的 MessageBox.MessageBoxForm 的字段
        static object Mono(Form f, string field)
        {
            return f.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    static class FormDriver
    {
        public static T Get<T>(this Form form, string name)
        {
            return Ui.Get<T>(form, name);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name).SetValue(target, value);
        }

        public static void SetText(this Form form, string control, string text)
        {
            form.Get<Control>(control).Text = text;
        }

        /// <summary>
        /// 在下拉框中选 id 为 id 的语言或专业
        /// </summary>
        public static void SelectId(this Form form, string combo, int id)
        {
            ComboBox cbx = form.Get<ComboBox>(combo);
            cbx.SelectedItem = cbx.Items.Cast<object>().First(o => (int)o.GetType().GetProperty("id").GetValue(o) == id);
        }

        public static object Call(this Form form, string method, params object[] args)
        {
            return Ui.Call(form, method, args);
        }

        /// <summary>
        /// 显示窗体（执行其 Load）后调用按钮的处理函数
        /// </summary>
        public static void Press(this Form form, string button = "btnOk")
        {
            if (!form.Visible) { form.Show(); Application.DoEvents(); }
            form.Call(button + "_Click", form, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 库管理：新建、增加外部库、库属性、词条、反向库、批量导入和导出，经各窗体自己的处理函数
    /// </summary>
    [Collection("client")]
    public class ManagerTests
    {
        public ManagerTests(ClientFixture app)
        {
            Assert.True(app.Started);
            ManagerApp.Dir = app.AppPath;
        }

        /// <summary>
        /// 经新建库窗口建一个英语→中文的库，返回其库信息
        /// </summary>
        static Database NewLibrary(Form frmAddDatabase, string name)
        {
            frmAddDatabase.SetText("edtName", name);
            frmAddDatabase.Press();
            frmAddDatabase.Close();
            return new Database { name = name, SourceLanguage = 1, TargetLanguage = 2 };
        }

        static Database NewDict(string name)
        {
            return NewLibrary(new WelraNor.DictManager.frmAddDatabase(), name + ".did");
        }

        static Database NewTerm(string name)
        {
            return NewLibrary(new WelraNor.TermManager.frmAddDatabase(), name + ".tmd");
        }

        static Database NewMem(string name)
        {
            return NewLibrary(new WelraNor.MemManager.frmAddDatabase(), name + ".mem");
        }

        static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// 导入窗口的"导成为"：英语→中文、第一个专业
        /// </summary>
        static void ChooseTarget(Form import)
        {
            if (!import.Visible) { import.Show(); Application.DoEvents(); }
            import.SelectId("cbxSourceLan", 1);
            import.SelectId("cbxTargetLan", 2);
            import.Get<ComboBox>("cbxDomain").SelectedIndex = 0;
        }

        [Fact]
        public void NewLibraryOfEachKindIsCopiedFromTheTemplateAndRegistered()
        {
            var dict = new WelraNor.DictManager.frmAddDatabase();
            dict.SetText("edtName", "newdict");
            dict.SetText("edtDesc", "法律");
            dict.Press();
            var term = new WelraNor.TermManager.frmAddDatabase();
            term.SetText("edtName", "newterm");
            term.Press();
            var mem = new WelraNor.MemManager.frmAddDatabase();
            mem.SetText("edtName", "newmem");
            mem.Press();

            Assert.True(File.Exists(ManagerApp.Dir + "/data/dict/newdict.did"));
            DictEngine.DictEngine de = GlobalEngines.dictEngines.GetEngineByName("newdict.did");
            Assert.Equal("法律", de.Description);
            Assert.Equal(1, de.SourceLanguage);
            Assert.Equal(2, de.TargetLanguage);
            Assert.Equal(1, GlobalEngines.termEngines.GetEngineByName("newterm.tmd").SourceLanguage);
            Assert.NotNull(GlobalEngines.memEngines.GetEngineByName("newmem.mem"));

            // 数据目录里有同名而未登记的库文件时，新建不用模板覆盖它
            string name = Unique("kept");
            string[] files = { ManagerApp.Dir + "/data/dict/" + name + ".did", ManagerApp.Dir + "/data/term/" + name + ".tmd", ManagerApp.Dir + "/data/mem/" + name + ".mem" };
            foreach (string file in files) File.Copy(ManagerApp.Dir + "/template/template" + Path.GetExtension(file), file);
            new DictEngine.DictEngine(files[0], false).AddWord(new Word { Name = "court", Meaning = "法院" });
            new TermEngine.TermEngine(files[1], false).AddWord(new Word { Name = "court", Meaning = "法院" });
            new MemEngine.MemEngine(Global.LanguageInfoList, files[2], false).AddSent(new Sent { Source = "Keep me.", Meaning = "保留。" });
            byte[][] before = files.Select(File.ReadAllBytes).ToArray();
            using (new MessageBoxes())
            {
                NewDict(name);
                NewTerm(name);
                NewMem(name);
            }
            Assert.Equal(before, files.Select(File.ReadAllBytes).ToArray());
        }

        [Fact]
        public void ExistingDictionaryFileIsCopiedIntoTheDictionaryFolderAndRegistered()
        {
            string outside = ManagerApp.NewFile("glossary.did");
            File.Copy(ManagerApp.Dir + "/template/template.did", outside);
            new DictEngine.DictEngine(outside, false).AddWord(new Word { Name = "court", Meaning = "法院" });
            var frm = new WelraNor.DictManager.frmAddExtDatabase();
            frm.SetText("edtName", outside);
            string name = Unique("ext");
            frm.SetText("edtNewName", name);
            frm.Press();

            DictEngine.DictEngine engine = GlobalEngines.dictEngines.GetEngineByName(name + ".did");
            Assert.Equal(ManagerApp.Dir + "/data/dict/" + name + ".did", engine.WholeName);
            Assert.Equal("法院", engine.SearchWord("court", 0, 0)[0].Meaning);

            // 词典目录里的库不能再增加
            var again = new WelraNor.DictManager.frmAddExtDatabase();
            again.SetText("edtName", engine.WholeName);
            again.SetText("edtNewName", Unique("copy"));
            using (var boxes = new MessageBoxes())
            {
                again.Press();
                Assert.Equal(new[] { "不能选择该路径下的库文件！" }, boxes.Texts);
            }
            Assert.Equal(GlobalEngines.dictEngines.GetAllEngineNames().Length, GlobalEngines.dictEngines.GetEnginesCount());

            // 用打不开的文件覆盖时，词典、术语库和记忆库原有的内容都保留
            Database term = NewTerm(Unique("ext"));
            Database mem = NewMem(Unique("ext"));
            GlobalEngines.termEngines.GetEngineByName(term.name).AddWord(new Word { Name = "court", Meaning = "法院", SourceLanguage = 1, TargetLanguage = 2 });
            GlobalEngines.memEngines.GetEngineByName(mem.name).AddSent(new Sent { Source = "Old.", Meaning = "旧。", SourceLanguage = 1, TargetLanguage = 2 });
            var replaces = new Dictionary<Form, string> { { new WelraNor.DictManager.frmAddExtDatabase(), name + ".did" }, { new WelraNor.TermManager.frmAddExtDatabase(), term.name }, { new WelraNor.MemManager.frmAddExtDatabase(), mem.name } };
            foreach (var replace in replaces)
            {
                replace.Key.SetText("edtName", ManagerApp.NewFile(replace.Value, "not a library"));
                replace.Key.SetText("edtNewName", replace.Value);
                using (var boxes = new MessageBoxes())
                {
                    replace.Key.Press();
                    Assert.Contains("增加库失败！", boxes.Texts);
                }
            }
            Assert.Equal("法院", new DictEngine.DictEngine(engine.WholeName, false).SearchWord("court", 0, 0)[0].Meaning);
            Assert.Equal("法院", new TermEngine.TermEngine(ManagerApp.Dir + "/data/term/" + term.name, false).SearchWord("court", 1, 2).Single().Meaning);
            Assert.Single(GlobalEngines.memEngines.GetEngineByName(mem.name).GetSentsByCondition("1=1"));
        }

        [Fact]
        public void PropertiesDialogWritesTheDescriptionIntoTheDictionaryAndTheMemory()
        {
            Database dict = NewDict(Unique("prop"));
            Database mem = NewMem(Unique("prop"));
            var fd = new WelraNor.DictManager.frmModifyDatabase();
            fd.SetDB(dict);
            fd.Show();
            fd.SetText("edtDesc", "合同用语");
            fd.Press();
            var fm = new WelraNor.MemManager.frmModifyDatabase();
            fm.SetDB(mem);
            fm.Show();
            fm.SetText("edtDesc", "判决书");
            fm.Press();

            Assert.Equal("合同用语", GlobalEngines.dictEngines.GetEngineByName(dict.name).Description);
            Assert.Equal("合同用语", new DictEngine.DictEngine(ManagerApp.Dir + "/data/dict/" + dict.name, false).Description);
            Assert.Equal("判决书", GlobalEngines.memEngines.GetEngineByName(mem.name).GetInfoValue("Description"));
        }

        /// <summary>
        /// 经增加窗口加一条（原文 name、译文 meaning），在管理窗口中选它经编辑窗口把译文改为 newMeaning，返回管理窗口列出的唯一条目
        /// </summary>
        static object AddAndEdit(frmLibManager manager, Database db, Form add, Form modify, string itemField, string name, string meaning, string newMeaning)
        {
            FormDriver.Set(add, "DB", db);
            add.Show();
            add.SetText("edtName", name);
            add.SetText("edtMeaning", meaning);
            using (new MessageBoxes()) add.Press();
            manager.SetDB(db);
            FormDriver.Set(modify, "DB", db);
            FormDriver.Set(modify, itemField, manager.PageItems.Single());
            modify.Show();
            modify.SetText("edtMeaning", newMeaning);
            using (new MessageBoxes()) modify.Press();
            manager.RefreshItems();
            return manager.PageItems.Single();
        }

        /// <summary>
        /// 经编辑窗口改条目（控件名、文字成对给出），而修改被拒绝或保存失败
        /// </summary>
        static void RefusedEdit(Form modify, Database db, string itemField, object item, params string[] controlTexts)
        {
            FormDriver.Set(modify, "DB", db);
            FormDriver.Set(modify, itemField, item);
            modify.Show();
            for (int i = 0; i < controlTexts.Length; i += 2) modify.SetText(controlTexts[i], controlTexts[i + 1]);
            using (new MessageBoxes()) modify.Press();
        }

        [Fact]
        public void WordAddedAndEditedThroughTheManagerFormsIsListedByTheManager()
        {
            Word listed = (Word)AddAndEdit(new WelraNor.DictManager.frmDictManager(), NewDict(Unique("words")),
                new WelraNor.DictManager.frmAddWordEx(), new WelraNor.DictManager.frmModifyWordEx(), "Word", "contract", "合同", "契约");
            Assert.Equal("contract", listed.Name);
            Assert.Equal("契约", listed.Meaning);
            Assert.Equal(1, listed.SourceLanguage);
            Assert.Equal(2, listed.TargetLanguage);

            // 保存失败时调用方的词条不变
            RefusedEdit(new WelraNor.DictManager.frmModifyWordEx(), new Database { name = "missing.did", SourceLanguage = 1, TargetLanguage = 2 }, "Word", listed, "edtMeaning", "合约");
            Assert.Equal("契约", listed.Meaning);
        }

        [Fact]
        public void TermAddedAndEditedThroughTheManagerFormsIsListedByTheManager()
        {
            Word listed = (Word)AddAndEdit(new WelraNor.TermManager.frmTermManager(), NewTerm(Unique("terms")),
                new WelraNor.TermManager.frmAddTermEx(), new WelraNor.TermManager.frmModifyTermEx(), "Word", "due diligence", "尽职调查", "审慎调查");
            Assert.Equal("审慎调查", listed.Meaning);
            Assert.Equal(2, listed.Types);

            // 译文为空被拒绝时调用方的术语不变
            RefusedEdit(new WelraNor.TermManager.frmModifyTermEx(), NewTerm(Unique("terms")), "Word", listed, "edtMeaning", "  ");
            Assert.Equal("审慎调查", listed.Meaning);
        }

        [Fact]
        public void SentenceAddedAndEditedThroughTheManagerFormsIsListedByTheManager()
        {
            Sent listed = (Sent)AddAndEdit(new WelraNor.MemManager.frmMemManager(), NewMem(Unique("sents")),
                new WelraNor.MemManager.frmAddSentEx(), new WelraNor.MemManager.frmModifySentEx(), "Sent", "The contract is void.", "合同无效。", "该合同无效。");
            Assert.Equal("The contract is void.", listed.Source);
            Assert.Equal("该合同无效。", listed.Meaning);

            // 子专业被拒绝时调用方的句子不变
            RefusedEdit(new WelraNor.MemManager.frmModifySentEx(), NewMem(Unique("sents")), "Sent", listed, "edtMeaning", "合同作废。", "edtSubDomain", Global.Domains[0].name);
            Assert.Equal("该合同无效。", listed.Meaning);
        }

        [Fact]
        public void ManagerPagesEntriesAndHandsTheExportFormThePageAndTheSelection()
        {
            Database db = NewDict(Unique("pages"));
            DictEngine.DictEngine engine = GlobalEngines.dictEngines.GetEngineByName(db.name);
            for (int i = 0; i < 250; i++) engine.AddWord(new Word { Name = "w" + i, Meaning = "词" + i });
            var manager = new WelraNor.DictManager.frmDictManager();
            manager.SetDB(db);
            manager.Show();
            Assert.Equal(3, manager.PageCount);
            manager.ShowPage(5);
            Assert.Equal(2, manager.PageIndex);
            Assert.Equal("w200", ((Word)manager.PageItems[0]).Name);
            Assert.Equal(50, manager.PageItems.Length);

            ListView lv = manager.Get<ListView>("lvItems");
            lv.Items[1].Selected = true;
            var export = new WelraNor.DictManager.frmBatchExportWordBegin();
            export.Shown += delegate { export.Close(); };
            manager.Call("ShowChild", export, new object[] { "Words", manager.PageItems.Cast<Word>().ToArray() });
            Assert.Same(db, export.DB);
            Assert.Equal(50, export.Words.Length);
            Assert.Equal(50, export.NowPageRecordCount);
            Assert.Equal(250, export.AllPageRecordCount);
            Assert.Equal("w201", ((Word)export.SelectedItems.Single().Tag).Name);

            // 删除选中的词条
            using (new MessageBoxes()) manager.Call("DeleteSelected");
            Assert.Equal(249, engine.GetWordsCountByCondition("1=1"));
            Assert.Empty(engine.GetWordsByCondition("name='w201'"));
        }

        [Fact]
        public void ReverseDirectionLibrarySwapsSourceAndMeaningOfEachKind()
        {
            Database dict = NewDict(Unique("fwd"));
            DictEngine.DictEngine de = GlobalEngines.dictEngines.GetEngineByName(dict.name);
            de.AddWord(new Word { Name = "apple", Meaning = "苹果", SourceLanguage = 1, TargetLanguage = 2 });
            var fd = new WelraNor.DictManager.frmCreateDeWayBase();
            fd.Engine = de;
            string dictRev = Unique("rev");
            fd.SetText("edtNewName", dictRev);
            using (new MessageBoxes()) fd.Press();

            Database mem = NewMem(Unique("fwd"));
            MemEngine.MemEngine me = GlobalEngines.memEngines.GetEngineByName(mem.name);
            me.AddSent(new Sent { Source = "Good morning.", Meaning = "早上好。", SourceLanguage = 1, TargetLanguage = 2 });
            var fm = new WelraNor.MemMamager.frmCreateDeWayBase();
            fm.Engine = me;
            string memRev = Unique("rev");
            fm.SetText("edtNewName", memRev);
            using (new MessageBoxes()) fm.Press();

            DictEngine.DictEngine reversed = GlobalEngines.dictEngines.GetEngineByName(dictRev + ".did");
            Assert.Equal(2, reversed.SourceLanguage);
            Assert.Equal(1, reversed.TargetLanguage);
            Word w = reversed.SearchWord("苹果", 2, 1).Single();
            Assert.Equal("apple", w.Meaning);
            Sent s = GlobalEngines.memEngines.GetEngineByName(memRev + ".mem").GetSentsByCondition("1=1").Single();
            Assert.Equal("早上好。", s.Source);
            Assert.Equal("Good morning.", s.Meaning);
            Assert.Equal(2, s.SourceLanguage);
        }

        [Fact]
        public void TextImportSplitsOnTheChosenSeparatorAndSkipsEmptyLines()
        {
            Database db = NewDict(Unique("text"));
            string file = ManagerApp.NewFile("words.txt", "apple\t苹果\n\n  \nbook\t书\nno separator here\nbook\t书\n");
            var frm = new WelraNor.DictManager.frmBatchImportWordForText { FileName = file, DB = db, SourceLan = 1, TargetLan = 2 };
            ChooseTarget(frm);
            frm.Get<RadioButton>("rbtnTab").Checked = true;
            frm.Call("button1_Click", frm, EventArgs.Empty);
            using (var boxes = new MessageBoxes())
            {
                frm.Press();
                Assert.Contains("导入完毕！", boxes.Texts);
            }
            Word[] words = GlobalEngines.dictEngines.GetEngineByName(db.name).GetWordsByCondition("1=1");
            Assert.Equal(new[] { "apple:苹果", "book:书", "book:书" }, words.Select(w => w.Name + ":" + w.Meaning));
            Assert.All(words, w => Assert.Equal(1, w.Domain));

            // 要导入的库不存在时，词典和记忆库的导入进度窗口报错并关闭（5 秒后仍开着就由测试关掉）
            var dictProgress = new WelraNor.DictManager.frmBatchImportProgress();
            dictProgress.SetWords(words);
            dictProgress.SetDB(new Database { name = "missing.did" });
            var memProgress = new WelraNor.MemManager.frmBatchImportProgress();
            memProgress.SetSents(new[] { new Sent { Source = "x", Meaning = "y" } });
            memProgress.SetDB(new Database { name = "missing.mem" });
            int errors = 0;
            dictProgress.ErrorHandle += delegate { errors++; };
            memProgress.ErrorHandle += delegate { errors++; };
            foreach (Form progress in new Form[] { dictProgress, memProgress })
            {
                var guard = new Timer { Interval = 5000 };
                guard.Tick += delegate { guard.Stop(); progress.Close(); };
                guard.Start();
                using (new MessageBoxes()) progress.ShowDialog();
                guard.Dispose();
            }
            Assert.Equal(2, errors);
        }

        [Fact]
        public void ExportedWordsReadBackFromTextExcelAndDictionaryFile()
        {
            Word[] words = { new Word { Name = "apple", Meaning = "苹果" }, new Word { Name = "law", Meaning = "法律", Remark = "n." } };
            var export = new WelraNor.DictManager.frmBatchExportWordBegin { SourceLan = 1, TargetLan = 2 };
            export.Show();
            string text = ManagerApp.NewFile("out.txt");
            Assert.True((bool)export.Call("ExportWordsToText", words, text, 0, '\t', '|', false));
            Assert.Equal(new[] { "apple\t苹果", "law\t法律|n." }, File.ReadAllLines(text).Where(l => l.Length > 0));
            // 中途出错的导出不算导出完毕（词典和术语库的导出）
            Word[] broken = { words[0], null };
            Assert.False((bool)export.Call("ExportWordsToText", broken, ManagerApp.NewFile("part.txt"), 0, '\t', '|', false));
            var termExport = new WelraNor.TermManager.frmBatchExportBegin { SourceLan = 1, TargetLan = 2 };
            termExport.Show();
            Assert.False((bool)termExport.Call("ExportWordsToText", broken, ManagerApp.NewFile("part.txt"), 0, '\t', '|', false));
            termExport.Close();

            string xlsx = ManagerApp.NewFile("out.xlsx");
            Assert.True((bool)export.Call("ExportWordsToExcel", words, xlsx, false));
            System.Data.DataTable sheet = ExcelHelper.ReadExceToDataSet(xlsx, "Sheet1", 0).Tables[0];
            Assert.Equal("苹果", sheet.Rows.Cast<System.Data.DataRow>().First(r => r[0].ToString() == "apple")[1]);

            string did = ManagerApp.NewFile("out.did");
            using (new MessageBoxes()) Assert.True((bool)export.Call("ExportWordsToDict", words, did, false));
            DictEngine.DictEngine back = new DictEngine.DictEngine(did, false);
            Assert.Equal(1, back.SourceLanguage);
            Assert.Equal("法律", back.SearchWord("law", 1, 2).Single().Meaning);
        }

        [Fact]
        public void ExcelImportIntoATermBaseReadsTheChosenColumns()
        {
            Database db = NewTerm(Unique("xls"));
            string xlsx = ManagerApp.NewFile("terms.xlsx");
            ExcelHelper eh = new ExcelHelper(false);
            // 第一行是列名
            eh.SetCellValue(1, 1, "英文");
            eh.SetCellValue(1, 2, "中文");
            eh.SetCellValue(2, 1, "plaintiff");
            eh.SetCellValue(2, 2, "原告");
            eh.SetCellValue(3, 1, "defendant");
            eh.SetCellValue(3, 2, "被告");
            eh.SaveToFile(xlsx);
            eh.Dispose();
            var frm = new WelraNor.TermManager.frmBatchImportForExcel { FileName = xlsx, DB = db, SourceLan = 1, TargetLan = 2, ExcelObj = new ExcelHelper(xlsx, false) };
            ChooseTarget(frm);
            using (var boxes = new MessageBoxes())
            {
                frm.Press();
                Assert.Contains("导入完毕！", boxes.Texts);
            }
            Word[] terms = GlobalEngines.termEngines.GetEngineByName(db.name).GetWordsByCondition("1=1");
            Assert.Contains(terms, t => t.Name == "plaintiff" && t.Meaning == "原告");
            Assert.Contains(terms, t => t.Name == "defendant" && t.Meaning == "被告");
        }

        [Fact]
        public void LibraryFileImportCopiesTheWordsOfTheChosenLanguagePair()
        {
            string source = ManagerApp.NewFile("source.did");
            File.Copy(ManagerApp.Dir + "/template/template.did", source);
            var se = new DictEngine.DictEngine(source, false);
            se.AddWord(new Word { Name = "judge", Meaning = "法官", SourceLanguage = 1, TargetLanguage = 2 });
            se.AddWord(new Word { Name = "juge", Meaning = "法官", SourceLanguage = 4, TargetLanguage = 2 });
            Database db = NewDict(Unique("base"));
            var frm = new WelraNor.DictManager.frmBatchImportWordForBase { FileName = source, DB = db, SourceEngine = se, SourceEngineSourceLan = 1, SourceEngineTargetLan = 2, SourceLan = 1, TargetLan = 2 };
            frm.Show();
            Application.DoEvents();
            frm.SelectId("cbxSourceEngineSourceLan", 1);
            frm.SelectId("cbxSourceEngineTargetLan", 2);
            frm.Call("btnPreview_Click", frm, EventArgs.Empty);
            frm.SelectId("cbxSourceLan", 1);
            frm.SelectId("cbxTargetLan", 2);
            using (new MessageBoxes()) frm.Press();
            Assert.Equal(new[] { "judge" }, GlobalEngines.dictEngines.GetEngineByName(db.name).GetWordsByCondition("1=1").Select(w => w.Name));
        }

        [Fact]
        public void TmxImportAndExportRoundTrip()
        {
            Database db = NewMem(Unique("tmx"));
            Sent[] sents = { new Sent { Source = "Hello.", Meaning = "你好。", SourceLanguage = 1, TargetLanguage = 2 }, new Sent { Source = "Bye & see you.", Meaning = "再见。", SourceLanguage = 1, TargetLanguage = 2 } };
            var export = new WelraNor.MemManager.frmBatchExportBegin { DB = db, SourceLan = 1, TargetLan = 2 };
            export.Show();
            string tmx = ManagerApp.NewFile("out.tmx");
            Assert.True((bool)export.Call("ExportSentsToTMX", sents, tmx, false));
            // 文件夹里用户自己的 DTD 在导入后还在
            string dtd = Path.Combine(Path.GetDirectoryName(tmx), "tmx14.dtd");
            File.WriteAllText(dtd, "<!-- own -->");

            var frm = new WelraNor.MemManager.frmBatchImportForTMX { FileName = tmx, DB = db, SourceLan = 1, TargetLan = 2 };
            ChooseTarget(frm);
            using (var boxes = new MessageBoxes())
            {
                frm.Press();
                Assert.Contains("导入完毕！", boxes.Texts);
            }
            Sent[] back = GlobalEngines.memEngines.GetEngineByName(db.name).GetSentsByCondition("1=1");
            Assert.Equal(new[] { "Hello.=你好。", "Bye & see you.=再见。" }, back.Select(s => System.Net.WebUtility.HtmlDecode(s.Source) + "=" + s.Meaning));
            Assert.Equal("<!-- own -->", File.ReadAllText(dtd));
        }

        [Fact]
        public void AlignedFilesPairTheirLinesIntoSentences()
        {
            Database db = NewMem(Unique("align"));
            string source = ManagerApp.NewFile("en.txt", "First line.\nSecond line.\n");
            string target = ManagerApp.NewFile("zh.txt", "第一行。\n第二行。\n");
            var frm = new WelraNor.MemManager.frmBatchImportForAlignFile { DB = db, SourceLan = 1, TargetLan = 2 };
            ChooseTarget(frm);
            frm.SetText("edtSourceFileName", source);
            frm.SetText("edtTargetFileName", target);
            frm.Call("btnPreView_Click", frm, EventArgs.Empty);
            using (new MessageBoxes()) frm.Press();
            Sent[] back = GlobalEngines.memEngines.GetEngineByName(db.name).GetSentsByCondition("1=1");
            Assert.Equal(new[] { "First line.=第一行。", "Second line.=第二行。" }, back.Select(s => s.Source + "=" + s.Meaning));
        }

        [Fact]
        public void Cyraren25FilesImportIntoDictionaryTermBaseAndMemory()
        {
            string saw = ManagerApp.NewFile("dict.saw", "contract^vt]合同|契约^x\nbroken line without fields\n");
            Database dict = NewDict(Unique("y25"));
            var fd = new WelraNor.DictManager.frmBatchImportWordForCyraren25 { FileName = saw, DB = dict, SourceLan = 1, TargetLan = 2 };
            ChooseTarget(fd);
            using (new MessageBoxes()) fd.Press();
            Database term = NewTerm(Unique("y25"));
            var ft = new WelraNor.TermManager.frmBatchImportForCyraren25 { FileName = saw, DB = term, SourceLan = 1, TargetLan = 2 };
            ChooseTarget(ft);
            using (new MessageBoxes()) ft.Press();
            string rf0 = ManagerApp.NewFile("mem.rf0", "1 The court adjourned.^法庭休庭。\n");
            Database mem = NewMem(Unique("y25"));
            var fm = new WelraNor.MemManager.frmBatchImportForCyraren25 { FileName = rf0, DB = mem, SourceLan = 1, TargetLan = 2 };
            ChooseTarget(fm);
            using (new MessageBoxes()) fm.Press();

            Assert.Equal(new[] { "合同", "契约" }, GlobalEngines.dictEngines.GetEngineByName(dict.name).SearchWord("contract", 1, 2).Select(w => w.Meaning));
            Assert.Equal(2, GlobalEngines.termEngines.GetEngineByName(term.name).GetWordsCountByCondition("1=1"));
            Assert.Empty(GlobalEngines.dictEngines.GetEngineByName(dict.name).GetWordsByCondition("1=1").Where(w => w.Name.StartsWith("broken")));
            Sent s = GlobalEngines.memEngines.GetEngineByName(mem.name).GetSentsByCondition("1=1").Single();
            Assert.Equal("The court adjourned.", s.Source);
            Assert.Equal("法庭休庭。", s.Meaning);
        }

        [Fact]
        public void Cyraren35ReaderGivesNothingForAFileThatIsNoAccessDatabase()
        {
            string notMdb = ManagerApp.NewFile("dict.yxd", "not an access file");
            Assert.Equal(0, CyrarenDictHelper.ReadRecordCount(notMdb));
            Assert.Null(CyrarenDictHelper.ReadToDataSet(notMdb, 10));
            Assert.Equal(0, CyrarenMemHelper.ReadRecordCount(notMdb));
        }

        [Fact]
        public void MainFormOpensTheDictionaryManagerForTheChosenLibrary()
        {
            Database db = NewDict(Unique("main"));
            var begin = new WelraNor.DictManager.frmDictManagerBegin();
            begin.SelectFinished += new WelraNor.DictManager.frmDictManagerBegin.SelectHandle(WelraNor.DictManager.frmDictManager.Open);
            begin.Show();
            Application.DoEvents();
            ListView lv = begin.Get<ListView>("lvDict");
            lv.Items.Cast<ListViewItem>().First(i => i.Text == db.name).Selected = true;
            begin.Press();
            var manager = Application.OpenForms.OfType<WelraNor.DictManager.frmDictManager>().Last();
            Assert.Equal(db.name, manager.DB.name);
            Assert.Equal("词库管理 - " + db.name, manager.Text);
            manager.Close();
        }

        [Fact]
        public void CollectedSentenceIsSavedInTheLocalCollectionAndListedThere()
        {
            var add = new WelraNor.Check.frmAddSentEx { Source = "Objection overruled.", Meaning = "反对无效。" };
            using (var boxes = new MessageBoxes())
            {
                add.Press();
                Assert.Contains("收录成功！", boxes.Texts);
            }
            var view = new WelraNor.MemManager.frmColSentManager();
            view.Show();
            Application.DoEvents();
            Sent s = view.PageItems.Cast<Sent>().Last();
            view.Close();
            Assert.Equal("Objection overruled.", s.Source);
            Assert.Equal("反对无效。", s.Meaning2);
            Assert.Equal(1, s.SourceLanguage);
        }
    }
}
