/*
 * Shows the memory databases held in the shared GlobalEngines.memEngines collection and lets the
 * user open, create, register, copy, delete, index or edit the properties of one. On load the list
 * view is filled from that collection. The create, register and modify dialogs report back through
 * events whose handlers rebuild or patch the list. Actions on an existing database take the single
 * selected row through CheckSelect and look up the engine by that row's text, so the first column
 * must hold the engine name as the collection knows it. Opening marks the engine enabled, raises
 * SelectFinished and closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MemEngine ;
using DictEngine ;
using Global = DalvaNix.Global ;

namespace WelraNor.MemManager
{
	/// <summary>
	/// 记忆库管理器开始界面
	/// </summary>

	public class frmMemManagerBegin : System.Windows.Forms.Form
	{
		#region 私有变量－－－－－－－－－－－－－－－－
		private System.Windows.Forms.Panel pnlMain;
		/// <summary>
		/// One row per engine: column 0 is the engine name and serves as the lookup key, column 1
		/// is the description, and column 2 is the language pair.
		/// </summary>
		private System.Windows.Forms.ListView lvDict;
		private System.Windows.Forms.ColumnHeader colDictDataBaseName;
		private System.Windows.Forms.ColumnHeader colDictDatabaseDesc;
		private System.Windows.Forms.ColumnHeader colDictDatabaseRemark;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxBaseList;
        private Button btnCopy;
	   	private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Supplies the state image; every row is given state image index 0.
		/// </summary>
		private System.Windows.Forms.ImageList imglistLV;
		/// <summary>
		/// Used only by btnCopy_Click to choose the copy target. Its .mem filter does not stop
		/// other names, so the handler checks the extension again.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

        public MemEngine.MemEngines memEngines = GlobalEngines.memEngines;
        private Button btnNew;
        private Label lblNote;
        /// <summary>
        /// Right-click menu on lvDict with open, build index and properties, split by the two
        /// separator items.
        /// </summary>
        private ContextMenu pmlv;
        private MenuItem pmiOpen;
        private MenuItem pmiSpOpen;
        private MenuItem pmiMakeIndex;
        private MenuItem pmiSpMakeIndex;
        private MenuItem pmiProperty;

        #endregion 私有变量－－－－－－－－－－－－－－－－
        #region 公有变量和事件，属性----------------------------

        /// <summary>
        /// Raised by btnOk_Click before the form closes. It carries the chosen engine or null.
        /// </summary>
        public event SelectHandle SelectFinished = null;           //选定后激发的事件

		#endregion 公有变量和事件，属性----------------------------

		public frmMemManagerBegin()
		{

			// Builds the controls and wires the handlers. The list itself is filled later by the
			// Load handler.
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard dispose pattern: the designer container is released only on an explicit
			// Dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. It also wires every click handler, the list's double-click and Load to
		/// frmDictManagerBegin_Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmMemManagerBegin));
			this.pnlMain = new System.Windows.Forms.Panel();
            this.lblNote = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.gbxBaseList = new System.Windows.Forms.GroupBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lvDict = new System.Windows.Forms.ListView();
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
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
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
            this.pnlMain.Size = new System.Drawing.Size(482, 328);
            this.pnlMain.TabIndex = 0;
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(34, 292);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(239, 31);
            this.lblNote.TabIndex = 6;
            this.lblNote.Text = "若要维护库内容请选择一个库并打开它。";
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(384, 288);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(284, 288);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(70, 23);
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
            this.gbxBaseList.Controls.Add(this.lvDict);
            this.gbxBaseList.Location = new System.Drawing.Point(17, 15);
            this.gbxBaseList.Name = "gbxBaseList";
            this.gbxBaseList.Size = new System.Drawing.Size(447, 257);
            this.gbxBaseList.TabIndex = 0;
            this.gbxBaseList.TabStop = false;
            this.gbxBaseList.Text = "库列表";
            // 
            // btnNew
            // 
            this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnNew.Location = new System.Drawing.Point(369, 56);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(67, 23);
            this.btnNew.TabIndex = 9;
            this.btnNew.Text = "新建库";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCopy.Location = new System.Drawing.Point(369, 156);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(67, 23);
            this.btnCopy.TabIndex = 8;
            this.btnCopy.Text = "复制库";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAdd.Location = new System.Drawing.Point(369, 106);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(67, 23);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "添加库";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelete.Location = new System.Drawing.Point(369, 206);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(67, 23);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "删除库";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lvDict
            // 
            this.lvDict.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDictDataBaseName,
            this.colDictDatabaseDesc,
            this.colDictDatabaseRemark});
            this.lvDict.ContextMenu = this.pmlv;
            this.lvDict.FullRowSelect = true;
            this.lvDict.Location = new System.Drawing.Point(12, 24);
            this.lvDict.MultiSelect = false;
            this.lvDict.Name = "lvDict";
            this.lvDict.Size = new System.Drawing.Size(349, 216);
            this.lvDict.StateImageList = this.imglistLV;
            this.lvDict.TabIndex = 3;
            this.lvDict.View = System.Windows.Forms.View.Details;
            this.lvDict.DoubleClick += new System.EventHandler(this.lvDict_DoubleClick);
            // 
            // colDictDataBaseName
            // 
            this.colDictDataBaseName.Text = "库名称";
            this.colDictDataBaseName.Width = 90;
            // 
            // colDictDatabaseDesc
            // 
            this.colDictDatabaseDesc.Text = "说明";
            this.colDictDatabaseDesc.Width = 140;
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
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "记忆库文件(*.mem)|*.mem";
            this.saveFileDialog1.Title = "复制库到其它位置";
            // 
            // frmMemManagerBegin
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(482, 328);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMemManagerBegin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打开";
            this.Load += new System.EventHandler(this.frmDictManagerBegin_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxBaseList.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Closes without raising SelectFinished, so callers only see DialogResult.Cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel ;
			this.Close() ;

		}

		/// <summary>
		/// Shared open path, also reached from the list's double-click and the Open menu item. It
		/// returns early, leaving the form open, when nothing is selected.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			
			ListViewItem lvItem = this.CheckSelect(lvDict) ;
			if(lvItem==null) return ;
			string engineName = lvItem.Text;

			MemEngine.MemEngine tEngine = GlobalEngines.memEngines.GetEngineByName(engineName);
            if (tEngine != null)
            {
                tEngine.IsEnable = true;            
            }

			// The event is raised even when no engine matched the name, so a handler can receive a
			// null Engine. IsEnable is set only on a found engine.
			if(SelectFinished!=null)
			{
				SelectFinished(this, new SelectEventArgs(tEngine));
			}
			// DialogResult is set after the event, so handlers run while the form is still open.
			this.DialogResult = DialogResult.OK ;
			this.Close() ;
		
		}

		/// <summary>
		/// Rebuilds every row from the collection. For example, an engine named "law.mem" with an
		/// empty description and SourceLanguage 0 gives the row "law.mem", "无说明", "".
		/// </summary>
		private void AddDictEnginesToListView(MemEngine.MemEngines engines, ListView lv)
		{
			lv.Items.Clear();

			string[] engineNames = engines.GetAllEngineNames() ;

			if(engineNames.Length>0)
			{				
				string engineName = "";
				string strLanWay = ""  ;
				for(int i=0; i<engineNames.Length ; i++)
				{
					engineName = engineNames[i].Trim() ;
					// The loop assumes each name returned by GetAllEngineNames resolves to an
					// engine, since tEngine is used directly.
					MemEngine.MemEngine tEngine = engines.GetEngineByName(engineName);

					// Items[i] below depends on the list having been cleared first, so that index
					// i is the row just added.
					lv.Items.Add(tEngine.Name);
					lv.Items[i].StateImageIndex=0;

					string strDescription = tEngine.Description ;
					// An empty description is shown as placeholder text so the column is never
					// blank.
					if(strDescription.Length<1) strDescription = "无说明" ;
					lv.Items[i].SubItems.Add(strDescription) ;

					// A SourceLanguage of zero or less is treated as unset and leaves the
					// language-pair column blank.
					if(tEngine.SourceLanguage>0)
						strLanWay = Global.GetLanWayString(tEngine.SourceLanguage, tEngine.TargetLanguage, true) ;
					else
						strLanWay = "" ;
					lv.Items[i].SubItems.Add(strLanWay) ;

				}
			}
		}


		/// <summary>
		/// Linear scan of the rows. Returns null for a null list, an empty list, or no selection.
		/// </summary>
		private ListViewItem GetSelectedItem(ListView lv)
		{
			if(lv==null) return null;
			if(lv.Items.Count<1) return null ;
			
			ListViewItem tlvItem = null ;
			ListViewItem itemSelected = null;
			// MultiSelect is off, so at most one row is selected. Returns null when none is.
			for(int i=0 ; i<lv.Items.Count ; i++)
			{
				tlvItem = lv.Items[i] ;
				if(tlvItem.Selected)
				{
					itemSelected = tlvItem ;
					break ;
				}
			}

			return itemSelected ;
		
		}

		/// <summary>
		/// Returns null for a null list or name, an empty list, or a name that is blank after
		/// trimming.
		/// </summary>
		private ListViewItem GetItemByEngineName(ListView lv, string engineName)
		{
			if(lv==null || engineName==null) return null ;
			if(lv.Items.Count<1) return null ;
			engineName = engineName.Trim() ;
			if(engineName.Length<1) return null ;

			ListViewItem tlvItem = null ;
			ListViewItem itemSelected = null;
			for(int i=0 ; i<lv.Items.Count ; i++)
			{
				tlvItem = lv.Items[i] ;
				// Both sides are trimmed and lower-cased, so names that differ only in case or
				// surrounding spaces match. The first match wins.
				if(tlvItem.Text.Trim().ToLower()==engineName.ToLower())
				{
					itemSelected = tlvItem ;
					break ;
				}
			}

			return itemSelected ;
		
		}

		private ListViewItem CheckSelect(ListView lv)
		{
			// Warns the user and returns null when nothing is selected. Callers only need to
			// return.
			ListViewItem tlvItem = this.GetSelectedItem(lv) ;
			if(tlvItem ==null)
			{
				System.Windows.Forms.MessageBox.Show("必须选择一个库！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning) ;
				return null;
			}
			return tlvItem ;
		}

		/// <summary>
		/// Under Global.isAppNetVer the title becomes "打开本地库". The list is then filled from the
		/// global collection.
		/// </summary>
		private void frmDictManagerBegin_Load(object sender, System.EventArgs e)
		{
			if(Global.isAppNetVer) this.Text = "打开本地库" ;
			AddDictEnginesToListView(GlobalEngines.memEngines, this.lvDict) ;
		}


		private void DoAddFinished(object sender, frmAddDatabase.AddEventArgs e)
		{
			// The whole list is rebuilt rather than one row added, so it always mirrors the global
			// engine collection.
			AddDictEnginesToListView(GlobalEngines.memEngines, this.lvDict) ;
		}

		/// <summary>
		/// Same refresh as DoAddFinished, used for databases registered through frmAddExtDatabase.
		/// </summary>
		private void DoAddExtFinished(object sender, frmAddExtDatabase.AddEventArgs e)
		{
			AddDictEnginesToListView(GlobalEngines.memEngines, this.lvDict) ;
		
		}

		/// <summary>
		/// Finds the row by the modified database's name, ignoring case and spaces. If no row
		/// matches, nothing changes.
		/// </summary>
		private void DoModifyFinished(object sender, frmModifyDatabase.ModifyEventArgs e)
		{
			ListViewItem tlvItem = GetItemByEngineName(this.lvDict, e.DB.name) ;
			if(tlvItem!=null)
			{
				// Only the description column (sub-item 1) is refreshed. The name and
				// language-pair columns keep their text.
				tlvItem.SubItems[1].Text = e.DB.Description.Trim() ;
			}
		}

		/// <summary>
		/// The handler is subscribed before the modal ShowDialog, so an AddFinished raised while
		/// the dialog is open refreshes the list.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			#region 检测是否授权
			if(Global.IsFreeVer)
			{
				// The dialog is refused only when more than five databases already exist. With
				// exactly five, it still opens.
				if(GlobalEngines.memEngines.GetEnginesCount()>5)
				{
					string strMsg  = "抱歉！未授权最多只能有5个记忆库。" ;
					System.Windows.Forms.MessageBox.Show(strMsg, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information) ;
					return ;

				}
			}
			#endregion

			frmAddDatabase frm = new frmAddDatabase();
            frm.AddFinished +=new frmAddDatabase.AddHandle(DoAddFinished);
			frm.SetLanguages(Global.Languages) ;
			frm.ShowDialog() ;
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{

			ListViewItem lvItem = this.CheckSelect(lvDict) ;
			if(lvItem==null) return ;

            // Any answer other than Yes leaves the files, the collection and the list untouched.
            if (System.Windows.Forms.MessageBox.Show("删除是不可恢复的，确定要删除吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
            }
            else {
                string engineName = lvItem.Text;

                MemEngine.MemEngine memEngine = GlobalEngines.memEngines.GetEngineByName(engineName);
                // WholeName is the database file's full path. It is the file deleted first.
                string pathFile = memEngine.WholeName;
                // The index file sits beside the database and shares its name minus the last four
                // characters. For example, Path "C:\tm" and Name "law.mem" give "C:\tm\law.dix".
                // Name must be at least four characters long, or Substring throws.
                string pathIndexFile = memEngine.Path + "/" + memEngine.Name.Substring(0, memEngine.Name.Length - 4) + ".dix";
                if (System.IO.File.Exists(pathFile)) System.IO.File.Delete(pathFile);
                if (System.IO.File.Exists(pathIndexFile)) System.IO.File.Delete(pathIndexFile);

                // Both files are deleted before the engine leaves the collection and the row
                // leaves the list. If a delete throws, the database stays registered and listed.
                GlobalEngines.memEngines.RemoveEngineByName(memEngine.Name);
                lvItem.Remove();
            }

		}

		/// <summary>
		/// Copies the selected database's file to a path the user picks. The engine stays
		/// registered at its current location.
		/// </summary>
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			ListViewItem lvItem = this.CheckSelect(lvDict) ;
			if(lvItem==null) return ;
			string engineName = lvItem.Text;


			MemEngine.MemEngine memEngine = GlobalEngines.memEngines.GetEngineByName(engineName);

			// The dialog opens prefilled with the engine's file name.
			this.saveFileDialog1.FileName = memEngine.Name ;

			if(this.saveFileDialog1.ShowDialog()==DialogResult.OK)
			{
				string saveFile = this.saveFileDialog1.FileName ;
				// A dot anywhere in the path counts as an extension, so the path must then end in
				// ".mem" (any case). Only a path with no dot at all gets ".mem" appended.
				if(saveFile.IndexOf(".")>-1)
				{
					if(!saveFile.ToLower().EndsWith(".mem"))
					{
						MessageBox.Show("库文件名称后缀必须为\".mem\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return ;
					}
				}
				else
				{
					saveFile += ".mem" ;
				}

				// The check below is a case-insensitive string match, so the separators in both
				// paths must be the same characters for a match.
				string strAppPath = Global.CurrentAppPath + "/data/term/";
				// Keeps everything up to and including the last backslash. For example,
				// "D:\App\data\term\x.mem" gives "D:\App\data\term\", which matches the
				// application's own term folder and is refused. The comparison ignores case.
				string strDir  = saveFile.Substring(0, saveFile.LastIndexOfAny(new char[] { '\\', '/' })+1) ;
				if(strDir.ToLower()==strAppPath.ToLower())
				{
					MessageBox.Show("不能复制到指定路径下！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return ;
				}


				try
				{
					// An existing target file is overwritten. Any copy error is only shown to the
					// user, not rethrown.
					System.IO.File.Copy(memEngine.WholeName, saveFile, true) ;
					MessageBox.Show("成功复制到指定目录！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				catch(System.Exception ex)
				{
					MessageBox.Show(ex.Message ,"提示信息",MessageBoxButtons.OK , MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Registers an existing database through frmAddExtDatabase. It applies the same
		/// free-version limit as btnNew_Click, refusing only above five databases.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{

			#region 检测是否授权
			if(Global.IsFreeVer)
			{
				if(GlobalEngines.memEngines.GetEnginesCount()>5)
				{
					string strMsg  = "抱歉！未授权最多只能有5个记忆库。" ;
					System.Windows.Forms.MessageBox.Show(strMsg, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information) ;
					return ;

				}
			}
			#endregion

			frmAddExtDatabase frm = new frmAddExtDatabase();
            frm.AddFinished+=new frmAddExtDatabase.AddHandle(DoAddExtFinished);
			frm.ShowDialog() ;

		}

		/// <summary>
		/// Double-clicking a row behaves exactly like the Open button, including the warning when
		/// no row is selected.
		/// </summary>
		private void lvDict_DoubleClick(object sender, System.EventArgs e)
		{
			this.btnOk_Click(btnOk, null);
		}

        /// <summary>
        /// Builds the index for the selected engine and reports the result. bret stays false when
        /// the engine is not found, when MakeIndex returns false, or when it throws.
        /// </summary>
        private void pmiMakeIndex_Click(object sender, EventArgs e)
        {
            ListViewItem lvItem = this.CheckSelect(lvDict);
            if (lvItem == null) return;
            string engineName = lvItem.Text;

            // MakeIndex runs synchronously on the UI thread, so the wait cursor stays up for the
            // whole build.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            bool bret = false;
            try
            {
                MemEngine.MemEngine tEngine = GlobalEngines.memEngines.GetEngineByName(engineName);
                if (tEngine != null)
                {
                    bret = tEngine.MakeIndex();                    
                }
            }
            catch
            {
            }
            finally
            {
                // Runs in finally so the wait cursor is restored even when MakeIndex throws. A
                // thrown exception leaves bret false and is reported as a failed index build.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }

            if (bret)
            {
                MessageBox.Show("创建索引完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("创建索引失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);                
            }
        }

        private void pmiOpen_Click(object sender, EventArgs e)
        {
            // btnOk_Click ignores both arguments, so passing null as the sender is harmless.
            this.btnOk_Click(null, new EventArgs());
        }

        /// <summary>
        /// Copies the engine's fields into a model.Database and opens frmModifyDatabase modally on
        /// top. DoModifyFinished then updates the row's description. If no engine matches the row,
        /// nothing opens.
        /// </summary>
        private void pmiProperty_Click(object sender, EventArgs e)
        {
            ListViewItem lvItem = this.CheckSelect(lvDict);
            if (lvItem == null) return;
            string engineName = lvItem.Text;
            MemEngine.MemEngine tEngine = GlobalEngines.memEngines.GetEngineByName(engineName);

            if (tEngine != null)
            {
                model.Database db = new model.Database();
                db.name = tEngine.Name;
                db.SourceLanguage = tEngine.SourceLanguage;
                db.TargetLanguage = tEngine.TargetLanguage;
                db.Description = tEngine.Description;

                // Creator and creation date come from the engine's info entries. The remark is
                // always empty here.
                db.remark = "";
                db.createUser = tEngine.GetInfoValue("CreateUser");
                db.createDate = tEngine.GetInfoValue("CreateDate");

                frmModifyDatabase frm = new frmModifyDatabase();
                frm.Text = "库属性";
                frm.ModifyFinished += new frmModifyDatabase.ModifyHandle(DoModifyFinished);
                frm.SetDB(db);
                frm.SetLanguages(Global.Languages);
                frm.TopMost = true;
                frm.ShowDialog();
            }
        }

		/// <summary>
		/// Carries the engine chosen in the dialog. The engine may be null when no engine matched
		/// the selected name.
		/// </summary>
		public class SelectEventArgs : System.EventArgs
		{
			/// <summary>
			/// Set only by the constructor and exposed read-only through Engine.
			/// </summary>
			private MemEngine.MemEngine _engine;

			public SelectEventArgs(MemEngine.MemEngine engine)
			{
				_engine = engine;
			}

			public MemEngine.MemEngine Engine
			{
				get
				{
					return _engine;
				}
			}
		}

		/// <summary>
		/// Signature of SelectFinished handlers.
		/// </summary>
		public delegate void SelectHandle(object sender, SelectEventArgs e);

    }
}
