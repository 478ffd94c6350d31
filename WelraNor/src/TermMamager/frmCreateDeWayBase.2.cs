/*
 * Builds a reverse term database from the one in Engine. The OK handler checks the typed name and
 * copies Engine's file into the data\term folder under the application path. It opens the copy
 * with a new TermEngine and runs SQL that swaps each row's name and meaning and its source and
 * target languages. It then sets the engine's languages, reloads and indexes it, registers it with
 * GlobalEngines.termEngines and raises AddFinished. A failed open, a failed swap update or an
 * exception from reload or indexing deletes the copied file before returning.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TermEngine;
using SSentEngine;

namespace WelraNor.TermMamager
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
		/// <summary>
		/// Must be assigned before OK is clicked, since btnOk_Click reads its WholeName and both of
		/// its languages.
		/// </summary>
		public TermEngine.TermEngine Engine = null;
		private TextBox edtNewName;

		//事件参数类
		public class AddEventArgs : EventArgs
		{
			private TermEngine.TermEngine _engine;
			public AddEventArgs(TermEngine.TermEngine engine)
			{
				_engine = engine;
			}

			public TermEngine.TermEngine Engine
			{
				get
				{
					return _engine;
				}
			}
		}

		public delegate void AddHandle(object sender, AddEventArgs e);

		/// <summary>
		/// Raised only after the new engine has been indexed and added to
		/// GlobalEngines.termEngines, carrying that engine.
		/// </summary>
		public event AddHandle AddFinished; 

		/// <summary>
		/// 必需的设计器变量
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
			// frmCreateDeWayBase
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
			string dstPath = Engine.WholeName;
			string newTermName = edtNewName.Text.Trim();
			if( newTermName.Length < 1 )
			{
				MessageBox.Show("库名称不能为空,请检查！","提示信息",MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			else
			{
				// A name with a dot must end in .tmd in any letter case, so "Terms.TMD" passes and
				// "terms.txt" is rejected; a name without a dot becomes "terms.tmd".
				if( newTermName.IndexOf(".") > -1 )
				{
					//包含后缀必须为.tmd
					if( ! newTermName.ToLower().EndsWith(".tmd") )
					{
						MessageBox.Show("库文件名称后缀必须为\".tmd\",请检查！","提示信息",MessageBoxButtons.OK, MessageBoxIcon.Warning );
						return;
					}
				}
				else
				{
					newTermName += ".tmd";
				}
			
				//要创建新库的相对库名
				string srcPath = Global.CurrentAppPath + "\\data\\term\\";
						
				// This check runs before the copy; File.Copy is called with overwrite false, so an
				// unregistered file of that name is kept and the copy fails.
				if( GlobalEngines.termEngines.GetEngineByName( newTermName ) != null )
				{
					MessageBox.Show("已存在一个相同名称的库,请重新定义名称！","提示信息",MessageBoxButtons.OK, MessageBoxIcon.Information );
					return;
				}
				//复制数据库文件
				try
				{
					// A copy error is shown and ends the handler with nothing else changed; this
					// path deletes no file.
					System.IO.File.Copy( dstPath, srcPath+newTermName, false  );
				}
				catch(System.Exception Err)
				{
					MessageBox.Show(Err.Message,"提示信息",MessageBoxButtons.OK, MessageBoxIcon.Error );
					return;
				}
				
				//创建库索引引擎
				TermEngine.TermEngine engine = null;
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				try
				{
					//不创建索引
					engine = new TermEngine.TermEngine(srcPath+newTermName, false );
				}
				finally
				{
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}
				// If the copy cannot be opened, it is deleted so the same name can be tried again.
				if( !engine.IsInited )
				{
					MessageBox.Show( "生成反向库失败！", "提示信息",MessageBoxButtons.OK, 
						MessageBoxIcon.Warning );
					//删除库
					System.IO.File.Delete( srcPath+newTermName );
					return;
				}

				///更改词条结构
				//增加临时列
				string sql = "alter table data add column tempcol TEXT";
				// tempcol keeps the old meaning during the swap; the three updates below must stay
				// in this order, because the second overwrites meaning and the third overwrites
				// name.
				bool op = engine.ExecuteSQL( sql );
		
				//交换词条
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				try
				{
					sql = "update data set tempcol = meaning";
					bool op1 = engine.ExecuteSQL( sql );
					sql = "update data set meaning = data.name";
					bool op2 = engine.ExecuteSQL( sql );
					sql = "update data set data.name = tempcol";
					bool op3 = engine.ExecuteSQL( sql );

					//交换语言
					sql = "update data set sourcelanguage = "+Engine.TargetLanguage.ToString();
					bool op4 = engine.ExecuteSQL( sql ); 
					sql = "update data set targetlanguage = "+Engine.SourceLanguage.ToString();
					bool op5 = engine.ExecuteSQL( sql ); 

					//清空临时列
					sql = string.Format("update data set tempcol = '{0}'"," " );
					bool op6 = engine.ExecuteSQL( sql );

					if( !op1 || !op2 || !op3 || !op4 || !op5 )
					{
						System.Windows.Forms.Cursor.Current = Cursors.Default;
						MessageBox.Show( "生成反向库失败！", "提示信息",MessageBoxButtons.OK, 
							MessageBoxIcon.Warning );
						//发生错误后删库
						System.IO.File.Delete( srcPath+newTermName );

						return;
					}
				}
				finally
				{
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}

				// The new engine's own language settings are swapped the same way before
				// ReLoadEngine and MakeIndex run.
				engine.SetSourceLanguage( Engine.TargetLanguage );
				engine.SetTargetLanguage( Engine.SourceLanguage );

				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				try
				{
					engine.ReLoadEngine();
					engine.MakeIndex();
				}
				catch(System.Exception Err)
				{
					System.Windows.Forms.Cursor.Current = Cursors.Default;
					MessageBox.Show(Err.Message,"提示信息",MessageBoxButtons.OK, MessageBoxIcon.Error );
					System.IO.File.Delete( srcPath+newTermName );
					return;
				}
				finally
				{
					System.Windows.Forms.Cursor.Current = Cursors.Default;
				}
				GlobalEngines.termEngines.AddEngine( engine );
				MessageBox.Show( "生成完毕！", "提示信息",MessageBoxButtons.OK, 
					MessageBoxIcon.Information );

				//通知客户库被更改
				if( AddFinished != null )
				{
					AddFinished( this, new AddEventArgs( engine ) );
				}

				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
	}
}
