/*
 * A modal dialog reads sentence pairs from a library file through CyrarenMemHelper and lets the
 * user pick the language direction, domain and an optional subdomain for them. The caller fills
 * the public fields (above all DB and FileName) before showing it, because Load previews up to 100
 * pairs in the list and then fills the combo boxes from DB and Global. On OK the whole file is
 * read again and validated, and the pairs go to a frmBatchImportProgress dialog that does the
 * import. That dialog's finished, canceled and error callbacks all raise this form's
 * ImportFinished event.
 */
using System;
using System.Windows.Forms;
using model;

namespace WelraNor.MemManager
{
	/// <summary>
	/// 从Yaxin库批量导入
	/// </summary>
	public class frmBatchImportForCyraren : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel		;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvSents;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDomain;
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
		private System.Windows.Forms.Button btnPreView;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmiClearPreviewData;
		private System.Windows.Forms.Label lblDoWithRecord;
		private System.Windows.Forms.GroupBox gbxFile;
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.TextBox edtFileName;
		private System.Windows.Forms.Button btnBrowser;
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.Label lblSubDomain;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Last pairs read from the file; preview and OK both replace it, and the OK path passes it
		/// to the progress dialog.
		/// </summary>
		public model.Sent[] Sents = new model.Sent[0];
		/// <summary>
		/// Must be set before the form loads, since InitLanguageAndDomain reads its SourceLanguage
		/// and TargetLanguage.
		/// </summary>
		public model.Database DB = null;
		/// <summary>
		/// Language ids: on input they pick which single language is offered when DB fixes one; OK
		/// overwrites them with the combo selections.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// Domain id, -1 until OK stores the selected one.
		/// </summary>
		public int Domain = -1;
		/// <summary>
		/// Kept equal to edtFileName's text by its TextChanged handler.
		/// </summary>
		public string FileName = "";


		public frmBatchImportForCyraren()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblDoWithRecord = new System.Windows.Forms.Label();
			this.gbxExportAs = new System.Windows.Forms.GroupBox();
			this.edtSubDomain = new System.Windows.Forms.TextBox();
			this.lblSubDomain = new System.Windows.Forms.Label();
			this.lblNote = new System.Windows.Forms.Label();
			this.cbxTargetLan = new System.Windows.Forms.ComboBox();
			this.lblTargetLan = new System.Windows.Forms.Label();
			this.cbxSourceLan = new System.Windows.Forms.ComboBox();
			this.lblSourceLan = new System.Windows.Forms.Label();
			this.cbxDomain = new System.Windows.Forms.ComboBox();
			this.lblDomain = new System.Windows.Forms.Label();
			this.btnPreView = new System.Windows.Forms.Button();
			this.lblRecord = new System.Windows.Forms.Label();
			this.gbxDataView = new System.Windows.Forms.GroupBox();
			this.lvSents = new System.Windows.Forms.ListView();
			this.colIndex = new System.Windows.Forms.ColumnHeader();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colMeaning = new System.Windows.Forms.ColumnHeader();
			this.colDomain = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new ContextMenu();
			this.pmiClearPreviewData = new System.Windows.Forms.MenuItem();
			this.gbxFile = new System.Windows.Forms.GroupBox();
			this.btnBrowser = new System.Windows.Forms.Button();
			this.edtFileName = new System.Windows.Forms.TextBox();
			this.lblFileName = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlMain.SuspendLayout();
			this.gbxExportAs.SuspendLayout();
			this.gbxDataView.SuspendLayout();
			this.gbxFile.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblDoWithRecord);
			this.pnlMain.Controls.Add(this.gbxExportAs);
			this.pnlMain.Controls.Add(this.btnPreView);
			this.pnlMain.Controls.Add(this.lblRecord);
			this.pnlMain.Controls.Add(this.gbxDataView);
			this.pnlMain.Controls.Add(this.gbxFile);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(538, 463);
			this.pnlMain.TabIndex = 4;
			// 
			// lblDoWithRecord
			// 
			this.lblDoWithRecord.AutoSize = true;
			this.lblDoWithRecord.Location = new System.Drawing.Point(142, 307);
			this.lblDoWithRecord.Name = "lblDoWithRecord";
			this.lblDoWithRecord.Size = new System.Drawing.Size(35, 17);
			this.lblDoWithRecord.TabIndex = 27;
			this.lblDoWithRecord.Text = "第0条";
			this.lblDoWithRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblDoWithRecord.Visible = false;
			// 
			// gbxExportAs
			// 
			this.gbxExportAs.Controls.Add(this.edtSubDomain);
			this.gbxExportAs.Controls.Add(this.lblSubDomain);
			this.gbxExportAs.Controls.Add(this.lblNote);
			this.gbxExportAs.Controls.Add(this.cbxTargetLan);
			this.gbxExportAs.Controls.Add(this.lblTargetLan);
			this.gbxExportAs.Controls.Add(this.cbxSourceLan);
			this.gbxExportAs.Controls.Add(this.lblSourceLan);
			this.gbxExportAs.Controls.Add(this.cbxDomain);
			this.gbxExportAs.Controls.Add(this.lblDomain);
			this.gbxExportAs.Location = new System.Drawing.Point(23, 333);
			this.gbxExportAs.Name = "gbxExportAs";
			this.gbxExportAs.Size = new System.Drawing.Size(493, 115);
			this.gbxExportAs.TabIndex = 25;
			this.gbxExportAs.TabStop = false;
			this.gbxExportAs.Text = "导成为";
			// 
			// edtSubDomain
			// 
			this.edtSubDomain.Location = new System.Drawing.Point(71, 85);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(152, 21);
			this.edtSubDomain.TabIndex = 26;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(26, 87);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 25;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(249, 59);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(234, 46);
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
			this.lblTargetLan.Location = new System.Drawing.Point(250, 27);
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
			this.lblSourceLan.Location = new System.Drawing.Point(27, 27);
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
			this.cbxDomain.Location = new System.Drawing.Point(72, 55);
			this.cbxDomain.Name = "cbxDomain";
			this.cbxDomain.Size = new System.Drawing.Size(152, 20);
			this.cbxDomain.TabIndex = 4;
			// 
			// lblDomain
			// 
			this.lblDomain.AutoSize = true;
			this.lblDomain.Location = new System.Drawing.Point(40, 57);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(29, 17);
			this.lblDomain.TabIndex = 14;
			this.lblDomain.Text = "专业";
			this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnPreView
			// 
			this.btnPreView.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPreView.Location = new System.Drawing.Point(232, 305);
			this.btnPreView.Name = "btnPreView";
			this.btnPreView.Size = new System.Drawing.Size(74, 23);
			this.btnPreView.TabIndex = 24;
			this.btnPreView.Text = "预览";
			this.btnPreView.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// lblRecord
			// 
			this.lblRecord.AutoSize = true;
			this.lblRecord.Location = new System.Drawing.Point(27, 307);
			this.lblRecord.Name = "lblRecord";
			this.lblRecord.Size = new System.Drawing.Size(72, 17);
			this.lblRecord.TabIndex = 23;
			this.lblRecord.Text = "共有0条记录";
			this.lblRecord.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbxDataView
			// 
			this.gbxDataView.Controls.Add(this.lvSents);
			this.gbxDataView.Location = new System.Drawing.Point(20, 93);
			this.gbxDataView.Name = "gbxDataView";
			this.gbxDataView.Size = new System.Drawing.Size(497, 198);
			this.gbxDataView.TabIndex = 13;
			this.gbxDataView.TabStop = false;
			this.gbxDataView.Text = "数据预览(部分)";
			// 
			// lvSents
			// 
			this.lvSents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.colIndex,
																					   this.colName,
																					   this.colMeaning,
																					   this.colDomain});
			this.lvSents.ContextMenu = this.contextMenu1;
			this.lvSents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvSents.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lvSents.FullRowSelect = true;
			this.lvSents.GridLines = true;
			this.lvSents.Location = new System.Drawing.Point(3, 17);
			this.lvSents.Name = "lvSents";
			this.lvSents.Size = new System.Drawing.Size(491, 178);
			this.lvSents.TabIndex = 5;
			this.lvSents.View = System.Windows.Forms.View.Details;
			// 
			// colIndex
			// 
			this.colIndex.Text = "序号";
			this.colIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colIndex.Width = 40;
			// 
			// colName
			// 
			this.colName.Text = "源文";
			this.colName.Width = 180;
			// 
			// colMeaning
			// 
			this.colMeaning.Text = "译文";
			this.colMeaning.Width = 170;
			// 
			// colDomain
			// 
			this.colDomain.Text = "";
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
			// gbxFile
			// 
			this.gbxFile.Controls.Add(this.btnBrowser);
			this.gbxFile.Controls.Add(this.edtFileName);
			this.gbxFile.Controls.Add(this.lblFileName);
			this.gbxFile.Location = new System.Drawing.Point(19, 11);
			this.gbxFile.Name = "gbxFile";
			this.gbxFile.Size = new System.Drawing.Size(497, 71);
			this.gbxFile.TabIndex = 0;
			this.gbxFile.TabStop = false;
			this.gbxFile.Text = "文件";
			this.gbxFile.Enter += new System.EventHandler(this.gbxFileOptions_Enter);
			// 
			// btnBrowser
			// 
			this.btnBrowser.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnBrowser.Location = new System.Drawing.Point(428, 26);
			this.btnBrowser.Name = "btnBrowser";
			this.btnBrowser.Size = new System.Drawing.Size(48, 23);
			this.btnBrowser.TabIndex = 56;
			this.btnBrowser.Text = "浏览";
			this.btnBrowser.Click += new System.EventHandler(this.btnBrowser_Click);
			// 
			// edtFileName
			// 
			this.edtFileName.Location = new System.Drawing.Point(72, 27);
			this.edtFileName.Name = "edtFileName";
			this.edtFileName.Size = new System.Drawing.Size(344, 21);
			this.edtFileName.TabIndex = 55;
			this.edtFileName.Text = "";
			this.edtFileName.TextChanged += new System.EventHandler(this.edtFileName_TextChanged);
			// 
			// lblFileName
			// 
			this.lblFileName.AutoSize = true;
			this.lblFileName.Location = new System.Drawing.Point(27, 31);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(42, 17);
			this.lblFileName.TabIndex = 22;
			this.lblFileName.Text = "库文件";
			this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(438, 305);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(334, 305);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(74, 23);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "开始";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// frmBatchImportForCyraren
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(538, 463);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportForCyraren";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "从Yaxin库文件导入";
			this.Load += new System.EventHandler(this.frmBatchImportSentForCyraren_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxExportAs.ResumeLayout(false);
			this.gbxDataView.ResumeLayout(false);
			this.gbxFile.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//-------------------------------------------------------------------------------------------------//
		//私有方法
		
		//得到从文件导入的代码格式索引
		private int GetFileDefCodeIndex()
		{
			// Returns 0 only when both ids are at most 2, e.g. SourceLan 1 and TargetLan 2 give 0,
			// while TargetLan 3 gives 1.
			if ((SourceLan <= 2) && (TargetLan <= 2))
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

		//从Yaxin库文件读取记录
		private Sent[] GetSentsFromCyrarenBaseFile(string fileName, int top)
		{
			if (!IsFileExists(fileName))
				return new Sent[0];

			// The total count in the file is read first; a missing file or a count below 1 yields
			// an empty array without building a data set.
			int iAll = CyrarenMemHelper.ReadRecordCount(fileName);
			if (iAll < 1)
				return new Sent[0];

			// top is 100 for the preview and -1 for the full import.
			System.Data.DataSet ds = CyrarenMemHelper.ReadToDataSet(fileName, top);
			if (ds == null)
				return new Sent[0];

			System.Collections.ArrayList list = new System.Collections.ArrayList();
			model.Sent sent = null;
			string source;
			string target;
			// The bound comes from the file's total count, while the data set may hold only top
			// rows. Absent rows throw in the indexer and the catches turn them into empty strings,
			// so those rows are skipped like any pair with an empty side.
			for (int i= 0; i <= iAll; i++)
			{
				try 
				{
					source = ds.Tables[0].Rows[i]["source"].ToString();
				} 
				catch 
				{
					source = "";
				}
				try 
				{
					target = ds.Tables[0].Rows[i]["target"].ToString();
				} 
				catch 
				{
					target = "";
				}
				if ((source.Length < 1)||(target.Length < 1))
					continue;

				sent = new Sent();
				sent.Source = source;
				sent.Meaning = target;

				list.Add(sent);
			}

			//复制到数组
			model.Sent[] sents = new Sent[list.Count];
			// Copies the untyped ArrayList into a typed Sent array for the callers.
			for (int i=0; i<list.Count; i++)
			{
				sents[i] = (Sent)list[i];
			}

			return sents;
		}

		//将数组加入到ListView
		public void AddSentsToListView(model.Sent[] sents, ListView lv, int top)
		{
			lv.Items.Clear();
			if ((sents == null)||(lv == null))
				return;

			model.Sent sent = null;
			ListViewItem lvi = null;
			// Rows are numbered from 1 and each item's Tag holds its Sent. The break after index
			// top-1 caps the list at top rows, so 100 gives rows 1 to 100, and a top of 0 or less
			// still shows one row.
			for(int i=0; i<sents.Length; i++)
			{
				sent = sents[i];
				lvi = lv.Items.Add((i + 1).ToString());
				lvi.Tag = sent;
				//源文
				lvi.SubItems.Add(sent.Source);
				//译文
				lvi.SubItems.Add(sent.Meaning);
				//专业
				lvi.SubItems.Add("");

				if (i >= (top - 1))
					break;
			}
		}

		//设置记录数提示
		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// A count of 0 hides the label.
			lblRecord.Visible = (count > 0);
		}

		//导入数据到DB
		private void ImportSentsToDB(model.Sent[] sents, model.Database db, int domain)
		{
			frmBatchImportProgress frm = new frmBatchImportProgress();
			// The progress dialog gets the form's fields Sents, DB, SourceLan, TargetLan and
			// Domain. btnOk_Click has just set them.
			frm.SetSents(Sents);
			frm.SetDB(DB);
			frm.SourceLan = SourceLan;
			frm.TargetLan = TargetLan;
			frm.Domain = Domain;
			frm.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			// ShowDialog blocks until the progress dialog closes, and the three handlers above
			// fire from it during that time.
			frm.ShowDialog();
		}

		//初始化专业数据
		private void InitLanguageAndDomain()
		{
			model.Language[] lans = Global.Languages;
			model.Domain[] doms = Global.Domains;
			// Looked up from the fields, not from DB, so SourceLan and TargetLan must hold the
			// DB's ids when DB fixes the languages.
			model.Language sLan = Global.GetLanguageById(SourceLan);
			model.Language tLan = Global.GetLanguageById(TargetLan);
			model.Domain dom = Global.GetDomainById(Domain);

			//源语言
			if (DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox(lans, cbxSourceLan, true);
			}
			else
			{
				AddLanguageToComboBox(sLan, cbxSourceLan, true);
			}
			//target
			if (DB.TargetLanguage < 1)
			{
				AddLanguagesToComboBox(lans, cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox(tLan, cbxTargetLan, true);
			}
			AddDomainsToCombox(doms, cbxDomain, true);
		}
		#region 
		//------------------------------------------------------------------//
		//事件处理
		private void DoImportFinished(Object sender, System.EventArgs e)
		{
			// Finished and error both forward to ImportFinished and then show a message; cancel
			// only forwards.
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void DoImportErrorHandle(Object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void DoImportCanceled(Object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
		}

		private void DoImportFinishedHandle()
		{
			// Raises ImportFinished only when a subscriber is attached.
			if (ImportFinishedHandle != null)
				ImportFinishedHandle(this, System.EventArgs.Empty);
		}
		#endregion
		//------------------------------------------------------------------//
		//通用函数部分

		#region
		//------------------------------------------------//
		//文件类函数部分

		//检查是否存在
		public bool IsFileExists(string fileName)
		{
			// Null, empty or unreadable paths all count as not existing, so callers get false
			// rather than an exception.
			bool r = false;
			if (fileName == null)
				return false;
			if (fileName.Length < 1)
				return false;
			try
			{
				r = System.IO.File.Exists(fileName);
			}
			catch
			{
				r = false;
			}
			return r;
		}

		//设为可写
		public void SetFileCanWrite(string fileName)
		{
			if(!this.IsFileExists(fileName))
				return;
			//设为可写
			try 
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
				System.IO.FileAttributes fa = fi.Attributes;
				// Clears only the ReadOnly bit and keeps the rest, e.g. ReadOnly|Archive becomes
				// Archive. Failures are ignored.
				if ((fa & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
				{
					fa = fa & ~System.IO.FileAttributes.ReadOnly;
					System.IO.File.SetAttributes(fileName, fa);
				}
			}
			catch
			{
			}
		}

		//得到文件大小
		public long GetFileSize(string fileName)
		{
			// Returns 0 for null, empty, missing or unreadable paths, so an empty file and a
			// failure look the same.
			long size = 0;
			if (fileName == null)
				return 0;
			if (fileName.Length < 1)
				return 0;
			try 
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
				if (!fi.Exists)
					return 0;
				size = fi.Length;
			}
			catch
			{
				size = 0;
			}
			return size;
		}
		#endregion

		#region
		//----------------------------------------------//
		//string相关函数
		
		//得到以d为分割的第一个string
		public string Get1String(string value, char split)
		{
			string ss = value;
			if (value == null)
				return "";
			if (value.Length < 1)
				return "";
			// Splits at the first separator only: "a=b=c" with '=' gives "a". Without a separator
			// the result is "", not the whole value.
			int p = value.IndexOf(split);
			if (p < 0)
				return "";

			ss = value.Substring(0, p);
			return ss;
		}

		//得到以d为分割的第二个string
		public string Get2String(string value, char split)
		{
			string ss = value;
			if (value == null)
				return "";
			if (value.Length < 1)
				return "";
			
			int p = value.IndexOf(split);
			if (p < 0)
				return "";

			// Everything after the first separator: "a=b=c" with '=' gives "b=c".
			ss = value.Substring(p+1);
			return ss;
		}
		#endregion

		#region
		//domain, cbx					
		public void AddDomainsToCombox(model.Domain[] domians, System.Windows.Forms.ComboBox cbx, bool bClear)											
		{
			if ((domians == null)||(cbx == null))
				return;
			// An empty array returns before clearing, so old items stay even when bClear is true.
			if (domians.Length < 1)
				return;

			// The domain objects themselves are stored as items, and their name member is what the
			// list shows.
			cbx.DisplayMember = "name";
			if (bClear)
				cbx.Items.Clear();

			cbx.Items.AddRange(domians);
		}

		public void SelectDomainItemById(System.Windows.Forms.ComboBox cbx, int id)
		{
			if(cbx.Items.Count > 0)
			{
				model.Domain dom = null;
				for(int r = 0; r < cbx.Items.Count; r++)
				{
					try
					{
						// A failed cast leaves dom holding the previous item, and if the first
						// item is not a Domain the search stops. With no match, the selection is
						// unchanged.
						dom = (model.Domain)cbx.Items[r];
					}
					catch
					{
					}
					if (dom == null)
						return;
					if (dom.id == id)
					{
						cbx.SelectedIndex = r;
						break;
					}
					
				}
			}
		}

		public int GetSelectDomainId(System.Windows.Forms.ComboBox cbx)
		{
			int id = -1;
			
			if (cbx.Items.Count > 0)
			{
				model.Domain dom = null;
				try
				{ 
					// A null SelectedItem casts to null and a non-Domain item throws and is
					// caught. Both cases, like an empty list, return -1.
					dom = (model.Domain)cbx.SelectedItem;
				}
				catch
				{
				}
				if (dom != null)
				{
					id = dom.id;
				}
			}
			return id;
		}

		//language, cbx
		public void AddLanguagesToComboBox(model.Language[] lans, System.Windows.Forms.ComboBox cbx, bool bClear)
		{
			if ((lans == null)||(cbx == null))
				return;
			if (lans.Length < 1)
				return;

			cbx.DisplayMember = "name";
			if (bClear)
				cbx.Items.Clear();
		
			cbx.Items.AddRange(lans);
		}
		
		/// <summary>
		/// Adds one language, clearing first when bClear is set. A null language leaves the box as
		/// it was.
		/// </summary>
		public void AddLanguageToComboBox(model.Language lan, System.Windows.Forms.ComboBox cbx, bool bClear)
		{
			if ((lan == null)||(cbx == null))
				return;
			cbx.DisplayMember = "name";
			if (bClear)
				cbx.Items.Clear();
			
			cbx.Items.Add(lan);
		}

		public void SelectLanguageItemByLanId(System.Windows.Forms.ComboBox cbx, int lanId)
		{
			if(cbx.Items.Count > 0)
			{
				model.Language lan = null;
				for(int r = 0; r < cbx.Items.Count; r++)
				{
					try
					{
						// The search works like SelectDomainItemById: a non-Language first item
						// ends it, and with no match the selection stays.
						lan = (model.Language)cbx.Items[r];
					}
					catch
					{
					}
					if (lan == null)
						return;
					if (lan.id == lanId)
					{
						cbx.SelectedIndex = r;
						break;
					}
					
				}
			}
		}

		/// <summary>
		/// Returns -1 for an empty list, no selection or a non-Language item, which btnOk_Click
		/// rejects as below 1.
		/// </summary>
		public int GetSelectLanId(System.Windows.Forms.ComboBox cbx)
		{
			int id = -1;
			
			if (cbx.Items.Count > 0)
			{
				model.Language lan = null;
				try
				{ 
					lan = (model.Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if (lan != null)
				{
					id = lan.id;
				}
			}
			return id;
		}

		#endregion

		//------------------------------------------------------------------//
		//
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		//预览
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The wait cursor is restored in finally even if the read throws. The label then
				// shows the file's full count, which can exceed the 100 rows listed.
				Sents = GetSentsFromCyrarenBaseFile(FileName, 100);
				this.Refresh();
				AddSentsToListView(Sents, lvSents, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			int iCount = CyrarenMemHelper.ReadRecordCount(FileName);
			SetRecordLabel(iCount);
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The full file is read again here, so clearing the preview list has no effect on what
			// is imported.
			Sents = GetSentsFromCyrarenBaseFile(FileName, -1);
			if (Sents.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			SourceLan = GetSelectLanId(cbxSourceLan);
			TargetLan = GetSelectLanId(cbxTargetLan);
			// Ids below 1, including -1 for no selection, stop the import with a message.
			if ((SourceLan < 1)||(TargetLan < 1))
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			Domain = GetSelectDomainId(cbxDomain);
			if (Domain < 1)
			{
				MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			//子专业
			string subdomain = edtSubDomain.Text.Trim();
			if (subdomain.Length > 0)
			{
				// When the text is non-empty and Share.CheckSubDomain returns false, OK stops.
				// Otherwise the subdomain is stamped on every pair before import.
				if (!Share.CheckSubDomain(subdomain, true))
					return;
				Share.SetSentsSubDomain(Sents, subdomain);
			}
		
			//开始导入
			ImportSentsToDB(Sents, DB, Domain);
		}

		private void frmBatchImportSentForCyraren_Load(object sender, System.EventArgs e)
		{
			// Setting the text fires TextChanged, which writes the same value back to FileName.
			edtFileName.Text = FileName;
			this.Refresh();
			//预览
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.Refresh();
				Sents = GetSentsFromCyrarenBaseFile(FileName, 100);
				this.Refresh();
				AddSentsToListView(Sents, lvSents, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			this.Refresh();
			int iCount = CyrarenMemHelper.ReadRecordCount(FileName);
			SetRecordLabel(iCount);
			
			//初始化语言专业
			InitLanguageAndDomain();
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Clear is offered only when the list has rows; it empties the list but leaves Sents
			// alone.
			pmiClearPreviewData.Enabled = (lvSents.Items.Count > 0);
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			lvSents.Items.Clear();
		}

		/// <summary>
		/// Same signature as EventHandler, and frmBatchImportProgress uses an ImportHandle delegate
		/// of the same shape. The custom accessors below store subscribers in ImportFinishedHandle.
		/// </summary>
		public delegate void ImportHandle(Object sender, System.EventArgs e);

		private ImportHandle ImportFinishedHandle = null;
		public event ImportHandle ImportFinished
		{
			add
			{
				ImportFinishedHandle += value;
			}
			remove
			{
				ImportFinishedHandle -= value;
			}
		}

		private void btnBrowser_Click(object sender, System.EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				// Picking a file only changes the text box, and through TextChanged FileName; the
				// preview updates when Preview is clicked.
				if (dlg.ShowDialog(this) == DialogResult.OK)
					edtFileName.Text = dlg.FileName;
			}
		}

		private void edtFileName_TextChanged(object sender, System.EventArgs e)
		{
			FileName = edtFileName.Text;
		}

		private void gbxFileOptions_Enter(object sender, System.EventArgs e)
		{
		
		}
	}
}
