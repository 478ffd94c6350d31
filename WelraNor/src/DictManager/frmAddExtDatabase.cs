using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WelraNor.DictManager
{
	/// <summary>
	/// 增加库：把一个已存在的外部词典文件(.did)复制到词典目录并加入词典引擎组
	/// </summary>
	public class frmAddExtDatabase : System.Windows.Forms.Form
	{
		private TextBox edtName = new TextBox();
		private TextBox edtNewName = new TextBox();
		private OpenFileDialog openFileDialog1 = new OpenFileDialog();

		public class AddEventArgs : frmCreateDeWayBase.AddEventArgs
		{
			public AddEventArgs(DictEngine.DictEngine engine) : base(engine)
			{
			}
		}
		public delegate void AddHandle(object sender, AddEventArgs e);
		/// <summary>
		/// 增加成功后、窗口关闭前激发
		/// </summary>
		public event AddHandle AddFinished;

		public frmAddExtDatabase()
		{
			frmLibManager.InitDialog(this, "增加库", new Size(402, 191));
			GroupBox gbxMain = new GroupBox();
			gbxMain.Text = "选择";
			gbxMain.SetBounds(18, 16, 366, 117);
			AddLabel(gbxMain, "库文件", 37);
			AddLabel(gbxMain, "重命名", 78);
			edtName.SetBounds(72, 35, 224, 21);
			edtNewName.SetBounds(72, 77, 224, 21);
			Button btnSel = new Button();
			btnSel.Text = "浏览";
			btnSel.SetBounds(306, 34, 48, 23);
			btnSel.Click += new EventHandler(this.btnSel_Click);
			gbxMain.Controls.AddRange(new Control[] { edtName, edtNewName, btnSel });
			Label lblNote = new Label();
			lblNote.Text = "添加一个已存在的外部库";
			lblNote.SetBounds(43, 153, 150, 17);
			frmLibManager.AddOkCancel(this, "确定", new Point(209, 149), new EventHandler(this.btnOk_Click));
			this.Controls.AddRange(new Control[] { gbxMain, lblNote });
			openFileDialog1.DefaultExt = "did";
			openFileDialog1.Filter = "词典库文件(*.did)|*.did";
		}

		private static void AddLabel(Control parent, string text, int y)
		{
			Label lbl = new Label();
			lbl.Text = text;
			lbl.SetBounds(26, y, 44, 17);
			parent.Controls.Add(lbl);
		}

		private void btnSel_Click(object sender, EventArgs e)
		{
			if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
			edtName.Text = openFileDialog1.FileName;
			edtNewName.Text = Path.GetFileName(openFileDialog1.FileName);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			string fileName = edtName.Text.Trim();
			string newName = edtNewName.Text.Trim();
			string message = null;
			if (fileName.Length < 1) message = "必须选择一个库。";
			else if (!File.Exists(fileName)) message = "库文件不存在,请检查！。";
			else if (newName.Length < 1) message = "库名称不能为空,请检查！";
			// 带点的名称须以 ".did" 结尾，不带点的补上
			else if (newName.IndexOf(".") < 0) newName += ".did";
			else if (!newName.ToLower().EndsWith(".did")) message = "库文件名称后缀必须为\".did\",请检查！";
			string dictPath = Global.CurrentAppPath + "/data/dict/";
			// 词典目录中的文件不能再增加
			if (message == null && Path.GetDirectoryName(Path.GetFullPath(fileName)).ToLower() == Path.GetFullPath(dictPath).TrimEnd('/').ToLower())
			{
				message = "不能选择该路径下的库文件！";
			}
			if (message != null)
			{
				MessageBox.Show(message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			bool overwrite = GlobalEngines.dictEngines.GetEngineByName(newName) != null;
			if (overwrite && MessageBox.Show("已存在一个相同名称的库,是否将其覆盖？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			DictEngine.DictEngine engine;
			try
			{
				// 先试开所选文件，打不开就不覆盖原有的库
				if (!new DictEngine.DictEngine(fileName, false).IsInited)
				{
					MessageBox.Show("增加库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				File.Copy(fileName, dictPath + newName, true);
				engine = new DictEngine.DictEngine(dictPath + newName, false);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (!engine.IsInited)
			{
				MessageBox.Show("增加库失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (overwrite) GlobalEngines.dictEngines.RemoveEngineByName(newName);
			GlobalEngines.dictEngines.AddEngine(engine);
			engine.MakeIndex();
			// 语言对与当前方向相同或相反的库加入选择，记在 "源-目标_Dict" 设置中
			bool forward = engine.SourceLanguage == Global.SourceLan && engine.TargetLanguage == Global.TargetLan;
			bool backward = engine.SourceLanguage == Global.TargetLan && engine.TargetLanguage == Global.SourceLan;
			if (forward && (";" + Global.SelectedDictEngineNames + ";").IndexOf(";" + engine.Name + ";") < 0) Global.SelectedDictEngineNames += ";" + engine.Name;
			if (forward) GlobalEngines.dictEngines.SelectedEngineNames = Global.SelectedDictEngineNames;
			if (backward && (";" + Global.DeWaySelectedDictEngineNames + ";").IndexOf(";" + engine.Name + ";") < 0) Global.DeWaySelectedDictEngineNames += ";" + engine.Name;
			if (forward || backward) Global.appEngine.SetSettingValue(engine.SourceLanguage + "-" + engine.TargetLanguage + "_Dict", forward ? Global.SelectedDictEngineNames : Global.DeWaySelectedDictEngineNames);
			if (AddFinished != null) AddFinished(this, new AddEventArgs(engine));
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
