using System.Windows.Forms;

namespace DocumentBusiness
{
	/// <summary>
	/// 修改稿件的作者、说明和备注
	/// </summary>
	public class frmFileBoxModifyFileForTank : frmFileBoxAddFileForTank
	{
		public int DocId = -1;

		public frmFileBoxModifyFileForTank()
		{
			this.Text = "修改备注";
			btnOk.Text = "确定";
		}

		protected override void Act_Load()
		{
			model.Document doc = netDocEngine.GetDocumentById(DocId);
			if (doc == null) return;
			this.Text = "修改备注 - " + doc.docName;
			edtAuthor.Text = doc.userName;
			edtRemark.Text = doc.remark;
			edtNote.Text = doc.exString;
		}

		protected override void Act_OK()
		{
			if (!SaveInfo("id=" + DocId))
			{
				MessageBox.Show("修改失败！", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
