using System;
using System.Drawing;
using System.Windows.Forms;
using WelraNor;

namespace DocumentBusiness
{
	/// <summary>
	/// 增加一个【国外坦克】稿件：填写作者、说明和备注，选择文件上传到 FilePosition（frmAddFile），再写入这些信息
	/// </summary>
	public class frmFileBoxAddFileForTank : System.Windows.Forms.Form
	{
		public string UserName = "";
		public string FilePosition = "";
		protected TextBox edtAuthor;
		protected TextBox edtRemark;
		protected TextBox edtNote;
		protected Button btnOk;
		protected NetDocumentEngine.NetDocumentEngine netDocEngine = GlobalNetEngines.netDocEngine;

		public frmFileBoxAddFileForTank()
		{
			this.Text = "增加稿件";
			this.Font = new Font("宋体", 9F);
			this.ClientSize = new Size(400, 180);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			edtAuthor = AddField("作者", 12, 22);
			edtRemark = AddField("说明", 40, 22);
			edtNote = AddField("备注", 68, 64);
			btnOk = new Button();
			btnOk.Text = "选择文件上传";
			btnOk.SetBounds(200, 144, 100, 26);
			btnOk.Click += delegate { Act_OK(); };
			Button btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(308, 144, 80, 26);
			this.Controls.AddRange(new Control[] { btnOk, btnCancel });
			this.CancelButton = btnCancel;
			this.Load += delegate { Act_Load(); };
		}

		private TextBox AddField(string label, int top, int height)
		{
			Label lbl = new Label();
			lbl.Text = label;
			lbl.SetBounds(12, top + 4, 50, 16);
			TextBox edt = new TextBox();
			edt.Multiline = height > 22;
			edt.SetBounds(64, top, 324, height);
			this.Controls.AddRange(new Control[] { lbl, edt });
			return edt;
		}

		protected virtual void Act_Load()
		{
			edtAuthor.Text = UserName;
		}

		protected virtual void Act_OK()
		{
			frmAddFile frm = new frmAddFile();
			frm.UserName = edtAuthor.Text.Trim();
			frm.FilePosition = FilePosition;
			if (frm.ShowDialog() != DialogResult.OK) return;
			SaveInfo(string.Format("docname='{0}' and docposition='{1}'", Quote(frm.PureTransFileName), Quote(FilePosition)));
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// 写入作者（userName）、说明（remark）和备注（exString）
		/// </summary>
		protected bool SaveInfo(string condition)
		{
			string set = string.Format("userName='{0}', remark='{1}', exString='{2}'", Quote(edtAuthor.Text.Trim()), Quote(edtRemark.Text.Trim()), Quote(edtNote.Text.Trim()));
			return netDocEngine.UpdateDocumentByCondition(set, condition);
		}

		protected static string Quote(string value)
		{
			return (value ?? "").Replace("'", "''");
		}
	}
}
