using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 库管理窗口（词典、术语库、记忆库共用）：分页列出所选库的条目，
	/// 打开增加、编辑、删除、生成反向库、批量导入和批量导出的窗口。各种库的子类给出条目的读写。
	/// </summary>
	public abstract class frmLibManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// 所选的库：单机版为本地库，网络版为服务器上的库
		/// </summary>
		public model.Database DB = null;
		/// <summary>
		/// 列出和导出全部条目的条件
		/// </summary>
		public string Condition = "1=1";
		public int PageSize = 100;
		/// <summary>
		/// 当前页，从 0 开始
		/// </summary>
		public int PageIndex = 0;
		/// <summary>
		/// 库的全部条目（词条或句子）
		/// </summary>
		protected object[] Items = new object[0];

		/// <summary>
		/// 各命令打开的窗口：增加、编辑、生成反向库、批量导入、批量导出
		/// </summary>
		protected Type AddForm, ModifyForm, DeWayForm, ImportForm, ExportForm;
		/// <summary>
		/// 条目的类型（Word 或 Sent）；编辑窗口以同名字段接收条目
		/// </summary>
		protected Type ItemType;

		protected ListView lvItems = new ListView();
		protected Button btnAdd, btnModify, btnDelete, btnDeWay, btnImport, btnExport;
		private Label lblPage = new Label();
		private string kindName;

		/// <param name="kindName">库的种类，如"词库"</param>
		/// <param name="columns">条目的列名</param>
		/// <param name="forms">增加、编辑、生成反向库、批量导入、批量导出的窗口</param>
		protected frmLibManager(string kindName, string[] columns, Type itemType, params Type[] forms)
		{
			this.ItemType = itemType;
			this.AddForm = forms[0];
			this.ModifyForm = forms[1];
			this.DeWayForm = forms[2];
			this.ImportForm = forms[3];
			this.ExportForm = forms[4];
			this.kindName = kindName;
			this.Font = new Font("宋体", 9F);
			this.Size = new Size(760, 520);
			this.StartPosition = FormStartPosition.CenterScreen;
			FlowLayoutPanel pnlTop = new FlowLayoutPanel();
			pnlTop.Dock = DockStyle.Top;
			pnlTop.Height = 32;
			btnAdd = AddButton(pnlTop, "增加", delegate { this.AddItem(); });
			btnModify = AddButton(pnlTop, "编辑", delegate { this.ModifySelected(); });
			btnDelete = AddButton(pnlTop, "删除", delegate { this.DeleteSelected(); });
			btnDeWay = AddButton(pnlTop, "生成反向库", delegate { this.CreateDeWayBase(); });
			btnImport = AddButton(pnlTop, "批量导入", delegate { this.BatchImport(); });
			btnExport = AddButton(pnlTop, "批量导出", delegate { this.BatchExport(); });
			AddButton(pnlTop, "刷新", delegate { this.RefreshItems(); });
			FlowLayoutPanel pnlBottom = new FlowLayoutPanel();
			pnlBottom.Dock = DockStyle.Bottom;
			pnlBottom.Height = 32;
			AddButton(pnlBottom, "上一页", delegate { this.ShowPage(PageIndex - 1); });
			AddButton(pnlBottom, "下一页", delegate { this.ShowPage(PageIndex + 1); });
			lblPage.AutoSize = true;
			lblPage.Margin = new Padding(8, 8, 0, 0);
			pnlBottom.Controls.Add(lblPage);
			lvItems.View = View.Details;
			lvItems.FullRowSelect = true;
			lvItems.GridLines = true;
			lvItems.HideSelection = false;
			lvItems.Dock = DockStyle.Fill;
			lvItems.Columns.Add("序号", 50);
			foreach (string col in columns) lvItems.Columns.Add(col, 160);
			lvItems.DoubleClick += delegate { this.ModifySelected(); };
			this.Controls.Add(lvItems);
			this.Controls.Add(pnlTop);
			this.Controls.Add(pnlBottom);
		}

		private static Button AddButton(Control parent, string text, EventHandler click)
		{
			Button btn = new Button();
			btn.Text = text;
			btn.AutoSize = true;
			btn.Click += click;
			parent.Controls.Add(btn);
			return btn;
		}

		/// <summary>
		/// 本地库的库信息
		/// </summary>
		protected static model.Database GetDatabase(ColEngine.DbEngine engine)
		{
			model.Database db = new model.Database();
			db.name = engine.Name;
			db.SourceLanguage = engine.SourceLanguage;
			db.TargetLanguage = engine.TargetLanguage;
			db.Description = engine.Description;
			return db;
		}

		/// <summary>
		/// 在管理窗口 frm 中打开本地库 engine（打开库窗口的 SelectFinished；库已不存在时 engine 为 null）
		/// </summary>
		protected static void ShowLibrary(frmLibManager frm, ColEngine.DbEngine engine)
		{
			if (engine == null) return;
			frm.SetDB(GetDatabase(engine));
			frm.Show();
		}

		/// <summary>
		/// 打开一个库：显示它的第一页
		/// </summary>
		public void SetDB(model.Database db)
		{
			this.DB = db;
			this.Text = kindName + "管理 - " + db.name;
			this.PageIndex = 0;
			this.RefreshItems();
		}

		/// <summary>
		/// 重新读取库的全部条目，停在当前页
		/// </summary>
		public void RefreshItems()
		{
			this.Items = this.LoadItems();
			if (this.Items == null) this.Items = new object[0];
			this.ShowPage(this.PageIndex);
		}

		public int PageCount
		{
			get { return Math.Max(1, (Items.Length + PageSize - 1) / PageSize); }
		}

		/// <summary>
		/// 显示第 index 页（超出范围时取第一页或最后一页）
		/// </summary>
		public void ShowPage(int index)
		{
			PageIndex = Math.Max(0, Math.Min(index, PageCount - 1));
			lvItems.BeginUpdate();
			lvItems.Items.Clear();
			object[] page = this.PageItems;
			for (int i = 0; i < page.Length; i++)
			{
				ListViewItem item = new ListViewItem((PageIndex * PageSize + i + 1).ToString());
				item.SubItems.AddRange(this.GetRow(page[i]));
				item.Tag = page[i];
				lvItems.Items.Add(item);
			}
			lvItems.EndUpdate();
			lblPage.Text = "第" + (PageIndex + 1) + "/" + PageCount + "页  共" + Items.Length + "条";
		}

		/// <summary>
		/// 当前页的条目
		/// </summary>
		public object[] PageItems
		{
			get
			{
				int start = PageIndex * PageSize;
				int count = Math.Max(0, Math.Min(PageSize, Items.Length - start));
				object[] page = new object[count];
				Array.Copy(Items, start, page, 0, count);
				return page;
			}
		}

		/// <summary>
		/// 列表中选中的项，Tag 为条目
		/// </summary>
		public ListViewItem[] SelectedListItems
		{
			get
			{
				ListViewItem[] items = new ListViewItem[lvItems.SelectedItems.Count];
				lvItems.SelectedItems.CopyTo(items, 0);
				return items;
			}
		}

		private void ModifySelected()
		{
			if (lvItems.SelectedItems.Count < 1) return;
			this.ModifyItem(lvItems.SelectedItems[0].Tag);
		}

		private void DeleteSelected()
		{
			ListViewItem[] items = this.SelectedListItems;
			if (items.Length < 1) return;
			if (MessageBox.Show("删除是不可恢复的，确定要删除选中的" + items.Length + "条吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			foreach (ListViewItem item in items) this.DeleteItem(item.Tag);
			this.RefreshItems();
		}

		/// <summary>
		/// 子窗口完成增加、编辑或导入后刷新列表
		/// </summary>
		private void DoFinished(object sender, EventArgs e)
		{
			this.RefreshItems();
		}

		/// <summary>
		/// 打开增加、编辑、反向库、导入或导出窗口：这些窗口以同名的公有字段接收库、语言对、条件、选中项、
		/// 记录数和当前页的条目，完成后（AddFinished、ModifyFinished 或 ImportFinished）刷新列表
		/// </summary>
		/// <param name="fieldValues">另外要给的字段，字段名与值交替，如 "Word", word</param>
		protected void ShowChild(Form frm, params object[] fieldValues)
		{
			ListViewItem[] selected = this.SelectedListItems;
			SetFields(frm, "DB", DB, "SourceLan", DB.SourceLanguage, "TargetLan", DB.TargetLanguage, "Condition", Condition,
				"SelectedItems", selected, "SelectedRecordCount", selected.Length, "NowPageRecordCount", lvItems.Items.Count, "AllPageRecordCount", Items.Length);
			SetFields(frm, fieldValues);
			OnFinished(frm, new EventHandler(this.DoFinished));
			frm.ShowDialog();
		}

		/// <summary>
		/// 窗口完成增加、编辑或导入（AddFinished、ModifyFinished 或 ImportFinished）时调用 handler
		/// </summary>
		public static void OnFinished(Form frm, EventHandler handler)
		{
			foreach (string name in new string[] { "AddFinished", "ModifyFinished", "ImportFinished" })
			{
				System.Reflection.EventInfo ev = frm.GetType().GetEvent(name);
				if (ev != null) ev.AddEventHandler(frm, Delegate.CreateDelegate(ev.EventHandlerType, handler.Target, handler.Method));
			}
		}

		/// <summary>
		/// 给对象的同名公有字段赋值（字段名与值交替），对象没有的字段略过
		/// </summary>
		public static void SetFields(object target, params object[] fieldValues)
		{
			for (int i = 0; i + 1 < fieldValues.Length; i += 2)
			{
				System.Reflection.FieldInfo field = target.GetType().GetField((string)fieldValues[i]);
				if (field != null) field.SetValue(target, fieldValues[i + 1]);
			}
		}

		/// <summary>
		/// 对话框底部的确定（文字为 okText）和取消按钮，取消关闭对话框
		/// </summary>
		public static void AddOkCancel(Form frm, string okText, Point location, EventHandler ok)
		{
			Button btnOk = new Button();
			btnOk.Text = okText;
			btnOk.SetBounds(location.X, location.Y, 75, 23);
			btnOk.Click += ok;
			Button btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.SetBounds(location.X + 100, location.Y, 75, 23);
			btnCancel.Click += delegate { frm.Close(); };
			frm.Controls.AddRange(new Control[] { btnOk, btnCancel });
		}

		/// <summary>
		/// 对话框的外观：宋体、固定边框、屏幕居中
		/// </summary>
		public static void InitDialog(Form frm, string text, Size clientSize)
		{
			frm.Text = text;
			frm.Font = new Font("宋体", 9F);
			frm.FormBorderStyle = FormBorderStyle.FixedDialog;
			frm.MaximizeBox = frm.MinimizeBox = false;
			frm.StartPosition = FormStartPosition.CenterScreen;
			frm.ClientSize = clientSize;
		}

		/// <summary>
		/// 读取库的全部条目
		/// </summary>
		protected abstract object[] LoadItems();
		/// <summary>
		/// 条目在列表中各列的文字
		/// </summary>
		protected abstract string[] GetRow(object item);
		protected abstract bool DeleteItem(object item);

		/// <summary>
		/// 本地库的引擎（网络版或库已不存在时为 null）
		/// </summary>
		protected abstract ColEngine.DbEngine LocalEngine { get; }

		private Form New(Type form)
		{
			return (Form)Activator.CreateInstance(form);
		}

		protected virtual void AddItem()
		{
			ShowChild(New(AddForm));
		}

		protected virtual void ModifyItem(object item)
		{
			ShowChild(New(ModifyForm), ItemType.Name, item);
		}

		protected virtual void CreateDeWayBase()
		{
			if (this.LocalEngine != null) ShowChild(New(DeWayForm), "Engine", this.LocalEngine);
		}

		protected virtual void BatchImport()
		{
			ShowChild(New(ImportForm), "Engine", this.LocalEngine);
		}

		/// <summary>
		/// 导出窗口以 Words 或 Sents 接收当前页的条目
		/// </summary>
		protected virtual void BatchExport()
		{
			object[] items = this.PageItems;
			Array page = Array.CreateInstance(ItemType, items.Length);
			items.CopyTo(page, 0);
			ShowChild(New(ExportForm), ItemType.Name + "s", page);
		}
	}
}
