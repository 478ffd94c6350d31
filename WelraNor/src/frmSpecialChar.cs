/*
 * Shows a tool window with two tab pages of clickable labels, one for common words and one for
 * symbols and special characters, and raises Selected with the text of whichever label is clicked.
 * On Load the form builds 100 hidden labels per page, places them in a 10-column grid, and fills
 * them from the '|'-separated strings Global.NormalWords and Global.SpecialChars. Each later
 * activation re-reads both strings but rebuilds the captions only when a string has changed.
 * Closing is cancelled and the form hidden instead, so one instance keeps its labels and
 * subscribers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
namespace WelraNor
{
 
 /// <summary>
 /// common used characters
 /// </summary>
 public class frmSpecialChar:System.Windows.Forms.Form
 {
    #region event
 
   /// <summary>
   /// Carries the trimmed text of the clicked label to Selected subscribers.
   /// </summary>
   public class SelectedEventArgs:EventArgs
   {
    private string _Text;    //文本
    public SelectedEventArgs(string Text)
    {
     _Text = Text;
    }

    public string Text
    {
     get{return _Text;}
    }
   }
	 //创建一个委托,以后针对该委托创建一个SelectedHandle类型的变量用来响应事件
	 public delegate void SelectedHandle(object sender, SelectedEventArgs e);   

   /// <summary>
   /// Stays null until something subscribes; lbl0_Click raises nothing while it is null.
   /// </summary>
   private SelectedHandle selectedHandler = null;

   //自定义事件及属性事件访问器
	 public event SelectedHandle Selected
    {
		    add{selectedHandler += value;}
		    remove{selectedHandler -= value;}
    }

    #endregion

   #region variables
   private System.Windows.Forms.Panel pnlBottom;
   private System.Windows.Forms.CheckBox chbxAotuClose;
   private System.Windows.Forms.Label lbl0;
   private System.Windows.Forms.Button btnCancel;
   private System.Windows.Forms.TabControl tabControlMain;
   private System.Windows.Forms.TabPage tabPageNormalWords;
   private System.Windows.Forms.TabPage tabPageSpecialChars;
   private System.Windows.Forms.Panel pnlSpecialCharsMain;
   private System.Windows.Forms.Panel pnlNormalWordsMain;
   private System.Windows.Forms.Label lblNote;
   private System.ComponentModel.Container components = null;
   /// <summary>
   /// Becomes true only at the end of InitLabels, so Activated does not reload while the label
   /// arrays are still unfilled.
   /// </summary>
   private bool IsInit=false;
   /// <summary>
   /// Holds the last Global.SpecialChars string parsed; LoadChars compares against it to skip
   /// reparsing unchanged text.
   /// </summary>
   private string SpecialChars="";
   private ArrayList CharList=new ArrayList();
   /// <summary>
   /// Must equal the array length of 100: ArrangeCharLabels loops over CharLabels.Length while
   /// SetCharLabelCaption loops over this count.
   /// </summary>
   private int CharLabelCount =100;
   private Label[] CharLabels=new Label[100];
   private string NormalWords="";
   private ArrayList WordList=new ArrayList();
   private int WordLabelCount =100;
   private Label[] WordLabels=new Label[100];

   #endregion

   #region other properties


   #endregion

   #region control support methods

   public frmSpecialChar()
   {
    InitializeComponent();
   }
   protected override void Dispose(bool disposing)
   {  if (disposing)
    {
     if (components != null)
     {
      components.Dispose();
     }
    }
    base.Dispose( disposing );
   }
         	#region Windows Form Designer generated code
   private void InitializeComponent()
   {
	    this.pnlBottom = new System.Windows.Forms.Panel();
    this.lblNote = new System.Windows.Forms.Label();
    this.btnCancel = new System.Windows.Forms.Button();
    this.lbl0 = new System.Windows.Forms.Label();
    this.chbxAotuClose = new System.Windows.Forms.CheckBox();
    this.tabControlMain = new System.Windows.Forms.TabControl();
    this.tabPageNormalWords = new System.Windows.Forms.TabPage();
    this.pnlNormalWordsMain = new System.Windows.Forms.Panel();
    this.tabPageSpecialChars = new System.Windows.Forms.TabPage();
    this.pnlSpecialCharsMain = new System.Windows.Forms.Panel();
    this.pnlBottom.SuspendLayout();
    this.tabControlMain.SuspendLayout();
    this.tabPageNormalWords.SuspendLayout();
    this.tabPageSpecialChars.SuspendLayout();
    this.SuspendLayout();
    // 
    // pnlBottom
    // 
    this.pnlBottom.Controls.Add(this.lblNote);
    this.pnlBottom.Controls.Add(this.btnCancel);
    this.pnlBottom.Controls.Add(this.lbl0);
    this.pnlBottom.Controls.Add(this.chbxAotuClose);
    this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.pnlBottom.Location = new System.Drawing.Point(0, 208);
    this.pnlBottom.Name = "pnlBottom";
    this.pnlBottom.Size = new System.Drawing.Size(322, 32);
    this.pnlBottom.TabIndex = 1;
    // 
    // lblNote
    // 
    this.lblNote.Location = new System.Drawing.Point(149, 8);
    this.lblNote.Name = "lblNote";
    this.lblNote.Size = new System.Drawing.Size(171, 28);
    this.lblNote.TabIndex = 44;
    this.lblNote.Text = "提示: 在“选项”里可以设置";
    // 
    // btnCancel
    // 
    this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
    this.btnCancel.Location = new System.Drawing.Point(226, 40);
    this.btnCancel.Name = "btnCancel";
    this.btnCancel.Size = new System.Drawing.Size(75, 22);
    this.btnCancel.TabIndex = 3;
    this.btnCancel.Text = "取消";
    this.btnCancel.Visible = false;
    this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
    // 
    // lbl0
    // 
    this.lbl0.AutoSize = true;
    this.lbl0.Cursor = System.Windows.Forms.Cursors.Hand;
    this.lbl0.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
    this.lbl0.ForeColor = System.Drawing.Color.Blue;
    this.lbl0.Location = new System.Drawing.Point(206, 40);
    this.lbl0.Name = "lbl0";
    this.lbl0.Size = new System.Drawing.Size(14, 14);
    this.lbl0.TabIndex = 43;
    this.lbl0.Tag = "0";
    this.lbl0.Text = "0";
    this.lbl0.Visible = false;
    this.lbl0.Click += new System.EventHandler(this.lbl0_Click);
    this.lbl0.MouseLeave += new System.EventHandler(this.lbl0_MouseLeave);
    this.lbl0.MouseEnter += new System.EventHandler(this.lbl0_MouseEnter);
    // 
    // chbxAotuClose
    // 
    this.chbxAotuClose.Checked = true;
    this.chbxAotuClose.CheckState = System.Windows.Forms.CheckState.Checked;
    this.chbxAotuClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
    this.chbxAotuClose.Location = new System.Drawing.Point(23, 3);
    this.chbxAotuClose.Name = "chbxAotuClose";
    this.chbxAotuClose.Size = new System.Drawing.Size(132, 24);
    this.chbxAotuClose.TabIndex = 2;
    this.chbxAotuClose.Text = "选择后自动关闭";
    // 
    // tabControlMain
    // 
    this.tabControlMain.Controls.Add(this.tabPageNormalWords);
    this.tabControlMain.Controls.Add(this.tabPageSpecialChars);
    this.tabControlMain.Location = new System.Drawing.Point(6, 7);
    this.tabControlMain.Name = "tabControlMain";
    this.tabControlMain.SelectedIndex = 0;
    this.tabControlMain.Size = new System.Drawing.Size(304, 208);
    this.tabControlMain.TabIndex = 1;
    // 
    // tabPageNormalWords
    // 
    this.tabPageNormalWords.Controls.Add(this.pnlNormalWordsMain);
    this.tabPageNormalWords.Location = new System.Drawing.Point(4, 21);
    this.tabPageNormalWords.Name = "tabPageNormalWords";
    this.tabPageNormalWords.Size = new System.Drawing.Size(296, 183);
    this.tabPageNormalWords.TabIndex = 0;
    this.tabPageNormalWords.Text = "常用字";
    // 
    // pnlNormalWordsMain
    // 
    this.pnlNormalWordsMain.AutoScroll = true;
    this.pnlNormalWordsMain.BackColor = System.Drawing.Color.WhiteSmoke;
    this.pnlNormalWordsMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.pnlNormalWordsMain.Location = new System.Drawing.Point(8, 12);
    this.pnlNormalWordsMain.Name = "pnlNormalWordsMain";
    this.pnlNormalWordsMain.Size = new System.Drawing.Size(280, 162);
    this.pnlNormalWordsMain.TabIndex = 1;
    // 
    // tabPageSpecialChars
    // 
    this.tabPageSpecialChars.Controls.Add(this.pnlSpecialCharsMain);
    this.tabPageSpecialChars.Location = new System.Drawing.Point(4, 21);
    this.tabPageSpecialChars.Name = "tabPageSpecialChars";
    this.tabPageSpecialChars.Size = new System.Drawing.Size(296, 183);
    this.tabPageSpecialChars.TabIndex = 1;
    this.tabPageSpecialChars.Text = "符号与特殊字符";
    // 
    // pnlSpecialCharsMain
    // 
    this.pnlSpecialCharsMain.AutoScroll = true;
    this.pnlSpecialCharsMain.BackColor = System.Drawing.Color.WhiteSmoke;
    this.pnlSpecialCharsMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.pnlSpecialCharsMain.Location = new System.Drawing.Point(8, 12);
    this.pnlSpecialCharsMain.Name = "pnlSpecialCharsMain";
    this.pnlSpecialCharsMain.Size = new System.Drawing.Size(280, 162);
    this.pnlSpecialCharsMain.TabIndex = 1;
    // 
    // frmSpecialChar
    // 
    this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
    this.BackColor = System.Drawing.SystemColors.Control;
    this.ClientSize = new System.Drawing.Size(322, 240);
    this.Controls.Add(this.tabControlMain);
    this.Controls.Add(this.pnlBottom);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
    this.KeyPreview = true;
    this.Name = "frmSpecialChar";
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    this.Text = "常用字、符号及特殊字符";
    this.TopMost = true;
    this.Deactivate += new System.EventHandler(this.frmSpecialChar_Deactivate);
    this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSpecialChar_Closing);
    this.Load += new System.EventHandler(this.frmSpecialChar_Load);
    this.Activated += new System.EventHandler(this.frmSpecialChar_Activated);
    this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSpecialChar_KeyUp);
    this.pnlBottom.ResumeLayout(false);
    this.pnlBottom.PerformLayout();
    this.tabControlMain.ResumeLayout(false);
    this.tabPageNormalWords.ResumeLayout(false);
    this.tabPageSpecialChars.ResumeLayout(false);
    this.ResumeLayout(false);

   }
         	#endregion
    #endregion

   #region Customize methods
   /// <summary>
   /// All labels are hidden and share the designer label's handlers. The grid is arranged before
   /// loading, and IsInit is set only after both pages are filled.
   /// </summary>
   private void InitLabels()
   {
    //初始化常用字
    for(int i=0;i<WordLabelCount;i++)
    {
     Label lbl0=new Label();
     lbl0.AutoSize=true;
     lbl0.Tag=i;
     lbl0.Parent=pnlNormalWordsMain;
     lbl0.Text=i.ToString();
     lbl0.ForeColor=Color.Purple;
     lbl0.Cursor=Cursors.Hand;
     lbl0.Visible=false;
     lbl0.MouseEnter+=new EventHandler(lbl0_MouseEnter);
     lbl0.MouseLeave+=new EventHandler(lbl0_MouseLeave);
     lbl0.Click+=new EventHandler(lbl0_Click);
     WordLabels[i]=lbl0;
    }
    ArrangeWordLabels();
    LoadWords();
    //初始化特殊字符
    for(int i=0;i<CharLabelCount;i++)
    {
     Label lbl0=new Label();
     lbl0.AutoSize=true;
     lbl0.Tag=i;
     lbl0.Parent=pnlSpecialCharsMain;
     lbl0.Text=i.ToString();
     lbl0.ForeColor=Color.Purple;
     lbl0.Cursor=Cursors.Hand;
     lbl0.Visible=false;
     lbl0.MouseEnter+=new EventHandler(lbl0_MouseEnter);
     lbl0.MouseLeave+=new EventHandler(lbl0_MouseLeave);
     lbl0.Click+=new EventHandler(lbl0_Click);
     CharLabels[i]=lbl0;
    }
    ArrangeCharLabels();
    LoadChars();

    IsInit=true;
   }
   private void ArrangeWordLabels()
   {
    int Row=0;
    int Col=0;
    Label CurLabel=null;
    for(int i=0;i<WordLabels.Length;i++)
    {
     // For example, i=23 gives row 2, column 3, so Top=45 and Left=80; the last row's Top of 185
     // is past the panel height of 162, which AutoScroll handles.
     Row=i/10;
     Col=i % 10;
     CurLabel=WordLabels[i];
     CurLabel.Top=Row*20+5;
     CurLabel.Left=Col*25+5;
    }
   }

   private void ArrangeCharLabels()
   {
    int Row=0;
    int Col=0;
    Label CurLabel=null;
    for(int i=0;i<CharLabels.Length;i++)
    {
     Row=i/10;
     Col=i % 10;
     CurLabel=CharLabels[i];
     CurLabel.Top=Row*20+5;
     CurLabel.Left=Col*25+5;
    }
   }

   /// <summary>
   /// //根据Count显示常用字
   /// </summary>
   public void SetWordLabelCaption()
   {
    int Count=WordList.Count;
    // Items beyond the label count are not shown: a list of 130 shows only the first 100.
    if(Count>=WordLabelCount)Count=WordLabelCount;
    Label CurLabel=null;
    for(int i=0;i<WordLabelCount;i++)
    {
     CurLabel=WordLabels[i];
     if(i<Count)
     {
      CurLabel.Visible=true;
      CurLabel.Text=(string)WordList[i];
     }
     else
     {
      CurLabel.Visible=false;
     }
    }
   }


   /// <summary>
   /// 根据Count显示符号与特殊字符
   /// </summary>
   public void SetCharLabelCaption()
   {
    int Count=CharList.Count;
    if(Count>=CharLabelCount)Count=CharLabelCount;
    Label CurLabel=null;
    for(int i=0;i<CharLabelCount;i++)
    {
     CurLabel=CharLabels[i];
     if(i<Count)
     {
      CurLabel.Visible=true;
      CurLabel.Text=(string)CharList[i];
     }
     else
     {
      CurLabel.Visible=false;
     }
    }
   }

   /// <summary>
   /// 载入常用字
   /// </summary>
   public void LoadWords()
   {
    // Compares string values, so an unchanged global string leaves the list and captions
    // untouched.
    if(NormalWords!=Global.NormalWords)
    {
     NormalWords=Global.NormalWords;
     string tmpStr=NormalWords;
     // Segments are trimmed, empty ones are dropped and only each segment's first character is
     // kept, so "的 | ab||" yields "的" and "a".
     string[] CharArr=tmpStr.Split('|');
     string CurChar="";
     WordList.Clear();
     for(int i=0;i<CharArr.Length;i++)
     {
      CurChar=CharArr[i].Trim();
      if(CurChar.Length>0)
      {
       CurChar=CurChar[0].ToString();
       WordList.Add(CurChar);
      }
     }
     SetWordLabelCaption();
    }
   }
   /// <summary>
   /// 载入符号与特殊字符
   /// </summary>
   public void LoadChars()
   {
    // Same parse-and-cache flow as LoadWords, applied to the special characters page.
    if(SpecialChars!=Global.SpecialChars)
    {
     SpecialChars=Global.SpecialChars;
     string tmpStr=SpecialChars;
     string[] CharArr=tmpStr.Split('|');
     string CurChar="";
     CharList.Clear();
     for(int i=0;i<CharArr.Length;i++)
     {
      CurChar=CharArr[i].Trim();
      if(CurChar.Length>0)
      {
       CurChar=CurChar[0].ToString();
       CharList.Add(CurChar);
      }
     }
     SetCharLabelCaption();
    }
   }

   /// <summary>
   /// //界面切换到常用字页面
   /// </summary>
   public void ShowWordPage()
   {
    tabControlMain.SelectedIndex=0;
   }
   /// <summary>
   /// 界面切换到符号与特殊字符
   /// </summary>
   public void ShowCharPage()
   {
    tabControlMain.SelectedIndex=1;
   }
   #endregion
   #region Event Handlers
   private void lbl0_MouseEnter(object sender, EventArgs e)
   {
    Label CurLabel=(Label)sender;
    CurLabel.BackColor=Color.Fuchsia;
   }

   private void lbl0_MouseLeave(object sender, EventArgs e)
   {
    Label CurLabel=(Label)sender;
    // Both main panels are WhiteSmoke, so using the special-chars panel color also restores word
    // labels correctly.
    CurLabel.BackColor=pnlSpecialCharsMain.BackColor;
   }

   private void frmSpecialChar_Load(object sender, EventArgs e)
   {
    InitLabels();
   }

   private void lbl0_Click(object sender, EventArgs e)
   {
    // When auto-close is checked the window is hidden before subscribers run.
    if(chbxAotuClose.Checked)this.Hide();
    if(selectedHandler!=null)
    {
     string CurText="";
     try
     {
      // If the cast fails, CurText stays empty and no event is raised.
      CurText=((Label)sender).Text.Trim();
     }
     catch
     {}
     if(CurText.Length>0)
     {
      selectedHandler(sender,new SelectedEventArgs(CurText));
     }
    }
   }

   /// <summary>
   /// Every close request, including btnCancel_Click's Close, is turned into Hide, so the instance
   /// can be shown again with its state intact.
   /// </summary>
   private void frmSpecialChar_Closing(object sender, System.ComponentModel.CancelEventArgs e)
   {
    this.Hide();
    e.Cancel=true;
   }

   private void frmSpecialChar_Deactivate(object sender, System.EventArgs e)
   {
   }

   private void frmSpecialChar_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
   {
    // Escape hides the window; KeyPreview lets the form see the key before focused child controls.
    if(e.KeyCode==Keys.Escape)
    {
     this.Hide();
    }
   }
   private void btnCancel_Click(object sender, System.EventArgs e)
   {
    Close();
   }

   private void frmSpecialChar_Activated(object sender, System.EventArgs e)
   {
    // Reloading on each activation picks up strings changed elsewhere, such as in the options.
    if(IsInit)
    {
     LoadWords();
     LoadChars();
     this.BringToFront();
    }
   }
    #endregion


 }
}
