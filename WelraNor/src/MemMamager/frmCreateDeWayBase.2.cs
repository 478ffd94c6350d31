/*
 * Builds a reversed copy of the memory database held by Engine. It takes a new name, copies the
 * engine's file into the data\mem folder under that name, and opens the copy as a new engine. It
 * then swaps the source and meaning columns through a temporary column and swaps the language
 * codes. Engine must be set before OK is clicked. On success the new engine is registered,
 * AddFinished subscribers receive it, and the dialog closes with DialogResult.OK; when opening,
 * updating or indexing the copy reports failure, the copied file is deleted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using MemEngine;

namespace WelraNor.MemMamager
{
	public class frmCreateDeWayBase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.TextBox edtNewName;

		/// <summary>
		/// Add a handle
		/// </summary>
		public delegate void AddHandle(object sender, AddEventArgs e);  
		/// <summary>
		/// Add handle event
		/// </summary>
		public event AddHandle AddFinished
		{
			// Synchronized locks the form instance, so concurrent subscribe and unsubscribe calls
			// each update the ad delegate in turn.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				ad += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				ad -= value;
			}
		}
		/// <summary>
		/// Memory engine
		/// </summary>
		public MemEngine.MemEngine Engine = null;
		/// <summary>
		/// Designer variable
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// AddHandle
		/// </summary>
		private AddHandle ad = null;
		/// <summary>
		/// AddEventArgs class
		/// </summary>
		public class AddEventArgs: EventArgs
		{
			/// <summary>
			/// ctor
			/// </summary>
			/// <param name="engine">engine object</param>
			public AddEventArgs(MemEngine.MemEngine engine)
			{
				_engine = engine;
			}
            /// <summary>
            /// engine
            /// </summary>
			public MemEngine.MemEngine Engine
			{
				get{return _engine;}
			}
            /// <summary>
            /// engine
            /// </summary>
            private MemEngine.MemEngine _engine;
		}
		
		/// <summary>
		/// ctor
		/// </summary>
		public frmCreateDeWayBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlMain = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.gbxMain = new System.Windows.Forms.GroupBox();
            this.edtNewName = new System.Windows.Forms.TextBox();
            this.pnlMain.SuspendLayout();
            this.gbxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.gbxMain);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(346, 127);
            this.pnlMain.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(252, 92);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(148, 92);
            this.btnOk.Name = "btnOk";
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbxMain
            // 
            this.gbxMain.Controls.Add(this.edtNewName);
            this.gbxMain.Location = new System.Drawing.Point(20, 15);
            this.gbxMain.Name = "gbxMain";
            this.gbxMain.Size = new System.Drawing.Size(308, 65);
            this.gbxMain.TabIndex = 2;
            this.gbxMain.TabStop = false;
            this.gbxMain.Text = "反向库名称";
            // 
            // edtNewName
            // 
            this.edtNewName.Location = new System.Drawing.Point(51, 26);
            this.edtNewName.MaxLength = 100;
            this.edtNewName.Name = "edtNewName";
            this.edtNewName.Size = new System.Drawing.Size(200, 21);
            this.edtNewName.TabIndex = 5;
            this.edtNewName.Text = "";
            // 
            // frmAddExtDatabase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 127);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddExtDatabase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "生成反向库";
            this.pnlMain.ResumeLayout(false);
            this.gbxMain.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">true if disposing, otherwise false</param>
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
		/// <summary>
		/// Close the form when cancel button clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Add a memory
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// The file at Engine.WholeName is the source of the copy, so Engine must be non-null
			// here.
			string oldname = this.Engine.WholeName;
			string newname = this.edtNewName.Text.Trim();
			if (newname.Length < 1)
			{
				MessageBox.Show("库名称不能为空,请检查！", "提示信息",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			//增加扩展名验证
			if (newname.IndexOf(".")>-1)
			{
				// A name containing any dot must end in .mem, compared case-insensitively: "a.b"
				// is rejected, "x.MEM" is kept as typed, and "Rev" becomes "Rev.mem".
				if(!newname.ToLower().EndsWith(".mem"))
				{
					MessageBox.Show("库文件名称后缀必须为\".mem\",请检查！", "提示信息",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			else
			{
				newname += ".mem";
			}

			// The duplicate check below compares only the file name with registered engines, not
			// this folder.
			string newpath = Global.CurrentAppPath + @"\data\mem\";
			
			// 如果已存在该名称,提示
			if (GlobalEngines.memEngines.GetEngineByName(newname)!=null)
			{
				MessageBox.Show("已存在一个相同名称的库,请重新定义名称！", "提示信息",  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;				
			}

			try
			{
				// The copy does not overwrite, so an unregistered file of that name in the data
				// folder is kept and the copy fails.
				File.Copy(oldname, newpath + newname, false);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "提示信息",  MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			MemEngine.MemEngine engine = null;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				engine = new MemEngine.MemEngine(Global.LanguageInfoList, newpath + newname, false);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// An engine that fails to initialise leaves no file behind, because the copy is
			// deleted before returning.
			if (!engine.IsInited)
			{
				MessageBox.Show("生成反向库失败！", "提示信息",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				File.Delete(newpath + newname);
				return;
			}
			string strexsql = "alter table data add column tempcol MEMO";
			bool re = engine.ExecuteSQL(strexsql);
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// tempcol buffers meaning, so the three updates swap the two columns: a row with
				// source "cat" and meaning "chat" ends with source "chat" and meaning "cat".
				strexsql = "update data set tempcol = meaning";
				bool re1 = engine.ExecuteSQL(strexsql);

				strexsql = "update data set meaning = source";
				bool re2 = engine.ExecuteSQL(strexsql);
			
				strexsql = "update data set source = tempcol";
				bool re3 = engine.ExecuteSQL(strexsql); 

				// The data rows get the opposite language codes, read from this.Engine: the new
				// source is the old target and the new target is the old source.
				strexsql = "update data set sourcelanguage = " + this.Engine.TargetLanguage.ToString();
				bool re4 = engine.ExecuteSQL(strexsql); 

				strexsql = "update data set targetlanguage = " + this.Engine.SourceLanguage.ToString();
				bool re5 = engine.ExecuteSQL(strexsql);

				// After the swap, tempcol is overwritten with a single space in every row; the
				// column itself stays in the table.
				strexsql = string.Format("update data set tempcol = '{0}'", " ");
				bool re8 = engine.ExecuteSQL(strexsql);

				// Only the three column updates and the two language updates decide failure; the
				// results of adding and clearing tempcol are not tested.
				if (!re1 || !re2 || !re3 || !re4 || !re5)
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show("生成反向库失败！", "提示信息",  MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					File.Delete(newpath + newname);
					return;
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			
			// The engine's own language settings are swapped to match the rows updated above.
			engine.SetSourceLanguage(this.Engine.TargetLanguage);
			engine.SetTargetLanguage(this.Engine.SourceLanguage);
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The engine is reloaded after the table edits and before indexing; an exception
				// from either step deletes the copied file.
				engine.ReLoadEngine();
				engine.MakeIndex();
			}
			catch (Exception ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message, "提示信息",  MessageBoxButtons.OK, MessageBoxIcon.Error);
				File.Delete(newpath + newname);
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// The engine is registered only after it has been reloaded and indexed.
			GlobalEngines.memEngines.AddEngine(engine);
			MessageBox.Show("生成完毕！", "提示信息",  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			// Subscribers receive the newly built engine, not this.Engine.
			if(ad!=null)
				ad(this, new AddEventArgs(engine));
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
