using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;
using com;
using model;
using WelraNor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 代替用户回答模态对话框：消息框按确定并记下内容，文件对话框依次填入 Files 中的文件名
    /// </summary>
    class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<string> Files = new Queue<string>();
        readonly Timer timer = new Timer();

        public Dialogs()
        {
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        ((Button)f.AcceptButton).PerformClick();
                    }
                    else if (f.GetType().Name == "DialogForm")
                    {
                        f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = Files.Dequeue();
                        ((Button)f.AcceptButton).PerformClick();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// 处理消息直到出现含 text 的消息框
        /// </summary>
        public void WaitMessage(string text)
        {
            TransTests.Pump(() => Messages.Any(m => m.Contains(text)));
            Assert.Contains(Messages, m => m.Contains(text));
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// 在文档程序的替身中翻译 Word、Excel、PowerPoint 文档：主窗体、固定式和浮动式翻译窗口，
    /// 文档预分析、预翻译、术语提取，以及翻译窗口中的质量检查、特殊字符、定义术语和输入法
    /// </summary>
    [Collection("client")]
    public class TransTests
    {
        static frmMain Main;

        /// <summary>
        /// 在共用的客户端（英→中）上打开主窗体，不显示翻译窗口（同启动时选“纯插件环境”），
        /// 各测试再由主窗体的 CHANGETRANSFORMSTYLE 打开翻译窗口；记忆库有 Save the file.，术语库有 database
        /// </summary>
        public TransTests(ClientFixture app)
        {
            Assert.True(app.Started);
            if (Main != null) return;
            GlobalEngines.memEngines.AddSent(new Sent { Source = "Save the file.", Meaning = "保存文件。", SourceLanguage = 1, TargetLanguage = 2 });
            GlobalEngines.termEngines.AddWord(new Word { Name = "database", Meaning = "数据库", SourceLanguage = 1, TargetLanguage = 2 });
            Global.transFormStyle = -1;
            Main = new frmMain();
            Main.Show();
        }

        internal static void Pump(Func<bool> until, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until() && DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        static T Get<T>(object o, string name)
        {
            return Ui.Get<T>(o, name);
        }

        /// <summary>
        /// 同鼠标单击：工具栏上的按钮既引发自己的 Click，也引发工具栏的 ItemClicked
        /// </summary>
        static void Click(object o, string name)
        {
            object item = Get<object>(o, name);
            if (item is Button) { ((Button)item).PerformClick(); return; }
            ToolStripItem ti = (ToolStripItem)item;
            ti.PerformClick();
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ti.Owner, new object[] { new ToolStripItemClickedEventArgs(ti) });
            Application.DoEvents();
        }

        static void Raise(Control c, string method, EventArgs e)
        {
            c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        static string Text(object o, string name)
        {
            return Get<Control>(o, name).Text;
        }

        static void Post(int msg, int wParam)
        {
            OsApi.PostMessage(Main.Handle.ToInt32(), msg, wParam, 0);
        }

        static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), "tt" + Guid.NewGuid().ToString("N") + ext);
        }

        static string MakeDocx(params string[] paragraphs)
        {
            string file = TempFile(".docx");
            using (var doc = WordprocessingDocument.Create(file, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(paragraphs.Select(p => new W.Paragraph(new W.Run(new W.Text(p))))));
            }
            return file;
        }

        static string[] DocxParagraphs(string file)
        {
            using (var doc = WordprocessingDocument.Open(file, false))
                return doc.MainDocumentPart.Document.Body.Elements<W.Paragraph>().Select(p => p.InnerText).ToArray();
        }

        /// <summary>
        /// 由主窗体打开 style 式翻译窗口、连接 docType 文档程序并在其中打开 file，开始翻译，等第一句显示
        /// </summary>
        static frmFixedTrans Start(Dialogs dialogs, int docType, int style, string file)
        {
            Global.transDocType = docType;
            dialogs.Files.Enqueue(file);
            Post(UserMessage.CHANGETRANSFORMSTYLE, style);
            Pump(() => dialogs.Files.Count == 0 && TransForm() != null && TransForm().Visible);
            Post(UserMessage.STARTTRANSLATION, 0);
            frmFixedTrans f = TransForm();
            Pump(() => Text(f, "edtSource").Length > 0);
            return f;
        }

        static frmFixedTrans TransForm()
        {
            return GlobalFace.frmFixedMain != null ? GlobalFace.frmFixedMain : GlobalFace.frmFloatMain;
        }

        /// <summary>
        /// 填入译文，下一句，等 expected 显示
        /// </summary>
        static void Next(frmFixedTrans f, string meaning, string expected)
        {
            Get<RichTextBox>(f, "edtMeaningContent").Text = meaning;
            Click(f, "tsbtnNextSent");
            Pump(() => Text(f, "edtSource") == expected);
            Assert.Equal(expected, Text(f, "edtSource"));
        }

        [Fact]
        public void FixedWindowTranslatesWordDocumentSentenceBySentence()
        {
            string docx = MakeDocx("Open the file. Save the file.", "The database is on the server.");
            using (Dialogs dialogs = new Dialogs())
            {
                frmFixedTrans f = Start(dialogs, 1, 1, docx);
                Assert.IsNotType<frmFloatTrans>(f);
                Assert.Equal("Open the file.", Text(f, "edtSource"));
                Next(f, "打开文件。", "Save the file.");
                // 记忆库中完全匹配的译文直接作为译文
                Assert.Equal(100, ((Sent)Global.matchSentList[0]).Similarity);
                Assert.Equal("保存文件。", Text(f, "edtMeaningContent"));
                Next(f, "保存文件。", "The database is on the server.");
                Assert.Equal("术语(1)", Get<ToolStripButton>(f, "tsbtnTerm").Text);
                Click(f, "tsbtnNextSent");
                dialogs.WaitMessage("文档翻译完毕");
            }
            Assert.Equal(new[] { "打开文件。 保存文件。", "The database is on the server." }, DocxParagraphs(docx));
            Assert.Equal("打开文件。", GlobalEngines.memEngines.GetMatchSents("Open the file.", 1, 2, 100, 1)[0].Meaning);
        }

        [Fact]
        public void FloatingWindowTranslatesExcelCells()
        {
            string xlsx = TempFile(".xlsx");
            ExcelHelper eh = new ExcelHelper(false);
            eh.SetCellValue(1, 1, "Open the file.");
            eh.SetCellValue(2, 1, "The database is on the server.");
            eh.SaveToFile(xlsx);
            eh.Dispose();
            // 第二句存为行内字符串（t="inlineStr"），如 Excel 以外的程序所存
            using (var doc = SpreadsheetDocument.Open(xlsx, true))
            {
                S.Cell cell = doc.WorkbookPart.WorksheetParts.First().Worksheet.Descendants<S.Cell>().Last();
                cell.RemoveAllChildren();
                cell.DataType = S.CellValues.InlineString;
                cell.AppendChild(new S.InlineString(new S.Text("The database is on the server.")));
            }
            using (Dialogs dialogs = new Dialogs())
            {
                frmFixedTrans f = Start(dialogs, 2, 0, xlsx);
                Assert.IsType<frmFloatTrans>(f);
                Assert.True(f.TopMost);
                Next(f, "打开文件。", "The database is on the server.");
                Get<RichTextBox>(f, "edtMeaningContent").Text = "数据库在服务器上。";
                Click(f, "tsbtnNextSent");
                dialogs.WaitMessage("文档翻译完毕");
            }
            var table = ExcelHelper.ReadExceToDataSet(xlsx, "Sheet1", 10).Tables[0];
            Assert.Equal("打开文件。", table.Columns[0].ColumnName);
            Assert.Equal("数据库在服务器上。", table.Rows[0][0].ToString());
        }

        [Fact]
        public void PowerPointAutoTranslationStopsAtTheFirstSentenceWithoutFullMatchAndStopSaves()
        {
            string pptx = OfficeTests.MakePptx("Save the file. Thank you.", "Save the file.");
            using (Dialogs dialogs = new Dialogs())
            {
                frmFixedTrans f = Start(dialogs, 3, 1, pptx);
                Click(f, "tsbtn100Trans");
                Pump(() => Text(f, "edtSource") == "Thank you.");
                Assert.Equal("Thank you.", Text(f, "edtSource"));
                Post(UserMessage.STOPTRANSLATION, 0);
                Pump(() => OfficeTests.PptxParagraphs(pptx)[0] != "Save the file. Thank you.");
            }
            Assert.Equal(new[] { "保存文件。 Thank you.", "Save the file." }, OfficeTests.PptxParagraphs(pptx));
        }

        [Fact]
        public void PreAnalysisCountsSentencesAndCharactersByMatchBand()
        {
            string docx = MakeDocx("Save the file. Save the files.", "Zebras yawn quietly.");
            using (Dialogs dialogs = new Dialogs())
            {
                frmPreAnalizeForWord form = new frmPreAnalizeForWord();
                form.Show();
                Get<TextBox>(form, "edtSource").Text = docx;
                Click(form, "btnOk");
                dialogs.WaitMessage("分析完毕");
                Assert.Single(dialogs.Messages);
                Assert.Equal(new[] { "1", "0", "0", "0", "1", "0", "1" }, new[] { "lbl100", "lbl90", "lbl80", "lbl70", "lbl60", "lbl50", "lbl49" }.Select(n => Text(form, n)));
                Assert.Equal("14", Text(form, "lblw100"));
                Assert.Equal("33.33%", Text(form, "lblp100"));
                form.Close();
            }
        }

        [Fact]
        public void PreTranslationWritesMatchesIntoTheUnderscoreTCopy()
        {
            string pptx = OfficeTests.MakePptx("Save the file.", "Thank you.");
            using (Dialogs dialogs = new Dialogs())
            {
                frmPreTransForPowerPoint form = new frmPreTransForPowerPoint();
                form.Show();
                dialogs.Files.Enqueue(pptx);
                Click(form, "btnOpen");
                string target = pptx.Replace(".pptx", "_T.pptx");
                Assert.Equal(target, Text(form, "edtTarget"));
                Click(form, "btnOk");
                dialogs.WaitMessage("文件翻译结束");
                form.Close();
                Assert.Equal(new[] { "保存文件。", "Thank you." }, OfficeTests.PptxParagraphs(target));
                Assert.Equal(new[] { "Save the file.", "Thank you." }, OfficeTests.PptxParagraphs(pptx));
            }
        }

        [Fact]
        public void TermExtractionListsTermsOnceAndExportsThemToExcelAndText()
        {
            string docx = MakeDocx("The database is on the server.", "Back up the database.");
            string xlsx = TempFile(".xlsx");
            string txt = TempFile(".txt");
            string txt2 = TempFile(".txt");
            using (Dialogs dialogs = new Dialogs())
            {
                frmGetTermForWord form = new frmGetTermForWord();
                form.Show();
                dialogs.Files.Enqueue(docx);
                Click(form, "btnOpen");
                Click(form, "btnOk");
                dialogs.WaitMessage("提取完毕");
                ListView lv = Get<ListView>(form, "lvTerms");
                Assert.Equal(new[] { "database|数据库" }, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "|" + i.SubItems[2].Text));
                dialogs.Files.Enqueue(xlsx);
                Click(form, "btnExport");
                dialogs.WaitMessage("术语导出完毕");
                dialogs.Files.Enqueue(txt);
                Click(form, "btnCreateTextFile");
                dialogs.WaitMessage("文件生成完毕");
                // 再生成一次，注释不套在已加的注释里
                dialogs.Files.Enqueue(txt2);
                Click(form, "btnCreateTextFile");
                dialogs.WaitMessage("文件生成完毕");
                // 写不出的导出报失败
                dialogs.Files.Enqueue("/nonexistent_dir/terms.xlsx");
                Click(form, "btnExport");
                dialogs.WaitMessage("术语导出失败");
                form.Close();
            }
            Assert.Equal(File.ReadAllLines(txt), File.ReadAllLines(txt2));
            var table = ExcelHelper.ReadExceToDataSet(xlsx, "Sheet1", 10).Tables[0];
            Assert.Equal("database", table.Rows[0]["术语"].ToString());
            Assert.Equal("数据库", table.Rows[0]["解释"].ToString());
            Assert.Equal(new[] { "The database {*database=数据库*} is on the server.", "Back up the database {*database=数据库*}." }, File.ReadAllLines(txt).Where(l => l.Length > 0));
        }

        [Fact]
        public void QACheckOfTheSegmentReportsAMissingNumber()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                frmFixedTrans f = Start(dialogs, 1, 1, MakeDocx("Copy 3 files."));
                Get<RichTextBox>(f, "edtMeaningContent").Text = "复制文件。";
                Click(f, "tsbtnQACheck");
                Assert.Contains(QAHelper.NumberError, Text(f, "edtQAResult"));
                Get<RichTextBox>(f, "edtMeaningContent").Text = "复制3个文件。";
                Click(f, "tsbtnQACheck");
                Assert.DoesNotContain(QAHelper.NumberError, Text(f, "edtQAResult"));
                Post(UserMessage.STOPTRANSLATION, 0);
            }
        }

        [Fact]
        public void SpecialCharacterAndNewTermGoFromTheTranslationWindow()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                frmFixedTrans f = Start(dialogs, 1, 1, MakeDocx("The database is on the server."));
                RichTextBox target = Get<RichTextBox>(f, "edtMeaningContent");
                target.Text = "服务器";
                target.Select(target.TextLength, 0);
                Click(f, "tsbtnSpecialChar");
                Label comma = AllControls(GlobalFace.SpecialCharForm).OfType<Label>().First(l => l.Text == "。");
                Raise(comma, "OnClick", EventArgs.Empty);
                Assert.Equal("服务器。", target.Text);
                // 选中原文中的 server 和译文中的“服务器”，定义术语
                com.WordBox box = GlobalFace.wordBox;
                Raise(box.GetWordNameLabelsByIndex(5, 5)[0], "OnClick", EventArgs.Empty);
                target.Select(0, 3);
                Click(f, "tsbtnAddTerm");
                Pump(() => GlobalFace.AddTermForm.Visible);
                Assert.Equal("server", Text(GlobalFace.AddTermForm, "edtName"));
                Assert.Equal("服务器", Text(GlobalFace.AddTermForm, "edtMeaning"));
                Click(GlobalFace.AddTermForm, "btnOk");
                Post(UserMessage.STOPTRANSLATION, 0);
            }
            Assert.Contains(GlobalEngines.termEngines.SearchWord("server", 1, 2), w => w.Meaning == "服务器");
        }

        static IEnumerable<Control> AllControls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));
        }

        [Fact]
        public void ImeInTheTargetBoxOffersTheMeaningsOfTheSentenceWords()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                frmFixedTrans f = Start(dialogs, 1, 1, MakeDocx("Save the file."));
                RichTextBox target = Get<RichTextBox>(f, "edtMeaningContent");
                target.Text = "";
                Click(f, "tsbtnIme");
                Assert.True(Global.IsCanIME);
                foreach (char c in "fi1") Raise(target, "OnKeyPress", new KeyPressEventArgs(c));
                Pump(() => target.Text.Length > 0);
                Click(f, "tsbtnIme");
                Assert.False(Global.IsCanIME);
                Assert.Equal("文件", target.Text);
                Post(UserMessage.STOPTRANSLATION, 0);
            }
        }

        [Fact]
        public void DictionaryLookupOfATextReturnsTheEntriesItContains()
        {
            string file = TempFile(".tmd");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "template/template.tmd"), file);
            var engine = new TermEngine.TermEngine(file, true);
            foreach (string name in new[] { "data", "database", "file server", "server" })
                engine.AddWord(new Word { Name = name, Meaning = name + "义", SourceLanguage = 1, TargetLanguage = 2 });
            Func<string, string> names = s => string.Join(",", engine.SearchWord(s, 1, 2).Select(w => w.Name).OrderBy(n => n));
            // 一个词只查同名的词条
            Assert.Equal("database", names("Database"));
            Assert.Equal("", names("databases"));
            // 一段文字：其中作为整词出现的词条，不含词中的一部分
            Assert.Equal("database,file server,server", names("The database is on the file server."));
        }

        [Fact]
        public void MonosOwnMouseEnterMessageIsNotTakenForASegment()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                frmPreAnalizeForWord form = new frmPreAnalizeForWord();
                form.Show();
                OsApi.PostMessage(Main.Handle.ToInt32(), 0, 0, 0);
                // Mono 在鼠标进入窗口时直接放入队列的 WM_MOUSE_ENTER (0x401)
                Type xplatui = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
                Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
                xplatui.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                    .Invoke(null, new object[] { form.Handle, Enum.ToObject(msg, 0x401), IntPtr.Zero, IntPtr.Zero });
                Pump(() => dialogs.Messages.Count > 0 || Text(form, "lbl49") != "0", 1);
                Assert.Empty(dialogs.Messages);
                Assert.Equal("0", Text(form, "lbl49"));
                form.Close();
            }
        }
    }
}
