/*
 * Reads a two-column delimited text file into Sent objects, previews them in a list view, and then
 * hands them to a modal progress form that imports them into a database. The caller must set
 * FileName and DB before the form loads. The Load handler reads the file right away, and
 * InitLanguageAndDomain reads DB. The Sents field is shared by Load, the preview button and the
 * start button, and each reload replaces it. When the progress form reports that the import
 * finished, failed or was canceled, this form raises its own ImportFinished event to its
 * subscribers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using model;

namespace WelraNor.MemManager
{
	/// <summary>
	/// frmBatchImportForText 的摘要说明。
	/// </summary>
	public class frmBatchImportForText : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvSents;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDomain;
		private System.Windows.Forms.GroupBox gbxFileOptions;
		private System.Windows.Forms.ComboBox cbxFileCode;
		private System.Windows.Forms.Label lblFileCode;
		private System.Windows.Forms.RadioButton rbtnTab;
		private System.Windows.Forms.TextBox edtSplitChar;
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
		private System.Windows.Forms.Label lblSplitChar;
		private System.Windows.Forms.Button btnPreView;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmiClearPreviewData;
		private System.Windows.Forms.Label lblDoWithRecord;
	    private System.Windows.Forms.RadioButton rbtnOther;
        private System.Windows.Forms.TextBox edtSubDomain;
	    private System.Windows.Forms.Label lblSubDomain;

	    /// <summary>
	    /// Subscriptions are stored in bf. DoImportFinishedHandle raises them after a finished,
	    /// failed or canceled import alike.
	    /// </summary>
	    public event ImportHandle ImportFinished
	    {
	        add
	        {
	            bf += value;
	        }
	        remove
	        {
	            bf -= value;
	        }
	    }

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts as an empty array, so the Sents.Length checks in btnOk_Click and SetRecordLabel
		/// work even before any file is read.
		/// </summary>
		public Sent[] Sents = new Sent[]{};

		/// <summary>
		/// Must be set before the form is shown: InitLanguageAndDomain reads its language settings,
		/// and ImportSentsToDB passes it on.
		/// </summary>
		public Database DB = null;
		/// <summary>
		/// Set by the caller and looked up when DB has a fixed language. btnOk_Click then
		/// overwrites SourceLan, TargetLan and Domain with the combo box selections.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		public int Domain = -1;
		/// <summary>
		/// Read on Load and on every preview. A null, empty or missing path gives an empty Sents
		/// instead of an error.
		/// </summary>
		public string FileName = "";

		private ImportHandle bf = null;


		public frmBatchImportForText()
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
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.pmiClearPreviewData = new System.Windows.Forms.MenuItem();
            this.gbxFileOptions = new System.Windows.Forms.GroupBox();
            this.edtSplitChar = new System.Windows.Forms.TextBox();
            this.rbtnOther = new System.Windows.Forms.RadioButton();
            this.rbtnTab = new System.Windows.Forms.RadioButton();
            this.lblSplitChar = new System.Windows.Forms.Label();
            this.cbxFileCode = new System.Windows.Forms.ComboBox();
            this.lblFileCode = new System.Windows.Forms.Label();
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
            this.pnlMain.Controls.Add(this.btnPreView);
            this.pnlMain.Controls.Add(this.lblRecord);
            this.pnlMain.Controls.Add(this.gbxDataView);
            this.pnlMain.Controls.Add(this.gbxFileOptions);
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
            this.edtSubDomain.Location = new System.Drawing.Point(72, 85);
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
            this.lblNote.Location = new System.Drawing.Point(248, 59);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(232, 41);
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
            this.lblTargetLan.Location = new System.Drawing.Point(252, 27);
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
            this.lblDomain.Location = new System.Drawing.Point(39, 57);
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
            this.btnPreView.Click += new System.EventHandler(this.button1_Click);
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
            this.gbxDataView.Location = new System.Drawing.Point(20, 98);
            this.gbxDataView.Name = "gbxDataView";
            this.gbxDataView.Size = new System.Drawing.Size(497, 198);
            this.gbxDataView.TabIndex = 13;
            this.gbxDataView.TabStop = false;
            this.gbxDataView.Text = "数据预览(部分,若没有数据或数据不正确请调节文件参数选项再执行预览)";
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
            // gbxFileOptions
            // 
            this.gbxFileOptions.Controls.Add(this.edtSplitChar);
            this.gbxFileOptions.Controls.Add(this.rbtnOther);
            this.gbxFileOptions.Controls.Add(this.rbtnTab);
            this.gbxFileOptions.Controls.Add(this.lblSplitChar);
            this.gbxFileOptions.Controls.Add(this.cbxFileCode);
            this.gbxFileOptions.Controls.Add(this.lblFileCode);
            this.gbxFileOptions.Location = new System.Drawing.Point(19, 9);
            this.gbxFileOptions.Name = "gbxFileOptions";
            this.gbxFileOptions.Size = new System.Drawing.Size(497, 82);
            this.gbxFileOptions.TabIndex = 0;
            this.gbxFileOptions.TabStop = false;
            this.gbxFileOptions.Text = "文件选项";
            // 
            // edtSplitChar
            // 
            this.edtSplitChar.Location = new System.Drawing.Point(230, 50);
            this.edtSplitChar.MaxLength = 1;
            this.edtSplitChar.Name = "edtSplitChar";
            this.edtSplitChar.Size = new System.Drawing.Size(26, 21);
            this.edtSplitChar.TabIndex = 28;
            this.edtSplitChar.Text = "|";
            this.edtSplitChar.TextChanged += new System.EventHandler(this.edtSplitChar_TextChanged);
            // 
            // rbtnOther
            // 
            this.rbtnOther.Checked = true;
            this.rbtnOther.Location = new System.Drawing.Point(160, 50);
            this.rbtnOther.Name = "rbtnOther";
            this.rbtnOther.Size = new System.Drawing.Size(72, 24);
            this.rbtnOther.TabIndex = 27;
            this.rbtnOther.TabStop = true;
            this.rbtnOther.Text = "自定义";
            this.rbtnOther.CheckedChanged += new System.EventHandler(this.rbtnOther_CheckedChanged);
            // 
            // rbtnTab
            // 
            this.rbtnTab.Location = new System.Drawing.Point(87, 51);
            this.rbtnTab.Name = "rbtnTab";
            this.rbtnTab.Size = new System.Drawing.Size(73, 24);
            this.rbtnTab.TabIndex = 24;
            this.rbtnTab.Text = "Tab符";
            // 
            // lblSplitChar
            // 
            this.lblSplitChar.AutoSize = true;
            this.lblSplitChar.Location = new System.Drawing.Point(29, 55);
            this.lblSplitChar.Name = "lblSplitChar";
            this.lblSplitChar.Size = new System.Drawing.Size(54, 17);
            this.lblSplitChar.TabIndex = 23;
            this.lblSplitChar.Text = "分隔符号";
            this.lblSplitChar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxFileCode
            // 
            this.cbxFileCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFileCode.Items.AddRange(new object[] {
                                                             "UTF-8",
                                                             "Unicode",
                                                             "ANSI"});
            this.cbxFileCode.Location = new System.Drawing.Point(87, 23);
            this.cbxFileCode.Name = "cbxFileCode";
            this.cbxFileCode.Size = new System.Drawing.Size(169, 20);
            this.cbxFileCode.TabIndex = 50;
            // 
            // lblFileCode
            // 
            this.lblFileCode.AutoSize = true;
            this.lblFileCode.Location = new System.Drawing.Point(29, 26);
            this.lblFileCode.Name = "lblFileCode";
            this.lblFileCode.Size = new System.Drawing.Size(54, 17);
            this.lblFileCode.TabIndex = 22;
            this.lblFileCode.Text = "文件编码";
            this.lblFileCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // frmBatchImportForText
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(538, 463);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBatchImportForText";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "从文本文件导入";
            this.Load += new System.EventHandler(this.frmBatchImportForText_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxExportAs.ResumeLayout(false);
            this.gbxDataView.ResumeLayout(false);
            this.gbxFileOptions.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		#region 根据文件格式获得对应的编码选项索引
		/// <summary>
		/// Picks a default encoding index: 0 (UTF-8) when both language ids are 2 or less,
		/// otherwise 1 (Unicode). For example, SourceLan 1 with TargetLan 3 gives 1.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if (SourceLan <= 2 && TargetLan <= 2)
			{
				return 0; //源和目标都是二种基本语言
			}
			else
				return 1;

		}
		 #endregion
		#region 获得分隔字符
		/// <summary>
		/// Tab is the fallback. The custom character is used only when the text box holds exactly
		/// one character, so a blank custom box still splits on tab.
		/// </summary>
		private char GetSplitChar()
		{
			char aChar = '\t';
			if (rbtnTab.Checked)
			{
				aChar = '\t';
			}
			else
				if (rbtnOther.Checked) //自定义
			{
				if (edtSplitChar.Text.Length == 1)
				{
					aChar = edtSplitChar.Text[0];
				}
			}
			return aChar;
		}
		 #endregion
        #region 从文本文件中获得句子数组
        //从文本文件中获得句子数组
        //每行两栏，中间以分隔符隔开，第一栏为源文，第二栏为译文
        private Sent[] GetSentsFromTextFile(string fileName, int fileCodeIndex, char splitChar)
        {
            // Returning an empty array instead of throwing lets callers read .Length without
            // checks.
            if (!IsFileExists(fileName)) return new Sent[] { };
            //
            ArrayList list = new ArrayList();
            //
            Sent aSent = null;
            //
			Encoding aEncoding = Encoding.UTF8;
            //
            if (fileCodeIndex == 0)
            {
                // Indexes follow the order of the cbxFileCode items: 0 UTF-8, 1 Unicode (UTF-16),
                // 2 Encoding.Default. Any other index, such as -1 with nothing selected, keeps
                // UTF-8.
                aEncoding = Encoding.UTF8;
            }
            else
            if (fileCodeIndex == 1)
            {
                aEncoding = Encoding.Unicode;
            }
            else
            if (fileCodeIndex == 2)
            {
                aEncoding = Encoding.Default;
            }

            //
            StreamReader sr = new StreamReader(fileName, aEncoding);

            string lineStr, saStr, saResult;
            int lineStrLength;

            // The catch is empty, so a read error ends the loop quietly and keeps the lines parsed
            // so far. The finally always closes the file.
            try
            {
                lineStrLength = 0;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    // Trimming also removes a leading or trailing tab, so with a tab separator a
                    // line such as "\tword" loses its separator and is skipped.
                    lineStr = lineStr.Trim();
                    lineStrLength = lineStr.Length; //当<=0时忽略此记录
                    if (lineStrLength > 0)
                    {
                        // The split happens at the first separator only, and later separators stay
                        // in the meaning. With '|', the line "apple|苹果|fruit" gives Source "apple"
                        // and Meaning "苹果|fruit".
                        saStr =  Get1String(lineStr, splitChar).Trim();
                        saResult = Get2String(lineStr, splitChar).Trim();

                        // Lines with no separator, or with an empty side after trimming, are
                        // dropped.
                        if (saStr.Length > 0 && saResult.Length > 0)
                        {
                            aSent = new Sent();
                            aSent.Source = saStr;
                            aSent.Meaning = saResult;

                            //
                            list.Add(aSent);

                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
            //
            Sent[] aSents = new Sent[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                aSents[i] = (Sent)list[i];
            }

            //
            return aSents;
        }
		 #endregion

		#region 将句子数组提到ListView中
		/// <summary>
		/// Each row shows a 1-based number, then the source, the meaning and an empty fourth
		/// column. The Sent itself goes into Tag. Filling stops after the row numbered top: top =
		/// 100 shows rows 1 to 100, while top &lt;= 1 still adds one row.
		/// </summary>
		public void AddSentsToListView(Sent[] sents, ListView lv, int top)
		{
			lv.Items.Clear();
			if (sents == null) return;
			if (lv == null) return;

			Sent aSent = null;
			ListViewItem item = null;
			//
			for (int m11 = 0; m11 < sents.Length; m11++)
			{
				aSent = sents[m11];
				//
				item = lv.Items.Add((m11 + 1).ToString());
				item.Tag = aSent;
				item.SubItems.Add(aSent.Source);
				item.SubItems.Add(aSent.Meaning);
				item.SubItems.Add("");
				//
				if (m11 >= top-1)
				{
					return;
				}
			}
		}
		 #endregion
		#region 设置当前共有多少记录数
		private void SetRecordLabel(int count)
		{
			// Shows the full count of parsed sentences, which may be more than the up to 100 rows
			// in the preview.
			lblRecord.Text = "共有" + count.ToString() + "条记录";
			// The label is hidden for 0 records and shown from 1 up.
			lblRecord.Visible = (count > 0);

		}
		 #endregion
		#region 批量导入句子到数据库
		/// <summary>
		/// Hands the form's own Sents, DB, SourceLan, TargetLan and Domain fields to the progress
		/// form. ShowDialog blocks until it closes, and the handlers below are called from inside
		/// it; the form is disposed only afterwards.
		/// </summary>
		private void ImportSentsToDB(Sent[] sents, Database db, int domain)
		{
			frmBatchImportProgress frm = new frmBatchImportProgress();
			frm.SetSents(this.Sents);
			frm.SetDB(this.DB);
			frm.SourceLan = this.SourceLan;
			frm.TargetLan = this.TargetLan;
			frm.Domain = this.Domain;

			frm.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);

			frm.ShowDialog();
			frm.Dispose();
		}
		 #endregion
		#region 初始化语言和专业combobox框
		/// <summary>
		/// When DB has no fixed language (id &lt; 1), every language is listed. Otherwise the list
		/// holds only the language with this form's SourceLan or TargetLan id. Nothing is selected,
		/// so the user must choose, and btnOk_Click rejects a missing selection.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			Language[] allLans = Global.Languages;
			Domain[] allDomains = Global.Domains;
			//
			Language sLan = Global.GetLanguageById(SourceLan);
			Language tLan = Global.GetLanguageById(TargetLan);
			Domain aDomain = Global.GetDomainById(Domain);

			if (this.DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox(allLans, this.cbxSourceLan, true);
			}
			else
			{
				AddLanguageToComboBox(sLan, this.cbxSourceLan, true);
			}

			if (this.DB.TargetLanguage < 1)
			{
				AddLanguagesToComboBox(allLans, this.cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox(tLan, this.cbxTargetLan, true);

			}

			AddDomainsToCombox(allDomains, this.cbxDomain, true);

		}
		 #endregion

		#region 数据导入后的相关事件处理函数
		/// <summary>
		/// The three handlers share DoImportFinishedHandle, so ImportFinished subscribers are told
		/// about success, error and cancel. Only success and error show a message.
		/// </summary>
		private void DoImportFinished(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();

			MessageBox.Show("导入完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void DoImportErrorHandle(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();

			MessageBox.Show("导入过程中发生错误！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);

		}

		private void DoImportCanceled(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
		}

		private void DoImportFinishedHandle()
		{
			if (bf != null)
			{
				bf(this, EventArgs.Empty);
			}
		}
		 #endregion

		#region 文件等操作
		#region 实用函数-文件处理
		//IsFileExists
		public bool IsFileExists(string fileName)
		{
			bool aRet = false;
			//
			if (fileName == null) return false;
			if (fileName.Length < 1) return false;
			try
			{
				aRet = File.Exists(fileName);
			}
			catch
			{
				aRet = false;
			}

			return aRet;
		}
		 #endregion
		#region 实用函数-文件属性控制
		//SetFileCanWrite
		//取消只读属性
		public void SetFileCanWrite(string fileName)
		{
		    // Clears only the ReadOnly bit and keeps all other attributes; the attributes are
		    // written only when that bit was set. Errors are swallowed.
		    if (!IsFileExists(fileName)) return;
		    try
		    {
		        FileInfo fileInfo = new FileInfo(fileName);
		        FileAttributes oldFa; //原属性
		        FileAttributes newFa; //新属性
		        //
		        oldFa = fileInfo.Attributes;
		        newFa = oldFa;
		        if ((oldFa & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
		        {
		            newFa = newFa & ~FileAttributes.ReadOnly;
		            //
		            File.SetAttributes(fileName, newFa);
		        }
		        //
		    }
		    catch
		    {
		    }
		}
		 #endregion
		#region 实用函数-文件的其他辅助功能
		//GetFileSize
		//获得文件的大小
		public long GetFileSize(string fileName)
		{
			// Returns 0 for a null, empty or missing path and for any error, so 0 cannot be told
			// apart from an empty file.
			long aRet = 0;
			//
			if (fileName == null) return 0;
			if (fileName.Length < 1) return 0;
			try
			{
				FileInfo fileInfo = new FileInfo(fileName);
				 if (!fileInfo.Exists) return 0;
				 aRet = fileInfo.Length;
			}
			catch
			{
				aRet = 0;
			}

			return aRet;
		}
		 #endregion
		#endregion
		#region 实用函数-字符串
		//Get1String
		public string Get1String(string value, char split)
		{
			// Returns the text before the first split character, or "" when there is none: "a|b"
			// gives "a", "|b" gives "".
			string strRet = value;
			//
			if (value == null) return "";
			if (value.Length < 1) return "";

			//获得子串的结尾sav

			int end = value.IndexOf(split);

			//值在字符串中不存在
			if (end < 0) return "";

	        //提取子串
	        strRet = value.Substring(0, end);

	        return strRet;
	    
		}		 
		//Get2String
		public string Get2String(string value, char split)
		{
			// Returns everything after the first split character, or "" when there is none:
			// "a|b|c" gives "b|c", "a|" gives "".
			string strRet = value;
			//
			if (value == null) return "";
			if (value.Length < 1) return "";

			//获得分割符的位置
			int end = value.IndexOf(split);

			//不存在
			if (end < 0) return "";

			//从当前分割符部分到结尾部分
			strRet = value.Substring(end + 1);

			return strRet;
	    
		}		 
		#endregion
		#region 向ComboBox中添加项目，并选择某项目
		//AddDomainsToCombox
		public void AddDomainsToCombox(Domain[] domians, ComboBox cbx, bool bClear)
		{
			// A null or empty array leaves the combo box untouched, even when bClear is true.
			// DisplayMember makes the list show each item's name member.
			if (domians == null) return;
			if (cbx == null) return;

			if (domians.Length < 1) return;
			//
			cbx.DisplayMember = "name";
			//
			if (bClear)
			{
				cbx.Items.Clear();
			}
			//
			cbx.Items.AddRange(domians);

		}		 
		//SelectDomainItemById
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			//
			if (cbx.Items.Count > 0)
			{
				Domain domainItem = null;

				// Selects the first item whose id matches and stops. With no match, the selection
				// stays as it was.
				for (int i11 = 0; i11 < cbx.Items.Count; i11++)
				{
					try
					{
						domainItem = (Domain)cbx.Items[i11];
					}
					catch
					{
					}

					if (domainItem == null) return;

					if (domainItem.id == id)
					{
						cbx.SelectedIndex = i11;
						break;
					}
				}
			}

		}		 
		//GetSelectDomainId
		public int GetSelectDomainId(ComboBox cbx)
		{
			// Gives -1 when the list is empty, nothing is selected, or the selected item is not a
			// Domain.
			int retDomainId = -1;

			//
			if (cbx.Items.Count > 0)
			{
				Domain aDomain = null;
				try
				{
					aDomain = (Domain)cbx.SelectedItem;
				}
				catch
				{
				}
				if (aDomain != null)
				{
					retDomainId = aDomain.id;
				}
			}

			return retDomainId;
		}
		 #endregion
		#region 向ComboBox中添加语言项目
		//AddLanguagesToComboBox
		public void AddLanguagesToComboBox(Language[] lans, ComboBox cbx, bool bClear)
		{
			// Uses the same guards and display setup as AddDomainsToCombox.
			if (lans == null) return;
			if (cbx == null) return;

			if (lans.Length < 1) return;
			//
			cbx.DisplayMember = "name";
			//
			if (bClear)
			{
				cbx.Items.Clear();
			}
			//
			cbx.Items.AddRange(lans);

		}
		 #endregion
		#region 向ComboBox中添加语言项目
		//AddLanguageToComboBox
		//添加单个语言项目
		public void AddLanguageToComboBox(Language lan, ComboBox cbx, bool bClear)
		{
			// Adds one language, which becomes the only entry when bClear is true.
			if (lan == null) return;
			if (cbx == null) return;

			//
			cbx.DisplayMember = "name";
			//
			if (bClear)
			{
				cbx.Items.Clear();
			}
			//
			cbx.Items.Add(lan);

		}
		 #endregion
		#region 向ComboBox中选择语言时按id
		//SelectLanguageItemByLanId
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			//
			if (cbx.Items.Count > 0)
			{
				Language langItem = null;

				// Selects the first language with a matching id; with no match, the selection
				// stays as it was.
				for (int i11 = 0; i11 < cbx.Items.Count; i11++)
				{
					try
					{
						langItem = (Language)cbx.Items[i11];
					}
					catch
					{
					}

					if (langItem == null) return;

					if (langItem.id == lanId)
					{
						cbx.SelectedIndex = i11;
						break;
					}
				}
			}
		}
		 #endregion
		#region 从选择的项目中获得语言的id值
		//GetSelectLanId
		public int GetSelectLanId(ComboBox cbx)
		{
			// Gives -1 when the list is empty or nothing is selected; btnOk_Click treats any id
			// below 1 as invalid.
			int retLanId = -1;
			//
			if (cbx.Items.Count > 0)
			{
				Language aLan = null;
				try
				{
					aLan = (Language)cbx.SelectedItem;
				}
				catch
				{
				}
				if (aLan != null)
				{
					retLanId = aLan.id;
				}
			}

			return retLanId;
		}
		 #endregion

        /// <summary>
        /// btnCancel
        /// </summary>
		#region btnCancel_Click
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		 #endregion

		/// <summary>
		/// This is the preview handler. It rereads the whole file with the current encoding and
		/// separator, replaces Sents, and refreshes the list and the count. The custom separator
		/// box must not be empty when the custom option is chosen.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (rbtnOther.Checked)
			{
				if (edtSplitChar.Text.Length < 1)
				{
					MessageBox.Show("必须输入分隔符！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return;
				}
			}

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				Sents = GetSentsFromTextFile(FileName, this.cbxFileCode.SelectedIndex, GetSplitChar() );
				//
				this.Refresh();

				AddSentsToListView(Sents, lvSents,100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			SetRecordLabel(Sents.Length);

		}

		#region 控件动作
		/// <summary>
		/// Checks run in order: there must be data, both languages, a domain with id &gt;= 1, and a
		/// valid subdomain if one was typed. The first failure shows a message or returns, and
		/// nothing is imported.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (Sents.Length < 1)
			{ MessageBox.Show("没有数据可以导入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }

			//
			SourceLan = GetSelectLanId(cbxSourceLan);
			TargetLan = GetSelectLanId(cbxTargetLan);
			//
			if (SourceLan < 1 || TargetLan < 1)
			{
			    MessageBox.Show("必须正确指定语言方向！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning); return;
			}
			//
			Domain = GetSelectDomainId(cbxDomain);
			if (Domain < 1)
			{
				MessageBox.Show("必须指定一个专业！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning); return;
			}
			//
			string subDomain = edtSubDomain.Text.Trim();
			if (subDomain.Length > 0)
			{
				//子专业名不能全为数字
				if (!Share.CheckSubDomain(subDomain, true))
				{
					return;
				}
				//
				Share.SetSentsSubDomain(Sents, subDomain);
			}

            //
			ImportSentsToDB(Sents, DB, Domain);


		}

        #endregion
        #region 窗体行动
        
        #region frmBatchImportForText_Load
		private void frmBatchImportForText_Load(object sender, System.EventArgs e)
		{
			// The encoding must be chosen before the first read. With the designer defaults, the
			// custom option is checked, so the first read splits on '|'.
			this.cbxFileCode.SelectedIndex = 0;


			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.Refresh();
				//
				Sents = GetSentsFromTextFile(FileName,  this.cbxFileCode.SelectedIndex, GetSplitChar() );
				//
				this.Refresh();
				//
				AddSentsToListView(Sents,  lvSents, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			SetRecordLabel(Sents.Length);

			//初始化语言和专业combobox框
			this.InitLanguageAndDomain();
		}
		 #endregion
		#region rbtnOther_CheckedChanged
		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
			//
			if (rbtnOther.Checked)
			{
				edtSplitChar.Focus();
			}
		}
		 #endregion
		#region contextMenu1_Popup
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// Disables the clear item when the preview is already empty.
			pmiClearPreviewData.Enabled = (lvSents.Items.Count > 0);
		}
		 #endregion
		#region pmiClearPreviewData_Click
		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Clears only the list view. Sents and the record label stay, so Start still imports
			// the loaded data.
			lvSents.Items.Clear();
		}
		 #endregion
		#region edtSplitChar_TextChanged
		private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
		{
			//
			if (edtSplitChar.Text.Trim() != "")
			{
				rbtnOther.Checked = true;
			}
		}
        #endregion
		#endregion

		/// <summary>
		/// The signature ImportFinished subscribers must match.
		/// </summary>
		public delegate void ImportHandle(object sender, System.EventArgs e);
	}
}
