/*
 * A dialog that collects one dictionary entry and adds it to the dictionary named by DB. On Load
 * it fills the language and domain combo boxes from the Languages and Domains arrays and
 * preselects defaults taken from DB or Global. OK does the following: checks the user's right in
 * the network build, validates the input, builds a model.Word and passes it to the network or
 * local engine. On success it raises AddFinished and keeps the form open for the next entry. The
 * caller must set DB before the form is used, because OK does nothing while DB is null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace WelraNor.DictManager
{
	public class frmAddWordEx : System.Windows.Forms.Form
	{
        #region Event
        /// <summary>
        /// The accessors are Synchronized, so subscribe and unsubscribe calls on the same form take
        /// the instance lock one at a time; handlers collect in addFinishedHandler.
        /// </summary>
        public event AddHandle AddFinished
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                addFinishedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                addFinishedHandler -= value;
            }
        }

        /// <summary>
        /// Carries the same model.Word instance that btnOk_Click built and passed to the engine.
        /// </summary>
        public class AddEventArgs:EventArgs
        {
            model.Word _word;
            public AddEventArgs(model.Word word)
            {
                _word = word;
            }
            public model.Word Word
            {
                get
                {
                    return _word;
                }
            }
        }
        public delegate void AddHandle(object sender, AddEventArgs e);//eventHadleDelegte
        #endregion
        
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox gbxMain;
        private System.Windows.Forms.TextBox edtRemark;
        private System.Windows.Forms.Label lblRemark;
        private System.Windows.Forms.ComboBox cbxDomain;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.TextBox edtMeaning;
        private System.Windows.Forms.Label lblMeaning;
        private System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.ComboBox cbxSourceLan;
        private System.Windows.Forms.Label lblSourceLan;
        private System.Windows.Forms.ComboBox cbxTargetLan;
        private System.Windows.Forms.Label lblTargetLan;
        private System.Windows.Forms.TextBox edtSubDomain;
        private System.Windows.Forms.Label lblSubDomain;
        private System.Windows.Forms.CheckBox cbhxSaveAsAcronym;
        private System.Windows.Forms.Label lblWholeName;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The target dictionary: its name is passed to the engine on OK, and its language fields
        /// decide the preselection and locking of both language combos on Load.
        /// </summary>
        public model.Database DB = null;
        /// <summary>
        /// Taken from Global when the form is constructed; assign other arrays before Load if the
        /// combos should show different lists, since Load reads these fields.
        /// </summary>
        public model.Language[] Languages = Global.Languages;
        public model.Domain[] Domains = Global.Domains;
        AddHandle addFinishedHandler = null;
        public frmAddWordEx()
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
            this.cbhxSaveAsAcronym = new System.Windows.Forms.CheckBox();
            this.gbxMain = new System.Windows.Forms.GroupBox();
            this.edtSubDomain = new System.Windows.Forms.TextBox();
            this.lblSubDomain = new System.Windows.Forms.Label();
            this.cbxTargetLan = new System.Windows.Forms.ComboBox();
            this.lblTargetLan = new System.Windows.Forms.Label();
            this.cbxSourceLan = new System.Windows.Forms.ComboBox();
            this.lblSourceLan = new System.Windows.Forms.Label();
            this.edtRemark = new System.Windows.Forms.TextBox();
            this.lblRemark = new System.Windows.Forms.Label();
            this.cbxDomain = new System.Windows.Forms.ComboBox();
            this.lblDomain = new System.Windows.Forms.Label();
            this.edtMeaning = new System.Windows.Forms.TextBox();
            this.lblMeaning = new System.Windows.Forms.Label();
            this.edtName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblWholeName = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.gbxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.cbhxSaveAsAcronym);
            this.pnlMain.Controls.Add(this.gbxMain);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(394, 319);
            this.pnlMain.TabIndex = 3;
            this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
            // 
            // cbhxSaveAsAcronym
            // 
            this.cbhxSaveAsAcronym.Location = new System.Drawing.Point(58, 287);
            this.cbhxSaveAsAcronym.Name = "cbhxSaveAsAcronym";
            this.cbhxSaveAsAcronym.Size = new System.Drawing.Size(135, 24);
            this.cbhxSaveAsAcronym.TabIndex = 12;
            this.cbhxSaveAsAcronym.Text = "保存为缩略语";
            this.cbhxSaveAsAcronym.CheckedChanged += new System.EventHandler(this.cbhxSaveAsAcronym_CheckedChanged);
            // 
            // gbxMain
            // 
            this.gbxMain.Controls.Add(this.lblWholeName);
            this.gbxMain.Controls.Add(this.edtSubDomain);
            this.gbxMain.Controls.Add(this.lblSubDomain);
            this.gbxMain.Controls.Add(this.cbxTargetLan);
            this.gbxMain.Controls.Add(this.lblTargetLan);
            this.gbxMain.Controls.Add(this.cbxSourceLan);
            this.gbxMain.Controls.Add(this.lblSourceLan);
            this.gbxMain.Controls.Add(this.edtRemark);
            this.gbxMain.Controls.Add(this.lblRemark);
            this.gbxMain.Controls.Add(this.cbxDomain);
            this.gbxMain.Controls.Add(this.lblDomain);
            this.gbxMain.Controls.Add(this.edtMeaning);
            this.gbxMain.Controls.Add(this.lblMeaning);
            this.gbxMain.Controls.Add(this.edtName);
            this.gbxMain.Controls.Add(this.lblName);
            this.gbxMain.Location = new System.Drawing.Point(23, 7);
            this.gbxMain.Name = "gbxMain";
            this.gbxMain.Size = new System.Drawing.Size(349, 273);
            this.gbxMain.TabIndex = 0;
            this.gbxMain.TabStop = false;
            // 
            // edtSubDomain
            // 
            this.edtSubDomain.Location = new System.Drawing.Point(72, 176);
            this.edtSubDomain.MaxLength = 16;
            this.edtSubDomain.Name = "edtSubDomain";
            this.edtSubDomain.Size = new System.Drawing.Size(248, 21);
            this.edtSubDomain.TabIndex = 22;
            this.edtSubDomain.Text = "";
            // 
            // lblSubDomain
            // 
            this.lblSubDomain.AutoSize = true;
            this.lblSubDomain.Location = new System.Drawing.Point(25, 178);
            this.lblSubDomain.Name = "lblSubDomain";
            this.lblSubDomain.Size = new System.Drawing.Size(42, 17);
            this.lblSubDomain.TabIndex = 21;
            this.lblSubDomain.Text = "子专业";
            this.lblSubDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxTargetLan
            // 
            this.cbxTargetLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLan.Location = new System.Drawing.Point(72, 118);
            this.cbxTargetLan.Name = "cbxTargetLan";
            this.cbxTargetLan.Size = new System.Drawing.Size(248, 20);
            this.cbxTargetLan.TabIndex = 3;
            // 
            // lblTargetLan
            // 
            this.lblTargetLan.AutoSize = true;
            this.lblTargetLan.Location = new System.Drawing.Point(14, 119);
            this.lblTargetLan.Name = "lblTargetLan";
            this.lblTargetLan.Size = new System.Drawing.Size(54, 17);
            this.lblTargetLan.TabIndex = 20;
            this.lblTargetLan.Text = "解释语言";
            this.lblTargetLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxSourceLan
            // 
            this.cbxSourceLan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLan.Location = new System.Drawing.Point(72, 87);
            this.cbxSourceLan.Name = "cbxSourceLan";
            this.cbxSourceLan.Size = new System.Drawing.Size(248, 20);
            this.cbxSourceLan.TabIndex = 2;
            // 
            // lblSourceLan
            // 
            this.lblSourceLan.AutoSize = true;
            this.lblSourceLan.Location = new System.Drawing.Point(26, 89);
            this.lblSourceLan.Name = "lblSourceLan";
            this.lblSourceLan.Size = new System.Drawing.Size(42, 17);
            this.lblSourceLan.TabIndex = 18;
            this.lblSourceLan.Text = "源语言";
            this.lblSourceLan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtRemark
            // 
            this.edtRemark.Location = new System.Drawing.Point(72, 206);
            this.edtRemark.MaxLength = 500;
            this.edtRemark.Multiline = true;
            this.edtRemark.Name = "edtRemark";
            this.edtRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtRemark.Size = new System.Drawing.Size(248, 56);
            this.edtRemark.TabIndex = 5;
            this.edtRemark.Text = "";
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.Location = new System.Drawing.Point(36, 205);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(29, 17);
            this.lblRemark.TabIndex = 16;
            this.lblRemark.Text = "备注";
            this.lblRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbxDomain
            // 
            this.cbxDomain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDomain.Location = new System.Drawing.Point(72, 149);
            this.cbxDomain.Name = "cbxDomain";
            this.cbxDomain.Size = new System.Drawing.Size(248, 20);
            this.cbxDomain.TabIndex = 4;
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(39, 150);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(29, 17);
            this.lblDomain.TabIndex = 14;
            this.lblDomain.Text = "专业";
            this.lblDomain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtMeaning
            // 
            this.edtMeaning.Location = new System.Drawing.Point(72, 55);
            this.edtMeaning.MaxLength = 100;
            this.edtMeaning.Name = "edtMeaning";
            this.edtMeaning.Size = new System.Drawing.Size(248, 21);
            this.edtMeaning.TabIndex = 1;
            this.edtMeaning.Text = "";
            // 
            // lblMeaning
            // 
            this.lblMeaning.AutoSize = true;
            this.lblMeaning.Location = new System.Drawing.Point(38, 57);
            this.lblMeaning.Name = "lblMeaning";
            this.lblMeaning.Size = new System.Drawing.Size(29, 17);
            this.lblMeaning.TabIndex = 12;
            this.lblMeaning.Text = "解释";
            this.lblMeaning.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // edtName
            // 
            this.edtName.Location = new System.Drawing.Point(72, 23);
            this.edtName.MaxLength = 100;
            this.edtName.Name = "edtName";
            this.edtName.Size = new System.Drawing.Size(248, 21);
            this.edtName.TabIndex = 0;
            this.edtName.Text = "";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(38, 28);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 17);
            this.lblName.TabIndex = 10;
            this.lblName.Text = "单词";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCancel.Location = new System.Drawing.Point(295, 287);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOk.Location = new System.Drawing.Point(201, 287);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblWholeName
            // 
            this.lblWholeName.AutoSize = true;
            this.lblWholeName.Location = new System.Drawing.Point(30, 224);
            this.lblWholeName.Name = "lblWholeName";
            this.lblWholeName.Size = new System.Drawing.Size(42, 17);
            this.lblWholeName.TabIndex = 23;
            this.lblWholeName.Text = "(全称)";
            this.lblWholeName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWholeName.Visible = false;
            // 
            // frmAddWordEx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(394, 319);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddWordEx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "增加词条";
            this.Load += new System.EventHandler(this.frmAddWordEx_Load);
            this.pnlMain.ResumeLayout(false);
            this.gbxMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The checks run in order: right check (network build only), DB null, name, meaning, then
        /// sub-domain. Any failure returns before the engine is called, and at most one warning is
        /// shown.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if(Global.IsDBmanagerNetVer)
            {
                bool hasRight = false;
                // The user name is lower-cased before the compare, so any casing of admin skips
                // the rights lookup.
                if(Global.UserName.ToLower() == "admin")
                {
                    hasRight = true;
                }
                else
                {
                    hasRight = GlobalNetEngines.netUserEngine.IsUserHasRight(Global.UserId,"2001");
                }

                if(!hasRight)
                {
                    MessageBox.Show("没有权限！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    return;
                }
            }
            // Returns without a message, so OK appears to do nothing while DB is unset.
            if(DB == null) return;
            model.Word newWord = new model.Word();
            newWord.Name = this.edtName.Text.Trim();
            newWord.Meaning = this.edtMeaning.Text.Trim();
            
            // Both fields are trimmed first, so text made only of spaces counts as empty and is
            // rejected.
            if(newWord.Name.Length < 1)
            {
                MessageBox.Show("词名称不能为空，请填写！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
            else if(newWord.Meaning.Length  < 1)
            {
                MessageBox.Show("词解释不能为空，请填写！","提示信息",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
                
            else
            {
                // Each getter returns -1 when its combo is empty or nothing is selected, and that
                // -1 is stored as is.
                newWord.SourceLanguage = this.GetSelectLanId(this.cbxSourceLan);
                newWord.TargetLanguage = this.GetSelectLanId(this.cbxTargetLan);
                newWord.Domain = this.GetSelectDomainId(this.cbxDomain);
                newWord.Speech = 0;
                newWord.Remark = this.edtRemark.Text.Trim();
                // The creation time is stored as text formatted with Global.DateTimeFormat, not as
                // a DateTime.
                newWord.CreateDate = DateTime.Now.ToString(Global.DateTimeFormat);
                newWord.UserId = Global.UserId;
                newWord.ExString = this.edtSubDomain.Text.Trim();
                // When the check returns false, the method returns here and nothing is saved.
                if(!Share.CheckSubDomain(newWord.ExString,true)) return;
                if(this.cbhxSaveAsAcronym.Checked) 

                {
                    // Left unchecked, ExInt keeps whatever value a new model.Word has.
                    newWord.ExInt = 1;
                }
                // A negative engine result is read as failure; zero or more is read as success.
                int result = -1;
                if (Global.IsDBmanagerNetVer)
                    result = GlobalNetEngines.netDictEngine.AddWord(newWord, DB.name);
                else
                    result = GlobalEngines.dictEngines.AddWordToEngine(newWord, DB.name);
                if(result < 0)
                {
                    MessageBox.Show("增加失败！");
                }
                else
                {
                    // Subscribers run before the success box appears, so they see the new word
                    // while the form still holds its inputs.
                    if(addFinishedHandler!= null)
                    {
                        addFinishedHandler(this,new AddEventArgs(newWord));
                    }
                    MessageBox.Show("增加成功！可继续增加。");
                    // Only the meaning is cleared. Name, languages, domain, sub-domain and remark
                    // stay filled for the next entry.
                    this.edtMeaning.Text = "";
                }
            }
        }
        /// <summary>
        /// A null or empty array, or a null combo, leaves the combo untouched. Otherwise the items
        /// are replaced by the domain objects themselves, shown through their name member.
        /// </summary>
        public void AddDomainsToCombox(model.Domain[] domians,ComboBox cbx)
        {
            if(domians == null|| cbx == null) return;
            if(domians.Length < 1 ) return;
            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(domians);
        }
        /// <summary>
        /// Scans the items from the top and selects the first one whose id matches. With no match,
        /// the current selection stays as it was.
        /// </summary>
        public void SelectDomainItemById(ComboBox cbx,int id)
        {
            if(cbx.Items.Count > 0)
            {
                model.Domain lan = null;
                for(int i = 0;i < cbx.Items.Count;i++)
                {
                    try
                    {
                        lan = (model.Domain)cbx.Items[i];
                    }
                    catch{}
                    if(lan == null) return;
                    if(lan.id == id)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Casts the selected item back to model.Domain to read its id. Returns -1 when the list is
        /// empty or the selected item is null or not a Domain.
        /// </summary>
        public int GetSelectDomainId(ComboBox cbx)
        {
            int id = -1;
            if(cbx.Items.Count > 0)
            {
                model.Domain lan = null;
                try
                {
                    lan = (model.Domain)cbx.SelectedItem;
                }
                catch{}
                if(lan != null)
                {
                    id = lan.id;
                }
            }
            return id;
        }
        /// <summary>
        /// Same fill rules as AddDomainsToCombox, but for language objects.
        /// </summary>
        public void AddLanguagesToComboBox(model.Language[] lans,ComboBox cbx)
        {
            if(lans == null|| cbx == null) return;
            if(lans.Length < 1 ) return;
            cbx.DisplayMember = "name";
            cbx.Items.Clear();
            cbx.Items.AddRange(lans);
        }
        /// <summary>
        /// Works like SelectDomainItemById, comparing language ids.
        /// </summary>
        public void SelectLanguageItemByLanId(ComboBox cbx,int lanId)
        {
            if(cbx.Items.Count > 0)
            {
                model.Language lan = null;
                for(int i = 0;i < cbx.Items.Count;i++)
                {
                    try
                    {
                        lan = (model.Language)cbx.Items[i];
                    }
                    catch{}
                    if(lan == null) return;
                    if(lan.id == lanId)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns -1 when the list is empty or the selected item is null or not a Language.
        /// Otherwise it returns that language's id.
        /// </summary>
        public int GetSelectLanId(ComboBox cbx)
        {
            int id = -1;
            if(cbx.Items.Count > 0)
            {
                model.Language lan = null;
                try
                {
                    lan = (model.Language)cbx.SelectedItem;
                }
                catch{}
                if(lan != null)
                {
                    id = lan.id;
                }
            }
            return id;
        }

        /// <summary>
        /// The combos are filled before any selection is made, because the Select helpers search
        /// the current Items.
        /// </summary>
        private void frmAddWordEx_Load(object sender, System.EventArgs e)
        {
            AddLanguagesToComboBox(Languages,this.cbxSourceLan);
            AddLanguagesToComboBox(Languages,this.cbxTargetLan);
            if(DB!=null)
            {
                // An id below 1 in DB means no fixed language. For example, SourceLanguage 0
                // selects Global.SourceLan and leaves the combo enabled, while SourceLanguage 3
                // selects id 3 and disables the combo.
                if(DB.SourceLanguage <1)
                    SelectLanguageItemByLanId(this.cbxSourceLan,Global.SourceLan);
                else
                    SelectLanguageItemByLanId(this.cbxSourceLan,DB.SourceLanguage);
                if(DB.TargetLanguage <1)
                    SelectLanguageItemByLanId(this.cbxTargetLan,Global.TargetLan);
                else
                    SelectLanguageItemByLanId(this.cbxTargetLan,DB.TargetLanguage) ;
                this.cbxSourceLan.Enabled = DB.SourceLanguage < 1;
                this.cbxTargetLan.Enabled = DB.TargetLanguage < 1;
            }
            // The domain preselection always comes from Global.Domain, whatever DB holds, and the
            // sub-domain text comes from Global.SubDomain.
            AddDomainsToCombox(Domains,this.cbxDomain);
            SelectDomainItemById(this.cbxDomain,Global.Domain);
            edtSubDomain.Text = Global.SubDomain.Trim();
        }

        private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        
        }

        /// <summary>
        /// Shows the hidden "(全称)" label beside the remark box only while the acronym box is
        /// checked.
        /// </summary>
        private void cbhxSaveAsAcronym_CheckedChanged(object sender, System.EventArgs e)
        {
            this.lblWholeName.Visible = cbhxSaveAsAcronym.Checked;
        }

    }
}
