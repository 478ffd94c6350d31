using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 团队消息窗体：团队成员与在线状态，收发消息（服务器 SendMessage/GetMessage，按 IMData 的间隔查收），
	/// 消息记入 Global.msgLogEngine；可把文件发到成员的文件柜，打开自己的文件柜
	/// </summary>
	public class frmTeamMessage : System.Windows.Forms.Form
	{
		private ListView lvUser;
		private TextBox edtHistory;
		private TextBox edtMessage;
		private Button btnSend;
		private Button btnSendFile;
		private Button btnFileBox;
		private Timer timerMessage;
		private Timer timerOnline;

		public frmTeamMessage()
		{
			this.Text = "团队消息 - " + Global.UserName;
			this.Font = new Font("宋体", 9F);
			this.ClientSize = new Size(600, 400);
			this.StartPosition = FormStartPosition.CenterScreen;
			lvUser = new ListView();
			lvUser.View = View.Details;
			lvUser.FullRowSelect = true;
			lvUser.HideSelection = false;
			lvUser.MultiSelect = false;
			lvUser.Columns.Add("成员", 100);
			lvUser.Columns.Add("状态", 50);
			lvUser.SetBounds(8, 8, 170, 384);
			lvUser.SelectedIndexChanged += delegate { ShowHistory(); };
			edtHistory = new TextBox();
			edtHistory.Multiline = true;
			edtHistory.ReadOnly = true;
			edtHistory.ScrollBars = ScrollBars.Vertical;
			edtHistory.BackColor = Color.White;
			edtHistory.SetBounds(186, 8, 406, 250);
			edtMessage = new TextBox();
			edtMessage.Multiline = true;
			edtMessage.MaxLength = Global.MessageMaxWord;
			edtMessage.Font = new Font(Global.SendMsgFontName, Global.SendMsgFontSize);
			edtMessage.ForeColor = Global.SendMsgFontColor;
			edtMessage.SetBounds(186, 266, 406, 90);
			edtMessage.KeyDown += new KeyEventHandler(edtMessage_KeyDown);
			btnSend = AddButton("发送", 512, new EventHandler(btnSend_Click));
			btnSendFile = AddButton("发送文件", 424, new EventHandler(btnSendFile_Click));
			btnFileBox = AddButton("我的文件柜", 336, new EventHandler(btnFileBox_Click));
			this.Controls.AddRange(new Control[] { lvUser, edtHistory, edtMessage });
			timerMessage = new Timer();
			timerMessage.Interval = IMData.GetMessageTimeNap;
			timerMessage.Tick += delegate { GetMessages(); };
			timerOnline = new Timer();
			timerOnline.Interval = IMData.CheckOnlineUserTimeNap;
			timerOnline.Tick += delegate { LoadUsers(); };
			this.Disposed += delegate { timerMessage.Dispose(); timerOnline.Dispose(); };
			this.Load += new EventHandler(frmTeamMessage_Load);
			this.FormClosing += new FormClosingEventHandler(frmTeamMessage_FormClosing);
		}

		private Button AddButton(string text, int left, EventHandler click)
		{
			Button btn = new Button();
			btn.Text = text;
			btn.SetBounds(left, 364, 80, 26);
			btn.Click += click;
			this.Controls.Add(btn);
			return btn;
		}

		private void frmTeamMessage_Load(object sender, EventArgs e)
		{
			LoadUsers();
			GetMessages();
			timerMessage.Enabled = true;
			timerOnline.Enabled = true;
		}

		/// <summary>
		/// 用户关闭时只隐藏，继续查收消息
		/// </summary>
		private void frmTeamMessage_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason != CloseReason.UserClosing) return;
			e.Cancel = true;
			Hide();
		}

		/// <summary>
		/// 列出可以交谈的成员（不能与所有人交谈时只列 UserCanIMUsers 中的用户Id），在线的在前
		/// </summary>
		public void LoadUsers()
		{
			string selected = SelectedUserName;
			string[] online = GlobalNetEngines.netUserEngine.getAllOnlineUserNames().Split(',');
			if (Global.Users.Length < 1) Global.LoadAllUsers(true);
			lvUser.Items.Clear();
			foreach (model.User u in Global.Users)
			{
				if (u.name.ToLower() == Global.UserName.ToLower()) continue;
				if (!Global.IsUserCanIMWithEveryone && !Share.IsStringInArray(u.id.ToString(), Global.UserCanIMUsers.Split(','))) continue;
				bool isOnline = Share.IsStringInArray(u.name, online);
				ListViewItem li = new ListViewItem(u.trueName.Length > 0 ? u.trueName : u.name);
				li.SubItems.Add(isOnline ? "在线" : "离线");
				li.Tag = u;
				if (isOnline) lvUser.Items.Insert(0, li); else lvUser.Items.Add(li);
				li.Selected = u.name == selected;
			}
		}

		private string SelectedUserName
		{
			get { return lvUser.SelectedItems.Count > 0 ? ((model.User)lvUser.SelectedItems[0].Tag).name : ""; }
		}

		/// <summary>
		/// 查收新消息：记入消息记录，有新消息时显示窗体
		/// </summary>
		public void GetMessages()
		{
			long lastDate;
			model.Message[] msgs = GlobalNetEngines.netEngine.GetMessage(Global.UserName, 0, Global.LastGetMessageDate, out lastDate);
			if (msgs.Length < 1) return;
			Global.LastGetMessageDate = lastDate;
			Global.SaveIMConfig();
			IMData.RMessages = msgs;
			foreach (model.Message msg in msgs)
			{
				AddLog(msg);
			}
			foreach (ListViewItem li in lvUser.Items)
			{
				li.Selected = ((model.User)li.Tag).name == msgs[msgs.Length - 1].fromUser;
			}
			ShowHistory();
			if (!Visible) Show();
			if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
			Activate();
		}

		private void AddLog(model.Message msg)
		{
			model.MessageLog log = Share.MessageToMessageLog(msg);
			if (Global.msgLogEngine != null) Global.msgLogEngine.AddMessageLog(log);
		}

		private static string FormatLog(model.MessageLog log)
		{
			return string.Format("{0} {1}:\r\n{2}\r\n", log.fromUserName, log.createDate, log.content);
		}

		/// <summary>
		/// 显示与所选成员的历史消息
		/// </summary>
		private void ShowHistory()
		{
			if (SelectedUserName.Length < 1 || Global.msgLogEngine == null) return;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (model.MessageLog log in Global.msgLogEngine.GetMessageLogs(SelectedUserName))
			{
				sb.Append(FormatLog(log));
			}
			edtHistory.Text = sb.ToString();
			edtHistory.SelectionStart = edtHistory.Text.Length;
			edtHistory.ScrollToCaret();
		}

		private void edtMessage_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && (Global.IsSentMsgByEnter != e.Control))
			{
				e.SuppressKeyPress = true;
				btnSend_Click(null, EventArgs.Empty);
			}
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			string content = edtMessage.Text.Trim();
			if (SelectedUserName.Length < 1)
			{
				MessageBox.Show("请选择一个成员！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (content.Length < 1) return;
			model.Message msg = new model.Message();
			msg.fromUser = Global.UserName;
			msg.toUser = SelectedUserName;
			msg.content = content;
			msg.types = 0;
			if (GlobalNetEngines.netEngine.SendMessage(msg) < 0)
			{
				MessageBox.Show("消息发送失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			AddLog(msg);
			ShowHistory();
			edtMessage.Text = "";
		}

		/// <summary>
		/// 把文件发到所选成员的文件柜
		/// </summary>
		private void btnSendFile_Click(object sender, EventArgs e)
		{
			DocumentBusiness.frmFileBoxAddFile frm = new DocumentBusiness.frmFileBoxAddFile();
			frm.Show();
			if (lvUser.SelectedItems.Count > 0) frm.SelectItemById((ComboBox)frm.Controls.Find("cbxUser", true)[0], ((model.User)lvUser.SelectedItems[0].Tag).id);
		}

		/// <summary>
		/// 自己的文件柜：别人发来的文件在 files\filebox\0\{用户名}
		/// </summary>
		private void btnFileBox_Click(object sender, EventArgs e)
		{
			DocumentBusiness.frmFileBoxTankDoc frm = new DocumentBusiness.frmFileBoxTankDoc();
			frm.ProPath = "files\\filebox\\0";
			frm.SubPath = Global.UserName;
			frm.UserName = Global.UserName;
			frm.Show();
			frm.Text = "我的文件柜";
		}
	}
}
