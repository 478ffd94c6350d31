/*
 * Shows the dictionary libraries held in the shared GlobalEngines collection and lets the user
 * open, create, add, copy, delete, index or edit the properties of one. On load the list view is
 * filled from GlobalEngines.dictEngines. The add and property dialogs report back through events
 * whose handlers rebuild or patch the list. Opening by button, double-click or context menu all go
 * through btnOk_Click, which enables the chosen engine, raises SelectFinished and closes with
 * DialogResult.OK. Rows are matched to engines by their displayed name, so row text must equal an
 * engine name in the collection.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DictEngine;
using model;

namespace WelraNor.DictManager
{
  /// <summary>
  /// frmDictManagerBegin 的摘要说明。
  /// </summary>
  public class frmDictManagerBegin : System.Windows.Forms.Form
  {
    #region 控件声明
    private System.Windows.Forms.Panel pnlMain;
    private System.Windows.Forms.ListView lvDict;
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
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.Button btnNew;
    private System.Windows.Forms.Label lblNote;
    private System.Windows.Forms.ContextMenu pmlv;
    private System.Windows.Forms.MenuItem pmiOpen;
    private System.Windows.Forms.MenuItem pmiSpOpen;
    private System.Windows.Forms.MenuItem pmiMakeIndex;
    private System.Windows.Forms.MenuItem pmiSpMakeIndex;
    private System.Windows.Forms.MenuItem pmiProperty;
    #endregion

    #region 事件定义
    /// <summary>
    /// 选择库完成后激发的事件
    /// </summary>
    public event SelectHandle SelectFinished;
    #endregion

    #region 属性声明
    /// <summary>
    /// 词典库引擎组
    /// </summary>
    public DictEngines dictEngines = GlobalEngines.dictEngines;
    #endregion

    #region 事件处理类
    /// <summary>
    /// 选择库事件参数
    /// </summary>
    public class SelectEventArgs : EventArgs
    {
      /// <summary>
      /// Engine chosen in btnOk_Click; it is null when the selected row's name was not found in the
      /// collection.
      /// </summary>
      private DictEngine.DictEngine _engine;
      /// <summary>
      /// 选择的库
      /// </summary>
      /// <param name="engine"></param>
      public SelectEventArgs(DictEngine.DictEngine engine)
      {
        this._engine = engine;
      }

      /// <summary>
      /// 选择的库
      /// </summary>
      public DictEngine.DictEngine Engine
      {
        get
        {
          return this._engine;
        }
      }
    }

    /// <summary>
    /// 选择库事件委派
    /// </summary>
    public delegate void SelectHandle(object sender, SelectEventArgs e);
    #endregion

    #region 构造和析构函数
    /// <summary>
    /// Only builds the controls; the list is filled later in the Load handler.
    /// </summary>
    public frmDictManagerBegin()
    {
      //
      // Windows 窗体设计器支持所必需的
      //
      InitializeComponent();
    }
    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The components container owns imglistLV (created with it), so disposing it also releases
      // the image list.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
		#endregion

    #region Windows 窗体设计器生成的代码
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDictManagerBegin));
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
			this.pnlMain.Size = new System.Drawing.Size(482, 320);
			this.pnlMain.TabIndex = 0;
			// 
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(32, 286);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(243, 31);
			this.lblNote.TabIndex = 4;
			this.lblNote.Text = "若要维护库内容请选择一个库并打开它。";
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(388, 281);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(69, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(285, 281);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(72, 23);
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
			this.btnNew.Location = new System.Drawing.Point(372, 56);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(67, 23);
			this.btnNew.TabIndex = 9;
			this.btnNew.Text = "新建库";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCopy.Location = new System.Drawing.Point(372, 156);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(67, 23);
			this.btnCopy.TabIndex = 8;
			this.btnCopy.Text = "复制库";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAdd.Location = new System.Drawing.Point(372, 106);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(67, 23);
			this.btnAdd.TabIndex = 7;
			this.btnAdd.Text = "添加库";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDelete.Location = new System.Drawing.Point(372, 206);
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
			this.lvDict.Location = new System.Drawing.Point(12, 23);
			this.lvDict.MultiSelect = false;
			this.lvDict.Name = "lvDict";
			this.lvDict.Size = new System.Drawing.Size(353, 216);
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
			this.saveFileDialog1.Filter = "库文件(*.did)|*.did";
			this.saveFileDialog1.Title = "复制库到其它位置";
			// 
			// frmDictManagerBegin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(482, 320);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDictManagerBegin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "打开库";
			this.Load += new System.EventHandler(this.frmDictManagerBegin_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxBaseList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
    #endregion

    #region 控件事件处理函数
    /// <summary>
    /// 取消事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnCancel_Click(object sender, System.EventArgs e)
    {
      // Setting DialogResult lets a ShowDialog caller tell cancel apart from the OK path in
      // btnOk_Click.
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    /// <summary>
    /// 确定事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnOk_Click(object sender, System.EventArgs e)
    {
      // CheckSelect already shows the warning when nothing is selected, so this only returns.
      ListViewItem item = CheckSelect(this.lvDict);
      if(item == null) return;
      string name = item.Text;
      // Looks up by the row text, which AddDictEnginesToListView set to engine.Name.
      DictEngine.DictEngine engine = GlobalEngines.dictEngines.GetEngineByName(name);
      if(engine != null)
      {
        // The engine is enabled before the event fires, so subscribers receive it already enabled.
        engine.IsEnable=true;
      }
      //激发事件
      if(this.SelectFinished != null)
      {
        // Raised before Close, while the form is still alive, with the engine found above
        // (possibly null).
        this.SelectFinished(this,new SelectEventArgs(engine));
      }
      this.DialogResult = DialogResult.OK;
      this.Close();
    }
    #endregion

    #region 集体函数
    /// <summary>
    /// 把引擎集添加到ListView列表中
    /// </summary>
    /// <param name="engines">引擎集</param>
    /// <param name="lv">项列表</param>
    private void AddDictEnginesToListView(DictEngines engines,ListView lv)
    {
      // Clearing first lets this be called again after an add to rebuild the list rather than
      // append duplicates.
      lv.Items.Clear();
      string[] engineNames = engines.GetAllEngineNames();
      if(engineNames.Length > 0)
      {
        string name = "";
        string desc = "";
        // Items[i] is the row just added, because the list starts empty and each pass adds exactly
        // one row; three names give rows 0, 1 and 2.
        for(int i=0; i<engineNames.Length; i++)
        {
          name = engineNames[i].Trim();
          // The key is trimmed, but the row shows engine.Name as returned by the engine.
          DictEngine.DictEngine engine = engines.GetEngineByName(name);
          lv.Items.Add(engine.Name);
          // State image 0 comes from imglistLV, assigned as the list's StateImageList.
          lv.Items[i].StateImageIndex = 0;
          string note = engine.Description;
          // An empty description is shown as a placeholder so the column is never blank.
          if(note.Length < 1) note = "无说明";
          lv.Items[i].SubItems.Add(note);
          // Only a positive source language yields a language-direction string for the remark
          // column; zero or less leaves it empty.
          if(engine.SourceLanguage > 0)
          {
            desc =  Global.GetLanWayString(engine.SourceLanguage,engine.TargetLanguage,true);
          }
          else
          {
            desc = "";
          }
          lv.Items[i].SubItems.Add(desc);
        }
      }
    }
    /// <summary>
    /// 得到ListView列表中的当前被选中的项
    /// </summary>
    /// <param name="lv">项列表</param>
    /// <returns>被选中的项</returns>
    private ListViewItem GetSelectedItem(ListView lv)
    {
      if(lv == null) return null;
      if(lv.Items.Count < 1) return null;
      ListViewItem item = null;
      ListViewItem temp =  null;
      // Returns the first selected row; with MultiSelect off there is at most one.
      for(int i=0; i<lv.Items.Count; i++)
      {
        temp = lv.Items[i];
        if(temp.Selected)
        {
          item = temp;
          break;
        }
      }
      return item;
    }

    /// <summary>
    /// 根据名称来得到一个ListView列表中的项
    /// </summary>
    /// <param name="lv">项列表</param>
    /// <param name="engineName">引擎或库的名称</param>
    /// <returns>得到项</returns>
    private ListViewItem GetItemByEngineName(ListView lv,string engineName)
    {
      if(lv == null || engineName == null) return null;
      if(lv.Items.Count < 1) return null;
      engineName = engineName.Trim();
      if(engineName.Length < 1) return null;
      ListViewItem item = null;
      ListViewItem temp =  null;
      for(int i=0; i<lv.Items.Count; i++)
      {
        temp = lv.Items[i];
        // Comparison trims the row text and ignores case, so a row " Abc.did" matches the name
        // "abc.did".
        if(temp.Text.Trim().ToLower() == engineName.ToLower())
        {
          item = temp;
          break;
        }
      }
      return item;
    }

    /// <summary>
    /// 检查ListView列表中是否选择了一个项,返回此项。
    /// </summary>
    /// <param name="lv">项列表</param>
    /// <returns>项,如果没有选择项则返回null</returns>
    private ListViewItem CheckSelect(ListView lv)
    {
      // Shared guard for every action that needs a library: warns the user and passes null on when
      // no row is selected.
      ListViewItem item = this.GetSelectedItem(lv);
      if(item == null)
      {
        MessageBox.Show("必须选择一个库！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
      }
      return item;
    }
    #endregion

    #region 其它事件处理
    /// <summary>
    /// 窗体加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void frmDictManagerBegin_Load(object sender, System.EventArgs e)
    {
      // The network build only changes the window title; the list content is the same.
      if(Global.isAppNetVer) this.Text = "打开本地库";
      this.AddDictEnginesToListView(GlobalEngines.dictEngines,this.lvDict);
    }
    #endregion

    #region 维护按钮的事件处理
    /// <summary>
    /// 增加一个标准数据库成功后的处理函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DoAddFinished(object sender, frmAddDatabase.AddEventArgs e)
    {
      // A full rebuild picks up the engine the add dialog put into the shared collection.
      this.AddDictEnginesToListView(GlobalEngines.dictEngines,this.lvDict);
    }
    /// <summary>
    /// 增加一个扩展数据库成功后的处理函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DoAddExtFinished(object sender, frmAddExtDatabase.AddEventArgs e)
    {
      this.AddDictEnginesToListView(GlobalEngines.dictEngines,this.lvDict);
    }
    /// <summary>
    /// 修改库属性完成后的处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DoModifyFinished(object sender, frmModifyDatabase.ModifyEventArgs e)
    {
      // Only the description column is patched; the row is found by the library name carried in
      // the event's Database.
      ListViewItem item = GetItemByEngineName(this.lvDict,e.DB.name);
      if(item != null)
      {
        // SubItems[1] is the description column; SubItems[0] is the name.
        item.SubItems[1].Text = e.DB.Description.Trim();
      }
    }
    #endregion

    #region 按钮事件处理函数
		// 新建词典
		private void btnNew_Click(object sender, System.EventArgs e)
		{
      string message = "";
      // The limit applies only to the free build and blocks when the count exceeds 5: with 5
      // engines, 5 > 5 is false and the dialog still opens.
      if(Global.IsFreeVer)
      {
        if(GlobalEngines.dictEngines.GetEnginesCount()>5)
        {
          message = "抱歉！未授权最多只能有5个词库。";
          MessageBox.Show(message,"提示信息",
            MessageBoxButtons.OK,MessageBoxIcon.Information);
          return;
        }
      }
			frmAddDatabase frm = new frmAddDatabase();
      // Subscribed before ShowDialog so the handler runs while the modal dialog is open.
      frm.AddFinished += new frmAddDatabase.AddHandle(this.DoAddFinished);
			frm.SetLanguages(Global.Languages);
			frm.TopMost = true;
			frm.ShowDialog();
			// Disposed once the modal dialog returns, since ShowDialog does not dispose it.
			frm.Dispose();
		}

		// 删除一个词典
    private void btnDelete_Click(object sender, System.EventArgs e)
    {
      ListViewItem item = this.CheckSelect(this.lvDict);
      if(item == null) return;
      if(MessageBox.Show("删除是不可恢复的，确定要删除吗？","提示信息",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
      {return;}
      string name = item.Text;
      DictEngine.DictEngine engine = GlobalEngines.dictEngines.GetEngineByName(name);
      string fileName = engine.WholeName;
      // The index file lives next to the library, named after the library minus its last four
      // characters plus ".dix"; "en-zh.did" gives "en-zh.dix".
      string ixFileName = engine.Path + "/" +engine.Name.Substring(0,engine.Name.Length-4)+".dix";
      // Each file is deleted only if it exists on disk.
      if(System.IO.File.Exists(fileName)) System.IO.File.Delete(fileName);
      if(System.IO.File.Exists(ixFileName)) System.IO.File.Delete(ixFileName);
      // The engine leaves the shared collection and its row is removed directly, with no list
      // rebuild.
      GlobalEngines.dictEngines.RemoveEngineByName(engine.Name);
      item.Remove();
    }

    // 复制一个词典
    private void btnCopy_Click(object sender, System.EventArgs e)
    {
      ListViewItem item = this.CheckSelect(this.lvDict);
      if(item == null) return;
      string name = item.Text;
      DictEngine.DictEngine engine = GlobalEngines.dictEngines.GetEngineByName(name);
      // The library's own name is offered as the default target name.
      this.saveFileDialog1.FileName = engine.Name;
      if(this.saveFileDialog1.ShowDialog() == DialogResult.OK)
      {
        string fileName = this.saveFileDialog1.FileName;
        // Any dot in the whole path counts, a dot in a folder name too: "D:\backup\mydict" becomes
        // "D:\backup\mydict.did", while "D:\backup\mydict.txt" is refused.
        if(fileName.IndexOf(".") >-1)
        {
          if(!fileName.ToLower().EndsWith(".did"))
          {
            MessageBox.Show("库文件名称后缀必须为\".did\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            return;
          }
        }
        else
        {
          fileName = fileName + ".did";
        }
        string path = Global.CurrentAppPath + "/data/dict/";
        // Keeps the directory part including its trailing separator, so it can be compared with
        // path, which also ends in "/".
        string secPath = fileName.Substring(0,fileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        // Copying into the application's own data/dict folder is refused; the comparison ignores
        // case.
        if(secPath.ToLower() == path.ToLower())
        {
          MessageBox.Show("不能复制到指定路径下！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
        }
        else
        {
          try
          {
            // Overwrites an existing target file; any IO failure is reported in the catch below.
            System.IO.File.Copy(engine.WholeName,fileName,true);
            MessageBox.Show("成功复制到指定目录！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
          }
          catch(Exception ex)
          {
            MessageBox.Show(ex.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Stop);
          }
        }
      }
    }

		// 添加一个词典
    private void btnAdd_Click(object sender, System.EventArgs e)
    {
      string message = "";
      if(Global.IsFreeVer)
      {
        // Same free-build limit as btnNew_Click: blocks only when the count exceeds 5.
        if(GlobalEngines.dictEngines.GetEnginesCount() > 5)
        {
          message = "抱歉！未授权最多只能有5个词库。";
          MessageBox.Show(message,"提示信息",
            MessageBoxButtons.OK,MessageBoxIcon.Information);
          return;
        }
      }
			frmAddExtDatabase frm = new frmAddExtDatabase();
			// The handler rebuilds the list once the external library has been added.
			frm.AddFinished+= new frmAddExtDatabase.AddHandle(DoAddExtFinished);
			frm.ShowDialog();
    }
    #endregion

    #region 把打开库和双击处理成一样的
    /// <summary>
    /// 双击打开处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void lvDict_DoubleClick(object sender, System.EventArgs e)
    {
      // Double-click behaves exactly like the Open button, including the selection check.
      btnOk_Click(this.btnOk, null);
    }
    #endregion

    #region 快捷菜单事件处理
    /// <summary>
    /// 打开库
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void pmiOpen_Click(object sender, System.EventArgs e)
    {
      // The context-menu Open item reuses the Open button logic.
      btnOk_Click(null,EventArgs.Empty);
    }
    /// <summary>
    /// 建索引文件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void pmiMakeIndex_Click(object sender, System.EventArgs e)
    {
      ListViewItem item = this.CheckSelect(this.lvDict);
      if(item == null) return;
      string name = item.Text;
      // The wait cursor is restored in finally even if MakeIndex throws.
      Cursor.Current = Cursors.WaitCursor;
      bool state = false;
      // Exceptions are swallowed, so state stays false and the failure message is shown; a name
      // that is not found also leads to the failure message.
      try
      {
        DictEngine.DictEngine engine = GlobalEngines.dictEngines.GetEngineByName(name);
        if(engine != null)
        {
          state = engine.MakeIndex();
        }
      }
      catch
      {
        
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
      if(state)
      {
        MessageBox.Show("创建索引完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
      }
      else
      {
        MessageBox.Show("创建索引失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
      }
    }
    /// <summary>
    /// 库属性
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void pmiProperty_Click(object sender, System.EventArgs e)
    {
      ListViewItem item = this.CheckSelect(this.lvDict);
      if(item == null) return;
      string name = item.Text;
      DictEngine.DictEngine engine = GlobalEngines.dictEngines.GetEngineByName(name);
      if(engine != null)
      {
        // The engine's properties are copied into a Database object for the dialog; the remark is
        // blank, and the creator and creation date come from the engine's "CreateUser" and
        // "CreateDate" info values.
        Database db = new Database();
        db.name = engine.Name;
        db.SourceLanguage = engine.SourceLanguage;
        db.TargetLanguage = engine.TargetLanguage;
        db.Description = engine.Description;
        db.remark = "";
        db.createUser = engine.GetInfoValue("CreateUser");
        db.createDate = engine.GetInfoValue("CreateDate");
        frmModifyDatabase frm = new frmModifyDatabase();
        frm.Text = "库属性";
        // When editing finishes, DoModifyFinished updates the description column of this row.
        frm.ModifyFinished += new frmModifyDatabase.ModifyHandle(DoModifyFinished);
        frm.SetDB(db);
        frm.SetLanguages(Global.Languages);
        frm.TopMost = true;
        frm.ShowDialog();
      }
    }

    #endregion
  }
}
