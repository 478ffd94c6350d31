/*
 * Counts how closely each sentence of a chosen Word document matches stored sentences, in seven
 * similarity bands, with sentence and character totals and each band's share of sentences. Load
 * creates the com object and gives it this form's handle. btnOk_Click clears the counters, opens
 * the file in a new MSWordHelper, attaches the macro template and runs the start macros. WndProc
 * then handles one sentence per message: it reads com.Source, finds the best match, updates sents,
 * words and the labels, and runs Trans_GetNextSource. An end message shows the final figures once,
 * guarded by IsSourceEnd.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brush = System.Drawing.SolidBrush;
using TransData;
using ComLib;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.Forms.MessageBox;
using com;


namespace WelraNor
{
	/// <summary>
	/// Scan current project source text file, check out auto tranlsateable sentences.
	/// </summary>
	public class frmPreAnalizeForWord : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.TextBox edtSource;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.Label lbl;
		private System.Windows.Forms.Label lblp49;
		private System.Windows.Forms.Label lbl49;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label lblp60;
		private System.Windows.Forms.Label lbl60;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label lblp70;
		private System.Windows.Forms.Label lbl70;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label lblp80;
		private System.Windows.Forms.Label lbl80;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label lblp90;
		private System.Windows.Forms.Label lbl90;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lblp100;
		private System.Windows.Forms.Label lbl100;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblp50;
		private System.Windows.Forms.Label lbl50;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label lblw50;
		private System.Windows.Forms.Label lblw49;
		private System.Windows.Forms.Label lblw60;
		private System.Windows.Forms.Label lblw70;
		private System.Windows.Forms.Label lblw80;
		private System.Windows.Forms.Label lblw90;
		private System.Windows.Forms.Label lblw100;
		private System.Windows.Forms.Label label13;

		/// <summary>
		/// Created in Load. WndProc reads the current sentence from Source, and AppHandle is set to
		/// this form in Load and to the main form's handle in Closed.
		/// </summary>
		public ITransDataCom com = null;
		/// <summary>
		/// A new Word helper is made for each run in btnOk_Click. Any earlier instance is quit
		/// before that and again when the form closes.
		/// </summary>
		private MSWordHelper MsApp = null;

		/// <summary>
		/// Passed as the lowest similarity to GetMatchSents. A sentence whose best match is below
		/// it gets an empty result and is counted in bucket 6.
		/// </summary>
		private int MinSimilarity = 50;

		/// <summary>
		/// Starts false, is set true by the first end message and is cleared at the end of
		/// btnOk_Click.
		/// </summary>
		private bool IsSourceEnd = false;

		private System.Windows.Forms.Button btnLanguageSetup;
		private System.Windows.Forms.Button btnSelDatabase;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Engine name passed to GetLanNameByLanNum in Load to turn the language numbers into
		/// names.
		/// </summary>
		private string engineName = "google";
		private string sLan = "";
		private string tLan = "";

		/// <summary>
		/// Seven slots, one per similarity bucket. sents counts sentences and words sums character
		/// lengths, and both are zeroed at the start of each run.
		/// </summary>
		private int[] sents = new int[7];
		private int[] words = new int[7];

		public frmPreAnalizeForWord()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sentence-by-sentence analysis runs through this handler. WM_USER+1 (0x401) handles one
		/// sentence and 11023 ends the run. Every path that handles a sentence runs
		/// Trans_GetNextSource, and nothing else here moves on to the next sentence.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if(m.Msg == UserMessage.GETSOURCE)
			{
				// After the end message, later sentence messages pass straight to the base
				// handler.
				if(IsSourceEnd)
				{
					base.WndProc(ref m);
					return;
				}
				
				// Any exception in the lookup or in a macro call is shown in two message boxes,
				// and the message then still reaches the base handler at the end of WndProc.
				try
				{
					string Source = null;
					// If reading the source fails, Source stays null. This happens when com was
					// never created in Load.
					try
					{
						Source = this.com.Source.Trim();
					}
					catch
					{
					}

					// A sentence that cannot be read is not counted; the run only asks for the
					// next one.
					if(Source == null)
						MsApp.RunMacro("Trans_GetNextSource");

					// An empty trimmed sentence is not counted; it only moves on to the next
					// sentence.
					else if(Source != "")
					{
						model.Sent[] sa = new model.Sent[0];
						try
						{
							// Only the best match (limit 1, at least MinSimilarity) is used. A
							// sentence with nothing at 50% or above goes into the last bucket.
							sa = Share.GetMatchSents(Source, Global.SourceLanguage.id, Global.TargetLanguage.id, MinSimilarity, 1, Global.IsSearchLocalSentInTime, Global.IsSearchNetSentInTime);
						}
						catch{ throw; }
						
						// This counts characters, not words: "Hello world." adds 12.
						int wordnum = Source.Length;

						// With a limit of 1 the result holds at most one sentence, so only sa[0]
						// is looked at.
						if(sa.Length > 0)
						{
							model.Sent s = sa[0];
							// The cast truncates, so 89.9 becomes 89 and lands in the 80-89 band.
							// A value outside 50..100 fits no band, so that sentence is counted
							// nowhere but the run still moves on.
							int sim = s.Similarity;

							// Buckets are 0=100, 1=90-99, 2=80-89, 3=70-79, 4=60-69, 5=50-59 and
							// 6=below 50 or no match. The same index is used in sents, words and
							// the label sets.
							if(sim == 100)
							{
								sents[0] = sents[0]+1;
								lbl100.Text = sents[0].ToString();
								words[0] = words[0]+wordnum;
								lblw100.Text = words[0].ToString();
							}
							// The ranges do not overlap, so at most one of these blocks runs for a
							// given value.
							if(sim >= 90 & sim < 100)
							{
								sents[1] = sents[1]+1;
								lbl90.Text = sents[1].ToString();
								words[1] = words[1]+wordnum;
								lblw90.Text = words[1].ToString();
							}
							if(sim >= 80 & sim < 90)
							{
								sents[2] = sents[2]+1;
								lbl80.Text = sents[2].ToString();
								words[2] = words[2]+wordnum;
								lblw80.Text = words[2].ToString();
							}
							if(sim >= 70 & sim < 80)
							{
								sents[3] = sents[3]+1;
								lbl70.Text = sents[3].ToString();
								words[3] = words[3]+wordnum;
								lblw70.Text = words[3].ToString();
							}
							if(sim >= 60 & sim < 70)
							{
								sents[4] = sents[4]+1;
								lbl60.Text = sents[4].ToString();
								words[4] = words[4]+wordnum;
								lblw60.Text = words[4].ToString();
							}
							if(sim >= 50 & sim < 60)
							{
								sents[5] = sents[5]+1;
								lbl50.Text = sents[5].ToString();
								words[5] = words[5]+wordnum;
								lblw50.Text = words[5].ToString();
							}

							System.Threading.Thread.Sleep(10);
							MsApp.RunMacro("Trans_GetNextSource");
						}
						else
						{
							// An empty result counts here with its full character length, in the
							// same way as a matched sentence.
							sents[6] = sents[6]+1;
							lbl49.Text = sents[6].ToString();
							words[6] = words[6]+wordnum;
							lblw49.Text = words[6].ToString();

							System.Threading.Thread.Sleep(10);
							MsApp.RunMacro("Trans_GetNextSource");
						}
						// This repaints the counters while the run continues inside message
						// handling.
						this.Refresh();
						Application.DoEvents();
					}
					else
					{
						MsApp.RunMacro("Trans_GetNextSource");
					}
				}
				catch(Exception err)
				{
					MessageBox.Show("分析过程中发生错误，处理被中断！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
					MessageBox.Show("Err: " + err.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
				
			else if(m.Msg == UserMessage.SOURCEEND)
			{
				// The flag makes the summary run once per analysis, even if the end message
				// repeats.
				if(IsSourceEnd)
				{
					base.WndProc(ref m);
					return;
				}
				// Set before the figures are drawn, so an end message that arrives during DoEvents
				// or the message box below returns early.
				IsSourceEnd = true;

				
				try
				{
				}
				catch
				{
					MessageBox.Show("分析文件时发生错误，请先关闭所有已打开的文档！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				
				this.Focus();

				// The total counts only sentences that landed in a bucket. A share is
				// bucket*100/total, so 3 of 8 gives "37.50%". With a total of 0, every share
				// formats as NaN%.
				int number = sents[0]+sents[1]+sents[2]+sents[3]+sents[4]+sents[5]+sents[6];
				
				// Every count and character label is written again from the arrays, so the final
				// view matches the totals even if a label was not updated during the run.
				lbl100.Text = sents[0].ToString();
				lblp100.Text = ((double)(sents[0]*100)/(number)).ToString("f2") + "%";
				lblp90.Text = ((double)(sents[1]*100)/(number)).ToString("f2") + "%";
				lblp80.Text = ((double)(sents[2]*100)/(number)).ToString("f2") + "%";
				lblp70.Text = ((double)(sents[3]*100)/(number)).ToString("f2") + "%";
				lblp60.Text = ((double)(sents[4]*100)/(number)).ToString("f2") + "%";
				lblp50.Text = ((double)(sents[5]*100)/(number)).ToString("f2") + "%";
				// Bucket 6 holds sentences below 50% and sentences with no match. With 2 of 8 it
				// shows "25.00%".
				lblp49.Text = ((double)(sents[6]*100)/(number)).ToString("f2") + "%";
			
				lbl90.Text = sents[1].ToString();
				lbl80.Text = sents[2].ToString();
				lbl70.Text = sents[3].ToString();
				lbl60.Text = sents[4].ToString();
				lbl50.Text = sents[5].ToString();
				lbl49.Text = sents[6].ToString();

				lblw100.Text = words[0].ToString();
				lblw90.Text = words[1].ToString();
				lblw80.Text = words[2].ToString();
				lblw70.Text = words[3].ToString();
				lblw60.Text = words[4].ToString();
				lblw50.Text = words[5].ToString();
				lblw49.Text = words[6].ToString();

				this.Refresh();
				Application.DoEvents();

				MessageBox.Show("分析完毕！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
			
			}

			// Every message, handled or not, still goes to the base form handler.
			base.WndProc(ref m);
		}
		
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

		/// <summary>
		/// Builds a fixed-size, top-most form. groupBox1 holds the file path box and buttons.
		/// groupBox3 is a grid with one row per bucket: band caption at x 57, sentence count (lbl*)
		/// at 218, share (lblp*) at 384 and characters (lblw*) at 498. Load and Closed are wired
		/// here.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.edtSource = new System.Windows.Forms.TextBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lblw50 = new System.Windows.Forms.Label();
			this.lblw49 = new System.Windows.Forms.Label();
			this.lblw60 = new System.Windows.Forms.Label();
			this.lblw70 = new System.Windows.Forms.Label();
			this.lblw80 = new System.Windows.Forms.Label();
			this.lblw90 = new System.Windows.Forms.Label();
			this.lblw100 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.lblp50 = new System.Windows.Forms.Label();
			this.lbl50 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.lblp49 = new System.Windows.Forms.Label();
			this.lbl49 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.lblp60 = new System.Windows.Forms.Label();
			this.lbl60 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.lblp70 = new System.Windows.Forms.Label();
			this.lbl70 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.lblp80 = new System.Windows.Forms.Label();
			this.lbl80 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.lblp90 = new System.Windows.Forms.Label();
			this.lbl90 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lblp100 = new System.Windows.Forms.Label();
			this.lbl100 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lbl = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.lblNote = new System.Windows.Forms.Label();
			this.btnLanguageSetup = new System.Windows.Forms.Button();
			this.btnSelDatabase = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnOpen);
			this.groupBox1.Controls.Add(this.btnCancel);
			this.groupBox1.Controls.Add(this.edtSource);
			this.groupBox1.Controls.Add(this.btnOk);
			this.groupBox1.Location = new System.Drawing.Point(43, 18);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(703, 64);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "选择要分析文档";
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(368, 25);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(75, 23);
			this.btnOpen.TabIndex = 1;
			this.btnOpen.Text = "浏览";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(595, 25);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// edtSource
			// 
			this.edtSource.Location = new System.Drawing.Point(16, 26);
			this.edtSource.Name = "edtSource";
			this.edtSource.Size = new System.Drawing.Size(344, 21);
			this.edtSource.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(480, 24);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(80, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "开始分析";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lblw50);
			this.groupBox3.Controls.Add(this.lblw49);
			this.groupBox3.Controls.Add(this.lblw60);
			this.groupBox3.Controls.Add(this.lblw70);
			this.groupBox3.Controls.Add(this.lblw80);
			this.groupBox3.Controls.Add(this.lblw90);
			this.groupBox3.Controls.Add(this.lblw100);
			this.groupBox3.Controls.Add(this.label13);
			this.groupBox3.Controls.Add(this.lblp50);
			this.groupBox3.Controls.Add(this.lbl50);
			this.groupBox3.Controls.Add(this.label21);
			this.groupBox3.Controls.Add(this.lblp49);
			this.groupBox3.Controls.Add(this.lbl49);
			this.groupBox3.Controls.Add(this.label20);
			this.groupBox3.Controls.Add(this.lblp60);
			this.groupBox3.Controls.Add(this.lbl60);
			this.groupBox3.Controls.Add(this.label17);
			this.groupBox3.Controls.Add(this.lblp70);
			this.groupBox3.Controls.Add(this.lbl70);
			this.groupBox3.Controls.Add(this.label14);
			this.groupBox3.Controls.Add(this.lblp80);
			this.groupBox3.Controls.Add(this.lbl80);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.lblp90);
			this.groupBox3.Controls.Add(this.lbl90);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.lblp100);
			this.groupBox3.Controls.Add(this.lbl100);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.label2);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Controls.Add(this.lbl);
			this.groupBox3.Location = new System.Drawing.Point(44, 108);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(703, 364);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "分析结果";
			// 
			// lblw50
			// 
			this.lblw50.AutoSize = true;
			this.lblw50.Location = new System.Drawing.Point(498, 272);
			this.lblw50.Name = "lblw50";
			this.lblw50.Size = new System.Drawing.Size(11, 12);
			this.lblw50.TabIndex = 31;
			this.lblw50.Text = "0";
			// 
			// lblw49
			// 
			this.lblw49.AutoSize = true;
			this.lblw49.Location = new System.Drawing.Point(498, 307);
			this.lblw49.Name = "lblw49";
			this.lblw49.Size = new System.Drawing.Size(11, 12);
			this.lblw49.TabIndex = 30;
			this.lblw49.Text = "0";
			// 
			// lblw60
			// 
			this.lblw60.AutoSize = true;
			this.lblw60.Location = new System.Drawing.Point(498, 238);
			this.lblw60.Name = "lblw60";
			this.lblw60.Size = new System.Drawing.Size(11, 12);
			this.lblw60.TabIndex = 29;
			this.lblw60.Text = "0";
			// 
			// lblw70
			// 
			this.lblw70.AutoSize = true;
			this.lblw70.Location = new System.Drawing.Point(498, 199);
			this.lblw70.Name = "lblw70";
			this.lblw70.Size = new System.Drawing.Size(11, 12);
			this.lblw70.TabIndex = 28;
			this.lblw70.Text = "0";
			// 
			// lblw80
			// 
			this.lblw80.AutoSize = true;
			this.lblw80.Location = new System.Drawing.Point(498, 166);
			this.lblw80.Name = "lblw80";
			this.lblw80.Size = new System.Drawing.Size(11, 12);
			this.lblw80.TabIndex = 27;
			this.lblw80.Text = "0";
			// 
			// lblw90
			// 
			this.lblw90.AutoSize = true;
			this.lblw90.Location = new System.Drawing.Point(498, 131);
			this.lblw90.Name = "lblw90";
			this.lblw90.Size = new System.Drawing.Size(11, 12);
			this.lblw90.TabIndex = 26;
			this.lblw90.Text = "0";
			// 
			// lblw100
			// 
			this.lblw100.AutoSize = true;
			this.lblw100.Location = new System.Drawing.Point(498, 100);
			this.lblw100.Name = "lblw100";
			this.lblw100.Size = new System.Drawing.Size(11, 12);
			this.lblw100.TabIndex = 25;
			this.lblw100.Text = "0";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(485, 54);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(29, 12);
			this.label13.TabIndex = 24;
			this.label13.Text = "字数";
			// 
			// lblp50
			// 
			this.lblp50.AutoSize = true;
			this.lblp50.Location = new System.Drawing.Point(384, 271);
			this.lblp50.Name = "lblp50";
			this.lblp50.Size = new System.Drawing.Size(17, 12);
			this.lblp50.TabIndex = 23;
			this.lblp50.Text = "0%";
			// 
			// lbl50
			// 
			this.lbl50.AutoSize = true;
			this.lbl50.Location = new System.Drawing.Point(218, 270);
			this.lbl50.Name = "lbl50";
			this.lbl50.Size = new System.Drawing.Size(11, 12);
			this.lbl50.TabIndex = 22;
			this.lbl50.Text = "0";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(57, 270);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(41, 12);
			this.label21.TabIndex = 21;
			this.label21.Text = "50-59%";
			// 
			// lblp49
			// 
			this.lblp49.AutoSize = true;
			this.lblp49.Location = new System.Drawing.Point(384, 307);
			this.lblp49.Name = "lblp49";
			this.lblp49.Size = new System.Drawing.Size(17, 12);
			this.lblp49.TabIndex = 20;
			this.lblp49.Text = "0%";
			// 
			// lbl49
			// 
			this.lbl49.AutoSize = true;
			this.lbl49.Location = new System.Drawing.Point(218, 305);
			this.lbl49.Name = "lbl49";
			this.lbl49.Size = new System.Drawing.Size(11, 12);
			this.lbl49.TabIndex = 19;
			this.lbl49.Text = "0";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(57, 307);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(47, 12);
			this.label20.TabIndex = 18;
			this.label20.Text = "50%以下";
			// 
			// lblp60
			// 
			this.lblp60.AutoSize = true;
			this.lblp60.Location = new System.Drawing.Point(384, 236);
			this.lblp60.Name = "lblp60";
			this.lblp60.Size = new System.Drawing.Size(17, 12);
			this.lblp60.TabIndex = 17;
			this.lblp60.Text = "0%";
			// 
			// lbl60
			// 
			this.lbl60.AutoSize = true;
			this.lbl60.Location = new System.Drawing.Point(218, 236);
			this.lbl60.Name = "lbl60";
			this.lbl60.Size = new System.Drawing.Size(11, 12);
			this.lbl60.TabIndex = 16;
			this.lbl60.Text = "0";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(57, 234);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(41, 12);
			this.label17.TabIndex = 15;
			this.label17.Text = "60-69%";
			// 
			// lblp70
			// 
			this.lblp70.AutoSize = true;
			this.lblp70.Location = new System.Drawing.Point(384, 198);
			this.lblp70.Name = "lblp70";
			this.lblp70.Size = new System.Drawing.Size(17, 12);
			this.lblp70.TabIndex = 14;
			this.lblp70.Text = "0%";
			// 
			// lbl70
			// 
			this.lbl70.AutoSize = true;
			this.lbl70.Location = new System.Drawing.Point(218, 197);
			this.lbl70.Name = "lbl70";
			this.lbl70.Size = new System.Drawing.Size(11, 12);
			this.lbl70.TabIndex = 13;
			this.lbl70.Text = "0";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(57, 199);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(41, 12);
			this.label14.TabIndex = 12;
			this.label14.Text = "70-79%";
			// 
			// lblp80
			// 
			this.lblp80.AutoSize = true;
			this.lblp80.Location = new System.Drawing.Point(384, 162);
			this.lblp80.Name = "lblp80";
			this.lblp80.Size = new System.Drawing.Size(17, 12);
			this.lblp80.TabIndex = 11;
			this.lblp80.Text = "0%";
			// 
			// lbl80
			// 
			this.lbl80.AutoSize = true;
			this.lbl80.Location = new System.Drawing.Point(218, 164);
			this.lbl80.Name = "lbl80";
			this.lbl80.Size = new System.Drawing.Size(11, 12);
			this.lbl80.TabIndex = 10;
			this.lbl80.Text = "0";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(57, 164);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(41, 12);
			this.label11.TabIndex = 9;
			this.label11.Text = "80-89%";
			// 
			// lblp90
			// 
			this.lblp90.AutoSize = true;
			this.lblp90.Location = new System.Drawing.Point(384, 128);
			this.lblp90.Name = "lblp90";
			this.lblp90.Size = new System.Drawing.Size(17, 12);
			this.lblp90.TabIndex = 8;
			this.lblp90.Text = "0%";
			// 
			// lbl90
			// 
			this.lbl90.AutoSize = true;
			this.lbl90.Location = new System.Drawing.Point(218, 129);
			this.lbl90.Name = "lbl90";
			this.lbl90.Size = new System.Drawing.Size(11, 12);
			this.lbl90.TabIndex = 7;
			this.lbl90.Text = "0";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(57, 132);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(41, 12);
			this.label8.TabIndex = 6;
			this.label8.Text = "90-99%";
			// 
			// lblp100
			// 
			this.lblp100.AutoSize = true;
			this.lblp100.Location = new System.Drawing.Point(384, 98);
			this.lblp100.Name = "lblp100";
			this.lblp100.Size = new System.Drawing.Size(17, 12);
			this.lblp100.TabIndex = 5;
			this.lblp100.Text = "0%";
			// 
			// lbl100
			// 
			this.lbl100.AutoSize = true;
			this.lbl100.Location = new System.Drawing.Point(218, 98);
			this.lbl100.Name = "lbl100";
			this.lbl100.Size = new System.Drawing.Size(11, 12);
			this.lbl100.TabIndex = 4;
			this.lbl100.Text = "0";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(57, 98);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(29, 12);
			this.label5.TabIndex = 3;
			this.label5.Text = "100%";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(367, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "百分比率";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(210, 53);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "匹配句子数";
			// 
			// lbl
			// 
			this.lbl.AutoSize = true;
			this.lbl.Location = new System.Drawing.Point(57, 53);
			this.lbl.Name = "lbl";
			this.lbl.Size = new System.Drawing.Size(65, 12);
			this.lbl.TabIndex = 0;
			this.lbl.Text = "句子匹配率";
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Location = new System.Drawing.Point(97, 494);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(209, 12);
			this.lblNote.TabIndex = 5;
			this.lblNote.Text = "提示: 开始分析前请关闭要分析的文档";
			// 
			// btnLanguageSetup
			// 
			this.btnLanguageSetup.Location = new System.Drawing.Point(523, 88);
			this.btnLanguageSetup.Name = "btnLanguageSetup";
			this.btnLanguageSetup.Size = new System.Drawing.Size(80, 23);
			this.btnLanguageSetup.TabIndex = 10;
			this.btnLanguageSetup.Text = "语言方向";
			this.btnLanguageSetup.Click += new System.EventHandler(this.btnLanguageSetup_Click);
			// 
			// btnSelDatabase
			// 
			this.btnSelDatabase.Location = new System.Drawing.Point(639, 88);
			this.btnSelDatabase.Name = "btnSelDatabase";
			this.btnSelDatabase.Size = new System.Drawing.Size(80, 23);
			this.btnSelDatabase.TabIndex = 11;
			this.btnSelDatabase.Text = "使用库设置";
			this.btnSelDatabase.Click += new System.EventHandler(this.btnSelDatabase_Click);
			// 
			// frmPreAnalizeForWord
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(791, 539);
			this.Controls.Add(this.btnSelDatabase);
			this.Controls.Add(this.btnLanguageSetup);
			this.Controls.Add(this.lblNote);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmPreAnalizeForWord";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "文档预分析";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmPreTranslate_Load);
			this.Closed += new System.EventHandler(this.frmPreTranslate_Closed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Closing the form also runs frmPreTranslate_Closed, which quits Word and hands the com
		/// handle back.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Sets the file filters, creates the com object and looks up the language names.
		/// </summary>
		private void frmPreTranslate_Load(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter = "Word文档(*.doc,*.docx)|*.doc;*.docx|所有文件(*.*)|*.*";
			saveFileDialog1.Filter = "Word文档(*.doc,*.docx)|*.doc;*.docx|所有文件(*.*)|*.*";
			
			try
			{
				this.com = new TransDataComClass();
				// The form's handle is given to the COM object here and handed back to the main
				// form in Closed.
				this.com.AppHandle = this.Handle.ToInt32();
			}
			catch(Exception err)
			{
				MessageBox.Show("创建分析组件时发生错误！\nErr: " + err.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
				
			// Only the vertical position is set; the horizontal centering from CenterScreen stays.
			this.Top = 80;

			sLan = GlobalEngines.mtEngine.GetLanNameByLanNum(Global.SourceLan.ToString(), engineName);
			tLan = GlobalEngines.mtEngine.GetLanNameByLanNum(Global.TargetLan.ToString(), engineName);
		}


		private void btnOk_Click(object sender, System.EventArgs e)
		{
			// Only an empty or blank path is rejected here; opening the file is left to OpenFile.
			if(edtSource.Text.Trim().Length < 1)
			{
				MessageBox.Show("必须指定要翻译的文件！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// Counts are cleared before each run so a second analysis does not add to the first.
			for(int i=0; i<sents.Length; i++)
			{
				sents[i] = 0;
			}
			for(int i=0; i<words.Length; i++)
			{
				words[i] = 0;
			}

			// A Word instance from an earlier run is quit first. Errors are ignored, for example
			// when that instance was already closed.
			if(MsApp != null)
			{
				try
				{
					object missing = Type.Missing;
					((Microsoft.Office.Interop.Word._Application)MsApp.App).Quit(ref missing, ref missing, ref missing);
				}
				catch{}
			}

			MsApp = new MSWordHelper(false);

			if(MsApp == null)	return;
			MsApp.OpenFile(edtSource.Text.Trim());

			// The template path is the application folder plus "/macro/PowerTrans2.dot".
			string macroPath = Global.CurrentAppPath + "/macro/"; 
			string macroName = "PowerTrans2.dot"; 
			// The template is attached before the RunMacro calls below.
			MsApp.AddTemplateFile(macroPath+macroName);
			
			// The macros run in this order: set up, move to the start of the document, then fetch
			// the first sentence. The next-sentence calls in WndProc continue from there.
			MsApp.RunMacro("Trans_InitApp");
			MsApp.RunMacro("AutoTrans_GoToStart");
			MsApp.RunMacro("Trans_GetSource");

			// The flag is cleared so both message branches act again; a finished run leaves it
			// true.
			IsSourceEnd = false;
		}

		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			if(this.openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				this.edtSource.Text = this.openFileDialog1.FileName;
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// When com was never created, the handle assignment throws and is ignored, and quitting
		/// Word still runs.
		/// </summary>
		private void frmPreTranslate_Closed(object sender, System.EventArgs e)
		{
			try
			{
				this.com.AppHandle = GlobalFace.mainFormHandle;
			}
			catch
			{
			}
				
			
			// This quits the Word instance started in btnOk_Click. Any failure there is ignored so
			// closing the form still completes.
			if(MsApp != null)
			{
				try
				{
					object missing = Type.Missing;
					((Microsoft.Office.Interop.Word._Application)MsApp.App).Quit(ref missing, ref missing, ref missing);
				}
				catch{}
			}
		}

		/// <summary>
		/// Opens the language setup through the main form, unless a project is in use.
		/// </summary>
		private void btnLanguageSetup_Click(object sender, System.EventArgs e)
		{
			// The language direction cannot change while working on a project.
			if(Global.IsTransWithProject)
			{
				MessageBox.Show("针对项目进行工作时，不能更改语言方向。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// PostMessage queues the request for the main form and returns at once, without
			// waiting for the setup to finish.
			OsApi.PostMessage(Global.MainFormHandle, UserMessage.LANGUAGESETUP, 0, 0);
		}

		private void btnSelDatabase_Click(object sender, System.EventArgs e)
		{
			// Asks the main form, by a queued message, to show its database setup. There is no
			// project check here, unlike the language button.
			OsApi.PostMessage(Global.MainFormHandle, UserMessage.DATASETUP, 0, 0);
		}

	
	}
}
