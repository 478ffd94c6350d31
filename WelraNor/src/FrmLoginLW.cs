/*
 * A login dialog that loads saved user and server settings from a config file on startup and, when
 * OK is pressed, validates the input, connects to the server and authenticates the user. On
 * success it stores the user's identity, rights and settings in Global and configures both network
 * engines for later requests. It also writes the server settings, password and checkbox choices
 * back to the same config file. The OK path runs through btnOk_Click no matter how it starts: the
 * button, its picture box, the Enter key or the auto-login branch in FrmLogin_Load. The result is
 * reported through DialogResult, so callers are expected to show the form with ShowDialog and
 * check for OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor {
    public class FrmLoginLW : System.Windows.Forms.Form {
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSetup;
    
        /// <summary>
        /// Key passed to Encrypt.EncryptString when saving the password and to
        /// Encrypt.DecryptString when loading it. Both calls must use the same value so a stored
        /// password can be read back.
        /// </summary>
        private byte PasswordKey = 123;

        private System.Windows.Forms.PictureBox picMain;
        private System.Windows.Forms.TextBox edtUserName;
        private System.Windows.Forms.TextBox edtPassword;
        private System.Windows.Forms.CheckBox chbxRemberPwd;
        private System.Windows.Forms.CheckBox chbxAutoLogin;
        private System.Windows.Forms.PictureBox picOptions;
        private System.Windows.Forms.PictureBox picOK;
        private System.Windows.Forms.PictureBox picCancel;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.GroupBox gbxServer;
        private System.Windows.Forms.TextBox edtSubAddress;
        private System.Windows.Forms.Label lblSubAddress;
        private System.Windows.Forms.TextBox edtPort;
        private System.Windows.Forms.TextBox edtAddress;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.Container components = null;

        public FrmLoginLW() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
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
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmLoginLW));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.gbxServer = new System.Windows.Forms.GroupBox();
            this.edtSubAddress = new System.Windows.Forms.TextBox();
            this.lblSubAddress = new System.Windows.Forms.Label();
            this.edtPort = new System.Windows.Forms.TextBox();
            this.edtAddress = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblAddress = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.picCancel = new System.Windows.Forms.PictureBox();
            this.picOK = new System.Windows.Forms.PictureBox();
            this.picOptions = new System.Windows.Forms.PictureBox();
            this.chbxAutoLogin = new System.Windows.Forms.CheckBox();
            this.chbxRemberPwd = new System.Windows.Forms.CheckBox();
            this.edtPassword = new System.Windows.Forms.TextBox();
            this.edtUserName = new System.Windows.Forms.TextBox();
            this.picMain = new System.Windows.Forms.PictureBox();
            this.btnSetup = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.gbxServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.SkyBlue;
            this.pnlMain.Controls.Add(this.pictureBox1);
            this.pnlMain.Controls.Add(this.gbxServer);
            this.pnlMain.Controls.Add(this.lblPassword);
            this.pnlMain.Controls.Add(this.lblUserName);
            this.pnlMain.Controls.Add(this.picCancel);
            this.pnlMain.Controls.Add(this.picOK);
            this.pnlMain.Controls.Add(this.picOptions);
            this.pnlMain.Controls.Add(this.chbxAutoLogin);
            this.pnlMain.Controls.Add(this.chbxRemberPwd);
            this.pnlMain.Controls.Add(this.edtPassword);
            this.pnlMain.Controls.Add(this.edtUserName);
            this.pnlMain.Controls.Add(this.picMain);
            this.pnlMain.Controls.Add(this.btnSetup);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(370, 206);
            this.pnlMain.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.SkyBlue;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(-9, -7);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(378, 72);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 26;
            this.pictureBox1.TabStop = false;
            // 
            // gbxServer
            // 
            this.gbxServer.Controls.Add(this.edtSubAddress);
            this.gbxServer.Controls.Add(this.lblSubAddress);
            this.gbxServer.Controls.Add(this.edtPort);
            this.gbxServer.Controls.Add(this.edtAddress);
            this.gbxServer.Controls.Add(this.lblPort);
            this.gbxServer.Controls.Add(this.lblAddress);
            this.gbxServer.Location = new System.Drawing.Point(24, 226);
            this.gbxServer.Name = "gbxServer";
            this.gbxServer.Size = new System.Drawing.Size(306, 89);
            this.gbxServer.TabIndex = 25;
            this.gbxServer.TabStop = false;
            this.gbxServer.Text = "服务器";
            // 
            // edtSubAddress
            // 
            this.edtSubAddress.Location = new System.Drawing.Point(61, 54);
            this.edtSubAddress.Name = "edtSubAddress";
            this.edtSubAddress.Size = new System.Drawing.Size(143, 21);
            this.edtSubAddress.TabIndex = 5;
            this.edtSubAddress.Text = "TServer";
            // 
            // lblSubAddress
            // 
            this.lblSubAddress.Location = new System.Drawing.Point(6, 55);
            this.lblSubAddress.Name = "lblSubAddress";
            this.lblSubAddress.Size = new System.Drawing.Size(52, 18);
            this.lblSubAddress.TabIndex = 4;
            this.lblSubAddress.Text = "子地址";
            this.lblSubAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtPort
            // 
            this.edtPort.Location = new System.Drawing.Point(252, 24);
            this.edtPort.Name = "edtPort";
            this.edtPort.Size = new System.Drawing.Size(34, 21);
            this.edtPort.TabIndex = 3;
            this.edtPort.Text = "80";
            // 
            // edtAddress
            // 
            this.edtAddress.Location = new System.Drawing.Point(61, 24);
            this.edtAddress.Name = "edtAddress";
            this.edtAddress.Size = new System.Drawing.Size(143, 21);
            this.edtAddress.TabIndex = 2;
            this.edtAddress.Text = "192.168.1.1";
            // 
            // lblPort
            // 
            this.lblPort.BackColor = System.Drawing.Color.Transparent;
            this.lblPort.Location = new System.Drawing.Point(216, 24);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(34, 23);
            this.lblPort.TabIndex = 1;
            this.lblPort.Text = "端口";
            this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAddress
            // 
            this.lblAddress.Location = new System.Drawing.Point(2, 27);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(54, 19);
            this.lblAddress.TabIndex = 0;
            this.lblAddress.Text = "地址";
            this.lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(44, 111);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(67, 23);
            this.lblPassword.TabIndex = 24;
            this.lblPassword.Text = "密码";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(44, 75);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(66, 23);
            this.lblUserName.TabIndex = 23;
            this.lblUserName.Text = "用户名";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picCancel
            // 
            this.picCancel.Image = ((System.Drawing.Image)(resources.GetObject("picCancel.Image")));
            this.picCancel.Location = new System.Drawing.Point(259, 173);
            this.picCancel.Name = "picCancel";
            this.picCancel.Size = new System.Drawing.Size(74, 20);
            this.picCancel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCancel.TabIndex = 22;
            this.picCancel.TabStop = false;
            this.picCancel.Click += new System.EventHandler(this.picCancel_Click);
            // 
            // picOK
            // 
            this.picOK.Image = ((System.Drawing.Image)(resources.GetObject("picOK.Image")));
            this.picOK.Location = new System.Drawing.Point(152, 173);
            this.picOK.Name = "picOK";
            this.picOK.Size = new System.Drawing.Size(74, 20);
            this.picOK.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picOK.TabIndex = 21;
            this.picOK.TabStop = false;
            this.picOK.Click += new System.EventHandler(this.picOK_Click);
            // 
            // picOptions
            // 
            this.picOptions.Image = ((System.Drawing.Image)(resources.GetObject("picOptions.Image")));
            this.picOptions.Location = new System.Drawing.Point(39, 173);
            this.picOptions.Name = "picOptions";
            this.picOptions.Size = new System.Drawing.Size(74, 20);
            this.picOptions.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picOptions.TabIndex = 20;
            this.picOptions.TabStop = false;
            this.picOptions.Click += new System.EventHandler(this.picOptions_Click);
            // 
            // chbxAutoLogin
            // 
            this.chbxAutoLogin.ForeColor = System.Drawing.Color.Blue;
            this.chbxAutoLogin.Location = new System.Drawing.Point(218, 139);
            this.chbxAutoLogin.Name = "chbxAutoLogin";
            this.chbxAutoLogin.Size = new System.Drawing.Size(103, 22);
            this.chbxAutoLogin.TabIndex = 18;
            this.chbxAutoLogin.Text = "自动登陆";
            // 
            // chbxRemberPwd
            // 
            this.chbxRemberPwd.ForeColor = System.Drawing.Color.Blue;
            this.chbxRemberPwd.Location = new System.Drawing.Point(119, 140);
            this.chbxRemberPwd.Name = "chbxRemberPwd";
            this.chbxRemberPwd.Size = new System.Drawing.Size(97, 22);
            this.chbxRemberPwd.TabIndex = 17;
            this.chbxRemberPwd.Text = "记住密码";
            this.chbxRemberPwd.CheckedChanged += new System.EventHandler(this.chbxRemberPwd_CheckedChanged);
            // 
            // edtPassword
            // 
            this.edtPassword.Location = new System.Drawing.Point(118, 109);
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.PasswordChar = '*';
            this.edtPassword.Size = new System.Drawing.Size(162, 21);
            this.edtPassword.TabIndex = 13;
            // 
            // edtUserName
            // 
            this.edtUserName.Location = new System.Drawing.Point(118, 76);
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.Size = new System.Drawing.Size(162, 21);
            this.edtUserName.TabIndex = 12;
            // 
            // picMain
            // 
            this.picMain.BackColor = System.Drawing.Color.SkyBlue;
            this.picMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.picMain.Location = new System.Drawing.Point(0, 0);
            this.picMain.Name = "picMain";
            this.picMain.Size = new System.Drawing.Size(370, 368);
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
            // FrmLoginLW
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(370, 206);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FrmLoginLW";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "翻译工作台登录";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmLogin_KeyUp);
            this.Load += new System.EventHandler(this.FrmLogin_Load);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gbxServer.ResumeLayout(false);
            this.gbxServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private void btnCancel_Click(object sender, System.EventArgs e) {
            // Cancel tells the code that opened the dialog that no login happened.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnOk_Click(object sender, System.EventArgs e) {
            String sApp = System.AppDomain.CurrentDomain.BaseDirectory;
            String mainConfigFile = sApp + Global.AppMainConfigFile;
            String sUserName = edtUserName.Text.Trim();
            // Both values are trimmed, so input made only of spaces fails the checks below. The
            // saved password also loses any leading or trailing spaces.
            String sPassword = edtPassword.Text.Trim();
            String netAddress = edtAddress.Text.Trim();
            String sPort = edtPort.Text.Trim();
            String netSubAddress = edtSubAddress.Text.Trim();

            if (sUserName.Length < 1) {
                MessageBox.Show("用户名不能为空，请输入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            if (sPassword.Length < 1) {
                MessageBox.Show("密码不能为空，请输入！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //保存服务器信息
            Global.cfgEngine.SetStrValue(mainConfigFile, "UserName", sUserName);
            Global.cfgEngine.SetStrValue(mainConfigFile, "ServerAddress", edtAddress.Text.Trim());
            // The raw port text is saved as typed, even if it does not parse. The parsed number is
            // used only in memory.
            Global.cfgEngine.SetStrValue(mainConfigFile, "ServerPort", edtPort.Text.Trim());
            Global.cfgEngine.SetStrValue(mainConfigFile, "ServerSubAddress", edtSubAddress.Text.Trim());
            Global.NetAddress = netAddress;
            try {
                // If the text is not a valid integer, for example "abc" or an empty box, the port
                // falls back to 80 and login continues.
                Global.NetPort = int.Parse(sPort);
            } catch {
                Global.NetPort = 80;
            }
            Global.NetSubAddress = netSubAddress;
            // The engine must be given the address, port and sub-address before CheckServer.
            // Otherwise the check runs against whatever target the engine held before.
            GlobalNetEngines.netEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
            bool bRet = false;
            Cursor.Current = Cursors.WaitCursor;
            bRet = GlobalNetEngines.netEngine.CheckServer();

            if (!bRet) {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("不能连接服务器，请检查网络设置或稍后再试，如仍无法连接请与管理员联系。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string outStr = "用户名或密码错误！";
            // outStr starts with the generic wrong-credentials message and is passed by ref, so
            // CheckUser can replace it. A negative id means failure and outStr is shown to the
            // user. On success outStr is kept as Global.CheckString.
            int id = GlobalNetEngines.netEngine.CheckUser(sUserName, sPassword, ref outStr);

            if (id < 0) {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(outStr, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Global.UserId = id;
            Global.CheckString = outStr;
            Global.IsOnline = true;
            // The user id and check string are copied onto the engine before the setting queries
            // that follow.
            GlobalNetEngines.netEngine.UserId = Global.UserId;
            GlobalNetEngines.netEngine.CheckString = Global.CheckString;

            //根据网络设置动态设置一级、二级目录名
            string did = GlobalNetEngines.netEngine.GetSettingValue("1-2_Dict");
            bool rb = false;
            // When the server has no "1-2_Dict" value, a default is written and read back. The
            // last write leaves "Default.did" stored for later reads.
            if (string.IsNullOrEmpty(did)) {
                rb = GlobalNetEngines.netEngine.SetSettingValue("1-2_Dict", "Default");
                did = GlobalNetEngines.netEngine.GetSettingValue("1-2_Dict");
                rb = GlobalNetEngines.netEngine.SetSettingValue("1-2_Dict", "Default.did");
            }

            //获得用户信息和用户权利
            GlobalNetEngines.netUserEngine.Init(Global.NetAddress, Global.NetPort, Global.NetSubAddress);
            GlobalNetEngines.netUserEngine.UserId = id;
            GlobalNetEngines.netUserEngine.CheckString = Global.CheckString;
            Global.User = GlobalNetEngines.netUserEngine.GetUserById(id);
            if (Global.User != null) {
                Global.UserName = Global.User.name;
                // The setting key is built from the user id. For example, id 7 gives
                // "7_IsCanSetNetDataBaseBySelf". The flag is true only when the stored value is
                // exactly "1".
                string sSettingCode = string.Format("{0}_IsCanSetNetDataBaseBySelf", Global.UserId);
                Global.IsCanSetNetDataBaseBySelf = GlobalNetEngines.netEngine.GetSettingValue(sSettingCode) == "1";
                Global.UserRights = GlobalNetEngines.netUserEngine.GetUserRightsByUserId(Global.UserId);
                Global.Users = GlobalNetEngines.netUserEngine.GetUserByCondition("1=1");
            } else {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("获得用户信息失败！请重试。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            try {
                if (Global.IsLimitUserNumber) {
                    string strUserNames = GlobalNetEngines.netUserEngine.getAllOnlineUserNames().Trim();

                    int maxNum = -1;
                    try {
                        maxNum = GlobalNetEngines.netEngine.getMaxOnlineUserNumber();

                    } catch {

                    }
                    if (maxNum > 0 && strUserNames.Length > 0) {
                        int curNum = strUserNames.Split(',').Length;
                        // The current user is not counted if their name is already in the online
                        // list, so logging in again is not blocked by their own earlier session.
                        // Example: with a maximum of 3 and online users "a,b,c", user "b" counts
                        // as 2 and may log in, while user "d" counts as 3 and is refused.
                        if (curNum > 0) if (Share.IsStringInArray(Global.UserName, strUserNames.Split(','))) curNum -= 1;
                        if (curNum >= maxNum) {
                            MessageBox.Show("超过最大用户数！不能登录。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                // Any exception from the user-limit check or from Login is ignored, and the login
                // still goes ahead. Users marked IsHideSelf are never announced to the server
                // through Login.
                if (!Global.IsHideSelf) GlobalNetEngines.netEngine.Login(0, Global.UserName);
            } catch {
            }
            Global.Password = sPassword;
            // The password is saved encrypted only when remember is checked. Otherwise an empty
            // string replaces any password stored earlier.
            Global.cfgEngine.SetStrValue(mainConfigFile, "Password", chbxRemberPwd.Checked ? Encrypt.EncryptString(sPassword, PasswordKey) : "");
            Global.IsRememberPassword = chbxRemberPwd.Checked;
            Global.IsAutoLogin = chbxAutoLogin.Checked;
            Global.cfgEngine.SetBoolValue(mainConfigFile, "RememberPassword", Global.IsRememberPassword);
            Global.cfgEngine.SetBoolValue(mainConfigFile, "AutoLogin", Global.IsAutoLogin);

            Cursor.Current = Cursors.Default;
            //鼠标还原
            Cursor.Current = Cursors.Default;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnSetup_Click(object sender, System.EventArgs e) {
            // Toggles between two heights. Any height other than 356, including the first one,
            // expands the form to 356 so the server group box below y=226 can be seen. Pressing
            // again shrinks it to 238.
            if(this.Height != 356) {
                this.Height = 356;
            } else {
                this.Height = 238;
            }
        }

        private void FrmLogin_Load(object sender, System.EventArgs e) {
            if (Global.IsUseAsTQ) {
                this.Text = " 通讯登录";
            }

            String sApp = System.AppDomain.CurrentDomain.BaseDirectory;
            String mainConfigFile = sApp + Global.AppMainConfigFile;
   
            edtUserName.Text = Global.cfgEngine.GetStrValue(mainConfigFile, "UserName", "");
            edtAddress.Text = Global.cfgEngine.GetStrValue(mainConfigFile, "ServerAddress", "192.168.1.1");
            edtPort.Text = Global.cfgEngine.GetStrValue(mainConfigFile, "ServerPort", "80");
            edtSubAddress.Text = Global.cfgEngine.GetStrValue(mainConfigFile, "ServerSubAddress", "TServer");
            chbxRemberPwd.Checked = Global.cfgEngine.GetBoolValue(mainConfigFile, "RememberPassword", false);
            chbxAutoLogin.Checked = Global.cfgEngine.GetBoolValue(mainConfigFile, "AutoLogin", false);
            edtPassword.Text = Global.cfgEngine.GetStrValue(mainConfigFile, "Password", "");

            //解密
            edtPassword.Text = Encrypt.DecryptString(edtPassword.Text, PasswordKey);
            if(!chbxRemberPwd.Checked) {
                edtPassword.Text = "";
            }

            // Auto-login runs the full OK path during Load. On success it closes the form with OK
            // before the user sees it. On failure the form stays open with the loaded values.
            if(chbxAutoLogin.Checked) {
                btnOk_Click(null, EventArgs.Empty);
            }
        }

        private void FrmLogin_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            // KeyPreview is on, so the form receives Enter from any focused control and starts the
            // login from there.
            if (e.KeyCode == Keys.Enter) {
                btnOk_Click(null, EventArgs.Empty);
            }
        }

        private void picOptions_Click(object sender, System.EventArgs e) {
            // The picture boxes forward to the button handlers with a null sender, which those
            // handlers never read.
            btnSetup_Click(null, EventArgs.Empty);
        }

        private void picOK_Click(object sender, System.EventArgs e) {
            btnOk_Click(null, EventArgs.Empty);
        }

        private void picCancel_Click(object sender, System.EventArgs e) {
            btnCancel_Click(null, EventArgs.Empty);
        }

        private void chbxRemberPwd_CheckedChanged(object sender, System.EventArgs e) {
          
        }
    }
}
