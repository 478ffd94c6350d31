/*
 * Builds a reversed copy of an open dictionary database. The entered name becomes a ".did" file in
 * the data/dict folder, copied from the source engine's file. The copy is opened, its name and
 * meaning columns and its two language settings are swapped through SQL, and its index is rebuilt.
 * The new engine is then registered globally and passed to AddFinished subscribers. When a later
 * step reports failure, the copied file is deleted and the dialog stays open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor.DictManager
{
	public class frmCreateDeWayBase : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.TextBox edtNewName;
		/// <summary>
		/// The source dictionary to reverse; it must be assigned before OK is clicked, since
		/// btnOk_Click reads its file name and both languages.
		/// </summary>
		public DictEngine.DictEngine Engine=null;
		private System.ComponentModel.Container components = null;
		public delegate void AddHandle(object sender,AddEventArgs e);
		/// <summary>
		/// Backing delegate for AddFinished, exposed through explicit add and remove accessors.
		/// </summary>
		private AddHandle addFinishedHandler =null;
		public event AddHandle AddFinished
		{
			add
			{
				addFinishedHandler += value;
			}remove
			{
				addFinishedHandler -= value;
			}
		}

		/// <summary>
		/// Carries the newly built reverse engine to AddFinished subscribers.
		/// </summary>
		public class AddEventArgs:System.EventArgs
		{
			private DictEngine.DictEngine _engine;
			public AddEventArgs(DictEngine.DictEngine engine)
			{
				_engine = engine;
			}
			public DictEngine.DictEngine Engine
			{
				get{return _engine;}
			}
		}


		public frmCreateDeWayBase()
		{
			InitializeComponent();
		}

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
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string sSourceFile = Engine.WholeName;
			string sDestFile = edtNewName.Text.Trim();
			if(sDestFile.Length<1)
			{
				MessageBox.Show("库名称不能为空,请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
            // A name containing any dot must end in ".did", compared case-insensitively, while a
            // name without a dot gets the suffix appended: "abc" becomes "abc.did", "abc.DID" is
            // kept, and "abc.txt" is rejected.
            if (sDestFile.IndexOf(".") > -1)
            {
                if (!sDestFile.ToLower().EndsWith(".did"))
                {
                    MessageBox.Show("库文件名称后缀必须为\".did\",请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else { 
                sDestFile+=".did";
            }
            string subPath;
            subPath = Global.CurrentAppPath + "/data/dict/";
            // The duplicate check runs before copying; the copy does not overwrite, so an
            // unregistered file of that name is kept and the copy fails.
            if (GlobalEngines.dictEngines.GetEngineByName(sDestFile) != null)
            {
                MessageBox.Show("已存在一个相同名称的库,请重新定义名称！","提示信息",MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }
            try { 
				System.IO.File.Copy(sSourceFile,subPath+sDestFile,false);
			} catch (Exception ex) { 
				MessageBox.Show(ex.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			} 
			DictEngine.DictEngine engine=null;
			System.Windows.Forms.Cursor.Current=  Cursors.WaitCursor;
			try 
			{ 
				engine = new DictEngine.DictEngine(subPath+sDestFile,false);
			} 
			finally 
			{ 
				System.Windows.Forms.Cursor.Current= Cursors.Default;
			}
			// The copied file is removed when the engine cannot open it, so no unusable file stays
			// behind under the new name.
			if(engine.IsInited==false) 
			{ 
				MessageBox.Show("生成反向库失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				System.IO.File.Delete(subPath+sDestFile);
				return;
			}
			// A temporary column is needed because the updates run one at a time. For example,
			// name "cat" and meaning "猫" become tempcol "猫", then meaning "cat", then name "猫".
			// This statement's result is not checked.
			string sql = "alter table data add column tempcol TEXT";
			engine.ExecuteSQL(sql);
			System.Windows.Forms.Cursor.Current=  Cursors.WaitCursor;
			try {
				sql = "update data set tempcol = meaning";
				bool Ret1 = engine.ExecuteSQL(sql);
				sql = "update data set meaning = name";
				bool Ret2 = engine.ExecuteSQL(sql);
				sql = "update data set name = tempcol";
				bool Ret3 = engine.ExecuteSQL(sql);
				// The language columns take the opposite values of the source engine's languages.
				sql = "update data set sourcelanguage = " + Engine.TargetLanguage.ToString();
				bool Ret4 = engine.ExecuteSQL(sql);
				sql = "update data set targetlanguage = " + Engine.SourceLanguage.ToString();
				bool Ret5 = engine.ExecuteSQL(sql);
				sql = string.Format("update data set tempcol = '{0}'"," " );
				engine.ExecuteSQL(sql);
				// Success depends only on the five swap statements, not on the column addition or
				// the tempcol reset.
				if(Ret1==false || Ret2==false || Ret3==false || Ret4==false || Ret5==false)
				{ 
					Cursor.Current=  Cursors.Default;
					MessageBox.Show("生成反向库失败！","提示信息",MessageBoxButtons.OK,
						MessageBoxIcon.Warning);
					System.IO.File.Delete(subPath+sDestFile);
					return;
				}
			}
			finally {
				Cursor.Current=  Cursors.Default;
				
			}
			// The engine's own language settings are swapped to match the updated rows before it
			// is reloaded and re-indexed.
			engine.SetSourceLanguage(Engine.TargetLanguage);
			engine.SetTargetLanguage(Engine.SourceLanguage);
			System.Windows.Forms.Cursor.Current=  Cursors.WaitCursor;
			try 
			{ 
				engine.ReLoadEngine();
				engine.MakeIndex();
			} 
			catch (Exception ex)
			{
				System.Windows.Forms.Cursor.Current=  Cursors.Default;
				MessageBox.Show(ex.Message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Error);
				System.IO.File.Delete(subPath+sDestFile);
				return;
			}
			finally 
			{ 
				System.Windows.Forms.Cursor.Current=  Cursors.Default;
			}
			// The engine is registered only after every step has succeeded, so a later
			// duplicate-name check will find it.
			GlobalEngines.dictEngines.AddEngine(engine);
			MessageBox.Show("生成完毕！","提示信息",MessageBoxButtons.OK,
				MessageBoxIcon.Information);
			
			if(addFinishedHandler!=null)
			{
				addFinishedHandler(this,new AddEventArgs(engine));
			}
			// Setting DialogResult to OK lets a modal caller distinguish success from a Cancel
			// close.
			DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
