using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelraNor
{
	/// <summary>
	/// 注册：显示本机机器码，输入注册码。
	/// 注册码须由发行方的注册服务核实；此处无法核实，因此注册一律不予通过。
	/// </summary>
	public class frmRegister : System.Windows.Forms.Form
	{
		private TextBox edtMachineCode;
		private TextBox edtRegCode;
		private Button btnOk;
		private Button btnCancel;

		public frmRegister()
		{
			this.Text = "注册";
			this.Font = new Font("宋体", 9F);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(360, 130);
			Label lblMachine = new Label();
			lblMachine.Text = "机器码：";
			lblMachine.Location = new Point(12, 18);
			lblMachine.AutoSize = true;
			edtMachineCode = new TextBox();
			edtMachineCode.ReadOnly = true;
			edtMachineCode.Location = new Point(80, 14);
			edtMachineCode.Size = new Size(265, 21);
			Label lblReg = new Label();
			lblReg.Text = "注册码：";
			lblReg.Location = new Point(12, 52);
			lblReg.AutoSize = true;
			edtRegCode = new TextBox();
			edtRegCode.Location = new Point(80, 48);
			edtRegCode.Size = new Size(265, 21);
			btnOk = new Button();
			btnOk.Text = "注册";
			btnOk.Location = new Point(185, 92);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnCancel = new Button();
			btnCancel.Text = "取消";
			btnCancel.Location = new Point(270, 92);
			btnCancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { lblMachine, edtMachineCode, lblReg, edtRegCode, btnOk, btnCancel });
			this.CancelButton = btnCancel;
			this.Load += new EventHandler(frmRegister_Load);
		}

		private void frmRegister_Load(object sender, EventArgs e)
		{
			edtMachineCode.Text = Share.GetComputerCode();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (edtRegCode.Text.Trim().Length < 1)
			{
				MessageBox.Show("请输入注册码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// 注册码无法核实，不予注册
			MessageBox.Show("注册码无法核实，注册失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
