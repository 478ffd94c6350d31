using System;
using System.Drawing;
using System.Windows.Forms;
using model;
using com;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace WelraNor
{
    /// <summary>
    /// 固定式翻译窗口的翻译过程：由主窗体把文档中的每一句交给 ShowSource，
    /// 用户确认译文后经 TransData 送回文档，再取下一句
    /// </summary>
    public partial class frmFixedTrans
    {
        private TransData.ITransDataCom transData = new TransData.TransDataComClass();
        /// <summary>正在进行100%匹配的自动翻译</summary>
        private bool isAuto100Trans = false;
        /// <summary>在文档程序中打开的要翻译的文档（Word.Document、Excel.Workbook 或 PowerPoint.Presentation）</summary>
        private object transDoc = null;

        private void frmFixedTrans_Load(object sender, EventArgs e)
        {
            wordBox.IsShowShortCut = Global.IsWordBoxShowShortCut;
            wordBox.IsShowMeaning = Global.IsWordBoxShowWordMeaning;
            wordBox.IsWordLeftClickShowWordMeaningForm = Global.IsWordBoxLeftClickShowWordMeaningForm;
            wordBox.IsWordLeftClickSendWordToTarget = Global.IsWordBoxLeftClickSendWordToTarget;
            wordBox.IsWordMouseMoveShowWordMeaningForm = Global.IsWordBoxMouseMoveShowWordMeaningForm;
            wordBox.SourceLanInfo = Global.SourceLanInfo;
            wordBox.TargetLanInfo = Global.TargetLanInfo;
            wordBox.DictEngines = GlobalEngines.dictEngines;
            wordBox.TermEngines = GlobalEngines.termEngines;
            wordBox.SysDictEngines = GlobalEngines.sysDictEngines;
            wordBox.NetDictEngine = Global.isAppNetVer ? GlobalNetEngines.netDictEngine : null;
            tsbtnIme.Checked = Global.IsCanIME;
            this.Text = "翻译窗口" + Global.GetLanWayString();
            splitMain.SplitterDistance = splitMain.Width * 3 / 5;
            splitLeft.SplitterDistance = splitLeft.Height * 3 / 5;
            GlobalFace.SpecialCharForm.Selected += new frmSpecialChar.SelectedHandle(SpecialChar_Selected);
            QAParam qa = Global.GLobalQAParam;
            chbxQACheckTerm.Checked = qa.IsCheckTerms;
            chbxQACheckLong.Checked = qa.IsCheckLong;
            chbxQACheckEmail.Checked = qa.IsCheckEmailAddress;
            chbxQACheckNumber.Checked = qa.IsCheckNumber;
            chbxQACheckSymbol.Checked = qa.IsCheckPunctuations;
            chbxQACheckLeakage.Checked = qa.IsCheckLeakageTranalation;
            chbxQACheckOther.Checked = qa.IsCheckOther;
            chbxQACheckWeb.Checked = qa.IsCheckWebAddress;
            chbxQACheckUint.Checked = qa.IsCheckUnitSymbol;
        }

        /// <summary>
        /// 原文词汇框是各翻译窗口共用的 GlobalFace.wordBox：关闭时取下它和它的事件，不随本窗口释放
        /// </summary>
        private void frmFixedTrans_FormClosed(object sender, FormClosedEventArgs e)
        {
            GlobalFace.SpecialCharForm.Selected -= new frmSpecialChar.SelectedHandle(SpecialChar_Selected);
            panel8.Controls.Remove(wordBox);
            wordBox.WordClick -= new EventHandler(GlobalFace.Word_Click);
            wordBox.WordMouseHover -= new EventHandler(GlobalFace.WordMouseHover);
            wordBox.WordMouseLeave -= new EventHandler(GlobalFace.WordMouseLeave);
            wordBox.WordMeaningClick -= new EventHandler(GlobalFace.WordMeaning_Click);
            wordBox.WordMeaningMouseHover -= new EventHandler(GlobalFace.WordMeaningMouseHover);
            wordBox.WordMeaningMouseLeave -= new EventHandler(GlobalFace.WordMeaningMouseLeave);
        }

        /// <summary>
        /// 常用字、符号及特殊字符窗口中选中的字插入译文
        /// </summary>
        private void SpecialChar_Selected(object sender, frmSpecialChar.SelectedEventArgs e)
        {
            SentWordToMeaning(e.Text);
        }

        private void toolStripSampleTop_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is TabPage)
            {
                tabRight.SelectedTab = (TabPage)e.ClickedItem.Tag;
            }
        }

        /// <summary>
        /// 显示文档送来的一句原文：原文词汇、记忆库匹配、术语、非译元素及机器翻译
        /// </summary>
        public void ShowSource(string source)
        {
            source = source == null ? "" : source.Trim();
            edtSource.Text = source;
            edtSourceContent.Text = source;
            edtSourceMT.Text = source;
            edtResultMT.Text = "";
            edtQAResult.Text = "";
            edtMeaningContent.Text = "";
            wordBox.ShowSource(source);
            GlobalFace.IME1Form.CreatePY();
            Global.matchSentList.Clear();
            try
            {
                Global.matchSentList.AddRange(Share.GetMatchSents(source, Global.SourceLan, Global.TargetLan, Global.MinSimilarity, Global.MaxSentNum, Global.IsSearchLocalSentInTime, Global.isAppNetVer && Global.IsOnline && Global.IsSearchNetSentInTime));
            }
            catch
            { }
            SampleSentCurrentIndex = 0;
            ShowCurrentSampleSent();
            ShowSentTerms();
            ShowSentNotNeedElements();
            tsbtnMem.Text = string.Format("记忆库({0})", Global.matchSentList.Count);
            if (Global.matchSentList.Count > 0)
            {
                tabRight.SelectedTab = tpMem;
                Sent best = (Sent)Global.matchSentList[0];
                // 完全匹配的句子直接作为译文
                if (best.Similarity >= 100)
                {
                    edtMeaningContent.Text = best.Meaning;
                    if (isAuto100Trans)
                    {
                        Act_NextSent();
                        return;
                    }
                }
            }
            isAuto100Trans = false;
            if (chbxMTAutoTrans.Checked)
            {
                Act_DoMT(Global.IsAutoSelectMTResult);
            }
            this.Activate();
            edtMeaningContent.Focus();
        }

        /// <summary>
        /// 输入法打开时，在译文框中输入的字母交给翻译输入法，由它列出当前句子中词汇的译文；
        /// 数字键选定对应的译文，空格或回车选定第一个，退格删去一个字母，Esc 退出
        /// </summary>
        private void edtMeaningContent_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Global.IsCanIME) return;
            frmIME1 ime = GlobalFace.IME1Form;
            char c = e.KeyChar;
            if (c < 128 && char.IsLetter(c))
            {
                if (!ime.Visible) ShowIME(ime);
                ime.AddChar(c.ToString());
            }
            else if (!ime.Visible)
            {
                return;
            }
            else if (c >= '1' && c <= '9')
            {
                OsApi.PostMessage(ime.Handle.ToInt32(), UserMessage.GETIMEMEANING, c - '1', 0);
            }
            else if (c == ' ' || c == '\r')
            {
                OsApi.PostMessage(ime.Handle.ToInt32(), UserMessage.GETIMEMEANING, 0, 0);
            }
            else if (c == '\b')
            {
                ime.BackSpace();
            }
            else if (c == (char)27)
            {
                ime.Exit();
            }
            else
            {
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// 在译文框的光标下方显示输入法，选定的译文输入译文框
        /// </summary>
        private void ShowIME(frmIME1 ime)
        {
            // 第一次显示时 frmIME1 的 Load 会把自己隐藏，所以先显示一次
            if (!ime.IsHandleCreated) ime.Show();
            ime.InputControl = edtMeaningContent;
            ime.InputControlParentForm = this;
            ime.IsParretFormTopMost = this.TopMost;
            Point pt = edtMeaningContent.PointToScreen(edtMeaningContent.GetPositionFromCharIndex(edtMeaningContent.SelectionStart));
            ime.Location = new Point(pt.X, pt.Y + edtMeaningContent.Font.Height + 4);
            ime.Show();
            this.Activate();
            edtMeaningContent.Focus();
        }

        private void tsbtnGetSent_Click(object sender, EventArgs e)
        {
            Global.RunTransAppMacro("Trans_GetSource");
        }

        private void tsbtnNextSent_Click(object sender, EventArgs e)
        {
            Act_NextSent();
        }

        private void tsbtn100Trans_Click(object sender, EventArgs e)
        {
            isAuto100Trans = true;
            Act_NextSent();
        }

        private void tsbtnRestoreSource_Click(object sender, EventArgs e)
        {
            edtMeaningContent.Text = edtSource.Text;
        }

        /// <summary>
        /// 把译文写回文档，保存到主记忆库，并取下一句
        /// </summary>
        private void Act_NextSent()
        {
            string meaning = edtMeaningContent.Text.Trim();
            if (edtSource.Text.Length > 0 && meaning.Length > 0)
            {
                transData.Meaning = meaning;
                Global.RunTransAppMacro("Trans_SetMeaning");
                SaveSent(edtSource.Text, meaning);
            }
            Global.RunTransAppMacro("Trans_GetNextSource");
        }

        private static void SaveSent(string source, string meaning)
        {
            Sent item = new Sent();
            item.Source = source;
            item.Meaning = meaning;
            item.SourceLanguage = Global.SourceLan;
            item.TargetLanguage = Global.TargetLan;
            item.Domain = Global.Domain;
            item.UserId = Global.UserId;
            item.Project = Global.ProjectId;
            item.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            try
            {
                // 已有完全相同的句对时不再保存
                foreach (Sent s in Global.matchSentList)
                {
                    if (s.Similarity >= 100 && s.Meaning.Trim() == meaning) return;
                }
                if (Global.isAppNetVer && Global.IsOnline)
                {
                    GlobalNetEngines.netSentEngine.AddSent(item);
                    if (!Global.IsSaveSentToLocalBase) return;
                }
                GlobalEngines.memEngines.AddSent(item);
            }
            catch
            { }
        }

        /// <summary>
        /// 停止当前的翻译
        /// </summary>
        public void Act_StopTrans()
        {
            isAuto100Trans = false;
            Global.RunTransAppMacro("Trans_Stop");
            SaveTransFile();
        }

        /// <summary>
        /// 连接到 Global.transDocType 指定的文档程序并加载翻译模板，再选择要翻译的文档
        /// （文档程序的替身没有窗口，不能在其中打开文档）
        /// </summary>
        public void ConnectToFile()
        {
            Global.ConnectTransApp();
            Global.LoadTransTemplate();
            transData.AppHandle = this.mainFormHandle;
            transDoc = null;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "选择要翻译的文档";
            dlg.Filter = new string[] { "", "Word文档(*.docx)|*.docx", "Excel文档(*.xls,*.xlsx)|*.xls;*.xlsx", "PowerPoint文档(*.pptx)|*.pptx" }[Global.transDocType] + "|所有文件(*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                OpenTransFile(dlg.FileName);
            }
        }

        /// <summary>
        /// 在文档程序中打开要翻译的文档
        /// </summary>
        public void OpenTransFile(string fileName)
        {
            object file = fileName;
            object missing = System.Reflection.Missing.Value;
            if (Global.TransApp is Word.Application)
            {
                transDoc = ((Word.Application)Global.TransApp).Documents.Open(ref file);
            }
            else if (Global.TransApp is Excel.Application)
            {
                transDoc = ((Excel.Application)Global.TransApp).Workbooks.Open(fileName, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
            }
            else if (Global.TransApp is PowerPoint.Application)
            {
                transDoc = ((PowerPoint.Application)Global.TransApp).Presentations.Open(fileName);
            }
        }

        /// <summary>
        /// 保存翻译的文档，写入的译文随之保存
        /// </summary>
        private void SaveTransFile()
        {
            try
            {
                if (transDoc is Word.Document) ((Word.Document)transDoc).Save();
                else if (transDoc is Excel.Workbook) ((Excel.Workbook)transDoc).Save();
                else if (transDoc is PowerPoint.Presentation) ((PowerPoint.Presentation)transDoc).Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存文档时发生错误：" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ShowWordSelectForm(string word)
        {
            frmWordMeaningSelect.ItemColor = wordBox.TermColor;
            frmWordMeaningSelect.SetWordCaption(word);
            if (!frmWordMeaningSelect.IsFormPosFixed)
            {
                Point pt = toolStripSource2.PointToScreen(new Point(tsbtnShowWordSelcet.Bounds.Left, tsbtnShowWordSelcet.Bounds.Bottom));
                frmWordMeaningSelect.Left = pt.X;
                frmWordMeaningSelect.Top = pt.Y;
            }
            frmWordMeaningSelect.BringToFront();
        }

        #region 例句（记忆库匹配）
        private Sent GetCurrentSampleSent()
        {
            if (SampleSentCurrentIndex < 0 || SampleSentCurrentIndex >= Global.matchSentList.Count) return null;
            return (Sent)Global.matchSentList[SampleSentCurrentIndex];
        }

        private void ShowCurrentSampleSent()
        {
            Sent sent = GetCurrentSampleSent();
            edtSampleSource.Text = sent == null ? "" : sent.Source;
            edtSampleTarget.Text = sent == null ? "" : sent.Meaning;
            tslblMemInfo.Text = sent == null ? "" : string.Format("{0}/{1}  匹配率 {2}%", SampleSentCurrentIndex + 1, Global.matchSentList.Count, sent.Similarity);
        }

        private void SetSamplePosition()
        {
            int h = pnlSampleBody.ClientSize.Height / 2;
            edtSampleSource.SetBounds(0, 0, pnlSampleBody.ClientSize.Width, h);
            edtSampleTarget.SetBounds(0, h, pnlSampleBody.ClientSize.Width, pnlSampleBody.ClientSize.Height - h);
        }

        private void Act_SelectSampleSent()
        {
            Sent sent = GetCurrentSampleSent();
            if (sent != null)
            {
                edtMeaningContent.Text = sent.Meaning;
            }
        }

        /// <summary>
        /// 用译文框中的译文修改当前例句的译文
        /// </summary>
        private void Act_ModifySampleSent()
        {
            Sent sent = GetCurrentSampleSent();
            if (sent == null || edtMeaningContent.Text.Trim().Length < 1) return;
            sent.Meaning = edtMeaningContent.Text.Trim();
            sent.ModifyUser = Global.UserId;
            bool ok = false;
            if (sent.VarInt == 1000)
            {
                ok = GlobalNetEngines.netSentEngine.ModifySent(sent, sent.VarString);
            }
            else
            {
                ok = GlobalEngines.memEngines.ModifySentFromEngine(sent, Share.GetFileNameFromWholeName(sent.VarString));
            }
            if (ok) ShowCurrentSampleSent();
        }

        private void Act_DeleteSampleSent()
        {
            Sent sent = GetCurrentSampleSent();
            if (sent == null) return;
            if (MessageBox.Show("确定删除该例句吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            if (sent.VarInt == 1000)
            {
                GlobalNetEngines.netSentEngine.DeleteSent(sent, sent.VarString);
            }
            else
            {
                MemEngine.MemEngine engine = GlobalEngines.memEngines.GetEngineByWholeName(sent.VarString);
                if (engine != null) engine.DeleteSent(sent);
            }
            Global.matchSentList.Remove(sent);
            if (SampleSentCurrentIndex >= Global.matchSentList.Count) SampleSentCurrentIndex = Global.matchSentList.Count - 1;
            ShowCurrentSampleSent();
        }
        #endregion
    }
}
