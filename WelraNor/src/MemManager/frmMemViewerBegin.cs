/*
 * A dialog that lists the registered memory databases, leaving out default.mem, and lets the user
 * pick one to open. OK or a double-click looks up the chosen engine by the row's text, passes it
 * to SelectFinished subscribers and closes with DialogResult.OK. Hidden buttons wire up new,
 * add-external, backup and delete actions on the selected database. The new and add actions open
 * child dialogs whose completion handlers rebuild the list from GlobalEngines.memEngines. Delete
 * removes the engine's files and its registry entry, and backup copies its file to a user-chosen
 * .mem path. CheckSelect guards each action that needs a selection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using ComLib;
using Global = ComLib.Global;

namespace WelraNor.MemManager
{
	/// <summary>
	/// frmMemViewerBegin 的摘要说明。
	/// </summary>
	public class frmMemViewerBegin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.ListView lvDict;
		private System.Windows.Forms.ColumnHeader colDictDataBaseName;
		private System.Windows.Forms.ColumnHeader colDictDatabaseDesc;
		private System.Windows.Forms.ColumnHeader colDictDatabaseRemark;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxBaseList;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ImageList imglistLV;
		private System.Windows.Forms.Button btnCopy;
		private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;

		public frmMemViewerBegin()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMemViewerBegin));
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
			this.pnlMain.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(466, 303);
			this.pnlMain.TabIndex = 0;
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Location = new System.Drawing.Point(48, 263);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(125, 12);
			this.lblNote.TabIndex = 5;
			this.lblNote.Text = "请选择一个库并打开它";
			this.lblNote.Visible = false;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(367, 260);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(251, 260);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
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
			this.gbxBaseList.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.gbxBaseList.Location = new System.Drawing.Point(17, 15);
			this.gbxBaseList.Name = "gbxBaseList";
			this.gbxBaseList.Size = new System.Drawing.Size(431, 232);
			this.gbxBaseList.TabIndex = 0;
			this.gbxBaseList.TabStop = false;
			this.gbxBaseList.Text = "例句库列表";
			// 
			// btnNew
			// 
			this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnNew.Location = new System.Drawing.Point(353, 43);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(67, 23);
			this.btnNew.TabIndex = 9;
			this.btnNew.Text = "新建库";
			this.btnNew.Visible = false;
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCopy.Location = new System.Drawing.Point(353, 143);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(67, 23);
			this.btnCopy.TabIndex = 8;
			this.btnCopy.Text = "备份库";
			this.btnCopy.Visible = false;
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAdd.Location = new System.Drawing.Point(353, 93);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(67, 23);
			this.btnAdd.TabIndex = 7;
			this.btnAdd.Text = "添加库";
			this.btnAdd.Visible = false;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDelete.Location = new System.Drawing.Point(353, 193);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(67, 23);
			this.btnDelete.TabIndex = 6;
			this.btnDelete.Text = "删除库";
			this.btnDelete.Visible = false;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lvDict
			// 
			this.lvDict.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDictDataBaseName,
            this.colDictDatabaseDesc,
            this.colDictDatabaseRemark});
			this.lvDict.FullRowSelect = true;
			this.lvDict.Location = new System.Drawing.Point(15, 24);
			this.lvDict.MultiSelect = false;
			this.lvDict.Name = "lvDict";
			this.lvDict.Size = new System.Drawing.Size(408, 192);
			this.lvDict.StateImageList = this.imglistLV;
			this.lvDict.TabIndex = 3;
			this.lvDict.UseCompatibleStateImageBehavior = false;
			this.lvDict.View = System.Windows.Forms.View.Details;
			this.lvDict.DoubleClick += new System.EventHandler(this.lvDict_DoubleClick);
			// 
			// colDictDataBaseName
			// 
			this.colDictDataBaseName.Text = "例句库";
			this.colDictDataBaseName.Width = 117;
			// 
			// colDictDatabaseDesc
			// 
			this.colDictDatabaseDesc.Text = "说明";
			this.colDictDatabaseDesc.Width = 189;
			// 
			// colDictDatabaseRemark
			// 
			this.colDictDatabaseRemark.Text = "备注";
			this.colDictDatabaseRemark.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colDictDatabaseRemark.Width = 95;
			// 
			// imglistLV
			// 
			this.imglistLV.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistLV.ImageStream")));
			this.imglistLV.TransparentColor = System.Drawing.Color.Transparent;
			this.imglistLV.Images.SetKeyName(0, "");
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "记忆库文件(*.mem)|*.mem";
			// 
			// frmMemViewerBegin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(466, 303);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMemViewerBegin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "浏览例句库";
			this.Load += new System.EventHandler(this.frmDictManagerBegin_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			this.gbxBaseList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
                        // Cancel closes without raising SelectFinished.
                        DialogResult = DialogResult.Cancel;
                        Close();
		}
		/// <summary>
		/// 选择结束事件
		/// </summary>
		public event SelectHandle SelectFinished;
		/// <summary>
		/// 选择结束事件委托
		/// </summary>
		public delegate void SelectHandle(object sender, SelectEventArgs e);
		/// <summary>
		/// 选择结束事件参数类
		/// </summary>
		public class SelectEventArgs : EventArgs 
		{
			private MemEngine.MemEngine _engine;
            
			/// <summary>
			/// 构造函数
			/// </summary>
			/// <param name="engine"></param>
			public SelectEventArgs(MemEngine.MemEngine engine) 
			{
				_engine = engine;
			}
            
			/// <summary>
			/// 词典引擎
			/// </summary>
			public MemEngine.MemEngine Engine 
			{
				get 
				{
					return _engine;
				}
			}
        
		}
		public MemEngine.MemEngines memEngines = GlobalEngines.memEngines;
        
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			//选中才能进行处理
			ListViewItem lvItem = CheckSelect(lvDict);
			if(lvItem == null) return;
			
			// The row text is the engine Name set when the list was filled, so it can be used
			// directly for the lookup.
			string dictEnginesName = lvItem.Text;

			MemEngine.MemEngine engine = GlobalEngines.memEngines.GetEngineByName(dictEnginesName);
			if (SelectFinished != null) 
			{
				// Subscribers receive the engine before the dialog sets its result and closes.
				SelectFinished(this, new SelectEventArgs(engine));
			}
        
			DialogResult = DialogResult.OK;
			Close();
		}
		/// <summary>
		/// 向Listview中添加引擎记录
		/// </summary>
		/// <param name="engines"></param>
		/// <param name="lv"></param>
		private void AddDictEnginesToListView(MemEngine.MemEngines engines,ListView lv)
		{
			// Clearing first lets the add handlers reload the list without duplicating rows.
			lv.Items.Clear();
			string[] arr = engines.GetAllEngineNames();
			if(arr.Length > 0)
			{
				string name = "",nameWay="";
				for(int i = 0; i < arr.Length; i++)
				{
					name = arr[i].Trim();
					MemEngine.MemEngine t = engines.GetEngineByName(name);
					// The default store is hidden whatever its letter case, so "Default.MEM" is
					// skipped as well.
					if(t.Name.ToLower()=="default.mem")
						continue;
					ListViewItem item = new ListViewItem();
					item.Name = t.Name;
					item.Text = t.Name;
					item.StateImageIndex = 0;//图标
					string desc = t.Description;
					// An empty description is shown as a placeholder text.
					if (desc.Length < 1)
						desc = "无说明";
					item.SubItems.Add(desc);	
					//两个语言和一个注释
					if (t.SourceLanguage > 0)
					{
						nameWay = Global.GetLanWayString(t.SourceLanguage, t.TargetLanguage, true);
					}
					else
						nameWay = "";
					item.SubItems.Add(nameWay);
					lv.Items.Add(item);						
				}
			}
		}
		/// <summary>
		/// 获取目前在ListView组件里选中的项目
		/// </summary>
		/// <param name="lv"></param>
		/// <returns></returns>
		private ListViewItem GetSelectedItem(ListView lv)
		{
			// Returns the first selected row. With MultiSelect off, at most one row can be
			// selected.
			if(lv == null) return null;
			if(lv.Items.Count < 1) return null;
            
			ListViewItem item = null,cItem = null;
            
			for(int i = 0; i < lv.Items.Count; i++) 
			{
				cItem = lv.Items[i];
				if(cItem.Selected) 
				{
					item = cItem;
					break;
				}
			}
			return item;
		}
		/// <summary>
		/// 根据引擎名称获取ListView中对应的项目
		/// </summary>
		/// <param name="lv"></param>
		/// <param name="engineName"></param>
		/// <returns></returns>
		private ListViewItem GetItemByEngineName(ListView lv,string engineName)
		{
			// Matching trims whitespace and ignores case, so " Law.MEM " finds the row "law.mem".
			// A null or blank name returns null.
			if(lv == null || engineName == null) return null;
			if(lv.Items.Count< 1) return null;
			engineName = engineName.Trim();
			if(engineName.Length < 1) return null;
			ListViewItem item = null,cItem = null;
			for(int i = 0; i < lv.Items.Count; i++) 
			{
				cItem = lv.Items[i];
				if(cItem.Text.Trim().ToLower() == engineName.ToLower()) 
				{
					item = cItem;
					break;
				}
			}
			return item;
		}

		/// <summary>
		/// 检查是否选中
		/// </summary>
		/// <param name="lv"></param>
		/// <returns></returns>
		private ListViewItem CheckSelect(ListView lv) 
		{
			ListViewItem lvItem = GetSelectedItem(lv);
			if(lvItem == null) 
			{	
				// Warns the user; callers return when they get null.
				MessageBox.Show("必须选择一个库！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			return lvItem;
		}
		private void frmDictManagerBegin_Load(object sender, System.EventArgs e)
		{
			AddDictEnginesToListView(GlobalEngines.memEngines,lvDict);
		}
        
		private void btnModify_Click(object sender, System.EventArgs e)
		{
			//选中才能进行处理
			ListViewItem lvItem = CheckSelect(lvDict);

			if(lvItem == null) return;

			string dictName = lvItem.Text;
			frmModifyDatabase f = new frmModifyDatabase();
			f.ModifyFinished += new frmModifyDatabase.ModifyHandle(DoModifyFinished);
			f.SetLanguages(Global.Languages);
			f.ShowDialog();
			f.Dispose();
		}

		/// <summary>
		/// After an add dialog completes, the whole list is rebuilt from the shared engine
		/// collection.
		/// </summary>
		private void DoAddFinished(object sender, frmAddDatabase.AddEventArgs e)
		{
			AddDictEnginesToListView(GlobalEngines.memEngines,lvDict);
		}

		private void DoAddExtFinished(object sender, frmAddExtDatabase.AddEventArgs e)
		{
			AddDictEnginesToListView(GlobalEngines.memEngines,lvDict);
		}

		/// <summary>
		/// 修改例句库
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoModifyFinished(object sender, frmModifyDatabase.ModifyEventArgs e)
		{
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			if(Global.IsFreeVer)
			{
				// The limit check passes while five or fewer engines are registered. For example,
				// a count of 5 still allows a new database, but a count of 6 is refused.
				if(GlobalEngines.memEngines.GetEnginesCount() > 5)
				{
					string msg="抱歉！未授权最多只能有5个记忆库。";			
					MessageBox.Show(msg,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);	
					return;
				}
			}
			frmAddDatabase f = new frmAddDatabase();
			f.AddFinished += new frmAddDatabase.AddHandle(DoAddFinished);
			f.SetLanguages(Global.Languages);
			f.ShowDialog();
			f.Dispose();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			//选中才能进行处理
			ListViewItem lvItem = CheckSelect(lvDict);     
			if(lvItem == null) return;
			// Deletion proceeds only on an explicit Yes.
			if (MessageBox.Show("删除是不可恢复的，确定要删除吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			
			string dictName = lvItem.Text;
            
			MemEngine.MemEngine engine = GlobalEngines.memEngines.GetEngineByName(dictName);
			string fullFileName = engine.WholeName;
            
			// The companion .dix file sits in engine.Path and takes its name from Name minus its
			// last four characters. For example, "law.mem" gives Path + "/law.dix", so Name must
			// be at least four characters long.
			string fileName = engine.Path + "/" + engine.Name.Substring(0, engine.Name.Length-4) + ".dix";
            
			// Each file is deleted only if it exists, so a missing .mem or .dix file does not stop
			// the removal.
			if (File.Exists(fullFileName))
				File.Delete(fullFileName);
            
			if (File.Exists(fileName))
				File.Delete(fileName);
            
			// The engine is removed from the shared collection and its row is dropped directly
			// instead of reloading the list.
			GlobalEngines.memEngines.RemoveEngineByName(engine.Name);
			lvItem.Remove();
		}

		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			//选中才能进行处理
			ListViewItem lvItem = CheckSelect(lvDict);     
			if(lvItem == null) return;
			string dictName = lvItem.Text;
            
			MemEngine.MemEngine engine = GlobalEngines.memEngines.GetEngineByName(dictName);
            
			// The save dialog is prefilled with the engine's file name.
			saveFileDialog1.FileName = engine.Name;

			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				string copyFileName = saveFileDialog1.FileName;
				// A name containing a dot anywhere in the path must end in ".mem". A name with no
				// dot gets ".mem" appended, so "backup" becomes "backup.mem" and "backup.txt" is
				// rejected.
				if(copyFileName.IndexOf(".")>-1)
				{
					if(!copyFileName.ToLower().EndsWith(".mem"))
					{
						MessageBox.Show("库文件名称后缀必须为\".mem\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return;
					}
				}
				else
				{
					copyFileName += ".mem";
				}
				string appDataPath = Global.CurrentAppPath + "/data/term/";
				// Takes the directory part, including the trailing separator, and compares it
				// case-insensitively with the application's data/term path as a plain string.
				string currentPath = copyFileName.Substring(0,copyFileName.LastIndexOfAny(new char[] { '\\', '/' })+1);
				if(currentPath.ToLower() == appDataPath.ToLower())
				{					
					MessageBox.Show("不能备份到指定路径下！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				try
				{
					// An existing target file is overwritten. Any copy failure is shown to the
					// user instead of being thrown.
					File.Copy(engine.WholeName, copyFileName, true);
                    MessageBox.Show("成功备份到指定目录！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
        
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(Global.IsFreeVer)
			{
				if(GlobalEngines.memEngines.GetEnginesCount() > 5)
				{
					string msg="抱歉！未授权最多只能有5个记忆库。";			
					MessageBox.Show(msg,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);	
					return;
				}
			}
			frmAddExtDatabase f = new frmAddExtDatabase();
			f.AddFinished += new frmAddExtDatabase.AddHandle(DoAddExtFinished);
			f.ShowDialog();
			f.Dispose();
		}

		private void lvDict_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click behaves exactly like the Open button.
			btnOk_Click(btnOk, null);
		}
	}
}
