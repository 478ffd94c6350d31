/*
 * Shows a modal dialog listing the term databases held in the shared GlobalEngines.termEngines
 * collection, and lets the user open, create, attach, copy, delete, index or edit one. On load,
 * AddDictEnginesToListView fills one row per engine with its name, description and language
 * direction. The add dialogs call back into handlers that rebuild the whole list, while the
 * property dialog's callback patches only the description cell. Each row action first goes through
 * CheckSelect, then finds the engine again by the row's text. Opening marks the engine enabled,
 * raises SelectFinished with it, and closes the form with DialogResult.OK.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using model;
using TermEngine;



namespace WelraNor.TermManager
{
    /// <summary>
    /// Rows in lvDict are keyed only by their text: each handler maps the selected row back to an
    /// engine through GetEngineByName, so the first column must hold the exact engine name.
    /// </summary>
    public class frmTermManagerBegin : System.Windows.Forms.Form
    {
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
        /// <summary>
        /// Context menu attached to lvDict; the two separator items have the text "-" and no click
        /// handlers.
        /// </summary>
        private System.Windows.Forms.ContextMenu pmlv;
        private System.Windows.Forms.MenuItem pmiOpen;
        private System.Windows.Forms.MenuItem pmiSpOpen;
        private System.Windows.Forms.MenuItem pmiMakeIndex;
        private System.Windows.Forms.MenuItem pmiSpMakeIndex;
        private System.Windows.Forms.MenuItem pmiProperty;

        /// <summary>
        /// Raised only from btnOk_Click, before DialogResult is set and the form closes, so
        /// handlers run while the dialog is still open.
        /// </summary>
        public event SelectHandle SelectFinished;
        /// <summary>
        /// Public field set from the shared collection, but the methods here read
        /// GlobalEngines.termEngines directly, so assigning this field does not change what the
        /// list shows.
        /// </summary>
        public TermEngines termEngines = GlobalEngines.termEngines;

        public frmTermManagerBegin()
        {          
            InitializeComponent();         
        }

        /// <summary>
        /// The designer container owns imglistLV because that list was constructed with
        /// this.components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

         /// <summary>
         /// Builds the panel, the group box with four management buttons, the three-column details
         /// ListView and its context menu, and wires every Click, DoubleClick and Load handler. The
         /// handlers below rely on lvDict having MultiSelect off and FullRowSelect on.
         /// </summary>
         private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTermManagerBegin));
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
            this.lblNote.Location = new System.Drawing.Point(38, 293);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(239, 30);
            this.lblNote.TabIndex = 5;
            this.lblNote.Text = "若要维护库内容请选择一个库并打开它。";
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(383, 290);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(284, 290);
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
            this.btnNew.Location = new System.Drawing.Point(368, 61);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(67, 23);
            this.btnNew.TabIndex = 9;
            this.btnNew.Text = "新建库";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCopy.Location = new System.Drawing.Point(368, 161);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(67, 23);
            this.btnCopy.TabIndex = 8;
            this.btnCopy.Text = "复制库";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAdd.Location = new System.Drawing.Point(368, 111);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(67, 23);
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "添加库";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelete.Location = new System.Drawing.Point(368, 211);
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
            this.lvDict.Location = new System.Drawing.Point(12, 21);
            this.lvDict.MultiSelect = false;
            this.lvDict.Name = "lvDict";
            this.lvDict.Size = new System.Drawing.Size(348, 224);
            this.lvDict.StateImageList = this.imglistLV;
            this.lvDict.TabIndex = 3;
            this.lvDict.UseCompatibleStateImageBehavior = false;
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
            this.imglistLV.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistLV.ImageStream")));
            this.imglistLV.TransparentColor = System.Drawing.Color.Transparent;
            this.imglistLV.Images.SetKeyName(0, "");
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "术语库文件(*.tmd)|*.tmd";
            this.saveFileDialog1.Title = "复制库到其它位置";
            // 
            // frmTermManagerBegin
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(482, 328);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTermManagerBegin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打开库";
            this.Load += new System.EventHandler(this.frmDictManagerBegin_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxBaseList.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #region 事件

        /// <summary>
        /// Only closes the form; SelectFinished is not raised, so subscribers learn of a cancel
        /// only through DialogResult.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {            
            ListViewItem li = CheckSelect(this.lvDict);
            if (li == null) return;

            string name = li.Text;
            // The rows are filled from each engine's Name, so the row text is what the lookup
            // expects.
            TermEngine.TermEngine engine = GlobalEngines.termEngines.GetEngineByName(name);
            if (engine != null)
            {
                // The engine is enabled before SelectFinished is raised, so handlers already see
                // it enabled.
                engine.IsEnable = true;
            }

            if (SelectFinished != null)
            {
                // Subscribers can receive a null Engine when no engine matches the selected name.
                // The dialog still closes with OK.
                SelectFinished(this, new SelectEventArgs(engine)); 
            }

            // The result is set before Close so that a caller of ShowDialog reads OK.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region 方法

        /// <summary>
        /// Rebuilds the list from scratch in the order given by GetAllEngineNames: one row per name
        /// with three cells, namely engine name, description and language direction. An empty names
        /// array leaves the list empty.
        /// </summary>
        private void AddDictEnginesToListView(TermEngines engines, ListView lv)
        {
            lv.Items.Clear();

            string[] names = engines.GetAllEngineNames();
            if (names.Length > 0)
            {
                string name = "";
                string lanWayStr = "";
                for (int i = 0; i < names.Length; i++)
                {
                    name = names[i].Trim();
                    // Every returned name must resolve to an engine, because e is dereferenced
                    // without a null check.
                    TermEngine.TermEngine e = engines.GetEngineByName(name);

                    // The list was just cleared, so Items[i] is the row added here. This keeps
                    // rows aligned with names[i].
                    lv.Items.Add(e.Name);
                    // State image 0 is the first image in imglistLV, which is set as the list's
                    // StateImageList.
                    lv.Items[i].StateImageIndex = 0;

                    string desc = e.Description;
                    // An empty description shows a placeholder instead of a blank cell.
                    if (desc.Length < 1) desc = "无说明";
                    lv.Items[i].SubItems.Add(desc);

                    // A source language of zero or below leaves the language-direction column
                    // blank.
                    if (e.SourceLanguage > 0)
                    {
                        // Only the source language decides whether GetLanWayString is called; the
                        // target language is passed through unchecked.
                        lanWayStr = Global.GetLanWayString(e.SourceLanguage, e.TargetLanguage, true);
                    }
                    else
                    {
                        lanWayStr = "";
                    }
                    lv.Items[i].SubItems.Add(lanWayStr);
                }
            }
        }

        /// <summary>
        /// Returns null for a null list or an empty list, and otherwise the first selected row if
        /// there is one.
        /// </summary>
        private ListViewItem GetSelectedItem(ListView lv)
        {
            if (lv == null) return null;
            if (lv.Items.Count < 1) return null;
            
            ListViewItem li = null;
            ListViewItem li2 = null;

            // MultiSelect is false, so at most one row is selected. The first selected row is
            // returned, or null.
            for (int i = 0; i < lv.Items.Count; i++)
            {
                li2 = lv.Items[i];
                if (li2.Selected)
                {
                    li = li2;
                    break;
                }
            }
            return li;
        }

        /// <summary>
        /// Used by DoModifyFinished to find the row of an edited database from the name the dialog
        /// returns.
        /// </summary>
        private ListViewItem GetItemByEngineName(ListView lv, string engineName)
        {
            if (lv == null || engineName == null) return null;
            if (lv.Items.Count < 1) return null;

            engineName = engineName.Trim();
            if (engineName.Length < 1) return null;
             
            ListViewItem li = null;
            ListViewItem li2 = null;

            for (int i = 0; i < lv.Items.Count; i++)
            {
                li2 = lv.Items[i];
                // Matching trims and ignores case. The first match wins, and a null or blank name
                // returns null.
                if (li2.Text.Trim().ToLower() == engineName.ToLower())
                {
                    li = li2;
                    break;
                }
            }
            return li;
        }

        /// <summary>
        /// Shared guard for the row actions open, delete, copy, build index and properties.
        /// </summary>
        private ListViewItem CheckSelect(ListView lv)
        {
            ListViewItem li = GetSelectedItem(lv);
            if (li == null)
            {
                // Shows a warning and returns null when nothing is selected. Callers must stop on
                // null.
                MessageBox.Show("必须选择一个库！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return li;
        }

        #endregion

        /// <summary>
        /// When Global.isAppNetVer is set the window title is changed first; the list is then
        /// filled from the shared engine collection.
        /// </summary>
        private void frmDictManagerBegin_Load(object sender, System.EventArgs e)
        {
            if (Global.isAppNetVer) this.Text = "打开本地库";
            AddDictEnginesToListView(GlobalEngines.termEngines, this.lvDict);
        }
        
        /// <summary>
        /// Callback for frmAddDatabase.AddFinished; the event data is not read.
        /// </summary>
        private void DoAddFinished(object sender, frmAddDatabase.AddEventArgs e)
        {
            // The whole list is rebuilt because the engine set has changed.
            AddDictEnginesToListView(GlobalEngines.termEngines, this.lvDict);
        }

        /// <summary>
        /// Callback for frmAddExtDatabase.AddFinished; like DoAddFinished, it ignores the event
        /// data and rebuilds every row.
        /// </summary>
        private void DoAddExtFinished(object sender, frmAddExtDatabase.AddEventArgs e)
        {
            AddDictEnginesToListView(GlobalEngines.termEngines, this.lvDict);
        }

        /// <summary>
        /// Callback for frmModifyDatabase.ModifyFinished. GetItemByEngineName matches e.DB.name
        /// against the row text, so a case or spacing difference still finds the row.
        /// </summary>
        private void DoModifyFinished(object sender, frmModifyDatabase.ModifyEventArgs e)
        {
            ListViewItem li = GetItemByEngineName(lvDict, e.DB.name);                      
            if (li != null)
            {                
                // Only the description column is refreshed here. Other columns keep their old text
                // until the list is rebuilt.
                li.SubItems[1].Text = e.DB.Description.Trim();
            }            
        }

        /// <summary>
        /// Opens the create dialog modally. A new row appears only if frmAddDatabase raises
        /// AddFinished, which triggers a full rebuild.
        /// </summary>
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            string msg;                        

            #region 判断
            if (Global.IsFreeVer)
            {
                // Refuses only when the registered count already exceeds five.
                if (GlobalEngines.termEngines.GetEnginesCount() > 5)
                {
                    msg = "抱歉！未授权最多只能有5个术语库。";
                    MessageBox.Show(msg, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            #endregion
            
            frmAddDatabase frm = new frmAddDatabase();
            
            frm.AddFinished += new frmAddDatabase.AddHandle(DoAddFinished);
            // The language list is handed over before ShowDialog, so it is in place when the
            // dialog opens.
            frm.SetLanguages(Global.Languages);
            frm.ShowDialog();

        }

        /// <summary>
        /// After a Yes/No confirmation, deletes the selected database's files from disk, then
        /// unregisters the engine and removes its row.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            ListViewItem li = CheckSelect(lvDict);
            if (li == null) return;

            if (MessageBox.Show("删除是不可恢复的，确定要删除吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            else
            {
                string name = li.Text;
                // The engine is dereferenced without a null check, so the row's name must still be
                // registered.
                TermEngine.TermEngine engine = GlobalEngines.termEngines.GetEngineByName(name);
                // WholeName is the database file itself; the index path is built separately from
                // Path and Name.
                string wholeName = engine.WholeName;
                // Assumes the engine name ends in a four-character extension, so "abc.tmd" gives
                // the index file "abc.dix" in the same folder. A name shorter than four characters
                // makes Substring throw.
                string indexPath = engine.Path + "/" + engine.Name.Substring(0, engine.Name.Length - 4) + ".dix";

                #region 删除库文件和索引文件
                // The files are deleted before the engine is unregistered and its row removed. If
                // File.Delete throws, the registry and the list stay as they were.
                if (File.Exists(wholeName)) File.Delete(wholeName);
                if (File.Exists(indexPath)) File.Delete(indexPath);
                #endregion

                // Unregisters by engine.Name rather than by the row text.
                GlobalEngines.termEngines.RemoveEngineByName(engine.Name);
                // Only this row is removed; the other rows are left as they are, without a
                // rebuild.
                li.Remove();
            }
        }

        /// <summary>
        /// Copies the selected database file to a place chosen in saveFileDialog1; the engine
        /// registry and the list are left unchanged.
        /// </summary>
        private void btnCopy_Click(object sender, System.EventArgs e)
        {
            ListViewItem li = CheckSelect(lvDict);
            if (li == null) return;

            string name = li.Text;
            TermEngine.TermEngine engine = GlobalEngines.termEngines.GetEngineByName(name);
            // The save dialog is pre-filled with the engine's file name.
            saveFileDialog1.FileName = engine.Name;

            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {            
                string path = this.saveFileDialog1.FileName;                
                // A name with no dot gets ".tmd" appended. A name with a dot must already end in
                // ".tmd", in any case, or the copy is refused.
                if (path.IndexOf(".") > -1)
                {
                    // The dot test looks at the whole path, not only the file name: "D:\v1.0\abc"
                    // contains a dot, so it is refused rather than given ".tmd".
                    if (!path.ToLower().EndsWith(".tmd"))
                    {
                        MessageBox.Show("库文件名称后缀必须为\".tmd\",请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else
                {
                    // For example, "D:\x\abc" becomes "D:\x\abc.tmd".
                    path += ".tmd";
                }

                string curPath = Global.CurrentAppPath + "/data/term/";
                // Keeps everything up to and including the last backslash, so "D:\x\a.tmd" gives
                // "D:\x\". The app's term folder is also built with a trailing backslash, so the
                // two compare like for like.
                string tarPath = path.Substring(0, path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);

                // The comparison ignores case, so a copy into the app's own data\term folder is
                // refused however the path is typed.
                if (tarPath.ToLower() == curPath.ToLower())
                {
                    MessageBox.Show("不能复制到指定路径下！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                try
                { 
                    // An existing file at the target is overwritten. Any IO error is shown to the
                    // user instead of being raised.
                    File.Copy(engine.WholeName, path, true);
                    MessageBox.Show("成功复制到指定目录！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                

            }
        }

        /// <summary>
        /// Attaches an existing database file through frmAddExtDatabase; the list is rebuilt in
        /// DoAddExtFinished.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            string msg;
            
            #region 判断
            if (Global.IsFreeVer)
            {
                // Uses the same count rule as creating a new database.
                if (GlobalEngines.termEngines.GetEnginesCount() > 5)
                {
                    msg = "抱歉！未授权最多只能有5个术语库。";
                    MessageBox.Show(msg, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            #endregion

            frmAddExtDatabase frm = new frmAddExtDatabase();

            frm.AddFinished += new frmAddExtDatabase.AddHandle(DoAddExtFinished);
            frm.ShowDialog();
        }

        private void lvDict_DoubleClick(object sender, System.EventArgs e)
        {
            // btnOk_Click ignores its sender and arguments, so passing null is harmless.
            btnOk_Click(this.btnOk, null);
        }

        /// <summary>
        /// The context-menu Open takes the same path as the Open button, including the warning when
        /// no row is selected.
        /// </summary>
        private void pmiOpen_Click(object sender, System.EventArgs e)
        {
            btnOk_Click(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Builds the index for the selected engine under a wait cursor, and reports the result
        /// from MakeIndex's return value.
        /// </summary>
        private void pmiMakeIndex_Click(object sender, System.EventArgs e)
        {
            ListViewItem li = CheckSelect(lvDict);
            if (li == null) return;
 
            string name = li.Text;

            Cursor.Current = Cursors.WaitCursor;
            bool succ = false;
            // Any exception from MakeIndex is swallowed and reported as a failure. The finally
            // block restores the cursor on both paths.
            try
            {

                TermEngine.TermEngine engine = GlobalEngines.termEngines.GetEngineByName(name);
                // A name with no matching engine leaves succ false, so it is reported as a
                // failure.
                if (engine != null)
                {
                    succ = engine.MakeIndex();
                }

            }
            catch
            {
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            if(succ)
            {
                MessageBox.Show("创建索引完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("创建索引失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Opens the selected engine's properties in frmModifyDatabase; edits come back through
        /// DoModifyFinished, which updates the row's description cell.
        /// </summary>
        private void pmiProperty_Click(object sender, System.EventArgs e)
        {
            ListViewItem li = CheckSelect(lvDict);
            if (li == null) return;

            string name = li.Text;
            TermEngine.TermEngine engine = GlobalEngines.termEngines.GetEngineByName(name);

            // If the row's engine is no longer registered, nothing opens and no message is shown.
            if (engine != null)
            {
                // A new Database object is filled from the engine's fields and passed to the
                // dialog through SetDB.
                Database db = new Database();
                db.name = engine.Name;
                db.SourceLanguage = engine.SourceLanguage;
                db.TargetLanguage = engine.TargetLanguage;
                db.Description = engine.Description;
                // The remark starts blank. The creator and creation date come from the engine's
                // stored info values.
                db.remark = "";
    
                db.createUser = engine.GetInfoValue("CreateUser");
                db.createDate = engine.GetInfoValue("CreateDate");

                frmModifyDatabase frm = new frmModifyDatabase();
                frm.Text = "库属性";
                frm.ModifyFinished += new frmModifyDatabase.ModifyHandle(this.DoModifyFinished);
                frm.SetDB(db);
                frm.SetLanguages(Global.Languages);
                // TopMost keeps the property dialog above other windows while it is open.
                frm.TopMost = true;
                frm.ShowDialog();
            }

        }

        /// <summary>
        /// Carries the engine chosen in btnOk_Click to SelectFinished handlers; it is read-only
        /// once constructed.
        /// </summary>
        public class SelectEventArgs : EventArgs
        {
            private TermEngine.TermEngine _engine;
            
            public SelectEventArgs(TermEngine.TermEngine engine)
            {
                _engine = engine;
            }

            public TermEngine.TermEngine Engine
            {
                get { return _engine; }
            }

        }
        /// <summary>
        /// Handler signature for SelectFinished; sender is this form.
        /// </summary>
        public delegate void SelectHandle(object sender, SelectEventArgs e);
    }
}
