/*
 * Extracts known terms from a document and lets the user export them. btnOk_Click opens the chosen
 * file through MSWordHelper, copies its text into the hidden textBox1, and looks up each trimmed
 * line in the local and/or network term stores, depending on the Global flags. AddTermsToListView
 * puts the returned terms into lvTerms and skips duplicates. WndProc offers a second path driven
 * by GETSOURCE and SOURCEEND window messages: it reads one sentence from the COM object, then runs
 * a Word macro to request the next one. lvTerms feeds the Excel export, and together with
 * textBox1's text it feeds CreateTextFile, which writes the document with a note after each found
 * term.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Data.OleDb;
using World.Data;
using Word = Microsoft.Office.Interop.Word;


namespace WelraNor
{
	public class frmGetTermForWord : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.TextBox edtSource;
        /// <summary>
        /// Created in the Load handler, which gives it this form's handle; WndProc reads its
        /// Source, and on close the handle is set back to the main form's.
        /// </summary>
        public TransData.ITransDataCom com = null;
		string engineName = "google";
		string sLan = "";
		string tLan = "";
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.ListView lvTerms;
		private System.Windows.Forms.ColumnHeader colIndex;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colMeaning;
		private System.Windows.Forms.ColumnHeader colDateTime;
		private System.Windows.Forms.ColumnHeader colRemark;
        private System.Windows.Forms.ColumnHeader colUser;
        private System.Windows.Forms.SaveFileDialog dlgFile;
        private System.Windows.Forms.Button btnCreateTextFile;
        private TextBox textBox1;

		int MinSimilarity = 50;
		/// <summary>
		/// Set by the first SOURCEEND message that is handled; after that, GETSOURCE and SOURCEEND
		/// messages only reach the base handler.
		/// </summary>
		bool IsSourceEnd = false;

		public frmGetTermForWord()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
        /// <summary>
        /// Appends each term not already present to the list view, in array order, with columns
        /// index, name, meaning, date, user and remark. A null array or list view adds nothing.
        /// </summary>
        public void AddTermsToListView(model.Word[] terms, ListView lv)
        {
            if (terms == null || lv == null) return;
            model.Word term = null;
            ListViewItem item = null;
            for (int i = 0; i < terms.Length; i++)
            {
                term = terms[i];
                if (IsTermInListView(term, lv))
                {
                    continue;
                }
                item = new ListViewItem();
                // Numbers are 1-based and follow the current row count, so with 3 rows the new one
                // gets "4"; skipped duplicates use no number.
                item.Text = (lv.Items.Count + 1).ToString();
                item.Tag = term;
                item.SubItems.Add(term.Name);
                item.SubItems.Add(term.Meaning);
                item.SubItems.Add(term.CreateDate);
                string userName = Global.GetUserTrueNameById(term.UserId);
                item.SubItems.Add(userName);             
                item.SubItems.Add(term.Remark);
                lv.Items.Add(item);
                // Repainting and pumping messages after every row keeps the window live during
                // long lookups, but it also lets queued messages, including those WndProc handles,
                // run in the middle of this loop.
                this.Refresh();
                Application.DoEvents();
            }

        }
        /// <summary>
        /// Linear scan comparing Name and Meaning case-insensitively; a known name with a different
        /// meaning counts as new. Every row's Tag is cast to model.Word, so rows must come from
        /// AddTermsToListView.
        /// </summary>
        public bool IsTermInListView(model.Word term, ListView lv)
        {
            bool result = false;
            if (terms == null || lv == null) return result;
            model.Word term2 = null;
            for (int i = 0; i < lv.Items.Count; i++)
            {
                term2 = (model.Word)lv.Items[i].Tag;
                if (term2.Name.ToLower() == term.Name.ToLower() && term2.Meaning.ToLower() == term.Meaning.ToLower())
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
		/// <summary>
		/// Word automation helper created by btnOk_Click; it is set to null after Word quits, so
		/// null means this form holds no Word instance.
		/// </summary>
		MSWordHelper MsApp = null;
		protected override void WndProc(ref System.Windows.Forms.Message m) 
		{
			if(m.Msg == UserMessage.GETSOURCE)
			{
				// Once extraction has ended, further sentence requests are ignored.
				if(IsSourceEnd)
				{
					base.WndProc(ref m);
					return;
				}
				try
				{
					string sent = null;
					// Any failure reading Source is swallowed, and the sentence is then handled as
					// empty.
					try
					{
						sent = this.com.Source.Trim();
					}
					catch
					{
					}
					if(sent == null)sent = "";
					if(sent != "")
					{
						model.Word[] terms = new model.Word[0];
						// Lookup errors are swallowed so that the macro below still runs and the
						// sentence chain continues.
						try
						{
							if(Global.IsSearchLocalTermInTime)
							{
								terms = Share.GetSentTerms(sent);
								if(terms.Length > 0)
								{
									AddTermsToListView(terms, lvTerms);
								}
							}
							if(Global.IsSearchNetTermInTime)
							{
								terms = Share.GetNetSentTerms(sent);
								if(terms.Length > 0)
								{
									AddTermsToListView(terms, lvTerms);
								}
							}
						}
						catch
						{
						}

						// Requests the next sentence from Word; the empty branch runs the same
						// macro, so blank sentences do not stop the chain.
						MsApp.RunMacro("Trans_GetNextSource");
						this.Refresh();
						Application.DoEvents();
					}
					else
					{
						MsApp.RunMacro("Trans_GetNextSource");
					}



				}
				catch(Exception e)
				{
					// Any failure, including running the macro, ends up here and stops the chain,
					// because no further sentence is requested.
					MessageBox.Show("提取过程中发生错误，提取被中断！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
					MessageBox.Show("Err: "+e.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);

				}
			}
			else if(m.Msg == UserMessage.SOURCEEND)
			{
				if(IsSourceEnd)
				{
					base.WndProc (ref m);
					return;
				}
				// Set before the modal message box, which pumps messages, so a repeated SOURCEEND
				// arriving during it returns early.
				IsSourceEnd = true;

				this.Focus();
				this.Refresh();
				Application.DoEvents();
				MessageBox.Show("提取完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				if(MsApp != null)
				{
					try
					{
						object o = System.Type.Missing;
						((Word._Application)MsApp.App).Quit(ref o,ref o,ref o);
						MsApp = null;

					}
					catch
					{
					}
				}

			}
			// Handled messages are still passed to the base handler.
			base.WndProc(ref m);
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.edtSource = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lvTerms = new System.Windows.Forms.ListView();
            this.colIndex = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colMeaning = new System.Windows.Forms.ColumnHeader();
            this.colDateTime = new System.Windows.Forms.ColumnHeader();
            this.colUser = new System.Windows.Forms.ColumnHeader();
            this.colRemark = new System.Windows.Forms.ColumnHeader();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.lblNote = new System.Windows.Forms.Label();
            this.btnExport = new System.Windows.Forms.Button();
            this.dlgFile = new System.Windows.Forms.SaveFileDialog();
            this.btnCreateTextFile = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOpen);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.edtSource);
            this.groupBox1.Controls.Add(this.btnOk);
            this.groupBox1.Location = new System.Drawing.Point(21, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(632, 64);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择要提取的文档";
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(323, 25);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "浏览";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(526, 26);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // edtSource
            // 
            this.edtSource.Location = new System.Drawing.Point(16, 26);
            this.edtSource.Name = "edtSource";
            this.edtSource.Size = new System.Drawing.Size(301, 21);
            this.edtSource.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(418, 26);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "开始提取";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.Controls.Add(this.lvTerms);
            this.groupBox3.Location = new System.Drawing.Point(22, 96);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(631, 333);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "提取结果";
            // 
            // lvTerms
            // 
            this.lvTerms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIndex,
            this.colName,
            this.colMeaning,
            this.colDateTime,
            this.colUser,
            this.colRemark});
            this.lvTerms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTerms.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvTerms.FullRowSelect = true;
            this.lvTerms.GridLines = true;
            this.lvTerms.Location = new System.Drawing.Point(3, 17);
            this.lvTerms.Name = "lvTerms";
            this.lvTerms.Size = new System.Drawing.Size(625, 313);
            this.lvTerms.TabIndex = 5;
            this.lvTerms.UseCompatibleStateImageBehavior = false;
            this.lvTerms.View = System.Windows.Forms.View.Details;
            // 
            // colIndex
            // 
            this.colIndex.Text = "序号";
            this.colIndex.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // colName
            // 
            this.colName.Text = "术语";
            this.colName.Width = 120;
            // 
            // colMeaning
            // 
            this.colMeaning.Text = "解释";
            this.colMeaning.Width = 150;
            // 
            // colDateTime
            // 
            this.colDateTime.Text = "增加日期";
            this.colDateTime.Width = 137;
            // 
            // colUser
            // 
            this.colUser.Text = "增加人";
            this.colUser.Width = 80;
            // 
            // colRemark
            // 
            this.colRemark.Text = "备注";
            this.colRemark.Width = 120;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(64, 450);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(209, 12);
            this.lblNote.TabIndex = 5;
            this.lblNote.Text = "提示: 开始提取前请关闭要提取的文档";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(489, 443);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(120, 23);
            this.btnExport.TabIndex = 6;
            this.btnExport.Text = "导出术语到Excel";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // dlgFile
            // 
            this.dlgFile.OverwritePrompt = false;
            // 
            // btnCreateTextFile
            // 
            this.btnCreateTextFile.Location = new System.Drawing.Point(344, 443);
            this.btnCreateTextFile.Name = "btnCreateTextFile";
            this.btnCreateTextFile.Size = new System.Drawing.Size(128, 23);
            this.btnCreateTextFile.TabIndex = 7;
            this.btnCreateTextFile.Text = "生成插入术语文件";
            this.btnCreateTextFile.Click += new System.EventHandler(this.btnCreateTextFile_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(92, 69);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(305, 198);
            this.textBox1.TabIndex = 26;
            this.textBox1.Visible = false;
            // 
            // frmGetTermForWord
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(677, 479);
            this.Controls.Add(this.btnCreateTextFile);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmGetTermForWord";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "术语提取";
            this.Load += new System.EventHandler(this.frmPreTranslate_Load);
            this.Closed += new System.EventHandler(this.frmPreTranslate_Closed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmPreTranslate_Load(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter = "Word文档(*.txt,*.rtf,*.doc,*.docx)|*.txt;*.rtf;*.doc;*.docx|所有文件(*.*)|*.*";
			saveFileDialog1.Filter = "Word文档(*.doc,*.docx)|*.doc;*.docx|所有文件(*.*)|*.*";
			try
			{
				// If creating the COM object fails, com stays null; every later use of com is
				// wrapped in its own try.
				this.com = new TransData.TransDataComClass();
				this.com.AppHandle = this.Handle.ToInt32();
			}
			catch
			{
			}

			this.Top = 65;
			this.Left += 70;

			// Looks up the source and target language names for the "google" engine from the
			// global language numbers.
			sLan = GlobalEngines.mtEngine.GetLanNameByLanNum(Global.SourceLan.ToString(),engineName);
			tLan = GlobalEngines.mtEngine.GetLanNameByLanNum(Global.TargetLan.ToString(),engineName);

		}
		private int[] sents = new int[7];
		private int[] words = new int[7];
		public ArrayList terms = new ArrayList();
		/// <summary>
		/// Runs the file-based extraction on the UI thread; every line of the document is looked up
		/// before this handler returns.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if(edtSource.Text.Trim().Length < 1)
			{
				MessageBox.Show("必须指定要提取的文件！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			for(int i=0;i<sents.Length;i++)
			{
				sents[i] = 0;
			}

			for(int i=0;i<this.words.Length;i++)
			{
				this.words[i] = 0;
			}
			// Clears the shared terms field; lvTerms itself is not cleared, so rows from an
			// earlier run stay and matching terms are skipped as duplicates.
			terms.Clear();
			
			MsApp = new MSWordHelper(false);
			if(MsApp == null)return;
			MsApp.OpenFile(edtSource.Text.Trim());
			string t1 = MsApp.GetDocFileText();
			string t = MsApp.GetDocFileText();
			// An empty document closes the file, quits Word and ends the handler before any
			// lookup.
			if(t.Length < 1)
			{
				MsApp.CloseFile();
				try
				{
					object o = System.Type.Missing;
					((Word._Application)MsApp.App).Quit(ref o, ref o, ref o);
					MsApp = null;
				}
				catch
				{
				}
				MessageBox.Show("文件内容为空。");
				return;
			}
			// The file is closed right after reading, so the lookup below works only on the copied
			// text.
			MsApp.CloseFile();
            
			// The hidden box splits the text into lines and keeps it for CreateTextFile, which
			// needs the document text of the last extraction.
			textBox1.Text = t;
			Application.DoEvents();
			this.Refresh();
			string sent = "";
			// 处理文件的每个句子
			model.Word[] words = new model.Word[0];
			// Each trimmed line is treated as one sentence; local results are added first, then
			// network results, and duplicates between them merge.
			for(int i=0;i<textBox1.Lines.Length;i++)
			{
				sent = textBox1.Lines[i].ToString().Trim();
				words = new model.Word[0];

				if(Global.IsSearchLocalTermInTime)
				{
					words = Share.GetSentTerms(sent);
					if(words.Length > 0)
					{
						AddTermsToListView(words, lvTerms);
					}
				}
				if(Global.IsSearchNetTermInTime)
				{
					words = Share.GetNetSentTerms(sent);
					if(words.Length > 0)
					{
						AddTermsToListView(words, lvTerms);
					}
				}

				Application.DoEvents();
				this.Refresh();
			}
            // Quits Word once every line is done; errors are ignored and MsApp is cleared only if
            // Quit succeeds.
            if (MsApp != null)
            {
                try
                {
                    object o = System.Type.Missing;
                    ((Word._Application)MsApp.App).Quit(ref o, ref o, ref o);
                    MsApp = null;

                }
                catch
                {
                }
            }
			MessageBox.Show("提取完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);

		}

		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				edtSource.Text = openFileDialog1.FileName;
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{

	
		}

		/// <summary>
		/// Hands the COM object's window handle back to the main form and quits any Word instance
		/// still held; both failures are ignored.
		/// </summary>
		private void frmPreTranslate_Closed(object sender, System.EventArgs e)
		{
			try
			{
				this.com.AppHandle = GlobalFace.mainFormHandle;
			}
			catch
			{
			}
            if (MsApp != null)
            {
                try
                {
                    object o = System.Type.Missing;
                    ((Word._Application)MsApp.App).Quit(ref o, ref o, ref o);
                }
                catch
                {
                }
            }
		}


        /// <summary>
        /// Writes the current list to a new Excel file; the false argument means an existing file
        /// at that path is replaced, not appended to.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (lvTerms.Items.Count < 1)
            {
                MessageBox.Show("没有术语可以导出！请先提取。");
                return;
            }
            dlgFile.Filter = "Excel文档(*.xls,*.xlsx)|*.xls;*.xlsx|所有文件(*.*)|*.*";
            dlgFile.FileName = "术语表";
            if(dlgFile.ShowDialog() != DialogResult.OK)return;
            string fileName = dlgFile.FileName;
            dlgFile.Dispose();
            if (!ExportWordsToExcel(lvTerms,fileName,false))
            {
                MessageBox.Show(" 术语导出失败！");
                return;
            }
            MessageBox.Show( " 术语导出完毕！");

        }

        /// <summary>
        /// Returns true only if every step, including the save, completes; any exception disposes
        /// the helper and yields false. An empty list returns false at once.
        /// </summary>
        private bool ExportWordsToExcel(ListView lv, string toFileName, bool isAppend)
        {
            bool result = false;
            if(lv.Items.Count < 1)return false;
            ExcelHelper excel = null;
            try
            {
                // In append mode an existing file is kept and opened; otherwise it is deleted, so
                // a new workbook is created and saved under the name.
                if (File.Exists(toFileName))
                {
                    if (!isAppend)
                    {
                        File.Delete(toFileName);
                    }
                }

                bool fileExists = File.Exists(toFileName);
                int recordCount = 0;
                excel = null;
                if (fileExists)
                {
                    // In append mode, new rows are placed after the record count read from Sheet1.
                    recordCount = ExcelHelper.ReadExceRecordCount(toFileName, "Sheet1");
                    excel = new ExcelHelper(toFileName, false);
                }
                else
                {
                    excel = new ExcelHelper(false);
                }
                // The header row is written on every call, including appends.
                excel.SetCellValue(1, 1, "术语");
                excel.SetCellValue(1, 2, "解释");
                excel.SetCellValue(1, 3, "增加日期");
                excel.SetCellValue(1, 4, "增加人");
                excel.SetCellValue(1, 5, "备注");
                for (int i = 0; i < lv.Items.Count; i++)
                {
                    // Data starts at row recordCount + 2; for a new file recordCount is 0, so the
                    // first term lands on row 2 under the header. SubItems 1 to 5 are the name,
                    // meaning, date, user and remark, and the index column is not exported.
                    excel.SetCellValue(recordCount + i + 2, 1, lv.Items[i].SubItems[1].Text);
                    excel.SetCellValue(recordCount + i + 2, 2, lv.Items[i].SubItems[2].Text);
                    excel.SetCellValue(recordCount + i + 2, 3, lv.Items[i].SubItems[3].Text);
                    excel.SetCellValue(recordCount + i + 2, 4, lv.Items[i].SubItems[4].Text);
                    excel.SetCellValue(recordCount + i + 2, 5, lv.Items[i].SubItems[5].Text);

                }
                // A failure to auto-fit the column widths does not fail the export.
                try
                {
                    excel.SetWorkSheetAutoFit(1);
                }
                catch
                {
                }
                // An opened file is saved in place; a new workbook is saved under the chosen name.
                if (fileExists)
                {
                    excel.SaveFile();
                }
                else
                {
                    excel.SaveToFile(toFileName);
                }
                excel.Dispose();
                excel = null;
                result = true;
            }
            catch
            {
                try
                {
                    if (excel != null) excel.Dispose();
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a text copy of the last extracted document with each found term annotated, and
        /// saves it where the user chooses.
        /// </summary>
        private void btnCreateTextFile_Click(object sender, EventArgs e)
        {
            if (lvTerms.Items.Count < 1)
            {
                MessageBox.Show("没有术语可以被插入！请先提取。");
                return;
            }
            dlgFile.Filter = "Text文档(*.txt)|*.txt|所有文件(*.*)|*.*";
            dlgFile.FileName = "插入术语后文件.txt";
            if (dlgFile.ShowDialog() != DialogResult.OK) return;
            string fileName = dlgFile.FileName;
            dlgFile.Dispose();
            if (!CreateTextFile(lvTerms, fileName))
            {
                MessageBox.Show(" 文件生成失败。");
                return;
            }
            MessageBox.Show(" 文件生成完毕。");

        }
        /// <summary>
        /// Works on textBox1's text, which is the last document extracted by btnOk_Click, and
        /// returns true only if the lines are saved.
        /// </summary>
        private bool CreateTextFile(ListView lv, string toFileName)
        {
            bool result = false;
            if (lv.Items.Count < 1) return false;
            try
            {
                if (File.Exists(toFileName))
                {
                    File.Delete(toFileName);
                }

                bool fileExists = File.Exists(toFileName);
                string lyTerm = "";
                string zyTerm = "";
                string term = "";
                string content = this.textBox1.Text;
                string source = content;
                string[] notes = new string[lv.Items.Count];
                for (int i = 0; i < lv.Items.Count; i++)
                {
                    lyTerm = lv.Items[i].SubItems[1].Text;
                    zyTerm = lv.Items[i].SubItems[2].Text;

                    // For the name "AB" with the meaning "x", the note is "AB {*AB=x*}".
                    term = lyTerm + " {*" + lyTerm + "=" + zyTerm + "*}";
                    notes[i] = term;
                    try
                    {
                        // Replace is ordinal and case-sensitive, and it also matches the term
                        // inside longer words. Rows are applied in list order, each through a
                        // marker that becomes its note after all rows are applied.
                        content = content.Replace(lyTerm, "\u0001" + new string('\u0002', i + 1) + "\u0001");
                    }
                    catch
                    {
                    }


                }
                for (int i = 0; i < notes.Length; i++)
                {
                    content = content.Replace("\u0001" + new string('\u0002', i + 1) + "\u0001", notes[i]);
                }
                // Passing the text through the box splits it into lines the same way btnOk_Click
                // did.
                this.textBox1.Text = content;

                ArrayList strings = new ArrayList();
                strings.AddRange(this.textBox1.Lines);
                // Restores the original document text, so a later call starts from the unannotated
                // text again.
                this.textBox1.Text = source;
                if (SaveStringsToFile(strings,toFileName))
                    result = true;
            }
            catch(Exception ex2)
            {
                MessageBox.Show(ex2.Message);
            }
            return result;
        }
        /// <summary>
        /// Overwrites fileName with one line per element, using each element's ToString. Null
        /// arguments, an empty list or any failure return false.
        /// </summary>
        public bool SaveStringsToFile(ArrayList strings, string fileName)
        {
            bool result = false;
            if (fileName == null || strings == null) return false;
            StreamWriter wt;
            try
            {
                // The old file is deleted before the empty check, so an empty list still removes
                // an existing file; a failed delete is ignored, and the writer then overwrites the
                // file.
                if (File.Exists(fileName))
                {
                    try
                    {
                        File.Delete(fileName);
                    }
                    catch
                    {
                    }
                }
                if(strings.Count < 1)return false;
                // Encoding.UTF8 makes the StreamWriter write a byte order mark at the start of the
                // file.
                wt = new System.IO.StreamWriter(
                    fileName, false,System.Text.Encoding.UTF8);

                try
                {
                    for (int i = 0; i < strings.Count; i++)
                    {
                        string str = strings[i].ToString();
                        wt.WriteLine(str);
                    }
                    result = true;

                }
                catch (Exception exp2)
                {
                    string err = exp2.Message;
                    return false;
                }
                finally
                {
                    if (wt != null)
                    {
                        wt.Flush();
                        wt.Close();
                        result = true;
                    }
                }
            }
            catch (Exception exp3)
            {
                string err = exp3.Message;
                return false;
            }
            return result;
        }

	}

}
