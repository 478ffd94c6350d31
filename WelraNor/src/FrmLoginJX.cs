/*
 * Login dialog that loads the saved server settings and credentials from the main config file,
 * signs the user in against the server, and fills the Global session state before closing with
 * DialogResult.OK. FrmLogin_Load fills the fields and may call btnOk_Click itself when auto-login
 * is saved. btnOk_Click checks input, saves the settings, reaches the server through
 * GlobalNetEngines, checks the user, loads the user's record and rights, applies the online-user
 * limit, and then saves the password and flags. Enter, the picture buttons and the hidden buttons
 * all route to the same three handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 用户登录
	/// </summary>
	public class FrmLoginJX : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSetup;
		private System.Windows.Forms.PictureBox picMain;
		private System.Windows.Forms.TextBox edtUserName;
		private System.Windows.Forms.TextBox edtPassword;
		/// <summary>
		/// The address, sub-address and port boxes lie below the 207-pixel client height, so they
		/// are seen only after btnSetup_Click enlarges the form.
		/// </summary>
		private System.Windows.Forms.TextBox edtAddress;
		private System.Windows.Forms.TextBox edtSubAddress;
		private System.Windows.Forms.TextBox edtPort;
		private System.Windows.Forms.CheckBox chbxRemberPwd;
		private System.Windows.Forms.CheckBox chbxAutoLogin;
		private System.Windows.Forms.PictureBox picOptions;
		private System.Windows.Forms.PictureBox picOK;
		private System.Windows.Forms.PictureBox picCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The same key goes to Encrypt.EncryptString in btnOk_Click and to Encrypt.DecryptString
		/// in FrmLogin_Load for the remembered password.
		/// </summary>
		private byte PasswordKey = 123;

		public FrmLoginJX()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelraNor.FrmLoginJX));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.picCancel = new System.Windows.Forms.PictureBox();
			this.picOK = new System.Windows.Forms.PictureBox();
			this.picOptions = new System.Windows.Forms.PictureBox();
			this.chbxAutoLogin = new System.Windows.Forms.CheckBox();
			this.chbxRemberPwd = new System.Windows.Forms.CheckBox();
			this.edtPort = new System.Windows.Forms.TextBox();
			this.edtSubAddress = new System.Windows.Forms.TextBox();
			this.edtAddress = new System.Windows.Forms.TextBox();
			this.edtPassword = new System.Windows.Forms.TextBox();
			this.edtUserName = new System.Windows.Forms.TextBox();
			this.picMain = new System.Windows.Forms.PictureBox();
			this.btnSetup = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picOptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picMain)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.RosyBrown;
			this.pnlMain.Controls.Add(this.picCancel);
			this.pnlMain.Controls.Add(this.picOK);
			this.pnlMain.Controls.Add(this.picOptions);
			this.pnlMain.Controls.Add(this.chbxAutoLogin);
			this.pnlMain.Controls.Add(this.chbxRemberPwd);
			this.pnlMain.Controls.Add(this.edtPort);
			this.pnlMain.Controls.Add(this.edtSubAddress);
			this.pnlMain.Controls.Add(this.edtAddress);
			this.pnlMain.Controls.Add(this.edtPassword);
			this.pnlMain.Controls.Add(this.edtUserName);
			this.pnlMain.Controls.Add(this.picMain);
			this.pnlMain.Controls.Add(this.btnSetup);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(348, 207);
			this.pnlMain.TabIndex = 0;
			// 
			// picCancel
			// 
			this.picCancel.Image = ((System.Drawing.Image)(resources.GetObject("picCancel.Image")));
			this.picCancel.Location = new System.Drawing.Point(252, 168);
			this.picCancel.Name = "picCancel";
			this.picCancel.Size = new System.Drawing.Size(74, 28);
			this.picCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picCancel.TabIndex = 22;
			this.picCancel.TabStop = false;
			this.picCancel.Click += new System.EventHandler(this.picCancel_Click);
			// 
			// picOK
			// 
			this.picOK.Image = ((System.Drawing.Image)(resources.GetObject("picOK.Image")));
			this.picOK.Location = new System.Drawing.Point(140, 167);
			this.picOK.Name = "picOK";
			this.picOK.Size = new System.Drawing.Size(73, 29);
			this.picOK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picOK.TabIndex = 21;
			this.picOK.TabStop = false;
			this.picOK.Click += new System.EventHandler(this.picOK_Click);
			// 
			// picOptions
			// 
			this.picOptions.Image = ((System.Drawing.Image)(resources.GetObject("picOptions.Image")));
			this.picOptions.Location = new System.Drawing.Point(25, 168);
			this.picOptions.Name = "picOptions";
			this.picOptions.Size = new System.Drawing.Size(74, 28);
			this.picOptions.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.picOptions.TabIndex = 20;
			this.picOptions.TabStop = false;
			this.picOptions.Click += new System.EventHandler(this.picOptions_Click);
			// 
			// chbxAutoLogin
			// 
			this.chbxAutoLogin.ForeColor = System.Drawing.Color.Blue;
			this.chbxAutoLogin.Location = new System.Drawing.Point(209, 138);
			this.chbxAutoLogin.Name = "chbxAutoLogin";
			this.chbxAutoLogin.Size = new System.Drawing.Size(11, 10);
			this.chbxAutoLogin.TabIndex = 18;
			// 
			// chbxRemberPwd
			// 
			this.chbxRemberPwd.ForeColor = System.Drawing.Color.Blue;
			this.chbxRemberPwd.Location = new System.Drawing.Point(118, 138);
			this.chbxRemberPwd.Name = "chbxRemberPwd";
			this.chbxRemberPwd.Size = new System.Drawing.Size(11, 10);
			this.chbxRemberPwd.TabIndex = 17;
			this.chbxRemberPwd.CheckedChanged += new System.EventHandler(this.chbxRemberPwd_CheckedChanged);
			// 
			// edtPort
			// 
			this.edtPort.Location = new System.Drawing.Point(270, 241);
			this.edtPort.Name = "edtPort";
			this.edtPort.Size = new System.Drawing.Size(34, 21);
			this.edtPort.TabIndex = 16;
			this.edtPort.Text = "80";
			// 
			// edtSubAddress
			// 
			this.edtSubAddress.Location = new System.Drawing.Point(90, 276);
			this.edtSubAddress.Name = "edtSubAddress";
			this.edtSubAddress.Size = new System.Drawing.Size(128, 21);
			this.edtSubAddress.TabIndex = 15;
			this.edtSubAddress.Text = "TServer";
			// 
			// edtAddress
			// 
			this.edtAddress.Location = new System.Drawing.Point(90, 243);
			this.edtAddress.Name = "edtAddress";
			this.edtAddress.Size = new System.Drawing.Size(127, 21);
			this.edtAddress.TabIndex = 14;
			this.edtAddress.Text = "192.168.1.1";
			// 
			// edtPassword
			// 
			this.edtPassword.Location = new System.Drawing.Point(118, 101);
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.PasswordChar = '*';
			this.edtPassword.Size = new System.Drawing.Size(162, 21);
			this.edtPassword.TabIndex = 13;
			// 
			// edtUserName
			// 
			this.edtUserName.Location = new System.Drawing.Point(118, 68);
			this.edtUserName.Name = "edtUserName";
			this.edtUserName.Size = new System.Drawing.Size(163, 21);
			this.edtUserName.TabIndex = 12;
			// 
			// picMain
			// 
			this.picMain.Dock = System.Windows.Forms.DockStyle.Top;
			this.picMain.Image = ((System.Drawing.Image)(resources.GetObject("picMain.Image")));
			this.picMain.Location = new System.Drawing.Point(0, 0);
			this.picMain.Name = "picMain";
			this.picMain.Size = new System.Drawing.Size(348, 334);
			this.picMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picMain.TabIndex = 11;
			this.picMain.TabStop = false;
			// 
			// btnSetup
			// 
			this.btnSetup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSetup.Location = new System.Drawing.Point(8, 464);
			this.btnSetup.Name = "btnSetup";
			this.btnSetup.Size = new System.Drawing.Size(75, 23);
			this.btnSetup.TabIndex = 2;
			this.btnSetup.Text = "选项";
			this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(220, 464);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOk.Location = new System.Drawing.Point(116, 464);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "确定";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// FrmLoginJX
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(348, 207);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "FrmLoginJX";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "星河译通 翻译工作台用户登录";
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmLogin_KeyUp);
			this.Load += new System.EventHandler(this.FrmLogin_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picOptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picMain)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close lets a ShowDialog caller tell a cancel from a
			// successful login.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string sBaseDir = AppDomain.CurrentDomain.BaseDirectory;
			string sAppMainConfigFileName = sBaseDir + Global.AppMainConfigFile;

			string sUserName = edtUserName.Text.Trim();
			string sPassWord	= edtPassword.Text.Trim();
			string sServerAddress = edtAddress.Text.Trim();
			string sPort = edtPort.Text.Trim();
			string sSubAddress = edtSubAddress.Text.Trim();

			if(sUserName.Length < 1)
			{
				MessageBox.Show("用户名不能为空，请输入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(sPassWord.Length < 1)
			{
				MessageBox.Show("密码不能为空，请输入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// 保存到配置文件
			Global.cfgEngine.SetStrValue(sAppMainConfigFileName, "UserName", sUserName);
			// Server settings are written as typed, before the server is contacted, so they
			// persist even when the login then fails.
			Global.cfgEngine.SetStrValue(sAppMainConfigFileName, "ServerAddress", edtAddress.Text.Trim());
			Global.cfgEngine.SetStrValue(sAppMainConfigFileName, "ServerPort", edtPort.Text.Trim());
			Global.cfgEngine.SetStrValue(sAppMainConfigFileName, "ServerSubAddress", edtSubAddress.Text.Trim());

			Global.NetAddress = sServerAddress;
			try
			{
				// A port that is empty or not a number, such as "abc", falls back to 80; "8080"
				// gives 8080.
				Global.NetPort = int.Parse(sPort);
			}
			catch
			{
				Global.NetPort = 80;
			}
			Global.NetSubAddress = sSubAddress;

			GlobalNetEngines.netEngine.Init(
				Global.NetAddress,
				Global.NetPort,
				Global.NetSubAddress);

			bool bRet = false;

			Cursor.Current = Cursors.WaitCursor;
			// Reachability is checked before credentials so the user gets a network message rather
			// than a login error.
			bRet = GlobalNetEngines.netEngine.CheckServer();
			if(!bRet)
			{
				Cursor.Current = Cursors.Default;

				MessageBox.Show("不能连接服务器，请检查网络设置或稍后再试，如仍无法连接请与管理员联系。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Default message shown if CheckUser fails; it goes in by ref, and on success the
			// value left in it becomes the session's check string.
			string sCheckString = "用户名或密码错误！";

			// 用户登录
			Cursor.Current = Cursors.WaitCursor;			
			int nUserId = GlobalNetEngines.netEngine.CheckUser(sUserName, sPassWord, ref sCheckString);
			if(nUserId < 0)
			{
				Cursor.Current = Cursors.Default;

				MessageBox.Show(sCheckString, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Global.UserId = nUserId;
			Global.CheckString = sCheckString;
			Global.IsOnline = true;

			// The id and check string are copied onto netEngine before its later calls, such as
			// GetSettingValue and Login.
			GlobalNetEngines.netEngine.UserId = Global.UserId;
			GlobalNetEngines.netEngine.CheckString = Global.CheckString;

/////////获得设置

			string s = GlobalNetEngines.netEngine.GetSettingValue("1-2_Dict");
			

			// 初始化网络数据访问
			GlobalNetEngines.netUserEngine.Init(
				Global.NetAddress,
				Global.NetPort,
				Global.NetSubAddress);

			// netUserEngine gets its own Init and credentials; the user queries below depend on
			// them.
			GlobalNetEngines.netUserEngine.UserId = nUserId;
			GlobalNetEngines.netUserEngine.CheckString = Global.CheckString;

			// 获取用户信息
			Global.User = GlobalNetEngines.netUserEngine.GetUserById(nUserId);
			
			if(Global.User != null)
			{
				Global.UserName = Global.User.name;
				
				// For UserId 7 the key is "7_IsCanSetNetDataBaseBySelf", and the flag is true only
				// when the setting equals exactly "1".
				string sIsCanSetNetDataBaseBySelfKeyName = String.Format("{0}_IsCanSetNetDataBaseBySelf", Global.UserId);
				Global.IsCanSetNetDataBaseBySelf = GlobalNetEngines.netEngine.GetSettingValue(sIsCanSetNetDataBaseBySelfKeyName) == "1";

				Global.UserRights = GlobalNetEngines.netUserEngine.GetUserRightsByUserId(Global.UserId);
				Global.Users = GlobalNetEngines.netUserEngine.GetUserByCondition("1=1");
			}
			else
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show("获得用户信息失败！请重试。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if(Global.IsLimitUserNumber)
				{
					// 检查登录用户数目
					string sAllOnlineUserNames = GlobalNetEngines.netUserEngine.getAllOnlineUserNames().Trim();
					int nMaxOnlineUserNumber = -1;
					try
					{
						// If this call throws, the maximum stays -1 and the limit check below is
						// skipped.
						nMaxOnlineUserNumber = GlobalNetEngines.netEngine.getMaxOnlineUserNumber();
					}
					catch{}
					if(nMaxOnlineUserNumber > 0 && sAllOnlineUserNames.Length > 0)
					{
						// The count comes from the comma list: with "ann,bob,cy", three users are
						// online; if this user is among them the count drops to 2, so with a
						// maximum of 3 login goes on, and with a maximum of 2 it is refused.
						int nOnlineUserCount = sAllOnlineUserNames.Split(new char[]{','}).Length;
						if(nOnlineUserCount > 0)
						{
							if(Share.IsStringInArray(Global.UserName, sAllOnlineUserNames.Split(new char[]{','})))
							{
								nOnlineUserCount --;
							}
							if(nOnlineUserCount >= nMaxOnlineUserNumber)
							{
								MessageBox.Show("超过最大用户数！不能登录。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								return;
							}
						}
					}
				}

				if(!Global.IsHideSelf)
				{
					// The server login call is skipped when Global.IsHideSelf is set; any
					// exception here or in the limit check is swallowed and login continues.
					GlobalNetEngines.netEngine.Login(0, Global.UserName);
				}
			}
			catch
			{

			}

			Global.Password = sPassWord;

			Global.IsRememberPassword = chbxRemberPwd.Checked;
			// When the box is unchecked an empty string replaces any earlier saved password.
			Global.cfgEngine.SetStrValue(sAppMainConfigFileName, "Password", Global.IsRememberPassword ? Encrypt.EncryptString(sPassWord, PasswordKey) : "");

			Global.IsAutoLogin = chbxAutoLogin.Checked;

			Global.cfgEngine.SetBoolValue(sAppMainConfigFileName, "RememberPassword", Global.IsRememberPassword);
			Global.cfgEngine.SetBoolValue(sAppMainConfigFileName, "AutoLogin", Global.IsAutoLogin);

			Cursor.Current = Cursors.Default;

			Cursor.Current = Cursors.Default;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnSetup_Click(object sender, System.EventArgs e)
		{
			// Toggles between the tall form, which shows the server fields, and the short one; any
			// height other than 356 counts as short.
			if(this.Height != 356)
			{
				this.Height = 356;
			}
			else
			{
				this.Height = 232;
			}
		}

		#region 窗体启动
		private void FrmLogin_Load(object sender, System.EventArgs e)
		{
			if(Global.IsUseAsTQ)
			{
				this.Text = "星河译通 通讯登录";
			}

			string sBaseDir = AppDomain.CurrentDomain.BaseDirectory;
			string sAppMainConfigFileName = sBaseDir + Global.AppMainConfigFile;
			edtUserName.Text	= Global.cfgEngine.GetStrValue(sAppMainConfigFileName, "UserName", "");
			edtAddress.Text		= Global.cfgEngine.GetStrValue(sAppMainConfigFileName, "ServerAddress", "192.168.1.1");
			edtPort.Text		= Global.cfgEngine.GetStrValue(sAppMainConfigFileName, "ServerPort", "80");
			edtSubAddress.Text	= Global.cfgEngine.GetStrValue(sAppMainConfigFileName, "ServerSubAddress", "TServer");

			chbxRemberPwd.Checked = Global.cfgEngine.GetBoolValue(sAppMainConfigFileName, "RememberPassword", false);
			chbxAutoLogin.Checked = Global.cfgEngine.GetBoolValue(sAppMainConfigFileName, "AutoLogin", false);

			edtPassword.Text = Global.cfgEngine.GetStrValue(sAppMainConfigFileName, "Password", "");
			// The stored text is decrypted even when remembering is off, then cleared below.
			edtPassword.Text = Encrypt.DecryptString(edtPassword.Text, PasswordKey);
			if(!chbxRemberPwd.Checked)
			{
				edtPassword.Text = "";
			}

			// Auto-login runs the full OK handler inside Load, using the values just loaded.
			if(chbxAutoLogin.Checked)
			{
				btnOk_Click(null, EventArgs.Empty);
			}

			if(Global.VerCode == "ZENNEMEX")
			{
				this.Text = "云帆多语CAT用户登录";
			}
			else if(Global.VerCode == "FENNOREX")
			{
				this.Text = "星河译通 翻译工作台用户登录";
			}
			else
			{
				this.Text = "CAT用户登录";
			}
			this.Text = "翻译工作台用户登录";
		}
		#endregion

		#region 按键弹起(回车等于按确定按钮)
		private void FrmLogin_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is true, so Enter pressed in any field reaches this handler and tries to
			// log in.
			if(e.KeyCode == Keys.Return)
			{
				btnOk_Click(null, EventArgs.Empty);
			}
		}
		#endregion

		#region 选项picOptions_Click(单击选项图片)
		private void picOptions_Click(object sender, System.EventArgs e)
		{
			btnSetup_Click(null, EventArgs.Empty);
		}
		#endregion

		#region 图片确定picOK_Click(单击确定图片)
		private void picOK_Click(object sender, System.EventArgs e)
		{
			btnOk_Click(null, EventArgs.Empty);
		}
		#endregion

		#region 图片取消picCancel_Click(单击取消图片)
		private void picCancel_Click(object sender, System.EventArgs e)
		{
			btnCancel_Click(null, EventArgs.Empty);
		}
		#endregion

		#region 勾选记住密码chbxRemberPwd_CheckedChanged
		/// <summary>
		/// 勾选记住密码
		/// </summary>
		private void chbxRemberPwd_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}
		#endregion
	}
}
