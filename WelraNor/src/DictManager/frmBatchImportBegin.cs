/*
 * Runs the first step of a batch dictionary import wizard. The user picks a source file type with
 * radio buttons, and pressing 下一步 first checks permissions on the network version. The choice is
 * then mapped to an index from 0 to 4, a matching open-file filter is set, and, once a file is
 * chosen, this form hides and opens the import form for that type modally. Each import form gets
 * the chosen file name, the DB interface, and the language pair and domain the caller set on this
 * form's public fields, so those fields must be set before the user presses 下一步. When an import
 * form raises ImportFinished, this form closes and raises its own ImportFinished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DictEngine;

namespace WelraNor.DictManager
{
    /// <summary>
    /// frmBatchImportBegin 的摘要说明。
    /// </summary>
    using System.ComponentModel;
    using model;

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
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// 词典支持引擎
        /// </summary>
        public DictEngine.DictEngine Engine = null;
        /// <summary>
        /// 数据库接口
        /// </summary>
        public model.Database DB = null;
        /// <summary>
        /// 导入的词典的语种方向
        /// </summary>
        public int SourceLan = 0;
        /// <summary>
        /// Target language of the imported dictionary; like SourceLan, it is copied unchanged into
        /// whichever import form is opened.
        /// </summary>
        public int TargetLan = 0;
        /// <summary>
        /// 导入的词典的专业领域
        /// </summary>
        public int Domain = -1;
        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        public ListViewItem[] SelectedItems = new ListViewItem[] { };
        public frmBatchImportBegin()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a managed disposal releases the designer component container, while
            // base.Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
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
            SuspendLayout();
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
            rbtnBaseFile.Text = "词库文件(*.did)";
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
            Controls.Add(pnlMain);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBatchImportBegin";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "批量导入向导";
            Load += new System.EventHandler(frmBatchImportBegin_Load);
            pnlMain.ResumeLayout(false);
            gbxExportTo.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion



        /// <summary>
        /// Delegate list behind ImportFinished, which stays null until a subscriber is added.
        /// </summary>
        private ImportHandle importFinishedHandler = null;
        public delegate void ImportHandle(object sender, EventArgs e);
        public event ImportHandle ImportFinished//事件名
        {
            // Synchronized accessors lock on this form instance, so concurrent add and remove
            // calls don't lose a handler from the combined delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { importFinishedHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { importFinishedHandler -= value; }
        }
        /// <summary>
        /// Subscribed to each child import form's ImportFinished. It closes this wizard, then
        /// forwards the notification with this form as sender and empty args, dropping the child's
        /// sender and arguments.
        /// </summary>
        private void DoImportFinished(object sender, System.EventArgs e)
        {
            // Any exception from Close is swallowed so that the subscribers below are still
            // notified.
            try
            {
                Close();
            }
            catch
            {
            }
            if (importFinishedHandler != null)
            {
                importFinishedHandler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Takes an index from GetSelectFileType and narrows the dialog filter to that type plus
        /// all files. After asking for a file, it builds, fills and modally shows the matching
        /// import form, then disposes it once it returns.
        /// </summary>
        private void Act_BatchImport(int fileTypeIndex)
        {
            string fileName = "";

            // An index outside 0 to 4 leaves the filter as it was, but GetSelectFileType only
            // returns values in that range.
            switch (fileTypeIndex)
            {
                case 0:
                    dlgImport.Filter = "Text文件(*.txt)|*.txt|所有文件(*.*)|*.*";
                    break;
                case 1:
                    dlgImport.Filter = "Excel文档(*.xls,*.xlsx)|*.xls;*.xlsx|所有文件(*.*)|*.*";
                    break;
                case 2:
                    dlgImport.Filter = "记忆库文件(*.did)|*.did|所有文件(*.*)|*.*";
                    break;
                case 3:
                    dlgImport.Filter = "Cyraren2.5库文件(*.saw)|*.saw|所有文件(*.*)|*.*";
                    break;

                case 4:
                    dlgImport.Filter = "Cyraren3.5库文件(*.yxd,*.yxa)|*.yxd;*.yxa|所有文件(*.*)|*.*";
                    break;
            }
            // If the dialog is cancelled, the method returns and this wizard stays open for
            // another choice.
            if (dlgImport.ShowDialog() == DialogResult.OK)
            {
                fileName = dlgImport.FileName;
                // This form is hidden and closed before the child dialog opens, so only the import
                // form stays on screen; the method keeps running and still reads this form's
                // fields below.
                this.Hide();
                Close();//关闭自己
            }
            else
            {
                return;
            }

            switch (fileTypeIndex)
            {
                case 0:
                    {
                        frmBatchImportWordForText frmEngine = new frmBatchImportWordForText();
                        // Subscribing DoImportFinished means a finish in the child closes this
                        // wizard and re-raises ImportFinished.
                        frmEngine.ImportFinished += new frmBatchImportWordForText.ImportHandle(DoImportFinished);

                        frmEngine.FileName = fileName;
                        frmEngine.DB = this.DB;
                        frmEngine.SourceLan = this.SourceLan;
                        frmEngine.TargetLan = this.TargetLan;
                        frmEngine.Domain = this.Domain;

                        frmEngine.ShowDialog();
                        frmEngine.Dispose();
                        break;
                    }
                case 1:
                    {
                        frmBatchImportWordForExcel frmEngine = new frmBatchImportWordForExcel();

                        frmEngine.FileName = fileName;
                        frmEngine.DB = this.DB;
                        frmEngine.SourceLan = this.SourceLan;
                        frmEngine.TargetLan = this.TargetLan;
                        frmEngine.Domain = this.Domain;

                        // The Excel helper is opened before the child form is shown. If that
                        // throws, an error mentioning the Excel installation is shown and the
                        // method returns without subscribing to or showing the import form.
                        try
                        {
                            frmEngine.ExcelObj = new ExcelHelper(fileName, false);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("准备打开文件时发生错误！错误信息为: " + ex.Message + "\r\n请检查是否已正确安装MS Excel程序。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        frmEngine.ImportFinished += new frmBatchImportWordForExcel.ImportHandle(DoImportFinished);
                        frmEngine.ShowDialog();
                        frmEngine.Dispose();

                        break;
                    }
                case 2:
                    {
                        frmBatchImportWordForBase frmEngine = new frmBatchImportWordForBase();

                        frmEngine.FileName = fileName;
                        frmEngine.DB = this.DB;
                        // A .did file is opened as its own DictEngine and handed over as
                        // SourceEngine. Its languages come from this form's language pair, and
                        // Domain is forced to -1 whatever this form's Domain holds.
                        DictEngine.DictEngine DEngine = new DictEngine.DictEngine(fileName, false);
                        frmEngine.SourceEngine = DEngine;
                        frmEngine.SourceEngineSourceLan = SourceLan;
                        frmEngine.SourceEngineTargetLan = TargetLan;
                        frmEngine.SourceLan = this.SourceLan;
                        frmEngine.TargetLan = this.TargetLan;
                        frmEngine.Domain = -1;

                        frmEngine.ImportFinished += new frmBatchImportWordForBase.ImportHandle(DoImportFinished);
                        frmEngine.ShowDialog();
                        frmEngine.Dispose();
                        break;
                    }
                case 3:
                    {
                        frmBatchImportWordForCyraren25 frmEngine = new frmBatchImportWordForCyraren25();
                        frmEngine.FileName = fileName;
                        frmEngine.DB = this.DB;
                        frmEngine.SourceLan = this.SourceLan;
                        frmEngine.TargetLan = this.TargetLan;
                        frmEngine.Domain = this.Domain;

                        frmEngine.ImportFinished += new frmBatchImportWordForCyraren25.ImportHandle(DoImportFinished);
                        frmEngine.ShowDialog();
                        frmEngine.Dispose();
                        break;
                    }
                case 4:
                    {
                        frmBatchImportWordForCyraren frmEngine = new frmBatchImportWordForCyraren();
                        frmEngine.FileName = fileName;
                        frmEngine.DB = this.DB;
                        frmEngine.SourceLan = this.SourceLan;
                        frmEngine.TargetLan = this.TargetLan;
                        frmEngine.Domain = this.Domain;

                        frmEngine.ImportFinished += new frmBatchImportWordForCyraren.ImportHandle(DoImportFinished);
                        frmEngine.ShowDialog();
                        frmEngine.Dispose();
                        break;
                    }

            }
        }


        /// <summary>
        /// Closes without importing and without raising ImportFinished.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // On the network version, the admin user (compared case-insensitively through ToLower)
            // has every right, while other users need the right code passed to IsUserHasRight;
            // without it a warning is shown and nothing is imported. Other versions skip the
            // check.
            if (Global.IsDBmanagerNetVer)//如果是数据库管理工具的网络版,还需要判断其对相关功能是否有权限
            {
                bool bhasRight = false;
                if (Global.UserName.ToLower() == "admin")//如果是admin用户,其对任何功能都有权限
                {
                    bhasRight = true;
                }
                else
                {
                    bhasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId, "9004");
                }
                if (!bhasRight)
                {
                    MessageBox.Show("没有权限！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            int fileTypeIndex = GetSelectFileType();

            Act_BatchImport(fileTypeIndex);
        }
        /// <summary>
        /// 获取用户选中的导入文件类型
        /// </summary>
        /// <returns>返回类型索引，0代表文本文件;1代表Excel文件;2代表词库文件;3代表Yaxin2.5字典；4代表Yaxin3.5字典</returns>
        private int GetSelectFileType()
        {
            // Checks run in order, so a later checked button would overwrite an earlier result,
            // and with none checked the result stays 0. For example, checking rbtnYx25File gives
            // 3, which selects the *.saw filter and frmBatchImportWordForCyraren25.
            int result = 0;
            if (rbtnTextFile.Checked) result = 0;
            if (rbtnExcelFile.Checked) result = 1;
            if (rbtnBaseFile.Checked) result = 2;
            if (rbtnYx25File.Checked) result = 3;
            if (rbtnYx35File.Checked) result = 4;
            return result;
        }

        private void frmBatchImportBegin_Load(object sender, System.EventArgs e)
        {
        }

    }
}
