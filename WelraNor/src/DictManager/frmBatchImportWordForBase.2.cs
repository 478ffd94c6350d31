/*
 * Implements a dialog that opens a dictionary file through DictEngine, shows up to 100 of its
 * words for a chosen language pair, and imports them into the target database given in DB. The
 * caller sets FileName, DB, the language fields and optionally
 * SourceEngineSourceLan/SourceEngineTargetLan before showing the form, because Load fills the
 * combo boxes from those values and then runs the first query. GetWordsFromDictFile builds the
 * query condition from the file-side combo boxes and stores it in SourceCondition, which the OK
 * handler later reuses to fetch the full word set. Import runs in a modal frmBatchImportProgress,
 * and each of its outcomes is relayed to this form's own ImportFinished event.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IO = System.IO;

namespace WelraNor.DictManager
{
	/// <summary>
	/// frmBatchImportWordForBase 的摘要说明。
	/// </summary>
	public class frmBatchImportWordForBase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvWords;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDomain;
		private System.Windows.Forms.GroupBox gbxFileOptions;
		private System.Windows.Forms.GroupBox gbxDataView;
		private System.Windows.Forms.Label lblRecord;
		private System.Windows.Forms.GroupBox gbxExportAs;
		private System.Windows.Forms.ComboBox cbxTargetLan;
		private System.Windows.Forms.Label lblTargetLan;
		private System.Windows.Forms.ComboBox cbxSourceLan;
		private System.Windows.Forms.Label lblSourceLan;
		private System.Windows.Forms.ComboBox cbxDomain;
		private System.Windows.Forms.Label lblDomain;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmiClearPreviewData;
		private System.Windows.Forms.Label lblDoWithRecord;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.Windows.Forms.TextBox edtFileName;
		private System.Windows.Forms.Button btnBrowser;
		private System.Windows.Forms.ComboBox cbxSourceEngineTargetLan;
		private System.Windows.Forms.Label lblSourceEngineTargetLan;
		private System.Windows.Forms.ComboBox cbxSourceEngineSourceLan;
		private System.Windows.Forms.Label lblSourceEngineSourceLan;
		private System.Windows.Forms.Button btnPreview;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// 使用源文件中单词数组来设置
		/// </summary>
		public model.Word[] Words = new model.Word[0];
        /// <summary>
        /// 导入的源
        /// </summary>
        public DictEngine.DictEngine SourceEngine = null;
        /// <summary>
        /// Language pair of the opened file; rewritten from the file-side combo boxes on every
        /// preview and compared against SourceLan/TargetLan before import.
        /// </summary>
        public int SourceEngineSourceLan = 0;
        public int SourceEngineTargetLan = 0;
		/// <summary>
		/// 源文件的查询条件
		/// </summary>
		public string SourceCondition = "1=2";
		/// <summary>
		/// 使用导入目标数据库来设置
		/// </summary>
		public model.Database DB = null;
		/// <summary>
		/// 使用导入目标数据库来设置
		/// </summary>
		public int SourceLan = 0;
		/// <summary>
		/// 使用导入目标数据库来设置
		/// </summary>
		public int TargetLan = 0;
		/// <summary>
		/// 导入的专业类型
		/// </summary>
		public int Domain = -1;
		/// <summary>
		/// 导入到数据库的文件名
		/// </summary>
		public string FileName = "";

		/// <summary>
		/// 导入完成的事件定义
		/// </summary>
		public delegate void ImportHandle(object sender, EventArgs e);
		/// <summary>
		/// 导入完毕完成后的事件
		/// </summary>
		public event ImportHandle ImportFinished = null;

		public frmBatchImportWordForBase()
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
			// Designer-created components are disposed only on an explicit Dispose, not when
			// called from a finalizer.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlMain = new System.Windows.Forms.Panel();
            this.lblDoWithRecord = new System.Windows.Forms.Label();
            this.gbxExportAs = new System.Windows.Forms.GroupBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.cbxTargetLan = new System.Windows.Forms.ComboBox();
            this.lblTargetLan = new System.Windows.Forms.Label();
            this.cbxSourceLan = new System.Windows.Forms.ComboBox();
            this.lblSourceLan = new System.Windows.Forms.Label();
            this.cbxDomain = new System.Windows.Forms.ComboBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.btnPreview = new System.Windows.Forms.Button();
            this.lblRecord = new System.Windows.Forms.Label();
            this.gbxDataView = new System.Windows.Forms.GroupBox();
            this.lvWords = new System.Windows.Forms.ListView();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colMeaning = new System.Windows.Forms.ColumnHeader();
            this.colDomain = new System.Windows.Forms.ColumnHeader();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.pmiClearPreviewData = new System.Windows.Forms.MenuItem();
            this.gbxFileOptions = new System.Windows.Forms.GroupBox();
            this.cbxSourceEngineTargetLan = new System.Windows.Forms.ComboBox();
            this.lblSourceEngineTargetLan = new System.Windows.Forms.Label();
            this.cbxSourceEngineSourceLan = new System.Windows.Forms.ComboBox();
            this.lblSourceEngineSourceLan = new System.Windows.Forms.Label();
            this.btnBrowser = new System.Windows.Forms.Button();
            this.edtFileName = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.gbxExportAs.SuspendLayout();
            this.gbxDataView.SuspendLayout();
            this.gbxFileOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblDoWithRecord);
            this.pnlMain.Controls.Add(this.gbxExportAs);
            this.pnlMain.Controls.Add(this.btnPreview);
            this.pnlMain.Controls.Add(this.lblRecord);
            this.pnlMain.Controls.Add(this.gbxDataView);
            this.pnlMain.Controls.Add(this.gbxFileOptions);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(538, 409);
            this.pnlMain.TabIndex = 4;
            // 
            // lblDoWithRecord
            // 
            this.lblDoWithRecord.AutoSize = true;
            this.lblDoWithRecord.Location = new System.Drawing.Point(142, 310);
            this.lblDoWithRecord.Name = "lblDoWithRecord";
            this.lblDoWithRecord.Size = new System.Drawing.Size(35, 17);
            this.lblDoWithRecord.TabIndex = 27;
            this.lblDoWithRecord.Text = "第0条";
            this.lblDoWithRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDoWithRecord.Visible = false;
            // 
            // gbxExportAs
            // 
            this.gbxExportAs.Controls.Add(this.lblNote);
            this.gbxExportAs.Controls.Add(this.cbxTargetLan);
            this.gbxExportAs.Controls.Add(this.lblTargetLan);
            this.gbxExportAs.Controls.Add(this.cbxSourceLan);
            this.gbxExportAs.Controls.Add(this.lblSourceLan);
            this.gbxExportAs.Controls.Add(this.cbxDomain);
            this.gbxExportAs.Controls.Add(this.lblDomain);
            this.gbxExportAs.Location = new System.Drawing.Point(23, 333);
            this.gbxExportAs.Name = "gbxExportAs";
            this.gbxExportAs.Size = new System.Drawing.Size(493, 59);
            this.gbxExportAs.TabIndex = 25;
            this.gbxExportAs.TabStop = false;
            this.gbxExportAs.Text = "导成为";
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(246, 67);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(221, 16);
            this.lblNote.TabIndex = 21;
            this.lblNote.Text = "注:导入的数据将被设置为此语言和专业";
            // 
            // cbxTargetLan
            // 
            this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLan.Location = new System.Drawing.Point(305, 24);
            this.cbxTargetLan.Name = "cbxTargetLan";
            this.cbxTargetLan.Size = new System.Drawing.Size(152, 20);
            this.cbxTargetLan.TabIndex = 3;
            // 
            // lblTargetLan
            // 
            this.lblTargetLan.AutoSize = true;
            this.lblTargetLan.Location = new System.Drawing.Point(248, 27);
            this.lblTargetLan.Name = "lblTargetLan";
            this.lblTargetLan.Size = new System.Drawing.Size(54, 17);
            this.lblTargetLan.TabIndex = 20;
            this.lblTargetLan.Text = "解释语言";
            this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxSourceLan
            // 
            this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLan.Location = new System.Drawing.Point(73, 24);
            this.cbxSourceLan.Name = "cbxSourceLan";
            this.cbxSourceLan.Size = new System.Drawing.Size(152, 20);
            this.cbxSourceLan.TabIndex = 2;
            // 
            // lblSourceLan
            // 
            this.lblSourceLan.AutoSize = true;
            this.lblSourceLan.Location = new System.Drawing.Point(28, 27);
            this.lblSourceLan.Name = "lblSourceLan";
            this.lblSourceLan.Size = new System.Drawing.Size(42, 17);
            this.lblSourceLan.TabIndex = 18;
            this.lblSourceLan.Text = "源语言";
            this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxDomain
            // 
            this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDomain.ItemHeight = 12;
            this.cbxDomain.Location = new System.Drawing.Point(72, 63);
            this.cbxDomain.Name = "cbxDomain";
            this.cbxDomain.Size = new System.Drawing.Size(152, 20);
            this.cbxDomain.TabIndex = 4;
            // 
            // lblDomain
            // 
            this.lblDomain.Location = new System.Drawing.Point(30, 65);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(32, 15);
            this.lblDomain.TabIndex = 14;
            this.lblDomain.Text = "专业";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnPreview
            // 
            this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPreview.Location = new System.Drawing.Point(240, 308);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(74, 23);
            this.btnPreview.TabIndex = 24;
            this.btnPreview.Text = "预览";
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // lblRecord
            // 
            this.lblRecord.AutoSize = true;
            this.lblRecord.Location = new System.Drawing.Point(27, 310);
            this.lblRecord.Name = "lblRecord";
            this.lblRecord.Size = new System.Drawing.Size(72, 17);
            this.lblRecord.TabIndex = 23;
            this.lblRecord.Text = "共有0条记录";
            this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbxDataView
            // 
            this.gbxDataView.Controls.Add(this.lvWords);
            this.gbxDataView.Location = new System.Drawing.Point(20, 102);
            this.gbxDataView.Name = "gbxDataView";
            this.gbxDataView.Size = new System.Drawing.Size(497, 198);
            this.gbxDataView.TabIndex = 13;
            this.gbxDataView.TabStop = false;
            this.gbxDataView.Text = "数据预览(部分)";
            // 
            // lvWords
            // 
            this.lvWords.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIndex,
            this.colName,
            this.colMeaning,
            this.colDomain});
            this.lvWords.ContextMenu = this.contextMenu1;
            this.lvWords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvWords.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvWords.FullRowSelect = true;
            this.lvWords.GridLines = true;
            this.lvWords.Location = new System.Drawing.Point(3, 17);
            this.lvWords.Name = "lvWords";
            this.lvWords.Size = new System.Drawing.Size(491, 178);
            this.lvWords.TabIndex = 5;
            this.lvWords.View = System.Windows.Forms.View.Details;
            // 
            // colIndex
            // 
            this.colIndex.Text = "序号";
            this.colIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colIndex.Width = 40;
            // 
            // colName
            // 
            this.colName.Text = "单词";
            this.colName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.colName.Width = 180;
            // 
            // colMeaning
            // 
            this.colMeaning.Text = "解释";
            this.colMeaning.Width = 170;
            // 
            // colDomain
            // 
            this.colDomain.Text = "专业";
            this.colDomain.Width = 78;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.pmiClearPreviewData});
            this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
            // 
            // pmiClearPreviewData
            // 
            this.pmiClearPreviewData.Index = 0;
            this.pmiClearPreviewData.Text = "清空预览数据";
            this.pmiClearPreviewData.Click += new System.EventHandler(this.pmiClearPreviewData_Click);
            // 
            // gbxFileOptions
            // 
            this.gbxFileOptions.Controls.Add(this.cbxSourceEngineTargetLan);
            this.gbxFileOptions.Controls.Add(this.lblSourceEngineTargetLan);
            this.gbxFileOptions.Controls.Add(this.cbxSourceEngineSourceLan);
            this.gbxFileOptions.Controls.Add(this.lblSourceEngineSourceLan);
            this.gbxFileOptions.Controls.Add(this.btnBrowser);
            this.gbxFileOptions.Controls.Add(this.edtFileName);
            this.gbxFileOptions.Location = new System.Drawing.Point(19, 9);
            this.gbxFileOptions.Name = "gbxFileOptions";
            this.gbxFileOptions.Size = new System.Drawing.Size(497, 87);
            this.gbxFileOptions.TabIndex = 0;
            this.gbxFileOptions.TabStop = false;
            this.gbxFileOptions.Text = "文件";
            // 
            // cbxSourceEngineTargetLan
            // 
            this.cbxSourceEngineTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceEngineTargetLan.Location = new System.Drawing.Point(302, 53);
            this.cbxSourceEngineTargetLan.Name = "cbxSourceEngineTargetLan";
            this.cbxSourceEngineTargetLan.Size = new System.Drawing.Size(122, 20);
            this.cbxSourceEngineTargetLan.TabIndex = 22;
            // 
            // lblSourceEngineTargetLan
            // 
            this.lblSourceEngineTargetLan.AutoSize = true;
            this.lblSourceEngineTargetLan.Location = new System.Drawing.Point(244, 56);
            this.lblSourceEngineTargetLan.Name = "lblSourceEngineTargetLan";
            this.lblSourceEngineTargetLan.Size = new System.Drawing.Size(54, 17);
            this.lblSourceEngineTargetLan.TabIndex = 24;
            this.lblSourceEngineTargetLan.Text = "解释语言";
            this.lblSourceEngineTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxSourceEngineSourceLan
            // 
            this.cbxSourceEngineSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceEngineSourceLan.Location = new System.Drawing.Point(76, 53);
            this.cbxSourceEngineSourceLan.Name = "cbxSourceEngineSourceLan";
            this.cbxSourceEngineSourceLan.Size = new System.Drawing.Size(134, 20);
            this.cbxSourceEngineSourceLan.TabIndex = 21;
            // 
            // lblSourceEngineSourceLan
            // 
            this.lblSourceEngineSourceLan.AutoSize = true;
            this.lblSourceEngineSourceLan.Location = new System.Drawing.Point(32, 56);
            this.lblSourceEngineSourceLan.Name = "lblSourceEngineSourceLan";
            this.lblSourceEngineSourceLan.Size = new System.Drawing.Size(42, 17);
            this.lblSourceEngineSourceLan.TabIndex = 23;
            this.lblSourceEngineSourceLan.Text = "源语言";
            this.lblSourceEngineSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnBrowser
            // 
            this.btnBrowser.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBrowser.Location = new System.Drawing.Point(435, 20);
            this.btnBrowser.Name = "btnBrowser";
            this.btnBrowser.Size = new System.Drawing.Size(48, 23);
            this.btnBrowser.TabIndex = 12;
            this.btnBrowser.Text = "浏览";
            this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
            // 
            // edtFileName
            // 
            this.edtFileName.Location = new System.Drawing.Point(31, 21);
            this.edtFileName.Name = "edtFileName";
            this.edtFileName.Size = new System.Drawing.Size(393, 21);
            this.edtFileName.TabIndex = 0;
            this.edtFileName.Text = "";
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(438, 308);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(334, 308);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "开始";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // frmBatchImportWordForBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(538, 409);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatchImportWordForBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "从词库文件导入";
            this.Load += new System.EventHandler(this.frmBatchImportWordForDict_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxExportAs.ResumeLayout(false);
            this.gbxDataView.ResumeLayout(false);
            this.gbxFileOptions.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 获取输入文件中语言方向的定义索引
		/// </summary>
		/// <returns></returns>
		private int GetFileDefCodeIndex()
		{
            // Worked example: SourceLan 1 and TargetLan 2 give index 0; SourceLan 1 and TargetLan
            // 3 give index 1.
            if ((SourceLan <= 2) && (TargetLan <= 2))
			{
				return  0;
			}
			else
			{
				return 1;
			}
		}
		/// <summary>
		/// 从文件中读取指定数量的单词记录
		/// </summary>
		/// <param name="fileName">文件名</param>
		/// <param name="top">数量</param>
		/// <param name="sourceCondition">用来设置查询条件的方式</param>
		/// <returns></returns>
        private model.Word[] GetWordsFromDictFile(string fileName, int top, bool sourceCondition)
		{
			// A missing or empty file name returns an empty array and leaves the current
			// SourceEngine open.
			if (!IsFileExists(fileName)) return new model.Word[0];
			// Only one engine is kept open at a time; the previous file's engine is destroyed
			// before the new one replaces it.
			if (SourceEngine != null) SourceEngine.Destroy();
            SourceEngine = new DictEngine.DictEngine(fileName, false);
			model.Word[] result = new model.Word[0];
			//目标是程序创建的
			string condition="1=1";
            // When false, the condition is rebuilt from the file-side combo boxes, e.g. ids 1 and
            // 2 give "1=1 and sourcelanguage=1 and targetlanguage=2", and it is saved in
            // SourceCondition for the import query. When true, the saved condition is reused as
            // is, so before any rebuild it is the initial "1=2", which matches no rows.
            if (!sourceCondition)
            {
                SourceEngineSourceLan = GetSelectLanId(cbxSourceEngineSourceLan);
                SourceEngineTargetLan = GetSelectLanId(cbxSourceEngineTargetLan);
                
                string temp="sourcelanguage={0} and targetlanguage={1}";
                temp = string.Format(temp, SourceEngineSourceLan, SourceEngineTargetLan);
                condition = condition + " and " + temp;
                SourceCondition = condition;
            }
            else
            {
                condition = SourceCondition;
            }

			// A top of zero or less fetches every matching word; a positive top caps the query.
			if (top > 0)
			{
				result = SourceEngine.GetTopWordsByCondition(condition, top);
			}
			else 
			{
				result = SourceEngine.GetWordsByCondition(condition);
			}
			return result;
		}
		/// <summary>
		/// 从单词数组更新列表
		/// </summary>
		/// <param name="words">单词数组</param>
		/// <param name="lv">列表</param>
		/// <param name="top">显示的数量</param>
		public void AddWordsToListView(model.Word[] words, ListView lv, int top)
		{
			// Rows are cleared first, so a null words array leaves an empty list.
			lv.Items.Clear();
			if ((words == null ) || (lv == null)) return;
			model.Word word = null;
			ListViewItem item = null;
			for (int i = 0; i < words.Length; i++)
			{
				word = words[i];
				// The first column is a 1-based row number, and the Word object rides in Tag for
				// later lookup.
				item = lv.Items.Add((i + 1).ToString());
				item.Tag = word;
				item.SubItems.Add(word.Name);
				item.SubItems.Add(word.Meaning);
				item.SubItems.Add(Global.GetDomainNameById(word.Domain));
				// Stops after top rows: with top 100 and 250 words, rows for i = 0..99 are added
				// and the loop breaks at i = 99. With top of 0 or less the test is already true at
				// i = 0, so exactly one row is shown.
				if (i >= (top -1))
				{
					break;
				}
			}
		}

		/// <summary>
		/// 设置记录标签的内容
		/// </summary>
		/// <param name="count">记录条数</param>
		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() +  "条记录";
			// The label stays hidden for a count of 0 and appears from 1 upward.
			lblRecord.Visible = (count > 0);
		}
		/// <summary>
		/// 导入选中的词到数据库
		/// </summary>
		/// <param name="words">词数组</param>
		/// <param name="db">数据库</param>
		/// <param name="domain">词条专业</param>
		private void ImportWordsToDB(model.Word[] words, model.Database db, int  domain)
		{
			// The progress form reads this form's Words, DB, SourceLan, TargetLan and Domain
			// fields.
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetWords(this.Words);
			frm.SetDB(this.DB);
			frm.SourceLan = this.SourceLan;
			frm.TargetLan = this.TargetLan;
			frm.Domain = this.Domain;
			// Finish, cancel and error all funnel into DoImportFinishedHandle, so the caller sees
			// one ImportFinished event whatever the outcome.
			frm.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			frm.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed
			// explicitly here.
			frm.Dispose();
		}

		/// <summary>
		/// 初始化语言列表和专业列表
		/// </summary>
		private void InitLanguageAndDomain()
		{
			model.Language[] lans = Global.Languages;
			model.Domain[] doms = Global.Domains;

			// Languages are looked up by the ids set before Load; the file-side combo boxes list
			// every language so the file's pair can be picked freely.
			model.Language source = Global.GetLanguageById(SourceEngineSourceLan);
			model.Language target = Global.GetLanguageById(SourceEngineTargetLan);
			model.Language dblan = Global.GetLanguageById(SourceLan);
			model.Language dbtarget = Global.GetLanguageById(TargetLan);
			//来源
			AddLanguagesToComboBox(lans, cbxSourceEngineSourceLan, true);
			AddLanguagesToComboBox(lans, cbxSourceEngineTargetLan, true);
			SelectLanguageItemByLanId(cbxSourceEngineSourceLan, SourceEngineSourceLan);
			SelectLanguageItemByLanId(cbxSourceEngineTargetLan, SourceEngineTargetLan);

			//目的
			if (DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox(lans, cbxSourceLan, true);
			}
			else 
			{
				AddLanguageToComboBox(dblan, cbxSourceLan, true);
			}
			if (DB.TargetLanguage < 1)
			{
				AddLanguagesToComboBox(lans, cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox(dbtarget, cbxTargetLan, true);
			}
			// Selection happens after filling; an id not present in the list leaves the combo box
			// with no selection, which later reads back as -1.
			SelectLanguageItemByLanId(cbxSourceLan, SourceLan);
			SelectLanguageItemByLanId(cbxTargetLan, TargetLan);
			AddDomainsToCombox(doms, cbxDomain, true);
		}

		
		#region 导入完成处理
		/// <summary>
		/// 导入完成的处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoImportFinished(object sender, EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		/// <summary>
		/// 导入过程中出错的处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoImportErrorHandle(object sender, EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		/// <summary>
		/// 用户取消导入后的处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoImportCanceled(object sender, EventArgs e)
		{
			DoImportFinishedHandle();
		}

		/// <summary>
		/// 导入完毕后的处理
		/// </summary>
		private void DoImportFinishedHandle()
		{
			// Raised only if the caller subscribed; the same event is used for success, error and
			// cancellation.
			if (ImportFinished != null)
			{
				ImportFinished(this, EventArgs.Empty);
			}
		}
		#endregion

		/// <summary>
		/// 文件是否存在
		/// </summary>
		/// <param name="fileName">文件名</param>
		/// <returns></returns>
		public bool IsFileExists(string fileName)
		{
			bool result = false;
			// Null, empty and paths that throw during the check all yield false.
			if (fileName == null) return false;
			if (fileName.Length < 1) return false;
			try 
			{
				result = IO.File.Exists(fileName);
			}
			catch
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// 设置文件可写
		/// </summary>
		/// <param name="fileName">文件名</param>
		public void SetFileCanWrite(string fileName)
		{
			if (!IsFileExists(fileName)) return;
			try 
			{
				IO.FileInfo info = new IO.FileInfo(fileName);
				IO.FileAttributes attrib = info.Attributes;
				// Only the ReadOnly bit is cleared; e.g. ReadOnly|Archive becomes Archive. Any
				// failure is swallowed and the file is left as it was.
				if ((attrib & IO.FileAttributes.ReadOnly) == IO.FileAttributes.ReadOnly)
				{
					attrib = attrib & ~IO.FileAttributes.ReadOnly;
					IO.File.SetAttributes(fileName, attrib);
				}
			}
			catch
			{
				//捕获所有错误
			}
		}
		/// <summary>
		/// 判断文件的大小
		/// </summary>
		/// <param name="fileName">文件名</param>
		/// <returns>文件大小(字节)</returns>
		public long GetFileSize(string fileName)
		{
			// Zero is returned for a null, empty, missing or unreadable path, so it cannot be told
			// apart from a genuinely empty file.
			long result = 0;
			if (fileName == null) return 0;
			if (fileName.Length < 1) return 0;
			try 
			{
				IO.FileInfo info = new IO.FileInfo(fileName);
				if (!info.Exists) return 0;
				result = info.Length;
			}
			catch
			{
				result = 0;
			}
			return result;
		}
		/// <summary>
		/// 对str进行截取,取前部字符串
		/// </summary>
		/// <param name="value">要截取的字符串</param>
		/// <param name="split">分隔符</param>
		/// <returns>截取的结果,如果分割失败,返回空字符串</returns>
		public string Get1String(string value, char split)
		{
			string result=value;
			if (value == null) return ""; 
			if (value.Length < 1) return "";
			// Splits at the first separator: "abc=def" with '=' gives "abc"; with no separator the
			// result is "" rather than the whole string.
			int topos = value.IndexOf(split);
			if (topos < 0) return "";
			result = value.Substring(0, topos);
			return result;
		}
		/// <summary>
		/// 对str进行截取，取后部字符串
		/// </summary>
		/// <param name="value">要截取的字符串</param>
		/// <param name="split">分隔符</param>
		/// <returns>截取的结果，如果分割失败，返回空字符串</returns>
		public string Get2String(string value, char split)
		{
			string result=value;
			if (value == null) return ""; 
			if (value.Length < 1) return "";
			// Takes everything after the first separator: "abc=def=g" with '=' gives "def=g", and
			// "abc=" gives "".
			int topos = value.IndexOf(split);
			if (topos < 0) return "";
			result = value.Substring(topos+1);
			return result;
		}
		/// <summary>
		/// 解析专业数组到指定的组合框
		/// </summary>
		/// <param name="domians">专业数组</param>
		/// <param name="cbx">组合框</param>
		/// <param name="bClear">插入之前提示用户是否需要清除原有内容</param>
		public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx, bool bClear)
		{
			if ((domians == null)|| (cbx == null)) return;
			// An empty array returns early without clearing, even when bClear is true.
			if (domians.Length < 1) return;
			// Items display through their "name" member.
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);
		}
		/// <summary>
		/// 根据指定的专业ID选中组合框的相应项
		/// </summary>
		/// <param name="cbx">组合框</param>
		/// <param name="id">专业ID</param>
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if (cbx.Items.Count > 0)
			{
				model.Domain domtemp = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try 
					{
						// A failed cast is swallowed and keeps the previous item's value; a null
						// item ends the scan without changing the selection.
						domtemp = (model.Domain) cbx.Items[i];
					}
					catch
					{
					}
					if (domtemp == null) return;
					// The first matching id wins; if none matches, the current selection is kept.
					if (domtemp.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
		/// <summary>
		/// 获取选中的专业编号
		/// </summary>
		/// <param name="cbx"></param>
		/// <returns></returns>
		public int GetSelectDomainId(ComboBox cbx)
		{
			// Returns -1 when the box is empty, nothing is selected, or the selected item is not a
			// Domain.
			int result = -1;
			if (cbx.Items.Count > 0)
			{
				model.Domain val=null;
				try 
				{
					val =  (model.Domain)cbx.SelectedItem;
				}
				catch
				{
				}
				if (val != null)
				{
					result = val.id;
				}
			}
			return result;
		}
		/// <summary>
		/// 将语言数组解析到组合框
		/// </summary>
		/// <param name="lans">语言数组</param>
		/// <param name="cbx">组合框</param>
		/// <param name="bClear">插入之前，提示用户是否需要清除原有内容</param>
		public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx, bool bClear)
		{
			if ((lans == null) || (cbx == null)) return;
			if (lans.Length < 1) return;
			// Items display through their "name" member, so they must expose that member.
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);
		}
		/// <summary>
		/// 将语言单项解析到组合框
		/// </summary>
		/// <param name="lan">语言</param>
		/// <param name="cbx">组合框</param>
		/// <param name="bClear">插入之前，提示用户是否需要清除原有内容</param>
		public void AddLanguageToComboBox(model.Language lan, ComboBox cbx, bool bClear)
		{
			if ((lan == null) || (cbx == null)) return;
			cbx.DisplayMember = "name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			// Used when the database fixes a language, making it the only choice offered.
			cbx.Items.Add(lan);
		}
		/// <summary>
		/// 根据指定的语言ID选中组合框的相应项
		/// </summary>
		/// <param name="cbx">组合框</param>
		/// <param name="lanId">语言ID</param>
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if (cbx.Items.Count > 0)
			{
				model.Language lantemp = null;
				for (int i = 0; i < cbx.Items.Count; i++)
				{
					try 
					{
						lantemp = (model.Language) cbx.Items[i];
					}
					catch
					{
					}
					// As in SelectDomainItemById, a null item stops the search and the first id
					// match wins.
					if (lantemp == null) return;
					if (lantemp.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}
		/// <summary>
		/// 获取选中的语言编号
		/// </summary>
		/// <param name="cbx"></param>
		/// <returns></returns>
		public int GetSelectLanId(ComboBox cbx)
		{
			// -1 signals no valid selection; btnOk_Click rejects it through its less-than-1 check.
			int result = -1;
			if (cbx.Items.Count > 0)
			{
				model.Language val=null;
				try 
				{
					val =  (model.Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if (val != null)
				{
					result = val.id;
				}
			}
			return result;
		}
		/// <summary>
		/// 取消按钮的事件过程
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// 预览按钮的事件处理过程
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try 
			{
				// Reads FileName and the current file-side language choices, which also rewrites
				// SourceEngineSourceLan/SourceEngineTargetLan and SourceCondition.
				this.Words = GetWordsFromDictFile(this.FileName, -1, false);
				// Repaints before filling the list, so the dialog is redrawn after the query.
				this.Refresh();
				AddWordsToListView(this.Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// Counts all loaded words, though the list shows at most 100.
			SetRecordLabel(this.Words.Length);
			this.Refresh();
		}
		/// <summary>
		/// 确定按钮的事件过程
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Checks run in order: some data loaded, both database languages chosen, then the
			// database pair must equal the file pair from the last preview.
			if (this.Words.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			//检查语言方向
            this.SourceLan = GetSelectLanId(cbxSourceLan);
            this.TargetLan = GetSelectLanId(cbxTargetLan);
			if ((this.SourceLan < 1) || (this.TargetLan < 1)) 
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// E.g. a file read as 1→2 cannot be imported into a 2→1 direction; the user must
			// change one side and preview again.
			if ((SourceEngineSourceLan != SourceLan) || (SourceEngineTargetLan != TargetLan))
			{
				MessageBox.Show("语言方向不匹配！请检查。", "提示信息", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// A domain id above 0 asks for confirmation, and declining returns without importing;
			// -1 (nothing chosen) goes straight on.
			this.Domain = GetSelectDomainId(this.cbxDomain);
			if (this.Domain > 0)
			{
				string tempStr = "所有词条的专业都将被设置成指定专业！继续吗？";
				if (MessageBox.Show(tempStr, "提示信息", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			}
            // Re-queries the engine with the condition saved by the last preview rather than
            // reading the list rows.
            model.Word[] wordTemp = this.SourceEngine.GetWordsByCondition(SourceCondition);
            ImportWordsToDB(wordTemp, this.DB, this.Domain);
		}

		/// <summary>
		/// Load时执行的处理过程
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmBatchImportWordForDict_Load(object sender, System.EventArgs e)
		{
			// The combo boxes must be filled and selected before the query below, because
			// GetWordsFromDictFile reads the file-side selections.
			this.edtFileName.Text = this.FileName;
			//初始化语言列表和专业
			InitLanguageAndDomain();
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.Refresh();
				this.Words = GetWordsFromDictFile(this.FileName, -1, false);
				this.Refresh();
				AddWordsToListView(this.Words, lvWords, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			SetRecordLabel(this.Words.Length);
		}

		#region 预览数据菜单相关代码

		/// <summary>
		/// 预览数据菜单添加数据入口
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 快捷菜单的弹出事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// The clear item is available only while the list has rows.
			pmiClearPreviewData.Enabled = (this.lvWords.Items.Count > 0);
		}
		/// <summary>
		/// 清空预览数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Only the visible rows are removed; Words keeps its contents.
			this.lvWords.Items.Clear();
		}


		#endregion

        private void btnBrowser_Click(object sender, EventArgs e)
        {
        }
	}
}
