using System;
using System.Drawing;
using System.Windows.Forms;
using WelraNor;

namespace DocumentBusiness
{
	/// <summary>
	/// 稿件附件：附件在 files\filebox\tank\附件\{稿件Id}，可增加、下载、删除；稿件的 exInfo 记下附件名（以 ; 分开）
	/// </summary>
	public class frmFileBoxAddAttachDoc : System.Windows.Forms.Form
	{
		public int DocId = -1;
		public string DocName = "";
		private ListView lvList;
		private bool isChanged = false;
		private NetDocumentEngine.NetDocumentEngine netDocEngine = GlobalNetEngines.netDocEngine;

		public frmFileBoxAddAttachDoc()
		{
			this.Text = "稿件附件";
			this.Font = new Font("宋体", 9F);
			this.ClientSize = new Size(480, 300);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			lvList = new ListView();
			lvList.View = View.Details;
			lvList.FullRowSelect = true;
			lvList.HideSelection = false;
			lvList.MultiSelect = false;
			lvList.Columns.Add("文件名", 220);
			lvList.Columns.Add("大小", 80);
			lvList.Columns.Add("日期", 140);
			lvList.SetBounds(8, 8, 464, 250);
			this.Controls.Add(lvList);
			AddButton("增加附件", 128, new EventHandler(btnAdd_Click));
			AddButton("下载", 214, new EventHandler(btnDown_Click));
			AddButton("删除", 300, new EventHandler(btnDelete_Click));
			AddButton("关闭", 386, delegate { Close(); });
			this.Load += delegate { this.Text = "稿件附件 - " + DocName; LoadAttach(); };
			this.FormClosing += delegate { if (isChanged) DialogResult = DialogResult.OK; };
		}

		private void AddButton(string text, int left, EventHandler click)
		{
			Button btn = new Button();
			btn.Text = text;
			btn.SetBounds(left, 266, 80, 26);
			btn.Click += click;
			this.Controls.Add(btn);
		}

		public string AttachPosition
		{
			get { return string.Format("files\\filebox\\tank\\附件\\{0}", DocId); }
		}

		private model.Document[] LoadAttach()
		{
			lvList.Items.Clear();
			model.Document[] docs = netDocEngine.GetDocumentByCondition(string.Format("docPosition ='{0}'", AttachPosition));
			foreach (model.Document doc in docs)
			{
				ListViewItem li = new ListViewItem(doc.docName);
				li.Tag = doc;
				li.SubItems.Add(Share.GetFileSizeWithString(doc.docSize));
				li.SubItems.Add(doc.docAddDate);
				lvList.Items.Add(li);
			}
			return docs;
		}

		/// <summary>
		/// 重新列出附件，并把附件名写入稿件的 exInfo
		/// </summary>
		private void RefreshAttach()
		{
			model.Document[] docs = LoadAttach();
			string[] names = new string[docs.Length];
			for (int i = 0; i < docs.Length; i++) names[i] = docs[i].docName;
			netDocEngine.UpdateDocumentByCondition(string.Format("exInfo='{0}'", string.Join(";", names).Replace("'", "''")), "id=" + DocId);
			isChanged = true;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			frmAddFile frm = new frmAddFile();
			frm.UserName = Global.UserName;
			frm.FilePosition = AttachPosition;
			if (frm.ShowDialog() == DialogResult.OK) RefreshAttach();
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			if (lvList.SelectedItems.Count < 1) return;
			model.Document doc = (model.Document)lvList.SelectedItems[0].Tag;
			frmGetFile frm = new frmGetFile();
			frm.FilePosition = doc.docPosition;
			model.TransFile f = new model.TransFile();
			f.name = doc.docName;
			frm.SetGetFile(f);
			frm.ShowDialog();
		}

		/// <summary>
		/// 与删除稿件相同：只有管理员或增加者可以删除
		/// </summary>
		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (lvList.SelectedItems.Count < 1) return;
			model.Document doc = (model.Document)lvList.SelectedItems[0].Tag;
			if (Global.User.types != 1 && doc.docAddUser.ToLower() != Global.UserName.ToLower())
			{
				MessageBox.Show("只有管理员才可以删除，自己只能删除自己增加文件！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (MessageBox.Show("确实要删除吗？", "提示信息", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
			if (netDocEngine.DeleteDocument(doc)) RefreshAttach();
		}
	}
}
