/*
 * Part of a translation window that works on one source sentence at a time. It runs machine
 * translation through GlobalEngines.mtEngine, fills list views with the sentence's terms and
 * non-translatable elements, checks the source against the meaning box (edtMeaningContent), and
 * offers editing buttons for that box. Results reach edtMeaningContent either by replacing its
 * text or by being inserted at the caret through SentWordToMeaning. State is shared with the rest
 * of the program through static Global fields: languages, QA flags, the shared word name and
 * meaning, and the matched sample sentences. Requests that belong to the main window are posted to
 * mainFormHandle as UserMessage codes instead of being handled here. Many calls sit in empty catch
 * blocks, so a failing call shows the user no error.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using model;
using com;

namespace WelraNor
{
    public partial class frmFixedTrans : System.Windows.Forms.Form
    {
        /// <summary>
        /// Source-sentence word control. It supplies TermWordList, TermColor, the selected words
        /// and the two display flags that the source toolbar toggles.
        /// </summary>
        private com.WordBox wordBox;
        /// <summary>
        /// Word-meaning selection window, shown on demand and captioned with the current word.
        /// </summary>
        private frmWordSelect frmWordMeaningSelect;
        /// <summary>
        /// Window handle that every PostMessage call in this form targets; it must be assigned
        /// before any of those menu items is used.
        /// </summary>
        public int mainFormHandle;
        /// <summary>
        /// Position in Global.matchSentList of the sample sentence on display;
        /// toolStripMem_ItemClicked clamps it to the list bounds.
        /// </summary>
        private int SampleSentCurrentIndex;


        private void pnlSampleBody_Resize(object sender, EventArgs e)
        {
            // Recomputes the sample layout each time the panel is resized.
            SetSamplePosition();
        }


        private void btnMT_Click(object sender, EventArgs e)
        {
            Act_DoMT(false);
        }

        /// <summary>
        /// Translates the source text and writes a bracketed label followed by the result to
        /// edtResultMT. When isAutoSelectMTResult is true, it may also insert the raw result into
        /// an empty meaning box.
        /// </summary>
        private void Act_DoMT(bool isAutoSelectMTResult)
        {
            // Takes the part of edtSourceMT that Share.Get2String yields for the '】' marker; if
            // that part is empty, the whole box text is translated instead.
            string strText = Share.Get2String(edtSourceMT.Text, '】');
            if (strText.Length < 1)
            {
                strText = edtSourceMT.Text;
            }
            // Clearing the box first means a failed translation shows only the label, not the
            // previous result.
            this.edtResultMT.Text = "";
            string strMtResult = "";
            string strMtResult2 = "";
            string strEngine = "google";

            // Combo index 0, 1 or 2 picks google, yahoo or microsoft. Any other index, including
            // -1 when nothing is selected, keeps the google default.
            int iEng = cbxMTEngine.SelectedIndex;
            if (iEng == 0)
                strEngine = "google";
            else if (iEng == 1)
                strEngine = "yahoo";
            else if (iEng == 2)
                strEngine = "microsoft";

            // The global language numbers are turned into the engine-specific language names, so
            // the same numbers can give different names for different engines.
            string strSourceLan = GlobalEngines.mtEngine.GetLanNameByLanNum(Global.SourceLan.ToString(), strEngine);
            string strTargetLan = GlobalEngines.mtEngine.GetLanNameByLanNum(Global.TargetLan.ToString(), strEngine);

            // If TranslateText throws, strMtResult2 stays empty and the box shows the bare label.
            try
            {
                strMtResult2 = GlobalEngines.mtEngine.TranslateText(strText, strSourceLan, strTargetLan, strEngine);
            }
            catch
            {
            }
            strMtResult = "【参考译文】" + strMtResult2;
            this.edtResultMT.Text = strMtResult;
            // Application.DoEvents processes pending messages so the result box repaints before
            // the optional insertion below.
            Application.DoEvents();

            // Insertion needs all three of these: a result that differs from the input, an empty
            // meaning box and a non-empty result. Setting SelectedText inserts at the caret, which
            // in an empty box becomes the whole text. For example, source "Hello" with result
            // "Hello" inserts nothing.
            if (isAutoSelectMTResult)
            {
                if (strText != strMtResult2)
                {
                    if (edtMeaningContent.Text.Length < 1)
                    {
                        if (strMtResult2.Length > 0)
                        {
                            edtMeaningContent.SelectedText = strMtResult2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds lvTermPage from wordBox.TermWordList, one row per entry: a 1-based number, the
        /// word name and its meaning. The toolbar caption is set to the entry count, even when that
        /// count is zero.
        /// </summary>
        private void ShowSentTerms()
        {
            try
            {
                lvTermPage.Items.Clear();
            }
            catch
            {
            }

            int count = wordBox.TermWordList.Count;
            this.tsbtnTerm.Text = string.Format("术语({0})", count);

            string a = "";
            model.Word obj = null;

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        // TermWordList is read by position with GetKey and GetByIndex; each row is
                        // built from the Word value.
                        a = (string)wordBox.TermWordList.GetKey(i);
                        obj = (model.Word)wordBox.TermWordList.GetByIndex(i);
                    }
                    catch
                    {
                    }

                    if (obj != null)
                    {
                        try
                        {
                            lvTermPage.ForeColor = wordBox.TermColor;
                            lvTermPage.Font = edtSampleSource.Font;
                            // The row is addressed as Items[i], which relies on one row having
                            // been added for each earlier entry. Column 2 holds the meaning that
                            // GetSelectedTermMeaning returns, and Tag keeps the Word object.
                            lvTermPage.Items.Add((i + 1).ToString());
                            lvTermPage.Items[i].SubItems.Add(obj.Name);
                            lvTermPage.Items[i].SubItems.Add(obj.Meaning);
                            lvTermPage.Items[i].Tag = obj;
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds lvNotNeedTrans from the elements that QAHelper finds in edtSource for the
        /// source language. Each row holds a 1-based number, the trimmed element and its type name;
        /// GetSelectedNotNeedTransElement reads the element column.
        /// </summary>
        private void ShowSentNotNeedElements()
        {
            try
            {
                lvNotNeedTrans.Items.Clear();
            }
            catch
            {
            }

            string[] aryNotNeedTransElements = QAHelper.GetNotNeedTransElements(edtSource.Text, Global.SourceLan);
            int count = aryNotNeedTransElements.Length;

            // The caption shows the element count, including zero.
            this.tsbtnNotNeedTrans.Text = string.Format("非译元素({0})", count);

            string a = "";
            string strType = "";

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        a = aryNotNeedTransElements[i];
                    }
                    catch
                    {
                    }

                    if (a != null)
                    {
                        try
                        {
                            lvNotNeedTrans.ForeColor = Color.Blue;
                            lvNotNeedTrans.Font = edtSampleSource.Font;
                            lvNotNeedTrans.Items.Add((i + 1).ToString());
                            lvNotNeedTrans.Items[i].SubItems.Add(a.Trim());
                            strType = QAHelper.GetNotNeedTransElementType(a);

                            lvNotNeedTrans.Items[i].SubItems.Add(strType);
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks edtSource against edtMeaningContent using the current languages and the shared
        /// flags that the chbxQACheck handlers set. An empty result string means nothing was found
        /// and shows a fixed all-clear message; otherwise the description is shown after a
        /// bracketed label.
        /// </summary>
        private void tsbtnQACheck_Click(object sender, EventArgs e)
        {
            edtQAResult.Text = "";
            QAParam para = Global.GLobalQAParam;

            string strResult = QAHelper.GetQACheckString(this.edtSource.Text, this.edtMeaningContent.Text, Global.SourceLan, Global.TargetLan, para);
            if (strResult.Length < 1)
            {
                edtQAResult.Text = "【检查结果】未发现明显错误";
            }
            else
            {
                edtQAResult.Text = "【可能错误描述】" + strResult;
            }
        }

        /// <summary>
        /// Returns the element column of the first selected row. It returns "" when the list is
        /// empty or nothing is selected, and every caller treats "" as "do nothing".
        /// </summary>
        public string GetSelectedNotNeedTransElement()
        {
            if (lvNotNeedTrans.Items.Count < 1)
                return "";
            if (lvNotNeedTrans.SelectedItems.Count < 1)
                return "";
            string strNotNeedTransElement = lvNotNeedTrans.SelectedItems[0].SubItems[1].Text;

            return strNotNeedTransElement;
        }

        /// <summary>
        /// Returns the meaning column of the first selected term row, or "" when there is no row or
        /// no selection.
        /// </summary>
        public string GetSelectedTermMeaning()
        {
            if (lvTermPage.Items.Count < 1)
                return "";
            if (lvTermPage.SelectedItems.Count < 1)
                return "";
            string strTermMeaning = lvTermPage.SelectedItems[0].SubItems[2].Text;

            return strTermMeaning;
        }

        /// <summary>
        /// Inserts text at the caret of the meaning box by going through the clipboard. The current
        /// clipboard content is saved, replaced with the text as Unicode, pasted and then put back,
        /// so the user's clipboard survives. Paste replaces any selected text. If the saved copy is
        /// null, nothing is restored and the clipboard keeps the inserted text.
        /// </summary>
        public void SentWordToMeaning(string text)
        {
            try
            {
                IDataObject idata = GlobalFace.CopyClipboard();
                Clipboard.SetText(text, TextDataFormat.UnicodeText);
                this.edtMeaningContent.Paste();

                if (idata != null)
                {
                    try
                    {
                        Clipboard.SetDataObject(idata);
                    }
                    catch
                    { }
                }

            }
            catch
            {
            }
        }

        private void lvNotNeedTrans_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Both this button and a double click on the list insert the selected non-translatable
        /// element into the meaning box.
        /// </summary>
        private void tsbtnSelNotNeedTrans_Click(object sender, EventArgs e)
        {
            string strNotNeedTransElement = GetSelectedNotNeedTransElement();
            if (strNotNeedTransElement.Length > 0)
            {
                SentWordToMeaning(strNotNeedTransElement);
            }
        }

        private void lvNotNeedTrans_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string strNotNeedTransElement = GetSelectedNotNeedTransElement();
            if (strNotNeedTransElement.Length > 0)
            {
                SentWordToMeaning(strNotNeedTransElement);
            }
        }

        /// <summary>
        /// Both this button and a double click on the term list insert the selected term's meaning
        /// into the meaning box.
        /// </summary>
        private void tsbtnSelTerm_Click(object sender, EventArgs e)
        {
            string strTermMeaning = GetSelectedTermMeaning();
            if (strTermMeaning.Length > 0)
            {
                SentWordToMeaning(strTermMeaning);
            }
        }

        private void lvTermPage_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string strTermMeaning = GetSelectedTermMeaning();
            if (strTermMeaning.Length > 0)
            {
                SentWordToMeaning(strTermMeaning);
            }
        }

        /// <summary>
        /// Each QA check box writes one flag into Global.GLobalQAParam, the object that
        /// tsbtnQACheck_Click passes to QAHelper. The setting lives in Global, so it also applies
        /// to every later check.
        /// </summary>
        private void chbxQACheckTerm_CheckedChanged(object sender, EventArgs e)
        {
            Global.GLobalQAParam.IsCheckTerms = this.chbxQACheckTerm.Checked;
        }

        private void chbxQACheckLong_CheckedChanged(object sender, EventArgs e)
        {
            Global.GLobalQAParam.IsCheckLong = this.chbxQACheckLong.Checked;
        }

        private void chbxQACheckEmail_CheckedChanged(object sender, EventArgs e)
        {
            Global.GLobalQAParam.IsCheckEmailAddress = this.chbxQACheckEmail.Checked;
        }

        private void chbxQACheckNumber_CheckedChanged(object sender, EventArgs e)
        {
            Global.GLobalQAParam.IsCheckNumber = this.chbxQACheckNumber.Checked;
        }

        private void chbxQACheckSymbol_CheckedChanged(object sender, EventArgs e)
        {
            Global.GLobalQAParam.IsCheckPunctuations = this.chbxQACheckSymbol.Checked;
        }

        private void chbxQACheckLeakage_CheckedChanged(object sender, EventArgs e)
        {
            Global.GLobalQAParam.IsCheckLeakageTranalation = this.chbxQACheckLeakage.Checked;
        }

        private void chbxQACheckOther_CheckedChanged(object sender, EventArgs e)
        {
            Global.GLobalQAParam.IsCheckOther = this.chbxQACheckOther.Checked;
        }

        private void chbxQACheckWeb_CheckedChanged(object sender, EventArgs e)
        {
            Global.GLobalQAParam.IsCheckWebAddress = this.chbxQACheckWeb.Checked;
        }

        private void chbxQACheckUint_CheckedChanged(object sender, EventArgs e)
        {
            Global.GLobalQAParam.IsCheckUnitSymbol = this.chbxQACheckUint.Checked;
        }


        /// <summary>
        /// When Global.isAppNetVer is set, the three manager items get a "local" suffix each time
        /// the drop-down opens; otherwise their text is not touched.
        /// </summary>
        private void tsbtnDBManager_DropDownOpened(object sender, EventArgs e)
        {
            if (Global.isAppNetVer)
            {
                this.stpmiDictManager.Text = "词库管理(本地)";
                this.stpmiTermManager.Text = "术语管理(本地)";
                this.stpmiMemManager.Text = "记忆库管理(本地)";
            }
        }

        /// <summary>
        /// None of the database items does its work here. Each one posts a UserMessage code to the
        /// main form and returns at once, because PostMessage does not wait for the message to be
        /// handled.
        /// </summary>
        private void stpmiDictManager_Click(object sender, EventArgs e)
        {
            OsApi.PostMessage(mainFormHandle, UserMessage.DICTMANAGE, 0, 0);
        }

        private void stpmiTermManager_Click(object sender, EventArgs e)
        {
            OsApi.PostMessage(mainFormHandle, UserMessage.TERMMANAGE, 0, 0);
        }

        private void stpmiMemManager_Click(object sender, EventArgs e)
        {
            OsApi.PostMessage(mainFormHandle, UserMessage.MEMMANAGE, 0, 0);
        }

        private void stpmiDBSetup_Click(object sender, EventArgs e)
        {
            OsApi.PostMessage(mainFormHandle, UserMessage.DATASETUP, 0, 0);
        }

        /// <summary>
        /// These two check boxes mirror each other. Setting Checked to the value it already has
        /// raises no CheckedChanged, so the echo stops after one round.
        /// </summary>
        private void cbxCheckTerm_CheckedChanged(object sender, EventArgs e)
        {
            chbxQACheck.Checked = cbxCheckTerm.Checked;
        }

        private void chbxQACheck_CheckedChanged(object sender, EventArgs e)
        {
            cbxCheckTerm.Checked = chbxQACheck.Checked;
        }

        /// <summary>
        /// Moves through the matched sample sentences and shows the chosen one. With 5 sentences,
        /// Next from index 4 gives 5, which is clamped back to 4; Prev from 0 gives -1, which is
        /// clamped to 0. With an empty list, both Next and Last set the index to -1 before
        /// ShowCurrentSampleSent runs.
        /// </summary>
        private void toolStripMem_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsbtnMemFirst)
            {
                SampleSentCurrentIndex = 0;
            }
            else if (e.ClickedItem == tsbtnMemPrev)
            {
                SampleSentCurrentIndex--;
                if (SampleSentCurrentIndex < 0)
                    SampleSentCurrentIndex = 0;
            }
            else if (e.ClickedItem == tsbtnMemNext)
            {
                SampleSentCurrentIndex++;
                if (SampleSentCurrentIndex >= Global.matchSentList.Count)
                    SampleSentCurrentIndex = Global.matchSentList.Count - 1;
            }
            else if (e.ClickedItem == tsbtnMemLast)
            {
                SampleSentCurrentIndex = Global.matchSentList.Count - 1;
            }

            ShowCurrentSampleSent();
        }

        /// <summary>
        /// Dispatches the meaning-box toolbar buttons; each branch acts on edtMeaningContent's text
        /// and selection.
        /// </summary>
        private void toolStripMeaning_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == this.tsbtnIme)
            {
                // Turning input-method support off also exits the IME form; the button's check
                // mark follows the flag.
                Global.IsCanIME = !Global.IsCanIME;
                if (!Global.IsCanIME)
                {
                    GlobalFace.IME1Form.Exit();
                }
                tsbtnIme.Checked = Global.IsCanIME;
            }
            else if (e.ClickedItem == this.tsbtnFirstBig)
            {
                // Capitalises the first character by selecting it and replacing it with its
                // upper-case form, then puts the caret back at the start with no selection.
                if (edtMeaningContent.Text.Length > 0)
                {
                    this.edtMeaningContent.SelectionStart = 0;
                    this.edtMeaningContent.SelectionLength = 1;
                    this.edtMeaningContent.SelectedText = this.edtMeaningContent.SelectedText.ToUpper();

                    this.edtMeaningContent.SelectionStart = 0;
                    this.edtMeaningContent.SelectionLength = 0;
                }
            }
            else if (e.ClickedItem == this.tsbtnDeleteLeft)
            {
                // Works like backspace and removes the character before the caret; at position 0
                // nothing happens. Because Cut is used, the removed character also replaces the
                // clipboard content.
                int index = edtMeaningContent.SelectionStart;
                if (index > 0)
                {
                    this.edtMeaningContent.SelectionStart = index - 1;
                    this.edtMeaningContent.SelectionLength = 1;
                    this.edtMeaningContent.Cut();
                }
            }
            else if (e.ClickedItem == this.tsbtnDelete)
            {
                // With no selection the whole text is cut; otherwise only the selection is cut.
                // Either way the cut text goes to the clipboard.
                if (edtMeaningContent.SelectionLength < 1)
                {
                    this.edtMeaningContent.SelectionStart = 0;
                    this.edtMeaningContent.SelectionLength = this.edtMeaningContent.Text.Length;
                    this.edtMeaningContent.Cut();
                }
                else
                {
                    this.edtMeaningContent.Cut();
                }
            }
            else if (e.ClickedItem == this.tsbtnDeleteRight)
            {
                // Removes the character after the caret; the bounds check skips this when the
                // caret sits at the end of the text.
                int index = edtMeaningContent.SelectionStart;
                if ((index >= 0) && (index < this.edtMeaningContent.Text.Length))
                {
                    this.edtMeaningContent.SelectionStart = index;
                    this.edtMeaningContent.SelectionLength = 1;
                    this.edtMeaningContent.Cut();
                }
            }
            else if (e.ClickedItem == this.tsbtnPaste)
            {
                edtMeaningContent.Paste();
            }
            else if (e.ClickedItem == this.tsbtnCopySource)
            {
                edtMeaningContent.Text = edtSourceContent.Text;
            }
            else if (e.ClickedItem == this.tsbtnGetBatchMeaning)
            {
                // Fills the meaning box from Share.GetBatchWordsMeaning over wordBox's word list,
                // passing whether the target language is spaced.
                edtMeaningContent.Text = Share.GetBatchWordsMeaning(wordBox.GetWordNameList(), Global.TargetLanInfo.IsSpacedLanguage);
            }
            else if (e.ClickedItem == this.tsbtnNormalWord)
            {
                // Shows the shared special-character window on its word page. It places the window
                // at the button's top-left corner in screen coordinates, moved 10 pixels right and
                // 15 down. For example, a button at (120, 4) in a strip whose screen origin is
                // (300, 500) gives Left 430 and Top 519.
                frmSpecialChar ff = GlobalFace.SpecialCharForm;
                ff.Show();
                ff.ShowWordPage();
                Point pt = new Point(tsbtnNormalWord.Bounds.Left, tsbtnNormalWord.Bounds.Top);
                Point pt2 = this.toolStripMeaning.PointToScreen(pt);
                ff.Top = pt2.Y + 15;
                ff.Left = pt2.X + 10;
                ff.BringToFront();
            }
            else if (e.ClickedItem == this.tsbtnSpecialChar)
            {
                // Uses the same placement as the word page, but opens the character page.
                frmSpecialChar ff = GlobalFace.SpecialCharForm;
                ff.Show();
                ff.ShowCharPage();
                Point pt = new Point(tsbtnSpecialChar.Bounds.Left, tsbtnSpecialChar.Bounds.Top);
                Point pt2 = this.toolStripMeaning.PointToScreen(pt);
                ff.Top = pt2.Y + 15;
                ff.Left = pt2.X + 10;
                ff.BringToFront();
            }
            else if (e.ClickedItem == this.tsbtnMTTarget)
            {
                Act_MT();
            }
        }

        /// <summary>
        /// Unlike Act_DoMT, this translates all of edtSourceContent and writes the result straight
        /// over the meaning text, with no label. Engine choice uses the same index mapping. If
        /// translation throws, the meaning text is left as it was.
        /// </summary>
        private void Act_MT()
        {
            string strEngine = "google";

            int iEng = cbxMTEngine.SelectedIndex;
            if (iEng == 0)
                strEngine = "google";
            else if (iEng == 1)
                strEngine = "yahoo";
            else if (iEng == 2)
                strEngine = "microsoft";

            string strSourceLan = GlobalEngines.mtEngine.GetLanNameByLanNum(Global.SourceLan.ToString(), strEngine);
            string strTargetLan = GlobalEngines.mtEngine.GetLanNameByLanNum(Global.TargetLan.ToString(), strEngine);

            try
            {
                edtMeaningContent.Text = GlobalEngines.mtEngine.TranslateText(this.edtSourceContent.Text, strSourceLan, strTargetLan, strEngine);
            }
            catch
            { }
        }

        /// <summary>
        /// The first four buttons set the two wordBox display flags (source only, plus shortcut,
        /// plus shortcut and meaning, plus meaning) and call Refresh so the control redraws.
        /// </summary>
        private void toolStripSource2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == this.tsbtnOnlySource)
            {
                wordBox.IsShowShortCut = false;
                wordBox.IsShowMeaning = false;
                wordBox.Refresh();
            }
            else if (e.ClickedItem == this.tsbtnSourceAndShortCut)
            {
                wordBox.IsShowShortCut = true;
                wordBox.IsShowMeaning = false;
                wordBox.Refresh();
            }
            else if (e.ClickedItem == this.tsbtnSourceAndShortCutAndMeaning)
            {
                wordBox.IsShowShortCut = true;
                wordBox.IsShowMeaning = true;
                wordBox.Refresh();
            }
            else if (e.ClickedItem == this.tsbtnSourceAndMeaning)
            {
                wordBox.IsShowShortCut = false;
                wordBox.IsShowMeaning = true;
                wordBox.Refresh();
            }
            else if (e.ClickedItem == this.tsbtnShowWordSelcet)
            {
                // Global.ShareWordName is replaced only when words are selected, so with no
                // selection the last shared name is shown again.
                if (!frmWordMeaningSelect.Visible)
                {
                    frmWordMeaningSelect.Show();
                }

                string strCurWordName = wordBox.SelectedWords;
                if (strCurWordName.Length > 0)
                {

                Global.ShareWordName = wordBox.SelectedWords;
                }

                ShowWordSelectForm(Global.ShareWordName);
            }
            else if (e.ClickedItem == this.tsbtnAddWord)
            {
                // The shared name and the selected meaning text are stored in Global before
                // ADDWORD or ADDTERM is posted, because a posted message is processed only after
                // this handler returns.
                string strCurWordName = wordBox.SelectedWords;
                if (strCurWordName.Length > 0)
                {

                    Global.ShareWordName = wordBox.SelectedWords;
                }
                Global.ShareWordMeaning = edtMeaningContent.SelectedText;

                OsApi.PostMessage(mainFormHandle, UserMessage.ADDWORD, 0, 0);
            }
            else if (e.ClickedItem == this.tsbtnAddTerm)
            {
                string strCurWordName = wordBox.SelectedWords;
                if (strCurWordName.Length > 0)
                {

                    Global.ShareWordName = wordBox.SelectedWords;
                }
                Global.ShareWordMeaning = edtMeaningContent.SelectedText;

                OsApi.PostMessage(mainFormHandle, UserMessage.ADDTERM, 0, 0);
            }
        }

        private void toolStripMem2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // These are separate if statements, but a clicked item can match at most one button.
            if (e.ClickedItem == tsbtnMemUseSample)
            {
                Act_SelectSampleSent();
            }
            if (e.ClickedItem == tsbtnMemModifySample)
            {
                Act_ModifySampleSent();
            }
            if (e.ClickedItem == tsbtnMemDeleteSample)
            {
                Act_DeleteSampleSent();
            }
        }

        private void toolStripMT2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Applies the same Get2String call to the MT result box. When that yields text, the
            // meaning box is replaced and the caret moves to the end; otherwise nothing changes.
            string strCutResultMT = Share.Get2String(edtResultMT.Text, '】');
            if (strCutResultMT.Length > 0)
            {
                edtMeaningContent.Text = strCutResultMT;
                
                this.edtMeaningContent.SelectionStart = this.edtMeaningContent.Text.Length;
            }
        }

        /// <summary>
        /// Context-menu counterparts of two of the toolbar display modes.
        /// </summary>
        private void pmiSourceSourceAndCutAndMeaning_Click(object sender, EventArgs e)
        {
            wordBox.IsShowShortCut = true;
            wordBox.IsShowMeaning = true;
            wordBox.Refresh();
        }

        private void pmiSourceSourceAndMeaning_Click(object sender, EventArgs e)
        {
            wordBox.IsShowShortCut = false;
            wordBox.IsShowMeaning = true;
            wordBox.Refresh();
        }

        private void toolStripSource2_MouseHover(object sender, EventArgs e)
        {
            // Hovering over these toolbars and buttons closes the word selection window through
            // GlobalFace.
            GlobalFace.Act_CloseWordSesectWindow();
        }

        private void toolStripMeaning_MouseHover(object sender, EventArgs e)
        {
            GlobalFace.Act_CloseWordSesectWindow();
        }

        private void tsbtnGetSent_MouseHover(object sender, EventArgs e)
        {
            // This button also gives focus to the form before closing the word selection window.
            Act_ActiveForm();

            GlobalFace.Act_CloseWordSesectWindow();
        }

        private void tsbtnNextSent_MouseHover(object sender, EventArgs e)
        {
            GlobalFace.Act_CloseWordSesectWindow();
        }

        private void tsbtn100Trans_MouseHover(object sender, EventArgs e)
        {
            GlobalFace.Act_CloseWordSesectWindow();
        }

        private void tsbtnRestoreSource_MouseHover(object sender, EventArgs e)
        {
            GlobalFace.Act_CloseWordSesectWindow();
        }

        private void frmFixedTrans_MouseEnter(object sender, EventArgs e)
        {
        }

        private void toolStripSource2_MouseEnter(object sender, EventArgs e)
        {
            Act_ActiveForm();
        }

        private void toolStripSource_MouseEnter(object sender, EventArgs e)
        {
            Act_ActiveForm();
        }

        /// <summary>
        /// Called by the MouseEnter handlers below, so the form takes focus whenever the pointer
        /// enters one of its toolbars.
        /// </summary>
        private void Act_ActiveForm()
        {
            this.Focus();
        }

        private void toolStripMeaning_MouseEnter(object sender, EventArgs e)
        {
            Act_ActiveForm();
        }

        private void toolStripSampleTop_MouseEnter(object sender, EventArgs e)
        {
            Act_ActiveForm();
        }

        private void toolStripMem_MouseEnter(object sender, EventArgs e)
        {
            Act_ActiveForm();
        }

        private void toolStripMem2_MouseEnter(object sender, EventArgs e)
        {
            Act_ActiveForm();
        }

        private void toolStripMT2_MouseEnter(object sender, EventArgs e)
        {
            Act_ActiveForm();
        }

        private void toolStripNotNeedTrans_MouseEnter(object sender, EventArgs e)
        {
            Act_ActiveForm();
        }

        private void toolStripQACheck_MouseEnter(object sender, EventArgs e)
        {
            Act_ActiveForm();
        }

        private void toolStripSource_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Shows the word-meaning window captioned with the selected words, or with
        /// Global.ShareWordName when nothing is selected. Unlike tsbtnShowWordSelcet, it does not
        /// store the selection in Global.
        /// </summary>
        private void menuItem145_Click(object sender, EventArgs e)
        {
            if (!frmWordMeaningSelect.Visible)
            {
                frmWordMeaningSelect.Show();
            }

            string strCurWordName = wordBox.SelectedWords;
            if (strCurWordName.Length < 1)
            {
                strCurWordName = Global.ShareWordName;
            }
            frmWordMeaningSelect.SetWordCaption(strCurWordName);
        }

        private void mmiConnectToWord_Click(object sender, EventArgs e)
        {
            // Each connect item first stops the current translation, then stores its document-type
            // code (1, 2 or 3) in Global.transDocType before ConnectToFile runs, so ConnectToFile
            // sees the new type.
            Act_StopTrans();
            Global.transDocType = 1;
            ConnectToFile();
        }

        private void mmiConnectToExcel_Click(object sender, EventArgs e)
        {
            Act_StopTrans();
            Global.transDocType = 2;
            ConnectToFile();
        }

        private void mmiConnectToPowerPoint_Click(object sender, EventArgs e)
        {
            Act_StopTrans();
            Global.transDocType = 3;
            ConnectToFile();
        }

        private void mmiFixedFormStyle_Click(object sender, EventArgs e)
        {
            // Form-style codes 1, 0 and -1 travel as the message's first parameter;
            // mmiTransFormStyle_Popup checks the item whose code equals Global.transFormStyle.
            OsApi.PostMessage(mainFormHandle, UserMessage.CHANGETRANSFORMSTYLE, 1, 0);
        }

        private void mmiFloatFormStyle_Click(object sender, EventArgs e)
        {
            OsApi.PostMessage(mainFormHandle, UserMessage.CHANGETRANSFORMSTYLE, 0, 0);
        }

        private void mmiPluginFormStyle_Click(object sender, EventArgs e)
        {
            OsApi.PostMessage(mainFormHandle, UserMessage.CHANGETRANSFORMSTYLE, -1, 0);
        }

        private void mmiTransFormStyle_Popup(object sender, EventArgs e)
        {
            mmiFixedFormStyle.Checked = Global.transFormStyle == 1;
            mmiFloatFormStyle.Checked = Global.transFormStyle == 0;
            mmiPluginFormStyle.Checked = Global.transFormStyle == -1;
        }

        private void pmiTargetMT_Click(object sender, EventArgs e)
        {
            Act_MT();
        }

        private void pmiTargetUndo_Click(object sender, EventArgs e)
        {
            edtMeaningContent.Undo();

        }

        private void pmiTargetSwipToUpper_Click(object sender, EventArgs e)
        {
            // Case changes act only on a non-empty selection and replace it in place.
            if (edtMeaningContent.SelectedText.Length > 0)
            {
                edtMeaningContent.SelectedText = edtMeaningContent.SelectedText.ToUpper();
            }
        }

        private void pmiTargetSwipToLower_Click(object sender, EventArgs e)
        {
            if (edtMeaningContent.SelectedText.Length > 0)
            {
                edtMeaningContent.SelectedText = edtMeaningContent.SelectedText.ToLower();
            }
        }

        private void mmiProTaskInfo_Click(object sender, EventArgs e)
        {
            // Works only in project mode; it opens the task view modally with the project and user
            // identity taken from Global, and the dialog result is not acted on.
            if (!Global.IsTransWithProject)
                return;

            frmViewTask ff = new frmViewTask();
            ff.ProjectId = Global.ProjectId;
            ff.UserName = Global.UserName;
            ff.UserId = Global.UserId;
            if (ff.ShowDialog() == DialogResult.OK)
            {
            }
        }

        private void panel8_Click(object sender, EventArgs e)
        {
        }

        private void cbxMTEngine_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            { 

            
            // Re-translates at once only when auto-translate is checked, passing false so nothing
            // is inserted into the meaning box; any exception is swallowed.
            if (chbxMTAutoTrans.Checked)
            {
                Act_DoMT(false);
            }
            }
            catch { }

        }

        private void contextMenuStripMT_Opening(object sender, CancelEventArgs e)
        {
            // Syncs the menu's check marks with the auto-translate check box and the global flag
            // each time the menu opens.
            this.pmiMtAutoTrans.Checked = this.chbxMTAutoTrans.Checked;
            this.pmiMtAutoSelectMTResult.Checked = Global.IsAutoSelectMTResult;
        }

        private void pmiMtAutoTrans_Click(object sender, EventArgs e)
        {
            // The toggle goes through the check box's Checked property, so any CheckedChanged
            // handler on that box runs as well.
            chbxMTAutoTrans.Checked = !chbxMTAutoTrans.Checked;

        }

        private void pmiMtAutoSelectMTResult_Click(object sender, EventArgs e)
        {
            // Flips the global flag; the menu shows the new state the next time it opens.
            Global.IsAutoSelectMTResult = !Global.IsAutoSelectMTResult;
        }

    }
}
