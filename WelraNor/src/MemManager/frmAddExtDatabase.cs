/*
 * Imports an existing external .mem memory library. The user browses for a file and gives it a
 * library name; on OK the file is copied into the application's data/mem folder, loaded as a
 * MemEngine and registered in GlobalEngines. The engine is then added to the remembered selection
 * for whichever language direction it matches, AddFinished is raised and the dialog closes with
 * OK. If the name replaces an existing library, the old file is backed up to a temp file and
 * copied back if the new engine fails to initialise.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MemEngine;
using WordBox;
using ComLib;
using System.IO;

namespace WelraNor.MemManager
{
	/// <summary>
	/// frmAddExtDatabase 的摘要说明。
	/// </summary>
	public class frmAddExtDatabase :  System.Windows.Forms.Form
	{
		/// <summary>
		/// Carries the newly loaded engine to AddFinished subscribers.
		/// </summary>
		public class AddEventArgs : EventArgs
		{
			private MemEngine.MemEngine _engine;

			public AddEventArgs(MemEngine.MemEngine engine)
			{
				this._engine = engine;
			}

			public MemEngine.MemEngine Engine
			{
				get 
				{
					return this._engine;
				}
			}
		}
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox gbxMain;
		private System.Windows.Forms.Label lblNewName;
		private System.Windows.Forms.TextBox edtName;
		private System.Windows.Forms.Label lnlName;
		private System.Windows.Forms.TextBox edtNewName;
		private System.Windows.Forms.Button btnSel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Label lblNote;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAddExtDatabase()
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.gbxMain = new System.Windows.Forms.GroupBox();
			this.btnSel = new System.Windows.Forms.Button();
			this.edtNewName = new System.Windows.Forms.TextBox();
			this.lblNewName = new System.Windows.Forms.Label();
			this.edtName = new System.Windows.Forms.TextBox();
			this.lnlName = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.lblNote = new System.Windows.Forms.Label();
			this.pnlMain.SuspendLayout();
			this.gbxMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblNote);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Controls.Add(this.gbxMain);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(402, 191);
			this.pnlMain.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(308, 149);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(209, 149);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// gbxMain
			// 
			this.gbxMain.Controls.Add(this.btnSel);
			this.gbxMain.Controls.Add(this.edtNewName);
			this.gbxMain.Controls.Add(this.lblNewName);
			this.gbxMain.Controls.Add(this.edtName);
			this.gbxMain.Controls.Add(this.lnlName);
			this.gbxMain.Location = new System.Drawing.Point(18, 16);
			this.gbxMain.Name = "gbxMain";
			this.gbxMain.Size = new System.Drawing.Size(366, 117);
			this.gbxMain.TabIndex = 2;
			this.gbxMain.TabStop = false;
			this.gbxMain.Text = "选择";
			// 
			// btnSel
			// 
			this.btnSel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSel.Location = new System.Drawing.Point(303, 27);
			this.btnSel.Name = "btnSel";
			this.btnSel.Size = new System.Drawing.Size(48, 23);
			this.btnSel.TabIndex = 6;
			this.btnSel.Text = "浏览";
			this.btnSel.Click += new System.EventHandler(this.btnSel_Click);
			// 
			// edtNewName
			// 
			this.edtNewName.Location = new System.Drawing.Point(69, 70);
			this.edtNewName.MaxLength = 100;
			this.edtNewName.Name = "edtNewName";
			this.edtNewName.Size = new System.Drawing.Size(224, 21);
			this.edtNewName.TabIndex = 5;
			this.edtNewName.Text = "";
			// 
			// lblNewName
			// 
			this.lblNewName.AutoSize = true;
			this.lblNewName.Location = new System.Drawing.Point(24, 73);
			this.lblNewName.Name = "lblNewName";
			this.lblNewName.Size = new System.Drawing.Size(42, 17);
			this.lblNewName.TabIndex = 4;
			this.lblNewName.Text = "重命名";
			this.lblNewName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtName
			// 
			this.edtName.Location = new System.Drawing.Point(69, 28);
			this.edtName.MaxLength = 100;
			this.edtName.Name = "edtName";
			this.edtName.Size = new System.Drawing.Size(224, 21);
			this.edtName.TabIndex = 3;
			this.edtName.Text = "";
			// 
			// lnlName
			// 
			this.lnlName.AutoSize = true;
			this.lnlName.Location = new System.Drawing.Point(24, 32);
			this.lnlName.Name = "lnlName";
			this.lnlName.Size = new System.Drawing.Size(42, 17);
			this.lnlName.TabIndex = 2;
			this.lnlName.Text = "库文件";
			this.lnlName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "mem";
			this.openFileDialog1.Filter = "记忆库文件(*.mem)|*.mem";
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Location = new System.Drawing.Point(42, 153);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(140, 17);
			this.lblNote.TabIndex = 6;
			this.lblNote.Text = "添加一个已存在的外部库";
			// 
			// frmAddExtDatabase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(402, 191);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddExtDatabase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "增加库";
			this.TopMost = true;
			this.pnlMain.ResumeLayout(false);
			this.gbxMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Raised only after a successful add, before the dialog sets DialogResult and closes.
		/// </summary>
		public event AddHandle AddFinished;
		public delegate void AddHandle(object sender,AddEventArgs e);

		private void btnSel_Click(object sender, System.EventArgs e)
		{
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				
				this.edtName.Text = openFileDialog1.FileName;
				string filename=openFileDialog1.FileName;
				// Suggests the bare file name as the library name. For "C:\lib\a.mem", pos is the
				// index of the last backslash, giving "a.mem". With no separator, pos is -1 and
				// the whole string is kept.
				int pos=filename.LastIndexOfAny(new char[] { '\\', '/' });
				filename=filename.Substring(pos+1);
				this.edtNewName.Text = filename;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string filename = edtName.Text.Trim();
			if (filename.Length < 1)
			{
				MessageBox.Show("必须选择一个库。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (!File.Exists(filename))
			{
				MessageBox.Show("库文件不存在,请检查！。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			string newName = edtNewName.Text.Trim();
			if (newName.Length < 1)
			{
				MessageBox.Show("库名称不能为空,请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// A name containing any dot must end in ".mem" (case-insensitive). A name without a
			// dot has ".mem" appended, so "docs" becomes "docs.mem".
			if (newName.IndexOf(".") > -1)
			{
				if ( !newName.ToLower().EndsWith(".mem") )
				{
					MessageBox.Show("库文件名称后缀必须为\".mem\",请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			else
			{
				newName = newName + ".mem";
			}
			string basePath = Global.CurrentAppPath + "/data/mem/";
			// Directory part of the chosen file, including its trailing separator. It is compared
			// case-insensitively with basePath so that a file already in the library folder is
			// refused.
			string path = filename.Substring(0,filename.LastIndexOfAny(new char[] { '\\', '/' })+1);
			if(path.ToLower() == basePath.ToLower())
			{
				MessageBox.Show("不能选择该路径下的库文件！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			bool overwrite = false;
			if (GlobalEngines.memEngines.GetEngineByName(newName) != null)
			{
				if ( MessageBox.Show("已存在一个相同名称的库,是否将其覆盖？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes )
				{
					return;
				}
				overwrite = true;
			}
			string backup = null;
			try
			{
				// A backup is made only when replacing a library whose target file exists;
				// Path.GetTempFileName creates the temp file that receives the copy.
				if (overwrite && File.Exists(basePath+newName))
				{
					backup = Path.GetTempFileName();
					File.Copy(basePath+newName,backup,true);
				}
				File.Copy(filename,basePath+newName,true);
			}
			catch(Exception ex)
			{
				// Any copy failure stops here, before an engine is built or the registry is
				// touched.
				MessageBox.Show(ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			MemEngine.MemEngine engine = null;
			Cursor.Current = Cursors.WaitCursor;
			try 
			{
				engine = new MemEngine.MemEngine(Global.LanguageInfoList, basePath + newName, false);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
			// On failed initialisation the previous file is restored and the backup deleted.
			// Errors during restore are swallowed, so the warning is still shown either way.
			if (!engine.IsInited) 
			{
				if (backup != null)
				{
					try
					{
						File.Copy(backup,basePath+newName,true);
						File.Delete(backup);
					}
					catch
					{
					}
				}
				MessageBox.Show("增加库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return ;
			}
			if (backup != null)
			{
				try
				{
					File.Delete(backup);
				}
				catch
				{
				}
			}

			// The old engine is removed before the new one is added so only one entry holds the
			// name. Because its file was replaced, the new engine is then reloaded and reindexed.
			if (overwrite)
			{
				GlobalEngines.memEngines.RemoveEngineByName(newName);
			}
			GlobalEngines.memEngines.AddEngine(engine);
			if (overwrite)
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					engine.ReLoadEngine();
					engine.MakeIndex();
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			try
			{	
				#region 更新当前选择的引擎
				string memKey;
				string keyPre;
				string keyfull;
				if(engine.SourceLanguage==Global.SourceLan && engine.TargetLanguage==Global.TargetLan)
				{
					// Wrapping both the list and the name in semicolons matches whole names only.
					// For the list "a;ab", ";ab;" is found but ";b;" is not, so "b" gets appended.
					if ((";" + Global.SelectedMemEngineNames + ";").IndexOf(";" + engine.Name + ";") < 0)
						Global.SelectedMemEngineNames =Global.SelectedMemEngineNames + ";" +engine.Name;
					GlobalEngines.memEngines.SelectedEngineNames = Global.SelectedMemEngineNames ;

					memKey="Mem" ;
					// The key has the form "<source>-<target>_Mem" and stores the updated
					// selection list as an application setting.
					keyPre= Global.SourceLan.ToString()+"-"+Global.TargetLan.ToString()+
						"_";
					keyfull=keyPre + memKey ;
					Global.appEngine.SetSettingValue(keyfull,Global.SelectedMemEngineNames);
				}
				else if(engine.SourceLanguage==Global.TargetLan && engine.TargetLanguage==Global.SourceLan)
				{
					// Reverse-direction engines go into DeWaySelectedMemEngineNames; this branch
					// leaves GlobalEngines' SelectedEngineNames unchanged.
					if ((";" + Global.DeWaySelectedMemEngineNames + ";").IndexOf(";" + engine.Name + ";") < 0)
						Global.DeWaySelectedMemEngineNames = Global.DeWaySelectedMemEngineNames + ";" +engine.Name;

					memKey="Mem" ;
					keyPre= Global.TargetLan.ToString()+"-"+Global.SourceLan.ToString()+
						"_";
					keyfull=keyPre + memKey ;
					Global.appEngine.SetSettingValue(keyfull,Global.DeWaySelectedMemEngineNames);				
				}

				#endregion
			}
			catch
			{
			}
			// Errors while updating the selection are ignored above, so the event and the close
			// still happen once the engine is registered.
			if ( this.AddFinished != null )
			{
				this.AddFinished(this,new AddEventArgs(engine));
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
