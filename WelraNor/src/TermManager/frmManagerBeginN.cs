/*
 * Shows a dialog listing the enabled dictionary, term or memory databases chosen by FileType. From
 * the list the user can open a database, create, delete, upload, index or edit one. Load sets the
 * title and the Open controls from Global.IsEnableMaintainDBContent and starts the network DB
 * engine and languages. It then starts a 20 ms timer whose first tick fills the list and starts
 * the remaining engines. Opening raises SelectFinished with the selected row's Database and closes
 * with OK. Child dialogs report back through events that either reload the list or update one
 * row's description.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace WelraNor.TermManager
{
	public class frmManagerBeginN : System.Windows.Forms.Form
	{
		/// <summary>
		/// Raised only from btnOk_Click, which the Open button, a double-click and the Open menu
		/// item all reach, with the Database stored in the selected row's Tag.
		/// </summary>
		public event SelectHandle SelectFinished;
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
		/// Picks which family of databases the list, delete, index, copy and upload actions use,
		/// compared against DataFileType values cast to int. A value matching none of Dict, Term or
		/// Mem leaves the list empty. Starts as TermFile.
		/// </summary>
		private int _fileType=(int)DataFileType.TermFile;

        /// <summary>
        /// Carries the chosen Database to SelectFinished subscribers.
        /// </summary>
        public class SelectEventArgs : System.EventArgs
        {
			private model.Database _db;
			public SelectEventArgs (model.Database db)
			{
				_db=db;
			}
			public model.Database DB
			{
				get{ return _db;}
			}
		}

        public delegate void SelectHandle(object sender, SelectEventArgs e);
		/// <summary>
		/// Set this before the form loads, because Load may take the title from it and the timer
		/// tick lists databases by it.
		/// </summary>
		public int FileType
		{
			get{ return _fileType;}
			set{SetFileType(value);}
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
		public frmManagerBeginN()
		{
			InitializeComponent();
		}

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
			this.btnCopy.Location = new System.Drawing.Point(384, 111);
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

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// With content maintenance off, Open does nothing, which also covers the menu route
			// even though Load hides the button.
			if(!Global.IsEnableMaintainDBContent) return;

			// CheckSelect already warns when nothing is selected, so a null just returns.
			ListViewItem item=CheckSelect(lvBase);
			if(item==null) return;
            // AddDBEnginesToListView stores the Database in each row's Tag, so the cast holds for
            // rows it added.
            model.Database db = (model.Database)item.Tag;
		
			
			if(SelectFinished!=null)
			{
				SelectFinished(this,new SelectEventArgs(db));
			}
			DialogResult = DialogResult.OK;
			Close();
	
		}

		/// <summary>
		/// Rebuilds the list from scratch. It queries the engine for the FileType's enabled
		/// databases, then adds one row each with name, description and language-direction columns
		/// and the Database in Tag. Any exception is swallowed, keeping the rows added before it.
		/// </summary>
		private void AddDBEnginesToListView(ListView lv)
		{
			Cursor.Current=Cursors.WaitCursor;

			try
			{
				lv.Items.Clear();
                // An empty array keeps dbs.Length valid when FileType matches none of the three
                // types.
                model.Database[] dbs = new model.Database[0];
				if(FileType==(int)(DataFileType.DictFile))
				{
					dbs= GlobalNetEngines.netDBEngine.GetAllEnabledDictDatabasesNoExInfo();
				}
				else if(FileType==(int)(DataFileType.TermFile))
				{
					dbs= GlobalNetEngines.netDBEngine.GetAllEnabledTermDatabasesNoExInfo();
				}
				else if(FileType==(int)(DataFileType.MemFile))
				{
					dbs= GlobalNetEngines.netDBEngine.GetAllEnabledMemDatabasesNoExInfo();
				}
				
                model.Database db = new model.Database();
				
				if(dbs.Length>0)
				{
					string lanWay="";
					for(int i=0;i<dbs.Length;i++)
					{
						db=dbs[i];
						lv.Items.Add(db.name);
						// Clear ran first, so row i is the one just added for dbs[i]. State image
						// 0 comes from imglistLV.
						lv.Items[i].StateImageIndex=0;
						// Null or blank descriptions get the placeholder text. For example, "  "
						// trims to length 0.
						string desc = (db.Description==null) ? "" : db.Description.Trim();
						if(desc.Length<1)
							desc="无说明";
						lv.Items[i].SubItems.Add(desc);
                        // The language column is filled only for a positive SourceLanguage.
                        // Otherwise lanWay is reset, so an earlier row's value is not carried
                        // over.
                        if (db.SourceLanguage > 0)
                        {
								lanWay=Global.GetLanWayString(db.SourceLanguage,db.TargetLanguage,true);
							}
                        else
                        {
								lanWay="";
							}
						lv.Items[i].SubItems.Add(lanWay);
						lv.Items[i].Tag=db;
					}
            	}
				
			}
			catch
			{}
			finally
			{
				Cursor.Current=Cursors.Default;
			}
		}
		/// <summary>
		/// Returns the first selected row or null. With MultiSelect off there is at most one.
		/// </summary>
		private ListViewItem GetSelectedItem(ListView lv)
		{
			if(lv==null)
				return null;
			if(lv.Items.Count<1)
				return null;			
			ListViewItem item=null;
			ListViewItem selectedItem=null;

			for(int i=0;i<lv.Items.Count;i++)
			{
				item=lv.Items[i];
				if(item.Selected)
				{
					selectedItem=item;
					break;
				}
			}
			return selectedItem;
		}
		/// <summary>
		/// Matches row text ignoring case and surrounding spaces, so "Default.tmd" finds a row "
		/// default.TMD ". Returns null for a null or blank name or an empty list.
		/// </summary>
		private ListViewItem GetItemByEngineName(ListView lv,string engineName)
		{			
			if(lv==null||engineName==null)
				return null;
			if(lv.Items.Count<1)
				return null;	
			engineName=engineName.Trim();
			if(engineName.Length<1)
				return null;
			ListViewItem item=null;
			ListViewItem selectedItem=null;

			for(int i=0;i<lv.Items.Count;i++)
			{
				item=lv.Items[i];
				if(item.Text.Trim().ToLower()==engineName.ToLower())
				{
					selectedItem=item;
					break;
				}
			}
			return selectedItem;
		}
		/// <summary>
		/// Warns when nothing is selected, so callers only need to return on null.
		/// </summary>
		private ListViewItem CheckSelect(ListView lv)
		{
			ListViewItem item=GetSelectedItem(lv);
			if(item==null)
			{
				MessageBox.Show("必须选择一个库！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			return item;
		}

		/// <summary>
		/// Each DoEvents lets the dialog repaint between startup steps. Filling the list is left to
		/// the timer, which ticks from the message loop after Load returns.
		/// </summary>
		private void frmManagerBegin_Load(object sender, System.EventArgs e)
		{
			if(!Global.IsEnableMaintainDBContent)
			{
				if(FileType==(int)(DataFileType.DictFile))
					this.Text="管理词库";
				else if(FileType==(int)(DataFileType.TermFile))
					this.Text="管理术语库";
				else if(FileType==(int)(DataFileType.MemFile))
					this.Text="管理记忆库";
				
			}
			btnOk.Visible=Global.IsEnableMaintainDBContent;
			lblNote.Visible=Global.IsEnableMaintainDBContent;
			Application.DoEvents();
			Global.InitNetDBEngine();

			Application.DoEvents();
			Global.InitLanguage();		

			Application.DoEvents();
			timerInit.Enabled=true;
		}

		/// <summary>
		/// Edits are reported back through DoModifyFinished, which updates the matching row's
		/// description.
		/// </summary>
		private void btnModify_Click(object sender, System.EventArgs e)
		{
			ListViewItem item=CheckSelect(lvBase);
			if(item==null) return;			
			string strEngineName = item.Text;
            frmModifyDatabase f = new frmModifyDatabase();
			f.ModifyFinished +=new frmModifyDatabase.ModifyHandle(this.DoModifyFinished);
			f.SetLanguages(Global.Languages);
			f.ShowDialog();
		}
		/// <summary>
		/// Reloads the whole list so a newly created database appears.
		/// </summary>
		private void DoAddFinished(object sender, frmAddDatabase.AddEventArgs e)
		{			
			AddDBEnginesToListView(lvBase);		
		}
		/// <summary>
		/// Reloads the whole list so uploaded databases appear.
		/// </summary>
		private void DoAddExtFinished(object sender, WelraNor.DataTransFile.frmTransFile.TransEventArgs e)
		{			
			AddDBEnginesToListView(lvBase);		
		}
		
		/// <summary>
		/// Updates only the description cell of the row named e.DB.name. With no matching row the
		/// list stays as it is. Unlike the list builder, an empty description is shown empty here,
		/// without the placeholder.
		/// </summary>
		private void DoModifyFinished(object sender, frmModifyDatabase.ModifyEventArgs e)
		{			
			ListViewItem item=GetItemByEngineName(lvBase,e.DB.name);
			if(item!=null)
			{
				item.SubItems[1].Text=e.DB.Description.Trim();
				
			}
		}
		
		/// <summary>
		/// A user named "admin" (any case) skips the right check. Any other user needs right "9001"
		/// from the user engine.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			bool blnIsValidUser=false;
			if(Global.UserName.ToLower()=="admin")
			{
				blnIsValidUser=true;
			}
			else
			{
				blnIsValidUser = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"9001");
			}
			if(!blnIsValidUser)
			{
				MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}


            frmAddDatabase f = new frmAddDatabase();
			f.AddFinished+=new frmAddDatabase.AddHandle(this.DoAddFinished);
			f.SetLanguages(Global.Languages);
			f.TopMost=true;
			f.ShowDialog();
	
		}

		/// <summary>
		/// Same right check with "9002". It then refuses the type's default database, asks for
		/// confirmation, and removes the row only when the engine reports success.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			bool blnIsValidUser=false;
			if(Global.UserName.ToLower()=="admin")
			{
				blnIsValidUser=true;
			}
			else
			{
				blnIsValidUser = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"9002");
			}
			if(!blnIsValidUser)
			{
				MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			ListViewItem item=CheckSelect(lvBase);
			if(item==null) return;			
			string strEngineName = item.Text;		
			
			string defaultDbName="";
			if(FileType==(int)(DataFileType.DictFile))
			{
				defaultDbName="Default.did";
			}
			else if(FileType==(int)(DataFileType.TermFile))
			{
				defaultDbName="Default.tmd";
			}
			else if(FileType==(int)(DataFileType.MemFile))
			{
				defaultDbName="Default.mem";
			}

			// For example, FileType TermFile and a row "DEFAULT.TMD" match here, and deletion
			// stops.
			if(strEngineName.ToLower()==defaultDbName.ToLower())
			{
				
				MessageBox.Show("不能删除缺省库"+defaultDbName+"！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			if(MessageBox.Show("删除是不可恢复的，确定要删除吗？","提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes)	return;
			
			// Dictionary and term databases are deleted through netDictEngine, memory databases
			// through netSentEngine.
			bool blnRet=false;
			if(FileType==(int)(DataFileType.DictFile))
			{
				blnRet=GlobalNetEngines.netDictEngine.DeleteDictDB(strEngineName);
			}
			else if(FileType==(int)(DataFileType.TermFile))
			{
				blnRet=GlobalNetEngines.netDictEngine.DeleteTermDB(strEngineName);
			}
			else if(FileType==(int)(DataFileType.MemFile))
			{
				blnRet=GlobalNetEngines.netSentEngine.DeleteMemDB(strEngineName);
			}
			
			
			if(blnRet)
			{
				item.Remove();
			}
			else
			{
				MessageBox.Show("删除失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				
			}
		}

		/// <summary>
		/// Hands the selected name and FileType to frmGetFile as a TransFile. The designer sets
		/// this button to Visible false.
		/// </summary>
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			ListViewItem item=CheckSelect(lvBase);
			if(item==null) return;			
			string strEngineName = item.Text;

			
			model.TransFile transfile = new model.TransFile();
			transfile.name=strEngineName;
			transfile.types = FileType;
			WelraNor.DataTransFile.frmGetFile f = new WelraNor.DataTransFile.frmGetFile();
			f.FileType=transfile.types;
			f.SetGetFile(transfile);
			f.TopMost=true;
			f.ShowDialog();
	
		}

		/// <summary>
		/// Reads the database type behind connection "TermDBSource". Only ACCESS, normalized to "",
		/// lets the upload go ahead; any other type tells the user to import from inside an open
		/// database. Then right "9004" is checked as in btnNew_Click.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			
			string strConnectName="TermDBSource";
			string strDBType="";
			try
			{
				// If GetDBType throws, strDBType stays "" and the upload goes on to the right
				// check.
				strDBType = GlobalNetEngines.netEngine.GetDBType(strConnectName).Trim().ToUpper();
				if(strDBType=="ACCESS")
				{
					strDBType="";
				}
			}
			catch
			{}
			if(strDBType!="")
			{
				MessageBox.Show("请打开一个库然后执行批量导入。","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			
			bool blnIsValidUser=false;
			if(Global.UserName.ToLower()=="admin")
			{
				blnIsValidUser=true;
			}
			else
			{
				blnIsValidUser = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"9004");
			}
			if(!blnIsValidUser)
			{
				MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			WelraNor.DataTransFile.frmTransFile f = new WelraNor.DataTransFile.frmTransFile();
			f.FileType=FileType;
			f.TransFinished+=new WelraNor.DataTransFile.frmTransFile.TransHandle(this.DoAddExtFinished);
			f.TopMost=true;
			f.ShowDialog();
		}

		private void lvDict_DoubleClick(object sender, System.EventArgs e)
		{
			if(Global.IsEnableMaintainDBContent)
				btnOk_Click(btnOk,null);
			
		}

		/// <summary>
		/// Goes through btnOk_Click, which re-checks the maintenance flag and the selection.
		/// </summary>
		private void pmiOpen_Click(object sender, System.EventArgs e)
		{
			btnOk_Click(null,System.EventArgs.Empty);
		}

		/// <summary>
		/// Builds an index for the selected database with the engine that matches FileType.
		/// Exceptions are swallowed and reported as failure, because blnRet stays false.
		/// </summary>
		private void pmiMakeIndex_Click(object sender, System.EventArgs e)
		{
			ListViewItem item=CheckSelect(lvBase);
			if(item==null) return;			
			string strEngineName = item.Text;

			Cursor.Current = Cursors.WaitCursor;
			bool blnRet=false;
			try
			{
				if(FileType==(int)(DataFileType.DictFile))
				{
					blnRet=GlobalNetEngines.netDictEngine.MakeDictIndex(strEngineName);
				}
				else if(FileType==(int)(DataFileType.TermFile))
				{
					blnRet=GlobalNetEngines.netDictEngine.MakeTermIndex(strEngineName);
				}
				else if(FileType==(int)(DataFileType.MemFile))
				{
					blnRet=GlobalNetEngines.netSentEngine.MakeMemIndex(strEngineName);
				}
				
			}
			catch
			{}
			finally
			{
				Cursor.Current=Cursors.Default;
			}
			if(blnRet)
			{
				MessageBox.Show("创建索引完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show("创建索引失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}

		}

		/// <summary>
		/// Loads the selected row's Database into frmModifyDatabase. On completion DoModifyFinished
		/// updates the row.
		/// </summary>
		private void pmiProperty_Click(object sender, System.EventArgs e)
		{
			ListViewItem item=CheckSelect(lvBase);
			if(item==null) return;
            model.Database db = (model.Database)item.Tag;
            frmModifyDatabase f = new frmModifyDatabase();
			f.Text="库属性";
			f.ModifyFinished+=new frmModifyDatabase.ModifyHandle(this.DoModifyFinished);
			f.SetDB(db);
			f.SetLanguages(Global.Languages);
			f.TopMost=true;
			f.ShowDialog();
		}

		/// <summary>
		/// Runs on every popup, hiding Open and its separator while maintenance is off.
		/// </summary>
		private void pmlv_Popup(object sender, System.EventArgs e)
		{
			pmiOpen.Visible=Global.IsEnableMaintainDBContent;
			pmiSpOpen.Visible=pmiOpen.Visible;
		}

		/// <summary>
		/// Runs once. It disables itself first so the 20 ms interval cannot fire again while the
		/// list loads and DoEvents pumps messages. It then fills the list, starts the remaining
		/// engines and forces a language reload.
		/// </summary>
		private void timerInit_Tick(object sender, System.EventArgs e)
		{
			Cursor.Current=Cursors.WaitCursor;
			timerInit.Enabled=false;
			try
			{
				
				AddDBEnginesToListView(lvBase);
			}
			catch{}
			finally
			{
				timerInit.Enabled=false;
				Cursor.Current=Cursors.Default;
			}
			Application.DoEvents();


			Global.InitNetUserEngine();

			Application.DoEvents();
			Global.InitNetDictEngine();

			Application.DoEvents();
			Global.InitNetDataFileEngine();

			Application.DoEvents();
			Global.InitNetEngine();


			Application.DoEvents();
			Global.InitLanguageForce();
			
			
		}
	}
}
