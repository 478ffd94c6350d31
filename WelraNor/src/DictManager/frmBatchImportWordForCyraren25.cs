/*
 * Reads a caret-delimited dictionary file into Word objects, previews up to the first 100 in a
 * list, and on Start passes them to a progress dialog that writes them to the database. The caller
 * must set FileName and DB before the form loads, because Load parses FileName and then reads DB's
 * language settings to fill the combo boxes. Start checks the selected languages, domain and
 * optional sub-domain, and copies them into the public fields that the import reads. The progress
 * dialog's finish, cancel and error events all end in this form's own ImportFinished event.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using model;

namespace WelraNor.DictManager
{
	/// <summary>
	/// frmBatchImportWordForCyraren25 的摘要说明。
	/// </summary>
	public class frmBatchImportWordForCyraren25 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ListView lvWords;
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
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmBatchImportWordForCyraren25()
		{
			InitializeComponent();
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
			this.lvWords = new System.Windows.Forms.ListView();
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
			this.gbxFile.Location = new System.Drawing.Point(21, 13);
			this.gbxFile.Name = "gbxFile";
			this.gbxFile.Size = new System.Drawing.Size(497, 71);
			this.gbxFile.TabIndex = 29;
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
			this.lblFileName.Location = new System.Drawing.Point(27, 31);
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
			this.lblNote.Location = new System.Drawing.Point(246, 60);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(234, 44);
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
			this.lblTargetLan.Location = new System.Drawing.Point(250, 28);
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
			this.lblSourceLan.Location = new System.Drawing.Point(30, 27);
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
			this.lblDomain.Location = new System.Drawing.Point(41, 57);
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
			this.gbxDataView.Controls.Add(this.lvWords);
			this.gbxDataView.Location = new System.Drawing.Point(20, 98);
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
			this.lvWords.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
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
			this.edtSubDomain.Location = new System.Drawing.Point(72, 84);
			this.edtSubDomain.MaxLength = 16;
			this.edtSubDomain.Name = "edtSubDomain";
			this.edtSubDomain.Size = new System.Drawing.Size(152, 21);
			this.edtSubDomain.TabIndex = 26;
			this.edtSubDomain.Text = "";
			// 
			// lblSubDomain
			// 
			this.lblSubDomain.AutoSize = true;
			this.lblSubDomain.Location = new System.Drawing.Point(28, 86);
			this.lblSubDomain.Name = "lblSubDomain";
			this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
			this.lblSubDomain.TabIndex = 25;
			this.lblSubDomain.Text = "子专业";
			this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// frmBatchImportWordForCyraren25
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(538, 463);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBatchImportWordForCyraren25";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "从Yaxin2.5库文件导入";
			this.Load += new System.EventHandler(this.frmBatchImportWordForCyraren25_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxFile.ResumeLayout(false);
			this.gbxExportAs.ResumeLayout(false);
			this.gbxDataView.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Holds every parsed word, not just the up to 100 shown in the preview; Start imports this
		/// whole array, and it is replaced each time the file is parsed.
		/// </summary>
		public Word[] Words = new Word[0];
		/// <summary>
		/// Must be non-null before Load, because InitLanguageAndDomain reads its SourceLanguage and
		/// TargetLanguage.
		/// </summary>
		public model.Database DB = null;
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// Stays -1 until Start reads the domain combo; any id below 1 is refused there.
		/// </summary>
		public int Domain = -1;
		public string FileName = "";
		public delegate void ImportHandle(object sender, EventArgs e);
		public event ImportHandle ImportFinished;
		
		private int GetFileDefCodeIndex()
		{
			// Returns 0 only when both language ids are 2 or less, for example 1 and 2 give 0,
			// while 1 and 3 give 1.
			if ((SourceLan <= 2) && (TargetLan <= 2))
			{
				return 0;
			}
			else
			{
				return 1;
			}
		}

		private char GetSplitChar()
		{
			return '^';
		}

		private Word[] GetWordsFromCyraren25File(string fileName)
		{
			// A null, empty or missing path yields an empty array rather than an exception.
			if (!IsFileExists(fileName)) return new Word[0];
			ArrayList a=new ArrayList();
			Word aWord=null;
			// Encoding.Default is the system's ANSI code page, so the file must be saved in that
			// encoding for the meanings to decode.
			Encoding aEncoding = Encoding.Default;
			StreamReader aStr=new StreamReader(fileName,aEncoding);
			char splitChar=GetSplitChar();
			char c2='|';
			string[] a2=null;

			string s,s0,s1,s2;
			int i2,i3;
			try
			{
				//1AIM^^^^^7|adhesive stripper/cleaner^]与粘合剂有关^^^2
				s=null;
				i2=0;
				while ((s=aStr.ReadLine())!=null)
				{
					s=s.Trim();
					i2=s.Length;
					
					if (i2>0)
					{
						// The part before the first '^' becomes the headword. For
						// "word^m1|ab]m2^rest", s0 is "word" and s2 is "m1|ab]m2^rest".
						s0=Get1String(s,splitChar).Trim();
						s2=Get2String(s,splitChar).Trim();
						// Skips the line when there is no second '^' or the second field is empty,
						// because then s2 starts with '^'.
						if ((s2.IndexOf(splitChar)<1))
						{
							continue;
						}
						if ((s0.Length>0) && (s2.Length>0) )
						{
							s1=Get1String(s2,splitChar).Trim();
							if (s1.Length<1)
							{
								continue;
							}
							// The second field can hold several meanings separated by '|'. Each
							// one becomes its own Word with the same Name, and duplicates are
							// kept.
							a2=s1.Split(c2);
							if (a2.Length<1)
							{
								continue;
							}
							for (i3=0; i3<a2.Length; i3++)
							{
								s2=a2[i3].Trim();
								// Keeps only the text after ']' when ']' sits at index 2 or later.
								// In the example, "ab]m2" becomes "m2" and "m1" is kept as is, so
								// the line yields two words.
								if (s2.IndexOf(']')>1) s2=Get2String(s2,']');
								if (s2.Length>0)
								{
									aWord=new Word();
									aWord.Name=s0;
									aWord.Meaning=s2;
									a.Add(aWord);
								}
							}
						}
					}
				}
			}
			catch
			{ 
			}
			finally
			{
				if (aStr!=null)
				{
					aStr.Close();
				}
			}

			Word[] aWords=new Word[a.Count];
			for (i3=0; i3<a.Count; i3++)
			{
				aWords[i3]=(Word)a[i3];
			}
			return aWords;
		}

		public void AddWordsToListView( Word[] words,ListView lv, int top)
		{
			// The list is cleared before the null check, so a null words array leaves the view
			// empty.
			lv.Items.Clear();
			if ((words==null) || (lv==null))
				return;
			Word aWord=null;
			ListViewItem anItem=null;
			for (int i=0;i<words.Length; i++)
			{
				aWord=words[i];
				anItem=lv.Items.Add((i+1).ToString());
				anItem.Tag=aWord;
				anItem.SubItems.Add(aWord.Name);
				anItem.SubItems.Add(aWord.Meaning);
				anItem.SubItems.Add("");
				// Stops after index top-1, so top=100 shows rows 1 to 100. A top of 0 or less
				// still shows the first row.
				if (i>=top-1)
				{
					return;
				}
			}
		}

		private void SetRecordLabel(int count)
		{
			lblRecord.Text="共有"+count.ToString()+"条记录";
			// The label is shown for every count, including 0 and 1.
			lblRecord.Visible = true;
		}

		/// <summary>
		/// 写入库的进度窗口（词典）
		/// </summary>
		protected virtual frmBatchImportProgress NewProgressForm()
		{
			// A derived form can override this to supply another progress dialog, and
			// ImportWordsToDB uses whatever is returned.
			return new frmBatchImportProgress();
		}

		private void ImportWordsToDB(Word[] words ,Database db,int domain)
		{
			// Reads the form's Words, DB, SourceLan, TargetLan and Domain fields, not the method's
			// arguments, so btnOk_Click sets those fields before calling.
			frmBatchImportProgress frm=this.NewProgressForm();
			frm.SetWords(this.Words);
			frm.SetDB(this.DB);
			frm.SourceLan=this.SourceLan;
			frm.TargetLan=this.TargetLan;
			frm.Domain=this.Domain;
			frm.ImportFinished+=new WelraNor.DictManager.frmBatchImportProgress.ImportHandle(this.DoImportFinished);
			frm.ImportCanceled+=new WelraNor.DictManager.frmBatchImportProgress.ImportHandle(this.DoImportCanceled);
			frm.ErrorHandle+=new WelraNor.DictManager.frmBatchImportProgress.ImportHandle(this.DoImportErrorHandle);
			// The handlers below run while this modal dialog is open, and the dialog is disposed
			// once it closes.
			frm.ShowDialog();
			frm.Dispose();
		}

		private void InitLanguageAndDomain()
		{
			Language[] _Languages=Global.Languages;
			Domain[] _Domains=Global.Domains;
			
			Language aLanguage=Global.GetLanguageById(this.SourceLan);
			Language bLanguage=Global.GetLanguageById(this.TargetLan);
			Domain aDomain=Global.GetDomainById(this.Domain);
			
			// With no language fixed in the database, every language is offered. Otherwise only
			// the language found for this.SourceLan is listed. If that lookup returns null, the
			// combo stays empty and Start then refuses the language pair.
			if (this.DB.SourceLanguage<1)
			{
				AddLanguagesToComboBox(_Languages,cbxSourceLan,true);
			}
			else
			{
				AddLanguageToComboBox(aLanguage,cbxSourceLan,true);
			}
			if (this.DB.TargetLanguage<1)
			{
				AddLanguagesToComboBox(_Languages,cbxTargetLan,true);
			}
			else
			{
				AddLanguageToComboBox(bLanguage,cbxTargetLan,true);
			}

			// Every domain is listed and none is preselected, so the user must choose one before
			// Start is accepted.
			AddDomainsToCombox(_Domains,cbxDomain,true);
	
		}

		private void DoImportFinished(object sender, EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
		}
		private void DoImportErrorHandle(object sender, EventArgs e)
		{
			// An error also raises ImportFinished, so listeners cannot tell it apart from success.
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Hand);
		}		
		private void DoImportCanceled(object sender, EventArgs e)
		{
			// Cancelling raises ImportFinished too, but shows no message.
			DoImportFinishedHandle();
		}

		private void DoImportFinishedHandle()
		{
			if (ImportFinished!=null)
			{
				ImportFinished(this,EventArgs.Empty);
			}
		}

		public bool IsFileExists(string fileName)
		{
			bool aB=false;
			if (fileName==null)
				return false;
			if (fileName.Length<1)
				return false;
			// Exceptions from File.Exists are turned into false, so a failure reads the same as a
			// missing file.
			try
			{
				aB=File.Exists(fileName);
			}
			catch
			{ 
				aB=false;
			}
			return aB;
		}

		public void SetFileCanWrite(string fileName)
		{
			if (!IsFileExists(fileName))
			{
				return;
			}
			try
			{
				FileInfo f = new FileInfo(fileName);
				FileAttributes a= f.Attributes;
				if ((a & FileAttributes.ReadOnly)  == FileAttributes.ReadOnly)
				{
					// Subtraction clears only the ReadOnly bit here because the check above
					// ensures the bit is set. For example, ReadOnly|Archive (1+32=33) becomes
					// Archive (32).
					a-=FileAttributes.ReadOnly;
					File.SetAttributes(fileName,a);
				}
			}
			catch
			{ }
		}


		public long GetFileSize(string fileName)
		{
			long aL=0;
			if (fileName==null)
				return 0;
			if (fileName.Length<1)
				return 0;
			try
			{
				FileInfo aFileInfo=new FileInfo(fileName);
				if (!aFileInfo.Exists)
					return 0;
				// Returns 0 for a missing file, a bad path or an error, the same value an empty
				// file gives.
				aL=aFileInfo.Length;
			}
			catch
			{ 
				aL=0;
			}
			return aL;
		}
		
		public string Get1String(string value,char split)
		{
			string aStr=value;
			if (value==null)
				return "";
			if (value.Length<1)
				return "";
			// Splits at the first occurrence only: "a^b^c" gives "a" here and "b^c" from
			// Get2String. Both methods return "" when the separator is absent.
			int aPos=value.IndexOf(split);
			if (aPos<0)
				return "";
			aStr=value.Substring(0,aPos);
			return aStr;
		}

		public string Get2String(string value,char split)
		{
			string aStr=value;
			if (value==null)
				return "";
			if (value.Length<1)
				return "";
			int aPos=value.IndexOf(split);
			if (aPos<0)
				return "";
			aStr=value.Substring(aPos+1);
			return aStr;
		}


		public void AddDomainsToCombox(Domain[] domians,ComboBox cbx,bool bClear)
		{
			if ((domians==null) || (cbx==null))
				return;
			// An empty array leaves the combo as it was, even when bClear is true.
			if (domians.Length<1)
				return;
			cbx.DisplayMember="name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(domians);
		}

		public void SelectDomainItemById(ComboBox cbx,int id)
		{
			if (cbx.Items.Count>0)
			{
				Domain aDomain=null;
				for (int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						aDomain=(Domain)cbx.Items[i];
					}
					catch
					{ }
					// Stops the search at a null item. If no id matches, the current selection is
					// left unchanged.
					if (aDomain==null)
						return;
					if (aDomain.id==id)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}

		public int GetSelectDomainId(ComboBox cbx)
		{
			// Returns -1 when the combo is empty, nothing is selected, or the selected item is not
			// a Domain. Start treats that as no domain.
			int aId=-1;
			if (cbx.Items.Count>0)
			{
				Domain aDomain=null;
				try
				{
					aDomain=(Domain)cbx.SelectedItem;
				}
				catch
				{ }
				if (aDomain!=null)
				{
					aId=aDomain.id;
				}
			}
			return aId;
		}
		
		public void AddLanguagesToComboBox(Language[] lans,ComboBox cbx,bool bClear)
		{
			if ((lans==null) || (cbx==null))
				return;
			if (lans.Length<1)
				return;
			cbx.DisplayMember="name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.AddRange(lans);
		}

		public void AddLanguageToComboBox(Language lan,ComboBox cbx,bool bClear)
		{
			// A null language leaves the combo untouched, without clearing it.
			if ((lan==null) || (cbx==null))
				return;
			cbx.DisplayMember="name";
			if (bClear)
			{
				cbx.Items.Clear();
			}
			cbx.Items.Add(lan);
		}

		public void SelectLanguageItemByLanId(ComboBox cbx,int lanId)
		{
			if (cbx.Items.Count>0)
			{
				Language aLan=null;
				for (int i=0;i<cbx.Items.Count;i++)
				{
					try
					{
						aLan=(Language)cbx.Items[i];
					}
					catch
					{ }
					if (aLan==null)
						return;
					if (aLan.id==lanId)
					{
						cbx.SelectedIndex=i;
						break;
					}
				}
			}
		}

		public int GetSelectLanId(ComboBox cbx)
		{
			// Returns -1 when nothing is selected, so Start's check for ids below 1 also catches
			// an empty choice.
			int aId=-1;
			if (cbx.Items.Count>0)
			{
				Language aLan=null;
				try
				{
					aLan=(Language)cbx.SelectedItem;
				}
				catch
				{ }
				if (aLan!=null)
				{
					aId=aLan.id;
				}
			}
			return aId;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Re-parses the FileName field. Text typed into the file name box is not read back
				// here.
				Words=GetWordsFromCyraren25File(FileName);
				this.Refresh();
				AddWordsToListView(Words,lvWords,100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
			// Runs after the finally block, so the count is shown once the cursor has been
			// restored.
			SetRecordLabel(Words.Length);
			this.Refresh();		
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (Words.Length<1)
			{
				MessageBox.Show("没有数据可以导入！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			SourceLan=GetSelectLanId(cbxSourceLan);
			TargetLan=GetSelectLanId(cbxTargetLan);
			// The languages are checked before the domain, and the first failed check shows its
			// message and stops.
			if ((SourceLan<1) || (TargetLan<1))
			{
				MessageBox.Show("必须正确指定语言方向！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}
			
			Domain=GetSelectDomainId(cbxDomain);
			if (Domain<1)
			{
				MessageBox.Show("必须指定一个专业！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return;
			}

			string aSubDomain = edtSubDomain.Text.Trim();
			if (aSubDomain.Length > 0)
			{
				// A sub-domain is applied only when its text is non-empty and Share.CheckSubDomain
				// accepts it. Otherwise the import does not start.
				bool blnOK = Share.CheckSubDomain(aSubDomain, true);
				if (! blnOK) return;
				Share.SetWordsSubDomain(Words, aSubDomain);
			}
			
			ImportWordsToDB(Words,DB,Domain);
		}

		private void frmBatchImportWordForCyraren25_Load(object sender, System.EventArgs e)
		{
			this.edtFileName.Text=FileName;
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Repaints the form before the parse, which may be slow, so the dialog is visible
				// while the wait cursor shows.
				this.Refresh();
				Words=GetWordsFromCyraren25File(FileName);
				this.Refresh();
				AddWordsToListView(Words,lvWords,100);
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
			SetRecordLabel(Words.Length);
			
			// Runs last and depends on DB being set by the caller.
			InitLanguageAndDomain();
		}


		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{

		}



		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			// The clear item is enabled only while the preview has rows.
			pmiClearPreviewData.Enabled=lvWords.Items.Count>0;
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Clears only the preview rows. Words keeps every parsed word, so Start still imports
			// all of them.
			lvWords.Items.Clear();
		}

	}
}
