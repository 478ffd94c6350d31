using System;
using System.Drawing;
using System.Windows.Forms;
using model;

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
                GlobalEngines.memEngines.AddySent(item);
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
        }

        /// <summary>
        /// 连接到 Global.transDocType 指定的文档程序并加载翻译模板
        /// </summary>
        public void ConnectToFile()
        {
            Global.ConnectTransApp();
            Global.LoadTransTemplate();
            transData.AppHandle = this.mainFormHandle;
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
