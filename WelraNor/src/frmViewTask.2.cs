/*
 * Shows and edits one project member's task record. On load, it looks up the member's display name
 * and id, shows the project as "id=name", and fills the fields from the record that
 * Share.GetProState returns for ProjectId and UserName. Workload and unit price are chained
 * through TextChanged handlers: either change recomputes the calculated total, which then copies
 * into the actual total. The Ok handler validates the inputs, writes them back onto a freshly
 * fetched record, and adds or modifies it through Global.netProEngine, choosing by the -10000 id.
 * It then raises AddFinished. Callers must set ProjectId and UserName before showing the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 任务详细信息
	/// </summary>
	public class frmViewTask : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// ProjectId and UserName are the lookup keys read by Load, by the Ok handler and by the
        /// task-document button.
        /// </summary>
        public int ProjectId = -1;
        public string ProjectName = "";
        /// <summary>
        /// Replaced in Load by the id of the user found by name; it stays -1 when no user matches.
        /// </summary>
        public int UserId = -1 ;
        public string UserName = "";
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
        private System.Windows.Forms.Label label8;

		public frmViewTask()
		{
			// 初始化组件
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on the explicit dispose path, and only when
			// the container was created.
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
            this.cbxPayState = new System.Windows.Forms.ComboBox();
            this.lblPayState = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblPayDateStyle2 = new System.Windows.Forms.Label();
            this.edtRemark = new System.Windows.Forms.TextBox();
            this.lblRemark = new System.Windows.Forms.Label();
            this.lblPayDateStyle = new System.Windows.Forms.Label();
            this.lblPaid = new System.Windows.Forms.Label();
            this.edtPaid = new System.Windows.Forms.TextBox();
            this.btnMore = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblFinshRate = new System.Windows.Forms.Label();
            this.btnViewPro = new System.Windows.Forms.Button();
            this.edtPro = new System.Windows.Forms.TextBox();
            this.lblPro = new System.Windows.Forms.Label();
            this.lblTotalPrice = new System.Windows.Forms.Label();
            this.edtTotalPrice = new System.Windows.Forms.TextBox();
            this.lblCalcTotalPrice = new System.Windows.Forms.Label();
            this.edtCalcTotalPrice = new System.Windows.Forms.TextBox();
            this.lblPrice = new System.Windows.Forms.Label();
            this.edtPrice = new System.Windows.Forms.TextBox();
            this.lblEndNote = new System.Windows.Forms.Label();
            this.lblBeginNote = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.edtProEndTime = new System.Windows.Forms.DateTimePicker();
            this.edtWorkCount = new System.Windows.Forms.TextBox();
            this.lblPreEndTime = new System.Windows.Forms.Label();
            this.lblProBeginTime = new System.Windows.Forms.Label();
            this.lnlDesc = new System.Windows.Forms.Label();
            this.edtDesc = new System.Windows.Forms.TextBox();
            this.lblWorkType = new System.Windows.Forms.Label();
            this.lblWorkCount = new System.Windows.Forms.Label();
            this.edtUserName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.edtProBeginTime = new System.Windows.Forms.DateTimePicker();
            this.edtWorkType = new System.Windows.Forms.ComboBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnTaskDoc = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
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
            this.pnlMain.Controls.Add(this.label2);
            this.pnlMain.Controls.Add(this.btnMore);
            this.pnlMain.Controls.Add(this.groupBox1);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.edtWorkCount);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.lblWorkCount);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(472, 477);
            this.pnlMain.TabIndex = 0;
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
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label8);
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
            this.groupBox1.Location = new System.Drawing.Point(21, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(431, 413);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(68, 389);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(185, 12);
            this.label8.TabIndex = 89;
            this.label8.Text = "请准时或提前按交稿日期提交稿件";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFinshRate
            // 
            this.lblFinshRate.AutoSize = true;
            this.lblFinshRate.Location = new System.Drawing.Point(236, 164);
            this.lblFinshRate.Name = "lblFinshRate";
            this.lblFinshRate.Size = new System.Drawing.Size(101, 12);
            this.lblFinshRate.TabIndex = 88;
            this.lblFinshRate.Text = "当前我的进度：0%";
            this.lblFinshRate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // edtPro
            // 
            this.edtPro.BackColor = System.Drawing.Color.White;
            this.edtPro.Location = new System.Drawing.Point(73, 24);
            this.edtPro.MaxLength = 20;
            this.edtPro.Name = "edtPro";
            this.edtPro.ReadOnly = true;
            this.edtPro.Size = new System.Drawing.Size(336, 21);
            this.edtPro.TabIndex = 86;
            // 
            // lblPro
            // 
            this.lblPro.AutoSize = true;
            this.lblPro.Location = new System.Drawing.Point(37, 29);
            this.lblPro.Name = "lblPro";
            this.lblPro.Size = new System.Drawing.Size(29, 12);
            this.lblPro.TabIndex = 87;
            this.lblPro.Text = "项目";
            this.lblPro.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTotalPrice
            // 
            this.lblTotalPrice.Location = new System.Drawing.Point(223, 513);
            this.lblTotalPrice.Name = "lblTotalPrice";
            this.lblTotalPrice.Size = new System.Drawing.Size(63, 22);
            this.lblTotalPrice.TabIndex = 85;
            this.lblTotalPrice.Text = "实际总价";
            this.lblTotalPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // lblPrice
            // 
            this.lblPrice.Location = new System.Drawing.Point(223, 477);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(63, 22);
            this.lblPrice.TabIndex = 81;
            this.lblPrice.Text = "任务单价";
            this.lblPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtPrice
            // 
            this.edtPrice.BackColor = System.Drawing.Color.White;
            this.edtPrice.Location = new System.Drawing.Point(288, 477);
            this.edtPrice.MaxLength = 5;
            this.edtPrice.Name = "edtPrice";
            this.edtPrice.ReadOnly = true;
            this.edtPrice.Size = new System.Drawing.Size(103, 21);
            this.edtPrice.TabIndex = 80;
            this.edtPrice.TextChanged += new System.EventHandler(this.edtPrice_TextChanged);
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
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(188, 482);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 77;
            this.label2.Text = "(字)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 218);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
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
            // edtWorkCount
            // 
            this.edtWorkCount.BackColor = System.Drawing.Color.White;
            this.edtWorkCount.Location = new System.Drawing.Point(94, 477);
            this.edtWorkCount.MaxLength = 100;
            this.edtWorkCount.Name = "edtWorkCount";
            this.edtWorkCount.ReadOnly = true;
            this.edtWorkCount.Size = new System.Drawing.Size(89, 21);
            this.edtWorkCount.TabIndex = 2;
            this.edtWorkCount.TextChanged += new System.EventHandler(this.edtWorkCount_TextChanged);
            // 
            // lblPreEndTime
            // 
            this.lblPreEndTime.AutoSize = true;
            this.lblPreEndTime.Location = new System.Drawing.Point(48, 128);
            this.lblPreEndTime.Name = "lblPreEndTime";
            this.lblPreEndTime.Size = new System.Drawing.Size(17, 12);
            this.lblPreEndTime.TabIndex = 31;
            this.lblPreEndTime.Text = "至";
            this.lblPreEndTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblProBeginTime
            // 
            this.lblProBeginTime.AutoSize = true;
            this.lblProBeginTime.Location = new System.Drawing.Point(12, 99);
            this.lblProBeginTime.Name = "lblProBeginTime";
            this.lblProBeginTime.Size = new System.Drawing.Size(53, 12);
            this.lblProBeginTime.TabIndex = 28;
            this.lblProBeginTime.Text = "任务时间";
            this.lblProBeginTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lnlDesc
            // 
            this.lnlDesc.AutoSize = true;
            this.lnlDesc.Location = new System.Drawing.Point(10, 197);
            this.lnlDesc.Name = "lnlDesc";
            this.lnlDesc.Size = new System.Drawing.Size(53, 12);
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
            this.edtDesc.Size = new System.Drawing.Size(336, 182);
            this.edtDesc.TabIndex = 5;
            // 
            // lblWorkType
            // 
            this.lblWorkType.AutoSize = true;
            this.lblWorkType.Location = new System.Drawing.Point(12, 163);
            this.lblWorkType.Name = "lblWorkType";
            this.lblWorkType.Size = new System.Drawing.Size(53, 12);
            this.lblWorkType.TabIndex = 10;
            this.lblWorkType.Text = "工作类型";
            this.lblWorkType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblWorkCount
            // 
            this.lblWorkCount.AutoSize = true;
            this.lblWorkCount.Location = new System.Drawing.Point(27, 481);
            this.lblWorkCount.Name = "lblWorkCount";
            this.lblWorkCount.Size = new System.Drawing.Size(65, 12);
            this.lblWorkCount.TabIndex = 8;
            this.lblWorkCount.Text = "任务工作量";
            this.lblWorkCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtUserName
            // 
            this.edtUserName.BackColor = System.Drawing.Color.White;
            this.edtUserName.Location = new System.Drawing.Point(73, 58);
            this.edtUserName.MaxLength = 20;
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.ReadOnly = true;
            this.edtUserName.Size = new System.Drawing.Size(336, 21);
            this.edtUserName.TabIndex = 0;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(13, 64);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(53, 12);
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
            this.edtWorkType.Location = new System.Drawing.Point(73, 160);
            this.edtWorkType.MaxLength = 20;
            this.edtWorkType.Name = "edtWorkType";
            this.edtWorkType.Size = new System.Drawing.Size(150, 20);
            this.edtWorkType.TabIndex = 4;
            this.edtWorkType.Text = "翻译";
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(354, 436);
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
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(188, 519);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 89;
            this.label4.Text = "(元)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(393, 482);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 12);
            this.label5.TabIndex = 90;
            this.label5.Text = "(元/千字)";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(399, 518);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 91;
            this.label6.Text = "(元)";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnTaskDoc
            // 
            this.btnTaskDoc.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnTaskDoc.Location = new System.Drawing.Point(215, 436);
            this.btnTaskDoc.Name = "btnTaskDoc";
            this.btnTaskDoc.Size = new System.Drawing.Size(75, 23);
            this.btnTaskDoc.TabIndex = 92;
            this.btnTaskDoc.Text = "任务稿件";
            this.btnTaskDoc.Click += new System.EventHandler(this.btnTaskDoc_Click);
            // 
            // frmViewTask
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(472, 477);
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
            this.ResumeLayout(false);

        }

		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			
			// Setting DialogResult before Close makes ShowDialog return Cancel to the caller.
			DialogResult = DialogResult.Cancel;

			Close();
		}
        #region 捕获事件
        /// <summary>
        /// Carries the saved task record to AddFinished subscribers; the record is exposed
        /// read-only through proState.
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
                get { return _proState; }
            }
        }

        public delegate void AddHandle(object sender, AddEventArgs e);

        /// <summary>
        /// Raised only after AddProState or ModifyProState reports success.
        /// </summary>
        public event AddHandle AddFinished;
        #endregion

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            string Message = "";
            // CheckData runs first, so an invalid work type stops the save before any number is
            // parsed.
            if (!CheckData(ref Message))
            {
                MessageBox.Show(Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // A blank workload leaves 0 and passes this check. Non-numeric text or a value of zero
            // or less becomes -1 and is rejected. For example, "abc" or "-5" gives -1 and a
            // message, while "" is stored as 0.
            int workCount = 0;
            if (edtWorkCount.Text.Trim() != "")
            {
                try
                {
                    workCount = int.Parse(edtWorkCount.Text.Trim());
                }
                catch
                {
                    workCount = -1;
                }
                if (workCount <= 0)
                    workCount = -1;                
            }
            if ( workCount == - 1 )
            {
                MessageBox.Show("工作量必须是大于0的整数值，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return  ;
            }

            // The record is fetched again rather than reused from Load; an id of -10000 below
            // marks one not yet stored.
            model.ProState ps = Share.GetProState(ProjectId, UserName);
            ps.projectId = ProjectId;
            ps.projectCode = ProjectName;
            ps.userId = UserId;
            ps.userName = UserName;
            ps.workType = edtWorkType.Text.Trim();
            ps.workCount = workCount;
            ps.desc    = edtDesc.Text.Trim();
            // The dates are stored as picker text in the pickers' custom "yyyy-MM-dd HH:mm:ss"
            // format.
            ps.proBeginDate = edtProBeginTime.Text;
            ps.proEndDate = edtProEndTime.Text;

            // Because the test is >=, an end time equal to the start time is also rejected.
            if (edtProBeginTime.Value >= edtProEndTime.Value)
            {
                MessageBox.Show("开始日期不能大于截止日期！请检查。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // For price, total and paid amount alike, a blank field stores 0 and non-numeric text
            // aborts the save with a message.
            float price = 0;
            string cPrice = edtPrice.Text.Trim();
            if (cPrice.Length > 0)
            {
                try
                {
                    price = float.Parse(cPrice) ;
                }
                catch
                {
                    MessageBox.Show("单价必须是数值，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            ps.price = price;

            float totalPrice = 0;
            cPrice = edtTotalPrice.Text.Trim();
            if (cPrice.Length > 0)
            {
                try
                {
                    totalPrice = float.Parse(cPrice);
                }
                catch
                {
                    MessageBox.Show("总价必须是数值，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            ps.totalPrice = totalPrice;

            float paid = 0;
            cPrice = edtPaid.Text.Trim();
            if (cPrice.Length > 0)
            {
                try
                {
                    paid = float.Parse(cPrice);
                }
                catch
                {
                    MessageBox.Show("支付金额必须是数值，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            ps.paidPrice = paid;

            ps.remark = edtRemark.Text.Trim();

            // With no item selected, SelectedItem is null and ToString throws; the empty catch
            // then leaves payState as it was on the fetched record.
            try
            {
                ps.payState = cbxPayState.SelectedItem.ToString() ;
            }
            catch { }

            bool result = false;
            // A new record gets one timestamp in all four date fields. After the add, its id is
            // set to GetMaxProStateId so the event carries a real id.
            if (ps.id == -10000)
            {
                ps.createDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                ps.beginDate = ps.createDate;
                ps.endDate = ps.createDate;
                ps.selfProEndDate = ps.createDate ;
                result = Global.netProEngine.AddProState(ps);
                ps.id = Global.netProEngine.GetMaxProStateId();
            }
            else
            {
                result = Global.netProEngine.ModifyProState(ps) ;
            }
            if (!result)
            {
                MessageBox.Show("分配失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // The event fires before Hide and Close, so handlers run while the form still
                // exists.
                if (AddFinished != null)
                {
                    AddFinished(this, new frmViewTask.AddEventArgs(ps));
                }
                this.Hide();
                DialogResult = DialogResult.OK;
                Close();
            }
		}

		private void frmAddTask_Load(object sender, System.EventArgs e)
		{
            // The "more" button, which reveals the price area, is shown only when price display is
            // enabled globally.
            btnMore.Visible = Global.IsEnableShowPrice;

            model.User user = Global.GetUserByName(UserName) ;
            string trueName = UserName;
            // If the user name is not found, the raw UserName is displayed and UserId keeps its
            // previous value.
            if (user != null)
            {
                trueName = user.trueName ;
                UserId = user.id;
            }
            edtUserName.Text = trueName;
            model.Project project = Global.netProEngine.GetProjectById(ProjectId);
            edtPro.Text = project.id.ToString() + "=" + project.name;

            model.ProState ps = Share.GetProState(ProjectId, UserName);
            // For a new record, the fields keep their designer defaults; only the remark and
            // progress below are filled.
            if (ps.id == -10000)
            {
            }
            else
            {
                edtWorkType.Text = ps.workType;
                edtWorkCount.Text = ps.workCount.ToString();
                // A workload of zero or less is shown blank rather than as "0".
                if (ps.workCount <= 0)
                    edtWorkCount.Text = "";
                // If only the end date fails to parse, the start picker has already taken its
                // value; any failure leaves the remaining pickers unchanged.
                try
                {
                    edtProBeginTime.Value = DateTime.Parse(ps.proBeginDate);
                    edtProEndTime.Value = DateTime.Parse(ps.proEndDate);
                }
                catch { }

                edtDesc.Text = ps.desc;
                this.Text = string.Format("任务信息信息_任务单【{0}】", ps.id) ;
                // Order matters here. Setting workload and price fires their TextChanged handlers,
                // which rewrite the calculated total and, through it, the actual total. The stored
                // totalPrice must therefore be assigned last, or the cascade would overwrite it.
                edtPrice.Text = ps.price.ToString();
                // The total is price per thousand units times workload. For example, a price of 80
                // and a workload of 5000 give 80*5000/1000 = "400.00".
                edtCalcTotalPrice.Text = (ps.price * ps.workCount / 1000f).ToString("f2") ;
                edtTotalPrice.Text = ps.totalPrice.ToString("f2") ; 
                edtPaid.Text = ps.paidPrice.ToString("f2");
                try
                {
                    // IndexOf returns -1 for an unknown state, and a SelectedIndex of -1 just
                    // clears the selection.
                    cbxPayState.SelectedIndex = cbxPayState.Items.IndexOf(ps.payState);
                }
                catch { }
            }
            edtRemark.Text = ps.remark;
            // Progress is shown for both new and existing records, using the record's finishRate.
            lblFinshRate.Text = string.Format("当前我的进度：{0}%", ps.finishRate);
		}


        #region 数据检查
        /// <summary>
        /// Fails when the work type is blank or still the "自定义" list entry, and puts the prompt in
        /// rMessage; otherwise rMessage is left empty.
        /// </summary>
        private bool CheckData(ref string rMessage)
        {
            bool result = true;
            rMessage = "";
            string workType = edtWorkType.Text.Trim();
            if (workType.Length < 1 || workType == "自定义")
            {
                rMessage = "请输入工作类型。";
                result = false;
            }
            return result;
        }
        #endregion


        #region 显示更多任务内容（旧版任务编辑药）
        /// <summary>
        /// Toggles the form height. Below 583 it grows to 583; at 583 or more it shrinks to 506.
        /// This reveals or hides the workload and price rows under the group box.
        /// </summary>
        private void btnMore_Click(object sender, System.EventArgs e)
        {
            int h = 506;
            int w = 583;
            if (this.Height < w)
            {
                this.Height = w;
            }
            else
            {
                this.Height = h;
            }
        }
        #endregion

        private void lblCalcTotalPrice_Click(object sender, System.EventArgs e)
        {

        }

        private void btnViewPro_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Recomputes the calculated total whenever the workload changes. A non-numeric workload
        /// shows a message and counts as 0; an unparsable price silently counts as 0.
        /// </summary>
        private void edtWorkCount_TextChanged(object sender, System.EventArgs e)
        {
            int wordCount = 0;
            string cc = edtWorkCount.Text.Trim();
            if (cc.Length > 0)
            {
                try
                {
                    wordCount = int.Parse(cc);
                }
                catch
                {
                    MessageBox.Show("工作量必须是数值，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            float price = 0;
            string cPrice = edtPrice.Text.Trim();
            if (cPrice.Length > 0)
            {
                try
                {
                    price = float.Parse(cPrice);
                }
                catch
                {
                }
            }

            // With a price of 60 and a workload of 2500, this gives 150. In every branch the field
            // ends as this value formatted "f2", so a zero result shows "0.00", because the
            // blanking assignment is immediately overwritten.
            float calcTotalPrice = price * wordCount / 1000;
            if (calcTotalPrice == 0)
            {
                if (cPrice.Length > 0 && edtWorkCount.Text.Trim().Length > 0)
                {
                    edtCalcTotalPrice.Text = "";
                } edtCalcTotalPrice.Text = calcTotalPrice.ToString("f2");
            }
            else
            { edtCalcTotalPrice.Text = calcTotalPrice.ToString("f2"); }
        }

        /// <summary>
        /// Mirrors the workload handler with the roles swapped. Here a non-numeric price shows the
        /// message and an unparsable workload silently counts as 0.
        /// </summary>
        private void edtPrice_TextChanged(object sender, System.EventArgs e)
        {
            float price = 0;
            string cPrice = edtPrice.Text.Trim();
            if (cPrice.Length > 0)
            {
                try
                {
                    price = float.Parse(cPrice);
                }
                catch
                {
                    MessageBox.Show("单价必须是数值，请检查！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            int wordCount = 0;
            try
            {
                wordCount = int.Parse(edtWorkCount.Text.Trim());
            }
            catch { }
            float calcTotalPrice = price * wordCount / 1000;
            if (calcTotalPrice == 0)
            {
                if (cPrice.Length > 0 && edtWorkCount.Text.Trim().Length > 0)
                {
                    edtCalcTotalPrice.Text = "";
                }
                edtCalcTotalPrice.Text = calcTotalPrice.ToString("f2");
            }
            else
            { edtCalcTotalPrice.Text = calcTotalPrice.ToString("f2"); }
        }

        /// <summary>
        /// Every change to the calculated total flows into the actual total, reformatted to two
        /// decimals. An empty calculated total copies as empty.
        /// </summary>
        private void edtCalcTotalPrice_TextChanged(object sender, System.EventArgs e)
        {
            edtTotalPrice.Text = edtCalcTotalPrice.Text;
            if (edtCalcTotalPrice.Text.Length > 0)
            {
                edtTotalPrice.Text = float.Parse(edtCalcTotalPrice.Text.Trim()).ToString("f2");
            }
        }

        /// <summary>
        /// Opens the document dialog for this task's project. It passes the logged-in
        /// Global.UserName, not this form's UserName, along with a fixed relative path and
        /// subfolder. The dialog result is not used, and the dialog is disposed afterwards.
        /// </summary>
        private void btnTaskDoc_Click(object sender, System.EventArgs e)
        {
            model.Project project = Global.netProEngine.GetProjectById(ProjectId);

            DocumentBusiness.frmTaskGetDoc frm = new DocumentBusiness.frmTaskGetDoc();
            frm.ProjectId = project.id;
            frm.UserName = Global.UserName;
            frm.ProPath = @"files\project";
            frm.SubPath = "原文";
            if (frm.ShowDialog() == DialogResult.OK)
            {
            }
            frm.Dispose();
        }
    }
}
