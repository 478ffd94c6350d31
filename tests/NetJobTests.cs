using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelraNor;
using Xunit;

namespace Tests
{
	/// <summary>
	/// 代替用户回答测试中弹出的窗口：消息框（记下文字，按 Answer 回答）、文件对话框（填入 Files 中的下一个文件名），
	/// 以及用 When 指定的窗体（显示后执行给定的操作）
	/// </summary>
	public class User : IDisposable
	{
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		public readonly List<string> Messages = new List<string>();
		public DialogResult Answer = DialogResult.Yes;
		public readonly Queue<string> Files = new Queue<string>();
		readonly List<KeyValuePair<Type, Action<Form>>> actions = new List<KeyValuePair<Type, Action<Form>>>();
		readonly HashSet<Form> handled = new HashSet<Form>();
		/// <summary>操作已执行完、却仍开着的窗体（如保存失败后留下的对话框）过 5 秒关掉，记为错误</summary>
		readonly Dictionary<Form, int> done = new Dictionary<Form, int>();
		readonly List<Exception> errors = new List<Exception>();
		readonly Timer timer = new Timer();

		public User()
		{
			timer.Interval = 100;
			timer.Tick += delegate { Tick(); };
			timer.Start();
		}

		public User When<T>(Action<T> action) where T : Form
		{
			actions.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => action((T)f)));
			return this;
		}

		void Tick()
		{
			foreach (Form f in done.Keys.ToArray())
			{
				if (!f.Visible || f.IsDisposed) done.Remove(f);
				else if (++done[f] > 50) { done.Remove(f); errors.Add(new TimeoutException(f.Text + " 没有关闭")); f.Close(); }
			}
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
			{
				if (!f.Visible || handled.Contains(f)) continue;
				if (f.GetType().Name == "MessageBoxForm")
				{
					Messages.Add((string)f.GetType().GetField("msgbox_text", Private).GetValue(f));
					f.DialogResult = Answer;
				}
				else if (f.GetType().Name == "DialogForm" && Files.Count > 0)
				{
					object dialog = f.GetType().GetField("owner", Private).GetValue(f);
					((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(dialog)).Text = Files.Dequeue();
					Button open = (Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(dialog);
					handled.Add(f);
					f.BeginInvoke((MethodInvoker)delegate { open.PerformClick(); });
				}
				else
				{
					foreach (KeyValuePair<Type, Action<Form>> a in actions)
					{
						if (!a.Key.IsInstanceOfType(f)) continue;
						handled.Add(f);
						Form form = f;
						f.BeginInvoke((MethodInvoker)delegate
						{
							try { a.Value(form); done[form] = 0; }
							catch (Exception e) { errors.Add(e); form.Close(); }
						});
						break;
					}
				}
			}
		}

		public void Dispose()
		{
			timer.Dispose();
			if (errors.Count > 0) throw new AggregateException(errors);
		}
	}

	/// <summary>
	/// 网络版的客户端：替身服务器、网络版的 Global 状态（测试结束时恢复）、按 AppMain 的方式登录
	/// </summary>
	public class NetClientFixture : IDisposable
	{
		public readonly TransServerFixture Server;
		public readonly string AppPath = Path.Combine(Path.GetTempPath(), "wnnet" + Guid.NewGuid().ToString("N"));
		readonly string cfg = AppDomain.CurrentDomain.BaseDirectory + Global.AppMainConfigFile;
		readonly byte[] savedCfg = null;
		readonly Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();

		public NetClientFixture()
		{
			foreach (Type t in new[] { typeof(Global), typeof(GlobalNetEngines) })
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
				{
					if (!f.IsInitOnly && !f.IsLiteral) saved[f] = f.GetValue(null);
				}
			}
			// 登录窗体读写 BaseDirectory + "AppMain.cfg"（测试中 BaseDirectory 末尾没有分隔符）
			if (File.Exists(cfg)) savedCfg = File.ReadAllBytes(cfg);
			else File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Global.AppMainConfigFile), cfg);
			Directory.CreateDirectory(Path.Combine(AppPath, "msg"));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "msg/msglog.dat"), Path.Combine(AppPath, "msg/msglog.dat"));
			File.Copy(cfg, Path.Combine(AppPath, Global.AppMainConfigFile));
			Global.CurrentAppPath = AppPath;
			Global.isAppNetVer = true;
			Server = new TransServerFixture();
		}

		/// <summary>
		/// 由登录窗体的自动登录（AppMain.cfg 中记住的用户与密码）登录；网络引擎如网络版启动时那样新建
		/// </summary>
		public bool Login(string user, string password)
		{
			Global.cfgEngine.SetStrValue(cfg, "ServerAddress", "127.0.0.1");
			Global.cfgEngine.SetStrValue(cfg, "ServerPort", Server.Port.ToString());
			Global.cfgEngine.SetStrValue(cfg, "ServerSubAddress", "TServer");
			Global.cfgEngine.SetStrValue(cfg, "UserName", user);
			Global.cfgEngine.SetStrValue(cfg, "Password", Encrypt.EncryptString(password, 123));
			Global.cfgEngine.SetBoolValue(cfg, "RememberPassword", true);
			Global.cfgEngine.SetBoolValue(cfg, "AutoLogin", true);
			GlobalNetEngines.netUserEngine = new NetUserEngine.NetUserEngine();
			GlobalNetEngines.netDocEngine = new NetDocumentEngine.NetDocumentEngine();
			GlobalNetEngines.netDBEngine = new NetDBEngine.NetDBEngine();
			GlobalNetEngines.netDataFileEngine = new NetEngine.NetDataFileEngine();
			GlobalNetEngines.netDictEngine = new NetDictEngine.NetDictEngine();
			GlobalNetEngines.netSentEngine = new NetSentEngine.NetSentEngine();
			Global.msgLogEngine = null;
			bool ok = AppMain.LoginNet();
			Global.netProEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
			Global.netProEngine.UserId = Global.UserId;
			Global.netProEngine.CheckString = Global.CheckString;
			return ok;
		}

		/// <summary>
		/// 以 admin 身份放一个稿件到服务器（项目经理的工作）
		/// </summary>
		public void PutDocument(string position, string name, string text, string userName)
		{
			NetEngine.NetEngine login = Server.Engine<NetEngine.NetEngine>();
			string check = "";
			int id = login.CheckUser("admin", "admin", ref check);
			NetDocumentEngine.NetDocumentEngine docs = Server.Engine<NetDocumentEngine.NetDocumentEngine>();
			docs.UserId = id;
			docs.CheckString = check;
			byte[] data = System.Text.Encoding.UTF8.GetBytes(text);
			model.TransFile tf = new model.TransFile();
			tf.name = name;
			tf.exString = position;
			string trans = docs.InitTransFile(tf);
			docs.TransFile(trans, 0, data.Length, data);
			docs.FinalTransFile(trans);
			model.Document doc = new model.Document();
			doc.docName = name;
			doc.docSize = data.Length;
			doc.docPosition = position;
			doc.docAddUser = "admin";
			doc.userName = userName;
			doc.projectId = 1;
			docs.AddDocument(doc);
		}

		public void Dispose()
		{
			foreach (KeyValuePair<FieldInfo, object> kv in saved) kv.Key.SetValue(null, kv.Value);
			if (savedCfg != null) File.WriteAllBytes(cfg, savedCfg); else File.Delete(cfg);
			Server.Dispose();
			try { Directory.Delete(AppPath, true); } catch { }
		}
	}

	/// <summary>
	/// 网络版的各项工作，经客户端自己的窗体（调用它们的按钮、菜单处理程序）到替身服务器
	/// </summary>
	public class NetJobTests : IClassFixture<NetClientFixture>
	{
		readonly NetClientFixture app;

		public NetJobTests(NetClientFixture app)
		{
			this.app = app;
			if (Global.UserName != "user1") Assert.True(app.Login("user1", "user1"));
		}

		string TempFile(string name, string text)
		{
			string file = Path.Combine(app.AppPath, name);
			File.WriteAllText(file, text);
			return file;
		}

		static ListViewItem Item(ListView lv, string text)
		{
			return lv.Items.Cast<ListViewItem>().First(li => li.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == text));
		}

		/// <summary>
		/// 任务列表（登录后显示的 frmTaskBegin），选中 user1 的任务 taskId
		/// </summary>
		static frmTaskBegin TaskList(int taskId)
		{
			frmTaskBegin f = new frmTaskBegin();
			f.Show();
			Ui.Get<Timer>(f, "timer1").Enabled = false;
			Ui.Call(f, "Act_Init");
			ListView lv = Ui.Get<ListView>(f, "LV");
			lv.Items.Cast<ListViewItem>().First(li => ((model.ProState)li.Tag).id == taskId).Selected = true;
			return f;
		}

		[Fact]
		public void LoginJXRefusesAWrongPasswordAndOpensTheSession()
		{
			using (User user = new User().When<FrmLoginJX>(f => Ui.Call(f, "btnCancel_Click")))
			{
				Assert.False(app.Login("user1", "wrong"));
				Assert.Contains("用户名或密码错误！", user.Messages);
			}
			Assert.True(app.Login("user1", "user1"));
			Assert.Equal("译员一", Global.User.trueName);
			Assert.Contains(Global.UserRights, r => r.rightCode == "2001");
			Assert.Contains("user1", GlobalNetEngines.netUserEngine.getAllOnlineUserNames().Split(','));
			Assert.True(GlobalNetEngines.netDocEngine.IsInited);
		}

		[Fact]
		public void LoginLWOpensTheSession()
		{
			Global.VerCode = "LW";
			try
			{
				Assert.True(app.Login("user2", "user2"));
				Assert.Equal("译员二", Global.User.trueName);
				Assert.Equal(3, GlobalNetEngines.netDocEngine.UserId);
			}
			finally
			{
				Global.VerCode = "";
			}
		}

		[Fact]
		public void TaskChooserFixesTheProjectAndItsLanguagesOrLetsTheUserWorkWithoutOne()
		{
			frmTaskBegin f = TaskList(1);
			Assert.Equal(2, Ui.Get<ListView>(f, "LV").Items.Count);
			Ui.Call(f, "Act_OK");
			Assert.True(Global.IsTransWithProject);
			Assert.Equal(1, Global.TaskId);
			Assert.Equal("示例项目", Global.TransProject.name);
			Assert.Equal(2, Global.TargetLan);
			Assert.Equal("Default.mem", Global.TransProDatabase.mainMem);
			Assert.Equal(1, Global.netProEngine.GetProStateById(1).state);

			f = TaskList(1);
			Ui.Get<CheckBox>(f, "chbxNotTransWithProject").Checked = true;
			Ui.Call(f, "Act_OK");
			Assert.False(Global.IsTransWithProject);
		}

		[Fact]
		public void TaskDetailsShowTheTaskAndTheReportedProgress()
		{
			frmTaskBegin f = TaskList(1);
			using (new User().When<frmTaskReport>(r => { Ui.Get<NumericUpDown>(r, "edtFinishRate").Value = 60; Ui.Call(r, "btnOk_Click"); }))
			{
				Ui.Call(f, "pmiTaskReport_Click");
			}
			Assert.Equal(60, Global.netProEngine.GetProStateById(1).finishRate);
			string rate = null, workType = null;
			using (new User().When<frmViewTask>(v => { rate = Ui.Get<Label>(v, "lblFinshRate").Text; workType = Ui.Get<Control>(v, "edtWorkType").Text; v.Close(); }))
			{
				Ui.Call(f, "btnTaskInfo_Click");
			}
			f.Dispose();
			Assert.Equal("我的进度：60%", rate);
			Assert.Equal("翻译", workType);
		}

		[Fact]
		public void TaskSourcesAndPublicFilesAreListedAndDownloaded()
		{
			frmTaskBegin f = TaskList(1);
			string saved = Path.Combine(app.AppPath, "got-source1.txt");
			using (User user = new User().When<DocumentBusiness.frmTaskGetDoc>(d =>
			{
				Ui.Call(d, "Act_Load");
				Item(Ui.Get<ListView>(d, "lvList"), "source1.txt").Selected = true;
				Ui.Call(d, "pmiDown_Click");
				d.Close();
			}))
			{
				user.Files.Enqueue(saved);
				Ui.Call(f, "btnDown_Click");
			}
			Assert.Equal("The network is down.", File.ReadAllText(saved));

			string[] names = null;
			using (new User().When<DocumentBusiness.frmTaskPubDoc>(d =>
			{
				Ui.Call(d, "Act_Load");
				names = Ui.Get<ListView>(d, "lvList").Items.Cast<ListViewItem>().Select(li => li.SubItems[1].Text).ToArray();
				d.Close();
			}))
			{
				Ui.Call(f, "pmiPuplicFile_Click");
			}
			f.Dispose();
			Assert.Equal(new[] { "glossary.txt" }, names);
		}

		[Fact]
		public void SubmittedDocumentIsUploadedRecordedAndTheManagerIsMailed()
		{
			frmTaskBegin f = TaskList(1);
			string file = TempFile("chapter1.txt", "网络断了。");
			using (User user = new User().When<DocumentBusiness.frmTaskAddDoc>(d => { Ui.Call(d, "btnAdd_Click"); d.Close(); }))
			{
				user.Files.Enqueue(file);
				Ui.Call(f, "pmiPutFile_Click");
				Assert.Contains("提交成功！", user.Messages);
			}
			f.Dispose();
			model.Document doc = GlobalNetEngines.netDocEngine.GetDocumentByCondition("docname='chapter1.txt'").Single();
			Assert.Equal("files\\project\\1\\user1\\1\\译文", doc.docPosition);
			Assert.Equal("user1", doc.docAddUser);
			Assert.Equal("admin@localhost", Global.netEngine.FindForString("select toAddress from mail order by id desc", "mail"));
			string saved = Path.Combine(app.AppPath, "back.txt");
			DocumentBusiness.frmGetFile get = new DocumentBusiness.frmGetFile();
			get.FilePosition = doc.docPosition;
			get.SetGetFile(new model.TransFile { name = doc.docName });
			Assert.True((bool)Ui.Call(get, "DoGetFile", saved));
			Assert.Equal("网络断了。", File.ReadAllText(saved));
		}

		[Fact]
		public void FailedUploadIsCancelledAndNothingIsRecorded()
		{
			DocumentBusiness.frmAddFile add = new DocumentBusiness.frmAddFile();
			IntPtr h = add.Handle;
			add.FilePosition = "files\\project\\1\\user1\\1\\译文";
			add.UserName = "user1";
			Ui.Get<TextBox>(add, "edtFileName").Text = TempFile("broken.txt", "partial");
			Ui.Call(add, "Act_TransFile");
			Ui.Get<Timer>(add, "WaitTransTimer").Enabled = false;
			GlobalNetEngines.netDocEngine.CancelTransFile(add.XTransFileName);
			using (User user = new User())
			{
				Ui.Call(add, "DoTrans");
				Assert.Contains("文件上传被取消。", user.Messages);
			}
			Assert.False(add.IsTransFinished);
			Assert.Equal(0, GlobalNetEngines.netDocEngine.GetDocumentCountByCondition("docname='broken.txt'"));
		}

		[Fact]
		public void FileSentToAnotherUsersFileBoxReachesIt()
		{
			DocumentBusiness.frmFileBoxAddFile send = new DocumentBusiness.frmFileBoxAddFile();
			send.Show();
			send.SelectItemById(Ui.Get<ComboBox>(send, "cbxUser"), 3);
			using (User user = new User())
			{
				user.Files.Enqueue(TempFile("forU2.txt", "for user2"));
				Ui.Call(send, "btnSelect_Click");
				Ui.Get<TextBox>(send, "edtRemark").Text = "请审校";
				Ui.Call(send, "btnStart_Click");
				for (int i = 0; i < 500 && !send.IsTransFinished; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
				Assert.Contains("文件“forU2.txt”传递完毕！", user.Messages);
			}
			send.Close();
			model.Document doc = GlobalNetEngines.netDocEngine.GetDocumentByCondition("docposition='files\\filebox\\0\\user2'").Single();
			Assert.Equal("forU2.txt", doc.docName);
			Assert.Equal("请审校", doc.remark);
			Assert.Equal("user1", doc.docAddUser);
		}

		[Fact]
		public void ManuscriptBoxSearchesDownloadsExportsAndDeletesOnlyWhatTheUserMayDelete()
		{
			app.PutDocument("files\\filebox\\tank", "T-72.txt", "tank", "张三");
			DocumentBusiness.frmFileBoxTankDoc box = new DocumentBusiness.frmFileBoxTankDoc();
			box.ProPath = "files\\filebox";
			box.SubPath = "tank";
			box.Show();
			Ui.Call(box, "Act_Load");
			ListView lv = Ui.Get<ListView>(box, "lvList");
			using (User user = new User().When<DocumentBusiness.frmFileBoxAddFileForTank>(t =>
			{
				Ui.Get<TextBox>(t, "edtRemark").Text = "新稿";
				Ui.Call(t, "Act_OK");
			}))
			{
				user.Files.Enqueue(TempFile("M1A1.txt", "abrams"));
				Ui.Call(box, "btnAdd_Click");
			}
			Assert.Equal(2, lv.Items.Count);
			Assert.Equal("新稿", Item(lv, "M1A1.txt").SubItems[5].Text);

			Ui.Get<TextBox>(box, "edtFileName").Text = "m1a";
			Ui.Call(box, "btnSearch_Click");
			Assert.Equal("M1A1.txt", lv.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
			lv.Items[0].Selected = true;
			string saved = Path.Combine(app.AppPath, "got-M1A1.txt");
			string excel = Path.Combine(app.AppPath, "box.xls");
			using (User user = new User())
			{
				user.Files.Enqueue(saved);
				Ui.Call(box, "pmiDown_Click");
				user.Files.Enqueue(excel);
				Ui.Call(box, "btnToExcel_Click");
			}
			Assert.Equal("abrams", File.ReadAllText(saved));
			Assert.Equal("M1A1.txt", ExcelHelper.ReadExceToDataSet(excel, "Sheet1", -1).Tables[0].Rows[0][1]);

			Ui.Call(box, "btnCancelSearch_Click");
			Item(lv, "T-72.txt").Selected = true;
			using (User user = new User())
			{
				Ui.Call(box, "btnDelete_Click");
				Assert.Contains("只有管理员才可以删除，自己只能删除自己增加文件！", user.Messages);
			}
			Item(lv, "M1A1.txt").Selected = true;
			using (new User())
			{
				Ui.Call(box, "btnDelete_Click");
			}
			Assert.Equal(new[] { "T-72.txt" }, GlobalNetEngines.netDocEngine.GetDocumentByCondition("docposition='files\\filebox\\tank'").Select(d => d.docName));
			box.Close();
		}

		[Fact]
		public void ProjectManagerRatesAMemberOthersOnlyView()
		{
			frmMarkProject view = new frmMarkProject();
			view.Show();
			Assert.Equal(3, view.ManagerType);
			view.Close();

			Assert.True(app.Login("admin", "admin"));
			frmMarkProject mark = new frmMarkProject();
			mark.Show();
			Assert.Equal(1, mark.ManagerType);
			Item(Ui.Get<ListView>(mark, "lvMember"), "译员一").Selected = true;
			using (new User().When<frmAddMark>(m =>
			{
				Ui.Get<TextBox>(m, "edtWholeMark").Text = "90";
				Ui.Get<TextBox>(m, "edtTermMark").Text = "85";
				Ui.Call(m, "btnOk_Click");
			}))
			{
				Ui.Call(mark, "btnMark_Click");
			}
			model.ProMark pm = Share.GetProMark(1, "user1");
			Assert.Equal(90, pm.extMark);
			Assert.Equal(85, pm.termMark);
			Assert.Equal("admin", pm.exString);
			Assert.Equal("90", Item(Ui.Get<ListView>(mark, "lvMember"), "译员一").SubItems[2].Text);
			mark.Close();
		}

		/// <summary>
		/// 服务器库管理窗体（公共库维护版）：新建、属性、建索引、上传（登记库文件的语言对与说明）与下载库文件、删除；缺省库不能删
		/// </summary>
		void ManageLibrary<TBegin, TAdd, TModify>(int fileType, string ext, bool describes) where TBegin : Form, new() where TAdd : Form where TModify : Form
		{
			TBegin f = new TBegin();
			typeof(TBegin).GetProperty("FileType").SetValue(f, fileType, null);
			f.Show();
			Ui.Call(f, "timerInit_Tick");
			ListView lv = Ui.Get<ListView>(f, "lvBase");
			string name = typeof(TBegin).Name + fileType + ext, upName = "Up" + name;
			// 上传的是客户端的库文件（英语→日语，带说明），大于一块（64K）
			string upFile = Path.Combine(app.AppPath, upName);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "template/template" + ext), upFile);
			ColEngine.DbEngine lib = new ColEngine.DbEngine(upFile, fileType == 3 ? "source" : "name");
			lib.SetSourceLanguage(1);
			lib.SetTargetLanguage(3);
			lib.SetDescription("上传的库");
			Assert.True(lib.ExecuteSQL("insert into data (Meaning) values ('" + new string('x', 70000) + "')"));
			byte[] content = File.ReadAllBytes(upFile);
			using (User user = new User()
				.When<TAdd>(a => { Ui.Get<TextBox>(a, "edtName").Text = name; Ui.Get<TextBox>(a, "edtDesc").Text = "新库"; Ui.Call(a, "btnOk_Click"); })
				.When<TModify>(m => { Ui.Get<TextBox>(m, "edtDesc").Text = "改过的说明"; Ui.Call(m, "btnOk_Click"); }))
			{
				Ui.Call(f, "btnNew_Click");
				Item(lv, name).Selected = true;
				Ui.Call(f, "pmiProperty_Click");
				Assert.Equal(describes ? "改过的说明" : "新库", Databases(fileType).Single(d => d.name == name).Description);
				Ui.Call(f, "pmiMakeIndex_Click");
				user.Files.Enqueue(upFile);
				Ui.Call(f, "btnAdd_Click");
				Assert.Equal("上传的库", Databases(fileType, 1, 3).Single(d => d.name == upName).Description);
				// 同名再传一次（回答替换），服务器改用新文件
				lib.SetDescription("再传的库");
				content = File.ReadAllBytes(upFile);
				user.Files.Enqueue(upFile);
				Ui.Call(f, "btnAdd_Click");
				Assert.Equal("再传的库", Databases(fileType, 1, 3).Single(d => d.name == upName).Description);
				Item(lv, upName).Selected = true;
				user.Files.Enqueue(Path.Combine(app.AppPath, "got-" + upName));
				Ui.Call(f, "btnCopy_Click");
				Item(lv, name).Selected = true;
				Ui.Call(f, "btnDelete_Click");
				Assert.Contains("创建索引完毕！", user.Messages);
			}
			Assert.Equal(content, File.ReadAllBytes(Path.Combine(app.AppPath, "got-" + upName)));
			Assert.DoesNotContain(Databases(fileType), d => d.name == name);
			Assert.Contains(Databases(fileType), d => d.name == upName);
			f.Close();
		}

		/// <summary>某类的全部服务器库，或给出语言对时该语言对的库</summary>
		static model.Database[] Databases(int fileType, int sourceLan = 0, int targetLan = 0)
		{
			NetDBEngine.NetDBEngine dbs = GlobalNetEngines.netDBEngine;
			if (sourceLan > 0)
				return fileType == 3 ? dbs.GetAllEnabledMemDatabaseNoExInfo(sourceLan, targetLan) : fileType == 2 ? dbs.GetAllEnabledTermDatabaseNoExInfo(sourceLan, targetLan) : dbs.GetAllEnabledDictDatabaseNoExInfo(sourceLan, targetLan);
			return fileType == 3 ? dbs.GetAllEnabledMemDatabasesNoExInfo() : fileType == 2 ? dbs.GetAllEnabledTermDatabasesNoExInfo() : dbs.GetAllEnabledDictDatabasesNoExInfo();
		}

		[Fact]
		public void ServerLibraryManagersNeedTheRightsAndKeepTheDefaultLibrary()
		{
			Global.IsDBmanagerNetVer = true;
			try
			{
				WelraNor.DictManager.frmManagerBeginN f = new WelraNor.DictManager.frmManagerBeginN();
				f.Show();
				Ui.Call(f, "timerInit_Tick");
				using (User user = new User())
				{
					Ui.Call(f, "btnNew_Click");
					Assert.Equal(new[] { "没有权限！" }, user.Messages);
				}
				f.Close();

				Assert.True(app.Login("admin", "admin"));
				ManageLibrary<WelraNor.DictManager.frmManagerBeginN, WelraNor.DictManager.frmAddDatabase, WelraNor.DictManager.frmModifyDatabase>(1, ".did", true);
				ManageLibrary<WelraNor.TermManager.frmManagerBeginN, WelraNor.TermManager.frmAddDatabase, WelraNor.TermManager.frmModifyDatabase>(2, ".tmd", true);
				ManageLibrary<WelraNor.MemManager.frmManagerBeginN, WelraNor.MemManager.frmAddDatabase, WelraNor.MemManager.frmModifyDatabase>(3, ".mem", false);
				// 术语库管理窗体也能管理记忆库：建索引、删除
				WelraNor.TermManager.frmManagerBeginN mems = new WelraNor.TermManager.frmManagerBeginN();
				mems.FileType = 3;
				mems.Show();
				Ui.Call(mems, "timerInit_Tick");
				Item(Ui.Get<ListView>(mems, "lvBase"), "UpfrmManagerBeginN3.mem").Selected = true;
				using (User user = new User())
				{
					Ui.Call(mems, "pmiMakeIndex_Click");
					Ui.Call(mems, "btnDelete_Click");
					Assert.Equal(new[] { "创建索引完毕！", "删除是不可恢复的，确定要删除吗？" }, user.Messages);
				}
				Assert.DoesNotContain(Databases(3), d => d.name == "UpfrmManagerBeginN3.mem");
				mems.Close();
				ManageLibrary<WelraNor.MemManager.frmMemViewerBeginN, WelraNor.MemManager.frmAddDatabase, WelraNor.MemManager.frmModifyDatabase>(3, ".mem", false);

				f = new WelraNor.DictManager.frmManagerBeginN();
				f.Show();
				Ui.Call(f, "timerInit_Tick");
				Item(Ui.Get<ListView>(f, "lvBase"), "Default.did").Selected = true;
				using (User user = new User())
				{
					Ui.Call(f, "btnDelete_Click");
					Assert.Equal(new[] { "不能删除缺省库Default.did！" }, user.Messages);
				}
				f.Close();
			}
			finally
			{
				Global.IsDBmanagerNetVer = false;
			}
		}

		[Fact]
		public void UpdatePackageIsDownloadedWhole()
		{
			byte[] package = new byte[12345];
			new Random(3).NextBytes(package);
			File.WriteAllBytes(Path.Combine(app.Server.DataDir, "update/Setup.exe"), package);
			string saved = Path.Combine(app.AppPath, "Setup.exe");
			frmUpdateGetFile f = new frmUpdateGetFile();
			f.SetGetFile(new model.TransFile { name = "Setup.exe" });
			using (User user = new User())
			{
				user.Answer = DialogResult.No;
				user.Files.Enqueue(saved);
				f.ShowDialog();
				Assert.Contains(user.Messages, m => m.StartsWith("升级程序文件保存完毕"));
			}
			Assert.Equal(package, File.ReadAllBytes(saved));
		}

		[Fact]
		public void TeamMessagesAreSentReceivedAndLogged()
		{
			Global.msgLogEngine = new MsgLogEngine.MsgLogEngine(Path.Combine(app.AppPath, "msg"), "msglog.dat");
			frmTeamMessage im = new frmTeamMessage();
			im.Show();
			Item(Ui.Get<ListView>(im, "lvUser"), "管理员").Selected = true;
			Ui.Get<TextBox>(im, "edtMessage").Text = "第一章译完了";
			Ui.Call(im, "btnSend_Click");

			NetEngine.NetEngine admin = app.Server.Engine<NetEngine.NetEngine>();
			string check = "";
			admin.UserId = admin.CheckUser("admin", "admin", ref check);
			admin.CheckString = check;
			long last;
			Assert.Equal("第一章译完了", admin.GetMessage("admin", 0, 0, out last).Single().content);
			admin.SendMessage(new model.Message { toUser = "user1", content = "收到" });

			im.GetMessages();
			string history = Ui.Get<TextBox>(im, "edtHistory").Text;
			Assert.Contains("第一章译完了", history);
			Assert.Contains("收到", history);
			Assert.Equal(2, Global.msgLogEngine.GetMessageLogs("admin").Length);
			im.Dispose();
		}

		[Fact]
		public void TaskListDuringTheSessionRefusesATaskInAnotherLanguagePair()
		{
			Global.SourceLan = 1;
			Global.TargetLan = 2;
			frmTaskBeginTQ f = new frmTaskBeginTQ();
			f.Show();
			Ui.Get<Timer>(f, "timer1").Enabled = false;
			Ui.Call(f, "Act_Init");
			ListView lv = Ui.Get<ListView>(f, "LV");
			lv.Items.Cast<ListViewItem>().First(li => ((model.ProState)li.Tag).id == 2).Selected = true;
			using (User user = new User())
			{
				Ui.Call(f, "Act_OK");
				Assert.Contains("当前翻译语言方向与选择项目语言方向不一致，请重新选择。", user.Messages);
			}
			Assert.NotEqual(DialogResult.OK, f.DialogResult);
			lv.Items.Cast<ListViewItem>().First(li => ((model.ProState)li.Tag).id == 1).Selected = true;
			Ui.Call(f, "Act_OK");
			Assert.Equal(DialogResult.OK, f.DialogResult);
			Assert.Equal(1, Global.ProjectId);
		}
	}
}
