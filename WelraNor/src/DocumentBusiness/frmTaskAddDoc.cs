/*
 * Shows the documents stored under one folder position, built as
 * ProPath\ProjectId\UserName\SubPath, and lets the user submit, download or delete them. The
 * caller sets the public fields before showing the form, because LoadDoc and btnAdd_Click both
 * read them to build the position. Loading waits for a short timer so the window appears first.
 * Each list row keeps its Document in Tag for the delete and download handlers. After a submit the
 * form reloads the list, mails the project manager, and may copy the submitted file to a next user
 * named in the project state.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WelraNor;
using COMTranDataConverter;
using SddLib;
using NetDocumentEngine;



namespace DocumentBusiness
{
	/// <summary>
	/// Form for submitting the documents of a task.
	/// </summary>
	public class frmTaskAddDoc : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.GroupBox gbxUser;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ImageList imglistlvUser;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ListView lvList;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnDelete;

		/// <summary>
		/// With the defaults the position is "files\project\-1\\" plus an empty SubPath; with
		/// ProjectId 12, UserName "li" and SubPath "x" it becomes "files\project\12\li\x".
		/// </summary>
		public int ProjectId = -1;
		public string UserName = "";
		public string ProPath = "files\\project";
		public string SubPath = "";
		public int TaskId = -1;

		private System.Windows.Forms.ColumnHeader colNo;
		private System.Windows.Forms.ColumnHeader colDocName;
		private System.Windows.Forms.ColumnHeader colAddDate;
		private System.Windows.Forms.ColumnHeader colDocSize;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.Timer timerLoad;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem pmiDown;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem pmiDelete;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem pmiAdd;

		/// <summary>
		/// The document engine is taken from a shared global when the form is built, and every
		/// query and delete on this form goes through it.
		/// </summary>
		private NetDocumentEngine.NetDocumentEngine netDocEngine = WelraNor.GlobalNetEngines.netDocEngine;

		public frmTaskAddDoc()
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
				// components owns both image lists and the timer, so they are disposed together
				// with the form.
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentBusiness.frmTaskAddDoc));
			this.pnlMain = new System.Windows.Forms.Panel();
			this.btnDelete = new System.Windows.Forms.Button();
			this.lblNote = new System.Windows.Forms.Label();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbxUser = new System.Windows.Forms.GroupBox();
			this.lvList = new System.Windows.Forms.ListView();
			this.colNo = new System.Windows.Forms.ColumnHeader();
			this.colDocName = new System.Windows.Forms.ColumnHeader();
			this.colDocSize = new System.Windows.Forms.ColumnHeader();
			this.colAddDate = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.pmiAdd = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.pmiDown = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.pmiDelete = new System.Windows.Forms.MenuItem();
			this.imglistlvUser = new System.Windows.Forms.ImageList(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.timerLoad = new System.Windows.Forms.Timer(this.components);
			this.pnlMain.SuspendLayout();
			this.gbxUser.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.btnDelete);
			this.pnlMain.Controls.Add(this.lblNote);
			this.pnlMain.Controls.Add(this.btnAdd);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.gbxUser);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(522, 320);
			this.pnlMain.TabIndex = 0;
			this.pnlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlMain_Paint);
			// 
			// btnDelete
			// 
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnDelete.Location = new System.Drawing.Point(312, 336);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(77, 23);
			this.btnDelete.TabIndex = 15;
			this.btnDelete.Text = "删除稿件";
			this.btnDelete.Visible = false;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lblNote
			// 
			this.lblNote.AutoSize = true;
			this.lblNote.Location = new System.Drawing.Point(32, 289);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(185, 12);
			this.lblNote.TabIndex = 14;
			this.lblNote.Text = "提示：提交前请关闭要提交的文件";
			// 
			// btnAdd
			// 
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnAdd.Location = new System.Drawing.Point(284, 284);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(77, 23);
			this.btnAdd.TabIndex = 13;
			this.btnAdd.Text = "提交稿件 ";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnCancel.Location = new System.Drawing.Point(411, 284);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "关闭";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// gbxUser
			// 
			this.gbxUser.Controls.Add(this.lvList);
			this.gbxUser.Location = new System.Drawing.Point(15, 18);
			this.gbxUser.Name = "gbxUser";
			this.gbxUser.Size = new System.Drawing.Size(489, 254);
			this.gbxUser.TabIndex = 1;
			this.gbxUser.TabStop = false;
			this.gbxUser.Text = "已提交稿件";
			this.gbxUser.Enter += new System.EventHandler(this.gbxUser_Enter);
			// 
			// lvList
			// 
			this.lvList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					 this.colNo,
																					 this.colDocName,
																					 this.colDocSize,
																					 this.colAddDate});
			this.lvList.ContextMenu = this.contextMenu1;
			this.lvList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvList.FullRowSelect = true;
			this.lvList.GridLines = true;
			this.lvList.Location = new System.Drawing.Point(15, 24);
			this.lvList.MultiSelect = false;
			this.lvList.Name = "lvList";
			this.lvList.Size = new System.Drawing.Size(456, 215);
			this.lvList.SmallImageList = this.imglistlvUser;
			this.lvList.TabIndex = 5;
			this.lvList.UseCompatibleStateImageBehavior = false;
			this.lvList.View = System.Windows.Forms.View.Details;
			this.lvList.SelectedIndexChanged += new System.EventHandler(this.lvUser_SelectedIndexChanged);
			// 
			// colNo
			// 
			this.colNo.Text = "序号";
			this.colNo.Width = 48;
			// 
			// colDocName
			// 
			this.colDocName.Text = "文件名";
			this.colDocName.Width = 174;
			// 
			// colDocSize
			// 
			this.colDocSize.Text = "文件大小";
			this.colDocSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colDocSize.Width = 86;
			// 
			// colAddDate
			// 
			this.colAddDate.Text = "提交日期";
			this.colAddDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colAddDate.Width = 147;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.pmiAdd,
																						 this.menuItem4,
																						 this.pmiDown,
																						 this.menuItem2,
																						 this.pmiDelete});
			// 
			// pmiAdd
			// 
			this.pmiAdd.Index = 0;
			this.pmiAdd.Text = "增加稿件";
			this.pmiAdd.Click += new System.EventHandler(this.pmiAdd_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "-";
			// 
			// pmiDown
			// 
			this.pmiDown.Index = 2;
			this.pmiDown.Text = "下载稿件";
			this.pmiDown.Click += new System.EventHandler(this.pmiDown_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// pmiDelete
			// 
			this.pmiDelete.Index = 4;
			this.pmiDelete.Text = "删除稿件";
			this.pmiDelete.Click += new System.EventHandler(this.pmiDelete_Click);
			// 
			// imglistlvUser
			// 
			this.imglistlvUser.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglistlvUser.ImageStream")));
			this.imglistlvUser.TransparentColor = System.Drawing.Color.Transparent;
			this.imglistlvUser.Images.SetKeyName(0, "");
			this.imglistlvUser.Images.SetKeyName(1, "");
			this.imglistlvUser.Images.SetKeyName(2, "");
			this.imglistlvUser.Images.SetKeyName(3, "");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			// 
			// timerLoad
			// 
			this.timerLoad.Interval = 10;
			this.timerLoad.Tick += new System.EventHandler(this.timerLoad_Tick);
			// 
			// frmTaskAddDoc
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(522, 320);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmTaskAddDoc";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "提交稿件";
			this.Load += new System.EventHandler(this.frmOnlineUser_Load);
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			this.gbxUser.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void btnOk_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			Close();
		}

		private void frmOnlineUser_Load(object sender, System.EventArgs e)
		{
			// Loading is deferred to the timer's first tick (10 ms), so the form is shown before
			// the document query runs.
			timerLoad.Enabled = true;
		}

		private void Act_Load()
		{
			// The timer is stopped before loading so the list is filled only once, not every 10
			// ms.
			timerLoad.Enabled = false;
			LoadDoc();
		}

		/// <summary>
		/// Clears the list, asks the engine for documents whose docposition equals the position,
		/// and adds one row for each non-null entry. The query sits outside the try blocks, so an
		/// engine exception reaches the caller; a null result fails at doc.Length inside the try
		/// and leaves the list empty.
		/// </summary>
		private void LoadDoc()
		{
			try
			{
				lvList.Items.Clear();
			}
			catch
			{}
			// btnAdd_Click builds the same string and passes it to frmAddFile as FilePosition, so
			// a newly added file matches this query when the list reloads.
			string strTemp="{0}\\{1}\\{2}\\{3}";
			string temp = string.Format(strTemp,this.ProPath,this.ProjectId,this.UserName,this.SubPath);

			// Single quotes are doubled so a quote in the path stays inside the string literal of
			// the condition.
			string s =string.Format("docposition='{0}'",temp.Replace("'","''"));
			model.Document[] doc = netDocEngine.GetDocumentByCondition(s);

			try
			{
				model.Document mdoc = null;
				for(int i=0;i<doc.Length;i++)
				{
					mdoc = doc[i];
					if(mdoc==null)
					{
						continue;
					}
					if(mdoc!=null)
					{
						System.Windows.Forms.ListViewItem lvItem = new System.Windows.Forms.ListViewItem();
						// Rows are numbered by array position, so a skipped null entry leaves a
						// gap in the numbering.
						lvItem.Text = (i+1).ToString();
						// Delete and download read the Document back from Tag.
						lvItem.Tag=mdoc;
						lvItem.SubItems.Add(mdoc.docName);
						// The size column shows docSize formatted by a shared helper, not the raw
						// number.
						string size= WelraNor.Share.GetFileSizeWithString(mdoc.docSize);
						lvItem.SubItems.Add(size);
						lvItem.SubItems.Add(mdoc.docAddDate);
						lvList.Items.Add(lvItem);
					}

				}//for
			}
			catch
			{}
		}
		private void btnOK_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Close returns DialogResult.Cancel to a caller that used ShowDialog.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			Close();
		}

		private void timerLoad_Tick(object sender, System.EventArgs e)
		{
			Act_Load();
		}



		private void gbxUser_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void lvUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void pnlMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Acts on the first selected row only, which is the only one possible because MultiSelect
		/// is false. It does nothing on an empty list or when nothing is selected, and asks for
		/// confirmation before calling the engine.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if(this.lvList.Items.Count<1)
				return;
			if(lvList.SelectedItems.Count>0)
			{
				if(System.Windows.Forms.MessageBox.Show("确实要删除吗？","提示信息",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question)!=System.Windows.Forms.DialogResult.Yes)
					return;
				model.Document doc = (model.Document)lvList.SelectedItems[0].Tag;
				if(netDocEngine.DeleteDocument(doc))
				{
					// The row is removed only after the engine reports success. The remaining rows
					// keep their old numbers.
					lvList.SelectedItems[0].Remove();
					// The stored file is also removed, but only for the TWIN version. A failure
					// there is ignored, so the record stays deleted.
					if(WelraNor.Global.VerCode=="TWIN")
					{
						try
						{
							// The folder is derived from the record's docPosition by a helper, and
							// the file is matched by docName.
							WelraNor.Global.netEngine.DeleteFile(WelraNor.Share.GetFilebDirFromFilePostion(doc.docPosition),doc.docName);
						}
						catch{}
					}
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("删除失败！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
				}
			}

		}

		/// <summary>
		/// Opens frmAddFile with this form's position, and runs the rest only when it returns OK.
		/// fdoc is still in scope inside the using block, so its PureTransFileName can name the
		/// file that is handed on.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string strTemp="{0}\\{1}\\{2}\\{3}";
			string temp = string.Format(strTemp,this.ProPath,this.ProjectId,this.UserName,this.SubPath);

			using(frmAddFile fdoc = new frmAddFile())
			{
			fdoc.ProjectId = this.ProjectId;
			fdoc.UserName = this.UserName;
			fdoc.FilePosition = temp;
			if(fdoc.ShowDialog()==System.Windows.Forms.DialogResult.OK)
			{
				LoadDoc();
				string strTemp2 = "提交成功！";
					System.Windows.Forms.MessageBox.Show(strTemp2,"提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);

				//文件提交后通知项目经理
				try
				{
					// If this lookup throws, the outer catch skips both the mail and the hand-off.
					// A null project only fails inside the inner try, so the hand-off still runs.
					model.Project pro = WelraNor.Global.netProEngine.GetProjectById(this.ProjectId);
					try
					{
						string body = string.Format("译员提交稿件，【项目：{0}】，【编号：{1}】，【提交用户：{2}】。",pro.name,pro.code,UserName);


						string subject =  string.Format("译员提交稿件：【项目：{0}】",pro.code);

						model.User propusr=null;
						// Mail is sent only if the project names a manager, that user is found and
						// has an email. Any failure is swallowed so it cannot stop the hand-off
						// below.
						if(pro.projectManager.Length>0)
						{
							propusr =WelraNor.Global.GetUserByName(pro.projectManager);
							if(propusr!=null)
							{
								if(propusr.email.Length>0)
								{
									try
									{
										WelraNor.GlobalNetEngines.netEngine.SendMail(propusr.email,subject,body);
									}
									catch{}
								}
							}
						}
					}
					catch
					{}

					//分配给另一译员
					model.ProState ps = WelraNor.Share.GetProState(this.ProjectId,this.UserName);
					// In multi-task mode the state id is taken from SubPath. If that part is not
					// an integer, ps becomes null and no copy is made.
					if(WelraNor.Global.IsUserEnabaleMutiTasks==true)
					{
						try
						{
							string sid = WelraNor.Share.Get1String(this.SubPath,'\\');
							int ss=int.Parse(sid);
							ps = WelraNor.Global.netProEngine.GetProStateById(ss);
						}
						catch
						{
							ps=null;
						}
					}
					if(ps==null)
						return;
					// ps comes from the shared helper, or, in multi-task mode, from the state id
					// that Share.Get1String returns for SubPath.
					if(ps.exIntA==-1) return;//并不需要处理
					// A null exStringA becomes empty so Trim cannot throw, and an empty value
					// falls to the final else, which returns without copying.
					if(ps.exStringA==null)ps.exStringA="";
					//如果列表里有，则复制一份给那个human
					if(ps.exStringA.Trim().Length>0)
					{
						ps.exStringA=ps.exStringA.Trim();
						// If Get1String returns nothing for '=', the whole trimmed value is used
						// as the user name.
						string musr = WelraNor.Share.Get1String(ps.exStringA,'=');
						if(musr.Length<1)musr=ps.exStringA;

						// The comparison ignores case, so a file is never copied back to the
						// submitting user.
						if(UserName.ToLower()==musr.ToLower())
							return;

						
						if(WelraNor.Global.IsUserEnabaleMutiTasks==false)
						{
							// Without multi-task mode the copy goes straight to the "原文" folder of
							// the target user.
							bool b = WelraNor.Global.netProEngine.CopyUserProDocToOtherUser(UserName,ProjectId,this.SubPath,fdoc.PureTransFileName,musr,this.ProjectId,"原文");	
							if(!b)
								System.Windows.Forms.MessageBox.Show("稿件转交下一译员失败！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
						}
						else
						{
							// Single quotes in the target user name are doubled for the condition
							// literal, as in LoadDoc.
							string s2 = string.Format("ProjectId={0} and username='{1}'",ProjectId,musr.Replace("'","''"));
							model.ProState[] pss = WelraNor.Global.netProEngine.GetProStateByCondition(s2);
							model.ProState prs=null;
							// When the target user has no state in this project, nothing is copied
							// and no message is shown.
							if(pss.Length<1)
							{
								return;
							}

							// When the target user has several states, the copy goes under the
							// last one's id folder.
							prs = pss[pss.Length-1];
							// An exception from the copy gets the same warning as a false result.
							try
							{
								bool b = WelraNor.Global.netProEngine.CopyUserProDocToOtherUser(UserName,ProjectId,this.SubPath,fdoc.PureTransFileName,musr,this.ProjectId,prs.id.ToString()+"\\原文");	
								if(!b)
									System.Windows.Forms.MessageBox.Show("稿件转交下一译员失败！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
							}
							catch
							{
								System.Windows.Forms.MessageBox.Show("稿件转交下一译员失败！","提示信息",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Warning);
							}
							
							if(pss.Length>1)
							{
								return;
							}

						}
					}
					else
					{
						return;///很奇怪的一种情形。系统检查没有重新设置最初的额外信息
					}
				}
				catch
				{
				}	
			}
			}
		}
		/// <summary>
		/// Returns every state of the project, filtered by ProjectId only.
		/// </summary>
		private model.ProState[] GetProjectState(int proId)
		{
			string s = string.Format("ProjectId={0}",proId);
			model.ProState[] ps = WelraNor.Global.netProEngine.GetProStateByCondition(s);
			return ps;

		}

		/// <summary>
		/// Returns only the project states whose userName appears in the comma-separated members
		/// list.
		/// </summary>
		private model.ProState[] GetProjectState2(int proId,string members)
		{
			//handle user members first
			string[] userarr = members.Split(new Char[]{','});
			if(userarr.Length<1) return new model.ProState[0]; 

			string s = string.Format("ProjectId={0}",proId);
			model.ProState[] ps = WelraNor.Global.netProEngine.GetProStateByCondition(s);
			ArrayList arr = new ArrayList();
			// The result keeps the order the engine returned. For example, members "a,b" keeps the
			// states whose userName is a or b, as Share.IsStringInArray matches it.
			for(int i=0;i<ps.Length;i++)
			{
				if(WelraNor.Share.IsStringInArray(ps[i].userName,userarr))
				{
					arr.Add(ps[i]);
				}
			}
			// The matches are copied from the ArrayList into a typed array of exactly arr.Count
			// entries.
			model.ProState[] pss = new model.ProState[arr.Count];
			for(int i=0;i<arr.Count;i++)
				pss[i] = (model.ProState)arr[i];

			return pss;
		}

		private void pmiAdd_Click(object sender, System.EventArgs e)
		{
			// The menu item reuses the button handler; sender is null there.
			this.btnAdd_Click(null,System.EventArgs.Empty);
		}

		/// <summary>
		/// Opens the download form modally for the selected row's document and disposes it once it
		/// closes. An empty list or no selection does nothing.
		/// </summary>
		private void pmiDown_Click(object sender, System.EventArgs e)
		{
			if(this.lvList.Items.Count<1)
				return;
			if(lvList.SelectedItems.Count>0)
			{
				model.Document doc = (model.Document)lvList.SelectedItems[0].Tag;
				string file = doc.docPosition;
				
				// The form is created outside a using block, so the Dispose call after ShowDialog
				// is what releases it.
				frmGetFile fgf = new frmGetFile();
				// The download form gets the stored position and only the document name.
				fgf.FilePosition = file;
				model.TransFile tfile = new model.TransFile();
				tfile.name = doc.docName;
				fgf.SetGetFile(tfile);
				fgf.ShowDialog();
				fgf.Dispose();

			}

		}

		/// <summary>
		/// Reuses the delete handler, so the same confirmation and the same engine-then-file order
		/// apply.
		/// </summary>
		private void pmiDelete_Click(object sender, System.EventArgs e)
		{
			this.btnDelete_Click(null,System.EventArgs.Empty);
		}
	}
}
