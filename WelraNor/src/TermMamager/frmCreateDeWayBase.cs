/*
 * Creates a reversed copy of a term database. It copies the file behind the public Engine field to
 * a new .tmd name in data/term and opens the copy with a new TermEngine. SQL then swaps the name
 * and meaning columns through a temporary column, and the source and target language IDs are
 * swapped before the copy is reloaded and indexed. On success the new engine is registered in
 * GlobalEngines.termEngines, AddFinished is raised with it, and the dialog closes with
 * DialogResult.OK. If initialization, a swap update or the reload fails, the copied file is
 * deleted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WelraNor;//全局变量
using TermEngine;//翻译引擎

namespace WelraNor.TermMamager
{
	/// <summary>
	/// 添加扩展库的窗体类
	/// </summary>
	public class frmCreateDeWayBase : System.Windows.Forms.Form
	{
		#region private
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxMain;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private TextBox edtNewName;
		#endregion

		#region ctor
		public frmCreateDeWayBase()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		#endregion

		#region Override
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
		#endregion

		#region Designer generated code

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

		#region Event
		#region OK
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			//copy the term database file and name it a new one
			//excute the key sql
			//init the new term engine
			//active the engine

            //assign the field:tempcol with ''

			string SourcePath = this.Engine.WholeName;
			string NewName = this.edtNewName.Text.Trim();
            if(NewName.Length<1)
            {
                //判断是否为空
				MessageBox.Show("库名称不能为空,请检查！","提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

			// A name containing a dot must end in ".tmd", compared case-insensitively; a name with
			// no dot gets the suffix appended. For example "abc" becomes "abc.tmd", "a.TMD" is
			// accepted and "abc.txt" is rejected.
			if (NewName.IndexOf(".")>-1)
			{
                //判断文件类型是否正确
				if (!NewName.ToLower().EndsWith(".tmd"))
				{
					MessageBox.Show("库文件名称后缀必须为\".tmd\",请检查！","提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return ;
				}
			}			
			else
			{
				NewName+=".tmd" ;
			}

            //设置保存路径
			string NewPath=Global.CurrentAppPath+"/data/term/";


            //判断是否存在有同名的库
			if (GlobalEngines.termEngines.GetEngineByName(NewName)!=null)
			{
				MessageBox.Show("已存在一个相同名称的库,请重新定义名称！","提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return ;
			}

			try
			{
				// Passing false for overwrite makes an existing file at the destination throw. The
				// exception's message is shown and nothing else happens.
				System.IO.File.Copy(SourcePath,NewPath+NewName,false);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return ;
			}
			TermEngine.TermEngine engine = null;
			// The wait cursor covers only the engine construction; the finally block restores it
			// even if the constructor throws.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				engine = new TermEngine.TermEngine(NewPath+NewName,false);
			}
			finally
			{
				Cursor.Current = Cursors.Default ;
			}



			// The copy is already on disk at this point, so it is deleted before returning to
			// leave no half-made database behind.
			if (!engine.IsInited)//如果没有初始化成功
			{
				MessageBox.Show("生成反向库失败！","提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				System.IO.File.Delete(NewPath+NewName);
				return ;
			}


			// Adds the staging column used by the swap below; this statement's result is not
			// checked.
			string TempSQL = "alter table data add column tempcol TEXT";
			
			engine.ExecuteSQL(TempSQL);

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The order matters: meaning is staged in tempcol before it is overwritten. For a
				// row with name "apple" and meaning "苹果", the steps give tempcol "苹果", then
				// meaning "apple", then name "苹果". Without the staging step both columns would end
				// up holding the original name.
				TempSQL = @"update data set tempcol = meaning";//新添加的字段中添加数据
				bool r2 = engine.ExecuteSQL(TempSQL);

				TempSQL = @"update data set meaning = data.name";//源文件名称字段替换成目标词条
				bool r3 = engine.ExecuteSQL(TempSQL);

				TempSQL = @"update data set data.name = tempcol";//目标词条替换成原文件名称
				bool r4 = engine.ExecuteSQL(TempSQL);

				// The language IDs are concatenated into the SQL as numbers. The copy's source
				// becomes the original's target, and the next statement does the reverse.
				TempSQL = @"update data set sourcelanguage = " + this.Engine.TargetLanguage.ToString();//源词条语言Id
				bool r5 = engine.ExecuteSQL(TempSQL);

				TempSQL = @"update data set targetlanguage = " + this.Engine.SourceLanguage.ToString();//目标词条语言Id
				bool r6 = engine.ExecuteSQL(TempSQL);

                // Overwrites the staged values with a single space. This runs before the failure
                // check and its own result is not counted.
                TempSQL = string.Format("update data set tempcol = '{0}'"," ");//清除字段数据
                engine.ExecuteSQL(TempSQL);

				if (!r2 || !r3 || !r4 || !r5 || !r6)
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show("生成反向库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					System.IO.File.Delete(NewPath + NewName);
					return;
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// Brings the engine's own language settings in line with the swapped rows, before the
			// reload below.
			engine.SetSourceLanguage(this.Engine.TargetLanguage);
			engine.SetTargetLanguage(this.Engine.SourceLanguage);

			Cursor.Current=Cursors.WaitCursor ;
			try
			{
				engine.ReLoadEngine();//加载反向库
                engine.MakeIndex();//生成索引
			}
			catch (Exception err)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(err.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
				System.IO.File.Delete(NewPath + NewName);
				return;
			}
			finally
			{
				Cursor.Current =Cursors.Default ;
			}
            //将反向库Engine加入数据管理对象中
			GlobalEngines.termEngines.AddEngine(engine);
			MessageBox.Show("生成完毕！","提示信息",MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			#region Event fired
			// Raised only after the engine has been added to GlobalEngines.termEngines, so
			// handlers can find it there.
			if (this.AddFinished != null)
			{
				this.AddFinished(this,new AddEventArgs(engine));
			}
			#endregion

			this.DialogResult = DialogResult.OK ;
            this.Close();
		}
		#endregion

		#region Cancel
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
   
		#endregion
		#region property

		#endregion

		#region Event handle declaration
		//OK Event
		public delegate void AddHandle(object sender,AddEventArgs e);
		public event AddHandle AddFinished;//添加完毕后触发
        
		public class AddEventArgs :System.EventArgs
		{
			private TermEngine.TermEngine _engine;
			public AddEventArgs(TermEngine.TermEngine engine)
			{
				_engine = engine ;
			}

			public TermEngine.TermEngine Engine
			{
				get
				{
					return  _engine ;
				}
			}
		}
		#endregion

		#region Field
		/// <summary>
		/// The engine whose database is reversed; it must be set before OK is clicked, because
		/// btnOk_Click reads its WholeName and both languages.
		/// </summary>
		public TermEngine.TermEngine Engine = null;
		#endregion


	
	
	}
}
