/*
 * Builds a reverse-direction memory from the database open in Engine. The OK handler checks the
 * new name and fixes up its ending, copies the database file into the application's data\mem
 * folder, opens the copy as a new MemEngine, and swaps the source and meaning columns and the two
 * language codes with SQL. It then reloads and indexes it, registers the engine globally, raises
 * AddFinished and closes with OK. A failure before registration deletes the copied file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ComLib;
using MemEngine;

namespace WelraNor.MemMamager
{
	/// <summary>
	/// frmCreateDeWayBase 的摘要说明。
	/// </summary>
	public class frmCreateDeWayBase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.TextBox edtNewName;
		/// <summary>
		/// Database to be reversed. It must be assigned before OK is pressed, because its WholeName
		/// is the file that gets copied and its languages are the ones swapped.
		/// </summary>
		public MemEngine.MemEngine Engine = null;
		// 声明一个新建完毕的代理以及相关事件类
		public delegate void AddHandle(object sender,AddEventArgs e);
		public event AddHandle AddFinished = null;
		/// <summary>
		/// Carries the newly created reverse engine to AddFinished subscribers.
		/// </summary>
		public class AddEventArgs : EventArgs
		{
			private MemEngine.MemEngine _engine = null;
			public AddEventArgs(MemEngine.MemEngine engine) 
			{ 
				_engine = engine;
			}
			public MemEngine.MemEngine Engine
			{
				get {return _engine;}
			}
		}
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmCreateDeWayBase()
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
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string dbName1 = Engine.WholeName;
			// The name is trimmed first, so input made only of whitespace counts as empty.
			string dbName2 = this.edtNewName.Text.Trim();
			if (dbName2.Length<1)
			{
				MessageBox.Show("库名称不能为空,请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// A name containing a dot must end in .mem, in any letter case; a name without a dot
			// gets .mem appended. So "fr-en" becomes "fr-en.mem", "fr-en.MEM" is kept and
			// "fr-en.txt" is rejected.
			if (dbName2.IndexOf(".")>-1)
			{
				if (!dbName2.ToLower().EndsWith(".mem"))
				{
					MessageBox.Show("库文件名称后缀必须为\".mem\",请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
			}
			else
			{
				dbName2 = dbName2 + ".mem";
			}
			string savePath = Global.CurrentAppPath + @"/data/mem/";
			// Only registered engines are checked here. The copy below passes overwrite false, so
			// an unregistered file with the same name in the folder is kept and the copy fails.
			if (GlobalEngines.memEngines.GetEngineByName(dbName2) != null)
			{
				MessageBox.Show("已存在一个相同名称的库,请重新定义名称！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			try
			{
				System.IO.File.Copy(dbName1,savePath + dbName2,false);
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			MemEngine.MemEngine engine = null;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				engine = new MemEngine.MemEngine(Global.LanguageInfoList,savePath+dbName2,false);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// If the engine fails to initialize, the copied file is removed so no half-made
			// database remains.
			if (!engine.IsInited)
			{
				MessageBox.Show("生成反向库失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				System.IO.File.Delete(savePath + dbName2);
				return;
			}
			//开始更新库结构
			string sql = "alter table data add column tempcol MEMO";
			engine.ExecuteSQL(sql);
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The swap goes through tempcol: meaning is saved there, then overwritten by
				// source, then the saved value becomes source. Reordering these steps would lose
				// one column.
				sql = "update data set tempcol = meaning";
				bool result1 = engine.ExecuteSQL(sql);
				sql = "update data set meaning = source";
				bool result2 = engine.ExecuteSQL(sql);
				sql = "update data set source = tempcol";
				bool result3 = engine.ExecuteSQL(sql);
				// The language codes come from the original engine, crossed over.
				sql = "update data set sourcelanguage = " + this.Engine.TargetLanguage.ToString();
				bool result4 = engine.ExecuteSQL(sql);
				sql = "update data set targetlanguage = " + this.Engine.SourceLanguage.ToString();
				bool result5 = engine.ExecuteSQL(sql);
				sql = string.Format("update data set tempcol = '{0}'"," ");
				engine.ExecuteSQL(sql);
				// Only the swap and language updates decide whether the operation failed.
				if (!result1||!result2||!result3||!result4||!result5)
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show("生成反向库失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					System.IO.File.Delete(savePath + dbName2);
					return;
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// The rows are already updated; these calls set the swapped language pair on the new
			// engine object as well.
			engine.SetSourceLanguage(this.Engine.TargetLanguage);
			engine.SetTargetLanguage(this.Engine.SourceLanguage);
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				engine.ReLoadEngine();
				engine.MakeIndex();
			}
			catch (Exception err)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(err.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
				System.IO.File.Delete(savePath + dbName2);
				return;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// Registering the engine lets later duplicate-name checks find this database.
			GlobalEngines.memEngines.AddEngine(engine);
			MessageBox.Show("生成完毕！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
			// 触发事件
			if (AddFinished!=null)
				AddFinished(this,new AddEventArgs(engine));
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}
	}
}
