/*
 * A search window that finds sample sentences containing a word and lists them. DoSearch takes
 * sentences from the network engine (net version and online only), then memory and system engines,
 * and formats them into numbered blocks in richResult. It then highlights each match of the word.
 * Successful searches are added to the shared Global.SegQueryHistoryList, which is copied into the
 * combo's items. QueryHistoryIndex is the position within those items for the << and >> buttons,
 * and CheckButtonEnable clamps it and sets button states. Closing only hides the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Helper;

namespace WelraNor
{
	public class frmSegQuery : Helper.ImeForm
	{
		private System.Windows.Forms.ComboBox edtInput;
		private System.Windows.Forms.StatusBar sbMain;
		private System.Windows.Forms.Panel pnlBottom;
		private System.Windows.Forms.RichTextBox richResult;
		private System.Windows.Forms.Panel pnlResult;
		private System.Windows.Forms.Label lblResult;
		private System.Windows.Forms.Panel pnlBody;
		private System.Windows.Forms.Panel pnlResultTop;
		private System.Windows.Forms.GroupBox gbxTop;
		private System.Windows.Forms.GroupBox gbxInput;
		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Button btnPrev;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.StatusBarPanel sbpnlFirst;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.ContextMenu contextMenuResult;
		private System.Windows.Forms.MenuItem miCopyToClip;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Index into edtInput.Items; 0 is the most recent search because new words are inserted at
		/// the front.
		/// </summary>
		private int QueryHistoryIndex = 0;
		private TextBoxHelper helperT = new TextBoxHelper();

		public frmSegQuery()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.richResult = new System.Windows.Forms.RichTextBox();
			this.contextMenuResult = new System.Windows.Forms.ContextMenu();
			this.miCopyToClip = new System.Windows.Forms.MenuItem();
			this.pnlResult = new System.Windows.Forms.Panel();
			this.lblResult = new System.Windows.Forms.Label();
			this.pnlBody = new System.Windows.Forms.Panel();
			this.pnlResultTop = new System.Windows.Forms.Panel();
			this.gbxTop = new System.Windows.Forms.GroupBox();
			this.gbxInput = new System.Windows.Forms.GroupBox();
			this.edtInput = new System.Windows.Forms.ComboBox();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnPrev = new System.Windows.Forms.Button();
			this.btnSearch = new System.Windows.Forms.Button();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.sbMain = new System.Windows.Forms.StatusBar();
			this.sbpnlFirst = new System.Windows.Forms.StatusBarPanel();
			this.pnlBottom.SuspendLayout();
			this.pnlResult.SuspendLayout();
			this.pnlResultTop.SuspendLayout();
			this.gbxTop.SuspendLayout();
			this.gbxInput.SuspendLayout();
			this.pnlMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sbpnlFirst)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.richResult,
																					this.pnlResult});
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBottom.Location = new System.Drawing.Point(0, 80);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(524, 277);
			this.pnlBottom.TabIndex = 2;
			// 
			// richResult
			// 
			this.richResult.BackColor = System.Drawing.Color.White;
			this.richResult.ContextMenu = this.contextMenuResult;
			this.richResult.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richResult.Location = new System.Drawing.Point(0, 22);
			this.richResult.Name = "richResult";
			this.richResult.ReadOnly = true;
			this.richResult.Size = new System.Drawing.Size(524, 255);
			this.richResult.TabIndex = 1;
			this.richResult.Text = "";
			// 
			// contextMenuResult
			// 
			this.contextMenuResult.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.miCopyToClip});
			this.contextMenuResult.Popup += new System.EventHandler(this.contextMenuResult_Popup);
			// 
			// miCopyToClip
			// 
			this.miCopyToClip.Index = 0;
			this.miCopyToClip.Text = "复制到剪切板";
			this.miCopyToClip.Click += new System.EventHandler(this.miCopyToClip_Click);
			// 
			// pnlResult
			// 
			this.pnlResult.BackColor = System.Drawing.SystemColors.Control;
			this.pnlResult.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lblResult});
			this.pnlResult.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlResult.Location = new System.Drawing.Point(0, 0);
			this.pnlResult.Name = "pnlResult";
			this.pnlResult.Size = new System.Drawing.Size(524, 22);
			this.pnlResult.TabIndex = 0;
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
			this.pnlBody.Location = new System.Drawing.Point(0, 357);
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.Size = new System.Drawing.Size(524, 4);
			this.pnlBody.TabIndex = 1;
			// 
			// pnlResultTop
			// 
			this.pnlResultTop.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pnlResultTop.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.gbxTop});
			this.pnlResultTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlResultTop.Location = new System.Drawing.Point(0, 0);
			this.pnlResultTop.Name = "pnlResultTop";
			this.pnlResultTop.Size = new System.Drawing.Size(524, 80);
			this.pnlResultTop.TabIndex = 0;
			// 
			// gbxTop
			// 
			this.gbxTop.BackColor = System.Drawing.SystemColors.Control;
			this.gbxTop.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.gbxInput});
			this.gbxTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbxTop.Location = new System.Drawing.Point(0, 0);
			this.gbxTop.Name = "gbxTop";
			this.gbxTop.Size = new System.Drawing.Size(524, 80);
			this.gbxTop.TabIndex = 3;
			this.gbxTop.TabStop = false;
			// 
			// gbxInput
			// 
			this.gbxInput.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.edtInput,
																				   this.btnClear,
																				   this.btnNext,
																				   this.btnPrev,
																				   this.btnSearch});
			this.gbxInput.Location = new System.Drawing.Point(9, 13);
			this.gbxInput.Name = "gbxInput";
			this.gbxInput.Size = new System.Drawing.Size(525, 58);
			this.gbxInput.TabIndex = 0;
			this.gbxInput.TabStop = false;
			this.gbxInput.Text = "输入";
			// 
			// edtInput
			// 
			this.edtInput.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.edtInput.Location = new System.Drawing.Point(12, 22);
			this.edtInput.MaxLength = 100;
			this.edtInput.Name = "edtInput";
			this.edtInput.Size = new System.Drawing.Size(281, 22);
			this.edtInput.TabIndex = 0;
			this.edtInput.SelectionChangeCommitted += new System.EventHandler(this.edtInput_SelectionChangeCommitted);
			this.edtInput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSegQuery_KeyUp);
			// 
			// btnClear
			// 
			this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnClear.Location = new System.Drawing.Point(457, 20);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(56, 25);
			this.btnClear.TabIndex = 4;
			this.btnClear.Text = "清空";
			this.btnClear.Click += new System.EventHandler(this.BtnClear_Click);
			// 
			// btnNext
			// 
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnNext.Location = new System.Drawing.Point(410, 20);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(40, 25);
			this.btnNext.TabIndex = 3;
			this.btnNext.Text = ">>";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPrev
			// 
			this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnPrev.Location = new System.Drawing.Point(363, 20);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(40, 25);
			this.btnPrev.TabIndex = 2;
			this.btnPrev.Text = "<<";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// btnSearch
			// 
			this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSearch.Location = new System.Drawing.Point(300, 20);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(56, 25);
			this.btnSearch.TabIndex = 1;
			this.btnSearch.Text = "搜索";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pnlMain.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.pnlBottom,
																				  this.pnlBody,
																				  this.pnlResultTop});
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(524, 361);
			this.pnlMain.TabIndex = 2;
			// 
			// sbMain
			// 
			this.sbMain.Location = new System.Drawing.Point(0, 337);
			this.sbMain.Name = "sbMain";
			this.sbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					  this.sbpnlFirst});
			this.sbMain.ShowPanels = true;
			this.sbMain.Size = new System.Drawing.Size(524, 24);
			this.sbMain.TabIndex = 3;
			// 
			// sbpnlFirst
			// 
			this.sbpnlFirst.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sbpnlFirst.Name = "sbpnlFirst";
			this.sbpnlFirst.Text = " 就绪";
			this.sbpnlFirst.Width = 507;
			// 
			// frmSegQuery
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(524, 361);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.sbMain,
																		  this.pnlMain});
			this.KeyPreview = true;
			this.Name = "frmSegQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "例句搜索";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSegQuery_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSegQuery_KeyUp);
			this.Load += new System.EventHandler(this.frmSegQuery_Load);
			this.pnlBottom.ResumeLayout(false);
			this.pnlResult.ResumeLayout(false);
			this.pnlResult.PerformLayout();
			this.pnlResultTop.ResumeLayout(false);
			this.gbxTop.ResumeLayout(false);
			this.gbxInput.ResumeLayout(false);
			this.pnlMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sbpnlFirst)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			string inputString = edtInput.Text.Trim();
			DoSearch(inputString,true);
			
		}

		/// <summary>
		/// Steps toward newer entries, clamped at 0, and searches without reordering the history.
		/// </summary>
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			QueryHistoryIndex--;

			if(QueryHistoryIndex<0)
			{
				QueryHistoryIndex = 0;
			}

			if(edtInput.Items.Count>0)
			{
				try
				{
					string inputString = edtInput.Items[QueryHistoryIndex].ToString();
					DoSearch(inputString,false);
				}
				catch{}
			}

			CheckButtonEnable();
		}

		/// <summary>
		/// Past the end, the indexer throws inside the empty catch, and CheckButtonEnable then
		/// pulls the index back to the last item.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			QueryHistoryIndex++;

			if(edtInput.Items.Count>0)
			{
				try
				{
					string inputString = edtInput.Items[QueryHistoryIndex].ToString();
					DoSearch(inputString,false);
				}
				catch{}
			}

			CheckButtonEnable();
		}

		/// <summary>
		/// Clears both the combo items and the shared list, so other instances reading
		/// Global.SegQueryHistoryList see it empty too.
		/// </summary>
		private void BtnClear_Click(object sender, System.EventArgs e)
		{
			ClearQueryHistory();
			Global.SegQueryHistoryList.Clear();
			CheckButtonEnable();
			edtInput.Text="";
			richResult.Text="";
		}

		/// <summary>
		/// Asks for at most 20 network, 20 memory and 50 system sentences, so up to 90, kept in
		/// that order without de-duplication. A null or blank word gives an empty array.
		/// </summary>
		private model.Sent[] GetWordSampleSents(string wordName,int sourceLan,int targetLan)
		{//根据单词名获取句子。

			if(wordName==null) return new model.Sent[0];
			
			wordName = wordName.Trim();

			if(wordName.Length<1) return new model.Sent[0];

			model.Sent[] sysSents = GlobalEngines.sysSentEngines.GetIncludeSents(wordName,sourceLan,targetLan,50);

			model.Sent[] memSents = GlobalEngines.memEngines.GetIncludeSents(wordName,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
			
			model.Sent[] netSents = new model.Sent[0];

			//如果为网络版，则取网络句库
			if(Global.isAppNetVer && Global.IsOnline)
			{
				//取网络库的句子时，只取用户指定的库
				netSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wordName,sourceLan,targetLan,20,true,Global.NetSelectedMemEngineNames);
			}
			
			System.Collections.ArrayList sentList= new System.Collections.ArrayList();
			sentList.AddRange(netSents);
			sentList.AddRange(memSents);
			sentList.AddRange(sysSents);

			int sentNumber = sentList.Count;

			model.Sent[] sents = new model.Sent[sentNumber];

			for(int i=0;i<sentNumber;i++)
			{
				sents[i] = (model.Sent)sentList[i];
			}
			return sents;
		}
		/// <summary>
		/// Each sentence becomes four lines. The first holds the number, the bracketed file name
		/// and the creation date; for VarInt 1000 it also holds "(Net)" and the bracketed user and
		/// true names. Then come the source, the meaning and a blank line; the third sentence's
		/// lines start with "    3.". An empty array yields "".
		/// </summary>
		private string GetSampleSentsText(model.Sent[] sents)
		{
			System.Text.StringBuilder sbText=new System.Text.StringBuilder();
		
			if(sents.Length>0)
			{
				for(int i =0;i<sents.Length;i++)
				{
					string strDB = " ";
					strDB = strDB + "[" + Share.GetFileNameFromWholeName(sents[i].VarString) + "]";

					if (sents[i].VarInt == 1000) strDB += "(Net)";
				
					string UserName="";
					string TrueName="";
					if (sents[i].VarInt == 1000)
					{
						UserName=""; 
						TrueName=""; 
						Global.GetUserNameAndTrueNameById(sents[i].UserId, ref UserName, ref TrueName);
						strDB += string.Format("[{0}|{1}]",UserName,TrueName);
					}
						
					sbText.Append("    "+(i+1).ToString()+"."+strDB+sents[i].CreateDate+"\r\n");
					sbText.Append("    "+(i+1).ToString()+". "+sents[i].Source+"\r\n");
					sbText.Append("    "+(i+1).ToString()+". "+sents[i].Meaning+"\r\n");
					sbText.Append("    "+"\r\n");
				}
			}
			return sbText.ToString();
		}

		/// <summary>
		/// Moves the word to the front without duplicates: ["b","a"] plus "a" gives ["a","b"];
		/// Remove does nothing if the word is absent.
		/// </summary>
		private void AddWordNameToHistory(string wordName)
		{
			if(wordName==null) return;

			wordName=wordName.Trim();

			if(wordName.Length<1) return;
			
			ArrayList wordNameList = Global.SegQueryHistoryList;
			
			try
			{
				wordNameList.Remove(wordName);
				wordNameList.Insert(0,wordName);
			}
			catch{}
		}

		/// <summary>
		/// Rebuilds the combo from the shared list; ClearQueryHistory also resets QueryHistoryIndex
		/// to 0.
		/// </summary>
		private void LoadQueryHistory()
		{
			ClearQueryHistory();

			ArrayList wordNameList = Global.SegQueryHistoryList;
			
			for(int i=0;i<wordNameList.Count;i++)
			{
				edtInput.Items.Add(wordNameList[i]);
			}

			CheckButtonEnable();
		}
		/// <summary>
		/// With 3 items and index 2, Next is disabled and Prev enabled. With exactly one item, Prev
		/// and Next keep their earlier states.
		/// </summary>
		private void CheckButtonEnable()
		{ //检查按钮是否可用
			if(edtInput.Items.Count<1)
			{
				btnPrev.Enabled = false;
				btnNext.Enabled = false;
				btnClear.Enabled = false;
			}
			else
			{
				if(QueryHistoryIndex<0)
				{
					QueryHistoryIndex = 0;
				}
				if(QueryHistoryIndex>=edtInput.Items.Count)
				{
					QueryHistoryIndex = edtInput.Items.Count-1;
				}

				if(edtInput.Items.Count>1)
				{
					if(QueryHistoryIndex<edtInput.Items.Count-1)
					{
						btnNext.Enabled = true;
					}
					else
					{
						btnNext.Enabled = false;
					}
					
					if(QueryHistoryIndex>0)
					{
						btnPrev.Enabled = true;
					}
					else
					{
						btnPrev.Enabled = false;
					}
				}

				btnClear.Enabled = true;
			}
		}

		private void ClearQueryHistory()
		{ //清空历史记录
			edtInput.Items.Clear();
			QueryHistoryIndex = 0;
		}

		/// <summary>
		/// Writes the trimmed word back into the box; a blank word only clears results and resets
		/// the status text.
		/// </summary>
		public void DoSearch(string wordName,bool isChangeHistory)
		{//搜索句子
			if(wordName==null) return;

			wordName = wordName.Trim();
			edtInput.Text = wordName;
			int sourceLan = Global.SourceLan;
			int targetLan  = Global.TargetLan;

			try 
			{
				richResult.Clear();
				
				if(wordName.Length<1)
				{
					sbMain.Panels[0].Text = " 就绪";
					return;
				}

				// Lets the cleared box repaint before the engine queries run.
				System.Windows.Forms.Application.DoEvents();

				model.Sent[] sents = GetWordSampleSents(wordName,sourceLan,targetLan);

				string txtResult = GetSampleSentsText(sents);

				if(txtResult.Length>1)
				{
					richResult.AppendText("\r\n");
					richResult.AppendText(txtResult);

					//查找要查词的意思并高亮它(完整包含)
					int findIndex = -2;

					try
					{
						do
						{
							//英语（包括空格分隔语言）完整包含，不区分大小写
							if(Global.SourceLanInfo.IsSpacedLanguage)
							{
								findIndex = richResult.Find(wordName,findIndex<0?0:findIndex+wordName.Length,richResult.Text.Length-1,RichTextBoxFinds.WholeWord);
							}
							else //其它语言模糊包含，不区分大小写
							{
								findIndex = richResult.Find(wordName,findIndex<0?0:findIndex+wordName.Length,richResult.Text.Length-1,RichTextBoxFinds.None);
							}
						
							if(findIndex>0)
							{ //如果找到
								richResult.Select(findIndex, wordName.Length);
								helperT.SetSelectioBackColor(richResult, Color.Yellow);
							}

						}while(findIndex>0);
							
					}
					catch{}
				}
				
				sbMain.Panels[0].Text = " 共"+sents.Length.ToString()+"个相关句";
				System.Windows.Forms.Application.DoEvents();
					
				//添加到历史记录里
				if(isChangeHistory)
				{
					// History changes only when asked for and at least one sentence was found.
					// LoadQueryHistory then puts the index at 0, which is this word.
					if(sents.Length>0)
					{
						AddWordNameToHistory(wordName);//将单词加到历史记录中。
						LoadQueryHistory();
					}
				}
				// Moves the caret to the start and drops the last highlight selection; the yellow
				// backgrounds stay.
				richResult.Select(0,0);					
			}
			catch(Exception ex)
			{
				sbMain.Panels[0].Text = " 就绪";
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Keeps the first of each sentence whose trimmed, lower-cased Source and Meaning both
		/// match an earlier kept one, comparing each against all kept so far. It then replaces the
		/// caller's array.
		/// </summary>
		public void RemoveRepeatSents(ref model.Sent[] sents)
		{//去除源文和译文都完全相同的句子
			if(sents.Length<=1) return;

			System.Collections.ArrayList sentList= new System.Collections.ArrayList();

			model.Sent sent = new model.Sent();
			model.Sent sentHas = new model.Sent();

			sentList.Add(sents[0]);

			for(int i=1;i<sents.Length;i++)
			{

				sent = (model.Sent) sents[i];

				bool isRepeat = false;

				for(int j=0;j<sentList.Count;j++)
				{
					sentHas = (model.Sent) sentList[j];
					isRepeat = (sent.Source.Trim().ToLower()==sentHas.Source.Trim().ToLower()
						&& sent.Meaning.Trim().ToLower()==sentHas.Meaning.Trim().ToLower());
					if(isRepeat)
					{
						break;
					}
				}

				if(isRepeat){}
				else
				{
					sentList.Add(sents[i]);
				}
			}

			model.Sent[] newSents = new model.Sent[sentList.Count];

			for(int i=0;i<sentList.Count;i++)
			{
				newSents[i] = (model.Sent)sentList[i];
			}

			sents = newSents;
		}

		/// <summary>
		/// Bubble sort by Similarity, highest first, done in place and returning the same array.
		/// Similarity [0.2, 0.9, 0.5] becomes [0.9, 0.5, 0.2]; equal values keep their order.
		/// </summary>
		public model.Sent[] SortSents(model.Sent[] sents)
		{//根据匹配度排序
			model.Sent[] returnSents = sents;
			model.Sent sent = new model.Sent();

			if(sents.Length>1)
			{
				for(int i=0;i<sents.Length-1;i++)
				{
					for(int j=0;j<sents.Length-1-i;j++)
					{
						if(sents[j+1].Similarity > sents[j].Similarity)
						{
							sent = sents[j+1];
							sents[j+1] = sents[j];
							sents[j]   = sent;
						}
					}
				}
			}
			return returnSents;
		}

		/// <summary>
		/// Copies the first top items into a new array, or returns the input itself when it has top
		/// items or fewer.
		/// </summary>
		public model.Sent[] GetTopSents(model.Sent[] sents,int top)
		{ //获取前top个句子
			model.Sent[] returnSents;
			if(sents.Length>top)
			{
				returnSents = new model.Sent[top];
				for(int i=0;i<top;i++)
				{
					returnSents[i] = sents[i];
				}
			}
			else
			{
				returnSents = sents;
			}

			return returnSents;
		}

		private void frmSegQuery_Load(object sender, System.EventArgs e)
		{
			LoadQueryHistory();
			this.Text = "例句搜索" + Global.GetLanWayString();
		}

		/// <summary>
		/// The handler is attached to both the combo and the form. With KeyPreview the form already
		/// sees the key, so the combo's call is dropped to avoid a second search.
		/// </summary>
		private void frmSegQuery_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(sender==edtInput && this.KeyPreview) return;
			if(e.KeyData == Keys.Escape)
			{//如果按下了退出键

				if(edtInput.Text.Length>0)
				{ //如果有输入则清空输入
					edtInput.Text="";
					// Searching an empty string clears results and resets the status, but records
					// no history.
					DoSearch("",true);
				}
				else
				{ //如果无输入则隐藏窗体
					this.Close();
				}
			}
			else if(e.KeyData==Keys.Return)
			{//按下回车则搜索
				DoSearch(edtInput.Text.Trim(),true);
			}
		}

		private void contextMenuResult_Popup(object sender, System.EventArgs e)
		{
			string s = richResult.SelectedText.Trim();
			
			// Copy is offered only when the selection holds non-blank text.
			if(s.Length<1)
			{
				miCopyToClip.Enabled=false;
			}
			else
			{
				miCopyToClip.Enabled=true;
			}
		}

		private void miCopyToClip_Click(object sender, System.EventArgs e)
		{
			richResult.Copy();
		}

		private void frmSegQuery_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Hide();
			e.Cancel = true;
		}

		/// <summary>
		/// Jumps to the picked history entry and searches it without moving it to the front.
		/// </summary>
		private void edtInput_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				string inputString = edtInput.SelectedItem.ToString();
				QueryHistoryIndex = edtInput.SelectedIndex;
				DoSearch(inputString,false);
			}
			catch{}
		}
	}
}
