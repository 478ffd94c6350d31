/*
 * Shows the first page of a batch-import wizard, where the user picks a file type by radio button
 * and then chooses a file. On the next button, btnOk_Click checks the user's right in the network
 * version, GetSelectFileType turns the checked button into an index, and Act_BatchImport sets the
 * open-dialog filter for that index. It then hands the file name, DB, languages and domain to the
 * import form for that type and shows it modally. Each import form's ImportFinished is routed
 * through DoImportFinished, which closes this wizard and raises this form's own ImportFinished to
 * outside subscribers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace WelraNor.TermManager
{
    /// <summary>
    /// 向导：批量导入
    /// </summary>
    public class frmBatchImportBegin : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox gbxExportTo;
        private System.Windows.Forms.RadioButton rbtnExcelFile;
        private System.Windows.Forms.RadioButton rbtnTextFile;
        private System.Windows.Forms.RadioButton rbtnYx25File;
        private System.Windows.Forms.RadioButton rbtnYx35File;
        private OpenFileDialog dlgImport;
        private RadioButton rbtnBaseFile;

        private System.ComponentModel.Container components = null;

        //参数
        public TermEngine.TermEngine Engine = null;
        public model.Database DB = null;
        public int SourceLan = 0;
        public int TargetLan = 0;
        public int Domain = -1;

        public ListViewItem[] SelectedItems = new ListViewItem[] { };

        public frmBatchImportBegin()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }


        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion


        /// <summary> 
        /// 导入结束时向外发送事件
        /// </summary>
        private ImportHandle importFinishedHandler = null;
        /// <summary>
        /// Both accessors are marked Synchronized, so adding and removing handlers takes a lock on
        /// this form instance while the delegate is combined or removed.
        /// </summary>
        public event ImportHandle ImportFinished
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                importFinishedHandler = (ImportHandle)System.Delegate.Combine(importFinishedHandler, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                importFinishedHandler = (ImportHandle)System.Delegate.Remove(importFinishedHandler, value);
            }
        }
        public delegate void ImportHandle(object sender, System.EventArgs e);
        /// <summary>
        /// Subscribed to the child import form's ImportFinished; any exception from Close is
        /// swallowed so that the outside handlers are still invoked. The event is re-raised with
        /// this wizard as sender and EventArgs.Empty, so subscribers never see the child form or
        /// its arguments.
        /// </summary>
        private void DoImportFinished(object sender, System.EventArgs e)
        {
            //解决应该单独关闭当前自己窗口却把整个程序所有窗口都关闭的错误！
            try
            {
                Close();
            }
            catch
            {
            }

            if (importFinishedHandler != null)
            {
                importFinishedHandler(this, System.EventArgs.Empty);
            }
        }


        /// <summary>
        /// rbtnTextFile starts checked, so with no change by the user GetSelectFileType returns 0
        /// (text). The dialog filter set here is replaced in Act_BatchImport before the dialog is
        /// shown.
        /// </summary>
        private void InitializeComponent()
        {
            pnlMain = new System.Windows.Forms.Panel();
            gbxExportTo = new System.Windows.Forms.GroupBox();
            rbtnBaseFile = new System.Windows.Forms.RadioButton();
            rbtnYx35File = new System.Windows.Forms.RadioButton();
            rbtnYx25File = new System.Windows.Forms.RadioButton();
            rbtnExcelFile = new System.Windows.Forms.RadioButton();
            rbtnTextFile = new System.Windows.Forms.RadioButton();
            btnCancel = new System.Windows.Forms.Button();
            btnOk = new System.Windows.Forms.Button();
            dlgImport = new System.Windows.Forms.OpenFileDialog();
            pnlMain.SuspendLayout();
            gbxExportTo.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlMain
            //
            pnlMain.Controls.Add(gbxExportTo);
            pnlMain.Controls.Add(btnCancel);
            pnlMain.Controls.Add(btnOk);
            pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlMain.Location = new System.Drawing.Point(0, 0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new System.Drawing.Size(442, 295);
            pnlMain.TabIndex = 2;
            //
            // gbxExportTo
            //
            gbxExportTo.Controls.Add(rbtnBaseFile);
            gbxExportTo.Controls.Add(rbtnYx35File);
            gbxExportTo.Controls.Add(rbtnYx25File);
            gbxExportTo.Controls.Add(rbtnExcelFile);
            gbxExportTo.Controls.Add(rbtnTextFile);
            gbxExportTo.Location = new System.Drawing.Point(22, 21);
            gbxExportTo.Name = "gbxExportTo";
            gbxExportTo.Size = new System.Drawing.Size(394, 227);
            gbxExportTo.TabIndex = 1;
            gbxExportTo.TabStop = false;
            gbxExportTo.Text = "选择导入文件类型";
            //
            // rbtnBaseFile
            // 
            rbtnBaseFile.Location = new System.Drawing.Point(41, 106);
            rbtnBaseFile.Name = "rbtnBaseFile";
            rbtnBaseFile.Size = new System.Drawing.Size(191, 24);
            rbtnBaseFile.TabIndex = 56;
            rbtnBaseFile.Text = "术语库文件(*.tmd)";
            //
            // rbtnYx35File
            //
            rbtnYx35File.Location = new System.Drawing.Point(41, 186);
            rbtnYx35File.Name = "rbtnYx35File";
            rbtnYx35File.Size = new System.Drawing.Size(208, 24);
            rbtnYx35File.TabIndex = 55;
            rbtnYx35File.Text = "Cyraren3.5库文件(*.yxd,*.yxa)";
            //
            // rbtnYx25File
            //
            rbtnYx25File.Location = new System.Drawing.Point(41, 146);
            rbtnYx25File.Name = "rbtnYx25File";
            rbtnYx25File.Size = new System.Drawing.Size(208, 24);
            rbtnYx25File.TabIndex = 54;
            rbtnYx25File.Text = "Cyraren2.5库文件(*.saw)";
            //
            // rbtnExcelFile
            //
            rbtnExcelFile.Location = new System.Drawing.Point(41, 66);
            rbtnExcelFile.Name = "rbtnExcelFile";
            rbtnExcelFile.Size = new System.Drawing.Size(191, 24);
            rbtnExcelFile.TabIndex = 1;
            rbtnExcelFile.Text = "Excel文件(*.xls)";
            //
            // rbtnTextFile
            //
            rbtnTextFile.Checked = true;
            rbtnTextFile.Location = new System.Drawing.Point(41, 26);
            rbtnTextFile.Name = "rbtnTextFile";
            rbtnTextFile.Size = new System.Drawing.Size(191, 24);
            rbtnTextFile.TabIndex = 0;
            rbtnTextFile.TabStop = true;
            rbtnTextFile.Tag = "0";
            rbtnTextFile.Text = "文本文件(*.txt)";
            //
            // btnCancel
            //
            btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            btnCancel.Location = new System.Drawing.Point(341, 261);
            btnCancel.Name = "btnCancel";
            btnCancel.TabIndex = 4;
            btnCancel.Text = "取消";
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            //
            // btnOk
            //
            btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            btnOk.Location = new System.Drawing.Point(234, 261);
            btnOk.Name = "btnOk";
            btnOk.TabIndex = 3;
            btnOk.Text = "下一步";
            btnOk.Click += new System.EventHandler(btnOk_Click);
            //
            // dlgImport
            //
            dlgImport.Filter = "Text文件(*.txt)|*.txt|Excel文件(*.xls)|*.xls|记忆库文件(*.mem)|*.mem|Cyraren2.5库文件(*.rf0)|*.rf0|Cyraren3.5库文件(*.mem,*.yxa)|*.mem;*.yxa|TMX文件(*.tmx)|*.tmx";
            dlgImport.Title = "选择导入文件";
            //
            // frmBatchImportBegin
            //
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(442, 295);
            this.Controls.Add(pnlMain);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "frmBatchImportBegin";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量导入向导";
            this.Load += new System.EventHandler(this.frmBatchImportBegin_Load);
            pnlMain.ResumeLayout(false);
            gbxExportTo.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        //导入动作
        private void Act_BatchImport(int fileTypeIndex)
        {
            // Stays empty unless the dialog returns OK; on any other result the method returns
            // before any import form is created.
            string fileName = "";
            // The index comes from GetSelectFileType: 0 text, 1 Excel, 2 term base, 3 Cyraren 2.5, 4
            // Cyraren 3.5. Each branch replaces the filter set in InitializeComponent.
            if (fileTypeIndex == 0)
            {
                dlgImport.Filter = "Text文件(*.txt)|*.txt|所有文件(*.*)|*.*";
            }
            else if (fileTypeIndex == 1)
            {
                dlgImport.Filter = "Excel文档(*.xls,*.xlsx)|*.xls;*.xlsx|所有文件(*.*)|*.*";
            }
            else if (fileTypeIndex == 2)
            {
                dlgImport.Filter = "记忆库文件(*.tmd)|*.tmd|所有文件(*.*)|*.*";
            }
            else if (fileTypeIndex == 3)
            {
                dlgImport.Filter = "Cyraren2.5库文件(*.saw)|*.saw|所有文件(*.*)|*.*";
            }
            else if (fileTypeIndex == 4)
            {
                dlgImport.Filter = "Cyraren3.5库文件(*.yxd,*.yxa)|*.yxd;*.yxa|所有文件(*.*)|*.*";
            }

            // If the user cancels, the wizard stays open so another type can be picked. On OK, the
            // wizard is hidden and closed before the child form is shown, and the child then runs
            // modally inside this same call.
            if (dlgImport.ShowDialog() == DialogResult.OK)
            {
                fileName = dlgImport.FileName;
                this.Hide();
                this.Close();
            }
            else
            {
                return;
            }

            if (fileTypeIndex == 0)
            {
                frmBatchImportForText fImport = new frmBatchImportForText();
                fImport.ImportFinished += new frmBatchImportForText.ImportHandle(this.DoImportFinished);
                fImport.FileName = fileName;
                fImport.DB = this.DB;
                fImport.SourceLan = this.SourceLan;
                fImport.TargetLan = this.TargetLan;
                fImport.Domain = this.Domain;
                fImport.ShowDialog();
                // ShowDialog does not dispose a form when it closes, so each branch disposes its
                // child once the modal call returns.
                fImport.Dispose();
            }
            else if (fileTypeIndex == 1)
            {
                frmBatchImportForExcel fImport = new frmBatchImportForExcel();
                fImport.FileName = fileName;
                fImport.DB = this.DB;
                fImport.SourceLan = this.SourceLan;
                fImport.TargetLan = this.TargetLan;
                fImport.Domain = this.Domain;

                try
                {
                    // The Excel file is opened before the form is shown. If that fails, the user
                    // gets an error that points to the Excel installation, the child is disposed
                    // unshown and the method returns. ImportFinished is wired only after this
                    // succeeds.
                    fImport.ExcelObj = new ExcelHelper(fileName, false);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("准备打开文件时发生错误！错误信息为: " + ex.Message +
                        "\r\n请检查是否已正确安装MS Excel程序。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fImport.Dispose();
                    return;
                }

                fImport.ImportFinished += new frmBatchImportForExcel.ImportHandle(this.DoImportFinished);
                fImport.ShowDialog();
                fImport.Dispose();
            }
            else if (fileTypeIndex == 2)
            {
                frmBatchImportForBase fImport = new frmBatchImportForBase();
                fImport.FileName = fileName;
                fImport.DB = this.DB;
                // A term base is read through its own TermEngine opened on the chosen file. The
                // wizard's languages are used both as that engine's language pair and as the
                // target pair, and Domain is forced to -1 here whatever the caller set.
                TermEngine.TermEngine engine = new TermEngine.TermEngine(fileName, false);
                fImport.SourceEngine = engine;
                fImport.SourceEngineSourceLan = this.SourceLan;
                fImport.SourceEngineTargetLan = this.TargetLan;
                fImport.SourceLan = this.SourceLan;
                fImport.TargetLan = this.TargetLan;
                fImport.Domain = -1;
                fImport.ImportFinished += new frmBatchImportForBase.ImportHandle(this.DoImportFinished);
                fImport.ShowDialog();
                fImport.Dispose();
            }
            else if (fileTypeIndex == 3)
            {
                frmBatchImportForCyraren25 fImport = new frmBatchImportForCyraren25();
                fImport.FileName = fileName;
                fImport.DB = this.DB;
                fImport.SourceLan = this.SourceLan;
                fImport.TargetLan = this.TargetLan;
                fImport.Domain = this.Domain;
                fImport.ImportFinished += new frmBatchImportForCyraren25.ImportHandle(this.DoImportFinished);
                fImport.ShowDialog();
                fImport.Dispose();
            }
            else if (fileTypeIndex == 4)
            {
                frmBatchImportForCyraren fImport = new frmBatchImportForCyraren();
                fImport.FileName = fileName;
                fImport.DB = this.DB;
                fImport.SourceLan = this.SourceLan;
                fImport.TargetLan = this.TargetLan;
                fImport.Domain = this.Domain;
                fImport.ImportFinished += new frmBatchImportForCyraren.ImportHandle(this.DoImportFinished);
                fImport.ShowDialog();
                fImport.Dispose();
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the network version checks rights. The user name is lower-cased before the
            // comparison, so "Admin" or "ADMIN" also passes without a lookup. Any other user needs
            // right "9004" from netUserEngine, and without it the wizard stays open after the
            // warning.
            if (Global.IsDBmanagerNetVer)
            {
                bool bHas = false;
                if (Global.UserName.ToLower() == "admin")
                {
                    bHas = true;
                }
                else
                {
                    bHas = WelraNor.GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9004");
                }
                if (!bHas)
                {
                    MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            int fileTypeIndex = this.GetSelectFileType();
            this.Act_BatchImport(fileTypeIndex);
        }

        /// <summary>
        /// 得到选择的文件类型
        /// </summary>
        private int GetSelectFileType()
        {
            // Each later check overwrites ret, so if more than one button were checked the last
            // one tested wins, and with none checked the result is 0. Example: with rbtnYx25File
            // checked, ret ends at 3 and Act_BatchImport takes the Cyraren 2.5 branch.
            int ret = 0;  //文本文件
            if (rbtnTextFile.Checked) ret = 0;
            if (rbtnExcelFile.Checked) ret = 1;
            if (rbtnBaseFile.Checked) ret = 2;
            if (rbtnYx25File.Checked) ret = 3;
            if (rbtnYx35File.Checked) ret = 4;
            return ret;
        }

        private void frmBatchImportBegin_Load(object sender, System.EventArgs e)
        {

        }
    }
}
