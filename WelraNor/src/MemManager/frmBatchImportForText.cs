/*
 * Reads a text file of source and translation pairs into an array of model.Sent, previews up to
 * 100 of them in a list view, and passes the whole array with the chosen language and domain ids
 * to frmBatchImportProgress. The caller sets FileName and DB, and SourceLan and TargetLan when DB
 * fixes a language, before showing the form, because Load parses the file and then builds the
 * combo boxes from them. The preview button parses the file again with the current encoding and
 * separator and replaces Sents. The progress dialog's finished, error and canceled events all lead
 * to DoImportFinishedHandle, which raises this form's ImportFinished.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using model;


namespace WelraNor.MemManager
{
	public class frmBatchImportForText : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds every parsed pair, not just the previewed rows, and btnOk_Click imports all of it;
		/// it starts as an empty array so the Length checks never meet null.
		/// </summary>
		public model.Sent[] Sents = new model.Sent[0];
		public model.Database DB = null;
		public int SourceLan = 0;
		public int TargetLan = 0;
		/// <summary>
		/// -1 means no domain chosen; btnOk_Click refuses any value below 1.
		/// </summary>
		public int Domain = -1;
		public string FileName = "";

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
		/// Backing delegate for ImportFinished; handlers are chained with Delegate.Combine and
		/// dropped with Delegate.Remove, and it is null while none are attached.
		/// </summary>
		private ImportHandle importFinishedHandler = null;


		public delegate void ImportHandle(object sender, EventArgs e);

		public event ImportHandle ImportFinished
		{
			add	    
			{
				importFinishedHandler = (ImportHandle) System.Delegate.Combine(importFinishedHandler, value);
			}

			remove	
			{
				importFinishedHandler = (ImportHandle) System.Delegate.Remove(importFinishedHandler, value);
			}
		}

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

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
			this.Load += new System.EventHandler(frmBatchImportForText_Load);
			this.pnlMain.ResumeLayout(false);
			this.gbxExportAs.ResumeLayout(false);
			this.gbxDataView.ResumeLayout(false);
			this.gbxFileOptions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns the cbxFileCode index: 0 (UTF-8) when both language ids are 2 or less, otherwise
		/// 1 (Unicode).
		/// </summary>
		private int GetFileDefCodeIndex()
		{
			if( SourceLan <= 2 && TargetLan <= 2)// 属于UTF-8类的,原来是使用默认编码,没有指定编码
			{
				return 0;
			}
			else                                 // Unicode类,需要指定
			{
				return 1;
			}
		}

		/// <summary>
		/// Tab is the fallback, so with the custom option checked and an empty box the result is
		/// tab; button1_Click blocks that case before parsing.
		/// </summary>
		private char GetSplitChar()
		{
			char c = '\t';

			if( rbtnTab.Checked)
			{
				c = '\t';
			}
			else if( rbtnOther.Checked)
			{
				if( edtSplitChar.Text.Length == 1)
				{
					c = edtSplitChar.Text[0];
				}
			}

			return c;
		}

		/// <summary>
		/// The fileCodeIndex follows the cbxFileCode item order UTF-8, Unicode, ANSI; any other
		/// index, such as -1 with nothing selected, keeps UTF-8. A missing file gives an empty
		/// array.
		/// </summary>
		private model.Sent[] GetSentsFromTextFile(string fileName, int fileCodeIndex, char splitChar)
		{
			if( !IsFileExists( fileName)) return new model.Sent[0];

			ArrayList arr = new ArrayList();
			model.Sent sent = null;
			Encoding enc = Encoding.UTF8;

			if( fileCodeIndex == 0)
			{
				enc = Encoding.UTF8;
			}
			else if( fileCodeIndex == 1)
			{
				enc = Encoding.Unicode;
			}
			else if( fileCodeIndex == 2)
			{
				enc = Encoding.Default;
			}

			StreamReader sr = new StreamReader(fileName, enc);

			try
			{
				string sLine = "";
				string source = "";
				string meaning = "";
				int len = 0;

				while( null != (sLine = sr.ReadLine()))
				{
					// Trimming also strips tabs at the ends, so with a tab separator the line
					// "\tfoo" becomes "foo", has no separator and is skipped.
					sLine = sLine.Trim();
					len = sLine.Length;

					if( len > 0)
					{
						// Splits at the first separator only: "a|b|c" gives source "a" and meaning
						// "b|c". Lines without a separator, or with either side empty after
						// trimming, are dropped.
						source = Get1String(sLine, splitChar).Trim();
						meaning = Get2String(sLine, splitChar).Trim();

						if( source.Length > 0 && meaning.Length > 0)
						{
							sent = new model.Sent();
							sent.Source = source;
							sent.Meaning = meaning;
							arr.Add( sent);
						}
					}
				}
			}
			catch
			{
			}
			finally
			{
				if( sr != null) sr.Close();
			}

			model.Sent[] arrSents = new model.Sent[arr.Count];
			for( int i = 0; i < arr.Count; i++)
			{
				arrSents[i] = (model.Sent)arr[i];
			}
			return arrSents;
		}

		/// <summary>
		/// 把句子数组显示在ListView上。
		/// </summary>
		/// <param name="sents"></param>
		/// <param name="lv"></param>
		/// <param name="top"></param>
		public void AddSentsToListView(model.Sent[] sents, ListView lv, int top)
		{
			// Rows are numbered from 1 and each row's Tag keeps its Sent. The break after the row
			// at index top-1 means top = 100 shows rows 1 to 100, and any top of 1 or less still
			// shows one row.
			lv.Items.Clear();
			if( sents == null || lv == null) return;
			model.Sent sent = null;
			ListViewItem sitem = null;

			for(int i = 0; i < sents.Length; i++)
			{
				sent = sents[i];
				sitem = lv.Items.Add( (i+1).ToString());
				sitem.Tag = sent;
				sitem.SubItems.Add( sent.Source);
				sitem.SubItems.Add( sent.Meaning);
				sitem.SubItems.Add("");

				if( i >= top - 1) break;
			}
		}

		private void SetRecordLabel(int count)
		{
			lblRecord.Text = "共有"+ count + "条记录";
			// Hidden when the count is 0.
			lblRecord.Visible = count > 0;
		}

		/// <summary>
		/// 导入数据到数据库中。
		/// </summary>
		/// <param name="sents"></param>
		/// <param name="db"></param>
		/// <param name="domain"></param>
		private void ImportSentsToDB(model.Sent[] sents, model.Database db, int domain)
		{
			frmBatchImportProgress f = new frmBatchImportProgress();
			f.SetSents(Sents);
			f.SetDB(DB);
			f.SourceLan = SourceLan;
			f.TargetLan = TargetLan;
			f.Domain = Domain;

			f.ImportFinished += new frmBatchImportProgress.ImportHandle(DoImportFinished);
			f.ImportCanceled += new frmBatchImportProgress.ImportHandle(DoImportCanceled);
			f.ErrorHandle += new frmBatchImportProgress.ImportHandle(DoImportErrorHandle);

			f.ShowDialog();
			f.Dispose();
		}

		/// <summary>
		/// 初始化语言和专业数据
		/// </summary>
		private void InitLanguageAndDomain()
		{
			// When DB has a fixed language (id 1 or more), the combo box lists only the language
			// found for the SourceLan or TargetLan field, so the caller must set those to match.
			// No item is selected here, so GetSelectLanId returns -1 until the user picks one.
			model.Language[] lans = Global.Languages;
			model.Domain[] domains = Global.Domains;
			
			model.Language sLan = Global.GetLanguageById( SourceLan);
			model.Language tLan = Global.GetLanguageById( TargetLan);
			model.Domain dom = Global.GetDomainById( Domain);

			if( DB.SourceLanguage < 1)
			{
				AddLanguagesToComboBox( lans, cbxSourceLan, true);
			}
			else
			{
				AddLanguageToComboBox( sLan, cbxSourceLan, true);
			}

			if( DB.TargetLanguage < 1)
			{
				AddLanguagesToComboBox( lans, cbxTargetLan, true);
			}
			else
			{
				AddLanguageToComboBox( tLan, cbxTargetLan, true);
			}

			AddDomainsToCombox( domains, cbxDomain, true);
		}
		#region 处理句子导入完毕事件
		private void DoImportFinished(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
		}		

		private void DoImportErrorHandle(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
			MessageBox.Show("导入过程中发生错误！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Stop);
		}

		private void DoImportCanceled(object sender, System.EventArgs e)
		{
			DoImportFinishedHandle();
		}

		/// <summary>
		/// Raised for finished, failed and canceled imports alike, so subscribers cannot tell the
		/// outcomes apart.
		/// </summary>
		private void DoImportFinishedHandle()
		{
			if( importFinishedHandler != null)
			{
				importFinishedHandler( this, EventArgs.Empty);
			}

			try
			{
			}
			catch{}
		}
		#endregion

		/// <summary>
		/// 检测指定的文本文件名对应的文件是否存在。
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool IsFileExists(string fileName)
		{
			bool b = false;
			if( fileName == null) return false;
			if( fileName.Length < 1) return false;
			
			try
			{
				b = File.Exists( fileName);
			}
			catch
			{
				b = false;
			}

			return b;
		}

		/// <summary>
		/// 设置文件为可写。
		/// </summary>
		/// <param name="fileName"></param>
		public void SetFileCanWrite(string fileName)
		{
			if( !IsFileExists( fileName)) return;

			try
			{
				FileInfo file = new FileInfo( fileName);
				FileAttributes fa = file.Attributes;

				// The subtraction happens only when the ReadOnly bit is set, so it removes exactly
				// that flag and keeps the other attributes; failures are ignored.
				if( (fa & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					fa -= FileAttributes.ReadOnly;
					File.SetAttributes( fileName, fa);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// 获取文件的字节大小。
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public Int64 GetFileSize(string fileName)
		{
			Int64 n = 0;
			if( fileName == null) return 0;
			if( fileName.Length < 1) return 0;
			

			try
			{
				FileInfo fileInfo = new FileInfo( fileName);
				if( !fileInfo.Exists) return 0;
				n = fileInfo.Length;
			}
			catch
			{
				n = 0;
			}

			return n;
		}

		/// <summary>
		/// Text before the first split char, or "" when there is none; "a|b|c" gives "a".
		/// </summary>
		public string Get1String(string value, char split)
		{
			string s = value;
			if( value == null) return "";
			if( value.Length < 1) return "";

			int i = value.IndexOf( split);
			if( i < 0) return "";

			s = value.Substring(0, i);
			return s;
		}

		/// <summary>
		/// Text after the first split char, later separators included; "a|b|c" gives "b|c", and ""
		/// when there is none.
		/// </summary>
		public string Get2String(string value, char split)
		{
			string s = value;
			if( value == null) return "";
			if( value.Length < 1) return "";

			int i = value.IndexOf( split);
			if( i < 0) return "";

			s = value.Substring( i + 1);
			return s;
		}

		public void AddDomainsToCombox(model.Domain[] domians, ComboBox cbx, bool bClear)
		{
			// An empty array returns before clearing, so existing items stay even when bClear is
			// true.
			if( domians == null || cbx == null) return;
			if( domians.Length < 1) return;

			// Items are shown by their "name" member.
			cbx.DisplayMember = "name"; //内部字段

			if( bClear) cbx.Items.Clear();

			cbx.Items.AddRange( domians);
		}


		/// <summary>
		/// Selects the first item whose id matches. If none matches, the selection is left
		/// unchanged, and if the first item is not a Domain the method returns at once.
		/// </summary>
		public void SelectDomainItemById(ComboBox cbx, int id)
		{
			if( cbx.Items.Count > 0)
			{
				model.Domain d = null;

				for (int i = 0; i < cbx.Items.Count; i ++)
				{
					try
					{
						d = (model.Domain)cbx.Items[i];
					}
					catch{}

					if( d == null) return;//类型有误

					if( d.id == id)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 when the box is empty, nothing is selected or the selection is not a Domain.
		/// </summary>
		public int GetSelectDomainId(ComboBox cbx)
		{
			int id = -1;

			if( cbx.Items.Count > 0)
			{
				model.Domain d = null;

				try
				{
					d = (model.Domain)cbx.SelectedItem;
				}
				catch{}

				if( d != null)
				{
					id = d.id;
				}
			}

			return id;
		}

		public void AddLanguagesToComboBox(model.Language[] lans, ComboBox cbx, bool bClear)
		{
			if( lans == null || cbx == null) return;
			if( lans.Length < 1) return;

			cbx.DisplayMember = "name"; //内部字段

			if( bClear) 
			{
				cbx.Items.Clear();
			}

			cbx.Items.AddRange( lans);
		}

		public void AddLanguageToComboBox(model.Language lan, ComboBox cbx, bool bClear)
		{
			if( lan == null || cbx == null) return;

			cbx.DisplayMember = "name"; //内部字段

			if( bClear) 
			{
				cbx.Items.Clear();
			}

			cbx.Items.Add( lan);
		}



		/// <summary>
		/// Works like SelectDomainItemById but for model.Language items.
		/// </summary>
		public void SelectLanguageItemByLanId(ComboBox cbx, int lanId)
		{
			if( cbx.Items.Count > 0)
			{
				model.Language lan = null;

				for (int i = 0; i < cbx.Items.Count; i ++)
				{
					try
					{
						lan = (model.Language)cbx.Items[i];
					}
					catch{}

					if( lan == null) return;//类型有误

					if( lan.id == lanId)
					{
						cbx.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 when the box is empty or nothing is selected; btnOk_Click treats any id below
		/// 1 as unset.
		/// </summary>
		public int GetSelectLanId(ComboBox cbx)
		{
			int lanId = -1;

			if( cbx.Items.Count > 0)
			{
				model.Language lan = null;

				try
				{
					lan = (model.Language)cbx.SelectedItem;
				}
				catch{}

				if( lan != null)
				{
					lanId = lan.id;
				}
			}

			return lanId;
		}

		#region 事件响应定义
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Preview handler: it parses the whole file again and replaces Sents even when the new
		/// result is empty, so a wrong separator leaves nothing to import.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if( rbtnOther.Checked)
			{
				if( edtSplitChar.Text.Length < 1)
				{
					MessageBox.Show("必须输入分隔符！请检查。", "提示信息",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				Sents = GetSentsFromTextFile( FileName, cbxFileCode.SelectedIndex, GetSplitChar());
				// Repaints the form before the list view is filled, while the wait cursor shows.
				this.Refresh();
				AddSentsToListView( Sents, lvSents, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			
			SetRecordLabel( Sents.Length);
		}

		/// <summary>
		/// Checks run in this order: pairs exist, both languages chosen, domain chosen, then the
		/// optional sub-domain. Each failure shows a message or returns without importing.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if( Sents.Length < 1)
			{
				MessageBox.Show("没有数据可以导入！", "提示信息",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			SourceLan = GetSelectLanId( cbxSourceLan);
			TargetLan = GetSelectLanId( cbxTargetLan);
			if( SourceLan < 1 || TargetLan < 1)
			{
				MessageBox.Show("必须正确指定语言方向！", "提示信息",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			Domain = GetSelectDomainId( cbxDomain);
			if( Domain < 1)
			{
				MessageBox.Show("必须指定一个专业！", "提示信息",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			string subdomain = edtSubDomain.Text.Trim();
			if( subdomain.Length > 0)
			{
				// A false result from Share.CheckSubDomain stops the import; otherwise the
				// sub-domain is applied to Sents before the import.
				if( ! Share.CheckSubDomain( subdomain, true))
				{
					return;
				}

				Share.SetSentsSubDomain( Sents, subdomain);
			}

			ImportSentsToDB( Sents, DB, Domain);
		}

		private void frmBatchImportForText_Load(object sender, System.EventArgs e)
		{
			// The first parse always uses UTF-8, and with the default custom separator "|"; other
			// encodings need the preview button.
			cbxFileCode.SelectedIndex = 0;

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				this.Refresh();
				Sents = GetSentsFromTextFile( FileName, cbxFileCode.SelectedIndex, GetSplitChar());
				this.Refresh();
				AddSentsToListView( Sents, lvSents, 100);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			
			SetRecordLabel( Sents.Length);

			// Runs after parsing, and reads DB.SourceLanguage and DB.TargetLanguage, so DB must be
			// set before the form loads.
			InitLanguageAndDomain();
		}

		private void rbtnOther_CheckedChanged(object sender, System.EventArgs e)
		{
			if( rbtnOther.Checked)
			{
				edtSplitChar.Focus();
			}
		}

		private void contextMenu1_Popup(object sender, System.EventArgs e)
		{
			pmiClearPreviewData.Enabled = lvSents.Items.Count > 0;		
		}

		private void pmiClearPreviewData_Click(object sender, System.EventArgs e)
		{
			// Clears only the list view; Sents is kept, so btnOk_Click still imports the parsed
			// pairs.
			lvSents.Items.Clear();
		}

		private void edtSplitChar_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a non-blank character selects the custom option; clearing the box does not
			// switch back to tab.
			if( edtSplitChar.Text.Trim() != "")
			{
				rbtnOther.Checked = true;
			}
		}
		#endregion
	}
}
