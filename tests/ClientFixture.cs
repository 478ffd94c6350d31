using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WelraNor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the standalone client once, as AppMain does, in a copy of its program folder:
    /// the start dialog is answered with OK (English to Chinese). Client tests share this state.
    /// </summary>
    public class ClientFixture
    {
        public string AppPath;

        public ClientFixture()
        {
            AppPath = Path.Combine(Path.GetTempPath(), "wnapp" + Guid.NewGuid().ToString("N"));
            string src = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string dir in new[] { "data", "template", "sdata" })
            {
                CopyDir(Path.Combine(src, dir), Path.Combine(AppPath, dir));
            }
            Directory.CreateDirectory(Path.Combine(AppPath, "data/click"));
            File.Copy(Path.Combine(src, "AppMain.cfg"), Path.Combine(AppPath, "AppMain.cfg"));
            Timer okTimer = AnswerDialog<frmBeginB>("btnOk_Click");
            Started = AppMain.Start(AppPath);
            okTimer.Dispose();
        }

        public bool Started;

        static void CopyDir(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
        }

        /// <summary>
        /// Clicks the named handler of the first open form of type T as soon as it is shown modally.
        /// </summary>
        public static Timer AnswerDialog<T>(string handler) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible)
                    {
                        timer.Stop();
                        Ui.Call(f, handler);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }

    [CollectionDefinition("client")]
    public class ClientCollection : ICollectionFixture<ClientFixture> { }

    /// <summary>Reaches a form's private controls and handlers, as a user's click would.</summary>
    public static class Ui
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return (T)f.GetValue(obj);
            }
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, All);
                if (m != null)
                {
                    if (args.Length == 0 && m.GetParameters().Length == 2) args = new object[] { null, EventArgs.Empty };
                    return m.Invoke(obj, args);
                }
            }
            throw new MissingMethodException(obj.GetType().Name, name);
        }
    }
}
