/*
 * Reads caret-separated sentence pairs from a text file into model.Sent objects, shows the first
 * 100 in a list view, and after the user picks languages, a domain and an optional subdomain,
 * hands every parsed sentence to a frmBatchImportProgress dialog for the import. The caller must
 * set DB and FileName before the form loads, because Load parses FileName and reads DB's language
 * settings to fill the combo boxes. Sents is the shared state: Load and the preview button replace
 * it, the OK button validates and imports it, and every import outcome raises ImportFinished back
 * to the owner.
 */
namespace WelraNor.MemManager
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Summary description for frmBatchImportForCyraren25.
	/// </summary>
	public class frmBatchImportForCyraren25 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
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
		private System.Windows.Forms.Button btnBrowser;
		private System.Windows.Forms.TextBox edtFileName;
		private System.Windows.Forms.Label lblFileName;
		private System.Windows.Forms.TextBox edtSubDomain;
		private System.Windows.Forms.Label lblSubDomain;

		/// <summary>
		/// The accessors are synchronized, so adding and removing handlers are serialized on this
		/// instance; the event is raised after the import finishes, fails or is canceled.
		/// </summary>
		public event ImportHandle ImportFinished 
			//触发事件
			{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.ImportFinishedHandle += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.ImportFinishedHandle-=value;
			}
		}

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds every sentence parsed from the file, not just the previewed rows; it starts empty
		/// and the parser never returns null, so Length checks never meet null.
		/// </summary>
		public model.Sent[] Sents = new model.Sent[0];
		public model.Database DB = null;
		/// <summary>
		/// Language ids stay 0 until the OK button copies the combo selections in, and values below
		/// 1 are rejected there.
		/// </summary>
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// -1 means no domain chosen, which matches what GetSelectDomainId returns when nothing is
		/// selected.
		/// </summary>
		public int Domain = -1;
		public string FileName = "";
		
		private ImportHandle ImportFinishedHandle = null;
		public delegate void ImportHandle(object sender, System.EventArgs e);

		public frmBatchImportForCyraren25()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.gbxFile = new System.Windows.Forms.GroupBox();
			this.btnBrowser = new System.Windows.Forms.Button();
			this.edtFileName = new System.Windows.Forms.TextBox();
			this.lblFileName = new System.Windows.Forms.Label();
			this.lblDoWithRecord = new System.Windows.Forms.Label();
			this.gbxExportAs = new System.Windows.Forms.GroupBox();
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.edtSubDomain = new System.Windows.Forms.TextBox();
			this.lblSubDomain = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			this.gbxFile.SuspendLayout();
			this.gbxExportAs.SuspendLayout();
			this.gbxDataView.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.gbxFile);
			this.pnlMain.Controls.Add(this.lblDoWithRecord);
			this.pnlMain.Controls.Add(this.gbxExportAs);
			this.pnlMain.Controls.Add(this.btnPreView);
			this.pnlMain.Controls.Add(this.lblRecord);
			this.pnlMain.Controls.Add(this.gbxDataView);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(538, 463);
			this.pnlMain.TabIndex = 4;
			// 
			// gbxFile
			// 
			this.gbxFile.Controls.Add(this.btnBrowser);
			this.gbxFile.Controls.Add(this.edtFileName);
			this.gbxFile.Controls.Add(this.lblFileName);
			this.gbxFile.Location = new System.Drawing.Point(21, 14);
			this.gbxFile.Name = "gbxFile";
			this.gbxFile.Size = new System.Drawing.Size(497, 71);
			this.gbxFile.TabIndex = 28;
			this.gbxFile.TabStop = false;
			this.gbxFile.Text = "文件";
			// 
			// btnBrowser
			// 
			this.btnBrowser.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnBrowser.Location = new System.Drawing.Point(428, 26);
			this.btnBrowser.Name = "btnBrowser";
			this.btnBrowser.Size = new System.Drawing.Size(48, 23);
			this.btnBrowser.TabIndex = 56;
			this.btnBrowser.Text = "浏览";
			// 
			// edtFileName
			// 
			this.edtFileName.Location = new System.Drawing.Point(72, 27);
			this.edtFileName.Name = "edtFileName";
			this.edtFileName.Size = new System.Drawing.Size(344, 21);
			this.edtFileName.TabIndex = 55;
			this.edtFileName.Text = "";
			// 
			// lblFileName
			// 
			this.lblFileName.AutoSize = true;
			this.lblFileName.Location = new System.Drawing.Point(27, 30);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(42, 17);
			this.lblFileName.TabIndex = 22;
			this.lblFileName.Text = "库文件";
			this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
			// lblNote
			// 
			this.lblNote.Location = new System.Drawing.Point(246, 61);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(234, 39);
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
			this.lblTargetLan.Location = new System.Drawing.Point(249, 28);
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
			this.lblSubDomain.Location = new System.Drawing.Point(27, 86);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 25;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmBatchImportForCyraren25
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(538, 463);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportForCyraren25";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "从Yaxin2.5文件导入";
			this.Load += new System.EventHandler(this.frmBatchImportForText_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxFile.ResumeLayout(false);
			this.gbxExportAs.ResumeLayout(false);
			this.gbxDataView.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region private methods
		/// <summary>
		/// Returns 0 only when both language ids are 2 or less, otherwise 1.
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if(this.SourceLan<=2 && this.TargetLan<=2)
			{
				//中文简体:936; 英文:1252
				return 0;
			}
			else
			{
				//Unicode (UTF-8)
				return 1;
			}
		}

		private char GetSplitChar()
		{
			char c = '^';
			return c;
		}

		/// <summary>
		/// Each non-empty trimmed line is split at the first caret: the part before it is trimmed
		/// and cut after its first space to give Source, and the part after it is trimmed to give
		/// Meaning. For example "12 apple ^ pomme" gives Source "apple" and Meaning "pomme". Lines
		/// without a caret, or whose left part has no space, produce an empty field and are
		/// skipped. A missing file yields an empty array.
		/// </summary>
		private model.Sent[] GetSentsFromCyraren25File(string fileName)
		{
			if(!IsFileExists(fileName))
				return new model.Sent[0];

			ArrayList al = new ArrayList();
			model.Sent sent = null;
			// Encoding.Default is the machine's ANSI code page, so the file is decoded with
			// whatever code page the system uses.
			System.Text.Encoding dEnc = System.Text.Encoding.Default;//这样取默认编码以确保中文不错忆

			System.IO.StreamReader reader = new System.IO.StreamReader(fileName, dEnc);
			char splitChar = this.GetSplitChar();
			// Any exception while reading is swallowed, so a read error ends parsing early and the
			// sentences collected so far are still returned; the finally block always closes the
			// reader.
			try
			{
				string line = "";
				string value="",meaning="";
				int allCharCount = 0;
				while((line = reader.ReadLine()) != null) 
				{
					line = line.Trim();
					allCharCount = line.Length;
					if(allCharCount>0)
					{
						value = Get1String(line, splitChar).Trim();
						value = Get2String(value, ' ');
						meaning = Get2String(line, splitChar).Trim();
						if(value.Length>0 && meaning.Length>0)
						{
							sent = new model.Sent();
							sent.Source = value;
							sent.Meaning = meaning;
							al.Add(sent);
						}
					}
				}//结束 while
			}
			catch
			{
			}
			finally 
			{
				if(reader!=null) 
				{
					reader.Close();
				}
			}

			model.Sent[] sents = new model.Sent[al.Count];
			for(int i=0; i<al.Count; i++)
			{
				sents[i] = (model.Sent)al[i];
			}

			return sents;
		}

		/// <summary>
		/// Clears the list, then adds rows numbered from 1 with the Sent in Tag, breaking once i
		/// reaches top-1; with top 100 the loop stops after i=99, so at most 100 rows show while
		/// the rest stay only in the array.
		/// </summary>
		public void AddSentsToListView(model.Sent[] sents, ListView lv, int top)
		{
			lv.Items.Clear();
			if(sents==null || lv==null)
				return;
			model.Sent sent= null;
			ListViewItem lvi = null;
			for(int i=0;i<sents.Length;i++)
			{
				sent = sents[i];
				lvi = lv.Items.Add((i+1).ToString());
				lvi.Tag = sent;
				lvi.SubItems.Add(sent.Source);
				lvi.SubItems.Add(sent.Meaning);
				lvi.SubItems.Add("");
				if(i>=top-1)
					break;
			}
		}

		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有"+count.ToString()+"条记录";
			lblRecord.Visible = (count>0);
		}

		/// <summary>
		/// Shows the progress dialog modally with the form's Sents, DB, language and domain fields,
		/// which btnOk_Click has just filled, and routes the dialog's three outcome events to the
		/// handlers below.
		/// </summary>
		private void ImportSentsToDB(model.Sent[] sents, model.Database db, int domain)
		{
			frmBatchImportProgress f = new frmBatchImportProgress();

			f.SetSents(this.Sents);
			f.SetDB(this.DB);
			f.SourceLan = this.SourceLan;
			f.TargetLan = this.TargetLan;
			f.Domain = this.Domain;
			f.ImportFinished += new frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			f.ImportCanceled += new frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			f.ErrorHandle += new frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			f.ShowDialog();
			f.Dispose();
		}

		/// <summary>
		/// DB must be set, since its SourceLanguage and TargetLanguage decide between listing all
		/// languages and only the database's own. Nothing here selects an item, so each combo
		/// starts with no selection until the user picks one.
		/// </summary>
		private void InitLanguageAndDomain()
		{
			model.Language[] languages = Global.Languages;
			model.Domain[] domains = Global.Domains;
			model.Language sLanguage = Global.GetLanguageById(this.DB.SourceLanguage);
			model.Language tLanguage = Global.GetLanguageById(this.DB.TargetLanguage);
			model.Domain domain = Global.GetDomainById(this.Domain);
			if(this.DB.SourceLanguage<1)
			{
				//表示没有指定语言方向
				//列出这个语言库中所有的可用语言
				this.AddLanguagesToComboBox(languages, this.cbxSourceLan, true);
			}
			else 
			{
				//表示指定了语言方向
				//只列出这个语言库自己的语言方向语言
				this.AddLanguageToComboBox(sLanguage, this.cbxSourceLan, true);
			}

			if(this.DB.TargetLanguage<1)
			{
				//表示没有指定语言方向
				//列出这个语言库中所有的可用语言
				this.AddLanguagesToComboBox(languages, this.cbxTargetLan, true);
			}
			else 
			{
				//表示指定了语言方向
				//只列出这个语言库自己的语言方向语言
				this.AddLanguageToComboBox(tLanguage, this.cbxTargetLan, true);
			}

			this.AddDomainsToCombox(domains, this.cbxDomain, true);

		}

		/// <summary>
		/// Every outcome, including cancel, raises ImportFinished so the owner can react; only
		/// finish and error also show a message box.
		/// </summary>
		private void DoImportFinished(System.Object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！","提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void DoImportErrorHandle(System.Object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！","提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void DoImportCanceled(System.Object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
		}

		private void DoImportFinishedHandle()
		{
			if(this.ImportFinishedHandle!=null)
			{
				this.ImportFinishedHandle(this, System.EventArgs.Empty);
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Returns false for null, empty, or any path that makes File.Exists throw, instead of
		/// letting the exception escape.
		/// </summary>
		public bool IsFileExists(string fileName)
		{
			bool blResult = false;
			if(fileName == null) return false;
			if(fileName.Length < 1) return false;
			try
			{
				blResult = System.IO.File.Exists(fileName);
			}
			catch
			{
				blResult = false;
			}
			return blResult;
		}

		/// <summary>
		/// Clears only the ReadOnly bit and keeps the file's other attributes; missing files and
		/// errors are ignored without notice.
		/// </summary>
		public void SetFileCanWrite(string fileName)
		{
			if(!IsFileExists(fileName))
				return;
			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
				System.IO.FileAttributes fa = fi.Attributes;
				if((fa & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
				{
					fa = fa & ~System.IO.FileAttributes.ReadOnly;
					System.IO.File.SetAttributes(fileName, fa);
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Returns 0 for null, empty, missing or unreadable paths, which cannot be told apart from
		/// a file that really is empty.
		/// </summary>
		public long GetFileSize(string fileName)
		{
			long lngResult = 0;
			if(fileName == null) return 0;
			if(fileName.Length < 1) return 0;
			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(fileName);
				if(!fi.Exists) return 0;
				lngResult = fi.Length;
			}
			catch
			{
				lngResult = 0;
			}

			return lngResult;
		}

		/// <summary>
		/// Text before the first split char, so "ab^cd^ef" with '^' gives "ab"; the result is empty
		/// when value is null, empty or has no split char.
		/// </summary>
		public string Get1String(string value, char split)
			//取得分隔符前的字符 例如：电气工程=Electric Engineering
			//使用这个方法，输入"电气工程"
		{
			string strResult = value;
			if(value == null) return "";
			if(value.Length < 1) return "";

			int index = value.IndexOf(split);
			if(index<0) return "";

			strResult = value.Substring(0,index);

			return strResult;
		}

		/// <summary>
		/// Text after the first split char, so later split chars stay: "ab^cd^ef" gives "cd^ef";
		/// the result is empty when value is null, empty or lacks the split char.
		/// </summary>
		public string Get2String(string value, char split)
			//取得分隔符后的字符 例如：电气工程=Electric Engineering
			//使用这个方法，输入"Electric Engineering"
		{
			string strResult = value;
			if(value == null) return "";
			if(value.Length < 1) return "";

			int index = value.IndexOf(split);
			if(index<0) return "";

			strResult = value.Substring(index+1);

			return strResult;
		}

		/// <summary>
		/// A null or empty array leaves the combo untouched even when bClear is true; items are
		/// shown through DisplayMember name.
		/// </summary>
		public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx, bool bClear)
		{
			if(domians == null || cbx== null)return;
			if(domians.Length<1)return;

			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);

		}
		
		/// <summary>
		/// Selects the first item whose id matches and stops; if nothing matches, the selection is
		/// left as it was. If the first item cannot be cast, domain stays null and the method
		/// returns.
		/// </summary>
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if(cbx.Items.Count>0)
			{
				model.Domain domain = null;
				for(int i=0; i<cbx.Items.Count; i++)
				{
					try
					{
						domain = (model.Domain)cbx.Items[i];
					}
					catch{}
					if(domain==null)return;
					if(domain.id==id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 for an empty combo or no selection; btnOk_Click treats anything below 1 as no
		/// domain.
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			//取得ComboBox当前选中的专业的ID
			int intResult = -1;
			if(cbx.Items.Count>0)
			{
				model.Domain d = null;
				try
				{
					d = cbx.SelectedItem as model.Domain;
				}
				catch{}
				if(d!=null)
				{
					intResult = d.id;
				}
			}

			return intResult;
		}

		/// <summary>
		/// Same rules as AddDomainsToCombox, for languages.
		/// </summary>
		public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx, bool bClear)
		{
			if(lans == null || cbx== null)return;
			if(lans.Length<1)return;

			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);
		}

		/// <summary>
		/// Adds a single language, used when the database fixes the direction.
		/// </summary>
		public void AddLanguageToComboBox(model.Language lan, ComboBox cbx, bool bClear)
		{
			if(lan == null || cbx== null)return;

			cbx.DisplayMember = "name";
			if(bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.Add(lan);
		}
		/// <summary>
		/// Same matching as SelectDomainItemById, against Language ids.
		/// </summary>
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if(cbx.Items.Count>0)
			{
				model.Language lan = null;
				for(int i=0; i<cbx.Items.Count; i++)
				{
					try
					{
						lan = (model.Language)cbx.Items[i];
					}
					catch{}
					if(lan==null)return;
					if(lan.id==lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 when the combo is empty or nothing is chosen, which btnOk_Click rejects.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			//取得ComboBox当前选中的语言方向的ID
			int intResult = -1;
			if(cbx.Items.Count>0)
			{
				model.Language lan = null;
				try
				{
					lan = cbx.SelectedItem as model.Language;
				}
				catch{}
				if(lan!=null)
				{
					intResult = lan.id;
				}
			}

			return intResult;
		}

		#endregion

		#region events
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Preview rereads the file named by FileName and replaces Sents; the record label is set
		/// after the finally block so it shows the new count.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.Sents = GetSentsFromCyraren25File(this.FileName);
				this.Refresh();

				this.AddSentsToListView(this.Sents, this.lvSents, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			this.SetRecordLabel(this.Sents.Length);
		}

		/// <summary>
		/// Checks run in order and each failure returns before anything is imported: there must be
		/// sentences, both languages must be chosen, then a domain.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			//开始导入记录
			if(this.Sents.Length<1)
			{
				MessageBox.Show("没有数据可以导入！","提示信息",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			this.SourceLan = this.GetSelectLanId(this.cbxSourceLan);
			this.TargetLan = this.GetSelectLanId(this.cbxTargetLan);
			if(this.SourceLan<1 || this.TargetLan<1)
			{
				MessageBox.Show("必须正确指定语言方向！","提示信息",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			this.Domain = this.GetSelectDomainId(this.cbxDomain);
			if(this.Domain<1)
			{
				MessageBox.Show("必须指定一个专业！","提示信息",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// A non-empty subdomain must pass Share.CheckSubDomain; when it does, it is written
			// into every Sent before import, not just the previewed rows.
			string subDomain = this.edtSubDomain.Text.Trim();
			if(subDomain.Length>0)
			{
				if(!Share.CheckSubDomain(subDomain, true))
				{
					return;
				}
				Share.SetSentsSubDomain(this.Sents, subDomain);
			}

			ImportSentsToDB(this.Sents, this.DB, this.Domain);
		}

		/// <summary>
		/// Copies FileName into the text box for display, parses and previews the file, then fills
		/// the combos; InitLanguageAndDomain runs last and needs DB already set.
		/// </summary>
		private void frmBatchImportForText_Load(object sender, System.EventArgs e)
		{
			this.edtFileName.Text = this.FileName;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				this.Refresh();
				this.Sents = GetSentsFromCyraren25File(this.FileName);
				this.Refresh();

				this.AddSentsToListView(this.Sents, this.lvSents, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			this.SetRecordLabel(this.Sents.Length);
			this.InitLanguageAndDomain();

		}
		#endregion

		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Enables the clear item only when the list has rows.
		/// </summary>
		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			this.pmiClearPreviewData.Enabled = (this.lvSents.Items.Count>0);
		}

		/// <summary>
		/// Only empties the preview list; Sents keeps every parsed sentence, so OK still imports
		/// them all.
		/// </summary>
		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			this.lvSents.Items.Clear();
		}
	}
}
