/*
 * Shows a dialog that lists the enabled dictionary, term or memory databases for the current
 * FileType and lets the user create, delete, upload, download, index or edit one. Load sets the
 * title and button visibility, initialises the database engine and the language list, and then
 * starts timerInit. The first timer tick fills the list and initialises the remaining engines.
 * Each list item keeps its model.Database in Tag, which the open and property actions read back.
 * When maintenance is enabled, opening a database raises SelectFinished with that database and
 * closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms;
using System.Web.Services;
using WelraNor;
using WelraNor.CommonEngine;

namespace WelraNor.DictManager
{
	/// <summary>
	/// 管理词库、术语库或记忆库，并可选择一个库打开
	/// </summary>
	public class frmManagerBeginN : System.Windows.Forms.Form
	{
		/// <summary>
		/// Carries the database picked in the list to SelectFinished subscribers; it is set once in
		/// the constructor and exposed read-only through DB.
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
					return this._db;
				}
			}
		}
		public delegate void SelectHandle(object sender, SelectEventArgs e);
		/// <summary>
		/// Backing delegate for SelectFinished; btnOk_Click checks it for null, so with no
		/// subscriber the dialog still closes with OK.
		/// </summary>
		SelectHandle selectFinishedHandler = null;
		public event SelectHandle SelectFinished 
		{
			add 
			{
				selectFinishedHandler += value;
			}
			remove 
			{
				selectFinishedHandler -= value;
			}
		}
		/// <summary>
		/// Defaults to dictionary, stored as the int value of DataFileType; it decides which list
		/// is loaded, which default database is protected from deletion, and which delete and index
		/// calls are used.
		/// </summary>
		private int _fileType = (int)DataFileType.DictFile;
		public int FileType 
		{
			get
			{ 
				return _fileType;
			}
			set 
			{
				SetFileType(value);
			}
		}

		/// <summary>
		/// Only stores the value; the list shows the new type at the next AddDBEnginesToListView
		/// call, so set it before the form loads and the timer fills the list.
		/// </summary>
		public void SetFileType(int fileType)
		{
			_fileType = fileType;
			try
			{
			}
			catch(Exception ex)
			{
				string err = ex.Message;
			}
		}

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
		private System.Windows.Forms.ListView lvBase;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.ContextMenu pmlv;
		private System.Windows.Forms.MenuItem pmiOpen;
		private System.Windows.Forms.MenuItem pmiSpOpen;
		private System.Windows.Forms.MenuItem pmiProperty;
		private System.Windows.Forms.MenuItem pmiSpMakeIndex;
		private System.Windows.Forms.MenuItem pmiMakeIndex;
		/// <summary>
		/// Fires 20 ms after Load enables it; the tick handler disables it at once, so the list is
		/// filled once, after the form has appeared.
		/// </summary>
		private System.Windows.Forms.Timer timerInit;

		public frmManagerBeginN()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary> 
		/// 设计器支持所必需的方法 - 不要使用代码编辑器修改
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
			this.btnCancel.Location = new System.Drawing.Point(400, 308);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(287, 308);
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
			this.btnCopy.Location = new System.Drawing.Point(384, 115);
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
			this.btnAdd.Location = new System.Drawing.Point(384, 163);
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
			this.pmlv.Popup += new System.EventHandler(this.pmlv_Popup);
			this.pmlv.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.pmiOpen,
            this.pmiSpOpen,
            this.pmiMakeIndex,
            this.pmiSpMakeIndex,
            this.pmiProperty});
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

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// With maintenance disabled the Open button is hidden, and this guard also stops
			// double-click and the Open menu item from selecting a database.
			if (!Global.IsEnableMaintainDBContent) return;

			ListViewItem tempItem=this.CheckSelect(this.lvBase);
			if (tempItem==null) return;
			// Tag holds the model.Database stored by AddDBEnginesToListView.
			model.Database db=(model.Database)tempItem.Tag;
			if (this.selectFinishedHandler != null)
			{
				this.selectFinishedHandler(this,new SelectEventArgs(db));
			}
			this.DialogResult=DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Clears and refills the list for the current FileType. A FileType other than 1, 2 or 3
		/// leaves the list empty. Any exception is reported to the user, and the list may be left
		/// partly filled.
		/// </summary>
		private void AddDBEnginesToListView(ListView lv)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				//清空ListView
				lv.Items.Clear();
				//读取库信息
				model.Database[] dbTagList=new model.Database[0];
				// Exactly one of the three engine calls runs; any other FileType keeps the empty
				// array.
				if (this.FileType == (int)DataFileType.DictFile)//dict
				{
					dbTagList=GlobalNetEngines.netDBEngine.GetAllEnabledDictDatabasesNoExInfo();
				}
				else if (this.FileType == (int)DataFileType.TermFile) //term
				{
					dbTagList=GlobalNetEngines.netDBEngine.GetAllEnabledTermDatabasesNoExInfo();
				}
				else if (this.FileType == (int)DataFileType.MemFile)//mem
				{
					dbTagList=GlobalNetEngines.netDBEngine.GetAllEnabledMemDatabasesNoExInfo();
				}
            
				model.Database dbEngine=new model.Database();
				
				if (dbTagList.Length > 0)
				{
					string lanWayName="";
					//读取库的信息，并添加入listview
					for(int i=0;i<dbTagList.Length;i++)
					{
						dbEngine=dbTagList[i];

						//先加入库名字
						lv.Items.Add(dbEngine.name);
						// Indexing by i matches the item just added only because the list was
						// cleared first; state image 0 comes from imglistLV.
						lv.Items[i].StateImageIndex=0;
						string strTemp=(dbEngine.Description==null) ? "" : dbEngine.Description.Trim();
						// A null, empty or whitespace-only description is shown as the placeholder
						// text instead.
						if (strTemp.Length < 1) strTemp="无说明";
						//加入库说明
						lv.Items[i].SubItems.Add(strTemp);

						//加入语种信息
						if (dbEngine.SourceLanguage > 0)
						{
							// A SourceLanguage of 0 or less adds an empty cell, so every row still
							// has three columns.
							lanWayName=Global.GetLanWayString(dbEngine.SourceLanguage,dbEngine.TargetLanguage,true);
						}
						else
						{
							lanWayName="";
						}
						lv.Items[i].SubItems.Add(lanWayName);
						//在Tag中保存库对象dbEngine
						lv.Items[i].Tag=dbEngine;
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show("读取库列表失败：" + ex.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			finally
			{
				// The wait cursor is reset even when loading throws.
				Cursor.Current = Cursors.Default;
			}
		}
	
		//得到选中的Listview中的Item
		private ListViewItem GetSelectedItem(ListView lv)
		{
			// Returns the first selected item, or null for a null list, an empty list or no
			// selection; MultiSelect is off, so at most one item can be selected.
			if (lv==null) return null;
			if (lv.Items.Count < 1) return null;
			ListViewItem selectedItem=null;
			ListViewItem tempItem=null;
			//用循环语句来搜索选中的Listview中的Item
			for (int i=0;i<lv.Items.Count;i++)
			{
				tempItem=lv.Items[i];
				if (tempItem.Selected)
				{
					selectedItem=tempItem;
					break;
				}
			}
			return selectedItem;
		}

		private ListViewItem GetItemByEngineName(ListView lv,string engineName)
		{
			if (lv==null || engineName==null ) return null;
			if (lv.Items.Count < 1) return null;

			// Both sides are trimmed and lowercased, so " Default.did " matches an item whose text
			// is "default.did"; a name that is blank after trimming returns null.
			engineName=engineName.Trim();
			if (engineName.Length < 1) return null;
			
			ListViewItem selectedItem=null;
			ListViewItem tempItem=null;
			//用循环语句来搜索名称相同的Listview中的Item
			for (int i=0;i<lv.Items.Count;i++)
			{
				tempItem=lv.Items[i];
				if (tempItem.Text.Trim().ToLower()==engineName.ToLower())
				{
					selectedItem=tempItem;
					break;
				}
			}
			return selectedItem;
		}


		//检查是否有选中的Listview中的Item
		private ListViewItem CheckSelect(ListView lv)
		{
			// Warns the user when nothing is selected; callers only need to check for null.
			ListViewItem selectedItem=this.GetSelectedItem(lv);

			if (selectedItem==null)
			{
				MessageBox.Show("必须选择一个库！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			return selectedItem;
		}

		private void frmManagerBegin_Load(object sender, System.EventArgs e)
		{
			// The title changes only when maintenance is disabled; otherwise it keeps the designer
			// title.
			if (!Global.IsEnableMaintainDBContent)
			{
				if (this.FileType == (int)DataFileType.DictFile)
				{
					this.Text="管理词库";
				}
				else if (this.FileType == (int)DataFileType.TermFile)
				{
					this.Text="管理术语库";
				}
				else if (this.FileType == (int)DataFileType.MemFile)
				{
					this.Text="管理记忆库";
				}
			}

			btnOk.Visible=Global.IsEnableMaintainDBContent;
			lblNote.Visible=Global.IsEnableMaintainDBContent;
			
			// DoEvents between the init calls lets the form repaint while initialisation runs on
			// the UI thread.
			System.Windows.Forms.Application.DoEvents();
			Global.InitNetDBEngine();
			System.Windows.Forms.Application.DoEvents();
			Global.InitLanguage();
			System.Windows.Forms.Application.DoEvents();
			// Loading is left to the timer so the dialog is shown before the list is filled.
			timerInit.Enabled=true;
		}


		//修改
		private void btnModify_Click(object sender, System.EventArgs e)
		{
			ListViewItem selectedItem=CheckSelect(lvBase);
			if (selectedItem==null) return; 
			string selectedName=selectedItem.Text;

			WelraNor.DictManager.frmModifyDatabase frmTempModify=new frmModifyDatabase();
			frmTempModify.ModifyFinished+=new frmModifyDatabase.ModifyHandle(this.DoModifyFinished);
			frmTempModify.SetLanguages(Global.Languages);
			frmTempModify.ShowDialog();
		}

		private void DoAddFinished(object sender, WelraNor.DictManager.frmAddDatabase.AddEventArgs e)
		{
			// The whole list is rebuilt from the engine so the new database appears.
			this.AddDBEnginesToListView(this.lvBase);
		}

		private void DoAddExtFinished(object sender, WelraNor.DataTransFile.frmTransFile.TransEventArgs e) 
		{
			this.AddDBEnginesToListView(this.lvBase);
		}

		private void DoModifyFinished(object sender, WelraNor.DictManager.frmModifyDatabase.ModifyEventArgs e)
		{
			// Matches by name and updates only the description column; the Tag object is left as
			// it was.
			ListViewItem tempItem=this.GetItemByEngineName(this.lvBase,e.DB.name);
			if (tempItem != null)
			{
				tempItem.SubItems[1].Text=e.DB.Description.Trim();
			}
		}

		//添加词库或术语库字典或记忆库
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			bool right=false;
			// A user named admin, in any letter case, skips the check; every other user needs
			// right "9001" from the user engine.
			if (Global.UserName.ToLower() == "admin")
			{
				right=true;
			}
			else
			{
				right=GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9001");
			}
			if (!right)
			{
				MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			WelraNor.DictManager.frmAddDatabase tempFrmAddDatabase = new frmAddDatabase();
			tempFrmAddDatabase.AddFinished+=new frmAddDatabase.AddHandle(this.DoAddFinished);
			tempFrmAddDatabase.SetLanguages(Global.Languages);
			tempFrmAddDatabase.TopMost=true;
			// The add dialog reports back through DoAddFinished, which reloads the list.
			tempFrmAddDatabase.ShowDialog();
		}

		//删除
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			bool right=false;
			if (Global.UserName.ToLower() == "admin")
			{
				right=true;
			}
			else
			{
				right=GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9002");
			}
			if (!right)
			{
				MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			ListViewItem selectedItem=CheckSelect(lvBase);
			if (selectedItem==null) return;
			string selectedName=selectedItem.Text;
			string defaultDbName="";
			// Each type has one protected default name, compared without regard to case, so
			// "DEFAULT.DID" cannot be deleted from the dictionary list.
			if (this.FileType == (int)DataFileType.DictFile)
			{
				defaultDbName="Default.did";
			}
			else if (this.FileType == (int)DataFileType.TermFile)
			{
				defaultDbName="Default.tmd";
			}
			else if (this.FileType == (int)DataFileType.MemFile)
			{
				defaultDbName="Default.mem";
			}
			if (selectedName.ToLower() == defaultDbName.ToLower())
			{
				MessageBox.Show("不能删除缺省库"+defaultDbName+"！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			// Deletion runs only after Yes; the row is removed only if the engine returns true,
			// otherwise the list is left unchanged and an error is shown.
			if (MessageBox.Show("删除是不可恢复的，确定要删除吗？","提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
			{
				bool flag=false;
				if (this.FileType == (int)DataFileType.DictFile)
				{
					flag=GlobalNetEngines.netDictEngine.DeleteDictDB(selectedName);
				}
				else if (this.FileType == (int)DataFileType.TermFile)
				{
					flag=GlobalNetEngines.netDictEngine.DeleteTermDB(selectedName);
				}
				else if (this.FileType == (int)DataFileType.MemFile)
				{
					flag=GlobalNetEngines.netSentEngine.DeleteMemDB(selectedName);
				}
				if (flag)
				{
					selectedItem.Remove();
				}
				else
				{
					MessageBox.Show("删除失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				
			}
		}

		//下载
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			ListViewItem selectedItem=CheckSelect(lvBase);
			if (selectedItem==null) return;
			string selectedName=selectedItem.Text;
			
			// The item name and the current FileType describe the file for frmGetFile; the list is
			// not reloaded afterwards.
			model.TransFile getFile=new model.TransFile();
			getFile.name=selectedName;
			getFile.types=this.FileType;
						
			//get remote的Engine
			WelraNor.DataTransFile.frmGetFile tempFrmGetFile=new WelraNor.DataTransFile.frmGetFile();
			tempFrmGetFile.FileType=getFile.types;
			tempFrmGetFile.SetGetFile(getFile);
			tempFrmGetFile.TopMost=true;
			tempFrmGetFile.ShowDialog();
		}

		//上传
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string dbSourceName="DictDBSource";
			string str_DbType="";
			try
			{
				// Any database type other than ACCESS (after trimming, in any case) blocks upload
				// from here and tells the user to import from inside an opened library. ACCESS
				// becomes empty and allows upload. An exception leaves the type empty, so the
				// permission check follows.
				str_DbType=GlobalNetEngines.netEngine.GetDBType(dbSourceName).Trim().ToUpper();
				if (str_DbType == "ACCESS") str_DbType="";
			}
			catch{}
			if (str_DbType!="")
			{
				MessageBox.Show("请打开一个库然后执行批量导入。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			bool right=false;
			if (Global.UserName.ToLower() == "admin")
			{
				right=true;
			}
			else
			{
				right=GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9004");
			}
			if (!right)
			{
				MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			
			WelraNor.DataTransFile.frmTransFile tempFrmAddExt=new WelraNor.DataTransFile.frmTransFile();
			tempFrmAddExt.FileType=this.FileType;
			// When the transfer finishes, DoAddExtFinished reloads the list.
			tempFrmAddExt.TransFinished+=new WelraNor.DataTransFile.frmTransFile.TransHandle(this.DoAddExtFinished);
			tempFrmAddExt.TopMost=true;
			tempFrmAddExt.ShowDialog();
		}

		private void lvDict_DoubleClick(object sender, System.EventArgs e)
		{
			if (WelraNor.Global.IsEnableMaintainDBContent)
			{
				// Double-click opens the selected database the same way the Open button does, but
				// only when maintenance is enabled.
				btnOk_Click(this.btnOk,null);
			}
		}

		//打开库
		private void pmiOpen_Click(object sender, System.EventArgs e)
		{
			// The sender is passed as null; btnOk_Click does not read it and repeats the
			// maintenance check itself.
			btnOk_Click(null,EventArgs.Empty);
		}

		//创建索引
		private void pmiMakeIndex_Click(object sender, System.EventArgs e)
		{
			ListViewItem selectedItem=CheckSelect(lvBase);
			if (selectedItem==null) return;
			string selectedName=selectedItem.Text;
			
			Cursor.Current=Cursors.WaitCursor;
			//创建索引
			bool flag=false;
			// An exception, or a FileType matching none of the branches, leaves flag false, so the
			// user sees the failure message.
			try
			{
				if (this.FileType == (int)DataFileType.DictFile)//词库
				{
					flag=GlobalNetEngines.netDictEngine.MakeDictIndex(selectedName);
				}
				else if (this.FileType == (int)DataFileType.TermFile)//术语库
				{
					flag=GlobalNetEngines.netDictEngine.MakeTermIndex(selectedName);
				}
				else if (this.FileType == (int)DataFileType.MemFile) //记忆库
				{
					flag=GlobalNetEngines.netSentEngine.MakeMemIndex(selectedName);
				}
			}
			catch{}
			finally
			{
				// The cursor is reset before any message box is shown.
				Cursor.Current=Cursors.Default;
			}
			if (flag)
			{
				//成功
				MessageBox.Show("创建索引完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
			{
				//失败
				MessageBox.Show("创建索引失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}

		//属性
		private void pmiProperty_Click(object sender, System.EventArgs e)
		{
			ListViewItem selectedItem=CheckSelect(lvBase);
			if (selectedItem==null) return;
			
			WelraNor.DictManager.frmModifyDatabase frmTempModify=new frmModifyDatabase();
			frmTempModify.Text="库属性";
			// The stored database is passed to the modify dialog; when it finishes,
			// DoModifyFinished refreshes the description column.
			model.Database dbEngine=(model.Database) selectedItem.Tag;
			frmTempModify.ModifyFinished+=new frmModifyDatabase.ModifyHandle(this.DoModifyFinished);
			frmTempModify.SetDB(dbEngine);
			frmTempModify.SetLanguages(Global.Languages);
			frmTempModify.TopMost=true;
			frmTempModify.ShowDialog();
		}

		private void pmlv_Popup(object sender, System.EventArgs e)
		{
			// Runs each time the menu opens; the separator is hidden together with Open so no
			// leading separator is left.
			this.pmiOpen.Visible=Global.IsEnableMaintainDBContent;
			this.pmiSpOpen.Visible=this.pmiOpen.Visible;
		}

		private void timerInit_Tick(object sender, System.EventArgs e)
		{
			Cursor.Current=Cursors.WaitCursor;
			
			// Disabled first so no further tick fires while DoEvents runs during loading; the
			// finally block disables it again.
			timerInit.Enabled=false;
			try
			{
				// Loading errors are reported inside AddDBEnginesToListView; the empty catch only
				// keeps the engine setup below running.
				this.AddDBEnginesToListView(this.lvBase);
			}
			catch{}
			finally
			{
				timerInit.Enabled=false;
				Cursor.Current=Cursors.Default;
			}
			System.Windows.Forms.Application.DoEvents();
			// The remaining engines are initialised after the list is shown, with DoEvents between
			// each call so the dialog stays painted.
			Global.InitNetUserEngine();
			System.Windows.Forms.Application.DoEvents();
			Global.InitNetDictEngine();
			System.Windows.Forms.Application.DoEvents();
			Global.InitNetDataFileEngine();
			System.Windows.Forms.Application.DoEvents();
			Global.InitNetEngine();
			System.Windows.Forms.Application.DoEvents();
			// Runs after the InitLanguage call made in Load.
			Global.InitLanguageForce();
		}

		}
	}
