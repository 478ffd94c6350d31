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
    /// <summary>
    /// 程序目录的副本：与 AppMain.Main 相同地初始化 Global 和本地库（单机版，英语→中文）
    /// </summary>
    static class ManagerApp
    {
        public static readonly string Dir = Init();

        static string Init()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string dir = Path.Combine(Path.GetTempPath(), "mgr" + Guid.NewGuid().ToString("N"));
            foreach (string f in Directory.GetFiles(bin, "*", SearchOption.AllDirectories).Where(f => f.Contains("/data/") || f.Contains("/sdata/") || f.Contains("/template/") || f.EndsWith("AppMain.cfg")))
            {
                string to = dir + f.Substring(bin.TrimEnd('/').Length);
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            Global.CurrentAppPath = dir;
            Global.InitLanguage();
            // 启动对话框选的语言方向
            Global.SourceLan = 1;
            Global.TargetLan = 2;
            Global.InitApp();
            Global.InitAppLocal();
            GlobalEngines.InitDataEngines();
            return dir;
        }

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
                    Texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    Button ok = f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.OK || b.DialogResult == DialogResult.Yes);
                    if (ok != null) ok.PerformClick(); else f.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    static class FormDriver
    {
        static FieldInfo Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return f;
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        public static T Get<T>(this Form form, string name)
        {
            return (T)Field(form, name).GetValue(form);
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
            for (Type t = form.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(form, args);
            }
            throw new MissingMethodException(form.GetType().Name, method);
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
    public class ManagerTests
    {
        static ManagerTests()
        {
            Assert.NotNull(ManagerApp.Dir);
        }

        static Database NewDict(string name)
        {
            var frm = new WelraNor.DictManager.frmAddDatabase();
            frm.SetText("edtName", name);
            frm.Press();
            frm.Close();
            return new Database { name = name + ".did", SourceLanguage = 1, TargetLanguage = 2 };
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
        }
    }
}
