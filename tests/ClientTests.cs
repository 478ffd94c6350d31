using System;
using System.IO;
using System.Windows.Forms;
using WelraNor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The standalone client's screens reached from the main window, driven through their
    /// own handlers after the real start chain.
    /// </summary>
    [Collection("client")]
    public class ClientTests
    {
        readonly ClientFixture app;

        public ClientTests(ClientFixture app)
        {
            this.app = app;
            Assert.True(app.Started);
            if (Global.SourceLan != 1) SetLanguagePair(1, 2);
        }

        static void SetLanguagePair(int source, int target)
        {
            frmLanguageSetup ff = new frmLanguageSetup();
            ff.Show();
            ff.SelectLanguageItemByLanId(Ui.Get<ComboBox>(ff, "cbxSourceLan"), source);
            ff.SelectLanguageItemByLanId(Ui.Get<ComboBox>(ff, "cbxTargetLan"), target);
            Ui.Call(ff, "btnOk_Click");
        }

        [Fact]
        public void StartLoadsSettingsAndLibrariesForTheChosenPair()
        {
            Assert.Equal(1, Global.SourceLanguage.id);
            Assert.Equal(2, Global.TargetLanguage.id);
            Assert.False(Global.TargetLanInfo.IsSpacedLanguage);
            Assert.NotEmpty(Global.Domains);
            Assert.Equal("Default.did", Global.MainDictEngineName);
            Assert.Contains("Default.mem", GlobalEngines.memEngines.GetEngineNames(1, 2));
            Assert.Equal(Global.CurrentAppPath + "/data", Global.DataPath);
            Assert.NotNull(GlobalEngines.colEngine);
        }

        [Fact]
        public void MainWindowTakesItsHandleAndOpensTheQueryScreens()
        {
            frmMain main = new frmMain();
            IntPtr h = main.Handle;
            Assert.Equal(h.ToInt32(), GlobalFace.mainFormHandle);
            com.OsApi.PostMessage(Global.MainFormHandle, UserMessage.MEMQUERY, 0, 0);
            Application.DoEvents();
            Assert.True(GlobalFace.MemQueryForm.Visible);
            GlobalFace.MemQueryForm.Hide();
        }

        [Fact]
        public void DictionaryQueryShowsSystemWordsAndExampleSentences()
        {
            GlobalFace.WordQueryForm.DoSearch("weather", true);
            string text = Ui.Get<RichTextBox>(GlobalFace.WordQueryForm, "richWordDetails").Text;
            Assert.Contains("天气", text);
            Assert.Contains("The weather is nice today.", text);
        }

        [Fact]
        public void ExampleSentenceSearchFindsSentencesContainingTheWord()
        {
            GlobalFace.SegQueryForm.DoSearch("file", true);
            string text = Ui.Get<RichTextBox>(GlobalFace.SegQueryForm, "richResult").Text;
            Assert.Contains("Save the file before you close it.", text);
            Assert.DoesNotContain("Drink more water.", text);
        }

        [Fact]
        public void MemoryMatchQueryRanksCloseSentences()
        {
            GlobalFace.MemQueryForm.DoSearch("Please translate this sentences.");
            string text = Ui.Get<RichTextBox>(GlobalFace.MemQueryForm, "richResult").Text;
            Assert.Contains("请翻译这个句子。", text);
        }

        [Fact]
        public void AddedWordAndTermLandInTheMainLibrariesAndAreFound()
        {
            frmAddWord addWord = GlobalFace.AddWordForm;
            addWord.Show();
            addWord.SetWordName("keyboard");
            addWord.SetWordMeaning("键盘");
            Ui.Call(addWord, "btnOk_Click");
            frmAddTerm addTerm = GlobalFace.AddTermForm;
            addTerm.Show();
            addTerm.SetWordName("source text");
            addTerm.SetWordMeaning("原文");
            Ui.Call(addTerm, "btnOk_Click");

            model.Word[] words = GlobalEngines.dictEngines.GetEngineByName(Global.MainDictEngineName).GetWordsByCondition("name='keyboard'");
            Assert.Single(words);
            Assert.Equal(2, GlobalEngines.termEngines.SearchWord("source text", 1, 2)[0].Types);
            GlobalFace.WordQueryForm.DoSearch("keyboard", true);
            Assert.Contains("键盘", Ui.Get<RichTextBox>(GlobalFace.WordQueryForm, "richWordDetails").Text);
        }

        [Fact]
        public void QuickAddsLandInTheMainLibraries()
        {
            frmQuickAddWord word = GlobalFace.QuickAddWordForm;
            word.Show();
            word.SetWordName("mouse");
            word.SetWordMeaning("鼠标");
            Ui.Call(word, "btnOk_Click");
            frmQuickAddTerm term = GlobalFace.QuickAddTermForm;
            term.Show();
            term.SetWordName("target text");
            term.SetWordMeaning("译文");
            Ui.Call(term, "btnOk_Click");
            frmQuickAddSent sent = GlobalFace.QuickAddSentForm;
            sent.Show();
            sent.SetWordName("The mouse is broken.");
            sent.SetWordMeaning("鼠标坏了。");
            Ui.Call(sent, "btnOk_Click");

            Assert.Equal("鼠标", GlobalEngines.dictEngines.SearchWord("mouse", 1, 2)[0].Meaning);
            Assert.Equal("译文", GlobalEngines.termEngines.SearchWord("target text", 1, 2)[0].Meaning);
            model.Sent[] sents = GlobalEngines.memEngines.GetMatchSents("The mouse is broken.", 1, 2, 100, 5);
            Assert.Equal("鼠标坏了。", sents[0].Meaning);

            // 没选专业时，句子记在默认专业下，词语先要用户选专业
            Ui.Get<ComboBox>(sent, "cbxDomain").SelectedIndex = -1;
            sent.SetWordName("The keyboard is new.");
            sent.SetWordMeaning("键盘是新的。");
            Ui.Call(sent, "btnOk_Click");
            Assert.Equal("键盘是新的。", GlobalEngines.memEngines.GetMatchSents("The keyboard is new.", 1, 2, 100, 5)[0].Meaning);
            word.Show();
            Ui.Get<ComboBox>(word, "cbxDomain").SelectedIndex = -1;
            word.SetWordName("trackball");
            word.SetWordMeaning("轨迹球");
            using (var boxes = new MessageBoxes())
            {
                Ui.Call(word, "btnOk_Click");
                Assert.Equal(new[] { "请选择专业！" }, boxes.Texts);
            }
        }

        [Fact]
        public void ImeOffersTheMeaningsOfTheTypedWord()
        {
            frmIME1 ime = GlobalFace.IME1Form;
            ime.Act_init();
            ime.AddChar("computer");
            Assert.Contains(new[] { ime.GetMeaning(0), ime.GetMeaning(1) }, m => m.Contains("计算机"));
            ime.Exit();
        }

        [Fact]
        public void SpecialCharacterClickHandsTheCharacterOn()
        {
            frmSpecialChar ff = GlobalFace.SpecialCharForm;
            string got = null;
            ff.Selected += (s, e) => got = e.Text;
            Label lbl = new Label();
            lbl.Text = "©";
            Ui.Call(ff, "lbl0_Click", lbl, EventArgs.Empty);
            Assert.Equal("©", got);
        }

        [Fact]
        public void LanguageSetupChangesThePairAndReloadsTheLibraries()
        {
            SetLanguagePair(2, 1);
            Assert.Equal(2, Global.SourceLan);
            Assert.Equal(1, Global.TargetLanguage.id);
            Assert.Equal("Default.did", Global.MainDictEngineName);
            Assert.True(Global.appEngine.GetSettingValue("2-1_MainDict").Length > 0);
            SetLanguagePair(1, 2);
            Assert.Equal(1, Global.SourceLan);
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            frmAbout ff = new frmAbout();
            ff.Show();
            Assert.Equal(Global.ClientAppVerCode, Ui.Get<Label>(ff, "lblAppVer").Text);
            ff.Close();
        }

        [Fact]
        public void DocumentCheckerOptionsAreStoredInCheckerParam()
        {
            frmDocCheckerSetup ff = new frmDocCheckerSetup();
            ff.Show();
            Ui.Get<CheckBox>(ff, "chbxQACheckNumber").Checked = false;
            Ui.Get<CheckBox>(ff, "chbxQACheckTerm").Checked = true;
            Ui.Call(ff, "btnOk_Click");
            Assert.False(Global.CheckerParam.IsCheckNumber);
            Assert.True(Global.CheckerParam.IsCheckTerms);
        }

        [Fact]
        public void SystemSettingsAreWrittenToTheConfigAndTakeEffect()
        {
            frmSetup ff = GlobalFace.SetupForm;
            ff.Show();
            Ui.Get<NumericUpDown>(ff, "numMinSimilarity").Value = 70;
            Ui.Call(ff, "btnOk_Click");
            Assert.Equal(70, Global.MinSimilarity);
            Assert.Equal(70, Global.cfgEngine.GetIntValue(Path.Combine(app.AppPath, "AppMain.cfg"), "MinSimilarity", 0));
        }
    }
}
