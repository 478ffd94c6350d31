/*
 * Runs a translation-memory lookup for the text typed into edtInput and shows the matches.
 * DoSearch reads the similarity and top values from the option controls and passes them to
 * GetMatchSents. GetMatchSents queries the system engines and the local memory engines, and also
 * the network engine when Global.isAppNetVer is set, then merges the results, sorts them and cuts
 * them to top. GetMatchSentsText renders the numbered list into richResult, and the status bar
 * shows the count. Closing only hides the form, and the ImeForm base resets the IME to half-width
 * whenever the form is activated.
 */
namespace WelraNor {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using model;

    /// <summary>
    /// Summary description for frmMemQuery.
    /// </summary>
    public class frmMemQuery : Helper.ImeForm {
        private Label lblSimilarity;
        /// <summary>
        /// Minimum match percentage, passed unchanged to every engine.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numSimilarity;
        private StatusBar sbMain;
        private Panel pnlMain;
        private Panel pnlResultBody;
        private Panel pnlResultTop;
        private Label lblResult;
        private Panel pnlBody;
        private Panel pnlTop;
        private GroupBox gbxTop;
        private GroupBox gbxOptions;
        private Label lblMaxSentNum;
        private GroupBox gbxInput;
        private Button btnSearch;
        private TextBox edtInput;
        private StatusBarPanel sbpnlFirst;
        private RichTextBox richResult;
        /// <summary>
        /// Caps the matches returned by each engine and also the final merged list.
        /// </summary>
        private NumericUpDown numTop;
        private ContextMenu contextMenuResult;
        private MenuItem miCopyToClip;
        private MenuItem menuItem1;
        private MenuItem miViewSelectText;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only builds the controls; the title and the stored minimum similarity are applied later
        /// in frmMemQuery_Load.
        /// </summary>
        public frmMemQuery() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // InitializeComponent never assigns components, so the null check is what stops this
            // from throwing.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent() {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlResultBody = new System.Windows.Forms.Panel();
            this.richResult = new System.Windows.Forms.RichTextBox();
            this.contextMenuResult = new System.Windows.Forms.ContextMenu();
            this.miCopyToClip = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miViewSelectText = new System.Windows.Forms.MenuItem();
            this.pnlResultTop = new System.Windows.Forms.Panel();
            this.lblResult = new System.Windows.Forms.Label();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.gbxTop = new System.Windows.Forms.GroupBox();
            this.gbxOptions = new System.Windows.Forms.GroupBox();
            this.numTop = new System.Windows.Forms.NumericUpDown();
            this.lblMaxSentNum = new System.Windows.Forms.Label();
            this.lblSimilarity = new System.Windows.Forms.Label();
            this.numSimilarity = new System.Windows.Forms.NumericUpDown();
            this.gbxInput = new System.Windows.Forms.GroupBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.edtInput = new System.Windows.Forms.TextBox();
            this.sbMain = new System.Windows.Forms.StatusBar();
            this.sbpnlFirst = new System.Windows.Forms.StatusBarPanel();
            this.pnlMain.SuspendLayout();
            this.pnlResultBody.SuspendLayout();
            this.pnlResultTop.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.gbxTop.SuspendLayout();
            this.gbxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSimilarity)).BeginInit();
            this.gbxInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sbpnlFirst)).BeginInit();
            this.SuspendLayout();
            //
            // pnlMain
            //
            this.pnlMain.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlMain.Controls.Add(this.pnlResultBody);
            this.pnlMain.Controls.Add(this.pnlBody);
            this.pnlMain.Controls.Add(this.pnlTop);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(668, 520);
            this.pnlMain.TabIndex = 1;
            //
            // pnlResultBody
            //
            this.pnlResultBody.Controls.Add(this.richResult);
            this.pnlResultBody.Controls.Add(this.pnlResultTop);
            this.pnlResultBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlResultBody.Location = new System.Drawing.Point(0, 160);
            this.pnlResultBody.Name = "pnlResultBody";
            this.pnlResultBody.Size = new System.Drawing.Size(668, 356);
            this.pnlResultBody.TabIndex = 2;
            //
            // richResult
            //
            this.richResult.BackColor = System.Drawing.Color.White;
            this.richResult.ContextMenu = this.contextMenuResult;
            this.richResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richResult.Location = new System.Drawing.Point(0, 22);
            this.richResult.Name = "richResult";
            this.richResult.ReadOnly = true;
            this.richResult.Size = new System.Drawing.Size(668, 334);
            this.richResult.TabIndex = 2;
            this.richResult.Text = "";
            //
            // contextMenuResult
            //
            this.contextMenuResult.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                             this.miCopyToClip,
                                                                             this.menuItem1,
                                                                             this.miViewSelectText});
            this.contextMenuResult.Popup += new System.EventHandler(this.contextMenuResult_Popup);
            //
            // miCopyToClip
            //
            this.miCopyToClip.Index = 0;
            this.miCopyToClip.Text = "复制到剪切板";
            this.miCopyToClip.Click += new System.EventHandler(this.miCopyToClip_Click);
            //
            // menuItem1
            //
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            //
            // miViewSelectText
            //
            this.miViewSelectText.Index = 2;
            this.miViewSelectText.Text = "查看选择文字";
            this.miViewSelectText.Click += new System.EventHandler(this.miViewSelectText_Click);
            //
            // pnlResultTop
            //
            this.pnlResultTop.BackColor = System.Drawing.SystemColors.Control;
            this.pnlResultTop.Controls.Add(this.lblResult);
            this.pnlResultTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlResultTop.Location = new System.Drawing.Point(0, 0);
            this.pnlResultTop.Name = "pnlResultTop";
            this.pnlResultTop.Size = new System.Drawing.Size(668, 22);
            this.pnlResultTop.TabIndex = 0;
            //
            // lblResult
            //
            this.lblResult.AutoSize = true;
            this.lblResult.BackColor = System.Drawing.Color.Transparent;
            this.lblResult.Location = new System.Drawing.Point(5, 6);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(29, 12);
            this.lblResult.TabIndex = 0;
            this.lblResult.Text = "结果";
            //
            // pnlBody
            //
            this.pnlBody.BackColor = System.Drawing.SystemColors.Control;
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBody.Location = new System.Drawing.Point(0, 516);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(668, 4);
            this.pnlBody.TabIndex = 1;
            //
            // pnlTop
            //
            this.pnlTop.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlTop.Controls.Add(this.gbxTop);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(668, 160);
            this.pnlTop.TabIndex = 0;
            //
            // gbxTop
            //
            this.gbxTop.BackColor = System.Drawing.SystemColors.Control;
            this.gbxTop.Controls.Add(this.gbxOptions);
            this.gbxTop.Controls.Add(this.gbxInput);
            this.gbxTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxTop.Location = new System.Drawing.Point(0, 0);
            this.gbxTop.Name = "gbxTop";
            this.gbxTop.Size = new System.Drawing.Size(668, 160);
            this.gbxTop.TabIndex = 3;
            this.gbxTop.TabStop = false;
            //
            // gbxOptions
            //
            this.gbxOptions.Controls.Add(this.numTop);
            this.gbxOptions.Controls.Add(this.lblMaxSentNum);
            this.gbxOptions.Controls.Add(this.lblSimilarity);
            this.gbxOptions.Controls.Add(this.numSimilarity);
            this.gbxOptions.Location = new System.Drawing.Point(12, 90);
            this.gbxOptions.Name = "gbxOptions";
            this.gbxOptions.Size = new System.Drawing.Size(518, 58);
            this.gbxOptions.TabIndex = 1;
            this.gbxOptions.TabStop = false;
            this.gbxOptions.Text = "选项";
            //
            // numTop
            //
            this.numTop.Location = new System.Drawing.Point(349, 21);
            this.numTop.Maximum = new System.Decimal(new int[] {
                                                                   50,
                                                                   0,
                                                                   0,
                                                                   0});
            this.numTop.Minimum = new System.Decimal(new int[] {
                                                                   1,
                                                                   0,
                                                                   0,
                                                                   0});
            this.numTop.Name = "numTop";
            this.numTop.Size = new System.Drawing.Size(97, 21);
            this.numTop.TabIndex = 11;
            this.numTop.Value = new System.Decimal(new int[] {
                                                                 20,
                                                                 0,
                                                                 0,
                                                                 0});
            //
            // lblMaxSentNum
            //
            this.lblMaxSentNum.Location = new System.Drawing.Point(216, 16);
            this.lblMaxSentNum.Name = "lblMaxSentNum";
            this.lblMaxSentNum.Size = new System.Drawing.Size(128, 32);
            this.lblMaxSentNum.TabIndex = 10;
            this.lblMaxSentNum.Text = "最大句子数";
            this.lblMaxSentNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // lblSimilarity
            //
            this.lblSimilarity.Location = new System.Drawing.Point(9, 17);
            this.lblSimilarity.Name = "lblSimilarity";
            this.lblSimilarity.Size = new System.Drawing.Size(95, 31);
            this.lblSimilarity.TabIndex = 9;
            this.lblSimilarity.Text = "最低匹配率";
            this.lblSimilarity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // numSimilarity
            //
            this.numSimilarity.Location = new System.Drawing.Point(106, 22);
            this.numSimilarity.Minimum = new System.Decimal(new int[] {
                                                                          50,
                                                                          0,
                                                                          0,
                                                                          0});
            this.numSimilarity.Name = "numSimilarity";
            this.numSimilarity.Size = new System.Drawing.Size(97, 21);
            this.numSimilarity.TabIndex = 0;
            this.numSimilarity.Value = new System.Decimal(new int[] {
                                                                        70,
                                                                        0,
                                                                        0,
                                                                        0});
            //
            // gbxInput
            //
            this.gbxInput.Controls.Add(this.btnSearch);
            this.gbxInput.Controls.Add(this.edtInput);
            this.gbxInput.Location = new System.Drawing.Point(12, 15);
            this.gbxInput.Name = "gbxInput";
            this.gbxInput.Size = new System.Drawing.Size(518, 69);
            this.gbxInput.TabIndex = 0;
            this.gbxInput.TabStop = false;
            this.gbxInput.Text = "输入";
            //
            // btnSearch
            //
            this.btnSearch.Location = new System.Drawing.Point(450, 17);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(56, 43);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "查询";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            //
            // edtInput
            //
            this.edtInput.Location = new System.Drawing.Point(10, 16);
            this.edtInput.MaxLength = 500;
            this.edtInput.Multiline = true;
            this.edtInput.Name = "edtInput";
            this.edtInput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.edtInput.Size = new System.Drawing.Size(430, 45);
            this.edtInput.TabIndex = 0;
            //
            // sbMain
            //
            this.sbMain.Location = new System.Drawing.Point(0, 498);
            this.sbMain.Name = "sbMain";
            this.sbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                      this.sbpnlFirst});
            this.sbMain.ShowPanels = true;
            this.sbMain.Size = new System.Drawing.Size(668, 22);
            this.sbMain.TabIndex = 2;
            //
            // sbpnlFirst
            //
            this.sbpnlFirst.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.sbpnlFirst.Name = "sbpnlFirst";
            this.sbpnlFirst.Text = " 就绪";
            this.sbpnlFirst.Width = 651;
            //
            // frmMemQuery
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(668, 520);
            this.Controls.Add(this.sbMain);
            this.Controls.Add(this.pnlMain);
            this.KeyPreview = true;
            this.Name = "frmMemQuery";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "匹配查询";
            this.Load += new System.EventHandler(this.frmMemQuery_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMemQuery_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMemQuery_KeyUp);
            this.pnlMain.ResumeLayout(false);
            this.pnlResultBody.ResumeLayout(false);
            this.pnlResultTop.ResumeLayout(false);
            this.pnlResultTop.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.gbxTop.ResumeLayout(false);
            this.gbxOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSimilarity)).EndInit();
            this.gbxInput.ResumeLayout(false);
            this.gbxInput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sbpnlFirst)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// DoSearch trims again and runs Share.FixText, so this Trim only affects what is passed
        /// in.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e) {
            DoSearch(edtInput.Text.Trim());
        }

        /// <summary>
        /// Returns an empty array for null or blank input without querying any engine.
        /// </summary>
        private Sent[] GetMatchSents(string sentName, int sourceLan, int targetLan, int similarity, int top) {
            // Guards the Trim below against a null reference.
            if (sentName == null)
                return new Sent[]{};
            sentName = sentName.Trim();
            if (sentName.Length < 1)
                return new Sent[]{};

            //得到系统匹配记忆
            Sent[] sents1 = GlobalEngines.sysSentEngines.GetMatchSents(sentName, sourceLan, targetLan, similarity, top);

            //得到本地匹配记忆
            Sent[] sents2 = GlobalEngines.memEngines.GetMatchSents(sentName, sourceLan, targetLan, similarity, top, Global.SelectedMemEngineNames);

            // Starts empty so the AddRange calls below still work when the network engine is not
            // queried.
            Sent[] sents3 = new Sent[]{};
            //得到网络匹配记忆
            if (Global.isAppNetVer) {
                sents3 = GlobalNetEngines.netSentEngine.GetMatchSents(sentName, sourceLan, targetLan, similarity, top, true, Global.NetSelectedMemEngineNames);
            }

            // Each engine returns up to top matches, so up to three times top can be merged here.
            // For example, top 20 gives up to 60 merged entries, which are sorted and then cut to
            // 20.
            ArrayList sents = new ArrayList();
            // Network results go in first, then local, then system; SortSents then reorders them.
            sents.AddRange(sents3);
            sents.AddRange(sents2);
            sents.AddRange(sents1);

            // The ArrayList is copied into a typed array because SortSents and GetTopSents take
            // Sent[].
            int lenAll = sents.Count;
            Sent[] sentArr = new Sent[lenAll];
            for (int i = 0; i < lenAll; i++) {
                sentArr[i] = (Sent)sents[i];
            }
            // Sorting must come before trimming, or the cut would keep sources by engine order
            // rather than by similarity.
            sentArr = SortSents(sentArr);
            sentArr = GetTopSents(sentArr, top);

            return sentArr;
        }

        /// <summary>
        /// An empty array gives an empty string, which DoSearch treats as no results.
        /// </summary>
        private string GetMatchSentsText(Sent[] sents) {
            StringBuilder sb = new StringBuilder();
            if (sents.Length > 0) {
                for (int i = 0; i < sents.Length; i++) {
                    // A match with Similarity 85 gets the prefix "[85%]".
                    string sim = "[" + sents[i].Similarity.ToString() + "%]";
                    string locationStr = "";
                    // The location label is the file-name part of VarString, in brackets.
                    locationStr = locationStr + "[" + Share.GetFileNameFromWholeName(sents[i].VarString) + "]";
                    // An entry with VarInt 1000 is labelled as network memory and also gets its
                    // user names looked up below.
                    if (sents[i].VarInt == 1000)
                        locationStr += "(Net)";

                    if (sents[i].VarInt == 1000) {
                        string userName = "";
                        string trueName = "";
                        Global.GetUserNameAndTrueNameById(sents[i].UserId, ref userName, ref trueName);
                        locationStr += string.Format("[{0}|{1}]", userName, trueName);
                    }
                    // Each match prints three lines with the same number: the header, then the
                    // source, then the meaning, followed by a blank line.
                    sb.Append("    " + (i + 1).ToString() + ". " + sim + locationStr + sents[i].CreateDate + "\r\n");
                    // Numbering starts at 1, so the first match shows "1." on each of its three
                    // lines.
                    sb.Append("    " + (i + 1).ToString() + ". " + sents[i].Source + "\r\n");
                    sb.Append("    " + (i + 1).ToString() + ". " + sents[i].Meaning + "\r\n\r\n");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Called from the search button, and from Escape with an empty string to clear the
        /// results.
        /// </summary>
        public void DoSearch(string sentName) {
            if (sentName == null)
                return;
            sentName = sentName.Trim();
            sentName = Share.FixText(sentName);
            // Writes the trimmed and fixed text back so the box shows exactly what was searched.
            edtInput.Text = sentName;
            int sourceLan = Global.SourceLan;
            int targetLan = Global.TargetLan;
            // The controls show whole numbers, so rounding only normalises the decimal before
            // parsing. numSimilarity allows 50 to 100 and numTop allows 1 to 50.
            int similarity = int.Parse(Math.Round(numSimilarity.Value).ToString());
            // For example, a Value of 20 becomes "20" and then 20; the control's range keeps the
            // parse from failing.
            int top = int.Parse(Math.Round(numTop.Value).ToString());
            try {
                // Clearing first means old results never stay visible, even if the lookup fails.
                richResult.Clear();

                // Text that is empty after fixing leaves the box cleared and resets the status,
                // which is how an Escape clear works.
                if (sentName.Length < 1) {
                    sbMain.Panels[0].Text = " 就绪";
                    return;
                }

                // Lets the cleared box repaint before a possibly slow lookup.
                Application.DoEvents();

                Sent[] sents = GetMatchSents(sentName, sourceLan, targetLan, similarity, top);
                string strText = GetMatchSentsText(sents);

                // An empty string means no matches, and then nothing is appended.
                if (strText.Length > 1) {
                    // Adds a blank line before the first match.
                    richResult.AppendText("\r\n");
                    richResult.AppendText(strText);
                }

                // The count is taken after trimming to top, so it never exceeds numTop.
                sbMain.Panels[0].Text = " 共" + sents.Length.ToString() + "句";
                // Lets the status text repaint before control returns.
                Application.DoEvents();
            } catch (Exception ex) {
                // The error goes to the status bar and a dialog, and the result box stays cleared.
                sbMain.Panels[0].Text = " " + ex.Message;
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 去掉重复的句对
        /// </summary>
        public void RemoveRepeatSents(ref Sent[] sents) {
            // Keeps the first of each group of pairs whose source and meaning match after trimming
            // and lower-casing. The check is quadratic, and the array is replaced through ref.
            if (sents.Length <= 1)
                return;

            // al holds the pairs kept so far, and each new pair is compared against every one of
            // them.
            ArrayList al = new ArrayList();
            Sent newSent = new Sent();
            Sent oldSent = new Sent();
            bool repeated = false;

            // The first pair is always kept, so each group keeps its earliest member.
            al.Add(sents[0]);
            for (int i = 1; i < sents.Length; i++) {
                newSent = sents[i];
                repeated = false;
                for (int j = 0; j < al.Count; j++) {
                    oldSent = (Sent)al[j];
                    // "Hello " and "hello" with equal meanings count as a repeat, but a pair that
                    // differs only in its meaning is kept.
                    repeated = newSent.Source.Trim().ToLower() == oldSent.Source.Trim().ToLower() && newSent.Meaning.Trim().ToLower() == oldSent.Meaning.Trim().ToLower();
                    if (repeated)
                        break;
                }
                if (repeated)
                    continue;

                al.Add(sents[i]);
            }

            // Copies the kept pairs into a new array in their original order.
            Sent[] sentArr = new Sent[al.Count];
            for (int i = 0; i < al.Count; i++) {
                sentArr[i] = (Sent)al[i];

            }
            sents = sentArr;
        }

        /// <summary>
        /// Delegates the ordering entirely to Share.SortSents.
        /// </summary>
        public Sent[] SortSents(Sent[] sents) {
            return Share.SortSents(sents);
        }

        /// <summary>
        /// Returns the same array when it holds top or fewer entries. top must not be negative; the
        /// numTop control keeps it between 1 and 50.
        /// </summary>
        public Sent[] GetTopSents(Sent[] sents, int top) {
            Sent[] sentArr;
            // With 60 entries and top 20, the first 20 are copied; with 15 entries, the input
            // array itself is returned.
            if (sents.Length > top) {
                sentArr = new Sent[top];
                for (int i = 0; i < top; i++) {
                    sentArr[i] = sents[i];
                }
            } else {
                sentArr = sents;
            }
            return sentArr;
        }

        /// <summary>
        /// KeyPreview is set, so the form sees Escape even while the text box has focus.
        /// </summary>
        private void frmMemQuery_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyData == Keys.Escape) {
                // Escape with more than one character clears the search. With one character or
                // none, it hides the form.
                if (edtInput.Text.Length > 1) {
                    DoSearch("");
                } else {
                    Close();
                }
            } else if (e.KeyData == Keys.Return) {
            }
        }

        /// <summary>
        /// Copy stays disabled when the selection is empty or only whitespace.
        /// </summary>
        private void contextMenuResult_Popup(object sender, EventArgs e) {
            // Trimming means a selection of only spaces or line breaks counts as empty.
            string selText = richResult.SelectedText.Trim();
            if (selText.Length < 1) {
                miCopyToClip.Enabled = false;
            } else {
                miCopyToClip.Enabled = true;
            }
        }

        /// <summary>
        /// Copies only the current selection, which the popup handler has already checked is
        /// non-blank.
        /// </summary>
        private void miCopyToClip_Click(object sender, EventArgs e) {
            richResult.Copy();
        }

        /// <summary>
        /// Cancelling the close only hides the form, so the instance and its last results survive
        /// and can be shown again. Close() from Escape also ends up here.
        /// </summary>
        private void frmMemQuery_Closing(object sender, CancelEventArgs e) {
            // Hiding before cancelling keeps the form object alive for the next search.
            this.Hide();
            e.Cancel = true;
        }

        private void frmMemQuery_Load(object sender, EventArgs e) {
            // Appends the current language direction from Global to the fixed title.
            this.Text = "匹配查询" + Global.GetLanWayString();
            // Overrides the designer value of 70. NumericUpDown throws if the value falls outside
            // 50 to 100.
            numSimilarity.Value = Global.MinSimilarity;
        }

        /// <summary>
        /// Shows the raw, untrimmed selection, so an empty selection gives an empty message box.
        /// </summary>
        private void miViewSelectText_Click(object sender, EventArgs e) {
            MessageBox.Show(richResult.SelectedText);
        }
    }
}
