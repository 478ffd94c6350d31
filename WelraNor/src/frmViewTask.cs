/*
 * Shows one task record (a model.ProState) for a member of a project and can write it back. The
 * caller sets the public fields, then Load resolves the member's display name and id, reads the
 * project and the task through Global.netProEngine, and fills the mostly read-only controls. Price
 * edits pass through TextChanged handlers: a change to edtPrice or edtWorkCount recomputes
 * edtCalcTotalPrice, whose own handler copies the result into edtTotalPrice. The OK path, whose
 * button is created hidden, checks the inputs, adds or modifies the record, raises AddFinished and
 * closes. The task-document button opens a separate document dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// frmViewTask 的摘要说明。
	/// </summary>
	public class frmViewTask : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox edtUserName;
		private System.Windows.Forms.Label lblPreEndTime;
		private System.Windows.Forms.Label lblProBeginTime;
		private System.Windows.Forms.Label lblWorkType;
		private System.Windows.Forms.Label lblWorkCount;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox edtWorkCount;
		private System.Windows.Forms.Label lnlDesc;
		private System.Windows.Forms.TextBox edtDesc;
		private System.Windows.Forms.DateTimePicker edtProBeginTime;
		private System.Windows.Forms.DateTimePicker edtProEndTime;
		private System.Windows.Forms.ComboBox edtWorkType;
		private System.Windows.Forms.Button btnMore;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblPayDateStyle2;
		private System.Windows.Forms.Label lblPayDateStyle;
		private System.Windows.Forms.Label lblPaid;
		private System.Windows.Forms.TextBox edtPaid;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbxPayState;
		private System.Windows.Forms.Label lblPayState;
		private System.Windows.Forms.Label lblEndNote;
		private System.Windows.Forms.Label lblBeginNote;
		private System.Windows.Forms.Label lblTotalPrice;
		private System.Windows.Forms.TextBox edtTotalPrice;
		private System.Windows.Forms.Label lblCalcTotalPrice;
		private System.Windows.Forms.TextBox edtCalcTotalPrice;
		private System.Windows.Forms.Label lblPrice;
		private System.Windows.Forms.TextBox edtPrice;
		/// <summary>
		/// Load fills this with the project as id=name.
		/// </summary>
		private System.Windows.Forms.TextBox edtPro;
		private System.Windows.Forms.Label lblPro;
		private System.Windows.Forms.Button btnViewPro;
		private System.Windows.Forms.TextBox edtRemark;
		private System.Windows.Forms.Label lblRemark;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblFinshRate;
		private System.Windows.Forms.Button btnTaskDoc;
		private System.Windows.Forms.Label lblPlease;
		/// <summary>
		/// Its designer text holds a {0} placeholder that Load fills with the task's stored total
		/// price.
		/// </summary>
		private System.Windows.Forms.Label lblStateTotalPrice;
		private System.Windows.Forms.Panel pnlTaskName;
		/// <summary>
		/// Load fills this with the task's exStringB value. It sits inside pnlTaskName.
		/// </summary>
		private System.Windows.Forms.TextBox edtExStringB;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The caller sets these before showing the form. Load reads ProjectId, TaskId and
		/// UserName, and may replace UserId with the id it looks up.
		/// </summary>
		public int ProjectId = -1;
		/// <summary>
		/// The OK handler writes this into the saved record's projectCode. Load does not read it.
		/// </summary>
		public string ProjectName = "";
		/// <summary>
		/// The OK handler saves this as userId. After Load it holds one of three values: the
		/// caller's value, the local user's id, or the offset twin-engine id.
		/// </summary>
		public int UserId = -1;
		public int TaskId = -1;
		/// <summary>
		/// Controls whether lblStateTotalPrice is visible. Load turns it on when Global.VerCode is
		/// TWIN.
		/// </summary>
		public bool IsShowPrice = false;
		/// <summary>
		/// Load uses this to look up the member, and the OK handler saves it as userName.
		/// </summary>
		public string UserName = "";

		public frmViewTask()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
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
			this.lblStateTotalPrice = new System.Windows.Forms.Label();
			this.btnTaskDoc = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btnViewPro = new System.Windows.Forms.Button();
			this.cbxPayState = new System.Windows.Forms.ComboBox();
			this.edtTotalPrice = new System.Windows.Forms.TextBox();
			this.lblTotalPrice = new System.Windows.Forms.Label();
			this.lblPayState = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.edtCalcTotalPrice = new System.Windows.Forms.TextBox();
			this.lblCalcTotalPrice = new System.Windows.Forms.Label();
			this.lblPayDateStyle2 = new System.Windows.Forms.Label();
			this.edtRemark = new System.Windows.Forms.TextBox();
			this.edtPrice = new System.Windows.Forms.TextBox();
			this.lblPrice = new System.Windows.Forms.Label();
			this.lblRemark = new System.Windows.Forms.Label();
			this.lblPayDateStyle = new System.Windows.Forms.Label();
			this.lblPaid = new System.Windows.Forms.Label();
			this.edtPaid = new System.Windows.Forms.TextBox();
			this.btnMore = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pnlTaskName = new System.Windows.Forms.Panel();
			this.edtExStringB = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.lblPlease = new System.Windows.Forms.Label();
			this.lblFinshRate = new System.Windows.Forms.Label();
			this.edtPro = new System.Windows.Forms.TextBox();
			this.lblPro = new System.Windows.Forms.Label();
			this.lblEndNote = new System.Windows.Forms.Label();
			this.lblBeginNote = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.edtProEndTime = new System.Windows.Forms.DateTimePicker();
			this.lblPreEndTime = new System.Windows.Forms.Label();
			this.lblProBeginTime = new System.Windows.Forms.Label();
			this.lnlDesc = new System.Windows.Forms.Label();
			this.edtDesc = new System.Windows.Forms.TextBox();
			this.lblWorkType = new System.Windows.Forms.Label();
			this.edtUserName = new System.Windows.Forms.TextBox();
			this.lblUserName = new System.Windows.Forms.Label();
			this.edtProBeginTime = new System.Windows.Forms.DateTimePicker();
			this.edtWorkType = new System.Windows.Forms.ComboBox();
			this.lblWorkCount = new System.Windows.Forms.Label();
			this.edtWorkCount = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlMain.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.pnlTaskName.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.lblStateTotalPrice);
			this.pnlMain.Controls.Add(this.btnTaskDoc);
			this.pnlMain.Controls.Add(this.label6);
			this.pnlMain.Controls.Add(this.label5);
			this.pnlMain.Controls.Add(this.label4);
			this.pnlMain.Controls.Add(this.btnViewPro);
			this.pnlMain.Controls.Add(this.cbxPayState);
			this.pnlMain.Controls.Add(this.edtTotalPrice);
			this.pnlMain.Controls.Add(this.lblTotalPrice);
			this.pnlMain.Controls.Add(this.lblPayState);
			this.pnlMain.Controls.Add(this.label3);
			this.pnlMain.Controls.Add(this.edtCalcTotalPrice);
			this.pnlMain.Controls.Add(this.lblCalcTotalPrice);
			this.pnlMain.Controls.Add(this.lblPayDateStyle2);
			this.pnlMain.Controls.Add(this.edtRemark);
			this.pnlMain.Controls.Add(this.edtPrice);
			this.pnlMain.Controls.Add(this.lblPrice);
			this.pnlMain.Controls.Add(this.lblRemark);
			this.pnlMain.Controls.Add(this.lblPayDateStyle);
			this.pnlMain.Controls.Add(this.lblPaid);
			this.pnlMain.Controls.Add(this.edtPaid);
			this.pnlMain.Controls.Add(this.btnMore);
			this.pnlMain.Controls.Add(this.groupBox1);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOk);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(461, 376);
			this.pnlMain.TabIndex = 0;
			// 
			// lblStateTotalPrice
			// 
			this.lblStateTotalPrice.AutoSize = true;
			this.lblStateTotalPrice.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblStateTotalPrice.Location = new System.Drawing.Point(90, 342);
			this.lblStateTotalPrice.Name = "lblStateTotalPrice";
			this.lblStateTotalPrice.Size = new System.Drawing.Size(101, 12);
			this.lblStateTotalPrice.TabIndex = 93;
			this.lblStateTotalPrice.Text = "任务费用：{0} 元";
			this.lblStateTotalPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnTaskDoc
			// 
			this.btnTaskDoc.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnTaskDoc.Location = new System.Drawing.Point(240, 339);
			this.btnTaskDoc.Name = "btnTaskDoc";
			this.btnTaskDoc.Size = new System.Drawing.Size(75, 23);
			this.btnTaskDoc.TabIndex = 92;
			this.btnTaskDoc.Text = "任务稿件";
			this.btnTaskDoc.Click += new System.EventHandler(this.btnTaskDoc_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(397, 519);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(29, 12);
			this.label6.TabIndex = 91;
			this.label6.Text = "(元)";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(189, 484);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(59, 12);
			this.label5.TabIndex = 90;
			this.label5.Text = "(元/千字)";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(188, 518);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(29, 12);
			this.label4.TabIndex = 89;
			this.label4.Text = "(元)";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnViewPro
			// 
			this.btnViewPro.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnViewPro.Location = new System.Drawing.Point(820, 675);
			this.btnViewPro.Name = "btnViewPro";
			this.btnViewPro.Size = new System.Drawing.Size(30, 23);
			this.btnViewPro.TabIndex = 88;
			this.btnViewPro.Text = "...";
			this.btnViewPro.Click += new System.EventHandler(this.btnViewPro_Click);
			// 
			// cbxPayState
			// 
			this.cbxPayState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxPayState.Items.AddRange(new object[] {
															 "",
															 "未支付",
															 "部分支付",
															 "已全部支付"});
			this.cbxPayState.Location = new System.Drawing.Point(469, 623);
			this.cbxPayState.Name = "cbxPayState";
			this.cbxPayState.Size = new System.Drawing.Size(120, 20);
			this.cbxPayState.TabIndex = 77;
			// 
			// edtTotalPrice
			// 
			this.edtTotalPrice.BackColor = System.Drawing.Color.White;
			this.edtTotalPrice.Location = new System.Drawing.Point(288, 513);
			this.edtTotalPrice.MaxLength = 20;
			this.edtTotalPrice.Name = "edtTotalPrice";
			this.edtTotalPrice.ReadOnly = true;
			this.edtTotalPrice.Size = new System.Drawing.Size(103, 21);
			this.edtTotalPrice.TabIndex = 84;
			// 
			// lblTotalPrice
			// 
			this.lblTotalPrice.Location = new System.Drawing.Point(223, 514);
			this.lblTotalPrice.Name = "lblTotalPrice";
			this.lblTotalPrice.Size = new System.Drawing.Size(63, 22);
			this.lblTotalPrice.TabIndex = 85;
			this.lblTotalPrice.Text = "实际总价";
			this.lblTotalPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblPayState
			// 
			this.lblPayState.Location = new System.Drawing.Point(407, 623);
			this.lblPayState.Name = "lblPayState";
			this.lblPayState.Size = new System.Drawing.Size(56, 23);
			this.lblPayState.TabIndex = 78;
			this.lblPayState.Text = "支付状态";
			this.lblPayState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(781, 626);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 12);
			this.label3.TabIndex = 76;
			this.label3.Text = "(元)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtCalcTotalPrice
			// 
			this.edtCalcTotalPrice.BackColor = System.Drawing.Color.White;
			this.edtCalcTotalPrice.Location = new System.Drawing.Point(94, 513);
			this.edtCalcTotalPrice.MaxLength = 20;
			this.edtCalcTotalPrice.Name = "edtCalcTotalPrice";
			this.edtCalcTotalPrice.ReadOnly = true;
			this.edtCalcTotalPrice.Size = new System.Drawing.Size(89, 21);
			this.edtCalcTotalPrice.TabIndex = 82;
			this.edtCalcTotalPrice.TextChanged += new System.EventHandler(this.edtCalcTotalPrice_TextChanged);
			// 
			// lblCalcTotalPrice
			// 
			this.lblCalcTotalPrice.Location = new System.Drawing.Point(29, 513);
			this.lblCalcTotalPrice.Name = "lblCalcTotalPrice";
			this.lblCalcTotalPrice.Size = new System.Drawing.Size(63, 22);
			this.lblCalcTotalPrice.TabIndex = 83;
			this.lblCalcTotalPrice.Text = "计算总价";
			this.lblCalcTotalPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblCalcTotalPrice.Click += new System.EventHandler(this.lblCalcTotalPrice_Click);
			// 
			// lblPayDateStyle2
			// 
			this.lblPayDateStyle2.AutoSize = true;
			this.lblPayDateStyle2.Location = new System.Drawing.Point(536, 432);
			this.lblPayDateStyle2.Name = "lblPayDateStyle2";
			this.lblPayDateStyle2.Size = new System.Drawing.Size(77, 12);
			this.lblPayDateStyle2.TabIndex = 74;
			this.lblPayDateStyle2.Text = "(2009-09-28)";
			this.lblPayDateStyle2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtRemark
			// 
			this.edtRemark.Location = new System.Drawing.Point(461, 650);
			this.edtRemark.MaxLength = 1000;
			this.edtRemark.Multiline = true;
			this.edtRemark.Name = "edtRemark";
			this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtRemark.Size = new System.Drawing.Size(350, 48);
			this.edtRemark.TabIndex = 73;
			// 
			// edtPrice
			// 
			this.edtPrice.BackColor = System.Drawing.Color.White;
			this.edtPrice.Location = new System.Drawing.Point(95, 479);
			this.edtPrice.MaxLength = 5;
			this.edtPrice.Name = "edtPrice";
			this.edtPrice.ReadOnly = true;
			this.edtPrice.Size = new System.Drawing.Size(89, 21);
			this.edtPrice.TabIndex = 80;
			this.edtPrice.TextChanged += new System.EventHandler(this.edtPrice_TextChanged);
			// 
			// lblPrice
			// 
			this.lblPrice.Location = new System.Drawing.Point(30, 478);
			this.lblPrice.Name = "lblPrice";
			this.lblPrice.Size = new System.Drawing.Size(63, 22);
			this.lblPrice.TabIndex = 81;
			this.lblPrice.Text = "任务单价";
			this.lblPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblRemark
			// 
			this.lblRemark.Location = new System.Drawing.Point(399, 648);
			this.lblRemark.Name = "lblRemark";
			this.lblRemark.Size = new System.Drawing.Size(56, 23);
			this.lblRemark.TabIndex = 72;
			this.lblRemark.Text = "备注";
			this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblPayDateStyle
			// 
			this.lblPayDateStyle.AutoSize = true;
			this.lblPayDateStyle.Location = new System.Drawing.Point(528, 408);
			this.lblPayDateStyle.Name = "lblPayDateStyle";
			this.lblPayDateStyle.Size = new System.Drawing.Size(89, 12);
			this.lblPayDateStyle.TabIndex = 71;
			this.lblPayDateStyle.Text = "(支付日期格式)";
			this.lblPayDateStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblPaid
			// 
			this.lblPaid.Location = new System.Drawing.Point(602, 624);
			this.lblPaid.Name = "lblPaid";
			this.lblPaid.Size = new System.Drawing.Size(72, 23);
			this.lblPaid.TabIndex = 69;
			this.lblPaid.Text = "已支付金额";
			this.lblPaid.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtPaid
			// 
			this.edtPaid.Location = new System.Drawing.Point(682, 623);
			this.edtPaid.MaxLength = 20;
			this.edtPaid.Name = "edtPaid";
			this.edtPaid.Size = new System.Drawing.Size(97, 21);
			this.edtPaid.TabIndex = 68;
			this.edtPaid.Text = "0.00";
			// 
			// btnMore
			// 
			this.btnMore.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMore.Location = new System.Drawing.Point(82, 436);
			this.btnMore.Name = "btnMore";
			this.btnMore.Size = new System.Drawing.Size(80, 23);
			this.btnMore.TabIndex = 5;
			this.btnMore.Text = "更多...";
			this.btnMore.Visible = false;
			this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.pnlTaskName);
			this.groupBox1.Controls.Add(this.lblPlease);
			this.groupBox1.Controls.Add(this.lblFinshRate);
			this.groupBox1.Controls.Add(this.edtPro);
			this.groupBox1.Controls.Add(this.lblPro);
			this.groupBox1.Controls.Add(this.lblEndNote);
			this.groupBox1.Controls.Add(this.lblBeginNote);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.edtProEndTime);
			this.groupBox1.Controls.Add(this.lblPreEndTime);
			this.groupBox1.Controls.Add(this.lblProBeginTime);
			this.groupBox1.Controls.Add(this.lnlDesc);
			this.groupBox1.Controls.Add(this.edtDesc);
			this.groupBox1.Controls.Add(this.lblWorkType);
			this.groupBox1.Controls.Add(this.edtUserName);
			this.groupBox1.Controls.Add(this.lblUserName);
			this.groupBox1.Controls.Add(this.edtProBeginTime);
			this.groupBox1.Controls.Add(this.edtWorkType);
			this.groupBox1.Controls.Add(this.lblWorkCount);
			this.groupBox1.Controls.Add(this.edtWorkCount);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Location = new System.Drawing.Point(21, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(417, 315);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// pnlTaskName
			// 
			this.pnlTaskName.Controls.Add(this.edtExStringB);
			this.pnlTaskName.Controls.Add(this.label7);
			this.pnlTaskName.Location = new System.Drawing.Point(170, 55);
			this.pnlTaskName.Name = "pnlTaskName";
			this.pnlTaskName.Size = new System.Drawing.Size(221, 28);
			this.pnlTaskName.TabIndex = 90;
			// 
			// edtExStringB
			// 
			this.edtExStringB.BackColor = System.Drawing.Color.White;
			this.edtExStringB.Location = new System.Drawing.Point(59, 4);
			this.edtExStringB.MaxLength = 20;
			this.edtExStringB.Name = "edtExStringB";
			this.edtExStringB.ReadOnly = true;
			this.edtExStringB.Size = new System.Drawing.Size(157, 21);
			this.edtExStringB.TabIndex = 12;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(-1, 7);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(58, 15);
			this.label7.TabIndex = 11;
			this.label7.Text = "任务名称";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblPlease
			// 
			this.lblPlease.AutoSize = true;
			this.lblPlease.Location = new System.Drawing.Point(205, 284);
			this.lblPlease.Name = "lblPlease";
			this.lblPlease.Size = new System.Drawing.Size(125, 12);
			this.lblPlease.TabIndex = 89;
			this.lblPlease.Text = "请准时或提前提交稿件";
			this.lblPlease.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFinshRate
			// 
			this.lblFinshRate.AutoSize = true;
			this.lblFinshRate.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(255)));
			this.lblFinshRate.Location = new System.Drawing.Point(75, 283);
			this.lblFinshRate.Name = "lblFinshRate";
			this.lblFinshRate.Size = new System.Drawing.Size(77, 12);
			this.lblFinshRate.TabIndex = 88;
			this.lblFinshRate.Text = "我的进度：0%";
			this.lblFinshRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtPro
			// 
			this.edtPro.BackColor = System.Drawing.Color.White;
			this.edtPro.Location = new System.Drawing.Point(73, 24);
			this.edtPro.MaxLength = 20;
			this.edtPro.Name = "edtPro";
			this.edtPro.ReadOnly = true;
			this.edtPro.Size = new System.Drawing.Size(314, 21);
			this.edtPro.TabIndex = 86;
			// 
			// lblPro
			// 
			this.lblPro.Location = new System.Drawing.Point(25, 27);
			this.lblPro.Name = "lblPro";
			this.lblPro.Size = new System.Drawing.Size(44, 15);
			this.lblPro.TabIndex = 87;
			this.lblPro.Text = "项目";
			this.lblPro.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblEndNote
			// 
			this.lblEndNote.AutoSize = true;
			this.lblEndNote.Location = new System.Drawing.Point(232, 130);
			this.lblEndNote.Name = "lblEndNote";
			this.lblEndNote.Size = new System.Drawing.Size(137, 12);
			this.lblEndNote.TabIndex = 79;
			this.lblEndNote.Text = "（交稿时间，结束时间）";
			this.lblEndNote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblBeginNote
			// 
			this.lblBeginNote.AutoSize = true;
			this.lblBeginNote.Location = new System.Drawing.Point(232, 99);
			this.lblBeginNote.Name = "lblBeginNote";
			this.lblBeginNote.Size = new System.Drawing.Size(137, 12);
			this.lblBeginNote.TabIndex = 78;
			this.lblBeginNote.Text = "（派稿时间，开始时间）";
			this.lblBeginNote.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(19, 212);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(47, 17);
			this.label1.TabIndex = 33;
			this.label1.Text = "及要求";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtProEndTime
			// 
			this.edtProEndTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			this.edtProEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.edtProEndTime.Location = new System.Drawing.Point(72, 124);
			this.edtProEndTime.Name = "edtProEndTime";
			this.edtProEndTime.Size = new System.Drawing.Size(152, 21);
			this.edtProEndTime.TabIndex = 32;
			// 
			// lblPreEndTime
			// 
			this.lblPreEndTime.Location = new System.Drawing.Point(45, 126);
			this.lblPreEndTime.Name = "lblPreEndTime";
			this.lblPreEndTime.Size = new System.Drawing.Size(21, 15);
			this.lblPreEndTime.TabIndex = 31;
			this.lblPreEndTime.Text = "至";
			this.lblPreEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblProBeginTime
			// 
			this.lblProBeginTime.Location = new System.Drawing.Point(9, 94);
			this.lblProBeginTime.Name = "lblProBeginTime";
			this.lblProBeginTime.Size = new System.Drawing.Size(58, 19);
			this.lblProBeginTime.TabIndex = 28;
			this.lblProBeginTime.Text = "任务时间";
			this.lblProBeginTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lnlDesc
			// 
			this.lnlDesc.Location = new System.Drawing.Point(7, 195);
			this.lnlDesc.Name = "lnlDesc";
			this.lnlDesc.Size = new System.Drawing.Size(59, 16);
			this.lnlDesc.TabIndex = 25;
			this.lnlDesc.Text = "任务说明";
			this.lnlDesc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtDesc
			// 
			this.edtDesc.BackColor = System.Drawing.Color.White;
			this.edtDesc.Location = new System.Drawing.Point(71, 195);
			this.edtDesc.MaxLength = 2000;
			this.edtDesc.Multiline = true;
			this.edtDesc.Name = "edtDesc";
			this.edtDesc.ReadOnly = true;
			this.edtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edtDesc.Size = new System.Drawing.Size(331, 74);
			this.edtDesc.TabIndex = 5;
			// 
			// lblWorkType
			// 
			this.lblWorkType.Location = new System.Drawing.Point(10, 163);
			this.lblWorkType.Name = "lblWorkType";
			this.lblWorkType.Size = new System.Drawing.Size(57, 16);
			this.lblWorkType.TabIndex = 10;
			this.lblWorkType.Text = "工作类型";
			this.lblWorkType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtUserName
			// 
			this.edtUserName.BackColor = System.Drawing.Color.White;
			this.edtUserName.Location = new System.Drawing.Point(73, 58);
			this.edtUserName.MaxLength = 20;
			this.edtUserName.Name = "edtUserName";
			this.edtUserName.ReadOnly = true;
			this.edtUserName.Size = new System.Drawing.Size(90, 21);
			this.edtUserName.TabIndex = 0;
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(11, 60);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(58, 17);
			this.lblUserName.TabIndex = 6;
			this.lblUserName.Text = "任务成员";
			this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtProBeginTime
			// 
			this.edtProBeginTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
			this.edtProBeginTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.edtProBeginTime.Location = new System.Drawing.Point(73, 94);
			this.edtProBeginTime.Name = "edtProBeginTime";
			this.edtProBeginTime.Size = new System.Drawing.Size(151, 21);
			this.edtProBeginTime.TabIndex = 4;
			// 
			// edtWorkType
			// 
			this.edtWorkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.edtWorkType.Items.AddRange(new object[] {
															 "翻译",
															 "审校",
															 "排版",
															 "自定义"});
			this.edtWorkType.Location = new System.Drawing.Point(73, 162);
			this.edtWorkType.MaxLength = 20;
			this.edtWorkType.Name = "edtWorkType";
			this.edtWorkType.Size = new System.Drawing.Size(150, 20);
			this.edtWorkType.TabIndex = 4;
			this.edtWorkType.Text = "翻译";
			// 
			// lblWorkCount
			// 
			this.lblWorkCount.Location = new System.Drawing.Point(230, 163);
			this.lblWorkCount.Name = "lblWorkCount";
			this.lblWorkCount.Size = new System.Drawing.Size(58, 19);
			this.lblWorkCount.TabIndex = 8;
			this.lblWorkCount.Text = "工作量";
			this.lblWorkCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// edtWorkCount
			// 
			this.edtWorkCount.BackColor = System.Drawing.Color.White;
			this.edtWorkCount.Location = new System.Drawing.Point(291, 161);
			this.edtWorkCount.MaxLength = 100;
			this.edtWorkCount.Name = "edtWorkCount";
			this.edtWorkCount.ReadOnly = true;
			this.edtWorkCount.Size = new System.Drawing.Size(68, 21);
			this.edtWorkCount.TabIndex = 2;
			this.edtWorkCount.TextChanged += new System.EventHandler(this.edtWorkCount_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(360, 164);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 16);
			this.label2.TabIndex = 77;
			this.label2.Text = "(字)";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(363, 339);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOk.Location = new System.Drawing.Point(448, 436);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "确定";
			this.btnOk.Visible = false;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// frmViewTask
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(461, 376);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmViewTask";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "任务详细信息";
			this.Load += new System.EventHandler(this.frmAddTask_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.pnlTaskName.ResumeLayout(false);
			this.pnlTaskName.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region 事件
		/// <summary>
		/// Carries the ProState that was just saved, so AddFinished subscribers get the record with
		/// its id already filled in.
		/// </summary>
		public class AddEventArgs : EventArgs
		{
			private model.ProState _proState;

			public AddEventArgs(model.ProState proState)
			{
				_proState = proState;
			}

			public model.ProState proState
			{
				get
				{
					return _proState;
				}
			}
		}
		public delegate void AddHandle(object sender, AddEventArgs e);
		/// <summary>
		/// Raised from the OK handler only after a successful add or modify, before the form
		/// closes.
		/// </summary>
		public event AddHandle AddFinished;
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close lets a caller of ShowDialog see Cancel.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			string message="";
			// Only the work type is checked here. The numeric fields are checked below, and each
			// failure returns before anything is stored.
			if(!CheckData(ref message))
			{
				MessageBox.Show(message,"提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}

			//检查工作量
			int workCount = 0;
			// For example, "2500" gives 2500, while "abc" or "0" end as -1 and stop the save.
			if(edtWorkCount.Text.Trim() != "")
			{
				try
				{
					workCount = int.Parse(edtWorkCount.Text.Trim());
				}
				catch
				{
					workCount = -1;
				}
				// An unparsable, zero or negative count is rejected. An empty box leaves 0, which
				// passes and is saved as 0.
				if(workCount <= 0) workCount = -1;
			}
			if(workCount == -1)
			{
				MessageBox.Show("工作量必须是大于0的整数值，请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			model.ProState proState;
			// The stored record is loaded first, so fields this form does not edit keep their
			// values when it is saved.
			proState = Global.netProEngine.GetProStateById(TaskId);
			// The caller's public fields overwrite the stored owner and project, so they win over
			// what the record held.
			proState.projectId = ProjectId;
			proState.projectCode = ProjectName;
			proState.userId = UserId;
			proState.userName = UserName;
			proState.workType = edtWorkType.Text.Trim();
			proState.workCount = workCount;
			proState.desc = edtDesc.Text.Trim();
			// A picker's Text follows its custom format yyyy-MM-dd HH:mm:ss, so the dates are
			// stored in that form.
			proState.proBeginDate = edtProBeginTime.Text;
			proState.proEndDate = edtProEndTime.Text;

			// Equal start and end times are rejected too. Returning here saves nothing, even
			// though proState has already been changed in memory.
			if (edtProBeginTime.Value >= edtProEndTime.Value)
			{
				MessageBox.Show("开始日期不能大于截止日期！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(proState.id == -10000)
			{

			}

			// Empty price text leaves 0. Non-numeric text stops the save with a message. The two
			// amounts below follow the same rule.
			float price=0;
			string strPrice = edtPrice.Text.Trim();
			if(strPrice.Length > 0)
			{
				try
				{
					price = float.Parse(strPrice);
				}
				catch
				{
					MessageBox.Show("单价必须是数值，请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
			}
			proState.price = price;
			
			float totalPrice=0;
			strPrice = edtTotalPrice.Text.Trim();
			if(strPrice.Length > 0)
			{
				try
				{
					totalPrice = float.Parse(strPrice);
				}
				catch
				{
					MessageBox.Show("总价必须是数值，请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
			}
			proState.totalPrice = totalPrice;

			float paidPrice=0;
			strPrice = edtPaid.Text.Trim();
			if(strPrice.Length > 0)
			{
				try
				{
					paidPrice = float.Parse(strPrice);
				}
				catch
				{
					MessageBox.Show("支付金额必须是数值，请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return;
				}
			}
			proState.paidPrice = paidPrice;
			proState.remark = edtRemark.Text.Trim();
			try
			{
				// SelectedItem is null when nothing is selected. The exception is swallowed, so
				// payState keeps its loaded value.
				proState.payState = cbxPayState.SelectedItem.ToString();
			}
			catch{}

			bool bOk=false;
			// An id of -10000 marks a record not yet stored. All of its dates are stamped with the
			// current time.
			if(proState.id == -10000)
			{
				proState.createDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				proState.beginDate = proState.createDate;
				proState.endDate = proState.createDate;
				proState.selfProEndDate = proState.createDate;
				bOk = Global.netProEngine.AddProState(proState);
				// After the add, the new record's id is read back as the largest id in the store.
				proState.id = Global.netProEngine.GetMaxProStateId();
			}
			else
			{
				bOk = Global.netProEngine.ModifyProState(proState);
			}
			// On failure the form stays open and keeps the edited values.
			if(!bOk)
			{
				MessageBox.Show("分配失败！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			else
			{
				// Subscribers run before the dialog closes, while the form's fields are still
				// readable.
				if(AddFinished != null)
				{
					AddFinished(this, new AddEventArgs(proState));
				}


				this.Hide();
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void frmAddTask_Load(object sender, System.EventArgs e)
		{
			// Starts from the login name, so the box still shows something when neither lookup
			// finds the user.
			string userName = UserName;
			model.User userObj = Global.GetUserByName(UserName);
			if(userObj != null)
			{
				userName = userObj.trueName;
				UserId = userObj.id;
			}
			else
			{
				// The second engine is asked only when the local lookup fails and the version code
				// is TWIN. Any exception leaves UserId as it was.
				if(Global.VerCode == "TWIN")
				{
					try
					{
						com.selrelio.ExUserInfo mUser = GlobalNetEngines.twinEngine.GetUserInfo(UserName);
						if(mUser != null)
						{
							// Ids from the twin engine are stored plus 1000000 (e.g. 42 becomes
							// 1000042). Anything that reads UserId later sees the offset value.
							UserId = mUser.UserId + 1000000;
							userName = mUser.Member.TrueName;
						}
					}
					catch{}
				}
			}
			edtUserName.Text = userName;

			//获得项目信息
			model.Project proObj;
			// The project supplies the id=name text, the language pair for the caption and the
			// state that decides lblPlease.
			proObj = Global.netProEngine.GetProjectById(ProjectId);
			edtPro.Text = proObj.id.ToString() + "=" + proObj.name;

			//讲工作任务信息显示出来
			model.ProState proState;
			proState = Global.netProEngine.GetProStateById(TaskId);

			string lanPair = Global.GetLanWayString(proObj.sourceLanguage, proObj.targetLanguage, true);
			// For an unsaved record (id -10000) the designer defaults stay in the fields above.
			// The exStringB, remark and progress fields below are still filled.
			if(proState.id == -10000)
			{
			}
			else
			{
				edtWorkType.Text = proState.workType;
				// Setting this text fires edtWorkCount_TextChanged. That handler recomputes
				// edtCalcTotalPrice from whatever edtPrice holds at that moment.
				edtWorkCount.Text = proState.workCount.ToString();
				// A zero or negative count is shown as blank, not as a number.
				if(proState.workCount <= 0) edtWorkCount.Text="";
				
				try
				{
					// If the begin date fails to parse, the end date is skipped too, and both
					// pickers keep their defaults.
					edtProBeginTime.Value = DateTime.Parse(proState.proBeginDate);
					edtProEndTime.Value = DateTime.Parse(proState.proEndDate);
				}
				catch{}
				edtDesc.Text = proState.desc;
				this.Text = string.Format("任务信息_任务单【{0}】_{1}", proState.id, lanPair);

				//计算任务的价格
				edtPrice.Text = proState.price.ToString();
				// The price is per thousand words. For example, 80 × 2500 / 1000 gives "200.00".
				edtCalcTotalPrice.Text = ((proState.price * proState.workCount) / 1000F).ToString("f2");

				// This must come after the price and calculated total, because each of those
				// rewrites edtTotalPrice through the TextChanged chain. Writing the stored total
				// last keeps it visible.
				edtTotalPrice.Text = proState.totalPrice.ToString("f2");
			
				edtPaid.Text = proState.paidPrice.ToString("f2");
				try
				{
					// IndexOf returns -1 for a value not in the list, which leaves nothing
					// selected. A stored empty string selects the blank first item.
					cbxPayState.SelectedIndex = cbxPayState.Items.IndexOf(proState.payState);
				}
				catch{}
			}
			edtExStringB.Text = proState.exStringB;
			edtRemark.Text = proState.remark;
			//在此讲完成度等信息显示出来
			lblFinshRate.Text = string.Format("我的进度：{0}%", proState.finishRate);
			// This formats the designer text's {0} placeholder in place. It works only once,
			// because after this the label no longer holds the placeholder.
			lblStateTotalPrice.Text = string.Format(lblStateTotalPrice.Text, proState.totalPrice.ToString("f2"));

			// In TWIN the price label always shows, whatever the caller set in IsShowPrice.
			if(Global.VerCode == "TWIN") IsShowPrice = true;
			lblStateTotalPrice.Visible = this.IsShowPrice;

			try
			{
				// The label shows only while the project's state is 0. Any exception leaves it as
				// the designer set it.
				lblPlease.Visible = (proObj.state == 0);
			}
			catch{}
		}

		/// <summary>
		/// Returns false and puts a message in rMessage when the work type is empty. The caller
		/// checks all other fields itself.
		/// </summary>
		private bool CheckData(ref string rMessage)
		{
			bool bOk = true;
			rMessage = "";
			string workType = edtWorkType.Text.Trim();
			// "自定义" is a list item that must be replaced with a typed work type, so it counts as
			// empty.
			if(workType.Length < 1 || workType=="自定义")
			{
				rMessage = "请输入工作类型。";
				bOk = false;
			}
			return bOk;
		}

		private void btnMore_Click(object sender, System.EventArgs e)
		{
			int normalHeight = 506;
			int fullHeight = 583;
			// This toggles the height. Anything below 583 expands to 583, and anything else
			// shrinks to 506.
			if(this.Height < fullHeight) 
			{
				this.Height = fullHeight;
			}
			else
			{
				this.Height = normalHeight;
			}
		}

		private void lblCalcTotalPrice_Click(object sender, System.EventArgs e)
		{
		}

		private void btnViewPro_Click(object sender, System.EventArgs e)
		{
		}

		private void edtWorkCount_TextChanged(object sender, System.EventArgs e)
		{
			// Recomputes the calculated total from the current count and price. A non-numeric
			// count shows a message but still computes with 0.
			int workCount=0;
			string strWorkCount = edtWorkCount.Text.Trim();
			if(strWorkCount.Length > 0)
			{
				try
				{
					workCount = int.Parse(strWorkCount);
				}
				catch
				{
					MessageBox.Show("工作量必须是数值，请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}

			// A bad price is treated as 0 here without a message, while edtPrice_TextChanged warns
			// about it.
			float price=0;
			string strPrice = edtPrice.Text.Trim();
			if(strPrice.Length > 0)
			{
				try
				{
					price = float.Parse(strPrice);
				}
				catch
				{
				}
			}
			// The price is per thousand words. For example, price 80 and count 2500 give 200.
			float totalPrice = price * workCount / 1000F;
			// Both branches end by writing the total in f2 form, so a zero result shows 0.00.
			if(totalPrice == 0)
			{
				//没有设置单价或者工作量
				if(strPrice.Length > 0 && edtWorkCount.Text.Trim().Length > 0)
				{
					edtCalcTotalPrice.Text = "";
				}
				edtCalcTotalPrice.Text = totalPrice.ToString("f2");
			}
			else
			{
				edtCalcTotalPrice.Text = totalPrice.ToString("f2");
			}
		}

		private void edtPrice_TextChanged(object sender, System.EventArgs e)
		{
			float price=0;
			string strPrice = edtPrice.Text.Trim();
			if(strPrice.Length > 0)
			{
				try
				{
					price = float.Parse(strPrice);
				}
				catch
				{
					MessageBox.Show("单价必须是数值，请检查！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
			}

			// An empty or non-numeric count counts as 0, with no message.
			int workCount=0;
			try
			{
				workCount = int.Parse(edtWorkCount.Text.Trim());
			}
			catch{}

			float totalPrice = price * workCount / 1000F;
			if(totalPrice == 0)
			{
				//没有设置单价或者工作量
				if(strPrice.Length > 0 && edtWorkCount.Text.Trim().Length > 0)
				{
					edtCalcTotalPrice.Text = "";
				}
				edtCalcTotalPrice.Text = totalPrice.ToString("f2");
			}
			else
			{
				edtCalcTotalPrice.Text = totalPrice.ToString("f2");
			}
		}

		private void edtCalcTotalPrice_TextChanged(object sender, System.EventArgs e)
		{
			// The copy runs first, so an empty computed total also clears edtTotalPrice. Only
			// non-empty text is parsed.
			edtTotalPrice.Text = edtCalcTotalPrice.Text;
			if(edtCalcTotalPrice.Text.Length > 0)
			{
				// The computed text comes from ToString("f2") in this form, so it parses back.
				// This line only rounds it to two decimals again.
				edtTotalPrice.Text = float.Parse(edtCalcTotalPrice.Text.Trim()).ToString("f2");
			}
		}

		private void btnTaskDoc_Click(object sender, System.EventArgs e)
		{
			model.Project proObj;
			// The project is read again only to pass its id. The dialog gets the global login
			// name, not this form's UserName.
			proObj = Global.netProEngine.GetProjectById(this.ProjectId);

			DocumentBusiness.frmTaskGetDoc frm = new DocumentBusiness.frmTaskGetDoc();
			frm.ProjectId = proObj.id;
			frm.UserName = Global.UserName;
			frm.ProPath = @"files\project";
			frm.SubPath = @"原文";
			// When tasks are kept separate, documents live in a per-task folder. For example,
			// TaskId 17 gives "17\原文".
			if(Global.VerCode == "OBVOTOR" | Global.IsUserEnabaleMutiTasks)
			{
				frm.SubPath = this.TaskId.ToString() + @"\原文";
			}
			// The dialog result is not used. The dialog is disposed once it closes.
			if(frm.ShowDialog() == DialogResult.OK)
			{
			}
			frm.Dispose();
		}

	}
}
