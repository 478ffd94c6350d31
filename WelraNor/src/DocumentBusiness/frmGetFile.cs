using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WelraNor;

namespace DocumentBusiness
{
	/// <summary>
	/// 下载一个稿件：SetGetFile 之前先设置 FilePosition（稿件在服务器上的位置），
	/// 窗体显示后选择保存位置并分块下载
	/// </summary>
	public class frmGetFile : System.Windows.Forms.Form
	{
		public string FilePosition = "";
		protected model.TransFile getFile = null;
		private ProgressBar pbarTransFile;
		private Label lblNote;

		public frmGetFile()
		{
			this.Text = "下载稿件";
			this.Font = new Font("宋体", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(360, 70);
			lblNote = new Label();
			lblNote.Location = new Point(12, 10);
			lblNote.Size = new Size(336, 18);
			pbarTransFile = new ProgressBar();
			pbarTransFile.Location = new Point(12, 34);
			pbarTransFile.Size = new Size(336, 20);
			this.Controls.Add(lblNote);
			this.Controls.Add(pbarTransFile);
			this.Shown += new EventHandler(frmGetFile_Shown);
		}

		public void SetGetFile(model.TransFile transFile)
		{
			getFile = transFile;
			this.Text = string.Format("下载稿件 [{0}]", transFile.name);
		}

		private void frmGetFile_Shown(object sender, EventArgs e)
		{
			if (getFile != null) Act_GetFile();
			Close();
		}

		/// <summary>
		/// 选择保存位置并下载
		/// </summary>
		protected virtual void Act_GetFile()
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.FileName = getFile.name;
			if (Directory.Exists(Global.TransFileSavePath)) dlg.InitialDirectory = Global.TransFileSavePath;
			if (dlg.ShowDialog() != DialogResult.OK) return;
			string msg = DoGetFile(dlg.FileName) ? "稿件下载完毕！文件被保存到 " + dlg.FileName : "下载过程中发生错误，不能完成下载。";
			MessageBox.Show(msg, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// 分块下载到指定文件，成功返回 true
		/// </summary>
		protected bool DoGetFile(string fileName)
		{
			NetDocumentEngine.NetDocumentEngine engine = GlobalNetEngines.netDocEngine;
			getFile.exString = FilePosition;
			int fileSize = 0;
			string transName = engine.InitGetFile(getFile, out fileSize);
			if (transName == null || transName == "-1") return false;
			lblNote.Text = "正在下载稿件...请稍候";
			pbarTransFile.Maximum = Math.Max(1, fileSize);
			bool ok = true;
			try
			{
				using (FileStream stream = new FileStream(fileName, FileMode.Create))
				{
					int pos = 0;
					while (pos < fileSize)
					{
						byte[] data;
						int total = engine.GetFileData(transName, pos, Global.TransFileBlockSize * 1024, out data);
						if (total <= pos) { ok = false; break; }
						stream.Write(data, 0, total - pos);
						pos = total;
						pbarTransFile.Value = Math.Min(pos, pbarTransFile.Maximum);
						Application.DoEvents();
					}
				}
			}
			catch
			{
				ok = false;
			}
			if (ok) engine.FinalGetFile(transName);
			else engine.CancelGetFile(transName);
			return ok;
		}
	}
}
