/*
 * Shows a fixed-size dialog that lists the enabled dictionary, term or memory databases, chosen by
 * FileType, and lets the user open one or create, upload, delete, index or edit a database. On
 * Load it sets the title and shows or hides the Open controls from
 * Global.IsEnableMaintainDBContent, then initializes the network DB engine and languages. It then
 * starts a 20 ms timer whose tick fills the list and initializes the other engines. Each list row
 * keeps its model.Database in Tag, and opening reads that Tag, raises SelectFinished with it and
 * closes with DialogResult.OK. Create, delete and upload proceed only for user name "admin"
 * (case-insensitive) or when the user engine grants a right code, and callbacks from child dialogs
 * reload the list or update a row's description.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.MemManager
{
	/// <summary>
	/// frmManagerBeginN 的摘要说明。
	/// </summary>
	public class frmManagerBeginN : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.ColumnHeader colDictDataBaseName;
		private System.Windows.Forms.ColumnHeader colDictDatabaseDesc;
		private System.Windows.Forms.ColumnHeader colDictDatabaseRemark;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxBaseList;
		private System.Windows.Forms.Button btnCopy;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imglistLV;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.ContextMenu pmlv;
		private System.Windows.Forms.MenuItem pmiOpen;
		private System.Windows.Forms.MenuItem pmiSpOpen;
		private System.Windows.Forms.MenuItem pmiProperty;
		private System.Windows.Forms.MenuItem pmiSpMakeIndex;
		private System.Windows.Forms.MenuItem pmiMakeIndex;
		private System.Windows.Forms.Timer timerInit;
		private System.Windows.Forms.ListView lvBase;
		/// <summary>
		/// Raised by btnOk_Click with the database tagged on the selected row, before the dialog
		/// closes.
		/// </summary>
		public event SelectHandle SelectFinished = null;
		/// <summary>
		/// Carries the chosen database to SelectFinished subscribers.
		/// </summary>
		public class SelectEventArgs : EventArgs
		{
			private model.Database _db;
			public SelectEventArgs(model.Database db)
			{
				_db = db;
			}
			public model.Database DB
			{
				get
				{
					return _db;
				}
			}
		}
		public delegate void SelectHandle(object sender, SelectEventArgs e);

		/// <summary>
		/// Selects which database kind is listed, deleted and indexed, and which Default file is
		/// protected from deletion; the memory file type is used unless a caller sets FileType.
		/// </summary>
		private int _fileType = (int)DataFileType.MemFile;

		public frmManagerBeginN()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmManagerBeginN));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblNote = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.gbxBaseList = new System.Windows.Forms.GroupBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnCopy = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.lvBase = new System.Windows.Forms.ListView();
			this.colDictDataBaseName = new System.Windows.Forms.ColumnHeader();
			this.colDictDatabaseDesc = new System.Windows.Forms.ColumnHeader();
			this.colDictDatabaseRemark = new System.Windows.Forms.ColumnHeader();
			this.pmlv = new System.Windows.Forms.ContextMenu();
			this.pmiOpen = new System.Windows.Forms.MenuItem();
			this.pmiSpOpen = new System.Windows.Forms.MenuItem();
			this.pmiMakeIndex = new System.Windows.Forms.MenuItem();
			this.pmiSpMakeIndex = new System.Windows.Forms.MenuItem();
			this.pmiProperty = new System.Windows.Forms.MenuItem();
			this.imglistLV = new System.Windows.Forms.ImageList(this.components);
			this.timerInit = new System.Windows.Forms.Timer(this.components);
			this.pnlMain.SuspendLayout();
			this.gbxBaseList.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblNote);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Controls.Add(this.gbxBaseList);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(498, 344);
			this.pnlMain.TabIndex = 0;
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Location = new System.Drawing.Point(34, 313);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(215, 17);
			this.lblNote.TabIndex = 4;
			this.lblNote.Text = "若要维护库内容请选择一个库并打开它";
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(398, 308);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(292, 308);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "打开";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// gbxBaseList
			// 
			this.gbxBaseList.Controls.Add(this.btnNew);
			this.gbxBaseList.Controls.Add(this.btnCopy);
			this.gbxBaseList.Controls.Add(this.btnAdd);
			this.gbxBaseList.Controls.Add(this.btnDelete);
			this.gbxBaseList.Controls.Add(this.lvBase);
			this.gbxBaseList.Location = new System.Drawing.Point(17, 15);
			this.gbxBaseList.Name = "gbxBaseList";
			this.gbxBaseList.Size = new System.Drawing.Size(463, 281);
			this.gbxBaseList.TabIndex = 0;
			this.gbxBaseList.TabStop = false;
			this.gbxBaseList.Text = "库列表";
			// 
			// btnNew
			// 
			this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnNew.Location = new System.Drawing.Point(384, 61);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(67, 23);
			this.btnNew.TabIndex = 9;
			this.btnNew.Text = "新建库";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCopy.Location = new System.Drawing.Point(384, 112);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(67, 23);
			this.btnCopy.TabIndex = 8;
			this.btnCopy.Text = "下载库";
			this.btnCopy.Visible = false;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAdd.Location = new System.Drawing.Point(384, 166);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(67, 23);
			this.btnAdd.TabIndex = 7;
			this.btnAdd.Text = "上传库";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDelete.Location = new System.Drawing.Point(384, 226);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(67, 23);
			this.btnDelete.TabIndex = 6;
			this.btnDelete.Text = "删除库";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lvBase
			// 
			this.lvBase.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.colDictDataBaseName,
																					 this.colDictDatabaseDesc,
																					 this.colDictDatabaseRemark});
			this.lvBase.ContextMenu = this.pmlv;
			this.lvBase.FullRowSelect = true;
			this.lvBase.HideSelection = false;
			this.lvBase.Location = new System.Drawing.Point(13, 23);
			this.lvBase.MultiSelect = false;
			this.lvBase.Name = "lvBase";
			this.lvBase.Size = new System.Drawing.Size(363, 241);
			this.lvBase.StateImageList = this.imglistLV;
			this.lvBase.TabIndex = 3;
			this.lvBase.View = System.Windows.Forms.View.Details;
			this.lvBase.DoubleClick += new System.EventHandler(this.lvDict_DoubleClick);
			// 
			// colDictDataBaseName
			// 
			this.colDictDataBaseName.Text = "库名称";
			this.colDictDataBaseName.Width = 112;
			// 
			// colDictDatabaseDesc
			// 
			this.colDictDatabaseDesc.Text = "说明";
			this.colDictDatabaseDesc.Width = 135;
			// 
			// colDictDatabaseRemark
			// 
			this.colDictDatabaseRemark.Text = "备注";
			this.colDictDatabaseRemark.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colDictDatabaseRemark.Width = 95;
			// 
			// pmlv
			// 
			this.pmlv.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				 this.pmiOpen,
																				 this.pmiSpOpen,
																				 this.pmiMakeIndex,
																				 this.pmiSpMakeIndex,
																				 this.pmiProperty});
			this.pmlv.Popup += new System.EventHandler(this.pmlv_Popup);
			// 
			// pmiOpen
			// 
			this.pmiOpen.Index = 0;
			this.pmiOpen.Text = "打开库";
			this.pmiOpen.Click += new System.EventHandler(this.pmiOpen_Click);
			// 
			// pmiSpOpen
			// 
			this.pmiSpOpen.Index = 1;
			this.pmiSpOpen.Text = "-";
			// 
			// pmiMakeIndex
			// 
			this.pmiMakeIndex.Index = 2;
			this.pmiMakeIndex.Text = "建索引";
			this.pmiMakeIndex.Click += new System.EventHandler(this.pmiMakeIndex_Click);
			// 
			// pmiSpMakeIndex
			// 
			this.pmiSpMakeIndex.Index = 3;
			this.pmiSpMakeIndex.Text = "-";
			// 
			// pmiProperty
			// 
			this.pmiProperty.Index = 4;
			this.pmiProperty.Text = "库属性";
			this.pmiProperty.Click += new System.EventHandler(this.pmiProperty_Click);
			// 
			// imglistLV
			// 
			this.imglistLV.ImageSize = new System.Drawing.Size(16, 16);
			this.imglistLV.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistLV.ImageStream")));
			this.imglistLV.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// timerInit
			// 
			this.timerInit.Interval = 20;
			this.timerInit.Tick += new System.EventHandler(this.timerInit_Tick);
			// 
			// frmManagerBeginN
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(498, 344);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmManagerBeginN";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "打开库";
			this.Load += new System.EventHandler(this.frmManagerBegin_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxBaseList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The setter only stores the value and does not reload the list, so callers should set it
		/// before the form loads, because both Load and the timer tick read it.
		/// </summary>
		public int FileType
		{
			set
			{
				SetFileType(value);
			}
			get
			{
				return _fileType;
			}
		}
		public void SetFileType(int fileType)
		{
			_fileType = fileType;
			try
			{
			}
			catch
			{
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// When maintenance is disabled the Open button is hidden, and this guard also stops
			// the double-click and context-menu paths that call this handler directly.
			if(!Global.IsEnableMaintainDBContent) return;

			ListViewItem item = CheckSelect(lvBase);
			if(item == null) return;

			// Tag was set to the database object by AddDBEnginesToListView.
			model.Database db = (model.Database)item.Tag;

			if(SelectFinished != null)
			{
				// Subscribers run while the dialog is still open, before DialogResult and Close.
				SelectFinished(this, new SelectEventArgs(db));
			}
			
			DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Rebuilds the list from the engine call that matches FileType; any other FileType value
		/// leaves the empty array, so the list stays empty. Exceptions are swallowed, so a failure
		/// partway through leaves only the rows added so far.
		/// </summary>
		private void AddDBEnginesToListView(ListView lv)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				lv.Items.Clear();
				model.Database[] dbs = new model.Database[0];
				if(FileType == (int)DataFileType.DictFile)
				{
					dbs = GlobalNetEngines.netDBEngine.GetAllEnabledDictDatabasesNoExInfo();
				}
				else if(FileType == (int)DataFileType.TermFile)
				{
					dbs = GlobalNetEngines.netDBEngine.GetAllEnabledTermDatabasesNoExInfo();
				}
				else if(FileType == (int)DataFileType.MemFile)
				{
					dbs = GlobalNetEngines.netDBEngine.GetAllEnabledMemDatabasesNoExInfo();
				}

				model.Database db = new model.Database();

				if (dbs.Length > 0)
				{
					string sLanWay = "";
					
					for (int i = 0; i < dbs.Length; i++)
					{
						db = dbs[i];
						lv.Items.Add(db.name);
						// Index i matches dbs[i] because the list was cleared and rows are added
						// in order.
						lv.Items[i].StateImageIndex = 0;

						// A null or blank description shows the placeholder text instead.
						string dbDesc = (db.Description==null) ? "" : db.Description.Trim();
						if(dbDesc.Length < 1)
						{
							dbDesc = "无说明";
						}

						lv.Items[i].SubItems.Add(dbDesc);

						// The language column is filled only for a positive source language; for
						// example, SourceLanguage 0 gives an empty cell.
						if(db.SourceLanguage > 0)
						{
							sLanWay = Global.GetLanWayString(db.SourceLanguage, db.TargetLanguage, true);
						}
						else
						{
							sLanWay = "";
						}
						lv.Items[i].SubItems.Add(sLanWay);

						lv.Items[i].Tag = db;
					}
				}
			}
			catch
			{
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Returns the first selected row or null; with MultiSelect off there is at most one.
		/// </summary>
		private ListViewItem GetSelectedItem(ListView lv)
		{
			if(lv == null) return null;
			if(lv.Items.Count < 1) return null;

			ListViewItem selectItem = null;

			ListViewItem selItem = null;
			for(int i = 0; i < lv.Items.Count; i ++)
			{
				selItem = lv.Items[i];
				if(selItem.Selected)
				{
					selectItem = selItem;
					break;
				}
			}			

			return selectItem;
		}
		/// <summary>
		/// Matches the trimmed row text against the trimmed name, case-insensitively, and returns
		/// the first hit; for example, " Default.MEM " matches a row "default.mem". A null or blank
		/// name returns null.
		/// </summary>
		private ListViewItem GetItemByEngineName(ListView lv, string engineName)
		{
			if(lv == null || engineName == null) return null;
			if(lv.Items.Count < 1) return null;

			engineName = engineName.Trim();
			if(engineName.Length < 1) return null;

			ListViewItem selectItem = null;

			ListViewItem selItem = null;
			for(int i = 0; i < lv.Items.Count; i ++)
			{
				selItem = lv.Items[i];
				if(selItem.Text.Trim().ToLower() == engineName.ToLower())
				{
					selectItem = selItem;
					break;
				}
			}			

			return selectItem;
		}
		/// <summary>
		/// Warns the user when nothing is selected and returns null, which callers treat as a
		/// signal to stop.
		/// </summary>
		private ListViewItem CheckSelect(ListView lv)
		{
			ListViewItem item = GetSelectedItem(lv);
			if(item == null)
			{
				System.Windows.Forms.MessageBox.Show("必须选择一个库！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}

			return item;
		}

        private void frmManagerBegin_Load(object sender, System.EventArgs e)
        {
            // Titles are changed only when content maintenance is disabled; otherwise the designer
            // title stays.
            if (!Global.IsEnableMaintainDBContent)
            {
                if (FileType == (int)DataFileType.DictFile)
                {
                    this.Text = "管理词库";
                }
                else if (FileType == (int)DataFileType.TermFile)
                {
                    this.Text = "管理术语库";
                }
                else if (FileType == (int)DataFileType.MemFile)
                {
                    this.Text = "管理记忆库";
                }
            }

            btnOk.Visible = Global.IsEnableMaintainDBContent;

            lblNote.Visible = Global.IsEnableMaintainDBContent;

            // DoEvents lets the dialog paint and respond between the engine initializations.
            System.Windows.Forms.Application.DoEvents();
            Global.InitNetDBEngine();

            System.Windows.Forms.Application.DoEvents();
            Global.InitLanguage();

            System.Windows.Forms.Application.DoEvents();
            // Defers list filling until after Load returns, so the form appears before the engine
            // query runs.
            timerInit.Enabled = true;
        }

		private void btnModify_Click(object sender, System.EventArgs e)
		{
			ListViewItem item = CheckSelect(lvBase);
			if(item == null) return;

			string engineName = item.Text;

			frmModifyDatabase frm = new frmModifyDatabase();
			frm.ModifyFinished += new frmModifyDatabase.ModifyHandle(this.DoModifyFinished);
			frm.SetLanguages(Global.Languages);
			frm.ShowDialog();
		}
        /// <summary>
        /// After a database is added, the whole list is reloaded.
        /// </summary>
        private void DoAddFinished(object sender, frmAddDatabase.AddEventArgs e)
        {
			this.AddDBEnginesToListView(lvBase);
        }
		
		private void DoAddExtFinished(object sender, WelraNor.DataTransFile.frmTransFile.TransEventArgs e)
		{
			this.AddDBEnginesToListView(lvBase);
		}
		/// <summary>
		/// Updates only the description cell (SubItems[1]) of the row whose name matches; the Tag
		/// and the language column keep their old values.
		/// </summary>
		private void DoModifyFinished(object sender, frmModifyDatabase.ModifyEventArgs e)
		{
			ListViewItem item = GetItemByEngineName(lvBase, e.DB.name);
			if(item != null)
			{
				item.SubItems[1].Text = e.DB.Description.Trim();
			}
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			bool hasRight = false;
			// The name "admin" in any letter case bypasses the rights check.
			if(Global.UserName.ToLower() == "admin")
			{
				hasRight = true;
			}
			else
			{
				// Right code "9001" is required to create; delete uses "9002" and upload uses
				// "9004".
				hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9001");
			}
			if(!hasRight)
			{
				System.Windows.Forms.MessageBox.Show("没有权限！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			frmAddDatabase frm = new frmAddDatabase();
			frm.AddFinished += new frmAddDatabase.AddHandle(this.DoAddFinished);
			frm.SetLanguages(Global.Languages);
			frm.TopMost = true;
			frm.ShowDialog();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			bool hasRight = false;
			if(Global.UserName.ToLower() == "admin")
			{
				hasRight = true;
			}
			else
			{
				hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9002");
			}
			if(!hasRight)
			{
				System.Windows.Forms.MessageBox.Show("没有权限！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			ListViewItem item = CheckSelect(lvBase);
			if(item == null) return;

			string engineName = item.Text;

			string defDb = "";
			if(FileType == (int)DataFileType.DictFile)
			{
				defDb = "Default.did";
			}
			else if(FileType == (int)DataFileType.TermFile)
			{
				defDb = "Default.tmd";
			}
			else if(FileType == (int)DataFileType.MemFile)
			{
				defDb = "Default.mem";
			}

			// The protected name depends on FileType and is compared case-insensitively, so
			// "DEFAULT.MEM" is refused for memory files; for an unknown FileType defDb stays
			// empty.
			if(engineName.ToLower() == defDb.ToLower())
			{
				System.Windows.Forms.MessageBox.Show("不能删除缺省库" + defDb + "！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				return;
			}

			if(System.Windows.Forms.MessageBox.Show("删除是不可恢复的，确定要删除吗？", "提示信息",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)
				!= System.Windows.Forms.DialogResult.Yes)
			{
				return;
			}

			bool ok = false;
			if(FileType == (int)DataFileType.DictFile)
				ok = GlobalNetEngines.netDictEngine.DeleteDictDB(engineName);
			else if(FileType == (int)DataFileType.TermFile)
				ok = GlobalNetEngines.netDictEngine.DeleteTermDB(engineName);
			else if(FileType == (int)DataFileType.MemFile)
				ok = GlobalNetEngines.netSentEngine.DeleteMemDB(engineName);

			// The row is removed only when the engine reports success, and the list is not
			// reloaded.
			if(ok)
				item.Remove();
			else
				System.Windows.Forms.MessageBox.Show("删除失败！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
		}

		/// <summary>
		/// The button is hidden in the designer; the handler passes the selected name and the
		/// current FileType to the download dialog.
		/// </summary>
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			ListViewItem item = CheckSelect(lvBase);
			if(item == null) return;

			string engineName = item.Text;

			model.TransFile getFile = new model.TransFile();
			getFile.name = engineName;
			getFile.types = FileType;

			WelraNor.DataTransFile.frmGetFile frm = new WelraNor.DataTransFile.frmGetFile();
			frm.FileType = getFile.types;
			frm.SetGetFile(getFile);
			frm.TopMost = true;
			frm.ShowDialog();
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string sType = "MemDBSource";
			string sDBType = "";
			try
			{
				// The type is always looked up under "MemDBSource", whatever FileType is. Upload
				// continues only when that type is empty or "ACCESS", and a failed lookup leaves
				// it empty, so upload continues.
				sDBType = GlobalNetEngines.netEngine.GetDBType(sType).Trim().ToUpper();
				if(sDBType == "ACCESS") sDBType = "";
			}
			catch
			{
			}
			if(sDBType != "")
			{
				System.Windows.Forms.MessageBox.Show("请打开一个库然后执行批量导入。", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				return;
			}

			bool hasRight = false;
			if(Global.UserName.ToLower() == "admin")
			{
				hasRight = true;
			}
			else
			{
				hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9004");
			}
			if(!hasRight)
			{
				System.Windows.Forms.MessageBox.Show("没有权限！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			WelraNor.DataTransFile.frmTransFile frm = new WelraNor.DataTransFile.frmTransFile();
			frm.FileType = FileType;
			frm.TransFinished += new WelraNor.DataTransFile.frmTransFile.TransHandle(this.DoAddExtFinished);
			frm.TopMost = true;
			frm.ShowDialog();
		}

		private void lvDict_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-click opens only when maintenance is enabled, matching the hidden Open
			// button.
			if(Global.IsEnableMaintainDBContent)
				this.btnOk_Click(this.btnOk, null);
		}

		private void pmiOpen_Click(object sender, System.EventArgs e)
		{
			// The null sender is harmless because btnOk_Click does not read it.
			this.btnOk_Click(null, System.EventArgs.Empty);
		}

		private void pmiMakeIndex_Click(object sender, System.EventArgs e)
		{
			ListViewItem item = CheckSelect(lvBase);
			if(item == null) return;

			string engineName = item.Text;

			Cursor.Current = Cursors.WaitCursor;

			bool ok = false;

			// An exception leaves ok false, so it is reported as a failed index build.
			try
			{
				if(FileType == (int)DataFileType.DictFile)
					ok = GlobalNetEngines.netDictEngine.MakeDictIndex(engineName);
				else if(FileType == (int)DataFileType.TermFile)
					ok = GlobalNetEngines.netDictEngine.MakeTermIndex(engineName);
				else if(FileType == (int)DataFileType.MemFile)
					ok = GlobalNetEngines.netSentEngine.MakeMemIndex(engineName);
			}
			catch
			{
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			if(ok)
				System.Windows.Forms.MessageBox.Show("创建索引完毕！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			else
				System.Windows.Forms.MessageBox.Show("创建索引失败！", "提示信息", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
		}

		private void pmiProperty_Click(object sender, System.EventArgs e)
		{
			ListViewItem item = CheckSelect(lvBase);
			if(item == null) return;

			// Opens the modify dialog preloaded with the tagged database; on completion
			// DoModifyFinished refreshes the description cell.
			frmModifyDatabase frm = new frmModifyDatabase();
			frm.Text = "库属性";
			model.Database engine = (model.Database)item.Tag;
			frm.ModifyFinished += new frmModifyDatabase.ModifyHandle(this.DoModifyFinished);
			frm.SetDB(engine);
			frm.SetLanguages(Global.Languages);
			frm.ShowDialog();
		}

		private void pmlv_Popup(object sender, System.EventArgs e)
		{
			// Re-evaluated on each popup, so the Open item and its separator follow the current
			// maintenance setting.
			pmiOpen.Visible = Global.IsEnableMaintainDBContent;
			pmiSpOpen.Visible = pmiOpen.Visible;
		}

		private void timerInit_Tick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// The timer is stopped before the slow work so that DoEvents calls cannot let a second
			// tick enter, and the tick runs once.
			timerInit.Enabled = false;

			try
			{
				AddDBEnginesToListView(lvBase);
			}
			catch
			{
			}
			finally
			{
				timerInit.Enabled = false;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}

            // The remaining engines are initialized only after the list is shown, with DoEvents
            // between them to keep the dialog responsive.
            System.Windows.Forms.Application.DoEvents();
            Global.InitNetUserEngine();

            System.Windows.Forms.Application.DoEvents();
            Global.InitNetSentEngine();

            System.Windows.Forms.Application.DoEvents();
            Global.InitNetDataFileEngine();

			System.Windows.Forms.Application.DoEvents();
            Global.InitNetEngine();

			System.Windows.Forms.Application.DoEvents();
			Global.InitLanguageForce();
		}
	}
}
