/*
 * Shows a modal list of the server's enabled databases of one file type and hands the chosen one
 * to subscribers of SelectFinished. Load starts the DB engine and languages and then enables a 20
 * ms timer. That timer's one tick fills the list through AddDBEnginesToListView and then starts
 * the remaining engines. Each listed row carries its Database object in Tag, which Open and the
 * properties dialog read back. Create, upload and delete first check for the "admin" user name or
 * a server right, and then open a child dialog or call the server. Child dialogs report back
 * through events that either reload the whole list or update one row.
 */
namespace WelraNor.MemManager
{
	using DataTransFile;
	using model;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// This dialog lists the server's enabled databases of one type and lets the user open one or,
	/// with rights, manage them.
	/// </summary>
	public class frmMemViewerBeginN : Form
	{
		private Panel pnlMain;
		private ColumnHeader colDictDataBaseName;
		private ColumnHeader colDictDatabaseDesc;
		private ColumnHeader colDictDatabaseRemark;
		private Button btnCancel;
		private Button btnOk;
		private GroupBox gbxBaseList;
		private Button btnCopy;
		private Button btnAdd;
		private Button btnDelete;
		private IContainer components;
		private ImageList imglistLV;
		private Button btnNew;
		private Label lblNote;
		private ContextMenu pmlv;
		private MenuItem pmiOpen;
		private MenuItem pmiSpOpen;
		private MenuItem pmiProperty;
		private MenuItem pmiSpMakeIndex;
		private MenuItem pmiMakeIndex;
		private System.Windows.Forms.Timer timerInit;
		private ListView lvBase;
		/// <summary>
		/// Backing delegate for SelectFinished; it stays null until a handler is added, which is
		/// why btnOk_Click checks it before raising.
		/// </summary>
		private SelectHandle SelectFinishedEvent;
		/// <summary>
		/// Numeric DataFileType that decides which server list is fetched, which title Load shows
		/// and which default name delete refuses.
		/// </summary>
		private int _fileType;

		public event SelectHandle SelectFinished
		{
			add
			{
				// Delegate.Combine keeps earlier handlers, so several subscribers each receive the
				// same selection.
				this.SelectFinishedEvent = (SelectHandle) Delegate.Combine(this.SelectFinishedEvent, value);
			}
			remove
			{
				this.SelectFinishedEvent = (SelectHandle) Delegate.Remove(this.SelectFinishedEvent, value);
			}
		}

		public frmMemViewerBeginN()
		{
			// Memory databases are the default; a caller can switch type through FileType before
			// the form loads.
			this._fileType = (int)DataFileType.MemFile;
			this.InitializeComponent();
		}

		/// <summary>
		/// The image list and the init timer were created with components, so disposing it releases
		/// both.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Fetches the enabled databases for FileType and adds one row per database with name,
		/// description and language pair columns. An exception shows a single message and keeps any
		/// rows added before the failure.
		/// </summary>
		private void AddDBEnginesToListView(ListView lv)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Clearing first lets this method reload the list after an add or upload without
				// duplicating items.
				lv.Items.Clear();
				// Starting from an empty array means a FileType outside the three known types
				// lists nothing instead of failing.
				Database[] objs1 = new Database[0];
				if (this.FileType == (int)DataFileType.DictFile)
				{
					objs1 = GlobalNetEngines.netDBEngine.GetAllEnabledDictDatabasesNoExInfo();
				}
				else if (this.FileType == (int)DataFileType.TermFile)
				{
					objs1 = GlobalNetEngines.netDBEngine.GetAllEnabledTermDatabasesNoExInfo();
				}
				else if (this.FileType == (int)DataFileType.MemFile)
				{
					objs1 = GlobalNetEngines.netDBEngine.GetAllEnabledMemDatabasesNoExInfo();
				}
				Database database1 = new Database();
				if (objs1.Length > 0)
				{
					string text2 = "";
					for (int num1 = 0; num1 < objs1.Length; num1++)
					{
						database1 = objs1[num1];
						// The default memory database is never listed, whatever the FileType, so
						// it cannot be opened, indexed or deleted from this dialog.
						if (!(database1.name.ToLower() == "default.mem"))
						{
							ListViewItem item1 = new ListViewItem();
							item1.Name = database1.name;
							// Text holds the name that delete, download, indexing and
							// GetItemByEngineName read back.
							item1.Text = database1.name;
							// State image 0 comes from imglistLV, the list view's StateImageList.
							item1.StateImageIndex = 0;
							string text4 = database1.Description;
							if (string.IsNullOrEmpty(text4))
							{
								text4 = "无说明";
							}
							item1.SubItems.Add(text4);
							// A source language of 0 or less means no language pair, so the remark
							// column stays empty.
							if (database1.SourceLanguage > 0)
							{
								text2 = Global.GetLanWayString(database1.SourceLanguage, database1.TargetLanguage, true);
							}
							else
							{
								text2 = "";
							}
							item1.SubItems.Add(text2);
							lv.Items.Add(item1);
							// The Database object is kept in Tag; opening and the properties
							// dialog cast it back.
							item1.Tag = database1;
						}
					}
				}
			}
			catch
			{
				MessageBox.Show("读取库列表失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the upload dialog for the current FileType once the source-type and right checks
		/// pass; DoAddExtFinished reloads the list when the transfer reports completion.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			string text1 = "MemDBSource";
			string text2 = "";
			try
			{
				// Upload is only offered when the memory source is an Access database or its type
				// cannot be read. Any other type sends the user to import from inside an opened
				// database instead.
				text2 = GlobalNetEngines.netEngine.GetDBType(text1).Trim().ToUpper();
				if (text2 == "ACCESS")
				{
					text2 = "";
				}
			}
			catch
			{
			}
			// Example: a type returned as " access " is trimmed and upper-cased to ACCESS, then
			// cleared, so the upload path runs; any other non-empty value only shows the hint.
			if (text2 != "")
			{
				MessageBox.Show("请打开一个库然后执行批量导入。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				bool flag1 = false;
				// A user named "admin" (in any letter case) skips the server right check. Other
				// users need right 9004 to upload, 9002 to delete and 9001 to create.
				if (Global.UserName.ToLower() == "admin")
				{
					flag1 = true;
				}
				else
				{
					flag1 = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9004");
				}
				if (!flag1)
				{
					MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					frmTransFile frm = new frmTransFile();
					frm.FileType = this.FileType;
					// The handler is attached before the modal dialog opens so a finished transfer
					// can trigger the reload.
					frm.TransFinished += new frmTransFile.TransHandle(this.DoAddExtFinished);
					frm.TopMost = true;
					frm.ShowDialog();
				}
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		/// <summary>
		/// Opens the download dialog for the selected row, passing only its name and the current
		/// FileType in a TransFile.
		/// </summary>
		private void btnCopy_Click(object sender, EventArgs e)
		{
			ListViewItem item1 = this.CheckSelect(this.lvBase);
			if (item1 != null)
			{
				string text1 = item1.Text;
				TransFile getFile = new TransFile();
				getFile.name = text1;
				getFile.types = this.FileType;
				frmGetFile frm = new frmGetFile();
				frm.FileType = getFile.types;
				frm.SetGetFile(getFile);
				frm.TopMost = true;
				frm.ShowDialog();
			}
		}

		/// <summary>
		/// The right is checked before the selection, so a user without right 9002 sees the rights
		/// message even when nothing is selected.
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			bool flag1 = false;
			if (Global.UserName.ToLower() == "admin")
			{
				flag1 = true;
			}
			else
			{
				flag1 = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9002");
			}
			if (!flag1)
			{
				MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				ListViewItem item1 = this.CheckSelect(this.lvBase);
				if (item1 != null)
				{
					string text1 = item1.Text;
					string text2 = "";
					// Example: with FileType TermFile, a row named DEFAULT.TMD matches Default.tmd
					// after lower-casing and is refused.
					if (this.FileType == (int)DataFileType.DictFile)
					{
						text2 = "Default.did";
					}
					else if (this.FileType == (int)DataFileType.TermFile)
					{
						text2 = "Default.tmd";
					}
					else if (this.FileType == (int)DataFileType.MemFile)
					{
						text2 = "Default.mem";
					}
					// The default database for the current type is matched ignoring case and can
					// never be deleted.
					if (text1.ToLower() == text2.ToLower())
					{
						MessageBox.Show("不能删除缺省库" + text2 + "！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						if (MessageBox.Show("删除是不可恢复的，确定要删除吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							bool flag2 = false;
							flag2 = GlobalNetEngines.netSentEngine.DeleteMemDB(text1);
							if (flag2)
							{
								// The row is removed only after the server reports the delete
								// succeeded.
								item1.Remove();
							}
							else
							{
								MessageBox.Show("删除失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							}
						}
					}
				}
			}
		}

		private void btnModify_Click(object sender, EventArgs e)
		{
			ListViewItem item1 = this.CheckSelect(this.lvBase);
			if (item1 != null)
			{
				string text1 = item1.Text;
				frmModifyDatabase frm = new frmModifyDatabase();
				frm.ModifyFinished += new frmModifyDatabase.ModifyHandle(this.DoModifyFinished);
				frm.SetLanguages(Global.Languages);
				frm.ShowDialog();
			}
		}

		/// <summary>
		/// After the admin name or right 9001, opens the create dialog with the global language
		/// list; DoAddFinished reloads the list when it reports completion.
		/// </summary>
		private void btnNew_Click(object sender, EventArgs e)
		{
			bool flag1 = false;
			if (Global.UserName.ToLower() == "admin")
			{
				flag1 = true;
			}
			else
			{
				flag1 = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9001");
			}
			if (!flag1)
			{
				MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				frmAddDatabase frm = new frmAddDatabase();
				frm.AddFinished += new frmAddDatabase.AddHandle(this.DoAddFinished);
				frm.SetLanguages(Global.Languages);
				frm.TopMost = true;
				frm.ShowDialog();
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// Without content maintenance this is a management-only dialog. Opening does nothing,
			// and Load hides the Open button and the note.
			if (Global.IsEnableMaintainDBContent)
			{
				ListViewItem item1 = this.CheckSelect(this.lvBase);
				if (item1 != null)
				{
					// Tag was set to the row's Database when the list was filled, so this cast
					// yields the full record rather than just the name.
					Database database1 = (Database) item1.Tag;
					// Subscribers receive the selected database before the dialog closes with OK.
					if (this.SelectFinishedEvent != null)
					{
						this.SelectFinishedEvent(this, new SelectEventArgs(database1));
					}
					base.DialogResult = DialogResult.OK;
					base.Close();
				}
			}
		}

		/// <summary>
		/// Wraps GetSelectedItem and tells the user when nothing is selected, so callers need only
		/// a null check.
		/// </summary>
		private ListViewItem CheckSelect(ListView lv)
		{
			ListViewItem item1 = this.GetSelectedItem(lv);
			if (item1 == null)
			{
				MessageBox.Show("必须选择一个库！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return item1;
		}

		/// <summary>
		/// A full reload, rather than adding a single row, also shows other server changes and
		/// keeps the default memory filtered out.
		/// </summary>
		private void DoAddExtFinished(object sender, frmTransFile.TransEventArgs e)
		{
			this.AddDBEnginesToListView(this.lvBase);
		}

		private void DoAddFinished(object sender, frmAddDatabase.AddEventArgs e)
		{
			this.AddDBEnginesToListView(this.lvBase);
		}

		private void DoModifyFinished(object sender, frmModifyDatabase.ModifyEventArgs e)
		{
			// Only the description column is refreshed; the language remark keeps its old text.
			ListViewItem item1 = this.GetItemByEngineName(this.lvBase, e.DB.name);
			if (item1 != null)
			{
				// SubItems[1] is the description column; index 0 is the name and index 2 the
				// language remark.
				item1.SubItems[1].Text = e.DB.Description.Trim();
			}
		}

		/// <summary>
		/// When content maintenance is off, the title is switched to the matching management
		/// caption for FileType.
		/// </summary>
		private void frmManagerBegin_Load(object sender, EventArgs e)
		{
			if (!Global.IsEnableMaintainDBContent)
			{
				if (this.FileType == (int)DataFileType.DictFile)
				{
					this.Text = "管理词库";
				}
				else if (this.FileType == (int)DataFileType.TermFile)
				{
					this.Text = "管理术语库";
				}
				else if (this.FileType == (int)DataFileType.MemFile)
				{
					this.Text = "管理记忆库";
				}
			}
			this.btnOk.Visible = Global.IsEnableMaintainDBContent;
			this.lblNote.Visible = Global.IsEnableMaintainDBContent;
			// DoEvents between the blocking engine starts lets the form repaint. The list itself
			// is filled on the first timer tick, 20 ms later.
			Application.DoEvents();
			Global.InitNetDBEngine();
			Application.DoEvents();
			Global.InitLanguage();
			Application.DoEvents();
			this.timerInit.Enabled = true;
		}

		/// <summary>
		/// Returns null for a null list or name, an empty list, or a name that is blank after
		/// trimming. Example: searching for " Main.mem " finds a row whose text is "main.mem".
		/// </summary>
		private ListViewItem GetItemByEngineName(ListView lv, string engineName)
		{
			if ((lv != null) && (engineName != null))
			{
				if (lv.Items.Count < 1)
				{
					return null;
				}
				engineName = engineName.Trim();
				if (engineName.Length < 1)
				{
					return null;
				}
				ListViewItem item1 = null;
				for (int num1 = 0; num1 < lv.Items.Count; num1++)
				{
					ListViewItem item2 = lv.Items[num1];
					// The match ignores case and surrounding spaces, and the first match wins.
					if (item2.Text.Trim().ToLower() == engineName.ToLower())
					{
						item1 = item2;
						break;
					}
				}
				return item1;
			}
			return null;
		}

		/// <summary>
		/// Scans every item instead of SelectedItems and returns null when the list is null, empty
		/// or has no selected row.
		/// </summary>
		private ListViewItem GetSelectedItem(ListView lv)
		{
			if (lv == null)
			{
				return null;
			}
			if (lv.Items.Count < 1)
			{
				return null;
			}
			ListViewItem item1 = null;
			// MultiSelect is off, so the first selected item is the only one.
			for (int num1 = 0; num1 < lv.Items.Count; num1++)
			{
				ListViewItem item2 = lv.Items[num1];
				if (item2.Selected)
				{
					item1 = item2;
					break;
				}
			}
			return item1;
		}

		/// <summary>
		/// Builds the dialog layout. The New, Download, Upload and Delete buttons start hidden, as
		/// do the Make index, Properties and separator menu items, so Open is the only context menu
		/// entry visible by default.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager manager1 = new ComponentResourceManager(typeof(frmMemViewerBeginN));
			this.pnlMain = new Panel();
			this.lblNote = new Label();
			this.btnCancel = new Button();
			this.btnOk = new Button();
			this.gbxBaseList = new GroupBox();
			this.btnNew = new Button();
			this.btnCopy = new Button();
			this.btnAdd = new Button();
			this.btnDelete = new Button();
			this.lvBase = new ListView();
			this.colDictDataBaseName = new ColumnHeader();
			this.colDictDatabaseDesc = new ColumnHeader();
			this.colDictDatabaseRemark = new ColumnHeader();
			this.pmlv = new ContextMenu();
			this.pmiOpen = new MenuItem();
			this.pmiSpOpen = new MenuItem();
			this.pmiMakeIndex = new MenuItem();
			this.pmiSpMakeIndex = new MenuItem();
			this.pmiProperty = new MenuItem();
			this.imglistLV = new ImageList(this.components);
			this.timerInit = new System.Windows.Forms.Timer(this.components);
			this.pnlMain.SuspendLayout();
			this.gbxBaseList.SuspendLayout();
			base.SuspendLayout();
			this.pnlMain.Controls.Add(this.lblNote);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Controls.Add(this.gbxBaseList);
			this.pnlMain.Dock = DockStyle.Fill;
			this.pnlMain.Location = new Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new Size(0x1d8, 0x14c);
			this.pnlMain.TabIndex = 0;
			this.lblNote.AutoSize = true;
			this.lblNote.ForeColor = SystemColors.ActiveCaption;
			this.lblNote.Location = new Point(0x21, 0x12b);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new Size(0x7d, 12);
			this.lblNote.TabIndex = 4;
			this.lblNote.Text = "请选择一个库并打开它";
			this.btnCancel.FlatStyle = FlatStyle.Popup;
			this.btnCancel.ForeColor = SystemColors.ActiveCaption;
			this.btnCancel.Location = new Point(0x16c, 0x126);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(0x4b, 0x17);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnOk.FlatStyle = FlatStyle.Popup;
			this.btnOk.ForeColor = SystemColors.ActiveCaption;
			this.btnOk.Location = new Point(0x102, 0x126);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(0x4b, 0x17);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "打开";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.gbxBaseList.Controls.Add(this.btnNew);
			this.gbxBaseList.Controls.Add(this.btnCopy);
			this.gbxBaseList.Controls.Add(this.btnAdd);
			this.gbxBaseList.Controls.Add(this.btnDelete);
			this.gbxBaseList.Controls.Add(this.lvBase);
			this.gbxBaseList.Location = new Point(0x11, 15);
			this.gbxBaseList.Name = "gbxBaseList";
			this.gbxBaseList.Size = new Size(0x1bb, 0x107);
			this.gbxBaseList.TabIndex = 0;
			this.gbxBaseList.TabStop = false;
			this.gbxBaseList.Text = "例句库列表";
			this.btnNew.FlatStyle = FlatStyle.Popup;
			this.btnNew.Location = new Point(0x180, 0x3d);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new Size(0x43, 0x17);
			this.btnNew.TabIndex = 9;
			this.btnNew.Text = "新建库";
			this.btnNew.Visible = false;
			this.btnNew.Click += new EventHandler(this.btnNew_Click);
			this.btnCopy.FlatStyle = FlatStyle.Popup;
			this.btnCopy.Location = new Point(0x180, 0x70);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new Size(0x43, 0x17);
			this.btnCopy.TabIndex = 8;
			this.btnCopy.Text = "下载库";
			this.btnCopy.Visible = false;
			this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
			this.btnAdd.FlatStyle = FlatStyle.Popup;
			this.btnAdd.Location = new Point(0x180, 0xa6);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(0x43, 0x17);
			this.btnAdd.TabIndex = 7;
			this.btnAdd.Text = "上传库";
			this.btnAdd.Visible = false;
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			this.btnDelete.FlatStyle = FlatStyle.Popup;
			this.btnDelete.Location = new Point(0x180, 0xe2);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new Size(0x43, 0x17);
			this.btnDelete.TabIndex = 6;
			this.btnDelete.Text = "删除库";
			this.btnDelete.Visible = false;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			this.lvBase.Columns.AddRange(new ColumnHeader[] { this.colDictDataBaseName, this.colDictDatabaseDesc, this.colDictDatabaseRemark });
			this.lvBase.ContextMenu = this.pmlv;
			this.lvBase.FullRowSelect = true;
			this.lvBase.HideSelection = false;
			this.lvBase.Location = new Point(13, 0x17);
			this.lvBase.MultiSelect = false;
			this.lvBase.Name = "lvBase";
			this.lvBase.Size = new Size(0x19a, 0xe7);
			this.lvBase.StateImageList = this.imglistLV;
			this.lvBase.TabIndex = 3;
			this.lvBase.UseCompatibleStateImageBehavior = false;
			this.lvBase.View = View.Details;
			this.lvBase.DoubleClick += new EventHandler(this.lvDict_DoubleClick);
			this.colDictDataBaseName.Text = "例句库";
			this.colDictDataBaseName.Width = 0x70;
			this.colDictDatabaseDesc.Text = "说明";
			this.colDictDatabaseDesc.Width = 0xb5;
			this.colDictDatabaseRemark.Text = "备注";
			this.colDictDatabaseRemark.TextAlign = HorizontalAlignment.Center;
			this.colDictDatabaseRemark.Width = 0x5f;
			this.pmlv.MenuItems.AddRange(new MenuItem[] { this.pmiOpen, this.pmiSpOpen, this.pmiMakeIndex, this.pmiSpMakeIndex, this.pmiProperty });
			this.pmlv.Popup += new EventHandler(this.pmlv_Popup);
			this.pmiOpen.Index = 0;
			this.pmiOpen.Text = "打开库";
			this.pmiOpen.Click += new EventHandler(this.pmiOpen_Click);
			this.pmiSpOpen.Index = 1;
			this.pmiSpOpen.Text = "-";
			this.pmiSpOpen.Visible = false;
			this.pmiMakeIndex.Index = 2;
			this.pmiMakeIndex.Text = "建索引";
			this.pmiMakeIndex.Visible = false;
			this.pmiMakeIndex.Click += new EventHandler(this.pmiMakeIndex_Click);
			this.pmiSpMakeIndex.Index = 3;
			this.pmiSpMakeIndex.Text = "-";
			this.pmiSpMakeIndex.Visible = false;
			this.pmiProperty.Index = 4;
			this.pmiProperty.Text = "库属性";
			this.pmiProperty.Visible = false;
			this.pmiProperty.Click += new EventHandler(this.pmiProperty_Click);
			this.imglistLV.ImageStream = (ImageListStreamer) manager1.GetObject("imglistLV.ImageStream");
			this.imglistLV.TransparentColor = Color.Transparent;
			this.imglistLV.Images.SetKeyName(0, "");
			this.timerInit.Interval = 20;
			this.timerInit.Tick += new EventHandler(this.timerInit_Tick);
			base.AutoScaleBaseSize = new Size(6, 14);
			base.ClientSize = new Size(0x1d8, 0x14c);
			base.Controls.Add(this.pnlMain);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmMemViewerBeginN";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "浏览例句库";
			base.Load += new EventHandler(this.frmManagerBegin_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			this.gbxBaseList.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Double-click opens only when content maintenance is on, matching the Open button that
		/// Load hides otherwise.
		/// </summary>
		private void lvDict_DoubleClick(object sender, EventArgs e)
		{
			if (Global.IsEnableMaintainDBContent)
			{
				this.btnOk_Click(this.btnOk, null);
			}
		}

		/// <summary>
		/// Asks the sentence engine to index the selected database by name. An exception is
		/// swallowed and reported with the same failure message as a false result.
		/// </summary>
		private void pmiMakeIndex_Click(object sender, EventArgs e)
		{
			ListViewItem item1 = this.CheckSelect(this.lvBase);
			if (item1 != null)
			{
				string text1 = item1.Text;
				Cursor.Current = Cursors.WaitCursor;
				bool flag1 = false;
				try
				{
					flag1 = GlobalNetEngines.netSentEngine.MakeMemIndex(text1);
				}
				catch
				{
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
				if (flag1)
				{
					MessageBox.Show("创建索引完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show("创建索引失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		private void pmiOpen_Click(object sender, EventArgs e)
		{
			// btnOk_Click ignores its sender, so passing null is allowed.
			this.btnOk_Click(null, EventArgs.Empty);
		}

		/// <summary>
		/// Passes the row's Database to the modify dialog, whose ModifyFinished updates this row's
		/// description through DoModifyFinished.
		/// </summary>
		private void pmiProperty_Click(object sender, EventArgs e)
		{
			ListViewItem item1 = this.CheckSelect(this.lvBase);
			if (item1 != null)
			{
				frmModifyDatabase frm = new frmModifyDatabase();
				frm.Text = "库属性";
				Database db = (Database) item1.Tag;
				frm.ModifyFinished += new frmModifyDatabase.ModifyHandle(this.DoModifyFinished);
				frm.SetDB(db);
				frm.SetLanguages(Global.Languages);
				frm.ShowDialog();
			}
		}

		/// <summary>
		/// Runs each time the context menu opens, so Open follows the current value of
		/// IsEnableMaintainDBContent.
		/// </summary>
		private void pmlv_Popup(object sender, EventArgs e)
		{
			this.pmiOpen.Visible = Global.IsEnableMaintainDBContent;
			// The separator under Open shows and hides together with Open.
			this.pmiSpOpen.Visible = this.pmiOpen.Visible;
		}

		/// <summary>
		/// This only stores the type; an already filled list is not reloaded. 1 lists dictionaries,
		/// 2 term bases and 3 memories, and any other value gives an empty list.
		/// </summary>
		public void SetFileType(int fileType)
		{
			this._fileType = fileType;
			try
			{
			}
			catch
			{
			}
		}

		/// <summary>
		/// Disabling the timer first makes this tick run only once. The list is filled here rather
		/// than in Load so the form is painted before the server calls block.
		/// </summary>
		private void timerInit_Tick(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Disabling before the work means a slow reload cannot let a second tick start another
			// fill.
			this.timerInit.Enabled = false;
			try
			{
				this.AddDBEnginesToListView(this.lvBase);
			}
			catch
			{
			}
			finally
			{
				this.timerInit.Enabled = false;
				Cursor.Current = Cursors.Default;
			}
			// The other engines are started only after the list is shown. Filling the list needs
			// only the DB engine and languages that Load starts.
			Application.DoEvents();
			Global.InitNetUserEngine();
			Application.DoEvents();
			Global.InitNetSentEngine();
			Application.DoEvents();
			Global.InitNetDataFileEngine();
			Application.DoEvents();
			Global.InitNetEngine();
			Application.DoEvents();
			// Languages are initialised again here, through the Force variant, after every engine
			// has been started.
			Global.InitLanguageForce();
		}

		/// <summary>
		/// Setting goes through SetFileType; the stored value drives the list contents, the title
		/// and the delete check.
		/// </summary>
		public int FileType
		{
			get
			{
				return this._fileType;
			}
			set
			{
				this.SetFileType(value);
			}
		}

		/// <summary>
		/// Carries the Database taken from the selected row's Tag to SelectFinished handlers; the
		/// value cannot be changed after construction.
		/// </summary>
		public class SelectEventArgs : EventArgs
		{
			private Database _db;

			public SelectEventArgs(Database db)
			{
				this._db = db;
			}

			public Database DB
			{
				get
				{
					return this._db;
				}
			}
		}

		/// <summary>
		/// Handler signature for SelectFinished, receiving this form as sender.
		/// </summary>
		public delegate void SelectHandle(object sender, SelectEventArgs e);
	}
}
