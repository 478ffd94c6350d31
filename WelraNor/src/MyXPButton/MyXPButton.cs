using System.Drawing;
using System.Windows.Forms;

namespace MyXPButton
{
	/// <summary>
	/// 按钮的形状与风格
	/// </summary>
	public class emunType
	{
		public enum BtnShape
		{
			Rectangle = 0
		}

		public enum XPStyle
		{
			Default = 0,
			Standard = 1,
			Normal = 2
		}
	}

	/// <summary>
	/// XP风格按钮：Default、Normal 为系统样式，Standard 为平面样式
	/// </summary>
	public class MyXPButton : Button
	{
		private emunType.XPStyle _btnStyle = emunType.XPStyle.Default;

		public emunType.BtnShape BtnShape = emunType.BtnShape.Rectangle;

		public emunType.XPStyle BtnStyle
		{
			get { return _btnStyle; }
			set
			{
				_btnStyle = value;
				FlatStyle = value == emunType.XPStyle.Standard ? FlatStyle.Flat : FlatStyle.Standard;
			}
		}

		/// <summary>
		/// 图片相对于左上角的位置
		/// </summary>
		public Point AdjustImageLocation = new Point(0, 0);
	}
}
