/*
 * Searches example sentences that contain a typed word or phrase and shows them in a read-only
 * rich text box, with each match highlighted in yellow. A search runs from the button, the Enter
 * key or a history pick into DoSearch. DoSearch asks GetWordSampleSents for sentences from the
 * corpus and memory engines, formats them with GetSampleSentsText, highlights the matches and, for
 * a new search with results, updates the history. That history is shared through
 * Global.SegQueryHistoryList and copied into the combo box items by LoadQueryHistory.
 * QueryHistoryIndex points into those items, and CheckButtonEnable keeps it in range and sets the
 * navigation buttons. Closing only hides the form, so its state carries over to the next time it
 * is shown.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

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
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miViewSelectText;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Position in edtInput.Items of the history entry last shown. Item 0 is the newest query
		/// because AddWordNameToHistory inserts at the front, so Prev moves toward newer entries
		/// and Next toward older ones.
		/// </summary>
		private int QueryHistoryIndex=0;
		/// <summary>
		/// Used only to paint the background of the current selection when DoSearch highlights
		/// matches.
		/// </summary>
		Helper.TextBoxHelper helperT=new Helper.TextBoxHelper();

		public frmSegQuery()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.richResult = new System.Windows.Forms.RichTextBox();
			this.contextMenuResult = new System.Windows.Forms.ContextMenu();
			this.miCopyToClip = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miViewSelectText = new System.Windows.Forms.MenuItem();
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
			this.pnlBottom.Controls.Add(this.richResult);
			this.pnlBottom.Controls.Add(this.pnlResult);
			this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlBottom.Location = new System.Drawing.Point(0, 80);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(809, 474);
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
			this.richResult.Size = new System.Drawing.Size(809, 452);
			this.richResult.TabIndex = 1;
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
			// pnlResult
			// 
			this.pnlResult.BackColor = System.Drawing.SystemColors.Control;
			this.pnlResult.Controls.Add(this.lblResult);
			this.pnlResult.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlResult.Location = new System.Drawing.Point(0, 0);
			this.pnlResult.Name = "pnlResult";
			this.pnlResult.Size = new System.Drawing.Size(809, 22);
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
			this.pnlBody.Location = new System.Drawing.Point(0, 554);
			this.pnlBody.Name = "pnlBody";
			this.pnlBody.Size = new System.Drawing.Size(809, 4);
			this.pnlBody.TabIndex = 1;
			// 
			// pnlResultTop
			// 
			this.pnlResultTop.BackColor = System.Drawing.Color.WhiteSmoke;
			this.pnlResultTop.Controls.Add(this.gbxTop);
			this.pnlResultTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlResultTop.Location = new System.Drawing.Point(0, 0);
			this.pnlResultTop.Name = "pnlResultTop";
			this.pnlResultTop.Size = new System.Drawing.Size(809, 80);
			this.pnlResultTop.TabIndex = 0;
			// 
			// gbxTop
			// 
			this.gbxTop.BackColor = System.Drawing.SystemColors.Control;
			this.gbxTop.Controls.Add(this.gbxInput);
			this.gbxTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbxTop.Location = new System.Drawing.Point(0, 0);
			this.gbxTop.Name = "gbxTop";
			this.gbxTop.Size = new System.Drawing.Size(809, 80);
			this.gbxTop.TabIndex = 3;
			this.gbxTop.TabStop = false;
			// 
			// gbxInput
			// 
			this.gbxInput.Controls.Add(this.edtInput);
			this.gbxInput.Controls.Add(this.btnClear);
			this.gbxInput.Controls.Add(this.btnNext);
			this.gbxInput.Controls.Add(this.btnPrev);
			this.gbxInput.Controls.Add(this.btnSearch);
			this.gbxInput.Location = new System.Drawing.Point(9, 13);
			this.gbxInput.Name = "gbxInput";
			this.gbxInput.Size = new System.Drawing.Size(525, 58);
			this.gbxInput.TabIndex = 0;
			this.gbxInput.TabStop = false;
			this.gbxInput.Text = "输入句子单词或片语";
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
			this.pnlMain.Controls.Add(this.pnlBottom);
			this.pnlMain.Controls.Add(this.pnlBody);
			this.pnlMain.Controls.Add(this.pnlResultTop);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(809, 558);
			this.pnlMain.TabIndex = 2;
			// 
			// sbMain
			// 
			this.sbMain.Location = new System.Drawing.Point(0, 534);
			this.sbMain.Name = "sbMain";
			this.sbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					  this.sbpnlFirst});
			this.sbMain.ShowPanels = true;
			this.sbMain.Size = new System.Drawing.Size(809, 24);
			this.sbMain.TabIndex = 3;
			// 
			// sbpnlFirst
			// 
			this.sbpnlFirst.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sbpnlFirst.Name = "sbpnlFirst";
			this.sbpnlFirst.Text = " 就绪";
			this.sbpnlFirst.Width = 792;
			// 
			// frmSegQuery
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(809, 558);
			this.Controls.Add(this.sbMain);
			this.Controls.Add(this.pnlMain);
			this.KeyPreview = true;
			this.Name = "frmSegQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "例句搜索";
			this.Load += new System.EventHandler(this.frmSegQuery_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSegQuery_Closing);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSegQuery_KeyUp);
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

		
		/// <summary>
		/// A search started here passes true, so a query that finds sentences is moved to the front
		/// of the history.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			string WordName=edtInput.Text.Trim();
			DoSearch(WordName,true);
		}

		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			// Only the lower bound is clamped here; the upper bound is left to CheckButtonEnable
			// at the end.
			QueryHistoryIndex--;
			if(QueryHistoryIndex<0) 
			{
				QueryHistoryIndex=0;
			}
			if(edtInput.Items.Count>0)

			{
				try
				{
					string WordName=edtInput.Items[QueryHistoryIndex].ToString();
					// Passing false keeps the history order unchanged, so QueryHistoryIndex still
					// points at the same entry after the search.
					DoSearch(WordName,false);
				}
				catch
				{
				}
			}
			CheckButtonEnable();
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// The index is not clamped before the lookup. Past the last item the indexer throws,
			// the empty catch swallows it, and CheckButtonEnable pulls the index back to Count-1.
			QueryHistoryIndex++;
			if(edtInput.Items.Count>0)
			{
				try
				{
					string WordName=edtInput.Items[QueryHistoryIndex].ToString();
					DoSearch(WordName,false);
				}
				catch
				{
				}
			}
			CheckButtonEnable();
		}
		private void BtnClear_Click(object sender, System.EventArgs e)
		{
			// Clears the combo items and also the shared global list, so a later LoadQueryHistory
			// does not bring the entries back. CheckButtonEnable then sees no items and disables
			// all three buttons.
			ClearQueryHistory();
			Global.SegQueryHistoryList.Clear();
			CheckButtonEnable();
			edtInput.Text="";
			richResult.Text="";
		}
		/// <summary>
		/// 复合词
		/// </summary>
		private model.Sent[] GetWordSampleSents(string wordName,int sourceLan,int targetLan)
		{
			// Blank input returns an empty array rather than null, so callers can read Length
			// without a check.
			if(wordName==null) return new model.Sent[0];
			wordName=wordName.Trim();
			if(wordName.Length<1) return new model.Sent[0];

			//获取语料库相关句
			model.Sent[] sysSampleSents=GlobalEngines.sysSentEngines.GetIncludeSents(wordName,sourceLan,targetLan,50);

			//获取本地跟踪记忆库记录
			model.Sent[] memSents=GlobalEngines.memEngines.GetIncludeSents(wordName,sourceLan,targetLan,20,Global.SelectedMemEngineNames);

            // Stays empty unless Global.isAppNetVer is set, so the AddRange below is harmless on
            // the local build.
            model.Sent[] netMemSents = new model.Sent[0];
			if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
			{
                netMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wordName, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
			}


			// Results come in this order: network memory, local memory, corpus, then any
			// inflected-form hits. GetSampleSentsText numbers them in this order, and no
			// duplicates are removed here.
			ArrayList reList=new ArrayList();
			reList.AddRange(netMemSents);
			reList.AddRange(memSents);
			reList.AddRange(sysSampleSents);


			//考虑各种语法后缀
			string wn="";
			// Inflected forms are tried only for a single token of two or more characters, and
			// only when both sourceLan and Global.SourceLan are 1. These extra lookups query only
			// the memory engines, never the corpus engine, with a limit of 20 each.
			if(wordName.Length>=2 & wordName.IndexOf(" ")<0 )
			{
				if(sourceLan==1 & Global.SourceLan==1)
				{
					// For example, "use" also searches "used", "uses" and "using". One trailing 'e'
					// is dropped before "ing" is added, unless the word ends in "ee".
					if(wordName.EndsWith("e"))
					{
						wn=wordName+"d";

						//获取本地跟踪记忆库记录
						model.Sent[] formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);

                        model.Sent[] formNetMemSents = new model.Sent[0];
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
                            formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}



						wn=wordName+"s";
						
						//获取本地跟踪记忆库记录
						formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);
						
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
							formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn,sourceLan,targetLan,20,true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}
						wn=(wordName.EndsWith("ee")?wordName:wordName.Substring(0,wordName.Length-1))+"ing";
						
						//获取本地跟踪记忆库记录
						formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);
						
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
							formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn,sourceLan,targetLan,20,true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}
					}
					else if(wordName.EndsWith("y"))
					{
						// For "study" the forms searched are "studyed", "studies" and "studying".
						wn=wordName+"ed";
						
						//获取本地跟踪记忆库记录
						model.Sent[] formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);
						
                        model.Sent[] formNetMemSents = new model.Sent[0];
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
                            formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}

						// TrimEnd removes every trailing 'y', so "fly" becomes "fl" + "ies" =
						// "flies".
						wn=wordName.TrimEnd('y')+"ies";
						
						//获取本地跟踪记忆库记录
						formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);
						
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
							formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn,sourceLan,targetLan,20,true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}
						wn=wordName+"ing";
						
						//获取本地跟踪记忆库记录
						formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);
						
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
							formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn,sourceLan,targetLan,20,true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}
					}
					else
					{
						// For "walk" the forms searched are "walked", "walks", "walking" and
						// "walkes".
						wn=wordName+"ed";
						
						//获取本地跟踪记忆库记录
						model.Sent[] formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);
						
                        model.Sent[] formNetMemSents = new model.Sent[0];
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
                            formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn, sourceLan, targetLan, 20, true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}

						wn=wordName+"s";
						
						//获取本地跟踪记忆库记录
						formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);
						
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
							formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn,sourceLan,targetLan,20,true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}
						wn=wordName+"ing";
						
						//获取本地跟踪记忆库记录
						formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);
						
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
							formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn,sourceLan,targetLan,20,true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}
						wn=wordName+"es";
						
						//获取本地跟踪记忆库记录
						formMemSents=GlobalEngines.memEngines.GetIncludeSents(wn,sourceLan,targetLan,20,Global.SelectedMemEngineNames);
						reList.AddRange(formMemSents);
						
						if(Global.isAppNetVer) //是否为网络版（如是，则添加网上的记忆库记录）
						{
							formNetMemSents = GlobalNetEngines.netSentEngine.GetIncludeSents(wn,sourceLan,targetLan,20,true, Global.NetSelectedMemEngineNames);
							reList.AddRange(formNetMemSents);
						}
					}
				}
			}

			// Copies into a typed array; every element was added from a model.Sent array, so the
			// cast holds.
			int count=reList.Count;
			model.Sent[] retSents=new model.Sent[count];
			for(int i=0;i<count;i++)
			{
				retSents[i]=(model.Sent)reList[i];
			}
			return retSents;
		}
		private string GetSampleSentsText(model.Sent[] sents)
		{
			System.Text.StringBuilder buff=new System.Text.StringBuilder();

			if(sents.Length>0)
			{
				for(int i=0;i<sents.Length;i++)
				{
					// Each sentence becomes four lines: a location header, the numbered source,
					// the translation and a blank line. An empty array yields "", which DoSearch
					// treats as no results.
					string locationStr=" ";
					locationStr=locationStr+"["+Share.GetFileNameFromWholeName(sents[i].VarString)+"]";
					// A VarInt of 1000 marks an entry as network-sourced; only those entries get
					// "(Net)" and a user name and true name looked up by UserId.
					if(sents[i].VarInt==1000) locationStr+="(Net)";

					if(sents[i].VarInt==1000)
					{
						string UserName="";
						string TrueName="";
						Global.GetUserNameAndTrueNameById(sents[i].UserId,ref UserName,ref TrueName);
						locationStr+=string.Format("[{0}|{1}]",UserName,TrueName);
					}
					buff.Append("     ->"+locationStr+sents[i].CreateDate+"\r\n");
					buff.Append("    "+(i+1).ToString()+". "+sents[i].Source+"\r\n");
					buff.Append("    [译文] "+sents[i].Meaning+"\r\n");
					buff.Append("    "+"\r\n");
				}
			}
			return buff.ToString();
		}

		private void AddWordNameToHistory(string wordName)
		{
			if(wordName==null) return;
			wordName=wordName.Trim();
			if(wordName.Length<1) return;
			ArrayList wordNameHistories=Global.SegQueryHistoryList;
			try
			{
				// Removes the existing entry and reinserts it at the front, so the list holds no
				// duplicates and is newest first. For example, [b,a,c] with "a" becomes [a,b,c].
				wordNameHistories.Remove(wordName);
				wordNameHistories.Insert(0,wordName);
			}
			catch
			{}
		}


		private void LoadQueryHistory()
		{
			// Rebuilding from the global list also resets QueryHistoryIndex to 0, so after a new
			// search the index points at the newest entry.
			ClearQueryHistory();
			ArrayList wordNameHistories=Global.SegQueryHistoryList;
			for(int i=0;i<wordNameHistories.Count;i++)
			{
				edtInput.Items.Add(wordNameHistories[i]);
			}
			CheckButtonEnable();
		}

		private void CheckButtonEnable()
		{
			if(edtInput.Items.Count<1)
			{
				btnPrev.Enabled=false;
				btnNext.Enabled=false;
				btnClear.Enabled=false;
			}
			else
			{
				// Clamps the index into [0, Count-1]. Next is enabled while older entries remain
				// and Prev while the index is above 0; with 3 items at index 2, Next is off and
				// Prev is on.
				if(QueryHistoryIndex<0) 
				{
					QueryHistoryIndex=0;
				}
				if(QueryHistoryIndex>=edtInput.Items.Count)
				{
					QueryHistoryIndex=edtInput.Items.Count-1;
				}
                
				if(edtInput.Items.Count>1)
				{
					if(QueryHistoryIndex<edtInput.Items.Count-1)
					{
						btnNext.Enabled=true;
					}
					else
					{
						btnNext.Enabled=false;
					}
					if(QueryHistoryIndex>0)
					{
						btnPrev.Enabled=true;
					}
					else
					{
						btnPrev.Enabled=false;
					}
				}

				btnClear.Enabled=true;
			}
		}
		
		private void ClearQueryHistory()
		{
			edtInput.Items.Clear();
			// Reset together with the items so the index never refers to an entry that is no
			// longer in the list.
			QueryHistoryIndex=0;
		}

		/// <param name="isChangeHistory">修改搜索历史记录集</param>
		public void DoSearch(string wordName,bool isChangeHistory)
		{
			if(wordName==null) return;
			wordName=wordName.Trim();
			// Writes the trimmed text back into the box so history navigation shows the query
			// being run.
			edtInput.Text=wordName;
			int sourceLan=Global.SourceLan;
			int targetLan=Global.TargetLan;


			try
			{
				richResult.Clear();
				if(wordName.Length<1) 
				{
					sbMain.Panels[0].Text=" 就绪";
					return;
				}

				// Lets the cleared result box repaint before the engine queries run.
				Application.DoEvents();
				//获取相关存储字词（复合词）
				
				model.Sent[] sentArr=this.GetWordSampleSents(wordName,sourceLan,targetLan);
				string str=GetSampleSentsText(sentArr);
				
				if(str.Length>1)
				{
					// The leading newline keeps every real match at a position above 0. That is
					// needed because the loop below stops when Find returns 0 or less, and Find
					// returns -1 when there are no more matches.
					richResult.AppendText("\r\n");
					richResult.AppendText(str);
					// Starting at -2 makes the first Find begin at 0. Each later Find starts just
					// past the previous hit.
					int index=-2;
					try
					{
						do
						{
							if(Global.SourceLanInfo.IsSpacedLanguage)
							{
								// Spaced languages search whole words only, so the word is not
								// highlighted inside longer words; other languages match anywhere.
								index=richResult.Find(wordName, index<0?0:index+wordName.Length, richResult.Text.Length - 1, RichTextBoxFinds.WholeWord);
							}
							else 
							{
								index=richResult.Find(wordName, index<0?0:index+wordName.Length, richResult.Text.Length - 1, RichTextBoxFinds.None);
							}
							if(index>0)
							{
								richResult.Select(index,wordName.Length);
								helperT.SetSelectioBackColor(richResult,Color.Yellow);
							}

						}while(index>0);

					}
					catch{}
				}

				
				sbMain.Panels[0].Text=" 共"+ sentArr.Length.ToString() +"个相关句";
				Application.DoEvents();

				// History changes only for new searches that found sentences; navigation calls
				// pass false so entries are not reordered under QueryHistoryIndex.
				if(isChangeHistory)
				{
					if(sentArr.Length>0 ) 
					{
						AddWordNameToHistory(wordName);
						LoadQueryHistory();
					}
				}
				// Clears the last highlight selection and puts the caret back at the start.
				richResult.Select(0,0);
			}
			catch(Exception ex)
			{
				// Any failure during the search or formatting is shown in the status bar instead
				// of being raised.
				sbMain.Panels[0].Text=" "+ex.Message;
			}
		}

		/// <summary>
		/// Keeps the first of each group of sentences whose Source and Meaning match after trimming
		/// and lowercasing, then replaces the caller's array through ref. Arrays of 0 or 1 items
		/// are left as they are.
		/// </summary>
		public void RemoveRepeatSents(ref model.Sent[] sents)
		{
			if(sents.Length<=1) return;
			ArrayList listTmp=new ArrayList();
			model.Sent aSent=new model.Sent();
			model.Sent theSent=new model.Sent();
			listTmp.Add(sents[0]);
			for(int i=1;i<sents.Length;i++)
			{
				aSent=sents[i];
				bool theSame=false;
				for(int j=0;j<listTmp.Count;j++)
				{
					theSent=(model.Sent)listTmp[j];
					theSame=(aSent.Source.Trim().ToLower()==theSent.Source.Trim().ToLower() &&
						aSent.Meaning.Trim().ToLower()==theSent.Meaning.Trim().ToLower());
					if(theSame) break;
				}
				if(theSame) continue;
				listTmp.Add(sents[i]);
			}
			model.Sent[] retSents=new model.Sent[listTmp.Count];
			for(int i=0;i<listTmp.Count;i++)
			{
				retSents[i]=(model.Sent)listTmp[i];
			}
			sents=retSents;
		}


		public model.Sent[] SortSents(model.Sent[] sents)
		{
           return Share.SortSents(sents);
		}
		/// <summary>
		/// Returns a new array holding the first top items, or the same array instance when it has
		/// top items or fewer. For example, 5 sentences with top 3 give a new array of 3.
		/// </summary>
		public model.Sent[] GetTopSents(model.Sent[] sents,int top)
		{
			model.Sent[] ret;
			if(sents.Length>top) 
			{
				ret=new model.Sent[top];
				for(int i=0;i<top;i++)
				{
					ret[i]=sents[i];
				}
			}
			else
			{
				ret=sents;
			}
			return ret;
		}

		private void frmSegQuery_Load(object sender, System.EventArgs e)
		{
			LoadQueryHistory();
			// Appends the current language direction string to the title.
			this.Text="例句搜索"+Global.GetLanWayString();
		}

		private void frmSegQuery_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData == System.Windows.Forms.Keys.Escape)
			{
				// Escape with more than one character typed clears the box and runs an empty
				// search, which resets the results and status. Otherwise Escape closes the form,
				// which only hides it.
				if(edtInput.Text.Length>1)
				{
					edtInput.Text="";
					DoSearch("",true);
				}
				else
				{
					this.Close();
				}
			}
			else if(e.KeyData == System.Windows.Forms.Keys.Return)
			{
				this.DoSearch(edtInput.Text.Trim(),true);
			}
		}

		private void contextMenuResult_Popup(object sender, System.EventArgs e)
		{
			string selectedText=richResult.SelectedText.Trim();
			// Copy is enabled only when the selection contains non-whitespace text.
			if(selectedText.Length<1)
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
			// Cancels the close and hides the form instead, so the same instance and its history
			// index are reused when it is shown again.
			Hide();
			e.Cancel=true;
		}

		private void edtInput_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				string WordName=edtInput.SelectedItem.ToString();
				// Syncs the index to the picked entry so Prev and Next continue from it; passing
				// false leaves the history order unchanged.
				QueryHistoryIndex=edtInput.SelectedIndex;
				DoSearch(WordName,false);
			}
			catch
			{
			}
		}

		private void miViewSelectText_Click(object sender, System.EventArgs e)
		{
			// Shows the raw selection, which may be empty, in a message box.
			MessageBox.Show(richResult.SelectedText);
		}
	
	}
}
